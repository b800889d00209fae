using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    // Model codes and profile helpers BaseProfiles uses that no file declares (written from their callers).

    /// <summary>Device-type codes of the LT models (ProductInfo.DeviceType as a byte).</summary>
    internal enum LTS : byte
    {
        LTI = 1, LTI_Plus, LTEV20, LTEV20_Plus, LTIEV20, LTH, LTHP, LTHP_Plus, LTDA_1, LTDA_2, LTDA_2H, LTDA_8D, LTDAV20, LTDP,
        LTDT, LTDTV20, LTP_8000, LTP_8000P, LTW_FMAV20
    }

    internal enum LTW : byte
    {
        W = 64, DO, LTIW, LTIW_2H, LTIW_8D, LTIW_FMA, LTW_FMA, LTAEV20, LTAEV20_Plus, LTA_1, LTA_2, LTA_2H, LTA_8D, LTBIV20, LTBIV20_Plus
    }

    internal enum LTA1N : byte
    {
        LTA_1N = 128, LTA_2N, LTA_2HN, LTA_2LN, LTA_2LLTH, LTA_2LDLTH, LTA_8DN, LTU1, LT500P, LT5000, LT8000, LT8005, LT8500, LT8500P
    }

    /// <summary>Profile codes SetModel returns.</summary>
    internal static class BaseModels
    {
        internal const int UNSUPPORTED = 0, LTI = 1, LTI_Plus = 2, LTEV20 = 3, LTIEV20 = 4, LTAEV20 = 5, LTEH = 6, LTH = 7, LTHD = 8,
            LTDA = 9, LTDAEV20 = 10, LTDA_PLANE = 11, LTDT = 12, LTDTEV20 = 13, LTRH = 14, LTRHD = 15, LTU1 = 16, TUOA15N = 17, TUOA2 = 18,
            UTR1 = 19, UTR1B_SINGLE_USE = 20, UTR1_PLUS = 21, UTR2020 = 22, UTR500P = 23, UTR5050_PLUS = 24,
            LTICORE_ANALYZER = 25, LTICOREEV20_ANALYZER = 26;
    }

    internal enum LTDraveFenType : uint { LTI = 1 }

    internal enum MSE2_MODE { STD, ALT }

    internal static class DraveFenCoreHelper2
    {
        internal static void ActiveDeviceID(ref ProductInfo Profile, LTS Id) => Profile.DeviceType = (DEVICE_TYPE)Id;
        internal static void ActiveDeviceID(ref ProductInfo Profile, LTW Id) => Profile.DeviceType = (DEVICE_TYPE)Id;
        internal static void ActiveDeviceID(ref ProductInfo Profile, LTA1N Id) => Profile.DeviceType = (DEVICE_TYPE)Id;
    }

    internal static class DraveFenQueries
    {
        internal static void SetActiveDraveFenName(ProductInfo Profile, uint Type) => Profile.ProductFamily = Type;
        internal static byte DeviceID(ProductInfo Info) => (byte)Info.DeviceType;
        /// <summary>Multi-sensor (MSE 2.0) loggers: the three-sensor LT models.</summary>
        internal static bool IsMSE2_0(byte Id) => Id == (byte)LTS.LTDA_2H || Id == (byte)LTW.LTA_2H || Id == (byte)LTA1N.LTA_2HN;
        internal static int GetMulitSensorTypeN(ProductInfo Info) => Info.ProductSubType == (uint)MSE2_MODE.ALT ? (int)MSE2_MODE.ALT : (int)MSE2_MODE.STD;
    }
}

namespace DraveFen.DorveLia
{
    /// <summary>A saved logger set-up: the ProductInfo as serialized text, with its description and model.</summary>
    [System.Serializable]
    public class LoggerProfile
    {
        [System.Xml.Serialization.XmlIgnore] public ProductInfo Profile;
        public string Description;
        public ATTRIBUTES Attributes;
        public MODEL Model;
        public string ProductInfo;
        public int ProfileVersion;

        /// <summary>Keeps the profile in the user's profile list.</summary>
        internal void Save() { if (!UserProfile.Instance.Profiles.Contains(this)) UserProfile.Instance.Profiles.Add(this); }
        internal ProductInfo CloneProduct() => Functions.DeepClone<ProductInfo>(Profile);
    }

    public enum ATTRIBUTES { NONE, PROTECTED }

    public sealed partial class UserProfile
    {
        /// <summary>The file the profiles are kept in.</summary>
        public string ProfileFile { get; set; } = "";
        internal string LTAnalyzerDir => InternalConstants.DataPath;
    }

    /// <summary>The program's profile store and the helpers the profile screens use to read and write it.</summary>
    internal static class Analyzer
    {
        internal static bool AnalyzerTopAlign => System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Top == 0;
        internal static void WriteTimingToDebug(int Step) => System.Diagnostics.Debug.WriteLine("Timing " + Step + " " + System.DateTime.Now.ToString("HH:mm:ss.fff"));
        internal static void ConvertToLTSeries(ref LoggerProfile Profile) => Functions.ConvertTRIDProfile(ref Profile);
        internal static string COMPort(ProductInfo Info, string AutomationPath, int Index) => System.IO.Path.Combine(AutomationPath ?? "", Info.SerialNumber ?? "");

        internal static class ByteArrayIO
        {
            internal static string Serialize(object Item)
            {
                using (var writer = new System.IO.StringWriter())
                {
                    new System.Xml.Serialization.XmlSerializer(Item.GetType()).Serialize(writer, Item);
                    return writer.ToString();
                }
            }

            internal static string Bytes2Str(string Text) => System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Text));
            internal static string Str2Bytes(string Text) => System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(Text));

            /// <summary>Reads the profile file's text into the profile store; true when it could not be read.</summary>
            internal static bool ReadBinFile(string Text, bool SkipDuplicates, System.Windows.Forms.Form Owner, bool ClearProfiles)
            {
                try
                {
                    var list = (System.Collections.Generic.List<LoggerProfile>)new System.Xml.Serialization.XmlSerializer(typeof(System.Collections.Generic.List<LoggerProfile>)).Deserialize(new System.IO.StringReader(Text));
                    if (ClearProfiles) UserProfile.Instance.Profiles.Clear();
                    foreach (LoggerProfile profile in list)
                        if (!SkipDuplicates || !UserProfile.Instance.Profiles.Exists(p => p.Description == profile.Description)) UserProfile.Instance.Profiles.Add(profile);
                    return false;
                }
                catch (System.Exception) { return true; }
            }
        }

        internal static class FileIO
        {
            internal static string ReadFile(object Owner, string FileName, short Retries) => System.IO.File.Exists(FileName) ? System.IO.File.ReadAllText(FileName) : "";

            internal static bool WriteAllText(string Folder, string Text, string FileName, bool Overwrite)
            {
                try
                {
                    System.IO.Directory.CreateDirectory(Folder);
                    string path = System.IO.Path.Combine(Folder, FileName);
                    if (Overwrite || !System.IO.File.Exists(path)) System.IO.File.WriteAllText(path, Text);
                    return true;
                }
                catch (System.Exception) { return false; }
            }

            internal static bool WriteAllText(string FileName, System.Collections.Generic.List<LoggerProfile> Profiles) =>
                WriteAllText(System.IO.Path.GetDirectoryName(FileName), ByteArrayIO.Serialize(Profiles), System.IO.Path.GetFileName(FileName), true);
        }
    }
}
