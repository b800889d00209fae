// Members the wizard and quick-configure screens call that no file declares (written from their callers).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls.UI;

namespace DraveFen.SDK.DraveFenIO
{
    // Names 001's configure screens compare with; the SDK holds no values for them.
    public enum PRODUCT { LT_USB, LT_SD, LT_THERMISTOR, LT_TEMPERATURE }
    public enum INTERFACE_MODES { USB_INTERFACE = INTERFACE_TYPE.USB, SD_INTERFACE = INTERFACE_TYPE.UNDEFINED }
    public enum HARDWARE_VERSION_LTI2 { NO_FIXED_SHT25 }
    public enum FIRMWARE_VERSION { EXTERNAL_PROBE_SUPPORT }
    public enum WIFI_STATUS { NOT_READ, READ }
}

namespace DraveFen.DorveLia
{
    public partial class BaseForm
    {
        internal enum ConfigSteps { Step1, Step2, Step3 }

        /// <summary>Fills the logger list from the interfaces that hold a logger.</summary>
        internal static void ConfigureInterfaces(List<InterfaceProduct> Loggers) => DeviceController.GetLoggers(Loggers);

        /// <summary>Reads each selected logger's info on a worker (WizardSetInfo gets the control's index).</summary>
        protected void ConfigureInterfaces(RadScrollablePanel Panel)
        {
            operations = 0;
            processed = 0;
            for (int i = 0; i < Panel.PanelContainer.Controls.Count; i++)
            {
                if (!(Panel.PanelContainer.Controls[i] is ConfigureControl c) || !c.Selected) continue;
                operations++;
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += WizardSetInfo;
                worker.RunWorkerAsync(i);
            }
        }

        /// <summary>Repaints a control after its logger's result changed (callers run on a worker).</summary>
        protected static void configureControls(ConfigureControl Control)
        {
            if (Control.IsHandleCreated) Control.BeginInvoke(new Action(Control.Refresh));
        }

        /// <summary>Shows the firmware offer (a text and the release-notes link) below the main panel's pages.</summary>
        internal void ShowFirmwareOffer(RadScrollablePanelContainer Panel, RadButton Next, RadButton Cancel)
        {
            firmwareavailable = true;
            Panel.Controls.Add(new RadLabel { Text = InternalConstants.ResM.GetString("FirmwareAvailable"), Location = new Point(10, 10), AutoSize = true });
            LinkLabel notes = new LinkLabel { Text = InternalConstants.ResM.GetString("FirmwareReleaseNotes"), Location = new Point(10, 40), AutoSize = true };
            notes.LinkClicked += RelNotes_LinkClicked;
            Panel.Controls.Add(notes);
            Next.Text = InternalConstants.ResM.GetString("Update");
            Cancel.Text = InternalConstants.ResM.GetString("Skip");
        }

        internal virtual void ShowResults() { }
    }

    /// <summary>Layout and result steps the configure screens share.</summary>
    internal static class ResizingTabs
    {
        internal static Color StatusErrorColour => Color.Red;
        internal static Color BackgroundColour => SystemColors.Window;

        internal static void RemoveInterfaceControl(BaseForm Form, DEVICE_TYPE Type, RadScrollablePanel Panel, bool Dispose)
        {
            foreach (ConfigureControl c in Panel.PanelContainer.Controls.OfType<ConfigureControl>().Where(c => c.DeviceModel == Type).ToList())
            {
                Panel.PanelContainer.Controls.Remove(c);
                if (Dispose) c.Dispose();
            }
        }

        internal static void ShowConfigurationResults(BaseForm Form, RadScrollablePanel Panel)
        {
            foreach (ConfigureControl c in Panel.PanelContainer.Controls.OfType<ConfigureControl>()) c.Visible = true;
            Panel.Refresh();
        }

        internal static void ResumeBasedonConfiguration(BaseForm Form, RadScrollablePanelContainer Panel, RadButton Next, RadButton Cancel) => Form.ShowFirmwareOffer(Panel, Next, Cancel);

        internal static void ResumeLoggingResults(BaseForm Form) => Form.ShowResults();
    }

    /// <summary>The loggers the interfaces hold.</summary>
    internal static class DeviceController
    {
        internal static void GetLoggers(List<InterfaceProduct> Loggers)
        {
            foreach (AttachedInterface i in InterfaceController.Instance.Interfaces)
                if (i.LoggerPresent) Loggers.Add(new InterfaceProduct(i.Name, i.ProductInfo));
        }

        internal static DEVICE_FLAGS GetDeviceFlags(ProductInfo Info) => Info.DeviceFlags;
        internal static void SetDeviceType(ProductInfo Info, DEVICE_FLAGS Type) => Info.DeviceType = (DEVICE_TYPE)Type;

        internal static AttachedInterface FindInterface(InterfaceProduct Logger) => InterfaceController.Instance.Interfaces.Find(i => i.Name == Logger.Interface);
    }

    /// <summary>Writes a logger's configuration through its interface.</summary>
    internal static class DraveFenCommandInterface
    {
        internal static ERROR_CODES SetCHIPIDAndConfigLogger(InterfaceProduct Logger)
        {
            AttachedInterface i = DeviceController.FindInterface(Logger);
            return i == null ? ERROR_CODES.DEVICE_NOT_FOUND : DraveFenIO.LT_SetInfo(i.Handle, Logger.ProductInfo);
        }

        internal static string GetLoggerDetails(ProductInfo Info) => Info.SerialNumber + " " + Info.UserInfo;
    }

    internal static class InterfaceFuncs
    {
        /// <summary>True when the info holds a logger (a serial number was read).</summary>
        internal static bool PopulateCsvWithData(ProductInfo Info) => !string.IsNullOrEmpty(Info.SerialNumber);
        internal static string FormatLoggerMessage(string Text, string Separator, bool Trim) => Trim ? Text.Trim() : Text.Replace(Environment.NewLine, Separator);
    }

    /// <summary>Online (fleet) state and the product header the quick configure screen shows.</summary>
    internal static class FleetForm
    {
        internal static bool OnlineStatus() => UserProfile.Instance.DraveFenOnlineSettings != null && UserProfile.Instance.DraveFenOnlineSettings.Enabled;
        internal static string ProductLogoHeader(ProductInfo Info) => Info.ProductID;
    }

    /// <summary>Resource text through a hidden key (the name is the key's decimal text).</summary>
    internal static class constants
    {
        internal static string ResM(int Key) => InternalConstants.ResM.GetString(Singletons.StringResources.GetString(Key));
    }

    /// <summary>Interface polling periods of the quick configure timer (in timer ticks).</summary>
    internal static class UsbDevice
    {
        internal const int POLL_TIMEOUT = 1, REFRESH_PERIOD = 2;
    }

    internal enum BREAK_REASONS { COLLECTING, BOOTMODE }

    internal static class PCUSB_Product_Update
    {
        /// <summary>The logger holds a calibration block (its certificate can be shown).</summary>
        internal static EXTRA_FLAGS supressed => EXTRA_FLAGS.G5_2_1_UPLOAD_CAL_BLOCK;
    }

    internal static class DLAnalyzer
    {
        /// <summary>A logger that is still logging keeps its running settings: Text gets the reason.</summary>
        internal static bool DoesOverrideApply(ProductInfo Info, ref string Text)
        {
            if ((Info.DeviceFlags & DEVICE_FLAGS.LOGGING_CURRENTLY) == 0) return false;
            Text = InternalConstants.ResM.GetString("LoggerRunning");
            return true;
        }
    }

    internal static class LT_USB
    {
        /// <summary>Tells the interface controller the USB interfaces changed, so it scans them again.</summary>
        internal static void FireRunMethod(bool Wait) => InterfaceController.InterfaceEvent = true;
    }

    internal static class WizardColours
    {
        internal static Color LightColourBrush(this Color Colour) => ControlPaint.Light(Colour);
    }

    internal static partial class Constants
    {
        internal enum DEFAULT_FREQUENCIES { DEFAULT_FREQUENCY = INTERFACE_SPEED.Automatic, DEFAULT_THERMISTOR = INTERFACE_SPEED.Automatic, DEFAULT_TEMPERATURE = INTERFACE_SPEED.Automatic }
        internal enum DEFAULT_LED_STATE { DEFAULT = LED_MODE.BLINK_GREEN, NONE = LED_MODE.OFF }
    }

    internal sealed partial class Functions
    {
        internal static void SetCursor(Control Control) => Control.Cursor = Cursors.Default;
    }

    internal static partial class Utility
    {
        internal static bool IsTrix(ProductInfo Info) => Info.DeviceType == DEVICE_TYPE.TRIX;
    }

    public partial class MainForm
    {
        internal static bool AllScreenSizeValid() => Array.TrueForAll(Screen.AllScreens, s => s.WorkingArea.Height >= 768);
    }

    public partial class WizardForm
    {
        private const int iconscolumnindex = 0, loggernamecolumnindex = 1;

        /// <summary>The selected logger (its info decides the password dialog).</summary>
        private InterfaceProduct console2password => loggers[selectedlogger];
        private RadLabel labelTitleMainHearder => (RadLabel)MainScrollPanel.PanelContainer.Controls[0];

        private void ClearFirmwareSummary()
        {
            Control.ControlCollection c = MainScrollPanel.PanelContainer.Controls;
            if (c.Count > 2) { c.RemoveAt(c.Count - 1); c.RemoveAt(c.Count - 1); }
        }

        private void OpenUpdateForm() => CheckInterfacesStart();
        private void CancelFirmwareConfig() => ConfigureCancel();
        private void ExitWizard() => Close();
        private void AddReport() => ClearFirmwareControls();
        private void CloseProductSelector() => Dispose();
        private void MoveProductSelector() => BaseForm_Move();
        private void NextButtonEnabled(bool Enabled) => ConfigureNextButton.Enabled = Enabled;
        private void RunWizardSetInfo(RadScrollablePanel Panel) => ConfigureInterfaces(Panel);
        private void SoftwareUpdate() => MainForm.MainFormInstance?.CheckForUpdates(InternalConstants.PrimaryUpdateURL);
        private static void RefreshWizard(Control Form) => Form.Refresh();
        internal override void ShowResults() => DisplayConfiguredText();

        /// <summary>First showing: the wizard's timers, grid and pages, then the interface scan.</summary>
        protected override void OnShown(EventArgs e)
        {
            LoadControls();
            RegisterEvents();
            base.OnShown(e);
            StartWizard(download);
        }

        /// <summary>Starts the wizard in the given mode: the mode's texts, then its own interface scan (a fresh logger list; the step timer set by the scan).</summary>
        internal void StartWizard(bool Download)
        {
            DisplayForm(Download);
            CheckInterfaces();
        }

        private static class utility
        {
            internal static void ClickCheck(WizardForm Form, RadScrollablePanel Panel) => Form.ClearSelected(Panel);

            /// <summary>Selects the clicked cradle and lights its interface's LED.</summary>
            internal static void LEDSet(WizardForm Form, ConfigureControl Cradle)
            {
                Cradle.Selected = true;
                InterfaceController.UpdateLEDMode(Form.InterfaceScrollPanel.PanelContainer.Controls.IndexOf(Cradle), LED_MODE.BLINK_GREEN, true);
            }

            internal static void RefreshScreen(WizardForm Form, InterfaceProduct Device, RadScrollablePanel Panel, bool Enable)
            {
                Panel.Refresh();
                Form.ConfigureNextButton.Enabled = Enable;
            }

            internal static bool isPasswordEnabled(ProductInfo Info) => (Info.DeviceFlags & DEVICE_FLAGS.PASSWORD_ENABLED) != 0;
            internal static bool IsDownloadProtected(ProductInfo Info) => (Info.DeviceFlags & DEVICE_FLAGS.PASSWORD_LOCKED) != 0;
        }

        private static class controls
        {
            internal static void LoadDefaultConfigControls(WizardForm Form) => Form.InitialGrid();
            internal static void LoadMainConfigControls(WizardForm Form) => Form.DisplayInitialText();
            /// <summary>Places the settings pages (config1, config2) in the main panel; DisplaySettings fills them once a logger is selected.</summary>
            internal static void LoadMainConfigControlsRev1(WizardForm Form) => Form.MainScrollPanel.PanelContainer.Controls.AddRange(new Control[] { Form.config1, Form.config2 });

            /// <summary>Stacks the visible pages of the main panel from the top.</summary>
            internal static void AlignConfigControls(WizardForm Form)
            {
                int y = 0;
                foreach (Control c in Form.MainScrollPanel.PanelContainer.Controls)
                {
                    if (!c.Visible) continue;
                    c.Top = y;
                    y += c.Height + 5;
                }
            }
        }

        private void ActivateLabel(LED_MODE Mode)
        {
            for (int i = 0; i < InterfaceController.Instance.Interfaces.Count; i++) InterfaceController.UpdateLEDMode(i, Mode, true);
        }

        private void ApplyCustomCellFormatting(CellFormattingEventArgs e, bool Paint)
        {
            e.CellElement.ShouldPaint = Paint;
            e.CellElement.Font = new Font(InternalConstants.LightSegoeUIFontName, InternalConstants.TableSegoeUIFontSize);
        }

        private void HandleConfigStepRowChanging(CurrentRowChangingEventArgs e, bool Allow) => e.Cancel = !Allow;

        private void FixUpTransparentBackground(Color Colour)
        {
            foreach (Control c in InterfaceScrollPanel.PanelContainer.Controls)
                if (c.BackColor == Color.Transparent) c.BackColor = Colour;
        }

        private void SafeInvoke(Action Action)
        {
            if (InvokeRequired) Invoke(Action); else Action();
        }

        private static string TrimMessage(string Message, string Separator, bool Start) => Start ? Message.TrimStart(Separator.ToCharArray()) : Message.TrimEnd(Separator.ToCharArray());
        private static void ConfigureWiFiLoggerStep1(WizardForm Form, int Index) => Form.UpdateSSIDs(Index);
        private static void ConfigureWiFiLoggerStep2(WizardForm Form) => Form.UpdateSSIDList();
        private static void RequestLoggerPassword(WizardForm Form, ConfigureControl Control) => Form.PasswordDialog(Control);

        /// <summary>Writes the info (with the PC's clock) back to the logger on its interface.</summary>
        private static void SynchroniseLoggerClock(WizardForm Form, ProductInfo Info)
        {
            AttachedInterface i = InterfaceController.Instance.Interfaces.Find(x => x.ProductInfo.SerialNumber == Info.SerialNumber);
            if (i != null) DraveFenIO.LT_SetInfo(i.Handle, Info);
        }
    }

    public partial class QuickConfigForm
    {
        private const int GET_INFO_TIMEOUT_MILLIS = 15000, CLOSE_PERIOD_MILLIS = 1000;
        private bool b_searchforloggersdone;
        private Form parentform => Owner ?? MainForm.MainFormInstance;

        private int CertPDFLinkButtonLocation => MainScrollPanel.PanelContainer.Controls.IndexOfKey("Info3Label");

        /// <summary>First showing: the timers, the steps grid and the first text; the step timer then drives the screen.</summary>
        protected override void OnShown(EventArgs e)
        {
            LoadControls();
            InitialGrid();
            DisplayInitialText();
            base.OnShown(e);
            stepcomplete.Enabled = true;
        }

        private void StartRegularFormatProcess(object sender, EventArgs e) => ConfigureNextButton_Click(sender, e);
        private void PollInterface() { pollinterfaces = true; monitorusb.Enabled = true; }
        private void SetupInterfaceClientMessage() => DisplayInitialText();
        private void ResetAllInterfaces() { foreach (ConfigureControl c in InterfaceScrollPanel.PanelContainer.Controls.OfType<ConfigureControl>()) c.ResetInterfaceForNextLogger(true); }
        private void ConfigureDevices() => SaveConfigurations(MainScrollPanel);
        private void ProcessDevice(ConfigureControl Control) => Control.Selected = true;
        private static bool IsCloudProduct(PRODUCT_TYPE Type) => DraveFenIOService.IsWifiDevice(Type);
        private static int CountInterfaces(RadScrollablePanel Panel) => Panel.PanelContainer.Controls.OfType<ConfigureControl>().Count();

        private ConfigureControl GetCradlePosition(InterfaceProduct Logger) => InterfaceScrollPanel.PanelContainer.Controls.OfType<ConfigureControl>().FirstOrDefault(c => c.Device == Logger);

        /// <summary>While loggers are read the screen cannot close; with a logger in boot mode it may (to recover it).</summary>
        private static void canexit(BaseForm Form, int Reason) => Form.AllowClose = Reason == (int)BREAK_REASONS.BOOTMODE;

        private void Step3Finish(bool Applied) => ConfigWizardStepsGrid.Rows[(int)ConfigSteps.Step3].Cells[1].Value = Applied ? InternalConstants.GreenTick : InternalConstants.RedCross;

        private void EnableButtons() => ConfigureNextButton.Enabled = ConfigureAgainButton.Enabled = ConfigureAgainButton.Visible = ConfigureCancelButton.Enabled = true;

        /// <summary>Reads the logger's info (its Wi-Fi settings) again through its interface.</summary>
        private void ReadWifiSettings(ProductInfo Info)
        {
            InterfaceProduct logger = loggers.Find(l => l.ProductInfo == Info);
            AttachedInterface i = logger == null ? null : DeviceController.FindInterface(logger);
            if (i != null && DraveFenIO.LT_GetInfo(i.Handle, ref logger.ProductInfo) == ERROR_CODES.SUCCESS) logger.WifiStatus = WIFI_STATUS.READ;
        }

        private static class DisplayFunctions
        {
            /// <summary>Gives each named control its text from the program's resources, where they hold one.</summary>
            internal static void DisplayLanguageTranslations(Control Parent)
            {
                foreach (Control c in Parent.Controls)
                {
                    string text = string.IsNullOrEmpty(c.Name) ? null : InternalConstants.ResM.GetString(c.Name);
                    if (text != null) c.Text = text;
                    DisplayLanguageTranslations(c);
                }
            }
        }
    }

    partial class InterfaceProduct
    {
        /// <summary>The logger holds readings and no longer logs.</summary>
        internal bool LoggingEnded => (ProductInfo.DeviceFlags & DEVICE_FLAGS.LOGGING_CURRENTLY) == 0 && ProductInfo.NumOfReadings > 0;
        internal WIFI_STATUS WifiStatus;
    }

    internal static partial class InterfaceController_Checks
    {
        extension(InterfaceController)
        {
            /// <summary>Releases the interfaces the controller holds (the COM ones too when asked), so a screen starts from a fresh scan.</summary>
            internal static void CheckExisting(Form Parent, bool ReleaseCOM) => InterfaceController.Instance.ReleaseInterfaces(ReleaseCOM);
        }

        extension(ProductInfo Info)
        {
            /// <summary>How long the logger can record, in seconds (its memory times its interval).</summary>
            internal int Limit => (int)(Info.MaxReadings * Info.LogInterval);
        }
    }
}

namespace DraveFen.DorveLia.KeyRecovery
{
    internal static class KeyRecovery
    {
        /// <summary>Recovery (firmware reload) can be offered when the firmware files are at hand.</summary>
        internal static bool IsKeyRecoveryEnabled() => InternalConstants.FirmwareFiles != null;
    }
}
