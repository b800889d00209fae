/*
 * Tracks attached USB interfaces and runs the first two steps of the quick configuration wizard. A
 * timer handler counts matching USB devices through a WMI query and sets
 * InterfaceController.InterfaceEvent when that count differs from the shared
 * BaseForm.interfacecount. WizardSetInfo takes an interface index as its background work argument,
 * finds that interface's logger in BaseForm.loggers, opens it, stores the open result on the
 * logger and sets the LED mode. WizardStep1 marks the first grid row by whether any interfaces
 * exist. WizardStep2 configures the interfaces and, while BaseForm.operations is positive, marks
 * the second row as loading and starts the wait for info.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Diagnostics;
using Telerik.WinControls;
using System.Management;
using Telerik.WinControls.UI;
using DraveFen.SDK;
using DraveFenIO = DraveFen.SDK.DraveFenIO;




namespace DraveFen.DorveLia
{
    public partial class QuickConfigForm : BaseForm
    {
        /// <summary>
        /// Polls WMI on each tick, and only a change in the count raises the event, so an unchanged
        /// set of devices causes no repeated work.
        /// </summary>
        private void TimerTickUSB(Object source, EventArgs e)
        {
            try
            {
                // Check for a changed number of interfaces
                ManagementObjectCollection coll = new ManagementObjectSearcher(@"SELECT * FROM Win32_USBControllerDevice WHERE DEPENDENT LIKE ""%USB\\\\VID_1114&PID_08B0%""").Get();
                // Counts only links whose Antecedent contains the second device ID, after the
                // WHERE clause has already narrowed the set by the Dependent ID.
                int newCount = 0;
                foreach (ManagementObject device in coll)
                {
                    if (device.GetPropertyValue(@"Antecedent").ToString().Contains(@"USB\\VID_1114&PID_08B4"))
                    {
                        newCount += 1;
                    }
                }

                if (newCount != BaseForm.interfacecount)
                {
                    InterfaceController.InterfaceEvent = true;
                    // Storing the new count makes the event fire once per change: going from 2 to
                    // 3 devices raises it, and a later tick that still sees 3 does not.
                    BaseForm.interfacecount = newCount;
                }

            }
            catch (Exception Ex)
            {
                // WMI failures are only logged, and interfacecount keeps its value, so the next
                // tick compares again.
                Debug.WriteLine(Ex.ToString());
            }
        }

        /// <summary>
        /// Acts only when the panel control at the same index as the interface shows that
        /// interface's serial number, so panel controls and interfaces must share one order.
        /// </summary>
        protected override void WizardSetInfo(Object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            int inter = (int)e.Argument;
            DraveFenIO.ERROR_CODES error = DraveFenIO.ERROR_CODES.SUCCESS;
            if (InterfaceController.Instance.Interfaces[inter].SerialNumber == ((ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[inter]).InterfaceSN)
            {
                ConfigureControl c = (ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[inter];

                //look for the logger on this interface
                for (int i = 0; i < BaseForm.loggers.Count; i++)
                {
                    // If several loggers match, the last one wins. If none matches, c.DraveFen keeps
                    // its earlier value.
                    if (BaseForm.loggers[i].Interface == c.InterfaceSN)
                    {
                        c.InterfaceProductIndex = i;
                    }
                }
                // Sets the device type from the logger's product info, keeping only the bits under
                // LT_TYPE_MASK.
                DeviceController.SetDeviceType(BaseForm.loggers[c.InterfaceProductIndex].ProductInfo, DeviceController.GetDeviceFlags(BaseForm.loggers[c.InterfaceProductIndex].ProductInfo) & DraveFenIO.DEVICE_FLAGS.LT_TYPE_MASK);

                // The interface list can shrink while this runs, so the index is checked again
                // before the handle is used.
                if (InterfaceController.Instance.Interfaces.Count - 1 < inter)
                {
                    return;
                }
                error = DraveFenIOService.draveFen_open(InterfaceController.Instance.Interfaces[inter].Handle, BaseForm.loggers[c.InterfaceProductIndex].ProductInfo);
                if (BaseForm.loggers != null && BaseForm.loggers.Count > 0)
                {

                    if (InterfaceController.Instance.Interfaces.Count - 1 < inter)
                    {
                        return;
                    }

                    // Any result other than SUCCESS or DEVICE_OPENED gets one more open attempt,
                    // while DEVICE_OPENED counts as usable and is not retried.
                    if ((int)error != (int)(DraveFenIO.ERROR_CODES.SUCCESS) && (int)error != (int)(DraveFenIO.ERROR_CODES.DEVICE_OPENED))
                    {
                        error = DraveFenIOService.draveFen_open(InterfaceController.Instance.Interfaces[inter].Handle, BaseForm.loggers[c.InterfaceProductIndex].ProductInfo);
                    }
                    if (BaseForm.loggers != null && BaseForm.loggers.Count > 0)
                    {
                        // The open result is stored on the logger before configureControls
                        // receives the matched control.
                        BaseForm.loggers[c.InterfaceProductIndex].Result = error;
                        BaseForm.configureControls(c);
                        if (InterfaceController.Instance.Interfaces.Count - 1 < inter)
                        {
                            return;
                        }

                        // Only an exact SUCCESS enables the LED and sets the mode, so
                        // DEVICE_OPENED falls to the else branch and disables the LED.
                        if ((int)error == (int)(DraveFenIO.ERROR_CODES.SUCCESS))
                        {
                            DraveFenIOService.draveFen_set_led_mode(InterfaceController.Instance.Interfaces[inter].Handle, DraveFenIO.LED_MODE.LED_ENABLE);
                            error = DraveFenIOService.draveFen_get_led_mode(InterfaceController.Instance.Interfaces[inter].Handle);
                            DraveFenIOService.draveFen_set_mode(BaseForm.loggers[c.InterfaceProductIndex].ProductInfo, true, "");
                        }
                        else
                        {
                            error = DraveFenIOService.draveFen_set_led_mode(InterfaceController.Instance.Interfaces[inter].Handle, DraveFenIO.LED_MODE.LED_DISABLE);
                        }

                        // Writes the adapter serial number straight into the interface's Interface
                        // field through ref.
                        error = DraveFenIOService.draveFen_get_adapter_serial_number(InterfaceController.Instance.Interfaces[inter].Handle, ref InterfaceController.Instance.Interfaces[inter].Interface);
                    }
                }
            }
        }

        /// <summary>
        /// The step is marked failed, with a red cross and a hidden ConfigureAgainButton, both when
        /// the list is empty and when CountInterfaces finds none on the panel.
        /// </summary>
        protected override void WizardStep1()
        {
            DeviceController.GetLoggers(BaseForm.loggers);
            if (InterfaceController.Instance.Interfaces.Count == 0)
            {
                ConfigWizardStepsGrid.Rows[0].Cells[2].Value = InternalConstants.RedCross;
                ConfigureAgainButton.Visible = false;
            }
            else
            {
                ConfigWizardStepsGrid.Rows[0].Cells[2].Value = InternalConstants.GreenTick;
                if (0 == CountInterfaces(InterfaceScrollPanel))
                {
                    ConfigWizardStepsGrid.Rows[0].Cells[2].Value = InternalConstants.RedCross;
                    ConfigureAgainButton.Visible = false;
                }
                else
                {

                    // In boot mode the Recover button is shown and canexit is given the BOOTMODE
                    // break reason.
                    if (bootmodefound)
                    {
                        RecoverButton.Visible = true;
                        canexit(this, (int)BREAK_REASONS.BOOTMODE);

                    }
                    else RecoverButton.Visible = false;
                }
            }
        }

        protected override void WizardStep2()
        {
            ConfigureInterfaces(InterfaceScrollPanel);
            // Pending operations mean info is still being collected, so getinfostart records when
            // the wait began, and the early return leaves ConfigureAgainButton as it was.
            if (BaseForm.operations > 0)
            {
                if (null != this)
                {
                    canexit(this, (int)BREAK_REASONS.COLLECTING);
                }
                ConfigWizardStepsGrid.Rows[1].Cells[2].Value = InternalConstants.LoadingAnimation;
                BaseForm.waitinginfo = true;
                BaseForm.getinfostart = DateTime.Now;
                return;
            }
            // With nothing pending, the wizard can be run again and no info is awaited.
            ConfigureAgainButton.Visible = true;
            BaseForm.waitinginfo = false;
        }
    }
}
