using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using DraveFen.DorveLia;
using FluentFTP;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    // The automatic upload queue (MainForm.Files2Upload), not in the first commit: to the FTP server of the
    // profile's Automation settings (FluentFTP), or else a copy to its folder (a shared drive).
    internal static class ComboAuto
    {
        internal static Task AutoFtpUpload(UserProfile unit) => Task.Run(() =>
        {
            Automation settings = unit.Automation;
            string file = MainForm.Files2Upload[0];
            try
            {
                MainForm.FileFtpStatus = InternalConstants.ResM.GetString("FtpSending");
                string password = string.IsNullOrEmpty(settings.FTPPassword) ? "" : new StringEncrypt().CreateUnEncryptedString(settings.FTPPassword);
                using (FtpClient client = new FtpClient(settings.FTPServer, settings.FTPUserName ?? "", password, settings.FTPPort))
                {
                    if (settings.FTPSSLMode) client.Config.EncryptionMode = FtpEncryptionMode.Explicit;
                    client.Connect();
                    string remote = (settings.FTPFolder ?? "").TrimEnd('/') + "/" + Path.GetFileName(file);
                    FtpStatus status = client.UploadFile(file, remote, FtpRemoteExists.Overwrite, settings.FTPCreateFolder);
                    client.Disconnect();
                    MainForm.FileFtpStatus = InternalConstants.ResM.GetString(status == FtpStatus.Failed ? "FtpFailed" : "FtpSent");
                    if (status != FtpStatus.Failed) MainForm.Files2Upload.Remove(file);
                }
            }
            catch (Exception ex)
            {
                MainForm.FileFtpStatus = InternalConstants.ResM.GetString("FtpFailed");
                MainForm.WriteErrorLog(ex.ToString());
            }
            MainForm.FtpActive = false;
        });
    }

    internal static partial class Utilities
    {
        internal static bool isEnabled(int value) => value != 0;
    }

    public partial class MainForm
    {
        /// <summary>Copies the head of the upload queue to the settings' folder.</summary>
        internal static void SendThread(UserProfile unit)
        {
            string file = Files2Upload[0];
            try
            {
                File.Copy(file, Path.Combine(unit.Automation.FTPFolder, Path.GetFileName(file)), true);
                Files2Upload.Remove(file);
                FileFtpStatus = InternalConstants.ResM.GetString("FtpSent");
            }
            catch (Exception ex)
            {
                FileFtpStatus = InternalConstants.ResM.GetString("FtpFailed");
                WriteErrorLog(ex.ToString());
            }
            FtpActive = false;
        }
    }
}

namespace DraveFen.FTP
{
    /// <summary>The FTP settings window: server, port, user, password, folder and its options, kept in the profile.</summary>
    internal class FTPSettings : RadForm
    {
        private readonly TextBox server = new TextBox(), port = new TextBox(), user = new TextBox(), password = new TextBox { UseSystemPasswordChar = true }, folder = new TextBox();
        private readonly CheckBox ssl = new CheckBox { Text = "SSL" }, createFolder = new CheckBox { Text = "Create folder" };

        internal static FTPSettings GetFTPSettingsForm() => new FTPSettings();

        private FTPSettings()
        {
            Automation settings = UserProfile.Instance.Automation;
            Text = InternalConstants.ResM.GetString("FtpSettingsTitle");
            ClientSize = new System.Drawing.Size(320, 260);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            server.Text = settings.FTPServer;
            port.Text = settings.FTPPort.ToString();
            user.Text = settings.FTPUserName;
            folder.Text = settings.FTPFolder;
            ssl.Checked = settings.FTPSSLMode;
            createFolder.Checked = settings.FTPCreateFolder;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK }, cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += (sender, e) =>
            {
                settings.FTPServer = server.Text.Trim();
                settings.FTPPort = ushort.TryParse(port.Text, out ushort number) ? number : (ushort)21;
                settings.FTPUserName = user.Text.Trim();
                if (password.Text.Length > 0) settings.FTPPassword = new StringEncrypt().Encrypt(password.Text);
                settings.FTPFolder = folder.Text.Trim();
                settings.FTPSSLMode = ssl.Checked;
                settings.FTPCreateFolder = createFolder.Checked;
                UserProfile.Instance.SaveFile();
            };
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.AddRange(new Control[] { server, port, user, password, folder, ssl, createFolder, ok, cancel });
            Controls.Add(panel);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
