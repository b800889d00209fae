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
        internal string Name = "", Header = "", SerialNumber = "", SerialNum = "", Status = "";
        internal int HIDCount;
        internal bool Busy, Connected, IsOpen, IsCradle, IsHide, IsStopped, Hibernating, Downloading, Attached, LoggerPresent,
            FirstCheck, ThreadActive, Displayed, Downloaded, Backedup, ReportChanges,
            DownloadPending, PreviousLoggerPresent, ReportHeartbeat, IsTLIInterface, DisableUSBPortLED, ChangeUSBPortLED,
            clearpreviousdownload, ComPortControlled, WaitAccess;
        internal DateTime LastAttach, connectiontime, downloadstarttime;
        internal DOWNLOAD_STATUS DownloadStatus;

        /// <summary>No logger sits in the interface.</summary>
        internal bool Empty => !LoggerPresent;

        internal void Autodownloading(bool On) => Downloading = On;
    }

    /// <summary>What the interface shows the user.</summary>
    internal class InterfaceData
    {
        internal string UserView = "";
    }

    sealed partial class InterfaceController
    {
        internal static DateTime LastAutoDownload => lastautodownload;

        /// <summary>Ports the user has switched off: listed, never opened.</summary>
        internal List<string> DisabledPorts = new List<string>();

        /// <summary>Frees a download dialog's screen slot taken by GetPosition.</summary>
        internal void RemovePosition(int Position)
        {
            if (Position >= 0 && Position < activedownloads.Length) activedownloads[Position] = false;
        }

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

        internal static List<PortInfo> CommPortNames() => GetCOMPorts();

        internal static int CheckDevices(List<PortInfo> Ports, ref ERROR_CODES Result, COMMPORT_TYPE Type)
        {
            int count = 0;
            Result = DraveFenIO.LT_GetPortInfo(Ports, ref count, Type);
            return Result == ERROR_CODES.SUCCESS ? count : 0;
        }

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

        internal static ERROR_CODES SetLedMode(int Index, LED_MODE Mode, bool Force) => SetLEDMode(Index, Mode, Force);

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
}
