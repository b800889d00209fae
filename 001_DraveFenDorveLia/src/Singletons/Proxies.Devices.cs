// Call proxies of the obfuscated code (configure/wizard windows, file properties, name tokens): each stands for one call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using DraveFen.CustomControls;
using DraveFen.DorveLia;
using DraveFen.SDK.DraveFenIO;

namespace Singletons
{
	// BaseForm / ConfigForm / QuickConfigForm / WizardForm
	internal static class EventDataHolder { internal static readonly EventArgs EventData = EventArgs.Empty; }
	internal static class ConfigFormConfigureAgainClick { internal static void Run(ConfigForm form, object sender, EventArgs e) => form.ConfigureAgain_Click(sender, e); }
	internal static class ConfigFormConfigureNextClick { internal static void Run(ConfigForm form, object sender, EventArgs e) => form.ConfigureNextButton_Click(sender, e); }
	internal static class ConfigFormConfigureHelpClick { internal static void Run(ConfigForm form, object sender, EventArgs e) => form.ConfigureHelpButton_Click(sender, e); }
	internal static class ConfigFormClearFirmwareControls { internal static void OpenConfiguration(ConfigForm form) => form.ClearFirmwareControls(); }
	internal static class BaseFormCheckInterfacesStart { internal static void Complete(BaseForm form) => form.CheckInterfacesStart(); }
	internal static class CancelHandler { internal static void Cancel(BaseForm form) => form.ConfigureCancel(); }
	internal static class BaseFormClosingHandler { internal static void HandleClosing(BaseForm form, FormClosingEventArgs e) => form.BaseFormClosing(e); }
	internal static class BaseFormMoveHandler { internal static void Reposition(BaseForm form) => form.BaseForm_Move(); }
	internal static class FormPositioning { internal static void ShowRightAlignedProgressBarPanel(BaseForm form) => form.BaseForm_Move(); }
	internal static class BaseFormModifyProductInfo { internal static void Modify(BaseForm form, ref ProductInfo info, RadScrollablePanel panel, bool preserveDescription, ref string warning) => form.ModifyProductInfo(ref info, panel, preserveDescription, ref warning); }
	internal static class BaseFormExecuteConfiguration { internal static void Handle(BaseForm form, RadScrollablePanel panel) => form.ExecuteConfiguration(panel); }
	internal static class BaseFormSetWindowTheme { internal static void Scale(Form form) => BaseForm.SetWindowTheme(form); }
	internal static class BaseFormCultureManagement { internal static void Invoke(BaseForm form) => form.CultureManagement(); }
	internal static class FleetFormOnlineStatus
	{
		internal static bool Check() => FleetForm.OnlineStatus();
		internal static bool Invoke() => FleetForm.OnlineStatus();
	}
	// ConfigForm.CheckInterfaces: the step row's tooltip text (as ConfigForm.TimerTick sets Rows[..].Tag), the device list cleared
	// (WizardForm.FormEvents sets devices = null at the same step), then the initial text as WizardForm.FormEvents does next
	internal static class GridRowTagSetter { internal static void SetText(GridViewRowInfo row, string text) => row.Tag = text; }
	internal static class UsbDeviceHolder { internal static readonly RenreTor.NorriLiaUSB[] Devices = null; }
	internal static class ConfigFormDisplayInitialText { internal static void Apply(ConfigForm form) => form.DisplayInitialText(); }
	// ProfileConfiguration.ApplyDefaults (never called): starts the interface scan
	internal static class ProfileConfigCheckInterfacesStart { internal static void Invoke(ProfileConfiguration form) => form.CheckInterfacesStart(); }
	// WizardForm: password dialog (as WizardForm.LoadControls PasswordDialog), download stop question, layout, settings pages
	internal static class PasswordFactory { internal static Password Invoke(ProductInfo info, WizardForm form, bool showHint, bool readOnly) => new Password(info, form, showHint, readOnly); }
	internal static class PasswordDialogShow { internal static DialogResult Invoke(Password dialog) => dialog.ShowDialog(); }
	internal static class WizardFormShowDownloadStop { internal static DialogResult Invoke(WizardForm form) => form.ShowDownloadStop(); }
	internal static class WizardFormDownloadPassword { internal static bool Invoke(WizardForm form, ProductInfo info) => form.DownloadPassword(info); }
	internal static class WizardFormShow { internal static void ApplyLayout(WizardForm form) => form.Show(); }
	internal static class WizardFormDisplayFormControls { internal static void Form2(WizardForm form, RadScrollablePanel panel, RadScrollablePanel interfaces, RadButton profiles) => form.DisplayFormControls(panel, interfaces, profiles); }
	internal static class ActionButtonHolder { internal static readonly RadButton ActionButton = new RadButton(); }
	// the certificate button's state, as QuickConfigForm.StepsGrid DisplayConfiguredText reads it
	internal static class ProductInfoUpdateSuppressed { internal static bool IsProductMatch(ProductInfo info) => info.ExtraFlags.HasFlag(PCUSB_Product_Update.supressed); }
	internal static class ConfigureControlEnabledWriter { internal static void Invoke(ConfigureControl control, bool enabled) => control.Enabled = enabled; }
	internal static class InterfaceProductSerialNumberReader { internal static string Invoke(InterfaceProduct product) => product.ProductInfo.SerialNumber; }
	internal static class ConfigureControlLoggerTextSetter { internal static void Invoke(ConfigureControl control, string text) => control.LoggerText = text; }
	// Downloader
	internal static class DownloaderInitializeComponent { internal static void Initialize(Downloader form) => form.InitializeComponent(); }
	internal static class DownloaderCheckInterface { internal static void Attach(Downloader form, AttachedInterface logger) => form.CheckInterface(logger); }
	internal static class DecisionBoxFactory { internal static DecisionBox Create2(string message, string title, Telerik.WinControls.RadMessageIcon icon, bool showCancel, bool okOnly, int position) => new DecisionBox(message, title, icon, showCancel, okOnly, position); }
	internal static class FormTopMostSetter { internal static void Apply(Form form, bool topMost) => form.TopMost = topMost; }
	internal static class FormShowDialogWithOwner { internal static DialogResult Show(Form form, IWin32Window owner) => form.ShowDialog(owner); }
	internal static class WizardFormInitializeComponent { internal static void Invoke(WizardForm form) => form.InitializeComponent(); }
	internal static class FormRepainter { internal static void Repaint(Control control) => control.Refresh(); }
	internal static class ControlRefresher { internal static void Initialize(Control control) => control.Refresh(); }
	internal static class ControlDisposer { internal static void Remove(Control control) => control.Dispose(); }
	internal static class ControlHide { internal static void Invoke(Control control) => control.Hide(); }
	internal static class GcCollect { internal static void Invoke(int generation) => GC.Collect(generation); }
	internal static class InterfaceProductListFactory
	{
		internal static List<InterfaceProduct> GetLoggers() => new List<InterfaceProduct>();
		internal static List<InterfaceProduct> Invoke() => new List<InterfaceProduct>();
	}
	internal static class InterfaceProductDispose { internal static void Invoke(InterfaceProduct logger) => logger.Dispose(); }
	internal static class InterfaceProductListClear { internal static void Invoke(List<InterfaceProduct> loggers) => loggers.Clear(); }
	internal static class InterfaceProductWarningTextSetter { internal static void SetWarningText(InterfaceProduct logger, string text) => logger.WarningText = text; }
	internal static class InterfaceProductResultGetter { internal static ERROR_CODES ToInt(InterfaceProduct logger) => logger.Result; }
	internal static class ControllerReleaseInterfaces { internal static void SetWindowState(InterfaceController controller, bool releaseCOM) => controller.ReleaseInterfaces(releaseCOM); }
	internal static class InterfaceControllerReleaseInterfaces { internal static void Launch(InterfaceController controller, bool releaseCOM) => controller.ReleaseInterfaces(releaseCOM); }
	internal static class InterfaceControllerUpdateLedMode { internal static ERROR_CODES Configure(int index, LED_MODE mode, bool update) => InterfaceController.UpdateLEDMode(index, mode, update); }
	internal static class TimerIntervalSetter { internal static void Invoke(Timer timer, int interval) => timer.Interval = interval; }
	internal static class TimerEnabledSetter { internal static void Invoke(Timer timer, bool enabled) => timer.Enabled = enabled; }
	internal static class UpdateControlStartUpdate { internal static void Start(UpdateControl updater, ref RenreTor.NorriLiaUSB[] devices) => updater.StartUpdate(ref devices); }
	internal static class ConfigureControlStop
	{
		internal static void Invoke(ConfigureControl control) => control.Stop();
		internal static void StopAnimation(ConfigureControl control) => control.Stop();
	}
	internal static class ConfigureControlShowNotApplied { internal static void Reset(ConfigureControl control) => control.NotAppliedImage(); }
	internal static class ConfigureControlDisabledGetter { internal static bool IsConfigured(ConfigureControl control) => control.Disabled; }
	internal static class ResizingTabsResumeConfiguration { internal static void Show(BaseForm form, RadScrollablePanelContainer panel, RadButton next, RadButton cancel) => ResizingTabs.ResumeBasedonConfiguration(form, panel, next, cancel); }
	internal static class ConfigureControlStart
	{
		internal static void Apply(ConfigureControl control) => control.Start();
		internal static void Invoke(ConfigureControl control) => control.Start();
	}
	internal static class ConfigureControlSelectedSetter
	{
		internal static void Invoke(ConfigureControl control, bool selected) => control.Selected = selected;
		internal static void SetValue(ConfigureControl control, bool selected) => control.Selected = selected;
	}
	internal static class ConfigureControlSetTimeToComplete { internal static void SetMode(ConfigureControl control, int seconds) => control.SetTimetoComplete(seconds); }
	internal static class AttachedInterfaceAttachedGetter { internal static bool IsSelected(AttachedInterface ifc) => ifc.Attached; }
	internal static class UserProfileCheckForFirmware { internal static bool Check(UserProfile profile) => profile.CheckForFirmware; }
	internal static class DbNullValue { internal static readonly object State = DBNull.Value; }
	internal static class CurrentUICultureGetter { internal static CultureInfo Invoke() => CultureInfo.CurrentUICulture; }
	internal static class CultureInfoNameReader { internal static string Invoke(CultureInfo culture) => culture.Name; }
	internal static class StringOperatorEquals { internal static bool Invoke(string a, string b) => a == b; }
	internal static class StringFunctionsWrapText { internal static string ShowDialog(string text, string lineBreak, bool first) => string_functions.WrapText(text, lineBreak, first); }
	internal static class FormCollectionAt { internal static Form BindControl(FormCollection forms, int index) => forms[index]; }
	internal static class MainFormCaster { internal static MainForm Cast(Form form) => (MainForm)form; }
	internal static class MainFormOpenWifiWizard { internal static void AddControl(MainForm form, MODEL model) => form.OpenWifiWizard(model); }
	internal static class DateFormatter { internal static string FormatTime(ref DateTime time) => time.ToString(); }
	internal static class MessageJoiner { internal static string JoinLines(string[] lines) => string.Concat(lines); }
	internal static class RowCreateArgsAccess { internal static GridViewRowInfo GetRowInfo(GridViewCreateRowEventArgs e) => e.RowInfo; }
	internal static class GridRowHeightSetter { internal static void SetHeight(GridViewRowInfo row, int height) => row.Height = height; }
	internal static class GridCellShouldPaintSetter { internal static void SetTextWrap(GridCellElement cell, bool paint) => cell.ShouldPaint = paint; }

	// The configure pages (ReadingsUserData / AlarmTabsData) inside the scroll panels
	internal static class ReadingsUserDataCaster { internal static ReadingsUserData Cast(Control control) => (ReadingsUserData)control; }
	internal static class AlarmTabsDataCast { internal static AlarmTabsData CastToAlarmTabsData(Control control) => (AlarmTabsData)control; }
	internal static class ReadingsUserDataCheckDateTime { internal static bool Confirm(ReadingsUserData data) => data.CheckDateTime(); }
	internal static class ReadingsUserDataChangeConfiguration { internal static void Apply(ReadingsUserData data, ref ProductInfo info, bool preserveDescription, ref string warning) => data.ChangeConfiguration(ref info, preserveDescription, ref warning); }
	internal static class ReadingsUserDataReadingCount { internal static int GetCapacity(ReadingsUserData data) => data.ReadingCount; }
	internal static class ReadingsUserDataUpgradeLogger { internal static bool GetValue(ReadingsUserData data) => data.UpgradeLogger(); }
	internal static class ConfigureControlUpgradeLoggerSetter { internal static void SetValue(ConfigureControl control, bool upgrade) => control.UpgradeLogger = upgrade; }
	internal static class AlarmTabsDataConfigTrix { internal static void Apply(AlarmTabsData data, ref ProductInfo info) => data.ConfigTRIX(ref info); }
	internal static class AlarmTabsDataConfigHaxo { internal static void Apply(AlarmTabsData data, ref ProductInfo info) => data.ConfigHAXO(ref info); }
	internal static class AlarmTabsDataConfigSric { internal static void Apply(AlarmTabsData data, ref ProductInfo info) => data.ConfigSRIC(ref info); }
	internal static class AlarmTabsDataConfigTril { internal static void Apply(AlarmTabsData data, ref ProductInfo info) => data.ConfigTRIL(ref info); }
	internal static class AlarmTabsDataConfigTrid { internal static void Apply(AlarmTabsData data, ref ProductInfo info, ref string warning) => data.ConfigTRID(ref info, ref warning); }
	internal static class AlarmTabsDataConfigUsric { internal static void Apply(AlarmTabsData data, ref ProductInfo info, ref string warning, bool preserveDescription) => data.ConfigUSRIC(ref info, ref warning, preserveDescription); }
	internal static class AlarmTabsDataWifiWizardGetter { internal static bool GetShowWizard(AlarmTabsData data) => data.WifiWizard; }

	// File properties: digital signatures
	internal static class SignatureUserNameReader { internal static string Invoke(DigitalSignature s) => s.UserName; }
	internal static class SignatureFullNameReader { internal static string Invoke(DigitalSignature s) => s.FullName; }
	internal static class SignatureDescriptionReader { internal static string Invoke(DigitalSignature s) => s.Description; }
	internal static class SignatureStatusReader { internal static SIGNATURE_FLAGS Invoke(DigitalSignature s) => s.SignatureFlags; }
	internal static class SignatureIssuerReader { internal static string Invoke(DigitalSignature s) => s.Issuer; }
	internal static class SignatureValidityReader { internal static string Invoke(DigitalSignature s) => s.Signature; }
	internal static class GridTableRowHeightSetter { internal static void Invoke(GridTableElement table, int height) => table.RowHeight = height; }
	internal static class GridTemplateAllowAddNewRowSetter { internal static void Invoke(GridViewTemplate template, bool allow) => template.AllowAddNewRow = allow; }
	internal static class GridTemplateAllowDeleteRowSetter { internal static void Invoke(GridViewTemplate template, bool allow) => template.AllowDeleteRow = allow; }
	internal static class GridTemplateAllowEditRowSetter { internal static void Invoke(GridViewTemplate template, bool allow) => template.AllowEditRow = allow; }
	internal static class RadGridCurrentRowSetter { internal static void Invoke(RadGridView grid, GridViewRowInfo row) => grid.CurrentRow = row; }
	internal static class RadGridShowGroupPanelSetter { internal static void Invoke(RadGridView grid, bool show) => grid.ShowGroupPanel = show; }
	internal static class RadGridEnableGroupingSetter { internal static void Invoke(RadGridView grid, bool enable) => grid.EnableGrouping = enable; }

	// Functions: name tokens
	internal static class FunctionsNameStringReplace
	{
		internal static string Format(ProductInfo info, string text, short sensorIndex) => DraveFen.DorveLia.Functions.NameStringReplace(info, text, sensorIndex);
		internal static string GetSensorText(ProductInfo info, string text, short sensorIndex) => DraveFen.DorveLia.Functions.NameStringReplace(info, text, sensorIndex);
	}
	internal static class DictionaryValueByName { internal static object GetValue(IDictionary variables, string name) => variables[name]; }
	internal static class StringNormalizer { internal static string Normalize(string text) => text.Trim(); }
	internal static class ProductInfoFirstReadingGetter { internal static DateTime GetFirstTime(ProductInfo info) => info.FirstReading; }
	internal static class ProductInfoLastReadingGetter { internal static DateTime GetLastTime(ProductInfo info) => info.LastReading; }
}
