using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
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
    public string[] StartDialogs; // the dialogs answered before the main window showed
    public int Continued; // the program's exception dialogs answered with Continue

    public ProgramRun()
    {
        Directory.CreateDirectory(Dir);
        Thread ui = new Thread(() =>
        {
            Application.ThreadException += (s, e) =>
            {
                lock (Faults) Faults.Add(e.Exception);
                // Program.Main's handler shows the exception dialog next: the tests answer it with Continue.
                Main?.BeginInvoke((Action)(() => { foreach (ThreadExceptionDialog d in OpenForms().OfType<ThreadExceptionDialog>()) { ((IButtonControl)d.AcceptButton).PerformClick(); Continued++; } }));
            };
            try { typeof(MainForm).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "-ap", Path.Combine(Dir, "profile") } }); }
            catch (Exception x) { lock (Faults) Faults.Add(x); }
        });
        ui.SetApartmentState(ApartmentState.STA);
        ui.IsBackground = true;
        ui.Start();
        for (DateTime end = DateTime.Now.AddSeconds(120); DateTime.Now < end; Thread.Sleep(200))
        {
            Form[] forms = OpenForms();
            Main = forms.OfType<MainForm>().FirstOrDefault();
            if (Main != null && Main.IsHandleCreated && Main.Visible) break;
            foreach (Form f in forms.Where(f => f.Modal && f.IsHandleCreated)) f.BeginInvoke((Action)(() => Close(f)));
        }
        Assert.True(Main != null && Main.Visible, "the main window did not show; dialogs: " + string.Join(" | ", Answered));
        StartDialogs = Answered.ToArray();
        logLines = File.Exists(MainForm.ErrorLogPath) ? File.ReadAllLines(MainForm.ErrorLogPath).Length : 0;
        Thread.Sleep(1500); // MainForm_Shown's start-up steps
        CloseDialogs();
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

    public void Dispose() { } // the UI thread is a background thread: the test host ends it
}

[CollectionDefinition("Program")]
public class ProgramCollection : ICollectionFixture<ProgramRun> { }

// The document jobs (documents, chart tools, comments, clipboard, save/export, print, certificate),
// reached from the main window's menus. The chart, comment, clipboard and save/export jobs act on an open
// document window, which no file reaches here (every document read stops in PopulateRow's hidden column
// indexes, as the open tests show): ChartJobsTests makes one in code.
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

    /// <summary>The program's own document opening, on the UI thread; the exception it stops with, or null.</summary>
    Exception Opening(Func<object> open)
    {
        Exception stop = null;
        run.Run(() => { try { open(); } catch (Exception x) { stop = x; } });
        return stop;
    }

    // Every document read (CSV, logger file, multi chart) ends in Document.FormatDataGrid ->
    // GetDataGridTable -> PopulateRow, whose column indexes are hidden values (IntTable.GetEnumValue(k) = 0):
    // the reading's time goes into the Int32 "Record" column and the window is never built.
    static void AssertStopsAtTheGridsHiddenColumns(Exception stop)
    {
        Assert.IsType<ArgumentException>(stop);
        Assert.Contains("Record Column", stop.Message);
        Assert.Contains("PopulateRow", stop.StackTrace);
    }

    [Fact]
    public void CsvFolderImport_QueuesEachCsv_AndTheDocumentReadsItUpToTheDataGrid()
    {
        string dir = Folder("import");
        string a = Csv(dir, "a", 5), b = Csv(dir, "b", 7);
        File.WriteAllText(Path.Combine(dir, "logger.inf"), "DraveFen CSV folder");
        string[] queued = null;
        run.Run(() =>
        {
            Call(run.Main, "OpenFilesList", new List<string> { Path.Combine(dir, "logger.inf") });
            queued = MainForm.OpenDocuments.ToArray();
            MainForm.OpenDocuments.RemoveAll(f => f == a || f == b); // opened below, not by the window's timer
        });
        Assert.Contains(a, queued);
        Assert.Contains(b, queued);
        AssertStopsAtTheGridsHiddenColumns(Opening(() => DocumentHelper.OpenDocument(b)));
    }

    [Fact]
    public void SavedMultiChartFile_ReadsEachOfItsFiles_UpToTheDataGrid()
    {
        string dir = Folder("multi");
        string chart = Path.Combine(dir, "fridges.ltp");
        File.WriteAllLines(chart, new[] { Csv(dir, "one", 6), Csv(dir, "two", 8) });
        AssertStopsAtTheGridsHiddenColumns(Opening(() => DocumentHelper.OpenMultiChart(new List<string> { chart }, true, run.Main)));
    }

    [Fact]
    public void LoggerDataFile_GoesToTheSdkReader_WhichRefusesIt()
    {
        // The SDK reader's size limit and file marks are hidden values (0): no logger file passes it, so the
        // document shows the reader's error, has no data, and leaves the open list; no window opens.
        string dat = Path.Combine(Folder("dat"), "logger.dat");
        File.WriteAllBytes(dat, new byte[] { 0x44, 0x46, 0x00, 0x01, 0x02 });
        int windows = Windows().Length;
        int answered = run.Answered.Count;
        OpenFiles(dat);
        run.Run(() => { }, () => !MainForm.OpenDocuments.Contains(dat) && run.Answered.Count > answered, 30);
        Assert.Contains(run.Answered.Skip(answered), x => x.StartsWith(nameof(DialogBox)));
        Assert.Equal(windows, Windows().Length);
    }

    [Fact]
    public void CsvGivenAlone_IsListedAsABadFile()
    {
        int answered = run.Answered.Count;
        string csv = Csv(Folder("alone"), "alone", 3);
        OpenFiles(csv);
        Assert.Contains(run.Answered.Skip(answered), x => x.StartsWith(nameof(DialogBox)) && x.Contains("MainForm.BadFile") && x.Contains("alone.csv"));
        Assert.DoesNotContain(csv, run.On(() => MainForm.OpenDocuments.ToArray()));
    }

    [Fact]
    public void MissingFile_IsReportedAndNothingOpens()
    {
        int windows = Windows().Length;
        int answered = run.Answered.Count;
        OpenFiles(Path.Combine(run.Dir, "missing.dat"));
        Assert.Contains(run.Answered.Skip(answered), x => x.StartsWith(nameof(DialogBox)) && x.Contains("MainForm.BadFile"));
        Assert.Equal(windows, Windows().Length);
    }

    [Fact]
    public void RecentFile_IsListedInTheFileMenu_AndItsItemOpensItAsFileOpenDoes()
    {
        string dat = Path.Combine(Folder("recent"), "recent.dat");
        File.WriteAllBytes(dat, new byte[] { 0x44, 0x46, 0x00, 0x01, 0x02 });
        run.On(() => { run.Main.AddFileToRecentFileList(dat); return 0; }); // as a closing document window does (Document_FormClosing)
        RadMenuItem file = (RadMenuItem)Get(run.Main, "FileMenuMain");
        run.On(() => { file.ShowDropDown(); return 0; });
        RadMenuItem recent = run.On(() => ((RadMenuItem)Get(run.Main, "MainMenuFileSelect")).Items.Cast<RadMenuItem>().First());
        Assert.Equal(new[] { "recent.dat", dat }, run.On(() => new[] { recent.Text, recent.ToolTipText }));
        int windows = Windows().Length, answered = run.Answered.Count;
        run.Run(() => { file.HideDropDown(); recent.PerformClick(); }, () => !MainForm.OpenDocuments.Contains(dat) && run.Answered.Count > answered, 30);
        Assert.Contains(run.Answered.Skip(answered), x => x.StartsWith(nameof(DialogBox))); // the SDK reader's refusal (LoggerDataFile_GoesToTheSdkReader_WhichRefusesIt)
        Assert.Equal(windows, Windows().Length);
    }

    [Fact]
    public void AfterAReadThatStops_TheNextOpenStillGetsItsAnswer()
    {
        // A multi-chart read stops at the grid's hidden columns inside the open queue's check (CheckDocuments),
        // which logs it and works the queue again: a logger file opened next gets the SDK reader's refusal.
        // The stopped chart stays first in its queue and is read again at each check (removed at the end).
        string dir = Folder("stopped"), chart = Path.Combine(dir, "fridges.ltp"), dat = Path.Combine(dir, "logger.dat");
        File.WriteAllLines(chart, new[] { Csv(dir, "one", 6) });
        File.WriteAllBytes(dat, new byte[] { 0x44, 0x46, 0x00, 0x01, 0x02 });
        try
        {
            OpenFiles(chart);
            run.Run(() => { }, () => File.ReadAllText(MainForm.ErrorLogPath).Contains("CheckDocuments failed"), 10);
            int answered = run.Answered.Count;
            OpenFiles(dat);
            run.Run(() => { }, () => !MainForm.OpenDocuments.Contains(dat) && run.Answered.Count > answered, 30);
            Assert.Contains(run.Answered.Skip(answered), x => x.StartsWith(nameof(DialogBox)));
        }
        finally { run.On(() => ((List<string>)Get(run.Main, "multidocstoopen")).Remove(chart)); }
    }

    // The printer here is the CUPS queue "PDF" (cups-pdf; README Start, .ci/run sets it up): each job becomes a
    // PDF file in the folder of cups-pdf.conf's Out, whose ${HOME} is the printing user's home (not $HOME).
    void NeedsThePdfQueue() => Assert.True(run.On(() => System.Drawing.Printing.PrinterSettings.InstalledPrinters.Cast<string>().Contains("PDF")),
        "no CUPS print queue PDF: set it up as the README's Start says (.ci/run does)");

    static string PdfFolder()
    {
        string[] user = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("sh", "-c \"getent passwd $(id -u)\"") { RedirectStandardOutput = true, UseShellExecute = false }).StandardOutput.ReadToEnd().Trim().Split(':');
        string line = File.ReadLines("/etc/cups/cups-pdf.conf").Select(l => l.Trim()).LastOrDefault(l => l.StartsWith("Out ")) ?? "Out /var/spool/cups-pdf/${USER}";
        return line.Substring(4).Trim().Replace("${HOME}", user[5]).Replace("${USER}", user[0]);
    }

    [Fact]
    public void PageSetup_OpensOnThePrintersPage_AndTheReportsReadItsChoice()
    {
        NeedsThePdfQueue();
        System.Drawing.Printing.PaperSize letter = run.On(() => PrintPageSettings.GetPrinterPageInfo()).PrinterSettings.PaperSizes.Cast<System.Drawing.Printing.PaperSize>().First(p => p.Kind == System.Drawing.Printing.PaperKind.Letter);
        bool opened = false;
        run.Answer = f =>
        {
            if (!(f is PrintPageSettings)) return false;
            var paper = (RadDropDownList)Get(f, "PaperTypeDropDown");
            opened = paper.Items.Count > 0;
            paper.SelectedIndex = paper.Items.IndexOf(paper.Items.First(i => i.Text == letter.ToString()));
            ((RadRadioButton)Get(f, "LandscapeRadio")).CheckState = CheckState.Checked;
            ((RadSpinEditor)Get(f, "MarginLeft")).Value = 2;
            ((RadSpinEditor)Get(f, "MarginRight")).Value = 1;
            ((RadButton)Get(f, "PageSetupOK")).PerformClick();
            return true;
        };
        try { Click("MainMenuPageSetup"); }
        finally { run.Answer = null; }
        Assert.True(opened, run.State());
        PageSetup setup = run.On(() => UserProfile.Instance.PageSetup);
        Assert.Equal(new object[] { (int)System.Drawing.Printing.PaperKind.Letter, 215.0, 279.0, true, 2.0, 1.0 },
            new object[] { setup.PaperKind, setup.PaperWidth, setup.PaperHeight, setup.Landscape, setup.LeftMargin, setup.RightMargin });

        // The preview's page is the chosen paper on its side (millimetres, as Page Setup keeps them) less the margins.
        User.DocumentWindow(run.Main, "setup.dat", SELECTEDTAB.CHART);
        try
        {
            Click("MainMenuPrintPreview");
            PrintPreview preview = User.WaitFor<PrintPreview>(run.Main);
            var source = (Telerik.Reporting.InstanceReportSource)run.On(() => ((Telerik.ReportViewer.WinForms.ReportViewer)Get(preview, "PrintReportView")).ReportSource);
            Assert.Equal(279 - 20 - 10, ((ImageReport)source.ReportDocument).Width.To(Telerik.Reporting.Drawing.UnitType.Mm).Value, 6);
            run.On(() => { preview.Close(); return 0; });
        }
        finally { User.CloseWindows(run.Main); }
    }

    [Fact]
    public void PrintPreviewShowsTheChartInTheMainWindow_PrintWritesItsPage_PrintAllReachesItsEnd()
    {
        NeedsThePdfQueue();
        User.DocumentWindow(run.Main, "print.dat", SELECTEDTAB.CHART);
        User.DocumentWindow(run.Main, "second.dat", SELECTEDTAB.CHART);
        try
        {
            Click("MainMenuPrintPreview");
            PrintPreview preview = User.WaitFor<PrintPreview>(run.Main);
            Assert.Same(run.Main, run.On(() => preview.MdiParent));
            var source = (Telerik.Reporting.InstanceReportSource)run.On(() => ((Telerik.ReportViewer.WinForms.ReportViewer)Get(preview, "PrintReportView")).ReportSource);
            Assert.Contains("SN-second.dat", run.On(() => Convert.ToString(((ImageReport)source.ReportDocument).SerialNumTextBox.Value)));
            run.On(() => { preview.Close(); return 0; });

            // Print sends the same page to the printer, whose queue writes it as a PDF file (a few seconds later).
            string folder = PdfFolder();
            Func<string[]> pdfs = () => Directory.Exists(folder) ? Directory.GetFiles(folder, "*.pdf") : new string[0];
            string[] before = pdfs();
            Click("MainMenuPrint");
            string[] made = new string[0];
            for (DateTime end = DateTime.Now.AddSeconds(30); made.Length == 0 && DateTime.Now < end; Thread.Sleep(250))
                made = pdfs().Except(before).Where(f => new FileInfo(f).Length > 4).ToArray();
            Assert.True(made.Length > 0, "no new PDF in " + folder + "; " + run.State());
            Assert.StartsWith("%PDF", File.ReadAllText(made[0]).Substring(0, 4));

            // Print All gathers each window's report and stops on the document's empty chart (a read file's series),
            // then shows its error box, whose texts are hidden.
            int lines = File.ReadAllLines(MainForm.ErrorLogPath).Length;
            Click("MainMenuPrintAll");
            Assert.Contains("[PrintPreview.PrintAll]", string.Join("\n", File.ReadAllLines(MainForm.ErrorLogPath).Skip(lines)));
        }
        finally { User.CloseWindows(run.Main); }
    }

    [Fact]
    public void CalibrationCertificate_IsBuiltUpToItsHiddenCulture_TheButtonsWindowUpToItsHiddenIndexes()
    {
        // SaveCalCert builds the certificate (MakeRepData) on its own thread. The notice certificate (sensor message 2)
        // is built, its texts being the resources' names; the logger's own stops on its hidden culture name ("19163").
        Func<int, Exception> build = message =>
        {
            var info = new DraveFen.SDK.DraveFenIO.ProductInfo { SerialNumber = "CERT123456" };
            info.Sensors.Add(new DraveFen.SDK.DraveFenIO.ProductSensor { Message = message });
            return Opening(() => { new CalibrationCert().MakeRepData(new ReportData(info), false, 0, true); return null; });
        };
        Assert.Null(build(2));
        Exception stop = build(0);
        Assert.IsType<System.Globalization.CultureNotFoundException>(stop);
        Assert.Contains("CalibrationCert.BindStaticFields", stop.StackTrace);

        // A document's Certificate button stays hidden under the start's branding (GetCalCertButtonEnabled: never for
        // DRAVEFEN_ANALYSER); its handler opens the certificate window, whose designer code casts the tab control's
        // elements at hidden indexes (IntTable 39728/39732 = 0).
        Document doc = User.DocumentWindow(run.Main, "cert.dat");
        try
        {
            Assert.False(run.On(() => Functions.GetCalCertButtonEnabled(doc.ProductInfo)));
            stop = Opening(() => Call(doc, "ShowCertificate_Click", null, EventArgs.Empty));
            Assert.IsType<InvalidCastException>(stop.InnerException);
            Assert.Contains("CalCertificate.InitializeComponent", stop.InnerException.StackTrace);
        }
        finally { User.CloseWindows(run.Main); }
    }

    [Fact]
    public void OpeningWithAutomation_CopiesTheFileIntoTheDataFolder_UnderTheFirstNameNotTaken()
    {
        // With automation on, a file opened from its folder is copied into the automation folder, here missing, so
        // into the data folder, which holds log.ltd and its first numbered copy already (named "log(2.ltd" by the program).
        string source = Folder("automation-source"), data = Folder("automation-data");
        byte[] file = { 0x44, 0x46, 0x00, 0x01, 0x02 };
        File.WriteAllBytes(Path.Combine(source, "log.ltd"), file);
        File.WriteAllText(Path.Combine(data, "log.ltd"), "first");
        File.WriteAllText(Path.Combine(data, "log(2.ltd"), "second");
        string dataPath = InternalConstants.DataPath, folder = DraveFen.DorveLia.Properties.Settings.Default.AutomationFolder;
        bool enabled = UserProfile.Instance.Automation.Enabled;
        Exception stop;
        try
        {
            run.On(() => { UserProfile.Instance.Automation.Enabled = true; DraveFen.DorveLia.Properties.Settings.Default.AutomationFolder = Path.Combine(data, "missing"); InternalConstants.DataPath = data; return 0; });
            stop = Opening(() => { new Document(Path.Combine(source, "log.ltd")).Dispose(); return null; });
        }
        finally
        {
            run.On(() => { UserProfile.Instance.Automation.Enabled = enabled; DraveFen.DorveLia.Properties.Settings.Default.AutomationFolder = folder; InternalConstants.DataPath = dataPath; return 0; });
        }
        Assert.Null(stop);
        Assert.Equal(file, File.ReadAllBytes(Path.Combine(data, "log(3.ltd")));
        Assert.Equal("second", File.ReadAllText(Path.Combine(data, "log(2.ltd")));
    }
}
