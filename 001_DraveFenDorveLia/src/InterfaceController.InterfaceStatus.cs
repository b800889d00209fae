/*
 * Drives the attached reader interfaces kept in the shared Instance.Interfaces list: the automatic
 * download passes run on a background worker, LED modes are pushed and device info reread, and
 * callers can wait for per-interface worker threads to stop. Every method here reads or writes
 * that shared list and static flags such as autodownloadactive, CloseDown, firstscan and
 * WizardClosing. The list can change size while these methods run, so loops recheck bounds or
 * counts instead of trusting one snapshot. The background handler sets WizardClosing when it
 * finishes, and WaitForRelease stops waiting as soon as that flag is true.
 */
namespace DraveFen.DorveLia {
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System;
    using System.Collections.Generic;
    using System.Threading;

    internal sealed partial class InterfaceController {
        // Methods
        internal static void TerminateWizardForm(object sender, System.ComponentModel.DoWorkEventArgs e) {
            Thread.Sleep(100);
            // Takes the instant-download USB setting at the start of each run, so a change between
            // runs takes effect on the next one.
            GottenCradles = SettingsController.SettingsData.EnforceUSBForInstant;
            if (autodownloadactive && !CloseDown) {
                // The count and time taken here drive the wait below, which polls every 100 ms
                // until the list holds at least num entries again, giving up after 30 seconds.
                int num = Instance.Interfaces.Count;
                DateTime now = DateAndTime.Now;
                GlobalClass.AutoAndroidDown(Instance.Interfaces, Conversions.ToBoolean(e.Argument));
                firstscan = Conversions.ToBoolean(e.Argument);
                GlobalClass.AutoDownload(Instance.Interfaces, Conversions.ToBoolean(e.Argument));
                // The worker argument sets firstscan and autodownloadactive, so passing false
                // turns automatic download off for later runs.
                autodownloadactive = Conversions.ToBoolean(e.Argument);
                while (Instance.Interfaces.Count < num) {
                    TimeSpan span = DateAndTime.Now.Subtract(now);
                    if (span.TotalSeconds >= 30) {
                        break;
                    }
                    Thread.Sleep(100);
                }
            } else {
                GlobalClass.AutoAndroidDown(Instance.Interfaces, Conversions.ToBoolean(e.Argument));
            }
            Thread.Sleep(100);
            WizardClosing = Conversions.ToBoolean(e.Cancel);
        }

        internal static void UpdateInterfaceStatus(DraveFen.SDK.DraveFenIO.LED_MODE LedMode = DraveFen.SDK.DraveFenIO.LED_MODE.LED_MODE_NONE) {
            // Walks backward and rechecks the bound on each pass because entries may be removed
            // while the loop runs; a shrunken list ends the loop instead of throwing.
            for (int index = Instance.Interfaces.Count - 1; index >= 0; index -= 1) {
                if (index >= Instance.Interfaces.Count) {
                    break;
                }
                if (Instance.Interfaces[index] != null) {
                    if (DraveFenIOService.IsDraveFenReader(Instance.Interfaces[index].Handle, ref Instance.Interfaces[index].Interface)) {
                        // LED_MODE_NONE, the default, refreshes the info without touching the
                        // LEDs.
                        if (LedMode != DraveFen.SDK.DraveFenIO.LED_MODE.LED_MODE_NONE) {
                            DraveFenIOService.ConfigureInterfaceLEDS(Instance.Interfaces[index].Handle, LedMode);
                        }
                        // ReadInterfaceInfo writes fresh data into the entry's Interface through
                        // the ref argument.
                        if (DraveFenIOService.ReadInterfaceInfo(Instance.Interfaces[index].Handle, ref Instance.Interfaces[index].Interface) != DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS) {
                            DraveFen.SDK.DraveFenIO.InterfaceInfo statusInfo = Instance.Interfaces[index].Interface;
                            statusInfo.StatusFlags |= ((DraveFen.SDK.DraveFenIO.INTERFACE_STATUS) 2);
                            DraveFen.SDK.DraveFenIO.InterfaceInfo clearInfo = Instance.Interfaces[index].Interface;
                            clearInfo.StatusFlags &= ((DraveFen.SDK.DraveFenIO.INTERFACE_STATUS) (-3));
                        }
                    }
                }
            }
        }

        internal static DraveFen.SDK.DraveFenIO.ERROR_CODES UpdateLEDMode(int Index, DraveFen.SDK.DraveFenIO.LED_MODE LedMode, bool Update) {
            DraveFen.SDK.DraveFenIO.ERROR_CODES result = DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS;
            try {
                // An Index equal to or above Count skips all work and returns SUCCESS; a negative
                // Index throws inside the try and is swallowed, so the result is SUCCESS.
                if (Instance.Interfaces.Count > Index) {
                    if (Instance.Interfaces[Index] != null) {
                        if (((int)Instance.Interfaces[Index].Interface.DeviceType == 20) || ((int)Instance.Interfaces[Index].Interface.DeviceType == 0x2eed)) {
                            // Device types 20 and 0x2eed get their LEDs set and their info reread;
                            // the value returned is the reread's code, which replaces the LED
                            // call's code.
                            result = DraveFenIOService.ConfigureInterfaceLEDS(Instance.Interfaces[Index].Handle, LedMode);
                            result = DraveFenIOService.ReadInterfaceInfo(Instance.Interfaces[Index].Handle, ref Instance.Interfaces[Index].Interface);
                        } else if (Update) {
                            result = DraveFenIOService.ReadInterfaceInfo(Instance.Interfaces[Index].Handle, ref Instance.Interfaces[Index].Interface);
                        }
                    }
                }
            } catch (Exception) {
            }
            return result;
        }

        internal static bool WaitForRelease() {
            bool done = false;
            bool result = true;
            DateTime now = DateAndTime.Now;
            while (!done) {
                Thread.Sleep(1);
                // Done once no entry has ThreadActive set.
                done = !Instance.Interfaces.Exists(attachedInterface => attachedInterface.ThreadActive);
                if (WizardClosing) {
                    done = Conversions.ToBoolean(1);
                }
                TimeSpan span = DateAndTime.Now.Subtract(now);
                // Within the first 14 seconds the loop only rechecks its exit conditions; after
                // that it always stops and returns false, even if the threads have just released.
                if (span.TotalSeconds <= 14) {
                    continue;
                }
                done = Conversions.ToBoolean(1);
                result = Conversions.ToBoolean(0);
                List<AttachedInterface>.Enumerator enumerator = Instance.Interfaces.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext()) {
                        AttachedInterface attachedInterface = enumerator.Current;
                        // Clears ThreadActive on every entry so that later waits do not block on
                        // threads that never reported completion.
                        attachedInterface.ThreadActive = Conversions.ToBoolean(0);
                    }
                }
                finally
                {
                    enumerator.Dispose();
                }
            }
            return result;
        }
    }
}
