using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    // Members of ConfigureControl that the device forms use and no file declares (written from their callers).
    public partial class ConfigureControl
    {
        internal event EventHandler ClickedControl;

        internal string ReasonForFailure { get { return ErrorMessageLabel.Text; } set { ErrorMessageLabel.Text = value; } }
        internal RadLabel Instruction => ErrorMessageLabel;
        internal RadLabel Instruction2 => LoggerSNLabel;
        internal RadLabel DownloadDescriptionLabel => ErrorMessageLabel;
        internal PictureBox interfacePicture => InterfaceImage;
        internal PictureBox ArrowButton => InterfaceImage;
        internal Image CurrentIcon { get { return InterfaceImage.Image; } set { InterfaceImage.Image = value; } }
        internal InterfaceProduct Device => InterfaceProductIndex < BaseForm.loggers.Count ? BaseForm.loggers[InterfaceProductIndex] : null;
        internal ProductInfo IntProduct => Device?.ProductInfo;
        internal bool IsNullDevice() => Device == null;
        internal void Assign(int index) => InterfaceProductIndex = index;
        internal void devSerial(string serial) => InterfaceSN = serial;
        internal void IconChange(Image image) => InterfaceImage.Image = image;
        internal void SetBusy(bool busy) => UseWaitCursor = busy;
        internal void SetVersionText(string text) => LoggerText = text;
        internal void SetBootModeText(string text) => ImageToolTipText = text;
        internal string GetBootModeText() => ImageToolTipText;
        internal void ResetInterfaceForNextLogger(bool clear) { Selected = !clear; ClearProgressBar(); }
        internal new string ProductName { get { return LoggerText; } set { LoggerText = value; } }
        internal DateTime ConfigurationTime { get; set; }
        internal int BatteryValue { get; set; }
        internal string ProductID { get; set; }

        internal bool Processed { get; set; }
        internal bool readytoconfigure { get; set; }
        internal bool CannotConfigure { get; set; }
        internal bool waitinginfo { get; set; }
        internal bool IsFoundLogger { get; set; }
        internal bool DisplayAll { get; set; }
        internal bool Configuring { get; set; }
        internal bool CloudProductLogger { get; set; }
        internal bool AddNewProfileOnConfig { get; set; }
        internal bool ConfigurationCorrect { get; set; }
        internal bool ShowReconfiguration { get; set; }
        internal bool IgnoreCradle { get; set; }
        internal bool StartAllowed { get; set; }
        internal bool HasWarning { get; set; }
        internal bool BoxOpen { get; set; }
        internal bool BoxConnected { get; set; }
        internal bool HIDConnected { get; set; }
        internal bool USBConnected { get; set; }
        internal bool WifiPending { get; set; }
        internal bool HasError { get; set; }
        internal string GetVersionText(DraveFenHandle handle = null) => LoggerText;
        internal void SetInfo(InterfaceInfo info) => InterfaceText = info.ToString();
        internal void CallDisconnect(bool disconnect) => BoxConnected = !disconnect;
        internal void ClickCradle() => Wired_Click(this, EventArgs.Empty);
        internal bool CurrentSettingCheck() => Selected;
        internal void LoggerSettingUpdate(InterfaceProduct device, bool selected) { if (selected) LoggerText = device.ProductInfo.SerialNumber; }
        internal void ClearDiagCheck(bool error) => HasError = error;
        internal void SetStopSummary(string title, string text, string product) => ReasonForFailure = string.Join(" ", title, text, product);
        internal static void SetApplyFilterText(Form form, RadScrollablePanel panel) => panel.Refresh();
        internal ERROR_CODES ConfigError { get; set; }
        internal uint LoggerFamily { get; set; }
        internal bool ProgramAllowed { get; set; }

        internal bool PasswordEntered { get; set; }
        internal bool MessageChanged { get; set; }
        internal bool SettingInfo { get; set; }
        internal bool productInfoGot { get; set; }
        internal bool currentSection { get; set; }
        internal bool RecordNew { get; set; }
        internal bool IsSharedInterface { get; set; }
        internal bool NeedsDriver { get; set; }
        internal bool IsConfigurable { get; set; }
        internal bool HasWifi { get; set; }
        internal bool VersionKnown { get; set; }
        internal bool Warning { get; set; }
        internal bool Removed { get; set; }
        internal bool Retry { get; set; }
        internal bool ProductsAvailable { get; set; }
        internal bool IsLaunched { get; set; }
        internal bool IsLogging { get; set; }
        internal bool HasZeroUsage { get; set; }
        internal bool ZeroCentsecOrBufAllocErrors { get; set; }
        internal bool SubLocationVisible { get; set; }
        internal bool delay { get; set; }
        internal bool MkIIConfigure { get; set; }
        internal bool LeaveUnprogramedCheck { get; set; }
        internal bool PreserveDescriptionCheck { get; set; }
        internal bool IdentifyOnly { get; set; }
        internal bool ShowNames { get; set; }
        internal bool AllowPDFToggle { get; set; }
        internal bool IsIntrinsicallySafe { get; set; }
        internal bool CheckErrorLogging { get; set; }
        internal bool Confirmed { get; set; }
        internal bool FirstPassConfigure { get; set; }
        internal bool ShowingProgress { get; set; }
        internal bool HasUserID { get; set; }
        internal bool ExternalChanged { get; set; }
        internal bool ExternalEnabled { get; set; }
        internal bool StartMethodWarning { get; set; }
        internal bool WifiConfigured { get; set; }
        internal bool TemperatureOnly { get; set; }
        internal bool USB { get; set; }
        internal ConfigureStatus SummaryStatus { get; private set; }
        internal void SetSummaryStatus(ConfigureStatus status) => SummaryStatus = status;

        // Language set-up used by the constructor.
        static class CultureInfo
        {
            internal static void ChangeDateTimeSettings(string language, System.Globalization.CultureInfo culture) { if (culture != null) Thread.CurrentThread.CurrentCulture = culture; }
        }
    }

    internal enum ConfigureStatus { Unknown }

    internal static class AllLanguages
    {
        internal static string GetCurrentLanguage() => Thread.CurrentThread.CurrentUICulture.Name;
    }

    internal static class InterfaceConversion
    {
        internal static void IntializeForNewLanguage(string language, System.Globalization.CultureInfo culture) { if (culture != null) Thread.CurrentThread.CurrentUICulture = culture; }
    }

    internal static class GetCurrentLanguage
    {
        internal static void GetLanguage(Control control) => control.RightToLeft = Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft ? RightToLeft.Yes : RightToLeft.No;
    }
}
