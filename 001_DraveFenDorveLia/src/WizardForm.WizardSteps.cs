/*
 * Runs the configuration wizard's steps for connected loggers. WizardStep1 queues a software
 * update check, configures interfaces from loggers and marks the first two step rows in
 * ConfigWizardStepsGrid. WizardStep2 hands the scroll panel to RunWizardSetInfo and, while
 * BaseForm.operations is above zero, shows a loading state and sets the waiting flags.
 * WizardSetInfo handles one interface, chosen by the index in e.Argument: it sets a frequency by
 * device type, reads logger info, stores the result on the logger, refreshes its control and sets
 * the LED. All three share loggers, InterfaceController.Instance.Interfaces and panel controls
 * named by interface index.
 */
#region

using System;
using System.ComponentModel;
using System.Windows.Forms;
using DraveFen.SDK;
using Telerik.WinControls.UI;
using ERROR_CODES = DraveFen.SDK.DraveFenIO.ERROR_CODES;
using LED_MODE = DraveFen.SDK.DraveFenIO.LED_MODE;
using DraveFenIO = DraveFen.SDK.DraveFenIO;

#endregion

namespace DraveFen.DorveLia
{
    public partial class WizardForm : BaseForm
    {
        /// <summary>
        /// Takes its index from DoWorkEventArgs, so it runs as a BackgroundWorker DoWork handler,
        /// one call per interface.
        /// </summary>
        protected override void WizardSetInfo(object sender, DoWorkEventArgs e)
        {
            // tt is both the index into InterfaceController.Instance.Interfaces and the name of that interface's
            // ConfigureControl in the scroll panel.
            var tt = (int) e.Argument;
            // Starting at INVALID_PARAMETER means a device matching none of the type branches, or
            // an unselected thermistor or temperature control, skips the logger info read and
            // falls through to the LED NONE branch.
            var result = ERROR_CODES.INVALID_PARAMETER;

            // Both the interface list and the panel must hold this index, e.g. with 3 interfaces
            // tt = 2 passes (2 >= 2) and tt = 3 fails; the control key is the index as an
            // invariant-culture string such as "2".
            if (InterfaceController.Instance.Interfaces.Count - 1 >= tt &&
                InterfaceScrollPanel.PanelContainer.Controls.ContainsKey(tt.ToString(System.Globalization.CultureInfo.InvariantCulture)))
            {
                var ctrl =
                    (ConfigureControl) InterfaceScrollPanel.PanelContainer.Controls[tt.ToString(System.Globalization.CultureInfo.InvariantCulture)];
                // The count is checked again before each indexed use of Interfaces, so the method
                // returns early instead of indexing past the end if the list has shrunk.
                if (InterfaceController.Instance.Interfaces.Count - 1 < tt) return;
                // USB and SD loggers get the default frequency whether or not their control is
                // selected.
                if (loggers[ctrl.InterfaceProductIndex].ProductInfo.DeviceType == (DraveFenIO.DEVICE_TYPE)(int) DraveFen.SDK.DraveFenIO.PRODUCT.LT_USB ||
                    loggers[ctrl.InterfaceProductIndex].ProductInfo.DeviceType == (DraveFenIO.DEVICE_TYPE)(int) DraveFen.SDK.DraveFenIO.PRODUCT.LT_SD)
                {
                    result =
                        DraveFenIOService.SetFrequency(InterfaceController.Instance.Interfaces[tt].Handle,
                            (int) Constants.DEFAULT_FREQUENCIES.DEFAULT_FREQUENCY);
                }

                // Thermistor loggers are only set when their control is selected.
                if (loggers[ctrl.InterfaceProductIndex].ProductInfo.DeviceType == (DraveFenIO.DEVICE_TYPE)(int) DraveFen.SDK.DraveFenIO.PRODUCT.LT_THERMISTOR)
                {
                    if (ctrl.Selected)
                    {
                        result = DraveFenIOService.SetFrequency(InterfaceController.Instance.Interfaces[tt].Handle,
                            (int) Constants.DEFAULT_FREQUENCIES.DEFAULT_THERMISTOR);
                    }
                }

                if (loggers[ctrl.InterfaceProductIndex].ProductInfo.DeviceType == (DraveFenIO.DEVICE_TYPE)(int) DraveFen.SDK.DraveFenIO.PRODUCT.LT_TEMPERATURE)
                {
                    if (ctrl.Selected)
                    {
                        result = DraveFenIOService.SetFrequency(InterfaceController.Instance.Interfaces[tt].Handle,
                            (int) Constants.DEFAULT_FREQUENCIES.DEFAULT_TEMPERATURE);
                    }
                }

                // Logger info is read into ProductInfo only after a successful frequency set; any
                // failure other than INVALID_PARAMETER gets exactly one retry.
                if (result == ERROR_CODES.SUCCESS)
                {
                    if (InterfaceController.Instance.Interfaces.Count - 1 < tt) return;
                    result = DraveFenIOService.GetLoggerInfo(InterfaceController.Instance.Interfaces[tt].Handle,
                        loggers[ctrl.InterfaceProductIndex].ProductInfo);
                    if (loggers == null || loggers.Count == 0) return;
                    if (InterfaceController.Instance.Interfaces.Count - 1 < tt) return;
                    if (result != ERROR_CODES.SUCCESS && result != ERROR_CODES.INVALID_PARAMETER)
                    {
                        result = DraveFenIOService.GetLoggerInfo(InterfaceController.Instance.Interfaces[tt].Handle,
                            loggers[ctrl.InterfaceProductIndex].ProductInfo);
                    }
                }

                if (loggers == null || loggers.Count == 0) return;
                // The final result is stored on the logger before the control refreshes, so the
                // panel shows this attempt's outcome.
                loggers[ctrl.InterfaceProductIndex].Result = result;
                ctrl.Update();
                if (InterfaceController.Instance.Interfaces.Count - 1 < tt) return;

                // On success the LED is set to the default speed, toggled, and the logger's mode
                // is set; on failure the LED mode is NONE.
                if (result == ERROR_CODES.SUCCESS)
                {
                    var result2 = DraveFenIOService.SetLEDSpeed(InterfaceController.Instance.Interfaces[tt].Handle,
                        (LED_MODE) Constants.DEFAULT_LED_STATE.DEFAULT);
                    result = DraveFenIOService.ToggleLED(InterfaceController.Instance.Interfaces[tt].Handle);
                    DraveFenIOService.draveFen_set_mode(loggers[ctrl.InterfaceProductIndex].ProductInfo, true, "");
                }
                else
                {
                    var result3 = DraveFenIOService.SetLEDSpeed(InterfaceController.Instance.Interfaces[tt].Handle,
                        (LED_MODE) Constants.DEFAULT_LED_STATE.NONE);
                }

                // UpdateInterface runs only for interfaces that are neither USB nor SD, and is
                // passed the Interface by ref.
                if (InterfaceController.Instance.Interfaces[tt].Interface.DeviceType != (DraveFenIO.INTERFACE_TYPE)(int) DraveFen.SDK.DraveFenIO.INTERFACE_MODES.USB_INTERFACE)
                {
                    if (InterfaceController.Instance.Interfaces[tt].Interface.DeviceType != (DraveFenIO.INTERFACE_TYPE)(int) DraveFen.SDK.DraveFenIO.INTERFACE_MODES.SD_INTERFACE)
                    {
                        var result4 = DraveFenIOService.UpdateInterface(InterfaceController.Instance.Interfaces[tt].Handle,
                            ref InterfaceController.Instance.Interfaces[tt].Interface);
                    }
                }
            }
        }

        /// <summary>
        /// SoftwareUpdate is posted with BeginInvoke, so it runs later on the UI thread and this
        /// step goes on without waiting for it.
        /// </summary>
        protected override void WizardStep1()
        {
            if (this != null)
            {
                this.BeginInvoke(new Action(() => SoftwareUpdate()));
            }

            BaseForm.ConfigureInterfaces(loggers);

            // With no interfaces the first row gets a red cross and ConfigureAgainButton is
            // enabled so the user can retry.
            if (InterfaceController.Instance.Interfaces.Count == 0)
            {
                ConfigWizardStepsGrid.Rows[0].Cells[3].Value = InternalConstants.RedCross;
                ConfigureAgainButton.Enabled = true;
                return;
            }

            ConfigWizardStepsGrid.Rows[0].Cells[3].Value = InternalConstants.GreenTick;
            // Interfaces exist but the panel has no controls, so the second row is marked failed
            // instead.
            if (InterfaceScrollPanel.PanelContainer.Controls.Count == 0)
            {
                ConfigWizardStepsGrid.Rows[1].Cells[3].Value = InternalConstants.RedCross;
                ConfigureAgainButton.Enabled = true;
                return;
            }

            // The Recover button is shown only when bootmodefound is set.
            if (bootmodefound)
            {
                RecoverButton.Visible = true;
            }
            else
            {
                RecoverButton.Visible = false;
            }
        }

        protected override void WizardStep2()
        {
            RunWizardSetInfo(InterfaceScrollPanel);
            // Pending operations disable Next on the UI thread, show the loading animation, set
            // waitinginfo and record the start time in getinfostart.
            if (BaseForm.operations > 0)
            {
                if (this != null)
                {
                    this.BeginInvoke(new Action(() => NextButtonEnabled(false)));
                }

                ConfigWizardStepsGrid.Rows[1].Cells[3].Value = InternalConstants.LoadingAnimation;
                BaseForm.waitinginfo = true;
                getinfostart = DateTime.Now;
                return;
            }

            // Without pending operations the step clears waitinginfo and pollinterfaces and lets
            // the user configure again.
            ConfigureAgainButton.Enabled = true;
            BaseForm.waitinginfo = false;
            BaseForm.pollinterfaces = false;
        }
    }
}
