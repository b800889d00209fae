using System;
using DraveFen.SDK.DraveFenIO;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    // Members and helpers the configure window (ConfigForm*, BaseForm*) calls that no file declares (written from their callers).

    internal enum ButtonPressed { NONE, CANCEL, RECOVER_SETTINGS }

    public partial class ConfigForm
    {
        /// <summary>The last button that decides how the profile is saved.</summary>
        ButtonPressed SelectedButton;
        /// <summary>A logger is attached to the selected interface.</summary>
        bool connected;
    }

    /// <summary>Reads the configure window's settings into a logger's ProductInfo.</summary>
    internal static class ConfigUtil
    {
        internal static void UpdateLoggerProfile(ConfigForm Form, ref ProductInfo Info, RadScrollablePanel Panel, bool Cancelled, ref string ErrorMessage)
        {
            if (!Cancelled) Form.ModifyProductInfo(ref Info, Panel, false, ref ErrorMessage);
        }

        /// <summary>Puts the selected logger back to the settings it came with.</summary>
        internal static void InitCompanyDefaults(ConfigForm Form) => Form.ClearFirmwareControls();
    }

    internal static class InitUtils
    {
        /// <summary>The PDF chart options apply only while a logger is connected.</summary>
        internal static void EnableDisableChartType(ConfigForm Form, ProductInfo Info, bool Connected)
        {
            if (!Connected && Info.PDFInfo != null) Info.PDFInfo.ChartOptions = PDF_CHART_OPTIONS.NONE;
        }
    }

    /// <summary>The default profile kept in the registry for the LT30 series.</summary>
    internal static class SDRegistry
    {
        internal static LoggerProfile GetDefaultProfileFromCraft30Registry()
        {
            string text = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\DraveFen\Craft30")?.GetValue("DefaultProfile") as string;
            return new LoggerProfile { ProductInfo = text, Profile = new ProductInfo() };
        }
    }

    /// <summary>Message-box texts by number (a table: holds no text, gives the key).</summary>
    internal static class res_man
    {
        internal static string MsgboxString(int Key) => Key.ToString();
    }

    internal static partial class Utils
    {
        /// <summary>An LT30-series logger takes its settings from the stored default profile.</summary>
        internal static void ConvertToL30CfgIfNecessary(LoggerProfile Profile, ProductInfo Info)
        {
            if (Info.LTVersion != DraveFen_LTVersion.UNDEFINED) Profile.Profile = Info;
        }
    }
}

namespace DraveFen.DorveLia
{
    /// <summary>What the configure panel shows (kept in its Tag).</summary>
    internal enum ConstantsGUI { Configured, ConfiguringRetry }

    internal static partial class Constants
    {
        // Layout of the configure window's text and steps grid.
        internal const int TextIndentCorrectionFactor = 20, ConfigOperationInfoLocationX = 10, ConfigOperationInfoLocationY = 10,
            GridOperationIDCol = 0, GridOperationTypeCol = 1, IDWidthMultiplyer = 20, TypeWidthMultiplyer = 80, BoxHeight = 70;
        internal const int GridOperationInfoStep1 = 1, GridOperationInfoStep2 = 2, GridOperationInfoStep3 = 3;
        internal const string DefaultWifiName = "";
    }

    /// <summary>The program's display preferences the configure window reads.</summary>
    internal static class Preferences
    {
        internal static string Theme => Telerik.WinControls.ThemeResolutionService.ApplicationThemeName;
        internal static string ConfigFileName => System.IO.Path.Combine(InternalConstants.DataPath, "Configure.cfg");
    }

    /// <summary>Writes the configure window's start-up settings file.</summary>
    internal static class ConfigString
    {
        internal static string DefaultConfigString(string FileName) => "ShowWizardAtStart=True" + Environment.NewLine + "ConfigFile=" + FileName;
        internal static void WriteParameter(string FileName, string Text) => System.IO.File.WriteAllText(FileName, Text);
    }

    internal static partial class Common
    {
        internal static string ConfigFile => Preferences.ConfigFileName;
        internal static void ShowWizardAtStartSetting(string FileName, bool Show) => ConfigString.WriteParameter(FileName, "ShowWizardAtStart=" + Show);
        internal static void CheckBackGroundColor(System.Windows.Forms.Control Control, string Theme) => Control.BackColor = System.Drawing.SystemColors.Control;
        internal static void DisplaySettings(ConfigForm Form, RadScrollablePanel Main, RadScrollablePanel Interfaces, RadButton Save) => Save.Visible = Interfaces.PanelContainer.Controls.Count > 0;
    }

    /// <summary>Text and fonts of the configure window's labels.</summary>
    internal static class LTCustomControls
    {
        internal static class CreateXML
        {
            internal static string CreateInfoText(string Text, string MaxProductName, string ProductName) => Text.Replace(MaxProductName ?? ProductName, ProductName);
            internal static System.Drawing.Font GetFont(string Name) => new System.Drawing.Font(string.IsNullOrEmpty(Name) ? System.Drawing.SystemFonts.DefaultFont.Name : Name, 9f);
            internal static void SetFont(RadLabel Label, string Text, string FontName) { Label.Text = Text; Label.Font = GetFont(FontName); }
        }
    }

    /// <summary>The grid's texts come from the program's resources.</summary>
    internal class CustomMessages : Telerik.WinControls.UI.Localization.RadGridLocalizationProvider
    {
        public override string GetLocalizedString(string id) => InternalConstants.ResM.GetString(id) ?? id;
    }
}

namespace DraveFen.DorveLia
{
    public partial class ConfigForm
    {
        /// <summary>Opens the logger found on a network interface.</summary>
        void ProductConnect(ProductInfo Info) => DraveFenIOService.draveFen_open(InterfaceController.Instance.Interfaces.Find(i => i.SerialNumber == Info.SerialNumber)?.Handle, Info);

        /// <summary>Shows the hint of the review step.</summary>
        void ReviewHintTemplate() => ConfigHintLabel.Text = InternalConstants.ResM.GetString("ReviewHint")?.Replace(Strings.DraveFenText, InternalConstants.ProductName);

        /// <summary>True when the logger's description (user info) will change; Choice gets the new one.</summary>
        bool Check_HopDescriptions(ProductInfo Info, ref string Choice)
        {
            Choice = config1 == null ? "" : config1.GetDescription();
            return Choice.Length > 0 && Choice != Info.UserInfo;
        }

        /// <summary>A logger on a leased (licensed) trip set-up may only be configured while its lease holds.</summary>
        void showlicensecheck()
        {
            if ((loggers[selectedlogger].ProductInfo.DeviceFlags & DEVICE_FLAGS.LEASE_CONTROL) != 0)
                ConfigHintLabel.Text = InternalConstants.ResM.GetString("LeaseControl");
        }

        /// <summary>The logger writes its PDF in the language set for it.</summary>
        static bool ProductIsMultiLang(ProductInfo Info) => Info.PDFInfo != null && Info.PDFInfo.PDFExtraFlags.HasFlag(PDF_EXTRA_FLAGS.CAN_PDF_LANGUAGE);

        void SetMonitorUSB() => monitorusb.Enabled = true;

        void RemoveConfigureControl(ConfigureControl Control)
        {
            InterfaceScrollPanel.PanelContainer.Controls.Remove(Control);
            Control.Close();
        }
    }
}

namespace DraveFen.DorveLia
{
    public partial class ConfigForm
    {
        /// <summary>A further settings page of the window (none for this window).</summary>
        System.Windows.Forms.Control config3;

        internal void AddSettingsControl(System.Windows.Forms.Control Control)
        {
            if (Control.Parent == null) MainScrollPanel.PanelContainer.Controls.Add(Control);
        }

        internal void SetStepsGrid() => InitialGrid();

        /// <summary>First showing: the settings pages, timers and steps grid, then the interface scan (as the wizard).</summary>
        protected override void OnShown(EventArgs e)
        {
            config1 = new DraveFen.CustomControls.ReadingsUserData((DEVICE_TYPE)0, false);
            config2 = new DraveFen.CustomControls.AlarmTabsData(UserProfile.Instance.Scale, InternalConstants.WindowsCulture, false, InternalConstants.HideFahrenheit, false, (int)InternalConstants.Branding, false);
            LoadControls();
            RegisterEvents();
            BaseFormShown();
            base.OnShown(e);
            RestartProcess();
            stepcomplete.Enabled = true;
        }
    }

    internal static class ConfigFormControls
    {
        /// <summary>Places a settings page in the window's settings panel.</summary>
        internal static void SetControls(this System.Windows.Forms.Control Control, ConfigForm Form) { if (Control != null) Form.AddSettingsControl(Control); }
        internal static void SetGrid(this RadGridView Grid, ConfigForm Form) => Form.SetStepsGrid();
        internal static void ClearData(this DraveFen.CustomControls.ReadingsUserData Readings) => Readings.SetDescription("");
        internal static bool HasData(this FirmwareFile[] Files) => Files != null && Files.Length > 0;
    }
}

namespace DraveFen.DorveLia
{
    /// <summary>Resource names of the configure window's status texts.</summary>
    internal static class SplashForm
    {
        internal const string sInitialise = "sInitialise", sConfiguringLogger = "sConfiguringLogger";
    }

    public partial class ConfigForm
    {
        bool LeftToRightLayout => !RightToLeftLayout;

        void SetLabelText(string Name) => ConfigHintLabel.Text = InternalConstants.ResM.GetString(Name);

        /// <summary>Lists the interfaces in the panel; gives how many it shows.</summary>
        int GetInterfacePanelControls(BaseForm Form, RadScrollablePanel Panel)
        {
            WizardStep1(Panel);
            return Panel.PanelContainer.Controls.Count;
        }

        void DeleteInterfaces(BaseForm Form, RadScrollablePanel Panel)
        {
            foreach (System.Windows.Forms.Control control in Panel.PanelContainer.Controls) (control as ConfigureControl)?.Close();
            Panel.PanelContainer.Controls.Clear();
        }

        void RepeatConfiguration(BaseForm Form) => ConfigureAgain_Click(Form, EventArgs.Empty);

        /// <summary>Stops the user changing the settings pages while the loggers are being configured.</summary>
        void DisableControls(BaseForm Form) { foreach (System.Windows.Forms.Control control in MainScrollPanel.PanelContainer.Controls) control.Enabled = false; }

        /// <summary>Shows the settings page for the logger's type when its entry is selected.</summary>
        void SetExpandPanel(ConfigureControl Control, RadScrollablePanel Panel, bool PreserveDescription)
        {
            if (Control.Selected) ActivateType(Control.DeviceModel, Panel);
        }

        void ResizePanelControls(RadScrollablePanel Panel)
        {
            foreach (System.Windows.Forms.Control control in Panel.PanelContainer.Controls) control.Width = Panel.PanelContainer.ClientSize.Width;
        }
    }

    internal static class DateTimeTexts
    {
        internal static string FormatFullDateTime(this DateTime Time) => Time.ToString("F", InternalConstants.Culture);
    }
}

namespace DraveFen.DorveLia
{
    // DialogBox forms the configure window uses.
    internal sealed partial class DialogBox
    {
        /// <summary>A dialog whose buttons, icon and help topic are given afterwards (object initializer).</summary>
        internal DialogBox(string Message, string Title, bool RightToLeftText)
            : this(Message, Title, MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info, 0, false)
        {
            RightToLeft = RightToLeftText ? RightToLeft.Yes : RightToLeft.No;
        }

        /// <summary>A dialog with a caption above the message, as the configure window asks it.</summary>
        internal DialogBox(string Message, string Title, bool RightToLeftText, string Caption, MessageBoxButtons Buttons, Telerik.WinControls.RadMessageIcon Icon, int TimeOut, bool SelfCenter, bool ShowHelpbutton, HELP_TOPICS HelpTopic)
            : this(string.IsNullOrEmpty(Caption) ? Message : Caption + Environment.NewLine + Message, Title, Buttons, Icon, TimeOut, SelfCenter, 0, ShowHelpbutton, HelpTopic)
        {
            RightToLeft = RightToLeftText ? RightToLeft.Yes : RightToLeft.No;
        }

        internal MessageBoxButtons Buttons { set { DialogCancel.Visible = value != MessageBoxButtons.OK; } }
        internal new Telerik.WinControls.RadMessageIcon Icon { set { GetIcon(value); } }
        /// <summary>Whether the dialog takes the focus when shown.</summary>
        internal bool ShowActivation { get; set; } = true;
        protected override bool ShowWithoutActivation => !ShowActivation;
        internal HELP_TOPICS Topic { set { HelpID = value; } }
    }
}
