using System;
using System.Data.Common;
using System.IO;
using System.Windows.Forms;
using DraveFen.DorveLia;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls.UI;
using Xunit;

// User > Log On, Log Off and Change Password against the users' database (SQLite at the
// profile's DatabasePath, Users.cs).
[Collection("Program")]
public class UserJobsTests : IDisposable
{
    readonly MainForm main;

    public UserJobsTests(ProgramRun run)
    {
        main = run.Main;
        User.On(main, () =>
        {
            // The database is opened once, at the profile's path: a file of this run's profile folder.
            UserProfile.Instance.DatabasePath = Path.Combine(InternalConstants.RoamingPath, "users.db");
            Sql("DELETE FROM Users");
            Sql("DELETE FROM SysDB");
            Sql("INSERT INTO SysDB (MaxGoRecorders, MaxDataLoads) VALUES (2, 5)");
            Sql("INSERT INTO Users (UserName, PasswordHash, PasswordExpires) VALUES ('ann', '" + DBSQL.Hash("ann", "north-7") + "', '" + DateTime.UtcNow.AddDays(30).ToString("o") + "')");
        });
        // Signed on by an earlier test: the toolbar's user button signs off (its log-off branch).
        if (!Enabled("MainMenuLogon")) ToolbarUser();
    }

    void ToolbarUser()
    {
        bool on = Enabled("MainMenuLogon");
        User.Click(main, main, "MenuStripUserLogon");
        User.Until(main, () => User.Field<RadMenuItem>(main, "MainMenuLogon").Enabled != on, 10, "the toolbar button changed nothing");
    }

    static void Sql(string text)
    {
        using (DbCommand command = DBSQL.DBConnection.CreateCommand())
        {
            command.CommandText = text;
            command.ExecuteNonQuery();
        }
    }

    public void Dispose() => User.CloseDialogs(main);

    void Answer(string menu, string user, string password, string newPassword = null)
    {
        Assert.True(Enabled(menu), menu + " is disabled");
        User.Click(main, main, menu);
        UserLogon dialog = User.WaitFor<UserLogon>(main);
        User.On(main, () =>
        {
            User.Field<TextBox>(dialog, "user").Text = user;
            User.Field<TextBox>(dialog, "password").Text = password;
            if (newPassword != null) User.Field<TextBox>(dialog, "newPassword").Text = newPassword;
            ((Button)dialog.AcceptButton).PerformClick();
        });
        User.Until(main, () => !dialog.Visible);
    }

    bool Enabled(string menu) => User.On(main, () => User.Field<RadMenuItem>(main, menu).Enabled);

    [Fact]
    public void LogOn_WithTheRightPassword_OpensTheUserCommands_AndReadsTheSiteLimits()
    {
        Answer("MainMenuLogon", "ann", "north-7");
        User.Until(main, () => main.userAuthoritised, 10, "not logged on");
        Assert.True(Enabled("MainMenuLogoff"));
        Assert.True(Enabled("MainMenuChangePassword"));
        Assert.False(Enabled("MainMenuLogon"));
        Assert.Equal("ann", DBSQL.UserName);
        Assert.Equal(5, main._SysDB.MaxDataLoads);
    }

    [Fact]
    public void LogOn_WithAWrongPassword_LeavesTheUserCommandsClosed()
    {
        Answer("MainMenuLogon", "ann", "south-7");
        Assert.False(main.userAuthoritised);
        Assert.False(Enabled("MainMenuLogoff"));
        Assert.Equal(ERROR_CODES.ERROR_BAD_PASSWORD, DBSQL.Check("ann", "south-7"));
        Assert.Equal(ERROR_CODES.TL_ERROR_SQL_NO_RECORD_RETURNED, DBSQL.Check("bob", "north-7"));
    }

    [Fact]
    public void ChangePassword_NeedsTheOldOne_ThenTheNewOneLogsOn()
    {
        Answer("MainMenuLogon", "ann", "north-7");
        Answer("MainMenuChangePassword", "ann", "wrong", "east-9");
        Assert.Equal(ERROR_CODES.SUCCESS, DBSQL.Check("ann", "north-7")); // refused: unchanged
        Answer("MainMenuChangePassword", "ann", "north-7", "east-9");
        Assert.Equal(ERROR_CODES.ERROR_BAD_PASSWORD, DBSQL.Check("ann", "north-7"));
        Assert.Equal(ERROR_CODES.SUCCESS, DBSQL.Check("ann", "east-9"));
    }

    [Fact]
    public void LogOff_FromTheMenu_SignsTheUserOff_AndADocumentWindowLeavesTheUserOn()
    {
        Answer("MainMenuLogon", "ann", "north-7");
        User.DocumentWindow(main, "user.dat"); // adding a window passes no access: the log-on state stays
        User.CloseWindows(main);
        Assert.True(main.userAuthoritised);
        User.Click(main, main, "MainMenuLogoff"); // the user button's log-off branch
        User.Until(main, () => User.Field<RadMenuItem>(main, "MainMenuLogon").Enabled, 10, "not logged off");
        Assert.False(main.userAuthoritised);
        Assert.False(Enabled("MainMenuLogoff"));
        Assert.False(Enabled("MainMenuChangePassword"));
    }
}
