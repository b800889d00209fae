using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DraveFen.DorveLia;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using Xunit;

// The program as it starts (Program.Main, "-ap <folder>") on its own UI thread, once for all the
// program's tests: Mono runs one WinForms thread at a time. Dialogs are answered from the test thread.
public sealed class ProgramRun : IDisposable
{
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "dravefen-" + Guid.NewGuid().ToString("N"));
    public MainForm Main;
    public readonly List<string> Answered = new List<string>(); // "Type: text" of each dialog closed
    public readonly List<Exception> Faults = new List<Exception>(); // exceptions the UI thread did not catch
    public Func<Form, bool> Answer; // a test's own answer to a dialog (true: handled)

    public ProgramRun()
    {
        Directory.CreateDirectory(Dir);
        logLines = File.Exists(MainForm.ErrorLogPath) ? File.ReadAllLines(MainForm.ErrorLogPath).Length : 0;
        Thread ui = new Thread(() =>
        {
            Application.ThreadException += (s, e) => { lock (Faults) Faults.Add(e.Exception); };
            try { typeof(MainForm).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "-ap", Path.Combine(Dir, "profile") } }); }
            catch (Exception x) { lock (Faults) Faults.Add(x); File.AppendAllText("/tmp/h36.diag", x + "\n"); }
        });
        ui.SetApartmentState(ApartmentState.STA);
        ui.IsBackground = true;
        ui.Start();
        for (DateTime end = DateTime.Now.AddSeconds(120); DateTime.Now < end; Thread.Sleep(200))
        {
            Form[] forms = OpenForms();
            Main = forms.OfType<MainForm>().FirstOrDefault();
            if (Main != null && Main.IsHandleCreated && Main.Visible) break;
            File.AppendAllText("/tmp/h36.diag", string.Join(",", forms.Select(f => f.GetType().Name + "/" + f.Modal + "/" + f.Visible + "/" + f.IsHandleCreated)) + "\n");
            foreach (Form f in forms.Where(f => f.Modal && f.IsHandleCreated)) f.BeginInvoke((Action)(() => Close(f)));
        }
        Assert.True(Main != null && Main.Visible, "the main window did not show; dialogs: " + string.Join(" | ", Answered));
        Thread.Sleep(1500); // MainForm_Shown's start-up steps
        CloseDialogs();
        File.AppendAllText("/tmp/h36.diag", "ANSWERED " + string.Join("\n", Answered) + "\nFAULTS " + string.Join("\n", Faults) + "\n");
    }

    static Form[] OpenForms()
    {
        try { return Application.OpenForms.Cast<Form>().ToArray(); } catch (InvalidOperationException) { return new Form[0]; }
    }

    static string Texts(Control c) => c.Text + " " + string.Join(" ", c.Controls.Cast<Control>().Select(Texts));

    void Close(Form f)
    {
        string text = (Texts(f) + " " + f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f)).Trim();
        lock (Answered) Answered.Add(f.GetType().Name + ": " + (text.Length > 300 ? text.Substring(0, 300) : text));
        if (Answer != null && Answer(f)) return;
        if (f.AcceptButton is IButtonControl accept && !(f is DialogBox)) accept.PerformClick(); else f.Close();
    }

    /// <summary>Answers every modal window but the main one.</summary>
    public void CloseDialogs() => Main.Invoke((Action)(() =>
    {
        foreach (Form f in OpenForms().Where(f => f != Main && f.Modal && f.Visible)) Close(f);
    }));

    public T On<T>(Func<T> f) => (T)Main.Invoke(f);

    /// <summary>Runs the action on the UI thread, answering dialogs, until it returns and Done holds.</summary>
    public void Run(Action action, Func<bool> done = null, int seconds = 60)
    {
        IAsyncResult call = Main.BeginInvoke(action);
        for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(150))
        {
            if (call.IsCompleted && (done == null || On(done))) break;
            CloseDialogs();
        }
        Assert.True(call.IsCompleted, "still running after " + seconds + " s; " + State());
        Main.EndInvoke(call);
        Assert.True(done == null || On(done), "not reached in " + seconds + " s; " + State());
    }

    public string State() => "dialogs: " + string.Join(" | ", Answered) + "; faults: " + string.Join(" | ", Faults)
        + "; to open: " + string.Join(",", On(() => MainForm.OpenDocuments.ToArray())) + "; windows: " + On(() => string.Join(",", Main.DocumentDock.DockWindows.Select(w => w.Text)))
        + "; log: " + (File.Exists(MainForm.ErrorLogPath) ? string.Join("\n", File.ReadAllLines(MainForm.ErrorLogPath).Skip(logLines).Where(l => !l.StartsWith("Error in updating urls"))) : "");
    int logLines;

    public void Dispose()
    {
        try { Main.BeginInvoke((Action)(() => Application.ExitThread())); } catch (Exception) { }
    }
}

[CollectionDefinition("Program")]
public class ProgramCollection : ICollectionFixture<ProgramRun> { }

// Jobs 1-7 of issue 16 (documents, chart tools, comments, clipboard, save/export, print, certificate),
// reached from the main window's menus and the document's own controls.
[Collection("Program")]
public class DocumentJobsTests
{
    readonly ProgramRun run;
    public DocumentJobsTests(ProgramRun run) { this.run = run; }

    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    static object Get(object o, string name)
    {
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, Any | BindingFlags.DeclaredOnly);
            if (f != null) return f.GetValue(o);
            PropertyInfo p = t.GetProperty(name, Any | BindingFlags.DeclaredOnly);
            if (p != null) return p.GetValue(o);
        }
        throw new MissingMemberException(o.GetType().Name, name);
    }

    static object Call(object o, string name, params object[] args)
    {
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethods(Any | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
            if (m != null) return m.Invoke(o, args);
        }
        throw new MissingMethodException(o.GetType().Name, name);
    }

    void Click(string menu) => run.Run(() => ((ToolStripItem)Get(run.Main, menu)).PerformClick());

    void Handler(object owner, string name) => run.Run(() => Call(owner, name, null, EventArgs.Empty));

    HostWindow[] Windows() => run.On(() => run.Main.DocumentDock.DockWindows.OfType<HostWindow>().ToArray());

    string Folder(string name)
    {
        string dir = Path.Combine(run.Dir, name + "-" + Guid.NewGuid().ToString("N").Substring(0, 6));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>A CSV export of readings, one a line: time, temperature, humidity.</summary>
    static string Csv(string dir, string name, int rows)
    {
        string path = Path.Combine(dir, name + ".csv");
        DateTime start = new DateTime(2024, 1, 10, 8, 0, 0);
        File.WriteAllLines(path, new[] { "Time,Temperature,Humidity" }.Concat(Enumerable.Range(0, rows).Select(i =>
            start.AddMinutes(10 * i).ToString("yyyy-MM-dd HH:mm:ss") + "," + (4 + i % 5).ToString() + "," + (50 + i).ToString())));
        return path;
    }

    void OpenFiles(params string[] files) => run.Run(() => Call(run.Main, "OpenFilesList", new List<string>(files)));

    /// <summary>
    /// Opens CSV exports as File > Open does with a CSV folder's .inf file (File > Open takes a CSV only
    /// that way), and waits for the document window of the first.
    /// </summary>
    Document Open(params string[] files)
    {
        File.WriteAllText(Path.Combine(Path.GetDirectoryName(files[0]), "logger.inf"), "DraveFen CSV folder");
        OpenFiles(Path.Combine(Path.GetDirectoryName(files[0]), "logger.inf"));
        HostWindow window = null;
        run.Run(() => { }, () => (window = run.Main.DocumentDock.DockWindows.OfType<HostWindow>().FirstOrDefault(w => w.Content is Document d && d.DocumentName == files[0])) != null, 30);
        run.Run(() => { run.Main.DocumentDock.ActivateWindow(window); });
        return (Document)window.Content;
    }

    [Fact]
    public void Job1_CsvFolderImport_OpensEachCsv_WithItsChartGridAndStatistics()
    {
        string dir = Folder("open");
        string csv = Csv(dir, "fridge", 12), other = Csv(dir, "freezer", 7);
        Document doc = Open(csv, other);
        run.Run(() => { }, () => run.Main.DocumentDock.DockWindows.OfType<HostWindow>().Any(w => w.Content is Document d && d.DocumentName == other), 30);
        run.On(() =>
        {
            Assert.True(doc.HasData);
            Assert.Equal(12, doc.Readings.Rows.Count);
            Assert.Equal(4.0, (double)doc.Readings.Rows[0][1]);
            Assert.True(doc.LoggerDataGrid.Rows.Count >= 12);
            Assert.Contains(doc.LoggerChartView.Series, s => s.Points.Count == 12);
            Assert.True(doc.LoggerStatisticsGrid.Rows.Count > 0);
            // A CSV export holds no day summary: the day tab stays hidden.
            Assert.False(((RadPageViewPage)Get(doc, "DocumentDay")).Item.Visibility == Telerik.WinControls.ElementVisibility.Visible);
            return 0;
        });
    }

    [Fact]
    public void Job1_SavedMultiChartFile_OpensItsFilesAsOneChart()
    {
        string dir = Folder("multi");
        string chart = Path.Combine(dir, "fridges.ltp");
        File.WriteAllLines(chart, new[] { Csv(dir, "one", 6), Csv(dir, "two", 8) });
        OpenFiles(chart);
        MultiDoc multi = null;
        run.Run(() => { }, () => (multi = run.Main.DocumentDock.DockWindows.OfType<HostWindow>().Select(w => w.Content).OfType<MultiDoc>().FirstOrDefault(m => m.DocumentName == chart)) != null, 30);
        run.On(() =>
        {
            Assert.True(multi.HasData);
            Assert.Equal(new[] { 6, 8 }, multi.Documents.Select(d => d.Readings.Rows.Count));
            return 0;
        });
    }

    [Fact]
    public void Job1_MissingFile_IsReportedAndNothingOpens()
    {
        int windows = Windows().Length;
        int answered = run.Answered.Count;
        OpenFiles(Path.Combine(run.Dir, "missing.dat"));
        Assert.Contains(run.Answered.Skip(answered), a => a.StartsWith(nameof(DialogBox)) && a.Contains("MainForm.BadFile"));
        Assert.Equal(windows, Windows().Length);
    }

    [Fact]
    public void Job1_CsvGivenAlone_IsListedAsABadFile()
    {
        int answered = run.Answered.Count;
        string csv = Csv(Folder("alone"), "alone", 3);
        OpenFiles(csv);
        Assert.Contains(run.Answered.Skip(answered), a => a.StartsWith(nameof(DialogBox)) && a.Contains("MainForm.BadFile") && a.Contains("alone.csv"));
        Assert.DoesNotContain(csv, run.On(() => MainForm.OpenDocuments.ToArray()));
    }

    [Fact]
    public void Job1_LoggerDataFile_GoesToTheSdkReaderWhichRefusesIt()
    {
        // The SDK reader's size limit and file marks are hidden values (0), so no logger file passes it:
        // the document reports the reader's error and no window opens.
        string dat = Path.Combine(Folder("dat"), "logger.dat");
        File.WriteAllBytes(dat, new byte[] { 0x44, 0x46, 0x00, 0x01, 0x02 });
        int windows = Windows().Length;
        int answered = run.Answered.Count;
        OpenFiles(dat);
        run.Run(() => { }, () => !MainForm.OpenDocuments.Contains(dat) && run.Answered.Count > answered, 30);
        Assert.Equal(windows, Windows().Length);
    }

    [Fact]
    public void Job2_ChartTools_ZoomMarksTimeModeScaleAndOptions()
    {
        Document doc = Open(Csv(Folder("tools"), "tools", 20));
        Click("MainMenuElapsedTime");
        Assert.False(run.On(() => doc.RealTime));
        Click("MainMenuRealTime");
        Assert.True(run.On(() => doc.RealTime));
        Click("MainMenuZoomMarks");
        Click("MainMenuNextMarks");
        Click("MainMenuPreviousMarks");
        Click("MainMenuZoomOut");
        Handler(doc, "ChartControlManualScale_Click");
        bool grids = run.On(() => doc.GraphOptions.XGrids);
        Handler(doc, "ChartControlXGrids_Click");
        run.On(() =>
        {
            Assert.Equal(!grids, doc.GraphOptions.XGrids);
            Assert.True(doc.Modified);
            return 0;
        });
    }

    [Fact]
    public void Job3_ReadingComment_IsKeptInTheReadingsAndComments()
    {
        Document doc = Open(Csv(Folder("comment"), "comment", 6));
        run.Run(() =>
        {
            DataGridView grid = doc.LoggerDataGrid;
            DataGridViewColumn column = grid.Columns.Cast<DataGridViewColumn>().First(c => c.Name == "Comment" || c.DataPropertyName == "Comment");
            grid.CurrentCell = grid.Rows[2].Cells[column.Index];
            grid.BeginEdit(true);
            grid.CurrentCell.Value = "door opened";
            grid.EndEdit();
        });
        run.On(() =>
        {
            Assert.Equal("door opened", doc.Readings.Rows[2]["Comment"]);
            Assert.Contains(doc.Comments.Entries, c => c.Index == 3 && c.Text == "door opened");
            return 0;
        });
    }

    [Fact]
    public void Job4_Copy_PutsTheChartThenTheTableOnTheClipboard()
    {
        Document doc = Open(Csv(Folder("copy"), "copy", 6));
        run.Run(() => { Clipboard.Clear(); ((RadPageView)Get(doc, "DocumentView")).SelectedPage = (RadPageViewPage)Get(doc, "DocumentChart"); });
        Click("MainMenuCopy");
        Assert.True(run.On(() => Clipboard.ContainsImage()));
        run.Run(() => { Clipboard.Clear(); ((RadPageView)Get(doc, "DocumentView")).SelectedPage = (RadPageViewPage)Get(doc, "DocumentData"); });
        Click("MainMenuCopy");
        Assert.Contains("5", run.On(() => Clipboard.GetText()));
    }

    [Fact]
    public void Job5_Save_WritesTheDocumentThroughTheSdk()
    {
        string csv = Csv(Folder("save"), "save", 6);
        Document doc = Open(csv);
        int answered = run.Answered.Count;
        Click("MainMenuSave");
        // The CSV document has no logger data, so the SDK's writer refuses it and the window reports it.
        Assert.Contains(run.Answered.Skip(answered), a => a.StartsWith(nameof(DialogBox)));
    }

    [Fact]
    public void Job6_PrintPreviewPrintAndPageSetup()
    {
        Open(Csv(Folder("print"), "print", 6));
        int answered = run.Answered.Count;
        Click("MainMenuPrintPreview");
        run.Run(() => { foreach (Form f in Application.OpenForms.OfType<PrintPreview>().ToArray()) f.Close(); });
        Click("MainMenuPageSetup");
        Click("MainMenuPrint");
        Click("MainMenuPrintAll");
        Assert.Empty(run.Faults);
        Assert.NotEqual(answered, run.Answered.Count);
    }

    [Fact]
    public void Job7_CalibrationCertificate_ShowsItsWindow()
    {
        Document doc = Open(Csv(Folder("cert"), "cert", 6));
        Handler(doc, "ShowCertificate_Click");
        Assert.True(run.On(() => Application.OpenForms.OfType<CalCertificate>().Any()));
        run.Run(() => { foreach (Form f in Application.OpenForms.OfType<CalCertificate>().ToArray()) f.Close(); });
    }
}
