using System;
using System.Collections.Generic;
using System.IO;
using DraveFen.SDK.DraveFenIO;
using Xunit;
public class H18Probe
{
    static void R(string n, Func<object> f)
    {
        string s;
        var t = new System.Threading.Tasks.Task<object>(f);
        t.Start();
        bool ok; try { ok = t.Wait(20000); } catch { ok = true; }
        if (!ok) s = "TIMEOUT";
        else if (t.IsFaulted) s = "THROW " + t.Exception.InnerException.GetType().Name + ": " + t.Exception.InnerException.Message + "\n" + t.Exception.InnerException.StackTrace;
        else s = "" + t.Result;
        File.AppendAllText("/tmp/h18/probe.txt", n + " => " + s + "\n");
    }
    [Fact]
    public void Probe()
    {
        File.WriteAllText("/tmp/h18/probe.txt", "");
        R("Version", () => DraveFenIO.Version());
        var ports = new List<PortInfo>(); int c = -1;
        R("GetPortInfo", () => DraveFenIO.LT_GetPortInfo(ports, ref c, COMMPORT_TYPE.USB) + " c=" + c);
        R("GetPortInfoALL", () => DraveFenIO.LT_GetPortInfo(ports, ref c, COMMPORT_TYPE.ALL) + " c=" + c);
        R("GetPortType", () => DraveFenIO.LT_GetPortType(COMMPORT_TYPE.USB));
        DraveFenHandle h = null;
        R("OpenAccess", () => h = DraveFenIO.LT_OpenAccess());
        R("AttachIO", () => DraveFenIO.LT_AttachIO(h, new PortInfo()));
        R("OpenIO", () => DraveFenIO.LT_OpenIO(h));
        R("IsOpenIO", () => DraveFenIO.LT_IsOpenIO(h));
        var pi = new ProductInfo();
        R("GetInfo", () => DraveFenIO.LT_GetInfo(h, ref pi));
        R("GetProbeInfo", () => DraveFenIO.LT_GetProbeInfo(h, ref pi));
        var ii = new InterfaceInfo();
        R("GetInterface", () => DraveFenIO.LT_GetInterface(h, ref ii));
        string ei = null;
        R("GetErrorInfo", () => DraveFenIO.LT_GetErrorInfo(h, ref ei) + " " + ei);
        R("GetData", () => DraveFenIO.LT_GetData(h, ref pi));
        bool hl = false;
        R("HasLogs", () => DraveFenIO.LT_HasLogs(h, ref hl) + " " + hl);
        var tic = new TicDaySummary(); var trid = new TridDaySummary(); var iso = new IsoTagDaySummary();
        R("TIC", () => DraveFenIO.LT_GetDaySummaryTIC(h, ref tic));
        R("TRID", () => DraveFenIO.LT_GetDaySummaryTRID(h, ref trid));
        R("Iso", () => DraveFenIO.LT_GetDaySummaryIsoTag(h, ref iso));
        var mem = new SDKMemory();
        R("GetSDKMemory", () => DraveFenIO.LT_GetSDKMemory(h, 0, ref mem));
        R("SetSDKMemory", () => DraveFenIO.LT_SetSDKMemory(h, 0, ref mem));
        var fb = new List<byte>();
        R("WriteFileData", () => DraveFenIO.LT_WriteFileData(h, ref fb) + " n=" + fb.Count);
        R("GenerateStatistics", () => DraveFenIO.LT_GenerateStatistics(h, ref pi, false));
        R("GenerateCustomStats", () => DraveFenIO.LT_GenerateCustomStats(h, ref pi, false, 0, 0));
        R("SetInfo", () => DraveFenIO.LT_SetInfo(h, pi));
        var ss = new List<string>();
        R("SSIDs", () => DraveFenIO.LT_GetBroadcastSSIDs(h, ref ss));
        R("ResetData", () => DraveFenIO.LT_ResetData(h));
        R("Hibernate", () => DraveFenIO.LT_Hibernate(h));
        R("LED", () => DraveFenIO.LT_SetLEDMode(h, default(LED_MODE)));
        R("Speed", () => DraveFenIO.LT_SetInterfaceSpeed(h, default(INTERFACE_SPEED)));
        R("VerifyCal", () => DraveFenIO.LT_VerifyCalibration(h));
        R("OpenPath", () => DraveFenIO.LT_OpenPath(h, "/tmp/h18/none.ltd"));
        R("ReadFileData", () => DraveFenIO.LT_ReadFileData(h, new byte[] { 1, 2, 3 }));
        R("SaveData", () => DraveFenIO.LT_SaveData(h, "/tmp/h18/out.ltd") + " exists=" + File.Exists("/tmp/h18/out.ltd"));
        R("SaveConfig", () => DraveFenIO.LT_SaveConfigSettings(h, "/tmp/h18/out.lto") + " exists=" + File.Exists("/tmp/h18/out.lto"));
        R("AddSignature", () => DraveFenIO.LT_AddSignature(h, new DigitalSignature()));
        R("AddSignatureLTO", () => "" + DraveFenIO.LT_AddSignatureLTO(h, new DigitalSignature(), new byte[10], "k")?.Length);
        var sigs = new List<DigitalSignature>();
        R("GetSignatures", () => DraveFenIO.LT_GetSignatures(h, ref sigs) + " n=" + sigs.Count);
        var ua = new UserAccount();
        R("LogOn", () => DraveFenIO.LT_LogOnUser(ref ua, "u", "p"));
        R("LogOff", () => DraveFenIO.LT_LogOffUser("u"));
        R("ChangePw", () => DraveFenIO.LT_ChangePassword(ua, "p2"));
        string rr = "";
        R("ResetAuth", () => DraveFenIO.LT_ResetAuthorisation(" abc ", ref rr) + " " + rr);
        R("CloseIO", () => { DraveFenIO.LT_CloseIO(h); return "ok"; });
        R("Close", () => { DraveFenIO.LT_Close(h); return "ok"; });
    }
}
