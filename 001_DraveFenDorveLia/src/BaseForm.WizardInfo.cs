/*
 * Gathers device information for the setup wizard and builds its list of interface tiles.
 * WizardGetInfo runs on a background worker for one interface index. It reads product info into a
 * new InterfaceProduct, works out the Wi-Fi state, finds the logger with the same serial number in
 * the paired loggers list and stores the fresh result in the slot after it. WizardStartup, also a
 * DoWork handler, starts cradle detection, polls until it finishes, then clears the shared waiting
 * flag. WizardStep1 stacks one ConfigureControl per interface on a panel and returns the next free
 * vertical position; the virtual overloads are left for derived forms to fill.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using DraveFen.CustomControls;
using DraveFen.SDK;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class BaseForm : RadForm
    {
        /// <summary>
        /// This runs as a background DoWork handler. e.Argument must be an index into
        /// InterfaceController.Instance.Interfaces.
        /// </summary>
        protected void WizardGetInfo(object sender, DoWorkEventArgs e)
        {
            int i;

            // The cast throws InvalidCastException if the argument is not a boxed int.
            i = (int)e.Argument;
            InterfaceProduct loggerinterface = new InterfaceProduct(InterfaceController.Instance.Interfaces[i].Name, InterfaceController.Instance.Interfaces[i].Interface.DeviceType);

            // When updated is set, a USB interface is restarted before the info read; the
            // restart's result is not checked, so EGetInfo runs even if the restart fails.
            if (updated)
            {
                if (InterfaceController.Instance.Interfaces[i].Interface.DeviceType == INTERFACE_TYPE.USB)
                {
                    ERROR_CODES err = InterfaceController.ETriggerRestart(InterfaceController.Instance.Interfaces[i].Handle);
                }
            }
            // The info is read whether or not this succeeds; eRet only decides later whether the
            // stored logger is refreshed and where the LED mode goes.
            ERROR_CODES eRet = InterfaceController.EGetInfo(InterfaceController.Instance.Interfaces[i].Handle, ref loggerinterface.ProductInfo, Program.isHid);

            if (object.Equals(InterfaceController.Instance.Interfaces[i].Interface.DeviceType, INTERFACE_TYPE.WIFI))
            {
                if (loggerinterface.ProductInfo.NetworkInfo != null)
                {
                    // WifiConfiguredBefore is true when the SSID is empty or differs from the
                    // default name, ignoring case. It is false when the SSID equals the default or
                    // there is no network info. For example, the default name in other letter case
                    // makes Compare return 0, giving false.
                    if (loggerinterface.ProductInfo.NetworkInfo.GetSSID().Length == 0 || String.Compare(loggerinterface.ProductInfo.NetworkInfo.GetSSID(), Constants.DefaultWifiName, true) != 0)
                    {
                        loggerinterface.WifiConfiguredBefore = true;
                    }
                    else
                    {
                        loggerinterface.WifiConfiguredBefore = false;
                    }
                }
                else
                {
                    loggerinterface.WifiConfiguredBefore = false;
                }
            }

            // With no loggers list, or when wizardform is false, the info is read but never
            // stored.
            if (loggers != null)
            {
                if (!wizardform)
                {
                    return;
                }
                // The list is walked in pairs: each even index holds a known logger and the odd
                // index after it receives the fresh info. Every even index the loop reaches needs
                // an element at j + 1, or the store below throws.
                for (int j = 0; j < loggers.Count; j += 2)
                {
                    // Null entries and serial mismatches are skipped. The break at the end means
                    // only the first match is handled.
                    if (loggers[j] != null)
                    {
                        if (!loggers[j].ProductInfo.SerialNumber.Equals(loggerinterface.ProductInfo.SerialNumber))
                        {
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }
                    if (eRet == ERROR_CODES.SUCCESS)
                    {
                        // Rebinding happens only when the stored logger is not already on USB and
                        // is not HSTLInList or HSTLEX, and the new connection is USB or Bluetooth.
                        // A stored Wi-Fi logger is rebound only when its NetworkInfo.IsHost() is
                        // false.
                        if (loggers[j].InterfaceType != INTERFACE_TYPE.USB && loggers[j].ProductInfo.DeviceType != DraveFenProducts.HSTLInList && loggers[j].ProductInfo.DeviceType != DraveFenProducts.HSTLEX)
                        {
                            if (InterfaceController.Instance.Interfaces[i].Interface.DeviceType == INTERFACE_TYPE.USB)
                            {
                                if (loggers[j].InterfaceType != INTERFACE_TYPE.WIFI)
                                {
                                    loggers[j].UpdateInterface(InterfaceController.Instance.Interfaces[i].Interface, InterfaceController.Instance.Interfaces[i].Handle, loggerinterface.ProductInfo);
                                }
                                else if (loggers[j].ProductInfo.NetworkInfo.IsHost() == false)
                                {
                                    loggers[j].UpdateInterface(InterfaceController.Instance.Interfaces[i].Interface, InterfaceController.Instance.Interfaces[i].Handle, loggerinterface.ProductInfo);
                                }
                            }
                            else if (InterfaceController.Instance.Interfaces[i].Interface.DeviceType == INTERFACE_TYPE.BLUETOOTH)
                            {
                                if (loggers[j].InterfaceType != INTERFACE_TYPE.WIFI)
                                {
                                    loggers[j].UpdateInterface(InterfaceController.Instance.Interfaces[i].Interface, InterfaceController.Instance.Interfaces[i].Handle, loggerinterface.ProductInfo);
                                }
                                else if (loggers[j].ProductInfo.NetworkInfo.IsHost() == false)
                                {
                                    loggers[j].UpdateInterface(InterfaceController.Instance.Interfaces[i].Interface, InterfaceController.Instance.Interfaces[i].Handle, loggerinterface.ProductInfo);
                                }
                            }
                            
                        }
                        // Flash support is copied only while still undefined, so an already known
                        // value is kept.
                        if (loggers[j].ExternalI2CFlash == IS_SUPPORTED.UNDEFINED)
                        {
                            loggers[j].ExternalI2CFlash = loggerinterface.ExternalI2CFlash;
                        }
                    }

                    // The fresh object is stored even when the info read failed.
                    loggers[j + 1] = loggerinterface;

                    // Wi-Fi and Bluetooth connections get their status text from
                    // GetConnectionStatus; all other types get an empty string.
                    if (InterfaceController.Instance.Interfaces[i].Interface.DeviceType == INTERFACE_TYPE.WIFI)
                    {
                        loggers[j + 1].ErrorCode = GetConnectionStatus((int)i);
                    }
                    else if (InterfaceController.Instance.Interfaces[i].Interface.DeviceType == INTERFACE_TYPE.BLUETOOTH)
                    {
                        loggers[j + 1].ErrorCode = GetConnectionStatus((int)i);
                    }
                    else
                    {
                        loggers[j + 1].ErrorCode = "";
                    }
                    if (eRet == ERROR_CODES.SUCCESS)
                    {
                        // After a successful read, the LED mode goes into the stored logger, but
                        // only if the interface is not bootloaded. After a failed read, it goes
                        // into the fresh object instead.
                        if ((InterfaceController.Instance.Interfaces[i].Interface.StatusFlags & INTERFACE_STATUS.INTERFACE_BOOTLOADED) == 0)
                        {
                            ERROR_CODES err = InterfaceController.EGetLedMode(i, out loggers[j].LedMode, out loggers[j].LedModeEnabled);
                        }
                    }
                    else
                    {
                        ERROR_CODES err = InterfaceController.EGetLedMode(i, out loggers[j + 1].LedMode, out loggers[j + 1].LedModeEnabled);
                    }
                    break;
                }
            }
        }

        protected virtual void WizardSetInfo(object sender, DoWorkEventArgs e)
        {
        }

        protected void WizardStartup(object sender, DoWorkEventArgs e)
        {
            bool bLidarWifi;

            bLidarWifi = MainForm.IsUsingLidarWifi();
            InterfaceController.DetectCradles(true);

            // Polls once a second with no timeout, so the worker stays blocked until GottenCradles
            // becomes true.
            while (!InterfaceController.GottenCradles)
            {
                System.Threading.Thread.Sleep(1000);
            }
            // Cleared only after detection has finished, so anything waiting on this flag sees
            // complete cradle data.
            waiting = false;
        }

        protected virtual void WizardStep1()
        {
            ;
        }

        protected int WizardStep1(RadScrollablePanel Panel)
        {
            int top;
            int i;

            // The first tile sits 20 px from the top. Each later tile moves down (BoxHeight + 2) *
            // DpiScale; for example, BoxHeight 60 at DpiScale 1.5 gives a 93 px step.
            top = 20;
            // Reset here and set to true if any interface passes the boot-mode check below.
            bootmodefound = false;
            
            for (i = 0; i < InterfaceController.Instance.Interfaces.Count; i++)
            {
                ConfigureControl configureControl = new ConfigureControl();

                configureControl.SetInfo(InterfaceController.Instance.Interfaces[i].Interface);
                // Ethernet ports get a WLAN or LAN prefix depending on the device type. USB,
                // Bluetooth and serial Bluetooth ports show the description, or the product name
                // for virtual interfaces.
                if (InterfaceController.Instance.Interfaces[i].Port.PortType == COMMPORT_TYPE.ETHERNET)
                {
                    if (InterfaceController.Instance.Interfaces[i].Interface.DeviceType == INTERFACE_TYPE.WIFI)
                    {
                        configureControl.DisplayErrorMessage("WLAN - " + Utilities.GetDescription(InterfaceController.Instance.Interfaces[i].Interface));
                    }
                    else
                    {
                        configureControl.DisplayErrorMessage("LAN - " + Utilities.GetDescription(InterfaceController.Instance.Interfaces[i].Interface));
                    }
                }

                if (InterfaceController.Instance.Interfaces[i].Port.PortType == COMMPORT_TYPE.USB || InterfaceController.Instance.Interfaces[i].Port.PortType == COMMPORT_TYPE.BLUETOOTH || InterfaceController.Instance.Interfaces[i].Port.PortType == COMMPORT_TYPE.SERIALBLUETOOTH)
                {
                    if (InterfaceController.Instance.Interfaces[i].Interface.DeviceType == INTERFACE_TYPE.VIRTUAL)
                    {
                        configureControl.DisplayErrorMessage(InternalConstants.ProductName);
                    }
                    else
                    {
                        configureControl.DisplayErrorMessage(Utilities.GetDescription(InterfaceController.Instance.Interfaces[i].Interface));
                    }
                }

                configureControl.SetBootModeText("");
                configureControl.SetVersionText(configureControl.GetVersionText(InterfaceController.Instance.Interfaces[i].Handle));

                // The Y image is chosen when the port type masked with USB is greater than ALL as
                // unsigned values; otherwise the N image is used.
                if ((uint)(InterfaceController.Instance.Interfaces[i].Port.PortType & COMMPORT_TYPE.USB) > (uint)COMMPORT_TYPE.ALL)
                {
                    bootmodefound = true;
                    configureControl.SetBootModeText(Path.Combine(InternalConstants.AppFolder, "BootMode_Y.png"));
                }
                else
                {
                    configureControl.SetBootModeText(Path.Combine(InternalConstants.AppFolder, "BootMode_N.png"));
                }
                // The text and image are then set again from the control's own getters.
                configureControl.SetVersionText(configureControl.GetVersionText());
                configureControl.SetBootModeText(configureControl.GetBootModeText());


                // Every tile routes its clicks to Interface_Clicked.
                configureControl.ClickedControl += new EventHandler(Interface_Clicked);

                // On Windows NT in HID mode, Bluetooth tiles show the disabled image and stay
                // enabled only while a Bluetooth dongle is connected.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT && InterfaceController.Instance.Interfaces[i].Interface.DeviceType == INTERFACE_TYPE.BLUETOOTH && Program.isHid == true)
                {
                    configureControl.DisabeldImage();
                    configureControl.Enabled = (MainForm.BluetoothDongleConnected == true);
                }

                configureControl.Location = new System.Drawing.Point(15, top);
                Panel.Controls.Add(configureControl);
                Panel.Controls.Add(configureControl);
                top = top + (int)((Constants.BoxHeight + 2) * MainForm.DpiScale);
            }
            // Returns the position below the last tile, or 20 when there are no interfaces.
            return top;
        }

        protected virtual void WizardStep2()
        {
            ;
        }
    }
}
