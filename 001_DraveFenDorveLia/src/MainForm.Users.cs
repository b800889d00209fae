using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;

namespace DraveFen.DorveLia
{
    // Members the user log-on, upload and document-menu code of MainForm.RecentFiles/.ToggleStates/.SetupControls/.UiCommands calls and the first
    // commit lacks, written from their callers.
    public partial class MainForm
    {
        // Auto-download buttons beside the toggle (MainForm.ToggleStates sets their text and order).
        private readonly Label RestartAutoDownload = new Label { Name = "RestartAutoDownload", AutoSize = true };
        private readonly Label AutoDownloadSettings = new Label { Name = "AutoDownloadSettings", AutoSize = true };

        /// <summary>The signed-on user's description, cleared at log-off.</summary>
        private readonly StringBuilder Description = new StringBuilder();

        // What the downloader queues: uploads (unless automation disables the button) and cloud uploads.
        internal static bool DisableUploadButton => UserProfile.Instance.Automation.DisableUploadButton;
        internal static bool DraveFenOnlineSettings => UserProfile.Instance.DraveFenOnlineSettings.DraveFenOnlineAutoUploadCheck;

        private bool DocumentOpenorPending(string Name) =>
            DocumentDock.DockWindows.Any(w => string.Equals(w.Name, Name, StringComparison.OrdinalIgnoreCase)) || OpenDocuments.Contains(Name) || multidocstoopen.Contains(Name);

        private void EnableDownloadCommands(bool Enable)
        {
            MainMenuDownload.Enabled = Enable;
            MenuStripLogger.Enabled = Enable;
        }

        /// <summary>Enables the logger and option commands that the user's authority allows.</summary>
        private void EnableAllCommands(bool SaveAudit, AUTHORITY_FLAGS Flags)
        {
            EnableDownloadCommands(Flags.HasFlag(AUTHORITY_FLAGS.DOWNLOAD));
            bool configure = Flags.HasFlag(AUTHORITY_FLAGS.CONFIGURE);
            MainMenuConfigure.Enabled = MainMenuQuickReconfigure.Enabled = MainMenuWizard.Enabled = MainMenuProfiles.Enabled = configure;
            MainMenuHibernate.Enabled = Flags.HasFlag(AUTHORITY_FLAGS.HIBERNATE);
            MainMenuOptions.Enabled = MenuStripOptions.Enabled = Flags >= AUTHORITY_FLAGS.OPTIONS_AUTOMATION;
        }

        private void DisableAllCommands()
        {
            SetNoDocControls();
            EnableAllCommands(false, AUTHORITY_FLAGS.NONE);
        }

        private void DisableDocumentCommands(DockWindow Window) => SetNoDocControls();

        /// <summary>The log-on menus show the user as signed on or off.</summary>
        private void EnableDisableAuditDatabase(bool Enable, bool LoggedOn)
        {
            SetUserAccess(LoggedOn);
        }

        private void EnableDisableAutoDownload(bool Enable)
        {
            if (!Enable) AutoDownloadToggle.ToggleState = ToggleState.Off;
            AutoDownloadToggle.Enabled = Enable;
        }
    }

    /// <summary>The user signed on to the user server in this run.</summary>
    internal sealed class UserServerSession
    {
        internal static readonly UserServerSession Instance = new UserServerSession();
        internal UserAccount currentuser = new UserAccount();
        internal bool UserDoesDownload;
    }

    /// <summary>The user-server calls MainForm.UiCommands makes on the SDK, over 002's UserServer and Session.</summary>
    internal static class UserServerCalls
    {
        extension(DraveFenIO)
        {
            internal static UserServerSession GlobalInstance() => UserServerSession.Instance;

            /// <summary>Points the SDK at the user server of the settings (else the installed one); not registered when none is named.</summary>
            internal static ERROR_CODES UserServerCheckUserServerRegistration()
            {
                UserServerSettings settings = UserProfile.Instance.UserServerSettings;
                if (settings != null && settings.UserServerPortNumber != 0 && !string.IsNullOrEmpty(settings.UserServerIPAddress))
                {
                    UserServer.Instance.Port = (ushort)settings.UserServerPortNumber;
                    UserServer.Instance.ServerIPAddress = settings.UserServerIPAddress;
                }
                else if (!UserServer.IsConfigured()) UserServer.LoadFromRegistry();
                return UserServer.IsConfigured() ? ERROR_CODES.SUCCESS : ERROR_CODES.USER_SERVER_NOT_REGISTERED;
            }

            internal static AUTHORITY_FLAGS UserServerDetermineAuthorityFlags() =>
                global::Calibration.Session.Instance.LoggedOn ? global::Calibration.Session.Instance.Authority : AUTHORITY_FLAGS.NONE;

            internal static AUTHORITY_FLAGS DetermineAuthorityFlags() => global::Calibration.Session.Instance.Authority;

            internal static bool DraveFenOnlineInitialized() => DraveFenOnline.LTOUser != null;
        }
    }

    /// <summary>Users already signed on in this run: the log-on dialog's OK re-confirms one of them.</summary>
    internal static class ProcessedUsers
    {
        internal static ERROR_CODES LogOn(string UserName) =>
            global::Calibration.Session.Instance.LoggedOn && string.Equals(UserServerSession.Instance.currentuser.UserName, UserName, StringComparison.OrdinalIgnoreCase)
                ? ERROR_CODES.SUCCESS : ERROR_CODES.USER_DOES_NOT_EXIST;
    }

    /// <summary>Help topics of the user-server dialogs.</summary>
    internal enum IDH { IDH_DIALOG_USERREGISTER = HELP_TOPICS.SETTINGS_USER, IDH_DIALOG_ACCESS_DENIED = HELP_TOPICS.SETTINGS_USER }

    internal static partial class AnalyzerSettings
    {
        /// <summary>Keeps the user server that accepted the user in the profile's user-server settings.</summary>
        internal static void UserServerGetduALERTSettings(UserServerSettings Settings, string UserName)
        {
            Settings.UserServerIPAddress = UserServer.Instance.ServerIPAddress;
            Settings.UserServerPortNumber = UserServer.Instance.Port;
        }
    }

    public partial class UserServerSettings
    {
        /// <summary>Automation with the user server: 0 off, 1 queue an email, 2 or more queue an upload (MainForm.SetupControls).</summary>
        public int Automation { get; set; }
    }

    /// <summary>Email subjects of the automatic queue.</summary>
    internal static class Output
    {
        /// <summary>The profile text of the subject: the logger's user information.</summary>
        internal static string ReplaceStringTag(ProductInfo Info, int Automation, short SensorIndex) => Info == null ? string.Empty : Info.UserInfo;

        internal static string ReplaceURLCodes(string Text) => Uri.UnescapeDataString(Text);

        /// <summary>A queue entry: the file, the separator, then the settings' subject with its tags filled in.</summary>
        internal static string FormEmailGenSubject(string FileName, string DateMask, string Profile) =>
            FileName + Singletons.Literals.Get(24102) + (Properties.Settings.Default.Automation.EmailSubject ?? string.Empty)
                .Replace("%FILENAME%", Path.GetFileNameWithoutExtension(FileName)).Replace("%DATE%", DateTime.Now.ToString(DateMask)).Replace("%PROFILE%", Profile);
    }

    internal static class ContextMenuResources
    {
        /// <summary>The document dock, whose tab context menus follow its colours.</summary>
        internal static Control GetResourceForContextMenu(MainForm Form) => Form.DocumentDock;
    }

    internal sealed partial class DialogBox
    {
        /// <summary>A message whose token (a number) is replaced by the product name.</summary>
        internal DialogBox(string Message, int Token, bool Trim, MessageBoxButtons Buttons, RadMessageIcon Icon, bool SelfCenter, string Title, bool ShowHelpbutton, HELP_TOPICS HelpTopic)
            : this(InternalConstants.FormatMessage(Message, Token.ToString(), Trim), Title, Buttons, Icon, 0, SelfCenter, 0, ShowHelpbutton, HelpTopic) { }
    }
}
