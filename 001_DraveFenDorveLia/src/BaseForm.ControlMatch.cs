/*
 * Updates a cradle control's status display and its interface LEDs from the cradle's box and
 * connection flags, and decides whether the form may close. ControlMatch and ControlNonMatch each
 * clear the interface text and set status images and tooltips. They then find every interface
 * whose serial number matches the cradle's, set its LEDs, and add 5 to the shared refreshcount for
 * each match. ControlMatch also sets Utilise, which chooses green or idle LEDs, and may set
 * configcontinue.
 */
using System;
using System.Text;
using DraveFen.SDK.DraveFenIO;
using System.Windows.Forms;
using System.Management;
using Newtonsoft.Json;

namespace DraveFen.DorveLia
{
    public partial class BaseForm : Telerik.WinControls.UI.RadForm
    {
        /// <summary>
        /// Both timers are stopped first so neither ticks while closing. When AllowClose is false
        /// the close is cancelled and the timers stay disabled; otherwise they are disposed.
        /// </summary>
        protected internal void BaseFormClosing(FormClosingEventArgs e)
        {
            stepcomplete.Enabled = false;
            monitorusb.Enabled = false;
            if (!AllowClose) { e.Cancel = true; }
            else
            {
                monitorusb.Dispose();
                stepcomplete.Dispose();
            }
            GC.Collect();
        }

        protected void ControlMatch(ConfigureControl Cradle)
        {
            Cradle.InterfaceText = "";
            // A closed, connected box with HID or USB missing marks the cradle as not in use. For
            // example, HID true and USB false takes this branch, while both true goes to the else
            // branch.
            if (!Cradle.BoxOpen && Cradle.BoxConnected && (!Cradle.HIDConnected || !Cradle.USBConnected))
            {
                if (Cradle.HIDConnected)
                {
                    Cradle.BatteryImage();
                }
                else { Cradle.BatteryImage(); }
                Cradle.BatteryValue = InternalConstants.DefaultBatteryValue;
                Cradle.Utilise = false;
                string status = InternalConstants.ResM.GetString("DevicesConnected") + " " + InternalConstants.ProductName;
                Cradle.InterfaceText = status;
                Cradle.LoggerToolTipText = status;
                configcontinue = true;
            }
            else
            {
                Cradle.BatteryValue = InternalConstants.DefaultBatteryValue;
                Cradle.Utilise = true;
            }
            if (Cradle.BoxOpen)
            {
                Cradle.FailedImage();
                Cradle.LoggerToolTipText = InternalConstants.ResM.GetString("RemoveWarning");
            }
            // This is checked after BoxOpen, so a box that is both open and disconnected ends with
            // the NotApplied image and the ImproperlyConnected tooltip.
            if (!Cradle.BoxConnected)
            {
                Cradle.NotAppliedImage();
                Cradle.LoggerToolTipText = InternalConstants.ResM.GetString("ImproperlyConnected");
            }
            for (int i = 0; i < InterfaceController.Instance.Interfaces.Count; i++)
            {
                if (Cradle.InterfaceSN == InterfaceController.Instance.Interfaces[i].SerialNumber)
                {
                    DraveFenIOService.ConfigureInterfaceLEDS(InterfaceController.Instance.Interfaces[i].Handle, Cradle.Utilise ? LED_MODE.GREEN : LED_MODE.CONLED_IDLE);
                    refreshcount += 5;
                }
            }
        }
        protected void ControlNonMatch(ConfigureControl Cradle)
        {
            Cradle.InterfaceText = "";
            // The first matching state wins: open, then disconnected, then missing HID. A closed,
            // connected box with HID present keeps empty interface text.
            if (Cradle.BoxOpen) { Cradle.FailedImage(); Cradle.LoggerToolTipText = InternalConstants.ResM.GetString("RemoveWarning"); }
            else if (!Cradle.BoxConnected) { Cradle.NotAppliedImage(); Cradle.LoggerToolTipText = InternalConstants.ResM.GetString("ImproperlyConnected"); }
            else if (!Cradle.HIDConnected)
            {
                Cradle.NotAppliedImage();
                Cradle.LoggerToolTipText = InternalConstants.ResM.GetString("ImproperlyConnected");
                Cradle.InterfaceText = InternalConstants.ResM.GetString("NAP") + " " + InternalConstants.ProductName;
            }
            for (int i = 0; i < InterfaceController.Instance.Interfaces.Count; i++)
            {
                if (Cradle.InterfaceSN == InterfaceController.Instance.Interfaces[i].SerialNumber)
                {
                    DraveFenIOService.ConfigureInterfaceLEDS(InterfaceController.Instance.Interfaces[i].Handle, LED_MODE.CONLED_IDLE);
                    refreshcount += 5;
                }
            }
        }
    }
}
