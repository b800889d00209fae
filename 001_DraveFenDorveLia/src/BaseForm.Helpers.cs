// Members the BaseForm files call that no file declares (written from their callers).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DraveFen.CustomControls;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Timer = System.Windows.Forms.Timer;

namespace DraveFen.SDK
{
    // Names BaseForm.DisplayControls gives the logger's battery light and classes.
    namespace Status { internal enum StatusCode { DRAVEFEN_LIGHT_STATUS_UP_BATTERIES, DRAVEFEN_LIGHT_STATUS_DOWN_BATTERIES } }
    internal enum DeviceProductClass { STANDARD, SERIES_1000 }
    internal enum DeviceClass { STANDARD_DEVICE_CLASS, SPECIAL_DEVICE_CLASS }
}

namespace DraveFen.DorveLia
{
    public partial class BaseForm
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ConfigTTControl = new ToolTip(components);
        }

        /// <summary>Gives a device window the program's look.</summary>
        internal static void SetWindowTheme(Form Form) => ThemeUtility.ApplyTheme(Form);

        /// <summary>Sets the thread's cultures for the window, as the constructor does.</summary>
        internal void CultureManagement()
        {
            Thread.CurrentThread.CurrentCulture = InternalConstants.Culture;
            Thread.CurrentThread.CurrentUICulture = InternalConstants.WindowsCulture;
        }

        /// <summary>Writes the panel's settings to the selected loggers.</summary>
        internal void ExecuteConfiguration(RadScrollablePanel Panel) => SaveConfigurations(Panel);

        /// <summary>The status text of the interface at Index (Wi-Fi and Bluetooth connections).</summary>
        protected string GetConnectionStatus(int Index) => InterfaceController.Instance.Interfaces[Index].Status;

        /// <summary>Shows the processing window until Processing is cleared (runs on its own thread).</summary>
        protected void ShowProcessing()
        {
            using (ProcessingDialog wait = new ProcessingDialog())
            {
                wait.Show();
                while (Processing)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
            }
        }

        private void SetQuickmodeFont() => FormStyling.StyleForm(this);

        /// <summary>USB detection switches the device screens read from the settings.</summary>
        internal static class LT_Product_Update_IO
        {
            internal static class usb_device { internal static bool Diagnostic; }

            internal static class DeviceDetect
            {
                internal static bool AutoClose;

                /// <summary>Runs the USB monitor while scanning for product changes is on.</summary>
                internal static void productChanged(Timer Monitor, bool Scan)
                {
                    if (Monitor != null) Monitor.Enabled = Scan;
                }

                internal static void autoClose(Timer Monitor, bool Close) => AutoClose = Close;
            }
        }

        private static class Methods
        {
            internal static bool LiteMode;

            /// <summary>The profile list, read from the profile file when its folder exists.</summary>
            internal static void ServiceProfiles(ref LTProfiles List, bool FolderExists, Form Owner, bool offline)
            {
                if (FolderExists)
                    Analyzer.ByteArrayIO.ReadBinFile(Analyzer.FileIO.ReadFile(Owner, UserProfile.Instance.ProfileFile, 1), true, Owner, true);
                List = new LTProfiles();
                List.AddRange(UserProfile.Instance.Profiles);
            }

            /// <summary>1 for no name, 2 for a slash, 3 for a backquote, else 0.</summary>
            internal static int ValidateProfileName(ProductInfo Info, string Name)
            {
                if (string.IsNullOrWhiteSpace(Name)) return 1;
                if (Name.Contains("/") || Name.Contains("\\")) return 2;
                if (Name.Contains("`")) return 3;
                return 0;
            }
        }

        private static class Values
        {
            internal static void SetUnitForm(BaseForm Form) => Form.config2?.SetTemperatureUnit(UserProfile.Instance.Scale);
        }

        private static class Hardware
        {
            internal const double Hardware21Version = 21, Hardware22Version = 22, Hardware23Version = 23;
        }

        private static class DraveFenProducts
        {
            internal const DEVICE_TYPE HSTLInList = (DEVICE_TYPE)1101, HSTLEX = (DEVICE_TYPE)1102, Analyze1000wV3 = (DEVICE_TYPE)1103;
        }

        // Layout of the setup instructions (DisplayFormControls), as its single-panel branch places them.
        private string batteryPart = InternalConstants.ResM.GetString("BatteryPart");
        private bool calcertificate;
        private Control panelheading;
        private readonly PictureBox InfoButton = new PictureBox();
        private System.Drawing.Font configheaderfont => new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold);
        private const int configheight = 30, configsize = Constants.BoxHeight, configwidthsize10 = 170, infobuttonx = 140, infobuttony = 9;

        private static void AllTTControls(ToolTip Tip, Control Control, string Text) => Tip.SetToolTip(Control, Text);

        protected void CalHelp_Clicked(object sender, EventArgs e) => GlobalSettings.ShowHelp(HELP_TOPICS.CALIBRATION_CERTIFICATE);

        private void SmartProbeHelp_Clicked(object sender, EventArgs e) => GlobalSettings.ShowHelp(HELP_TOPICS.CALIBRATION_CERTIFICATE);

        /// <summary>The texts, controls and settings the setup instructions are built from.</summary>
        private static class IOSupport
        {
            internal static bool HideFahrenheit => UserProfile.Instance.Scale == SENSOR_SCALE.CELSIUS;
            /// <summary>2 when the program speaks German (the text then says Next instead of Done).</summary>
            internal static int GermanInterfaceFlag => InternalConstants.WindowsCulture.TwoLetterISOLanguageName == "de" ? 2 : 0;
            internal static string SourceFile1(ProductInfo Info) => Info.ProductID;
            internal static string DeviceInterface(string Interface) => Interface;
            internal static string DeviceInterface(ProductInfo Info) => Info.Password;
            internal static string SelectionText(int Step) => Step.ToString(InternalConstants.Culture);
            internal static string OEM() => InternalConstants.ProductName;
            internal static string OEMInterfaceDetails() => Application.ProductVersion;
            internal static bool OEMIsForTemperature() => UserProfile.Instance.Scale == SENSOR_SCALE.CELSIUS || UserProfile.Instance.Scale == SENSOR_SCALE.FAHRENHEIT;
            internal static int OnlyCAMLOG() => InternalConstants.Branding == BRANDING.CAMLOG ? 1 : 0;
            /// <summary>The selected logger can only be started by its button.</summary>
            internal static bool OneButtonDevice() => loggers[selectedlogger].ProductInfo.StartMethodSupported == START_METHOD.BUTTON;
            internal static ProductInfo GetGUIDofDraveFenDeviceList(int Index) => loggers[Index].ProductInfo;
            internal static ProductInfo SDKDeviceFamilyCode(ProductInfo Info) => Info;
            internal static bool CalCertificate(BaseForm Form, ProductInfo Info) => Functions.GetCalCertButtonEnabled(Info);
            internal static bool SetBooleanConfig(Control Control, bool On) => Control.Enabled = On;
            internal static void Set_Name_Text(Control Control, string Text) => Control.Text = Text;
            internal static void SetRegValue(int Value, string Name) => Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\" + InternalConstants.ProductName).SetValue(Name, Value);
            internal static void ElementY(BaseForm Form) => Form.PerformLayout();
            internal static void CommonLanguage(int External, int Picture) => Thread.CurrentThread.CurrentUICulture = InternalConstants.WindowsCulture;
            internal static void HidingAbortUSB(BaseForm Form) => Form.monitorusb?.Stop();
            internal static void ButtonLangTextChange(BaseForm Form) => FormStyling.StyleForm(Form);

            /// <summary>The heading label above the instructions.</summary>
            internal static Control NewGetVersionInfo(BaseForm Form)
            {
                RadLabel heading = new RadLabel { Location = new System.Drawing.Point(10, 10), AutoSize = true };
                Form.Controls.Add(heading);
                return heading;
            }

            internal static AlarmTabsData CreateConfigureControl(System.Globalization.CultureInfo Culture, bool ShowFahrenheit, int Branding, bool WifiWizard) =>
                new AlarmTabsData(UserProfile.Instance.Scale, Culture, false, !ShowFahrenheit, true, Branding) { WifiWizardPresent = WifiWizard };
        }

        /// <summary>Settings a device screen's control takes from the logger it shows.</summary>
        internal sealed class Configurator
        {
            private readonly Control control;
            internal Configurator(Control Control) => control = Control;
            /// <summary>The Wi-Fi wizard is offered only while the program leaves it enabled.</summary>
            internal void SetProgramDisableStatus(bool Disabled) { if (control is AlarmTabsData alarms) alarms.WifiWizard = !Disabled; }
            internal void SetExtraFlags(bool Visible, bool Next) => control.Visible = Visible;
            internal void SetDeviceFlagsForAppProduct(ProductInfo Info, bool OneButton) { if (control is AlarmTabsData alarms && !OneButton) alarms.LoadAlarmSettings(Info); }
        }

        private static class StringUtils
        {
            /// <summary>Shows '&amp;' as itself in a label rather than as a mnemonic.</summary>
            internal static string Escape(string Text) => Text.Replace("&", "&&");
        }
    }

    internal enum IS_SUPPORTED { UNDEFINED, SUPPORTED, NOT_SUPPORTED }

    /// <summary>Asks for a profile's name and gives it to the window that opened it (BaseForm.ProfileName).</summary>
    internal class SaveProfileAs : RadForm
    {
        private readonly RadTextBox name = new RadTextBox();
        internal bool PromptPassword { get; set; }

        internal SaveProfileAs(bool PromptPassword)
        {
            this.PromptPassword = PromptPassword;
            Text = InternalConstants.ResM.GetString("SaveProfile");
            Size = new System.Drawing.Size(320, 130);
            name.SetBounds(10, 10, 280, 24);
            RadButton ok = new RadButton { Text = "OK", DialogResult = DialogResult.OK };
            RadButton cancel = new RadButton { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.SetBounds(130, 50, 75, 24);
            cancel.SetBounds(215, 50, 75, 24);
            Controls.AddRange(new Control[] { name, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            FormClosed += (s, e) => { if (DialogResult == DialogResult.OK && Owner is BaseForm form) form.ProfileName = name.Text; };
        }
    }

    public partial class MainForm
    {
        internal static bool IsUsingLidarWifi() => InterfaceController.Instance.Interfaces.Exists(x => x.Interface.DeviceType == INTERFACE_TYPE.WIFI);

        internal static bool BluetoothDongleConnected => InterfaceController.Instance.Interfaces.Exists(x => x.Interface.DeviceType == INTERFACE_TYPE.BLUETOOTH);
    }

    sealed partial class InterfaceController
    {
        /// <summary>Opens the device again (after a firmware update).</summary>
        internal static ERROR_CODES ETriggerRestart(DraveFenHandle Handle) => DraveFenIO.LT_OpenIO(Handle);

        internal static ERROR_CODES EGetInfo(DraveFenHandle Handle, ref ProductInfo Info, bool Hid) => DraveFenIO.LT_GetInfo(Handle, ref Info);

        /// <summary>The LED mode last set on the interface at Index.</summary>
        internal static ERROR_CODES EGetLedMode(int Index, out LED_MODE Mode, out bool Enabled)
        {
            Mode = Instance.Interfaces[Index].Handle.ledmode;
            Enabled = Mode != LED_MODE.OFF && Mode != LED_MODE.LED_MODE_NONE;
            return ERROR_CODES.SUCCESS;
        }
    }

    sealed partial class InterfaceProduct
    {
        internal DraveFen.SDK.DeviceProductClass ProductClass;
        internal DraveFen.SDK.DeviceClass DeviceClass;
        /// <summary>The handle the logger was last read through.</summary>
        internal DraveFenHandle Handle;

        internal IS_SUPPORTED ExternalI2CFlash;
        internal LED_MODE LedMode;
        internal bool LedModeEnabled;

        /// <summary>The logger is now reached through this interface.</summary>
        internal void UpdateInterface(InterfaceInfo Info, DraveFenHandle Handle, ProductInfo Product)
        {
            InterfaceType = Info.DeviceType;
            this.Handle = Handle;
            ProductInfo = Product;
        }
    }

    internal static partial class Globals
    {
        /// <summary>The characters a file name cannot hold.</summary>
        internal static readonly string explodedcharpattern = "[" + System.Text.RegularExpressions.Regex.Escape(new string(Path.GetInvalidFileNameChars())) + "]";
    }

    internal static partial class Utilities
    {
        internal static string GetDescription(InterfaceInfo Info) => Info.ProductID;
    }

    internal static class BaseFormNames
    {
        extension(ConfigureControl Control)
        {
            /// <summary>The battery light: down when the logger reports a low battery.</summary>
            internal DraveFen.SDK.Status.StatusCode LightStatus => Control.Device != null && DraveFenIOService.IsBatteryLow(Control.Device.ProductInfo)
                ? DraveFen.SDK.Status.StatusCode.DRAVEFEN_LIGHT_STATUS_DOWN_BATTERIES : DraveFen.SDK.Status.StatusCode.DRAVEFEN_LIGHT_STATUS_UP_BATTERIES;
            internal string LogLightConfig => Control.InterfaceText;
            internal BaseForm.Configurator Configurator => new BaseForm.Configurator(Control);
        }

        extension(AlarmTabsData Alarms)
        {
            internal BaseForm.Configurator Configurator => new BaseForm.Configurator(Alarms);
            internal string ToolTipText { get => Alarms.AccessibleDescription; set => Alarms.AccessibleDescription = value; }
            internal ProductInfo ProductInfo { set => Alarms.LoadAlarmSettings(value); }
        }

        extension(App)
        {
            /// <summary>The window and every control inside it.</summary>
            internal static List<Control> FindAllControls(Control Parent)
            {
                List<Control> all = new List<Control> { Parent };
                foreach (Control child in Parent.Controls) all.AddRange(FindAllControls(child));
                return all;
            }

            internal static void FontControls(Form Form) => FormStyling.StyleForm(Form);
        }

        internal static string GetSSID(this NetworkInfo Info) => Info.WPASettings != null && Info.WPASettings.Count > 0 ? Info.WPASettings[0].SSID : "";

        /// <summary>A Wi-Fi logger with no network to join hosts its own.</summary>
        internal static bool IsHost(this NetworkInfo Info) => Info.WPASettings == null || Info.WPASettings.Count == 0;

        internal static DateTime FirstTimeSet(this ProductInfo Info, ref bool Valid)
        {
            Valid = Info.FirstConfig != DateTime.MinValue;
            return Info.FirstConfig;
        }

        /// <summary>The date of the calibration the logger holds; no certificate text is kept on it.</summary>
        internal static DateTime UploadCalCertDate(this ProductInfo Info, ref string Text)
        {
            Text = "";
            return Info.Sensors.Count > 0 ? Info.Sensors[0].CalibratedOn : DateTime.MinValue;
        }
    }
}
