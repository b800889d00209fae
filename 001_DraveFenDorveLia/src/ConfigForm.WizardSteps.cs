/*
 * Runs the configuration wizard steps of the config form. It also checks whether the selected
 * logger allows saving a profile, watches the USB root hub count through WMI, and pushes Wi-Fi
 * SSIDs into the alarm tab. WizardSetInfo runs on a background worker for one interface index: it
 * disables the RFID carrier, pushes product info with one retry, waits, and may start online
 * registration. It then connects and stops the logger and finishes with an LED mode. WizardStep1
 * rebuilds the logger panels and WizardStep2 starts or ends the wait for pending operations,
 * sharing loggers, interfacecount, waitinginfo and InterfaceController.Instance with the rest of
 * the form.
 */
using System;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using DraveFen.SDK;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using DraveFenIO = DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class ConfigForm : BaseForm
    {

        /// <summary>
        /// Gives true only when selectedlogger indexes an entry in loggers and that logger is
        /// RAPID_USB; a negative or out-of-range index, or any other product type, gives false.
        /// </summary>
        private bool SaveProfileEnabled()
        {
            bool enabled = false;
            if (selectedlogger >= 0)
            {
                if (selectedlogger < loggers.Count)
                {
                    if (loggers[selectedlogger].ProductInfo.ProductType == DraveFen.SDK.DraveFenIO.PRODUCT_TYPE.RAPID_USB)
                    {
                        enabled = true;
                    }
                }
            }
            return enabled;
        }

        /// <summary>
        /// Compares the number of root hubs with the last stored count; for example stored 2 and
        /// now 3 raises InterfaceEvent and stores 3, and a later tick that still finds 3 raises
        /// nothing.
        /// </summary>
        private void TimerTickUSB(object source, EventArgs e)
        {
            try
            {
                ManagementObjectCollection collection = new ManagementObjectSearcher("Select * from Win32_USBHub").Get();
                int count = 0;
                foreach (ManagementObject usbControllerID in collection)
                {
                    // The escaped literal matches the text USB\ROOT\ in the object's string form.
                    if (usbControllerID.ToString().Contains("USB\\ROOT\\"))
                    {
                        count = count + 1;
                    }
                }
                if (count != interfacecount)
                {
                    InterfaceController.InterfaceEvent = true;
                    interfacecount = count;
                }
            }
            catch (Exception ex)
            {
                // A failed WMI query is only logged, so interfacecount stays as it was and no
                // event is raised on that tick.
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }

        internal void UpdateSSIDList()
        {
            int controls = 0;
            // Invoke blocks until the lambda has run on the UI thread, so controls holds the child
            // count before the check below.
            MainScrollPanel.Invoke(new MethodInvoker(() => //thread safe
            {
                controls = MainScrollPanel.PanelElement.Children.Count;
            }));
            // Only when the panel has at least one child is its first container control, cast to
            // AlarmTabsData, given the current SSID list.
            if(controls > 0)
            {
                ((DraveFen.CustomControls.AlarmTabsData)MainScrollPanel.PanelContainer.Controls[0]).UpdateWifiDropDown(InterfaceController.Instance.wifissids);
            }
        }

        protected override void WizardSetInfo(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            int ifcindex = (int)e.Argument;
            // Starting from a non-success code means that when no carrier branch runs, product
            // info is never pushed and the LED ends DISABLED.
            DraveFenIO.ERROR_CODES result = DraveFenIO.ERROR_CODES.NO_SDK_MEMORY_ALLOCATED;
            // Work is done only if the interface at this index still has the serial number shown
            // by the panel control at the same index.
            if (InterfaceController.Instance.Interfaces[ifcindex].SerialNumber == ((ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[ifcindex]).InterfaceSN)
            {
                ConfigureControl control = (ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[ifcindex];
                // This count check is repeated before later uses of Interfaces[ifcindex]; with
                // index 2 and two interfaces, 2 is less than 3 and the method returns.
                if (InterfaceController.Instance.Interfaces.Count < (ifcindex + 1))
                {
                    return;
                }
                // RAPID_USB and RAPID_UHF always get the carrier disabled, while LOG32, LOG100 and
                // LOG200 get it only when connected by USB; result holds the code of that call.
                if ((loggers[control.InterfaceProductIndex].ProductInfo.ProductType == DraveFen.SDK.DraveFenIO.PRODUCT_TYPE.RAPID_USB) ||
                        (loggers[control.InterfaceProductIndex].ProductInfo.ProductType == DraveFen.SDK.DraveFenIO.PRODUCT_TYPE.RAPID_UHF))
                {
                    result = DraveFenIOService.USBSetLoDCRFIDCarrier(InterfaceController.Instance.Interfaces[ifcindex].Handle, DraveFenIOService.DISABLE_LO_DC_RFID_CARRIER);
                }

                if (loggers[control.InterfaceProductIndex].ProductInfo.ProductType == DraveFen.SDK.DraveFenIO.PRODUCT_TYPE.LOG32)
                {
                    if (control.USB)
                    {//Only for USB connected logger interfaces
                        result = DraveFenIOService.USBSetLoDCRFIDCarrier(InterfaceController.Instance.Interfaces[ifcindex].Handle, DraveFenIOService.DISABLE_LO_DC_RFID_CARRIER);
                    }
                }

                if (loggers[control.InterfaceProductIndex].ProductInfo.ProductType == DraveFen.SDK.DraveFenIO.PRODUCT_TYPE.LOG100)
                {
                    if (control.USB)
                    {//Only for USB connected logger interfaces
                        result = DraveFenIOService.USBSetLoDCRFIDCarrier(InterfaceController.Instance.Interfaces[ifcindex].Handle, DraveFenIOService.DISABLE_LO_DC_RFID_CARRIER);
                    }
                }
                if (loggers[control.InterfaceProductIndex].ProductInfo.ProductType == DraveFen.SDK.DraveFenIO.PRODUCT_TYPE.LOG200)
                {
                    if (control.USB)
                    {//Only for USB connected logger interfaces
                        result = DraveFenIOService.USBSetLoDCRFIDCarrier(InterfaceController.Instance.Interfaces[ifcindex].Handle, DraveFenIOService.DISABLE_LO_DC_RFID_CARRIER);
                    }
                }
                // Product info is pushed only after the carrier was disabled successfully.
                if (result == DraveFenIO.ERROR_CODES.SUCCESS)
                {
                    if (InterfaceController.Instance.Interfaces.Count < (ifcindex + 1))
                    {
                        return;
                    }
                    result = DraveFenIOService.UpdateBaseProductInformation(InterfaceController.Instance.Interfaces[ifcindex].Handle, loggers[control.InterfaceProductIndex].ProductInfo);
                    if ((loggers == null) || (loggers.Count == 0))
                    {
                        return;
                    }
                    if (InterfaceController.Instance.Interfaces.Count < (ifcindex + 1))
                    {
                        return;
                    }
                    // One more attempt is made unless the first gave SUCCESS, NOT_SUPPORTED or
                    // BOOTMODE_AT_STARTUP; the second code is kept whatever it is.
                    if ((result != DraveFenIO.ERROR_CODES.SUCCESS) && (result != DraveFenIO.ERROR_CODES.NOT_SUPPORTED) && (result != DraveFenIO.ERROR_CODES.BOOTMODE_AT_STARTUP))
                    {//Try once more
                        result = DraveFenIOService.UpdateBaseProductInformation(InterfaceController.Instance.Interfaces[ifcindex].Handle, loggers[control.InterfaceProductIndex].ProductInfo);
                    }
                }

                DraveFenIO.LED_MODE ledmode;
                // Ten sleeps of 100 ms give a pause of about one second before the result is
                // stored.
                for (int wait = 0; wait < 10; wait++)
                {
                    System.Threading.Thread.Sleep(100);
                }
                if ((loggers == null) || (loggers.Count == 0))
                {
                    return;
                }
                // The final code is stored on the logger entry the panel control points to.
                loggers[control.InterfaceProductIndex].Result = result;

                if (UserProfile.Instance.DraveFenOnlineSettings.DraveFenOnlineAutoRegisterCheck)
                {
                    //Issue a background worker to register the logger online
                    System.ComponentModel.BackgroundWorker BW = new System.ComponentModel.BackgroundWorker();
                    // Registration runs on its own worker with the same interface index, and this
                    // thread then pauses 500 ms.
                    BW.DoWork += RegisterLoggerLTO;
                    BW.RunWorkerAsync(ifcindex);
                    System.Threading.Thread.Sleep(500);
                }

                control.Refresh();
                // The LED stays BLINK_RED after a successful configuration and becomes DISABLED
                // otherwise; the ConnectLogger code does not change the LED mode.
                ledmode = DraveFenIO.LED_MODE.BLINK_RED;
                if (InterfaceController.Instance.Interfaces.Count < (ifcindex + 1))
                {
                    return;
                }
                if (result == DraveFenIO.ERROR_CODES.SUCCESS)
                {
                    result = DraveFenIOService.ConnectLogger(InterfaceController.Instance.Interfaces[ifcindex].Handle);
                    DraveFenIOService.StopLogger(loggers[control.InterfaceProductIndex].ProductInfo, false, "");
                }
                else
                {
                    ledmode = DraveFenIO.LED_MODE.DISABLED;
                }

                // The index, LED mode and true are passed on, and the returned code is not used
                // further here.
                DraveFenIO.ERROR_CODES end = DraveFenIOService.FinishedConfiguration(ifcindex, ledmode, true);
            }
        }

        protected override void WizardStep1()
        {
            if (this != null)
            {
                this.SetLabelText(DraveFen.DorveLia.SplashForm.sInitialise);
            }

            // Loggers are cleared so that panels built by GetInterfacePanelControls start from an
            // empty list.
            loggers.Clear();
            // With no interfaces, row 0 shows a red cross and the user can only configure again.
            if (InterfaceController.Instance.Interfaces.Count == 0)
            {
                ConfigWizardStepsGrid.Rows[0].Cells[0].Value = InternalConstants.RedCross;
                ConfigWizardStepsGrid.Rows[0].Tag = "";
                ConfigureAgainButton.Visible = true;
                return;
            }
            ConfigWizardStepsGrid.Rows[0].Cells[0].Value = InternalConstants.GreenTick;
            ConfigWizardStepsGrid.Rows[0].Tag = "";

            // A zero panel count marks row 1 as failed and stops the step there.
            if (GetInterfacePanelControls(this, InterfaceScrollPanel) == 0)
            {
                ConfigWizardStepsGrid.Rows[1].Cells[0].Value = InternalConstants.RedCross;
                ConfigWizardStepsGrid.Rows[1].Tag = "";
                ConfigureAgainButton.Visible = true;
                return;
            }
            // The recover button shows only when a logger in boot mode was found.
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
            DeleteInterfaces(this, InterfaceScrollPanel);
            // Pending operations put a loading animation on row 1 and record when the wait for
            // info began.
            if (operations > 0)
            {
                if (this != null)
                {
                    this.SetLabelText(DraveFen.DorveLia.SplashForm.sConfiguringLogger);
                }

                ConfigWizardStepsGrid.Rows[1].Cells[0].Value = InternalConstants.LoadingAnimation;
                ConfigWizardStepsGrid.Rows[1].Tag = "";
                waitinginfo = true;
                getinfostart = System.DateTime.Now;
            }
            else
            {
                // repeatconfigure is cleared before RepeatConfiguration runs, so the repeat
                // happens once per request.
                if (repeatconfigure)
                {
                    finalscreen = false;
                    repeatconfigure = false;
                    RepeatConfiguration(this);
                    return;
                }
                // With nothing left to do, waiting and interface polling stop and the user can
                // configure again.
                ConfigureAgainButton.Visible = true;
                waitinginfo = false;
                pollinterfaces = false;
            }
        }
    }
}
