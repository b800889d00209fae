using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    /// <summary>The device windows the main window opens; one logger window at a time.</summary>
    internal enum FORMTYPE { Config, Hibernation, QuickConfigForm, Profiles, RecoverForm, WizardForm }

    internal static class ControlExtensions
    {
        /// <summary>True when the window of this type may open: no other device window is showing (Recover is opened from within the configure windows).</summary>
        internal static bool IsOpen(this Form Owner, FORMTYPE Type) => Owner.IsFormOpen(Type);

        internal static bool IsFormOpen(this Form Owner, FORMTYPE Type)
        {
            foreach (Form f in Application.OpenForms)
            {
                FORMTYPE? t = f is ConfigForm ? FORMTYPE.Config : f is HibernateForm ? FORMTYPE.Hibernation : f is QuickConfigForm ? FORMTYPE.QuickConfigForm
                    : f is Profiles ? FORMTYPE.Profiles : f is RecoverForm ? FORMTYPE.RecoverForm : f is WizardForm ? FORMTYPE.WizardForm : (FORMTYPE?)null;
                if (t != null && t != Type && f.Visible && Type != FORMTYPE.RecoverForm) return false;
            }
            return true;
        }
    }

    public partial class MainForm
    {
        internal void ShowRecoverWindow() => GetRecoverWindow();

        // Configuration types (BaseForm.configtype) and the configure panel's rows.
        internal const byte CT_BID = 1, CT_CLO = 2, CT_DATA = 3, CT_FRG = 4, CT_HFG = 5, CT_PROD = 6, CT_PROF = 7, CT_RFID = 8, CT_TRFG = 9,
            CT_WIFI = 10, CT_WIR = 11, CT_RA = 12, CT_RBT = 13, CT_REL = 14, CT_RRF = 15, CT_RGPBRS = 16, CT_RSFG = 17, CT_RMODS = 18,
            CT_RMFC = 19, CT_RMPR = 20, CT_RLCR = 21, CT_RLCAL = 22, CT_RCHE = 23, CT_RAT = 24, CT_RPFD = 25, CT_RTM = 26, CT_RSO = 27,
            CT_RPOCO2 = 28, CT_RPOAT = 29, CT_RSCHE = 30, CT_AQ = 31, CT_AC = 32, CT_ACSL = 33, CT_ACB = 34, CT_QCS = 35, CT_T = 36;
        internal const int ROW_PW = 0, ROW_PWTX = 1, ROW_DI1 = 2, meassgelim = 3, MB_OFFSET = 0;
    }

    /// <summary>Lists the attached interfaces and puts their loggers into hibernation.</summary>
    internal class HibernateForm : RadForm
    {
        internal bool AllowClose;
        readonly RadGridView UnitsGrid = new RadGridView { Dock = DockStyle.Fill };
        readonly RadButton HibernateButton = new RadButton { Dock = DockStyle.Bottom };

        internal HibernateForm()
        {
            Text = InternalConstants.ResM.GetString("Hibernate");
            UnitsGrid.Columns.Add("Interface");
            UnitsGrid.Columns.Add("Status");
            HibernateButton.Text = Text;
            HibernateButton.Click += (s, e) => { InterfaceController.Hibernate(); PopulateUnitsGrid(); };
            Controls.Add(UnitsGrid);
            Controls.Add(HibernateButton);
            FormClosing += (s, e) => { if (!AllowClose && e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Hide(); } };
            PopulateUnitsGrid();
        }

        internal void PopulateUnitsGrid()
        {
            UnitsGrid.Rows.Clear();
            var list = InterfaceController.Instance.Interfaces;
            if (list == null || list.Count == 0)
            {
                UnitsGrid.Rows.Add(InternalConstants.ResM.GetString(ERROR_CODES.DEVICE_NOT_FOUND.ToString()), "");
                return;
            }
            foreach (AttachedInterface i in list) UnitsGrid.Rows.Add(i.Name, i.Data.UserView);
        }
    }

    /// <summary>Finds USB loggers left in boot mode and recovers their firmware through RenreTor.</summary>
    internal class RecoverForm : RadForm
    {
        readonly UpdateControl Updater = new UpdateControl(true) { Dock = DockStyle.Fill };
        readonly RadButton RecoverButton = new RadButton { Dock = DockStyle.Bottom };
        readonly RadLabel StatusLabel = new RadLabel { Dock = DockStyle.Top };

        internal RecoverForm()
        {
            Text = InternalConstants.ResM.GetString("Recover");
            RecoverButton.Text = Text;
            RecoverButton.Click += RecoverButton_Click;
            ClientSize = new System.Drawing.Size(Updater.Width, Updater.Height + StatusLabel.Height + RecoverButton.Height); // the updater's own layout
            Controls.Add(Updater);
            Controls.Add(StatusLabel);
            Controls.Add(RecoverButton);
        }

        void RecoverButton_Click(object sender, EventArgs e)
        {
            RenreTor.NorriLiaUSB[] devices = null;
            RenreTor.RESULT r = RenreTor.Methods.GetDevices(ref devices);
            if (r != RenreTor.RESULT.OK || devices == null || devices.Length == 0)
            {
                StatusLabel.Text = InternalConstants.ResM.GetString(r == RenreTor.RESULT.OK ? ERROR_CODES.DEVICE_NOT_FOUND.ToString() : r.ToString());
                return;
            }
            Updater.StartRecover(ref devices);
        }
    }

    /// <summary>Starts the separate Wi-Fi set-up wizard program for a logger model.</summary>
    internal static class wifi_wizard
    {
        internal static void OpenWizard(MODEL Model, MainForm Owner)
        {
            if (!File.Exists(InternalConstants.WifiWizardFileName ?? ""))
            {
                RadMessageBox.Show(InternalConstants.ResM.GetString("WifiWizard"), InternalConstants.ResM.GetString("MessageTitle"));
                return;
            }
            Process.Start(InternalConstants.WifiWizardFileName, Model.ToString());
        }
    }

    /// <summary>One line of the update site's firmware list: a firmware file kept in the roaming folder.</summary>
    internal class FirmwareFile
    {
        internal readonly string FileName;

        internal FirmwareFile(string FileName) { this.FileName = FileName; }
    }

    /// <summary>Logging and help requests of the update window.</summary>
    internal static partial class Utils
    {
        internal static void Run(string Message) => File.AppendAllText(Path.Combine(InternalConstants.RoamingPath, "updates.log"), Message);

        /// <summary>Opens a mail to support about a file this version cannot read.</summary>
        internal static void SendFeedback(MainForm Owner, string FileName) =>
            Process.Start("mailto:" + InternalConstants.SupportEmail + "?subject=" + Uri.EscapeDataString(InternalConstants.SupportSubject + " " + FileName));
    }

    public partial class Updates
    {
        /// <summary>
        /// Reads the update file from the update site (InternalConstants.PrimaryUpdateURL, from the settings):
        /// lines "&lt;Tag&gt;value" for Version (a.b.c), Download, Web, ReleaseNotes, UpdateInfo, URLList, OptionalURLs.
        /// </summary>
        private void CheckAvailable(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            string text;
            try
            {
                using (var client = new WebClient()) text = client.DownloadString(InternalConstants.PrimaryUpdateURL);
                verfilenamepath = Path.Combine(InternalConstants.RoamingPath, "analyzerversion.txt");
                File.WriteAllText(verfilenamepath, text);
            }
            catch (Exception ex)
            {
                Utils.Run($"{Environment.NewLine}{DateTime.Now}{Environment.NewLine}Exception encountered while checking for updates - {ex}{Environment.NewLine}");
                ReportFailure(1);
                return;
            }
            values = Tag(text, "Version").Split('.');
            downloadurl = Tag(text, "Download");
            weburl = Tag(text, "Web");
            relnotesurl = Tag(text, "ReleaseNotes");
            updateinfourl = Tag(text, "UpdateInfo");
            fwupdateurl = Tag(text, "URLList");
            optionalfwupdateurl = Tag(text, "OptionalURLs");
            if (values.Length < 3 || downloadurl.IndexOf('?') < 0)
            {
                ReportFailure(1);
                return;
            }
            if (updateinfourl.Length > 0) SetUpdateInfo(updateinfourl);
            if (fwupdateurl.Length > 0) DownloadFirmware(fwupdateurl);
            if (optionalfwupdateurl.Length > 0) DownloadOptionalFirmware(optionalfwupdateurl);
            int[] v = { int.Parse(values[0]), int.Parse(values[1]), int.Parse(values[2]) };
            bool newer = v[0] != version ? v[0] > version : v[1] != revision ? v[1] > revision : v[2] > build;
            string message = InternalConstants.ResM.GetString(newer ? "VUPD3" : "VUPD4");
            Feedback.Invoke(new MethodInvoker(() => Feedback.AppendText(message + "\r\n")));
            // Through the form: DownloadButton starts hidden with no handle, and Mono runs its own Invoke on this thread.
            if (newer) Invoke(new MethodInvoker(() => { DownloadButton.Visible = true; DownloadButton.Enabled = true; }));
            finished = true;
        }

        static string Tag(string text, string name)
        {
            int i = text.IndexOf("<" + name + ">");
            if (i < 0) return "";
            i += name.Length + 2;
            int end = text.IndexOfAny(new[] { '\r', '\n' }, i);
            return (end < 0 ? text.Substring(i) : text.Substring(i, end - i)).Trim();
        }
    }
}
