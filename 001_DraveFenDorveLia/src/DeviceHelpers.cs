using System;
using System.Collections.Generic;
using DraveFen.SDK.DraveFenIO;
using DraveFenIO = DraveFen.SDK.DraveFenIO.DraveFenIO;

namespace DraveFen.DorveLia
{
    /// <summary>A logger interface (cradle, USB or serial port) the program has found.</summary>
    internal class AttachedInterface
    {
        internal DraveFenHandle Handle;
        internal InterfaceInfo Interface = new InterfaceInfo();
        internal PortInfo Port = new PortInfo();
        internal ProductInfo ProductInfo = new ProductInfo();
        internal InterfaceData Data = new InterfaceData();
        internal string Name = "", Header = "", Status = "";
        /// <summary>The interface's serial number, as its information block holds it (what the configure screens' InterfaceSN is set from).</summary>
        internal string SerialNumber => Interface.SerialNumber;
        internal int HIDCount;
        internal bool Busy, Connected, IsCradle, IsHide, IsStopped, Hibernating, Downloading, LoggerPresent,
            FirstCheck, ThreadActive, Displayed, Downloaded, Backedup, ReportChanges,
            DownloadPending, PreviousLoggerPresent, ReportHeartbeat, IsTLIInterface, DisableUSBPortLED, ChangeUSBPortLED,
            clearpreviousdownload, ComPortControlled, WaitAccess, InterfaceRemoved;
        internal DateTime LastAttach, connectiontime, downloadstarttime;
        internal DOWNLOAD_STATUS DownloadStatus;

        internal AttachedInterface() { }

        /// <summary>An interface on a port under its name, with its interface number.</summary>
        internal AttachedInterface(string Name, PortInfo Port, int Number)
        {
            this.Name = Name;
            this.Port = Port;
            HIDCount = Number;
        }

        /// <summary>The SDK holds the interface's port open ("true indicates attached", LT_IsOpenIO).</summary>
        internal bool IsOpen => DraveFenIO.LT_IsOpenIO(Handle);
        internal bool Attached => IsOpen;

        /// <summary>No logger sits in the interface.</summary>
        internal bool Empty => !LoggerPresent;

        internal void Autodownloading(bool On) => Downloading = On;
    }

    /// <summary>What the interface shows the user.</summary>
    internal class InterfaceData
    {
        internal string UserView = "";
        internal List<double> Readings = new List<double>();
        internal List<ushort> Sensors = new List<ushort>();
        internal string ChartOptions = "", StatsOptions = "", ReadingsDisplay = "", GraphDisplay = "", SLED = "", RLED = "", DateTimeFormat = "";
        internal DateTime DateTime;
    }

    sealed partial class InterfaceController
    {
        internal static DateTime LastAutoDownload => lastautodownload;

        /// <summary>Ports the user has switched off (kept in the user's profile): listed, never opened.</summary>
        internal List<string> DisabledPorts => UserProfile.Instance.DisabledPorts;

        /// <summary>The user's "download automatically" setting.</summary>
        internal bool GetVolume() => Properties.Settings.Default.AutoDownloadActive;

        internal void SetVolume(bool On) => Properties.Settings.Default.AutoDownloadActive = On;
    }

    internal static class TimeConstants
    {
        /// <summary>One second in milliseconds (timer intervals).</summary>
        internal const int Second = 1000;
    }

    /// <summary>Opens a logger through the SDK: on a port (USB/serial) or as a HID device.</summary>
    internal static class LTUSB
    {
        internal static ERROR_CODES ConnectToDraveFenHardware(DraveFenHandle Handle, PortInfo Port) => DraveFenIO.LT_AttachIO(Handle, Port);

        internal static ERROR_CODES SetHIDLEDMode(DraveFenHandle Handle, LED_MODE Mode)
        {
            ERROR_CODES err = DraveFenIO.LT_OpenIO(Handle);
            return err != ERROR_CODES.SUCCESS || Mode == LED_MODE.NOT_CHANGED ? err : DraveFenIO.LT_SetLEDMode(Handle, Mode);
        }
    }

    /// <summary>The device calls of the download and interface code, made through the SDK's LT_ API.</summary>
    internal static partial class DraveFenIOService
    {
        internal static List<PortInfo> GetCOMPorts() => new List<PortInfo>();

        internal static ERROR_CODES GetDevicePortsEx(List<PortInfo> Ports, ref int PortCount, COMMPORT_TYPE Type) => DraveFenIO.LT_GetPortInfo(Ports, ref PortCount, Type);


        /// <summary>Lists the ports; gives the SDK's result (0 = success) in Result and as the return value.</summary>
        internal static int CheckDevices(List<PortInfo> Ports, ref int Result, COMMPORT_TYPE Type)
        {
            int count = 0;
            Result = (int)DraveFenIO.LT_GetPortInfo(Ports, ref count, Type);
            return Result;
        }

        /// <summary>Closes the listed interface that holds this interface information.</summary>
        internal static ERROR_CODES CloseInterface(InterfaceInfo Info)
        {
            AttachedInterface found = InterfaceController.Instance.Interfaces.Find(a => a.Interface == Info);
            return found?.Handle == null ? ERROR_CODES.NO_DRAVEFEN_ATTACHED : CloseInterface(found.Handle);
        }


        /// <summary>A logger sits in the interface when its status says so.</summary>
        internal static DRAVEFEN_DETECT DraveFenDetect(InterfaceInfo Info) => Info.StatusFlags.HasFlag(INTERFACE_STATUS.PRESENT) ? DRAVEFEN_DETECT.DRAVEFEN : DRAVEFEN_DETECT.NOT_DRAVEFEN;

        internal static ERROR_CODES LTIOGetInterfaceInformation(DraveFenHandle Handle, ref InterfaceInfo Info) => DraveFenIO.LT_GetInterface(Handle, ref Info);

        internal static ERROR_CODES ReadInterfaceInfo(DraveFenHandle Handle, ref InterfaceInfo Info) => DraveFenIO.LT_GetInterface(Handle, ref Info);

        internal static ERROR_CODES COMMSPING(DraveFenHandle Handle, ref InterfaceInfo Info) => DraveFenIO.LT_GetInterface(Handle, ref Info);

        internal static bool IsDraveFenReader(DraveFenHandle Handle, ref InterfaceInfo Info) => DraveFenIO.LT_GetInterface(Handle, ref Info) == ERROR_CODES.SUCCESS;

        internal static ERROR_CODES IsInterfacePluggedIn(DraveFenHandle Handle) => DraveFenIO.LT_IsOpenIO(Handle) ? ERROR_CODES.SUCCESS : ERROR_CODES.NO_DRAVEFEN_ATTACHED;

        internal static ERROR_CODES IsPluggedIn(DraveFenHandle Handle, LED_MODE Mode) => DraveFenIO.LT_SetLEDMode(Handle, Mode);

        internal static ERROR_CODES ReadUSBInterfaceProductInfo(DraveFenHandle Handle, ref ProductInfo Info, SENSOR_SCALE Scale) => DraveFenIO.LT_GetInfo(Handle, ref Info, Scale);

        internal static ERROR_CODES LTIOSetWLP200Mode(DraveFenHandle Handle, LED_MODE Mode) => DraveFenIO.LT_SetLEDMode(Handle, Mode);

        internal static ERROR_CODES ConfigureInterfaceLEDS(DraveFenHandle Handle, LED_MODE Mode) => DraveFenIO.LT_SetLEDMode(Handle, Mode);

        internal static ERROR_CODES LEDMode(DraveFenHandle Handle, LED_MODE Mode) => DraveFenIO.LT_SetLEDMode(Handle, Mode);

        internal static ERROR_CODES LEDMode(AttachedInterface Interface, LED_MODE Mode) => DraveFenIO.LT_SetLEDMode(Interface.Handle, Mode);

        /// <summary>Sets the LEDs of the interface at this index of the controller's list (Force: set even if unchanged; the SDK always sets).</summary>
        internal static ERROR_CODES SetLEDMode(int Index, LED_MODE Mode, bool Force)
        {
            var list = InterfaceController.Instance.Interfaces;
            if (Index < 0 || Index >= list.Count) return ERROR_CODES.NO_DRAVEFEN_ATTACHED;
            return DraveFenIO.LT_SetLEDMode(list[Index].Handle, Mode);
        }

        internal static ERROR_CODES LTIOSetStatusCheckPoint(DraveFenHandle Handle) => DraveFenIO.LT_IsOpenIO(Handle) ? ERROR_CODES.SUCCESS : ERROR_CODES.NO_DRAVEFEN_ATTACHED;

        internal static ERROR_CODES CloseInterface(DraveFenHandle Handle)
        {
            DraveFenIO.LT_CloseIO(Handle);
            return ERROR_CODES.SUCCESS;
        }

        internal static ERROR_CODES ReleaseInterface(DraveFenHandle Handle)
        {
            DraveFenIO.LT_Close(Handle);
            return ERROR_CODES.SUCCESS;
        }

        internal static ERROR_CODES LTIOReleaseDevice(DraveFenHandle Handle) => ReleaseInterface(Handle);

        internal static ERROR_CODES UnplugInstrument(DraveFenHandle Handle) => CloseInterface(Handle);
    }
}

namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>Where an interface's download stands.</summary>
    internal enum DOWNLOAD_STATUS { IDLE }

    internal enum DRAVEFEN_DETECT { DRAVEFEN, NOT_DRAVEFEN }
}

namespace DraveFen.SDK
{
    internal static class SDKFunctions
    {
        /// <summary>The SDK here needs no start: its calls open what they use.</summary>
        internal static void Start() { }
    }
}

namespace DraveFen.DorveLia
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using DraveFen.SDK.DraveFenIO;
    using DraveFenIO = DraveFen.SDK.DraveFenIO.DraveFenIO;

    sealed partial class InterfaceController
    {
        /// <summary>Interface number of a logger on a serial port (ConnectPort's number for RS232).</summary>
        internal const int LTSERIALPORT = 2;

        /// <summary>Downloads run while the interface service is switched on (setting InterfaceActive).</summary>
        internal bool DownloadEnabled => Active;
        internal bool DownloadAllowed => Active;

        /// <summary>True when any interface is listed.</summary>
        internal bool GetInterfaces() => Interfaces != null && Interfaces.Count > 0;

        internal void ResetInterfaceList(bool AutoDownload)
        {
            ReleaseInterfaces();
            autodownloadactive = AutoDownload;
        }

        static ERROR_CODES InterfacePresent(List<PortInfo> Ports, ref int PortCount, COMMPORT_TYPE Type) => DraveFenIOService.GetDevicePortsEx(Ports, ref PortCount, Type);

        /// <summary>Lists the port's interface under its serial number (Name and Header).</summary>
        static void ConnectPort(string Name, PortInfo Port, int HIDCount)
        {
            int count = Instance.Interfaces.Count;
            AddInterface(Name, Port, HIDCount);
            if (Instance.Interfaces.Count > count) Instance.Interfaces[count].Header = Name;
        }

        static ERROR_CODES LedsOff(int Index, LED_MODE Mode, bool Force) => DraveFenIOService.SetLEDMode(Index, Mode, Force);
        static ERROR_CODES StopDevice(int Index, LED_MODE Mode, bool Force) => DraveFenIOService.SetLEDMode(Index, Mode, Force);
        static ERROR_CODES SetWLP200Mode(int Index, LED_MODE Mode, bool Force) => DraveFenIOService.SetLEDMode(Index, Mode, Force);

        /// <summary>Finds the cradles and USB loggers before a download pass.</summary>
        internal static void DownloadInitialisation(bool Timer, bool Wizard)
        {
            DetectCradles(Timer, Wizard);
            DetectUSBLoggers(Timer, Wizard);
        }
    }

    /// <summary>Mail handed to the system's mail program: the processing dialog waits while Processing is set.</summary>
    internal static class MailMAPI
    {
        internal static bool Processing;
    }

    internal static class INTERFACECONTROLLER
    {
        /// <summary>Longest wait for a running auto-download pass (AutoDownload's 5 s stuck limit).</summary>
        internal const int AUTODOWNLOADINGTIMEOUT = 5000;
        /// <summary>Time a cradle needs after connection before it is downloaded (AutoDownload's 20 s).</summary>
        internal const int WAITTIME = 20000;
        internal const int THREADWAITTIME = 100;
    }

    /// <summary>Product IDs of interfaces (InterfaceInfo.ProductID, PortInfo.DeviceType).</summary>
    internal static class ProductCode
    {
        internal const string Null = "", Unknown = "Unknown", TREMLOG100C = "TREMLOG100C", TREMLOG200CM = "TREMLOG200CM";
    }

    internal static class INTERFACE_VERSIONS
    {
        internal const INTERFACE_TYPE INTERFACE_VERSION_NONE = INTERFACE_TYPE.UNDEFINED;
        internal const INTERFACE_TYPE INTERFACE_VERSION_4_0_WLP200 = INTERFACE_TYPE.ETHERNET;
    }

    internal static class SettingsController
    {
        internal static class SettingsData
        {
            internal static bool EnforceUSBForInstant => Properties.Settings.Default.ForceUSBDownload;
        }
    }

    internal static class GlobalClass
    {
        /// <summary>Releases the interfaces on Android ports.</summary>
        internal static void AutoAndroidDown(List<AttachedInterface> Interfaces, bool Restart)
        {
            foreach (AttachedInterface a in Interfaces.FindAll(i => i.Port.PortType == COMMPORT_TYPE.ANDROID))
                if (a.Handle != null) DraveFenIOService.ReleaseInterface(a.Handle);
        }

        /// <summary>Looks for the interfaces again so that automatic download goes on.</summary>
        internal static void AutoDownload(List<AttachedInterface> Interfaces, bool Restart)
        {
            if (Restart) InterfaceController.DownloadInitialisation(false, false);
        }
    }

    internal static class MyGlobals
    {
        internal static class UI_AppMessages
        {
            internal static void Report_PortCount(List<PortInfo> Ports) => MainForm.MainFormInstance?.ShowStatus(Ports.Count.ToString());
        }
    }

    internal static class GlobalFunctions
    {
        internal static MainForm GlobalForm => MainForm.MainFormInstance;
    }

    internal static class Debugging
    {
        internal static void LogError(string Text) => MainForm.WriteErrorLog(Text);
    }

    internal static class debugLogger
    {
        internal static void writeLine(string Text) => MainForm.WriteErrorLog(Text);
    }

    internal static class StartupWindow
    {
        /// <summary>USB (virtual serial) cradles are wanted: the "force USB download" setting.</summary>
        internal static bool SelectedInterface => InterfaceController.Instance.DownloadUsb;
    }

    /// <summary>Shows the interfaces' state on the main window.</summary>
    internal static class StateController
    {
        internal static void EnableClearAll(bool Enable, bool AutoDownloading) => MainForm.MainFormInstance?.ShowStatus(AutoDownloading ? InternalConstants.ResM.GetString("STR_AutoDownloadUCaption") : "");

        internal static void SetReadyStatus(AttachedInterface Interface, ERROR_CODES Error) => Interface.Status = Error.ToString();
    }

    /// <summary>The worker of the automatic download service.</summary>
    internal static class AutodownloadService
    {
        internal static readonly BackgroundWorker Global = new BackgroundWorker { WorkerSupportsCancellation = true };
    }

    internal class ThreadController
    {
        static readonly ThreadController instance = new ThreadController();
        internal static ThreadController Instance() => instance;
        internal BackgroundWorker AddNewBackgroundWorker() => new BackgroundWorker { WorkerSupportsCancellation = true };
        /// <summary>Gives the worker its closing event and starts it.</summary>
        internal void DetermineBackgroundWorkerEvents(BackgroundWorker Worker)
        {
            Worker.RunWorkerCompleted += (s, e) => Worker.Dispose();
            Worker.RunWorkerAsync();
        }
    }

    /// <summary>Interface state kept beside the SDK handle.</summary>
    internal static class HandleState
    {
        internal class State
        {
            internal INTERFACE_STATUS status;
            internal string BatteryVoltageString = "";
        }

        static readonly ConditionalWeakTable<DraveFenHandle, State> states = new ConditionalWeakTable<DraveFenHandle, State>();

        internal static State Of(DraveFenHandle Handle) => states.GetValue(Handle, h => new State());

        extension(DraveFenHandle Handle)
        {
            /// <summary>The LED mode the SDK last wrote to the interface (its port keeps it).</summary>
            internal LED_MODE ledmode => Handle.Channel?.LEDMode ?? LED_MODE.LED_MODE_NONE;
            internal INTERFACE_STATUS status { get => Of(Handle).status; set => Of(Handle).status = value; }
            internal string BatteryVoltageString { get => Of(Handle).BatteryVoltageString; set => Of(Handle).BatteryVoltageString = value; }
            internal DraveFenHandle Door => Handle;
            internal ERROR_CODES LTI_HibernateLogger(LED_MODE Mode) => DraveFenIO.LT_Hibernate(Handle);
            internal void LTI_DeInitializeLogger() => DraveFenIO.LT_CloseIO(Handle);
            internal void LTI_ReleaseHardware() => DraveFenIO.LT_Close(Handle);
        }

        extension(PortInfo Port)
        {
            /// <summary>The port's interface entry: a heartbeat lists it.</summary>
            internal PortHeartbeat Interface => new PortHeartbeat(Port);
        }
    }

    internal class PortHeartbeat
    {
        readonly PortInfo port;
        internal PortHeartbeat(PortInfo Port) => port = Port;
        internal void ReportHeartbeat(int PortIndex) => InterfaceController.AddInterfaceFor(PortIndex.ToString(), port);
    }

    sealed partial class InterfaceController
    {
        internal static void AddInterfaceFor(string PortName, PortInfo Port) => AddInterface(PortName, Port);
    }

}

namespace DraveFen.DorveLia
{
    using DraveFen.SDK.DraveFenIO;

    partial class Device
    {
        static readonly Device instance = new Device();
        internal static Device ins() => instance;

        /// <summary>The USB (HID) logger that holds a configuration, when one is plugged in.</summary>
        internal AttachedInterface GetConfigurationDevice() => InterfaceController.Instance.Interfaces?.Find(i => i.Port.PortType == COMMPORT_TYPE.HID && i.LoggerPresent);
        internal bool HasConfigurationDevice() => GetConfigurationDevice() != null;
        internal Device AsConfigurationDevice() => this;

        /// <summary>Looks for USB loggers while a configuration device is present (or when forced).</summary>
        internal void PassiveDetectAndProcessTimer(bool Present, bool Force)
        {
            if (Present || Force) InterfaceController.DetectUSBLoggers(true, false);
        }
    }

    internal class UsbConfig
    {
        static readonly UsbConfig instance = new UsbConfig();
        internal static UsbConfig ins() => instance;

        /// <summary>Looks for USB (LTU30) loggers.</summary>
        internal void DetectLTU30() => InterfaceController.DetectUSBLoggers(true, false);
    }
}
