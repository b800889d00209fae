using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

// Plays the user on the running program (the main window of h36's ProgramRun) from the test thread:
// everything that touches a window runs on the program's UI thread.
static class User
{
    static Exception fault;

    public static T On<T>(Form main, Func<T> code) => (T)main.Invoke(code);
    public static void On(Form main, Action code) => main.Invoke(code);

    public static object Field(object owner, string name)
    {
        for (Type t = owner.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null) return f.GetValue(owner);
        }
        throw new MissingFieldException(owner.GetType().Name, name);
    }

    public static T Field<T>(object owner, string name) => (T)Field(owner, name);

    /// <summary>Clicks a menu item or button of the window without waiting: it may open a modal dialog.</summary>
    public static void Click(Form main, object owner, string name)
    {
        object item = Field(owner, name);
        main.BeginInvoke(new Action(() =>
        {
            try { if (item is ToolStripItem menu) menu.PerformClick(); else ((Button)item).PerformClick(); }
            catch (Exception x) { fault = x; }
        }));
    }

    /// <summary>The first shown form of type T (and condition), waiting up to the time limit.</summary>
    public static T WaitFor<T>(Form main, Func<T, bool> which = null, int seconds = 20) where T : Form
    {
        T form = null;
        Until(main, () => (form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)))) != null, seconds, typeof(T).Name + " never showed");
        return form;
    }

    /// <summary>Waits (the UI thread going on) until the condition, read on the UI thread, holds.</summary>
    public static void Until(Form main, Func<bool> condition, int seconds = 20, string what = "condition never held")
    {
        DateTime end = DateTime.UtcNow.AddSeconds(seconds);
        while (!On(main, condition))
        {
            Rethrow();
            if (DateTime.UtcNow > end) throw new TimeoutException(what);
            Thread.Sleep(100);
        }
        Rethrow();
    }

    /// <summary>True when a form of type T shows within the time.</summary>
    public static bool Shows<T>(Form main, int seconds) where T : Form
    {
        try { WaitFor<T>(main, null, seconds); return true; }
        catch (TimeoutException) { return false; }
    }

    static void Rethrow()
    {
        Exception x = Interlocked.Exchange(ref fault, null);
        if (x != null) throw new TargetInvocationException(x);
    }

    /// <summary>Closes every window the test left open except the main window (tests never leave a dialog up).</summary>
    public static void CloseDialogs(Form main)
    {
        for (int i = 0; i < 20; i++)
        {
            Form open = On(main, () => Application.OpenForms.Cast<Form>().LastOrDefault(f => f != main && f.Visible));
            if (open == null) break;
            On(main, () => open.Close());
            Thread.Sleep(100);
        }
        Interlocked.Exchange(ref fault, null);
    }

    /// <summary>
    /// A document window of the program (MainForm.NewForm) around a Document made without a file, whose
    /// logger data is only a serial number, a download time and one sensor: no file opens here (DocumentJobsTests).
    /// </summary>
    public static DraveFen.DorveLia.Document DocumentWindow(DraveFen.DorveLia.MainForm main, string name, DraveFen.DorveLia.SELECTEDTAB tab = DraveFen.DorveLia.SELECTEDTAB.NONE) => On(main, () =>
    {
        var doc = new DraveFen.DorveLia.Document { DocumentName = Path.Combine(Path.GetTempPath(), name), Readings = new System.Data.DataTable(), HasData = true, SelectedTab = tab, LTHandle = new DraveFen.SDK.DraveFenIO.DraveFenHandle() };
        doc.ProductInfo.SerialNumber = "SN-" + name;
        doc.ProductInfo.Downloaded = new DateTime(2024, 1, 10, 12, 0, 0);
        doc.ProductInfo.Sensors.Add(new DraveFen.SDK.DraveFenIO.ProductSensor());
        FieldInfo zoom = typeof(DraveFen.DorveLia.Document).GetField("zoomstack", BindingFlags.Instance | BindingFlags.NonPublic);
        zoom.SetValue(doc, Activator.CreateInstance(zoom.FieldType)); // the zoom history Document(string) starts and closing clears
        main.NewForm(doc);
        return doc;
    });

    public static void CloseWindows(DraveFen.DorveLia.MainForm main) =>
        On(main, () => { foreach (var w in main.DocumentDock.DockWindows.ToArray()) w.Close(); });

    public static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    public static string TempFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "dravefen-h37-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }
}

/// <summary>A small web site on 127.0.0.1 for the test: serves the pages given, records what was asked; stops when disposed.</summary>
sealed class LocalSite : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    public readonly Dictionary<string, string> Pages = new Dictionary<string, string>();
    public readonly List<string> Asked = new List<string>();
    public readonly string Address;

    public LocalSite()
    {
        Address = "http://127.0.0.1:" + User.FreePort() + "/";
        listener.Prefixes.Add(Address);
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); } catch (Exception) { return; }
            string path = context.Request.Url.AbsolutePath;
            lock (Asked) Asked.Add(path);
            byte[] body = Encoding.UTF8.GetBytes(Pages.TryGetValue(path, out string text) ? text : "not found");
            context.Response.StatusCode = Pages.ContainsKey(path) ? 200 : 404;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    public void Dispose() { try { listener.Stop(); listener.Close(); } catch (Exception) { } }
}

/// <summary>A tiny SMTP server on 127.0.0.1: takes every message and keeps its envelope and text; stops when disposed.</summary>
sealed class LocalSmtp : IDisposable
{
    readonly TcpListener listener;
    public readonly int Port;
    public readonly List<(string From, List<string> To, string Data)> Messages = new List<(string, List<string>, string)>();

    public LocalSmtp()
    {
        listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        while (true)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); } catch (Exception) { return; }
            try { using (client) Talk(client); } catch (Exception) { }
        }
    }

    void Talk(TcpClient client)
    {
        client.ReceiveTimeout = 10000;
        NetworkStream stream = client.GetStream();
        StreamReader reader = new StreamReader(stream, Encoding.ASCII);
        StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
        writer.WriteLine("220 localhost test SMTP");
        string from = null; List<string> to = new List<string>();
        for (string line; (line = reader.ReadLine()) != null;)
        {
            string verb = line.Split(' ')[0].ToUpperInvariant();
            if (verb == "EHLO" || verb == "HELO") writer.WriteLine("250 localhost");
            else if (verb == "MAIL") { from = line.Substring(line.IndexOf(':') + 1).Trim(); to = new List<string>(); writer.WriteLine("250 OK"); }
            else if (verb == "RCPT") { to.Add(line.Substring(line.IndexOf(':') + 1).Trim()); writer.WriteLine("250 OK"); }
            else if (verb == "DATA")
            {
                writer.WriteLine("354 go on");
                StringBuilder data = new StringBuilder();
                for (string d; (d = reader.ReadLine()) != null && d != ".";) data.AppendLine(d);
                lock (Messages) Messages.Add((from, to, data.ToString()));
                writer.WriteLine("250 queued");
            }
            else if (verb == "QUIT") { writer.WriteLine("221 bye"); return; }
            else writer.WriteLine(verb == "RSET" || verb == "NOOP" ? "250 OK" : "502 not here");
        }
    }

    public int Count { get { lock (Messages) return Messages.Count; } }

    public void Dispose() { try { listener.Stop(); } catch (Exception) { } }
}

/// <summary>The cloud service's stand-in (stubs/DraveFenOnlineServer) run on 127.0.0.1 for the test; ended when disposed.</summary>
sealed class LocalCloud : IDisposable
{
    readonly Process server;
    public readonly string Folder = User.TempFolder();
    public readonly string Address;

    public LocalCloud(string users)
    {
        File.WriteAllText(Path.Combine(Folder, "users.txt"), users);
        int port = User.FreePort();
        Address = "http://127.0.0.1:" + port + "/";
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DraveFenOnlineServer.exe");
        server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port + " \"" + Folder + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
        DateTime end = DateTime.UtcNow.AddSeconds(15);
        while (true)
        {
            try { using (WebClient web = new WebClient()) if (web.DownloadString(Address + "api/ping") == "ok") break; }
            catch (WebException) { if (DateTime.UtcNow > end || server.HasExited) throw new TimeoutException("the cloud stand-in did not start"); Thread.Sleep(200); }
        }
    }

    public void Dispose()
    {
        try { if (!server.HasExited) server.Kill(); server.WaitForExit(5000); } catch (Exception) { }
        server.Dispose();
    }
}
