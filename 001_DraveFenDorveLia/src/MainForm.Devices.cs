using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    /// <summary>MainForm members the device screens (download, interfaces, profiles, updates) call.</summary>
    public partial class MainForm
    {
        /// <summary>The automatic download switch (the user's setting).</summary>
        internal bool autodownloadactive => InterfaceController.Instance.GetVolume();

        /// <summary>Set when automatic download is to start again after the interfaces were reset.</summary>
        internal bool restartautodownload;

        /// <summary>Shows a message in the status bar (from any thread).</summary>
        internal void ShowStatus(string Text)
        {
            if (InvokeRequired) BeginInvoke((MethodInvoker)(() => ShowStatus(Text)));
            else CurrentStatusToolStripLabel.Text = Text;
        }

        /// <summary>The open profile list.</summary>
        internal static Profiles CurrentProfiles => Application.OpenForms.OfType<Profiles>().FirstOrDefault();

        /// <summary>The profile and the logger a profile configuration works on (their expiry dates are checked).</summary>
        internal ProductInfo CurrentProfile => ProfileConfiguration.CurrentProfile;
        internal InterfaceProduct CurrentInterface => ProfileConfiguration.CurrentInterface;

        /// <summary>The help topic of the device windows.</summary>
        internal HELP_TOPICS HelpKeywordHash => HELP_TOPICS.FIRMWARE_CHECK;

        /// <summary>Formatting follows the Windows culture.</summary>
        internal static void SetStyle(string Style, CultureInfo Culture) => Thread.CurrentThread.CurrentCulture = Culture;

        internal static void SetButtonState(RadButton Button, string Text)
        {
            Button.Text = Text;
            Button.Enabled = true;
        }

        internal static void SetCheckBoxState(RadButton Button, bool Enabled) => Button.Enabled = Enabled;

        /// <summary>Back to idle: the status bar is cleared.</summary>
        internal static void CancelState() => MainFormInstance?.ShowStatus("");

        internal static void QueryDownload(ProfileConfiguration Form) => Form.QueryConfigure();

        internal static void SelectProfileMenu(Form Window)
        {
            Window.Close();
            CurrentProfiles?.Restore();
        }

        internal static void LibraryHelper(Form Window, object Sender, HELP_TOPICS Topic) => GlobalSettings.ShowHelp(Topic);

        internal static void HelpInformation(HELP_TOPICS Topic) => GlobalSettings.ShowHelp(Topic);

        /// <summary>Starts the firmware update of the devices on the updater (as ConfigForm's Next does).</summary>
        internal static void ResetFirmwareDisplay(UpdateControl Updater, ref RenreTor.NorriLiaUSB[] Devices) => Updater.StartUpdate(ref Devices);

        /// <summary>Writes the profile to the loggers (the configure step).</summary>
        internal static void FinalizeConfigProfile(ProfileConfiguration Form) => Form.QueryConfigure();

        internal static void RetrieveDisplayConfiguration(Form Window) => Window.Refresh();

        /// <summary>Keeps the profile's description unless the logger's own is kept.</summary>
        internal static void RestoreDescription(Form Window, ProductInfo Profile, bool Preserve)
        {
            if (!Preserve && ProfileConfiguration.CurrentInterface != null) ProfileConfiguration.CurrentInterface.ProductInfo.DeviceDescription = Profile.DeviceDescription;
        }

        internal static void DisableFirmwareControls(Form Window)
        {
            foreach (UpdateControl c in Window.Controls.OfType<UpdateControl>()) c.Enabled = false;
        }

        internal static Form FormRef() => MainFormInstance;

        /// <summary>Shows the main window again where the device window was.</summary>
        internal static void DisplayStartForm(Form Window, bool Maximise)
        {
            if (Window == null) return;
            Window.WindowState = Maximise ? FormWindowState.Maximized : FormWindowState.Normal;
            Window.Activate();
        }

        internal static void ConfigWindowClosing(Form Window, FormClosingEventArgs e) => CurrentProfiles?.Restore();

        /// <summary>Shows the device window's progress (0 = idle) in the status bar.</summary>
        internal static void FormUpdate(Form Window, int Step) => MainFormInstance?.ShowStatus(Step == 0 ? "" : Window.Text + " " + Step);

        internal static bool CheckLastDevice() => InterfaceController.Instance.GetInterfaces();

        internal static void ToggleExportButton(Form Window, bool Enabled) => Window.Refresh();

        /// <summary>The log that shows the configuration's messages in a text box.</summary>
        internal static readonly TextLog LTLogObj = new TextLog();
        internal static TextBox ConfigProfileTextBox = new TextBox();

        internal class TextLog
        {
            internal void SetTextBoxDisplayer(Form Window, TextBox Box) => Box.Text = Window.Text;
        }
    }

    public partial class Profiles
    {
        /// <summary>The user interface follows the program's culture.</summary>
        internal static void SetStyle(string Style, CultureInfo Culture) => Thread.CurrentThread.CurrentUICulture = Culture;
    }
}
