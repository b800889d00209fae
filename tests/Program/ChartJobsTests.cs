using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DraveFen.DorveLia;
using Telerik.WinControls.UI;
using Xunit;

// The chart, comment, clipboard and save/export jobs on a document window made in code (User.DocumentWindow: no file reaches a window here),
// from the main window's menus and command bar. Document(string) would wire the window's tab handler and
// build its chart from the readings table after reading the file; the tests wire the tab handler as it does.
// The chart stays without series: InitialiseChart needs the grid's table, which PopulateRow's hidden column
// indexes never let any reader build (DocumentJobsTests, opening documents).
[Collection("Program")]
public class ChartJobsTests : IDisposable
{
    readonly ProgramRun run;
    readonly MainForm main;
    public ChartJobsTests(ProgramRun run) { this.run = run; main = run.Main; }

    public void Dispose() { User.CloseDialogs(main); User.CloseWindows(main); }

    Document Window(string name)
    {
        Document doc = User.DocumentWindow(main, name, SELECTEDTAB.CHART);
        User.On(main, () => User.Field<RadPageView>(doc, "DocumentView").SelectedPageChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), doc, "Document_TabChanged"));
        return doc;
    }

    void Page(Document doc, string page) => User.On(main, () => User.Field<RadPageView>(doc, "DocumentView").SelectedPage = User.Field<RadPageViewPage>(doc, page));

    bool Enabled(string item) => User.On(main, () => ((ToolStripItem)User.Field(main, item)).Enabled);

    void Click(string item) => User.On(main, () => ((ToolStripItem)User.Field(main, item)).PerformClick());

    static Exception Stop(Action action)
    {
        Exception stop = Record.Exception(action);
        return stop is TargetInvocationException call ? call.InnerException : stop;
    }

    string NewLog(int lines) => string.Join("\n", File.ReadAllLines(MainForm.ErrorLogPath).Skip(lines));

    [Fact]
    public void ChartCommandsFollowTheDocumentsTab_AndSwitchItsTimeAxis()
    {
        Document doc = Window("tools.dat");
        Page(doc, "DocumentData");
        Assert.False(Enabled("MenuStripZoomOut"));
        Assert.False(Enabled("MenuStripElapsedTime"));
        Page(doc, "DocumentChart");
        Assert.True(Enabled("MenuStripZoomOut"));
        // Elapsed/real time set the document's time mode, then relabel the chart's X axis: it has no series.
        Assert.Contains("SetLabelsXAxis", Stop(() => Click("MenuStripElapsedTime")).StackTrace);
        Assert.False(User.On(main, () => doc.RealTime));
        Stop(() => Click("MenuStripRealTime"));
        Assert.True(User.On(main, () => doc.RealTime));
    }

    [Fact]
    public void ReportNotes_AreWrittenInTheNotesWindow_AndMarkTheDocumentChanged()
    {
        Document doc = Window("notes.dat");
        // The report tab holds the Notes button; showing it draws the report, whose chart picture needs the chart's series.
        Assert.Contains("GetChartImage", Stop(() => Page(doc, "DocumentReport")).StackTrace);
        User.Click(main, doc, "ReportNotes");
        Form notes = User.WaitFor<Form>(main, f => f.Controls.OfType<TextBox>().Any());
        User.On(main, () => { notes.Controls.OfType<TextBox>().First().Text = "Checked by QA"; ((IButtonControl)notes.AcceptButton).PerformClick(); });
        User.Until(main, () => !notes.Visible);
        Assert.Equal("Checked by QA", User.On(main, () => doc.ReceiverNotes));
        Assert.True(User.On(main, () => doc.Modified));
        User.On(main, () => { doc.Modified = false; });
    }

    [Fact]
    public void Annotate_OpensTheDocumentsAnnotationsWindow_AndAPressAndReleaseOnTheChartAnnotatesIt()
    {
        Document doc = Window("annotate.dat");
        User.On(main, () => User.Field<CommandBarButton>(doc, "ChartControlAnnotate").PerformClick());
        Annotations window = User.WaitFor<Annotations>(main);
        Assert.Same(doc, User.On(main, () => window.Owner));
        var chart = doc.LoggerChartView; // a series to read: the chart made in code has none (see above)
        User.On(main, () => chart.Series.Add(new System.Windows.Forms.DataVisualization.Charting.Series("T")));
        foreach (string press in new[] { "OnMouseDown", "OnMouseUp" })
            User.On(main, () => typeof(Control).GetMethod(press, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(chart, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 60, 40, 0) }));
        Assert.Equal(1, User.On(main, () => chart.Annotations.Count)); // a callout, the window's first type
        Assert.True(User.On(main, () => doc.Modified));
        // File > Close runs the changed document's own closing, which closes the window it annotates with. Its save
        // question (ModifiedCancel -> ProcessAutoSave, the only answer that can cancel) is asked only with the network
        // down and the data folder on the network: here the network works, so it closes unsaved without asking.
        Click("MainMenuClose");
        Assert.True(User.On(main, () => doc.IsDisposed && window.IsDisposed));
    }

    [Fact]
    public void FileClose_OfADocumentThatLeftItsAnnotationsWindowOpen_ClosesIt_AndThatWindowClosesAfter()
    {
        Document doc = Window("close.dat");
        User.On(main, () => User.Field<CommandBarButton>(doc, "ChartControlAnnotate").PerformClick());
        Annotations notes = User.WaitFor<Annotations>(main);
        Page(doc, "DocumentData"); // annotating stops; its window stays open
        Click("MainMenuClose");
        Assert.True(User.On(main, () => doc.IsDisposed));
        Assert.DoesNotContain(User.On(main, () => main.DocumentDock.DockWindows.Select(w => w.Host?.Content).ToArray()), c => c == doc);
        int faults = run.Faults.Count;
        User.On(main, () => notes.Close());
        Assert.True(User.On(main, () => notes.IsDisposed));
        Assert.Equal(faults, run.Faults.Count);
    }

    [Fact]
    public void CopyOnTheDataTab_PutsTheTableOnTheClipboard()
    {
        Document doc = Window("copy.dat");
        User.On(main, () => Clipboard.SetText("before"));
        Page(doc, "DocumentData");
        Assert.True(Enabled("MainMenuCopy"));
        Click("MainMenuCopy");
        // The table has no readings (no file): the copy is its header line.
        Assert.Equal(User.Field<string>(doc, "clipboard"), User.On(main, () => Clipboard.GetText()));
        Assert.NotEqual("before", User.On(main, () => Clipboard.GetText()));
        Page(doc, "DocumentChart");
        Assert.False(Enabled("MainMenuCopy"));
    }

    [Fact]
    public void CopyOnTheDataTab_WritesEachVisibleColumnsOwnCell_PastAHiddenOne()
    {
        Document doc = Window("comment.dat");
        // A table as FormatDataGrid binds it (its rows come from PopulateRow, whose column indexes are hidden): a hidden
        // column (the dew point without humidity) before the comment, the events after it.
        var table = new System.Data.DataTable();
        foreach (string column in new[] { "Record", "Temperature", "DewPoint", "Comment", "Events" }) table.Columns.Add(column);
        table.Rows.Add("1", "5.2", "", "door opened", "NONE");
        User.On(main, () => { doc.LoggerDataGrid.DataSource = table; doc.LoggerDataGrid.Columns[2].IsVisible = false; });
        Page(doc, "DocumentData");
        Click("MainMenuCopy");
        Assert.StartsWith("1\t5.2\tdoor opened\tNONE", User.On(main, () => Clipboard.GetText()).Split('\n')[1]);
    }

    [Fact]
    public void SaveGoesToTheLoggerHandlesWriter_SaveAsCsvAndHtmlWriteTheReadings_PdfStopsOnTheChartPicture()
    {
        string dir = User.TempFolder(); // the file dialog lists it: no pictures (Mono's thumbnail thread fails on a closed dialog)
        Document doc = Window(Path.Combine(dir, "save.dat"));
        User.On(main, () => { for (int i = 0; i < 2; i++) doc.ProductInfo.Readings.Add(new DraveFen.SDK.DraveFenIO.SensorReading { TimeStamp = new DateTime(2024, 1, 1, 0, i, 0), Reading = { 5 + i } }); });
        int lines = File.ReadAllLines(MainForm.ErrorLogPath).Length;
        // Save (and Save As .ltd) writes through the SDK handle (DraveFenHandle.Open); this handle read no file (every
        // file read stops on hidden values, see above), so the SDK refuses it: its error and details are shown and logged.
        run.Run(() => Click("MainMenuSave"));
        Assert.False(File.Exists(doc.DocumentName));
        Assert.Contains("PRODUCTID_INVALID_OR_NOT_FOUND - unsupported device.", NewLog(lines));
        // Save As: the file dialog's types come from "filter_save_document"; the choice's pattern picks the export.
        string name = Path.Combine(dir, "saved-as");
        int type = 2; // CSV
        run.Answer = f =>
        {
            if (f.GetType().Name != "DialogForm") return false;
            ComboBox[] boxes = f.Controls.OfType<ComboBox>().ToArray(); // the file types, then the file name
            boxes[0].SelectedIndex = type;
            boxes[1].Text = name;
            ((IButtonControl)f.AcceptButton).PerformClick();
            return true;
        };
        try
        {
            run.Run(() => Click("MainMenuSaveAs"));
            string[] csv = File.ReadAllLines(name + ".csv"); // a heading line and the two readings
            Assert.Equal(3, csv.Length);
            Assert.Equal("2," + new DateTime(2024, 1, 1, 0, 1, 0) + ",6.0,", csv[2]);
            type = 7; // HTML, the filter's last entry
            run.Run(() => Click("MainMenuSaveAs"));
            Assert.Contains("save.dat", File.ReadAllText(name + ".html"));
            // PDF renders the report, whose chart picture needs the chart's series (none here, see above).
            type = 3;
            Assert.Contains("GetChartImage", Stop(() => run.Run(() => Click("MainMenuSaveAs"))).ToString());
        }
        finally { run.Answer = null; }
    }

    [Fact]
    public void DayChart_PlotsEachDaysMaximumAndMinimum()
    {
        Document doc = Window("days.dat");
        var day = new DraveFen.SDK.DraveFenIO.TicDayStats { DayMaxTemperature = 8.24, DayMinTemperature = 2.06 };
        User.On(main, () => { doc.IsoTagDaySummary = new DraveFen.SDK.DraveFenIO.IsoTagDaySummary(); doc.IsoTagDaySummary.DayStats.Add(day); });
        Stop(() => Page(doc, "DocumentDayChart"));
        Assert.Equal(8.2, User.On(main, () => doc.DayChartView.Series["Temperature"].Points[0].YValues[0]));
        Assert.Equal(2.1, User.On(main, () => doc.DayChartView.Series["Humidity"].Points[0].YValues[0]));
    }

    [Fact]
    public void DaySummaryOfAnIsoTagFile_BuildsTheIsoTable_NotTheTridOne()
    {
        Document doc = Window("isoday.dat");
        User.On(main, () => { doc.ProductInfo.DeviceType = DraveFen.SDK.DraveFenIO.DEVICE_TYPE.IS0TAG; doc.TicDaySummary = new DraveFen.SDK.DraveFenIO.TicDaySummary(); doc.IsoTagDaySummary = new DraveFen.SDK.DraveFenIO.IsoTagDaySummary(); });
        // The ISO table's closing row divides by the log interval, which only a file read sets (none here).
        string stop = Stop(() => Page(doc, "DocumentDay")).StackTrace;
        Assert.Contains("GetIsoTable", stop);
        Assert.DoesNotContain("GetTRIDTable", stop);
    }

    [Fact]
    public void DragOnTheChartOfAShortRecording_StretchesTheSelection()
    {
        Document doc = Window("drag.dat");
        var chart = doc.LoggerChartView;
        // InitialiseChart wires the chart's mouse handlers (SetChartEvents) after reading the file; the test wires them as it does.
        User.On(main, () => { doc.Readings.Columns.Add("Reading1", typeof(double)); doc.Readings.Rows.Add(5.0); doc.Readings.Rows.Add(6.0);
            typeof(Document).GetMethod("SetChartEvents", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(doc, new object[] { chart }); });
        foreach (var (press, x) in new[] { ("OnMouseDown", 60), ("OnMouseMove", 120) })
            User.On(main, () => typeof(Control).GetMethod(press, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(chart, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, 40, 0) }));
        Assert.False(double.IsNaN(User.On(main, () => chart.ChartAreas[0].CursorX.SelectionEnd)));
    }

    [Fact]
    public void PreviousMark_OverTheWholeLog_ZoomsFromTheMarkBeforeTheView()
    {
        Assert.Equal((3 * 60.0, 7 * 60.0), PreviousMarkView("marks.dat", 3, 0));
    }

    [Fact]
    public void PreviousMark_InTheHumidityRange_ZoomsFromTheMarkBeforeTheView()
    {
        Assert.Equal((5 * 60.0, 7 * 60.0), PreviousMarkView("humidity-marks.dat", 5, 1));
    }

    [Fact]
    public void NextMark_AgainAfterTheLastReading_WrapsToTheFirstMark()
    {
        // Previous (3..7), Next to the last reading (8..9), Next again: back from reading 1 to the mark.
        Assert.Equal((1 * 60.0, 2 * 60.0), PreviousMarkView("next-marks.dat", 3, 0, "ChartControlZoomNext", "ChartControlZoomNext"));
    }

    // Ten readings a minute apart with one mark, humidity from reading 2, the view starting at reading 8;
    // gives the X view after Previous in the chosen range (0 whole log, 1 humidity) and then the buttons given.
    (double, double) PreviousMarkView(string file, int mark, int rangeIndex, params string[] then)
    {
        Document doc = Window(file);
        User.On(main, () =>
        {
            doc.Readings.Columns.Add("READING_ATTRIBUTE", typeof(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES));
            for (int i = 0; i < 10; i++) doc.Readings.Rows.Add(i == mark ? DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.EVENT_MARKED : (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)0);
            doc.ProductInfo.NumOfReadings = 10;
            doc.ProductInfo.FirstReadingHumidity = 2;
            RadDropDownList range = User.Field<RadDropDownList>(doc, "ChartRangeSelect");
            range.Items.Add("whole log"); // the window made in code has no ranges listed
            range.Items.Add("humidity");
            range.SelectedIndex = rangeIndex;
            typeof(Document).GetField("loginterval", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(doc, 60u);
            typeof(Document).GetField("firstzoomedreading", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(doc, 8);
        });
        // The X view moves first; refitting the Y axes after it needs the chart's series (none here).
        Stop(() => User.On(main, () => User.Field<CommandBarButton>(doc, "ChartControlZoomPrevious").PerformClick()));
        foreach (string button in then) User.On(main, () => User.Field<CommandBarButton>(doc, button).PerformClick());
        return User.On(main, () => (doc.LoggerChartView.ChartAreas[0].AxisX.ScaleView.ViewMinimum, doc.LoggerChartView.ChartAreas[0].AxisX.ScaleView.ViewMaximum));
    }

    [Fact]
    public void EventMarkers_OnALoggerWithoutHumidity_CrossOnlyTheMarkedReading()
    {
        Document doc = Window("event-marks.dat");
        var chart = doc.LoggerChartView;
        var marks = new System.Windows.Forms.DataVisualization.Charting.Series("marks"); // the marker series, last
        User.On(main, () =>
        {
            foreach (Type type in new[] { typeof(TimeSpan), typeof(double), typeof(double), typeof(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES), typeof(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES) })
                doc.Readings.Columns.Add(null, type);
            var values = new System.Windows.Forms.DataVisualization.Charting.Series("T");
            for (int i = 0; i < 3; i++)
            {
                doc.Readings.Rows.Add(TimeSpan.FromMinutes(i), 5.0, 0.0, (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)0, i == 1 ? DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.EVENT_MARKED : (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)0);
                values.Points.AddXY(i * 60, 5.0);
            }
            chart.Series.Add(values);
            chart.Series.Add(marks);
            chart.PaletteCustomColors = new[] { System.Drawing.Color.Red };
            doc.ProductInfo.ReadingsFlag = DraveFen.SDK.DraveFenIO.READING_FLAGS.EVENT_MARKERS;
            doc.GraphOptions.ShowEvents = false; // no inspection marker over the cross
            typeof(Document).GetField("minreading", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(doc, new double[2]);
            typeof(Document).GetField("markerinterval", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(doc, 1);
        });
        Stop(() => User.On(main, () => doc.SetChartMarkers()));
        Assert.Equal(new[] { 60.0 }, User.On(main, () => marks.Points.Where(p => p.MarkerStyle == System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Cross).Select(p => p.XValue).ToArray()));
    }

    [Fact]
    public void TicDayTable_WithALogIntervalUnderSixty_TotalsTheRunTime()
    {
        Document doc = Window("tic-days.dat");
        System.Data.DataTable table = User.On(main, () =>
        {
            typeof(Document).GetField("loginterval", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(doc, 30u);
            doc.TicDaySummary.RunTime = 95;
            return doc.GetTICTable();
        });
        Assert.Equal(TimeSpan.FromSeconds(96).ToString(), table.Rows[table.Rows.Count - 1]["TimeTable"]);
    }

    [Fact]
    public void TicReportLayout_PutsEachSecondAlarmBesideItsFirst()
    {
        Document doc = Window("tic-report.dat");
        TICReport report = User.On(main, () =>
        {
            var r = new TICReport();
            typeof(Document).GetMethod("ReportAdjustSize", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(TICReport) }, null).Invoke(doc, new object[] { r });
            return r;
        });
        Func<Telerik.Reporting.ReportItem, double[]> at = item => new[] { item.Location.X.To(Telerik.Reporting.Drawing.UnitType.Mm).Value, item.Location.Y.To(Telerik.Reporting.Drawing.UnitType.Mm).Value };
        double half = (report.Width.To(Telerik.Reporting.Drawing.UnitType.Mm).Value - 2) / 2; // the inner width (less a 1 mm gap each side), halved
        foreach (var (first, second) in new[] { (report.HighAlarm1Label, report.HighAlarm2Label), (report.LowAlarm1Label, report.LowAlarm2Label), ((Telerik.Reporting.ReportItem)report.HighAlarm1Table, (Telerik.Reporting.ReportItem)report.HighAlarm2Table), (report.LowAlarm1Table, report.LowAlarm2Table) })
        {
            Assert.Equal(at(first)[0] + half, at(second)[0], 6);
            Assert.Equal(at(first)[1], at(second)[1], 6);
        }
    }
}
