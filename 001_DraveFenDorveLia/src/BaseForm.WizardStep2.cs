/*
 * Prepares each attached interface for step 2 of the wizard and starts one background job per
 * device that is ready. Interfaces and panel controls are matched by index, so control i shows the
 * state of interface i. A simulated serial USB device is set up on the spot, a ready device gets a
 * background worker, and any other device is marked inactive. The form fields operations and
 * processed are reset here, and wizardform selects which worker handler runs.
 */
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using DraveFen.SDK;
using System.ComponentModel;
using System.Management;

namespace DraveFen.DorveLia
{
    public partial class BaseForm : RadForm
    {
        #region Interfaces
        /// <summary>
        /// wizard step 2
        /// </summary>
        protected void WizardStep2(RadScrollablePanel Panel)
        {
            // operations starts at 18 and grows by 18 for each worker started, so two ready
            // devices give 18 + 18 + 18 = 54.
            operations = 18;
            processed = 0;
            for (int i = 0; i < InterfaceController.Instance.Interfaces.Count; i++)
            {
                if (InterfaceController.Instance.Interfaces[i].Attached)
                {
                    // Interfaces with no control at the same index are skipped, so the cast of
                    // Controls[i] below cannot go out of range.
                    if (Panel.PanelContainer.Controls.Count > i)
                    {
                        #region Simulated SerialUSB
                        if (!wizardform)
                        {
                            // The length test ensures at least 12 characters, which Substring(0,
                            // 12) needs; a shorter ID would throw ArgumentOutOfRangeException.
                            if (InterfaceController.Instance.Interfaces[i].Interface.ProductID.Length > 11)
                            {
                                if (InterfaceController.Instance.Interfaces[i].Interface.ProductID.Substring(0, 12) == "SerialUsb1.1") //special case, we are in simulation
                                {
                                    ConfigureControl device = (ConfigureControl)Panel.PanelContainer.Controls[i];
                                    device.devSerial(InterfaceController.Instance.Interfaces[i].Interface.SerialNumber); //Sets the device serial 
                                    device.IconChange(Properties.Resources.usbinterfaceactive); //Sets the device icon
                                    device.ClearProgressBar();
                                    device.DisplayErrorMessage(InternalConstants.ResM.GetString("Q")); //Sets device resolution text
                                    device.RecordNew = true;
                                    // continue skips the status query and the worker, so a
                                    // simulated device never gets a background job.
                                    continue;
                                }
                            }
                        }
                        #endregion

                        // The status is queried only when the device is not yet Initialised; the
                        // call updates the Interface entry through ref, and the Ready test below
                        // reads those flags.
                        if (!InterfaceController.Instance.Interfaces[i].Interface.StatusFlags.HasFlag(DraveFen.SDK.DraveFenIO.INTERFACE_STATUS.Initialised))
                        {
                            DraveFen.SDK.DraveFenIO.ERROR_CODES result = DraveFenIOService.LT_GetDeviceStatus(InterfaceController.Instance.Interfaces[i].Handle, ref InterfaceController.Instance.Interfaces[i].Interface);
                        }

                        if (InterfaceController.Instance.Interfaces[i].Interface.StatusFlags.HasFlag(DraveFen.SDK.DraveFenIO.INTERFACE_STATUS.Ready))
                        {
                            if (InterfaceController.Instance.Interfaces[i].Interface.StatusFlags.HasFlag(DraveFen.SDK.DraveFenIO.INTERFACE_STATUS.Locked)) //Device locked
                            {
                                // A locked but ready device is unlocked before its worker is
                                // started.
                                DraveFen.SDK.DraveFenIO.ERROR_CODES result = DraveFenIOService.LT_UnLockDevice(InterfaceController.Instance.Interfaces[i].Handle);
                            }

                            #region Main code

                            ConfigureControl dev = (ConfigureControl)Panel.PanelContainer.Controls[i];
                            // The control is put in its busy state before the worker runs.
                            dev.SetBusy(true);
                            if (!wizardform)
                            {
                                dev.ClearProgressBar();
                            }

                            // A new worker per device; the index passed to RunWorkerAsync tells
                            // the handler which interface and control to use.
                            BackgroundWorker bw = new BackgroundWorker();

                            if (!wizardform)
                            {
                                bw.DoWork += WizardGetInfo;
                            }
                            else
                            {
                                bw.DoWork += WizardGetData;
                            }
                            bw.RunWorkerAsync(i);
                            operations += 18;
                            #endregion
                        }
                        else
                        {
                            #region Device is busy, cannot init
                            // A device that is not Ready gets the inactive icon, no worker, and
                            // RecordNew set to false.
                            ConfigureControl busydev = (ConfigureControl)Panel.PanelContainer.Controls[i];
                            busydev.DisplayErrorMessage(InternalConstants.ResM.GetString("y"));
                            busydev.IconChange(Properties.Resources.usbinterfaceinactive);
                            busydev.ClearProgressBar();
                            busydev.DisplayErrorMessage(InternalConstants.ProductName + "" + InternalConstants.ResM.GetString("y"));
                            busydev.RecordNew = false;
                            #endregion
                        }
                    }
                }
            }
        }
        #endregion
    }
}
