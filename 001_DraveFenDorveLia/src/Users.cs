using System;
using System.Data.Common;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Microsoft.Data.Sqlite;
using Telerik.WinControls.UI;
using ERROR_CODES = DraveFen.SDK.DraveFenIO.ERROR_CODES;

namespace DraveFen.DorveLia
{
    // User log-on and audit (not in the first commit), written from the menu handlers that call it:
    // the users' database is the SQLite file named by the profile's DatabasePath.

    /// <summary>The limits of the site, read from the database at log-on.</summary>
    internal class SysDB
    {
        internal int MaxGoRecorders;
        internal int MaxDataLoads;
    }

    internal static class DBSQL
    {
        private static SqliteConnection connection;
        internal static string UserName = "";

        internal static DbConnection DBConnection
        {
            get
            {
                if (connection == null)
                {
                    connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = UserProfile.Instance.DatabasePath }.ToString());
                    connection.Open();
                    Execute("CREATE TABLE IF NOT EXISTS Users (UserName TEXT PRIMARY KEY COLLATE NOCASE, PasswordHash TEXT NOT NULL, PasswordExpires TEXT)");
                    Execute("CREATE TABLE IF NOT EXISTS SysDB (MaxGoRecorders INTEGER NOT NULL, MaxDataLoads INTEGER NOT NULL)");
                }
                return connection;
            }
        }

        private static object Execute(string sql, params object[] values)
        {
            using (DbCommand command = DBConnection.CreateCommand())
            {
                command.CommandText = sql;
                for (int i = 0; i < values.Length; i++) ((SqliteCommand)command).Parameters.AddWithValue("$p" + i, values[i] ?? DBNull.Value);
                return command.ExecuteScalar();
            }
        }

        internal static string Hash(string user, string password) =>
            Convert.ToBase64String(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(user.ToLowerInvariant() + "\n" + password)));

        /// <summary>Checks the name and password against the users' table; SUCCESS, DB_PASSWORD_EXPIRED or the failure.</summary>
        internal static ERROR_CODES Check(string user, string password)
        {
            if (Execute("SELECT COUNT(*) FROM Users WHERE UserName = $p0", user) is long n && n == 0) return ERROR_CODES.TL_ERROR_SQL_NO_RECORD_RETURNED;
            if (Convert.ToInt64(Execute("SELECT COUNT(*) FROM Users WHERE UserName = $p0 AND PasswordHash = $p1", user, Hash(user, password))) == 0) return ERROR_CODES.ERROR_BAD_PASSWORD;
            UserName = user;
            object expires = Execute("SELECT PasswordExpires FROM Users WHERE UserName = $p0", user);
            return expires is string date && DateTime.Parse(date).ToUniversalTime() < DateTime.UtcNow ? ERROR_CODES.DB_PASSWORD_EXPIRED : ERROR_CODES.SUCCESS;
        }

        /// <summary>Log-on from the tool strip: TL_ERROR_SQL_NO_RECORD_RETURNED when the user is not in the database.</summary>
        internal static ERROR_CODES CheckUserInDB(MainForm owner)
        {
            using (UserLogon dialog = new UserLogon(false))
            {
                dialog.Text = InternalConstants.ResM.GetString("CaptionUSERLOGON");
                if (dialog.ShowDialog(owner) != DialogResult.OK) return ERROR_CODES.USER_EXIT;
                return Check(dialog.UserName, dialog.PassWord);
            }
        }

        /// <summary>Log-on from the server menu; the site's limits are read into the main window.</summary>
        internal static ERROR_CODES AuthenticateUser(MainForm owner)
        {
            ERROR_CODES result = CheckUserInDB(owner);
            owner._SysDB = null;
            if (result == ERROR_CODES.SUCCESS || result == ERROR_CODES.DB_PASSWORD_EXPIRED)
            {
                using (DbCommand command = DBConnection.CreateCommand())
                {
                    command.CommandText = "SELECT MaxGoRecorders, MaxDataLoads FROM SysDB LIMIT 1";
                    using (DbDataReader reader = command.ExecuteReader())
                        if (reader.Read()) owner._SysDB = new SysDB { MaxGoRecorders = reader.GetInt32(0), MaxDataLoads = reader.GetInt32(1) };
                }
            }
            return result;
        }

        internal static void ChangePassword(string user, string password, DateTime expires) =>
            Execute("UPDATE Users SET PasswordHash = $p1, PasswordExpires = $p2 WHERE UserName = $p0", user, Hash(user, password), expires.ToUniversalTime().ToString("o"));
    }

    internal static class FormFactory
    {
        internal static DialogResult ShowForm(Form form, IWin32Window owner)
        {
            if (!form.IsMdiChild) return form.ShowDialog(owner);
            form.Show();
            return DialogResult.OK;
        }

        /// <summary>The change-password window: the old password must match; the new one holds for 90 days.</summary>
        internal static DialogResult ShowForm(DbConnection connection, MainForm owner)
        {
            using (UserLogon dialog = new UserLogon(true))
            {
                dialog.Text = InternalConstants.ResM.GetString("CaptionCHANGEPASSWORD");
                dialog.UserName = DBSQL.UserName;
                DialogResult result = dialog.ShowDialog(owner);
                if (result != DialogResult.OK) return result;
                ERROR_CODES check = DBSQL.Check(dialog.UserName, dialog.PassWord);
                if ((check != ERROR_CODES.SUCCESS && check != ERROR_CODES.DB_PASSWORD_EXPIRED) || dialog.NewPassWord.Length == 0) return DialogResult.Abort;
                DBSQL.ChangePassword(dialog.UserName, dialog.NewPassWord, DateTime.UtcNow.AddDays(90));
                return DialogResult.OK;
            }
        }

        /// <summary>Opens the log-on commands for a user given access to loggers or data; granting neither (a document window added) leaves the log-on state as it is.</summary>
        internal static void EnableUserAccess(MainForm form, bool recorders, bool dataLoads) => form.SetUserAccess(form.userAuthoritised || recorders || dataLoads);

        internal static void UpdateRecordControls(MainForm form) => form.SetNoDocControls();
    }

    /// <summary>The log-on window: user name and password (and a new password when changing it). Register answers Yes.</summary>
    internal class UserLogon : RadForm
    {
        private readonly TextBox user = new TextBox(), password = new TextBox { UseSystemPasswordChar = true }, newPassword = new TextBox { UseSystemPasswordChar = true };

        internal UserLogon(bool changePassword)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(300, changePassword ? 150 : 120);
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.Add(user);
            panel.Controls.Add(password);
            if (changePassword) panel.Controls.Add(newPassword);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK }, cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            panel.Controls.AddRange(new Control[] { ok, cancel });
            if (!changePassword) panel.Controls.Add(new Button { Text = "Register", DialogResult = DialogResult.Yes });
            Controls.Add(panel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        internal string UserName { get => user.Text.Trim(); set => user.Text = value; }
        internal string PassWord => password.Text;
        internal string NewPassWord => newPassword.Text;
    }

    public partial class MainForm
    {
        internal SysDB _SysDB;
        internal bool userAuthoritised;

        internal void SetUserAccess(bool on)
        {
            userAuthoritised = on;
            MainMenuLogon.Enabled = !on;
            MainMenuLogoff.Enabled = on;
            MainMenuChangePassword.Enabled = on;
        }

        private void btnEdit_Click() => FormFactory.EnableUserAccess(this, true, true);

        private void UpdateUserMenu(bool update, bool loggedOn)
        {
            if (update) FormFactory.EnableUserAccess(this, loggedOn, loggedOn);
        }
    }
}

namespace Singletons
{
    internal static class CommandBarHelper
    {
        internal static void SetToolTipText(ToolStripItem item, string text) => item.ToolTipText = text;
        internal static void SetText(ToolStripItem item, string text) => item.Text = text;
    }
}
