using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DraveFen.DorveLia;
using DraveFen.SDK.DraveFenIO;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Xunit;

// The program's report of a logger's data, rendered to PDF by the Telerik stand-in, read back.
[Collection("Program")]
public class ReportPdfTests
{
    readonly ProgramRun run;
    public ReportPdfTests(ProgramRun run) { this.run = run; }

    // What the SDK's file reader gives (LT_OpenPath -> LoadFile stops here on hidden table values):
    // a ProductInfo with one sensor, its statistics and a few readings, one of them a button event.
    static ProductInfo Logger(DateTime start)
    {
        var info = new ProductInfo();
        info.Sensors.Add(new ProductSensor { Statistics = new List<Statistics> { new Statistics { StartIndex = 0, EndIndex = 2 } } });
        for (int i = 0; i < 3; i++)
        {
            var r = new SensorReading { TimeStamp = start.AddMinutes(10 * i) };
            r.Reading.Add(20.5 + i);
            r.ReadingAttributes.Add(i == 1 ? READING_ATTRIBUTES.EVENT_MARKED : 0);
            info.Readings.Add(r);
        }
        return info;
    }

    static IEnumerable<string> Texts(CObject o)
    {
        if (o is COperator op && (op.Name == "Tj" || op.Name == "TJ" || op.Name == "'" || op.Name == "\""))
            foreach (var t in op.Operands.SelectMany(Texts)) yield return t;
        else if (o is CString s) yield return s.Value;
        else if (o is CSequence seq) foreach (var t in seq.SelectMany(Texts)) yield return t;
    }

    [Fact]
    public void SimpleReport_OfALoggersReadings_RendersToAPdf_WhoseTextReadsBack()
    {
        byte[] pdf = null;
        string expected = null;
        run.Run(() =>
        {
            // A fresh profile has no date/time format (ProfileSettings gives none): set it as the options dialog does.
            var options = InternalConstants.ChartOptions;
            if (options.DateFormat == null) { options.DateFormat = "dd/MM/yyyy"; options.TimeFormat = "HH:mm:ss"; }
            var info = Logger(new DateTime(2026, 3, 4, 5, 6, 0));
            // DisplayReport's steps (Document.ProductReport): report data, its scale, the SimpleReport over it, its name.
            ReportData RD = clsDataChannel.GetReportData(info, null, null, 0);
            clsDataChannel.SetReportDataDocumentScale(RD, SENSOR_SCALE.CELSIUS);
            SimpleReport r = new SimpleReport();
            clsMake.SetReportDataToReport(r, RD);
            r.DocumentName = "logger";
            expected = (string)RD.EventsData().Rows[0][0];
            pdf = new ReportProcessor().RenderReport("PDF", new InstanceReportSource { ReportDocument = r }, null).DocumentBytes;
        });
        var doc = PdfReader.Open(new MemoryStream(pdf), PdfDocumentOpenMode.Import);
        string text = string.Join("\n", doc.Pages.Cast<PdfSharp.Pdf.PdfPage>().SelectMany(p => Texts(ContentReader.ReadContent(p))));
        Assert.True(doc.PageCount >= 1);
        Assert.True(text.Contains(expected) && text.Contains("ResM_button"), expected + " ResM_button not in:\n" + text);
    }

    [Fact]
    public void ReportData_OfADocumentsSecondSensor_ListsThatSensorsEvents()
    {
        // DisplayProductReport (Document.ProductReport) hands the document's sensor to GetReportData: a probe change on sensor 2 of each reading is listed.
        var info = Logger(new DateTime(2026, 3, 4));
        foreach (var r in info.Readings) r.ReadingAttributes.Add(READING_ATTRIBUTES.EVENT_PROBE_CHANGED);
        Assert.Equal(3, run.On(() => clsDataChannel.GetReportData(info, null, null, 1).EventsData().Rows.Count));
    }

    [Fact]
    public void ReportData_OfALogWithTwoThousandEvents_ListsThemInTwoColumnsOfAThousandRows()
    {
        var info = Logger(new DateTime(2026, 3, 4));
        info.Readings.Clear();
        info.Sensors[0].Statistics[0].EndIndex = 1999;
        for (int i = 0; i < 2000; i++)
        {
            var r = new SensorReading { TimeStamp = new DateTime(2026, 3, 4).AddMinutes(i) };
            r.Reading.Add(20);
            r.ReadingAttributes.Add(READING_ATTRIBUTES.EVENT_MARKED);
            info.Readings.Add(r);
        }
        Assert.Equal(1000, run.On(() => clsDataChannel.GetReportData(info, null, null, 0).EventsData().Rows.Count));
    }

    [Fact]
    public void PrintPreview_OfALandscapePageKeptInHundredthsOfAnInch_TakesThatPageInCentimetres()
    {
        // A page setup with no paper height kept: its width, 850 hundredths of an inch, is 21.59 cm, the preview's page height on its side.
        PageSetup setup = run.On(() => UserProfile.Instance.PageSetup);
        double width = setup.PaperWidth, height = setup.PaperHeight;
        bool landscape = setup.Landscape;
        User.DocumentWindow(run.Main, "hundredths.dat", SELECTEDTAB.CHART);
        try
        {
            run.On(() => { setup.PaperWidth = 850; setup.PaperHeight = 0; setup.Landscape = true; return 0; });
            run.Run(() => ((System.Windows.Forms.ToolStripItem)User.Field(run.Main, "MainMenuPrintPreview")).PerformClick());
            PrintPreview preview = User.WaitFor<PrintPreview>(run.Main);
            var page = run.On(() => User.Field<Telerik.Reporting.Drawing.Unit>(preview, "height"));
            run.On(() => { preview.Close(); return 0; });
            Assert.Equal(21.59, page.To(Telerik.Reporting.Drawing.UnitType.Centimeter).Value, 6);
        }
        finally
        {
            run.On(() => { setup.PaperWidth = width; setup.PaperHeight = height; setup.Landscape = landscape; return 0; });
            User.CloseWindows(run.Main);
        }
    }

    [Fact]
    public void PrintPreview_OfAPortraitPageWithNoPaperHeightKept_TakesItsHeightFromItsPaperKind()
    {
        // Letter paper is 1100 hundredths of an inch high: 27.94 cm.
        PageSetup setup = run.On(() => UserProfile.Instance.PageSetup);
        double width = setup.PaperWidth, height = setup.PaperHeight;
        int kind = setup.PaperKind;
        bool landscape = setup.Landscape;
        try
        {
            var page = run.On(() => { setup.PaperWidth = 850; setup.PaperHeight = 0; setup.PaperKind = (int)System.Drawing.Printing.PaperKind.Letter; setup.Landscape = false; using (var p = new PrintPreview()) { p.GetPageSize(); return User.Field<Telerik.Reporting.Drawing.Unit>(p, "height"); } });
            Assert.Equal(27.94, page.To(Telerik.Reporting.Drawing.UnitType.Centimeter).Value, 6);
        }
        finally { run.On(() => { setup.PaperWidth = width; setup.PaperHeight = height; setup.PaperKind = kind; setup.Landscape = landscape; return 0; }); }
    }

    [Fact]
    public void PrintPreview_OfOneDocumentWithData_BuildsItsViewerFirst()
    {
        Document doc = User.DocumentWindow(run.Main, "single.dat", SELECTEDTAB.CHART);
        try
        {
            ReportBook book = new ReportBook();
            // The preview's last step shows the document's table in the viewer.
            object shown = run.On<object>(() => { try { using (var p = new PrintPreview(doc, ref book)) return ((InstanceReportSource)User.Field<Telerik.ReportViewer.WinForms.ReportViewer>(p, "PrintReportView").ReportSource).ReportDocument; } catch (Exception x) { return x; } });
            Assert.True(shown is TableReport, shown.ToString());
        }
        finally { User.CloseWindows(run.Main); }
    }

    [Fact]
    public void PrintPreview_OfAMultiDocument_BuildsItsViewerFirst()
    {
        ReportBook book = new ReportBook();
        MultiDoc multi = run.On(() => new MultiDoc(new List<string>(), "multi.mdc", true));
        object mode = run.On<object>(() => { try { using (var p = new PrintPreview(multi, ref book)) return User.Field<Telerik.ReportViewer.WinForms.ReportViewer>(p, "PrintReportView").ViewMode; } catch (Exception x) { return x; } });
        Assert.Equal(Telerik.ReportViewer.WinForms.ViewMode.PrintPreview, mode);
    }

    [Fact]
    public void PrintPreview_OfAMultiDocumentsChart_ShowsThatChart()
    {
        ReportBook book = new ReportBook();
        MultiDoc multi = run.On(() => new MultiDoc(new List<string>(), "multi.mdc", true) { SelectedTab = SELECTEDTAB.CHART });
        object shown = run.On<object>(() => { try { using (var p = new PrintPreview(multi, ref book)) return ((InstanceReportSource)User.Field<Telerik.ReportViewer.WinForms.ReportViewer>(p, "PrintReportView").ReportSource).ReportDocument; } catch (Exception x) { return x; } });
        Assert.True(shown is ImageReport image && image.SourceTextBox.Value.EndsWith("multi.mdc"), shown?.ToString());
    }

    [Fact]
    public void PrintPreview_OfAMultiDocumentForASpreadsheet_ShowsItsSummaryTable()
    {
        ReportBook book = new ReportBook();
        MultiDoc multi = run.On(() => new MultiDoc(new List<string>(), "multi.mdc", true));
        object shown = run.On<object>(() => { try { using (var p = new PrintPreview(multi, ref book, true)) return ((InstanceReportSource)User.Field<Telerik.ReportViewer.WinForms.ReportViewer>(p, "PrintReportView").ReportSource).ReportDocument; } catch (Exception x) { return x; } });
        Assert.True(shown is TableReport table && table.SummaryStatisticsTable.Visible, shown?.ToString());
    }

    [Fact]
    public void LowAlarmData_OfTimeBelowTheLowAlarm_GivesItsDurationInHoursMinutesSeconds()
    {
        // An ISO tag's time is its day alarm readings (low nibble of each even day) times its interval; any other logger's is its statistics' seconds below.
        var tag = Logger(new DateTime(2026, 3, 4));
        tag.DeviceType = DEVICE_TYPE.IS0TAG;
        tag.LogInterval = 600;
        var day = new TicDayStats();
        day.AlarmStats.Add(new TicAlarmStats { AlarmReadingsCount = 3 });
        var days = new IsoTagDaySummary { DayStats = new List<TicDayStats> { day } };
        var logger = Logger(new DateTime(2026, 3, 4));
        logger.Sensors[0].Statistics[0].BelowAlert = 5400;
        var data = run.On(() =>
        {
            var options = InternalConstants.ChartOptions;
            if (options.DateFormat == null) { options.DateFormat = "dd/MM/yyyy"; options.TimeFormat = "HH:mm:ss"; }
            return new[] { clsDataChannel.GetReportData(tag, null, days, 0).LowAlarmData()[1].AlarmInfoData, clsDataChannel.GetReportData(logger, null, null, 0).LowAlarmData()[1].AlarmInfoData };
        });
        Assert.Equal(new[] { "\t0:30:00", "\t1:30:00" }, data);
    }

    [Fact]
    public void LowAlarmData_OfATwoSensorLoggerWithFirmwareInTheSecondAlarmRange_GivesTheSecondSensorsRows()
    {
        // Firmware 125 to 32767 adds a second low-alarm block after the first four rows, read from the second sensor.
        var logger = Logger(new DateTime(2026, 3, 4));
        logger.Sensors[0].Statistics[0].LowAlarmEventsCount = 1;
        logger.Sensors.Add(new ProductSensor { Statistics = new List<Statistics> { new Statistics { BelowAlert = 5400, LowAlarmEventsCount = 4 } } });
        var data = run.On(() =>
        {
            var options = InternalConstants.ChartOptions;
            if (options.DateFormat == null) { options.DateFormat = "dd/MM/yyyy"; options.TimeFormat = "HH:mm:ss"; }
            var report = clsDataChannel.GetReportData(logger, null, null, 0);
            report.firmware = 200;
            return report.LowAlarmData().Select(r => r.AlarmInfoData).ToArray();
        });
        Assert.Equal(new[] { "\t1", "\t1:30:00", "\t4" }, new[] { data[2], data[5], data[6] });
    }
}
