using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DraveFen.DorveLia;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using Xunit;

// File > Properties and File > Digital Signatures of the active document window.
[Collection("Program")]
public class FilePropertiesJobsTests : IDisposable
{
    readonly MainForm main;
    readonly ProgramRun run;

    public FilePropertiesJobsTests(ProgramRun run) { this.run = run; main = run.Main; }

    public void Dispose() => User.CloseDialogs(main);

    [Fact]
    public void Properties_WithNoDocumentOpen_ShowsNothing()
    {
        run.Run(() => { foreach (DockWindow w in main.DocumentDock.DockWindows.ToArray()) w.Close(); }, () => main.DocumentDock.ActiveWindow == null, 30);
        User.Click(main, main, "MainMenuFileProperties");
        Assert.False(User.Shows<FileProperties>(main, 3));
    }

    [Fact]
    public void PropertiesAndSignatures_OfADocumentWindow_ShowTheFilesRows_AndTheHandlesSignatures()
    {
        Document doc = User.DocumentWindow(main, "props.dat");
        DateTime first = new DateTime(2024, 1, 10, 8, 0, 0);
        User.On(main, () => { doc.ProductInfo.FirstReading = first; doc.ProductInfo.LastReading = first.AddDays(2); }); // as the SDK's file read sets them
        try
        {
            User.Click(main, main, "MainMenuFileProperties");
            FileProperties properties = User.WaitFor<FileProperties>(main);
            Assert.Equal("Properties", User.On(main, () => User.Field<RadPageView>(properties, "FilePropertiesPages").SelectedPage.Name));
            string[] values = User.On(main, () => ((DataGridView)User.Field<RadGridView>(properties, "PropertiesList")).Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[1].Value)).ToArray());
            Assert.Contains("SN-props.dat", values);
            // No display clock offset is set (ProductInfo's int.MaxValue): the readings' times show as they are.
            string format = UserProfile.Instance.ChartOptions.DateFormat + " " + UserProfile.Instance.ChartOptions.TimeFormat;
            Assert.Contains(first.ToString(format), values);
            Assert.Contains(first.AddDays(2).ToString(format), values);
            User.On(main, () => properties.Close());
            User.Until(main, () => properties.IsDisposed);

            // The handle holds no signature: the list shows its one empty row.
            User.Click(main, main, "MainMenuDigitalSignatures");
            FileProperties signatures = User.WaitFor<FileProperties>(main);
            Assert.Equal("DigitalSignatures", User.On(main, () => User.Field<RadPageView>(signatures, "FilePropertiesPages").SelectedPage.Name));
            Assert.Equal(1, User.On(main, () => ((DataGridView)User.Field<RadGridView>(signatures, "DigitalSignList")).Rows.Count));
            User.On(main, () => signatures.Close());
            User.Until(main, () => signatures.IsDisposed);

            // A signature of the handle is listed on its own row.
            User.On(main, () => doc.LTHandle.signatures.Add(new DigitalSignature { UserName = "ann", Issuer = "QA", Signature = "sig", UserID = 7, TimeStamp = new DateTime(2024, 1, 11) }));
            User.Click(main, main, "MainMenuDigitalSignatures");
            FileProperties signed = User.WaitFor<FileProperties>(main);
            Assert.Contains("ann", User.On(main, () => ((DataGridView)User.Field<RadGridView>(signed, "DigitalSignList")).Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>()).Select(c => Convert.ToString(c.Value)).ToArray()));
            User.On(main, () => signed.Close());
        }
        finally { User.CloseWindows(main); }
    }

    [Fact]
    public void Properties_OfATemperatureLoggersFileWithNoStatistics_FillsTheWindow()
    {
        Document doc = User.DocumentWindow(main, "tic.dat");
        User.On(main, () => doc.ProductInfo.DeviceType = DEVICE_TYPE.TIC20); // its one sensor holds no statistics
        try
        {
            User.Click(main, main, "MainMenuFileProperties");
            FileProperties properties = User.WaitFor<FileProperties>(main, null, 5);
            string[] labels = User.On(main, () => ((DataGridView)User.Field<RadGridView>(properties, "PropertiesList")).Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[0].Value)).ToArray());
            Assert.Contains(labels, l => l.Contains("Alarm 4"));
            Assert.Contains("Download time", labels);
            User.On(main, () => properties.Close());
        }
        finally { User.CloseWindows(main); }
    }
}
