using System;
using System.IO;
using System.Linq;
using System.Reflection;
using DraveFen.DorveLia;
using DraveFen.SDK.DraveFenIO;
using DraveFen.SDK.ImportExport;
using Xunit;

// The export jobs without an open document (none opens here, see DocumentJobsTests): the customised CSV
// export format window (the options' Customise button opens ExportSettings), which stops on hidden texts, and the
// automatic export after a download (Downloader -> ExportFormat.GenerateFiles) beside the data file.
[Collection("Program")]
public class ExportJobsTests
{
    readonly ProgramRun run;
    public ExportJobsTests(ProgramRun run) { this.run = run; }

    [Fact]
    public void CustomisedCsvFormat_WindowStopsOnTheDateFormatListsHiddenTexts()
    {
        // The window lists the date and time parts from the resources "Formats0", "Formats1"..., each
        // "text~insert"; their texts are hidden (an entry answers with its own name, which has no '~'),
        // so building the window stops at the first one, before it shows.
        Exception stop = Record.Exception(() => run.On(() => ExportSettings.GetExportSettingsForm(EXPORTTYPE.CSV)));
        stop = stop is TargetInvocationException call ? call.InnerException : stop;
        Assert.IsType<IndexOutOfRangeException>(stop);
        Assert.Contains("SetDropDownFieldsDateTime", stop.StackTrace);
    }

    [Fact]
    public void ProfileLoad_KeepsTheUsersChoiceOfElapsedTimeOnlyInCsv()
    {
        // The export window's "elapsed" choice stores CSVRealTime false; loading the saved profile keeps it.
        Assert.False(run.On(() =>
        {
            ExportImport e = new ExportImport { CSVRealTime = false, CSVElapsed = true };
            e.LoadDefaults();
            return e.CSVRealTime;
        }));
    }

    // The handle here is attached to no logger, so its day summary read fails: the formats are still written
    // from the readings given, and the failed read is reported.
    [Fact]
    public void AutomaticExportAfterDownload_WritesEachChosenFormatBesideTheDataFile_AndReportsAFailedDaySummaryRead()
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
        Assert.False(ok);
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(dat));
        Assert.Equal(4, File.ReadAllLines(Path.Combine(dir, "logger.csv")).Length);
        Assert.Equal("2," + info.Readings[1].TimeStamp + ",6,", File.ReadAllLines(Path.Combine(dir, "logger.csv"))[2]); // the standard separator; the chart options give 0 decimals
        Assert.Contains("Workbook", File.ReadAllText(Path.Combine(dir, "logger.xls")));
        Assert.Equal(4, System.Xml.Linq.XDocument.Load(Path.Combine(dir, "logger.xml")).Root.Elements().Count());
    }
}
