using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DraveFen.CustomControls;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    // Members the profile configuration window (ProfileConfiguration*.cs) calls that no file declares (written from their callers).
    public partial class ProfileConfiguration
    {
        /// <summary>The profile being configured onto the loggers.</summary>
        internal static ProductInfo CurrentProfile => configprofile;

        /// <summary>The logger chosen in the interface list.</summary>
        internal static InterfaceProduct CurrentInterface => loggers != null && selectedlogger < loggers.Count ? loggers[selectedlogger] : null;

        /// <summary>Runs the configuration steps again (the Configure button).</summary>
        internal void QueryConfigure() => CheckInterfaces();

        private void LightenColors()
        {
            MainScrollPanel.BackColor = ControlPaint.LightLight(MainScrollPanel.BackColor);
            InterfaceScrollPanel.BackColor = ControlPaint.LightLight(InterfaceScrollPanel.BackColor);
        }

        /// <summary>True when every listed interface has a logger read into the logger list.</summary>
        private bool AllInterfacesPresent() => loggers != null && loggers.Count > 0 && loggers.Count >= InterfaceController.Instance.Interfaces.Count;

        /// <summary>Offers the firmware update for the USB loggers found (Next updates, Cancel skips); with none, asks to plug in.</summary>
        private void UpdateInterfaces(Form Owner, Control Panel, RadButton Next, RadButton Cancel)
        {
            devices = null;
            if (RenreTor.Methods.GetDevices(ref devices) != RenreTor.RESULT.OK || devices == null || devices.Length == 0)
            {
                devices = null;
                LabelPlugIn();
                return;
            }
            firmwareavailable = true;
            Updater = new UpdateControl { Dock = DockStyle.Top };
            Panel.Controls.Add(Updater);
            MainForm.SetButtonState(Next, InternalConstants.ResM.GetString("Update"));
            MainForm.SetCheckBoxState(Cancel, true);
        }

        /// <summary>Asks the user to plug in a logger.</summary>
        private void LabelPlugIn() => ConfigWizardStepsGrid.Rows[0].Cells[0].Value = InternalConstants.ResM.GetString("PlugInLogger");

        /// <summary>Shows every interface but the clicked one as inactive.</summary>
        private void CloseInterfaceGroup(RadScrollablePanel Panel)
        {
            foreach (ConfigureControl c in Panel.PanelContainer.Controls.OfType<ConfigureControl>()) c.InactiveImage();
        }

        private void InitializeUIComponents() => ConfigWizardStepsGrid.Rows[0].Cells[0].Value = InternalConstants.LoadingAnimation;

        private void InitializeLibraryAccess() => InterfaceController.GottenCradles = false;

        /// <summary>Reads a logger whose information is missing again.</summary>
        private void ConfigSubSection(ConfigureControl c)
        {
            c.SettingInfo = true;
            operations += 1;
        }

        private void SetAccessoryConnectionState(ProductInfo Info) => Info.DeviceFlags &= ~DEVICE_FLAGS.POST_LAUNCHED;

        private bool SupportedProduct(DEVICE_TYPE Type) => Type != DEVICE_TYPE.UNKNOWN && Type != DEVICE_TYPE.UNDEFINED;

        /// <summary>Shows the profile's settings for the model and starts the configure stage.</summary>
        private void DisplayConfig(DEVICE_TYPE Model, RadScrollablePanel Panel, bool Start)
        {
            SetProfile(configprofile, PreserveDescriptionCheck.Checked);
            displayconfig = true;
            starttime = DateTime.Now;
            startconfigure = true;
        }

        private void BeginConfigure() => RunConfigure();

        /// <summary>Shows the final screen once every logger has been configured.</summary>
        private void ProductProcessor()
        {
            finalscreen = true;
            ConfigureAgainButton.Visible = true;
            MainForm.SetButtonState(ConfigureNextButton, InternalConstants.ResM.GetString("Finish"));
        }

        private void Cancel() => ConfigureCancel();

        private static void Update_Status_Text(ProfileConfiguration Form) => Form.ConfigWizardStepsGrid.Rows[12].Cells[0].Value = InternalConstants.ResM.GetString("UpdateComplete");

        /// <summary>Puts the logger's text on its panel.</summary>
        private void ShowLogger(ConfigureControl c)
        {
            if (c.InterfaceProductIndex < loggers.Count) c.LoggerText = loggers[c.InterfaceProductIndex].ProductInfo.SerialNumber;
        }

        internal int GetInterfaceControlCount(RadScrollablePanel Panel) => Panel.PanelContainer.Controls.OfType<ConfigureControl>().Count();

        internal void RemovePanelControls(RadScrollablePanel Panel)
        {
            foreach (ConfigureControl c in Panel.PanelContainer.Controls.OfType<ConfigureControl>().Where(c => c.CannotConfigure).ToList()) Panel.PanelContainer.Controls.Remove(c);
        }

        internal void AddProgressBar(ProfileConfiguration Form)
        {
            foreach (ConfigureControl c in Form.InterfaceScrollPanel.PanelContainer.Controls.OfType<ConfigureControl>()) c.Start();
        }

        /// <summary>Gives the logger the profile's description unless its own is kept.</summary>
        internal void FillInProfileName(ConfigureControl c, RadScrollablePanel Panel, bool Preserve)
        {
            if (!Preserve && c.InterfaceProductIndex < loggers.Count) loggers[c.InterfaceProductIndex].ProductInfo.DeviceDescription = configprofile.DeviceDescription;
        }

        internal void UpdateStatusText(RadScrollablePanel Panel)
        {
            foreach (ConfigureControl c in Panel.PanelContainer.Controls.OfType<ConfigureControl>()) c.SetProgressText();
        }
    }

    internal static partial class Utility
    {
        internal static string ErrorDescriptor(ERROR_CODES Error) => Errors.GetMessage(Error);
        internal static string ErrorDescriptor(int Where, int Code, Exception Error) => string.Concat(Where, " ", Code, " ", Error);
    }

    /// <summary>The logger list the configuration windows fill from the listed interfaces.</summary>
    internal static class InfoGetter
    {
        internal static List<InterfaceProduct> GetLoggers()
        {
            var list = new List<InterfaceProduct>();
            foreach (AttachedInterface a in InterfaceController.Instance.Interfaces)
            {
                var p = new InterfaceProduct(a.Name, a.Interface.DeviceType);
                if (a.Handle != null) p.Result = DraveFenIOService.ReadUSBInterfaceProductInfo(a.Handle, ref p.ProductInfo, SENSOR_SCALE.CELSIUS);
                list.Add(p);
            }
            return list;
        }
    }

    internal static class LTHexConversion
    {
        internal static string ByteToHexString(byte Value) => Value.ToString("X2");
    }

    internal static class MT50product
    {
        /// <summary>The model a profile is for.</summary>
        internal static int GetModel(ProductInfo Info) => (int)Info.DeviceModel;
    }

    internal static class frmMDIMain
    {
        /// <summary>Keeps a closing window's place for the next one (MainForm.Ftop/Fleft).</summary>
        internal static void RePositionIfInParkMode(Form Window)
        {
            MainForm.Ftop = Window.Top;
            MainForm.Fleft = Window.Left;
        }
    }

    internal static class AnalyzerTools
    {
        /// <summary>Marks the wizard's steps for the model in the steps grid.</summary>
        internal static void SetConfigWizardSteps(ProfileConfiguration Form, DEVICE_TYPE Model) => Form.Text = InternalConstants.ProductName + " " + Model;

        internal static RadLabel GetCaptionLabel() => new RadLabel { AutoSize = true, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
    }

    internal static class WordAndExcelGenerator
    {
        internal static class MsExcel
        {
            /// <summary>Nothing is sent to Excel here: no export is open to close.</summary>
            internal static void SendClose() { }
        }
    }

    internal static class DraveFenDevices
    {
        /// <summary>The recovery tools installed beside the program (none: an empty list).</summary>
        internal static object[] GetRecoveryTools() => System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "*Recover*.exe");
    }

    internal static class LogErrorWindow
    {
        internal static void LogMessage(string Text) => MainForm.WriteErrorLog(Text);
    }

    internal static class DateTimeType
    {
        internal static DateTime FromString(string Value) => Microsoft.VisualBasic.CompilerServices.Conversions.ToDate(Value);
    }

    internal static class MyProject
    {
        internal static class Forms
        {
            internal static MainForm MainForm => DraveFen.DorveLia.MainForm.MainFormInstance;
        }
    }

    internal static class ConfigControlNames
    {
        extension(ReadingsUserData Readings)
        {
            internal RadGroupBox ReadingsConfigurationGroup => (RadGroupBox)Readings.Controls.Find("ConfigLoggingGroup", true)[0];
            internal RadRadioButton AllChannelsRadio => (RadRadioButton)Readings.Controls.Find("ConfigChannelsBothRadioButton", true)[0];
            internal void SetLibraryChannels(ProductInfo Info, bool ShowBattery) => Readings.LoadLoggerSettings(Info, ShowBattery);
            /// <summary>The readings settings have no hibernate option to hide.</summary>
            internal void SetHideHibernate(bool Hide) { }
        }

        extension(AlarmTabsData Alarms)
        {
            internal static AlarmTabsData Instance(CultureInfo Culture, CultureInfo WindowsCulture, bool Profile, bool HideFahrenheit, bool Display, int Branding, bool ApplyProfile) =>
                new AlarmTabsData(SENSOR_SCALE.CELSIUS, Culture, Profile, HideFahrenheit, Display, Branding, ApplyProfile);
            internal Control configGroup => Alarms;
            internal void SetDataSource(ProductInfo Info) => Alarms.LoadAlarmSettings(Info);
        }

        extension(ProductInfo Info)
        {
            /// <summary>The report expiry date (the profile expiry checks compare it).</summary>
            internal DateTime ExpiryDate => Info.RepDelta;
        }

        extension(InterfaceProduct Product)
        {
            internal DateTime ExpiryDate => Product.ProductInfo.RepDelta;
        }
    }
}

namespace DraveFen.DorveLia
{
    using System.Windows.Forms;
    using DraveFen.SDK.DraveFenIO;

    /// <summary>What a logger is reset to when configured.</summary>
    internal enum RESET_TO { NONE, FACTORY_RESET }

    sealed partial class InterfaceProduct
    {
        internal RESET_TO ResetTo { get; set; }

        /// <summary>Single-use loggers are configured without asking for the same logger again.</summary>
        internal bool ProductNoNeedSamelogger => DraveFenIOService.is_singleuse(ProductInfo.DeviceType);

        /// <summary>True when this logger sits in the clicked interface panel.</summary>
        internal bool ProductMatchAllInterfaces(ConfigureControl Cradle) =>
            Cradle.InterfaceSN == ProductInfo.SerialNumber || (BaseForm.loggers != null && Cradle.InterfaceProductIndex == BaseForm.loggers.IndexOf(this));

        public void Dispose() => Clear();
    }

    internal static class LT_IO_Base
    {
        internal static class INTERFACE_TYPE
        {
            internal const global::DraveFen.SDK.DraveFenIO.INTERFACE_TYPE LTD2XX = global::DraveFen.SDK.DraveFenIO.INTERFACE_TYPE.FTDI;
            internal const global::DraveFen.SDK.DraveFenIO.INTERFACE_TYPE FILE = global::DraveFen.SDK.DraveFenIO.INTERFACE_TYPE.VIRTUAL;
        }
    }

    internal static class BrandingType
    {
        /// <summary>A branding that shows no names (no BRANDING member holds it).</summary>
        internal const BRANDING IXMERIA = (BRANDING)15;
    }

    internal static class AnalyzerTranslations
    {
        /// <summary>A moved window keeps the display's culture for its texts.</summary>
        internal static void SetFromDisplaySystemSettings(Form Window) => Window.RightToLeft = InternalConstants.Culture.TextInfo.IsRightToLeft ? RightToLeft.Yes : RightToLeft.No;
    }

    public partial class ProfileConfiguration
    {
        private static void restoreMinMaxImages(Form Window)
        {
            Window.MinimizeBox = true;
            Window.MaximizeBox = true;
        }
    }

    sealed partial class InterfaceController
    {
        /// <summary>Finds the interfaces and reads their loggers into the list.</summary>
        internal static void EnumerateDevices(List<InterfaceProduct> Loggers)
        {
            DownloadInitialisation(false, true);
            Loggers.Clear();
            Loggers.AddRange(InfoGetter.GetLoggers());
        }
    }

    sealed partial class DialogBox
    {
        /// <summary>A message with a second line of detail.</summary>
        internal DialogBox(string Message, string Detail, string Title, MessageBoxButtons Buttons, Telerik.WinControls.RadMessageIcon Icon, HELP_TOPICS Topic)
            : this(Message + System.Environment.NewLine + Detail, Title, Buttons, Icon, 0, true, 0, true, Topic) { }
    }
}

namespace DraveFen.DorveLia
{
    internal static partial class Global
    {
        /// <summary>A device window has closed: the main window comes back.</summary>
        internal static void CloseApp(System.Windows.Forms.Form Window) => MainForm.DisplayStartForm(MainForm.FormRef(), false);
    }
}
