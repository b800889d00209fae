/*
 * Runs the background work for interface downloads and device discovery, and hands out download
 * slots. DownLoadCradle runs a Downloader for one attached interface and reports any exception.
 * FindCradles and FindLoggers each do one detection pass. Each then starts or restarts a periodic
 * timer that calls findcradles or findhid. GetPosition claims the first free slot in
 * activedownloads.
 */
using DraveFen.DorveLia;
using Singletons;
using System;
using System.Threading;

namespace DraveFen.DorveLia
{
    internal sealed partial class InterfaceController
    {
        /// <summary>
        /// The thread start argument must be an AttachedInterface, because the cast throws
        /// otherwise. That cast exception is caught below and reported like any other error.
        /// </summary>
        static void DownLoadCradle(object LTInterface)
        {
            try
            {
                Downloader D = new Downloader((AttachedInterface)LTInterface);
            }
            catch (Exception e)
            {
                string[] lines = { @"*** CRITICAL ERROR DownloadController.DownLoadCradle INTERFACE THREAD ERROR", DateTime.Now.ToString(), "    Exception Source", e.ToString(), "CameraDraveFen Version" };
                DiagnosticsTraceWriteLine.ReportError(StringConcatArray.JoinLines(lines));
            }
        }

        static void FindCradles(object StateInfo)
        {
            // Returning early also skips the timer restart, so cradle polling stops once the
            // program is closing.
            if (Program.isClosing())
                return;

            if (Device.ins().HasConfigurationDevice())
                Device.ins().AsConfigurationDevice().PassiveDetectAndProcessTimer(Device.ins().GetConfigurationDevice() != null, false);

            try
            {
                // The timer is created only on the first call; later calls reset it. Either way
                // the next tick comes 3000 ms later and then every 3000 ms.
                if (Detect == null)
                    Detect = new Timer(findcradles, null, 3000, 3000);
                else
                    Detect.Change(3000, 3000);
            }
            catch (Exception e)
            {
                string[] lines = { @"*** CRITICAL ERROR DownloadController.FindCradles TIMER THREAD ERROR", DateTime.Now.ToString(), "    Exception Source", e.ToString(), "CameraDraveFen Version" };
                DiagnosticsTraceWriteLine.ReportError(StringConcatArray.JoinLines(lines));
            }
        }

        static void FindLoggers(object StateInfo)
        {
            if (Device.ins().HasConfigurationDevice())
            {
                UsbConfig.ins().DetectLTU30();
            }

            try
            {
                // This follows the same create-or-reset pattern as Detect, using its own timer.
                if (DetectHID == null)
                    DetectHID = new Timer(findhid, null, 3000, 3000);
                else
                    DetectHID.Change(3000, 3000);
            }
            catch (Exception e)
            {
                string[] lines = { @"*** CRITICAL ERROR DownloadController.FindHIDLoggers TIMER THREAD ERROR", DateTime.Now.ToString(), "    Exception Source", e.ToString(), "CameraDraveFen Version" };
                DiagnosticsTraceWriteLine.ReportError(StringConcatArray.JoinLines(lines));
            }
        }

        /// <summary>
        /// Scans slots 0 to 7 and marks the first false one as true, returning its index. If the
        /// slots are [true, true, false, ...], it returns 2. If all eight are taken, it returns 8
        /// and marks nothing.
        /// </summary>
        internal int GetPosition()
        {
            int position = -1;
            int i = 0;
            while (position==-1)
            {
                if (!activedownloads[i])
                {
                    activedownloads[i] = true;
                    position=i;
                }
                i++;
                if (i == 8 && position == -1)
                    position = 8;
            }

            return position;
        }
    }
}
