using System;
using System.IO;
using System.Linq;
using DraveFen.DorveLia;
using DraveFen.SDK.DraveFenIO;
using DraveFen.SDK.ImportExport;
using Telerik.WinControls.UI;
using Xunit;

// Job 5 without an open document (none opens here, see DocumentJobsTests.Job1): the customised CSV
// export format (the options' Customise button opens ExportSettings) kept in the user profile, and the
// automatic export after a download (Downloader -> ExportFormat.GenerateFiles) beside the data file.
[Collection("Program")]
public class ExportJobsTests
{
    readonly ProgramRun run;
    public ExportJobsTests(ProgramRun run) { this.run = run; }

    static T F<T>(object form, string name) => User.Field<T>(form, name);

    [Fact]
    public void Job5_CustomisedCsvFormat_IsSavedToTheProfile_AndShownAgain()
    {
        run.Answer = f =>
        {
            if (!(f is ExportSettings)) return false;
            F<RadRadioButton>(f, "CustomSeparator").IsChecked = true;
            F<RadTextBox>(f, "SeparatorString").Text = "|";
            F<RadTextBox>(f, "CSVExtension").Text = "t-x-t";
            F<RadCheckBox>(f, "IncludeHeadingsCheck").Checked = false;
            F<RadRadioButton>(f, "ExportElapsed").IsChecked = true;
            F<RadButton>(f, "OKButton").PerformClick();
            return true;
        };
        try { run.Run(() => ExportSettings.GetExportSettingsForm(EXPORTTYPE.CSV).ShowDialog()); }
        finally { run.Answer = null; }
        run.On(() =>
        {
            UserProfile p = UserProfile.Instance;
            Assert.Equal("|", p.ExportImport.CSVSeparator); // the first commit's name of the setting
            Assert.True(p.SaveFile());
            Assert.True(p.LoadFile(Path.Combine(InternalConstants.RoamingPath, Resource.USER_PROFILE_FILENAME)));
            using (ExportSettings again = ExportSettings.GetExportSettingsForm(EXPORTTYPE.CSV))
            {
                Assert.True(F<RadRadioButton>(again, "CustomSeparator").IsChecked);
                Assert.Equal("|", F<RadTextBox>(again, "SeparatorString").Text);
                Assert.Equal("txt", F<RadTextBox>(again, "CSVExtension").Text);
                Assert.False(F<RadCheckBox>(again, "IncludeHeadingsCheck").Checked);
                Assert.True(F<RadRadioButton>(again, "ExportElapsed").IsChecked);
            }
            return 0;
        });
    }

    [Fact]
    public void Job5_AutomaticExportAfterDownload_WritesEachChosenFormatBesideTheDataFile()
    {
        string dir = Path.Combine(run.Dir, "auto-" + Guid.NewGuid().ToString("N").Substring(0, 6));
        Directory.CreateDirectory(dir);
        string dat = Path.Combine(dir, "logger.dat");
        File.WriteAllBytes(dat, new byte[] { 1, 2, 3 });
        ProductInfo info = new ProductInfo();
        for (int i = 0; i < 3; i++)
        {
            SensorReading r = new SensorReading { TimeStamp = new DateTime(2024, 1, 1, 0, i, 0) };
            r.Reading.Add(5 + i);
            info.Readings.Add(r);
        }
        bool ok = run.On(() =>
        {
            ExportImport e = UserProfile.Instance.ExportImport;
            e.ExportCsvAutoCheck = e.Excel = e.XML = true; // the options' auto-export box for CSV
            e.CSVCustom = false; // the standard separator
            try { return ExportFormat.GenerateFiles(info, new DraveFenHandle(), dat); }
            finally { e.ExportCsvAutoCheck = e.Excel = e.XML = false; }
        });
        Assert.True(ok);
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(dat));
        Assert.Equal(4, File.ReadAllLines(Path.Combine(dir, "logger.csv")).Length);
        Assert.Equal("2," + info.Readings[1].TimeStamp + ",6,", File.ReadAllLines(Path.Combine(dir, "logger.csv"))[2]); // the standard separator; the chart options give 0 decimals
        Assert.Contains("Workbook", File.ReadAllText(Path.Combine(dir, "logger.xls")));
        Assert.Equal(4, System.Xml.Linq.XDocument.Load(Path.Combine(dir, "logger.xml")).Root.Elements().Count());
    }
}
