/*
 * Drives the device-configuration wizard of this form. A timer counts attached USB devices
 * matching one VID/PID through WMI and raises an interface event when that count changes. A
 * background routine resets the device at one interface index, records its error code and sets its
 * LEDs. The step methods set status icons in the wizard grid and enable or disable buttons.
 * RunConfigure walks the interface panel's controls, matches each to a logger by serial number and
 * fills in profile names. The loggers list, InterfaceController.Instance.Interfaces and the
 * InterfaceScrollPanel controls are shared, and the panel controls and Interfaces are read by the
 * same position i.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Management;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Telerik.Reporting.Drawing;
using DraveFen.DorveLia;
using DraveFen.SDK;
using FTD2XX_NET;
using DraveFenIO = DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class ProfileConfiguration : BaseForm
    {
        /// <summary>
        /// Once Updater.Finished holds, each tick increments delaycounter. The work runs on the
        /// third finished tick, and that same tick disables the timer, so it happens only once. The
        /// status text update is marshalled onto the UI thread through MyInvoke.
        /// </summary>
        protected override void UpdateTick(Object source, EventArgs e)
        {
            if (Updater.Finished)
            {
                delaycounter++;
                if (delaycounter == 3)
                {
                    updatetimer.Enabled = false;
                    updated = true;
                    MyInvoke.Invoke(this, (MethodInvoker)delegate
                    {
                        Update_Status_Text(this);
                    });
                }
            }
        }
        
        /// <summary>
        /// Counts PnP entities whose string form contains the given VID/PID and compares the total
        /// with the stored interfacecount. If a WMI call throws, the exception is logged and
        /// interfacecount is left unchanged, so the next tick compares again.
        /// </summary>
        private void TimerTickUSB(Object source, EventArgs e)            
        {
            int icount = 0;
            try
            {
                ManagementObjectCollection collection;
                var searcher = new ManagementObjectSearcher(@"Select * From Win32_PnPEntity");
                collection = searcher.Get();
                foreach (ManagementObject device in collection)
                {
                    if (device.ToString().IndexOf(@"USB\VID_0403&PID_6001") != -1)
                        icount++;
                                      
                }
           
                // Adding or removing a device both set the event. For example, a stored count of 1
                // and a new count of 2 set InterfaceEvent and store 2.
                if (icount != interfacecount)
                {
                    InterfaceController.InterfaceEvent = true;
                    interfacecount = icount;
                }
            }
            catch (Exception ex)
            {
                LogErrorWindow.LogMessage(ex.ToString());
            }
        }

        /// <summary>
        /// e.Argument is an index used in both Interfaces and the panel controls. Nothing happens
        /// unless the serial numbers at that index agree.
        /// </summary>
        protected override void WizardSetInfo(object sender, DoWorkEventArgs e)
        {
            int i = (int)e.Argument;
            DraveFen.SDK.DraveFenIO.ERROR_CODES ec = DraveFen.SDK.DraveFenIO.ERROR_CODES.TEST_CODE;
            ConfigureControl LoggerConfiguration;
            if (InterfaceController.Instance.Interfaces[i].SerialNumber == ((ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[i]).InterfaceSN)
            {
                LoggerConfiguration = (ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[i];
                // The loop does not break, so the last logger with a matching serial wins. If none
                // matches, InterfaceProductIndex keeps its earlier value.
                for (int j = 0; (j < loggers.Count); j++)
                {
                    if (loggers[j].ProductInfo.SerialNumber == LoggerConfiguration.InterfaceSN)
                    {
                        LoggerConfiguration.InterfaceProductIndex = j;
                    }
                }
                // Clears the POST_LAUNCHED bit from the matched logger's flags before the reset
                // and leaves the other bits intact.
                loggers[LoggerConfiguration.InterfaceProductIndex].ProductInfo.DeviceFlags = loggers[LoggerConfiguration.InterfaceProductIndex].ProductInfo.DeviceFlags & ~DraveFen.SDK.DraveFenIO.DEVICE_FLAGS.POST_LAUNCHED;
                // Returns if i is past the end of Interfaces. The same check is repeated before
                // each later use of Interfaces[i].
                if ((InterfaceController.Instance.Interfaces.Count - 1) < i)
                {
                    return;
                }
                ec = DraveFenIOService.FT232h_Reset(InterfaceController.Instance.Interfaces[i].Handle, loggers[LoggerConfiguration.InterfaceProductIndex].ProductInfo);
                if ((loggers == null) || (loggers.Count == 0))
                {
                    return;
                }
                if ((InterfaceController.Instance.Interfaces.Count - 1) < i)
                {
                    return;
                }
                // A non-zero code gets exactly one more reset attempt, except DEVICE_NOT_FOUND,
                // which is never retried.
                if ((ec != 0) && (ec != DraveFen.SDK.DraveFenIO.ERROR_CODES.DEVICE_NOT_FOUND))
                {
                    ec = DraveFenIOService.FT232h_Reset(InterfaceController.Instance.Interfaces[i].Handle, loggers[LoggerConfiguration.InterfaceProductIndex].ProductInfo);
                }
                if ((loggers == null) || (loggers.Count == 0))
                {
                    return;
                }
                // The logger keeps the code text from the last reset attempt, and the control is
                // refreshed to show it.
                loggers[LoggerConfiguration.InterfaceProductIndex].ErrorCode = ec.ToString();
                LoggerConfiguration.Refresh();
                if ((InterfaceController.Instance.Interfaces.Count - 1) < i)
                {
                    return;
                }
                // After a successful reset, the LED is inverted and the device is re-enumerated.
                // ec then holds the re-enumerate result, which is not stored on the logger. A
                // failed reset turns the LED red instead.
                if (ec == 0)
                {
                    DraveFenIOService.FT232h_LED(InterfaceController.Instance.Interfaces[i].Handle, DraveFen.SDK.DraveFenIO.LED_MODE.LED_INVERTED);
                    ec = DraveFenIOService.FT_ReEnumerate(InterfaceController.Instance.Interfaces[i].Handle);
                    DraveFenIOService.FT232h_LED(loggers[LoggerConfiguration.InterfaceProductIndex].ProductInfo, false, "");
                }
                else
                {
                    DraveFenIOService.FT232h_LED(InterfaceController.Instance.Interfaces[i].Handle, DraveFen.SDK.DraveFenIO.LED_MODE.RED);
                }
                DraveFenIOService.FT232h_LED(InterfaceController.Instance.Interfaces[i].Handle, ref InterfaceController.Instance.Interfaces[i].Interface);
            }
        }

        /// <summary>
        /// Fills loggers from the enumerated devices. Row 0 shows a red cross and both buttons are
        /// disabled when there are no interfaces or no interface controls. Otherwise row 0 shows a
        /// green tick, and RecoverButton is visible only when bootmodefound is set.
        /// </summary>
        protected override void WizardStep1()
        {
            InterfaceController.EnumerateDevices(loggers);
            if (InterfaceController.Instance.Interfaces.Count == 0)
            {
                ConfigWizardStepsGrid.Rows[0].Cells[1].Value = InternalConstants.RedCross;
                ConfigureAgainButton.Enabled = false;
                PreserveDescriptionCheck.Enabled = false;                
            }
            else
            {
                ConfigWizardStepsGrid.Rows[0].Cells[1].Value = InternalConstants.GreenTick;
                if (this.GetInterfaceControlCount(InterfaceScrollPanel) == 0)
                {
                    ConfigWizardStepsGrid.Rows[0].Cells[1].Value = InternalConstants.RedCross;
                    ConfigureAgainButton.Enabled = false;
                    PreserveDescriptionCheck.Enabled = false;
                }
                else
                {
                    if (bootmodefound)
                    {
                        RecoverButton.Visible = true;
                    }
                    else
                    {
                        RecoverButton.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the interface panel first. With pending operations, it shows a progress bar and a
        /// loading animation in row 1 and records getinfostart as the start of the wait. Without
        /// pending operations, Configure Again is re-enabled and no wait begins.
        /// </summary>
        protected override void WizardStep2()
        {
            this.RemovePanelControls(InterfaceScrollPanel);
            if (operations > 0)
            {
                if (this != null)
                {
                    this.AddProgressBar(this);
                }
                ConfigWizardStepsGrid.Rows[1].Cells[1].Value = InternalConstants.LoadingAnimation;
                waitinginfo = true;
                getinfostart = DateTime.Now;
            }
            else
            {
                ConfigureAgainButton.Enabled = true;
                waitinginfo = false;
            }
        }
        /// <summary>
        /// The local named InterfaceController is a ConfigureControl and hides the type of that
        /// name inside this method.
        /// </summary>
        protected override void RunConfigure()
        {
            ConfigureControl LoggerConfiguration;
            ConfigureControl InterfaceController;
            int i;
            int j;
            ConfigureAgainButton.Enabled = false;
            PreserveDescriptionCheck.Enabled = false;
            // Expects the first control in MainScrollPanel to be a RadToggleSwitch; any other
            // control makes this cast throw.
            multialarm = ((RadToggleSwitch)MainScrollPanel.PanelContainer.Controls[0]).Value;

            i = 0;
            while (i < InterfaceScrollPanel.PanelContainer.Controls.Count)
            {
                LoggerConfiguration = (ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[i];
                // Controls that are launched but not logging are only matched to a logger index.
                // Controls that are logging or not launched go to ShowLogger.
                if (LoggerConfiguration.IsLaunched)
                {
                    if (!LoggerConfiguration.IsLogging)
                    {
                        for (j = 0; j < loggers.Count; j++)
                        {
                            if (loggers[j].ProductInfo.SerialNumber == LoggerConfiguration.InterfaceSN)
                            {
                                LoggerConfiguration.InterfaceProductIndex = j;
                            }
                        }
                    }
                    else
                    {
                        ShowLogger(LoggerConfiguration);
                    }
                }
                else
                {
                    ShowLogger(LoggerConfiguration);
                }
                i = i + 1;
            }

            // A second pass over every control fills in the profile name from MainScrollPanel,
            // honouring the preserve-description checkbox.
            i = 0;
            while (i < InterfaceScrollPanel.PanelContainer.Controls.Count)
            {
                InterfaceController = (ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[i];
                this.FillInProfileName(InterfaceController, MainScrollPanel, PreserveDescriptionCheck.Checked);
                i = i + 1;
            }
            ConfigWizardStepsGrid.Rows[2].Cells[1].Value = InternalConstants.LoadingAnimation;
            this.UpdateStatusText(InterfaceScrollPanel);
        }

        /// <summary>
        /// Stops the USB monitor and enables stepcomplete. It restores the parent window if there
        /// is one, closes this form, and only then launches the first path returned by
        /// GetRecoveryTools.
        /// </summary>
        private void RecoverButton_Click(object sender, EventArgs e)
        {
            monitorusb.Enabled = false;
            stepcomplete.Enabled = true;
            if (ParentWindow != null)
            {
                ParentWindow.Restore();
            }
            Close();
            System.Diagnostics.Process.Start((string)DraveFenDevices.GetRecoveryTools()[0]);            
        }

        /// <summary>
        /// Disposes the designer components only when disposing is true, and always lets the base
        /// class dispose afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
