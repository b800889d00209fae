/*
 * Keeps one shared controller that tracks attached DraveFen interfaces and drives their background
 * polling. Initialise must run first: it loads the settings flags, creates the Interfaces list,
 * records whether the FTDI driver answers, and starts three System.Threading timers. Auto-download
 * starts after 60 s and repeats every 30 s, cradle detection starts after 1 s and repeats every 5
 * s, and HID logger detection starts after 1 s and repeats every 200 ms. Timer callbacks run on
 * thread-pool threads, so the static flags are shared across those threads. AddInterface probes a
 * port and appends an entry to Interfaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Threading;

using FTD2XX_NET;

using DraveFen;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    sealed partial class InterfaceController
    {

        /// <summary>
        /// Each delegate and timer is held in a static field, which keeps the timer referenced so
        /// it keeps firing.
        /// </summary>
        static TimerCallback autodownload;
        public static Timer Download;

        static TimerCallback findcradles;
        public static Timer Detect;

        static TimerCallback findhid;
        public static Timer DetectHID;

        static bool autodownloading;
        static bool autodownloadactive, firstscan, currentlydetecting, releasinginterfaces;
        static DateTime lastautodownload;

        internal static bool GottenCradles, InterfaceEvent;
        internal static bool CloseDown, WizardClosing;
        internal static bool DriverPresent;


        bool[] activedownloads;

        internal List<AttachedInterface> Interfaces;
        internal List<string> wifissids;

        InterfaceController()
        {

        }
        /// <summary>
        /// The constructor is private and the instance is created when the type is first used, so
        /// Instance always returns this one object.
        /// </summary>
        static InterfaceController instance = new InterfaceController();


        internal bool Active { get; set; }
        internal bool DownloadUsb { get; set; }

        internal static InterfaceController Instance { get { return instance; } }

        internal void Initialise()
        {
            autodownloadactive = Properties.Settings.Default.AutoDownloadActive;
            Active = Properties.Settings.Default.InterfaceActive;
            firstscan = true;

            CloseDown = false;
            WizardClosing = false;
            DownloadUsb = Properties.Settings.Default.ForceUSBDownload;
            // There are eight download slots, all false at start.
            activedownloads = new bool[8];

            Interfaces = new List<AttachedInterface>();
            uint devices = 0;
            // The device count is discarded. DriverPresent is true only when the FTDI query itself
            // returns FT_OK.
            DriverPresent = new FTDI().GetNumberOfDevices(ref devices) == FTDI.FT_STATUS.FT_OK;

            // start the timers
            autodownload = new TimerCallback(AutoDownload);
            Download = new Timer(autodownload, null, 60 * 1000, 30 * 1000);
            findcradles = new TimerCallback(FindCradles);
            Detect = new Timer(findcradles, null, 1000, 5 * 1000);

            findhid = new TimerCallback(FindLoggers);
            DetectHID = new Timer(findhid, null, 1000, 200);
        }

        /// <summary>
        /// Interfaces must already exist, so Initialise has to run before this. A port that fails
        /// both probes is not added.
        /// </summary>
        static void AddInterface(String PortName, PortInfo PortInfo, Int32 HIDCount = 1000)
        {
            AttachedInterface testifc = new AttachedInterface();
            testifc.Port = PortInfo;
            testifc.Name = PortName;
            // A disabled port is never connected to. It is added at once with only its name, port
            // and cleared flags.
            if (!Instance.DisabledPorts.Contains(PortName))
            {
                DraveFenHandle handle = new DraveFenHandle();
                ERROR_CODES err = LTUSB.ConnectToDraveFenHardware(handle, PortInfo);

                if (err == ERROR_CODES.SUCCESS)
                {
                    testifc.IsCradle = false;
                    testifc.IsHide = false;
                    testifc.IsStopped = false;

                    Instance.Interfaces.Add(testifc);
                    return;
                }

                // If the direct connect fails, the same handle is probed with an LED call that
                // leaves the mode unchanged. The entry is kept, with its handle and HIDCount (1000
                // unless given), only if that call succeeds.
                err = LTUSB.SetHIDLEDMode(handle, LED_MODE.NOT_CHANGED);
                testifc.Handle = handle;
                testifc.HIDCount = HIDCount;

                if (err == ERROR_CODES.SUCCESS)
                {
                    Instance.Interfaces.Add(testifc);
                }

            }
            else
            {
                testifc.IsCradle = false;
                testifc.IsHide = false;

                Instance.Interfaces.Add(testifc);
            }
        }
    }
}
