// Stand-in for Telerik UI for WinForms (RadDock): dock windows are tab pages of a document container.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI.Docking
{
    public enum DockState { Docked, TabbedDocument, Hidden, AutoHideMode, Floating }
    public enum DockWindowCloseAction { Close, Hide, CloseAndDispose }

    /// <summary>A window of the dock: a tab page that holds its content.</summary>
    public class DockWindow : TabPage
    {
        public DockState DockState { get; set; } = DockState.TabbedDocument;
        public DockWindowCloseAction CloseAction { get; set; } = DockWindowCloseAction.CloseAndDispose;
        public RadDock DockManager => Parent?.Parent?.Parent as RadDock;
        public HostWindow Host => this as HostWindow;
        public bool Activate() { DockManager?.ActivateWindow(this); return DockManager != null; }
        public void Close() { if (DockManager != null) DockManager.CloseWindow(this); else if (CloseAction == DockWindowCloseAction.CloseAndDispose) Dispose(); }
    }
    public class DocumentWindow : DockWindow { }
    public class ToolWindow : DockWindow { }

    /// <summary>A dock window around a control (Content) that fills it.</summary>
    public class HostWindow : DockWindow
    {
        public HostWindow() { }
        public HostWindow(Control content) { Content = content; }
        public Control Content
        {
            get => Controls.Count > 0 ? Controls[0] : null;
            set
            {
                Controls.Clear();
                if (value == null) return;
                if (value is Form f) { f.TopLevel = false; f.FormBorderStyle = FormBorderStyle.None; f.Visible = true; }
                value.Dock = DockStyle.Fill;
                Controls.Add(value);
                if (string.IsNullOrEmpty(Text)) Text = value.Text;
            }
        }
        public HostWindow CurrentPage => this;
        public Control DockContentControl => Content;
        public Control Window => Content;
        /// <summary>Tabs inside this host: a host here holds one page and no tab strip of its own.</summary>
        public int TabCount => 0;
    }

    public class DocumentContainer : Panel
    {
        internal readonly TabControl Tabs = new TabControl { Dock = DockStyle.Fill };
        public DocumentContainer() { Dock = DockStyle.Fill; Controls.Add(Tabs); }
    }

    public class DockWindowEventArgs : EventArgs
    {
        public DockWindowEventArgs(DockWindow window) { DockWindow = window; }
        public DockWindow DockWindow { get; }
    }
    public delegate void DockWindowEventHandler(object sender, DockWindowEventArgs e);

    public class DocumentHost
    {
        readonly RadDock dock;
        internal DocumentHost(RadDock dock) { this.dock = dock; }
        /// <summary>The host window that is, or holds, the given control.</summary>
        public HostWindow FindHostWindow(Control control) =>
            control as HostWindow ?? dock.DockWindows.OfType<HostWindow>().FirstOrDefault(w => w.Content == control);
    }

    public class DockWindowCollection : IEnumerable<DockWindow>
    {
        readonly RadDock dock;
        internal DockWindowCollection(RadDock dock) { this.dock = dock; DocumentHost = new DocumentHost(dock); }
        public DocumentHost DocumentHost { get; }
        public int Count => dock.Tabs.TabPages.Count;
        public DockWindow this[int index] => (DockWindow)dock.Tabs.TabPages[index];
        public DockWindow this[string name] => this.FirstOrDefault(w => w.Name == name);
        public IEnumerator<DockWindow> GetEnumerator() => dock.Tabs.TabPages.Cast<DockWindow>().ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DocumentManager
    {
        readonly RadDock dock;
        internal DocumentManager(RadDock dock) { this.dock = dock; }
        public DockWindow[] DocumentArray => dock.DockWindows.ToArray();
        public DockWindow ActiveDocument => dock.ActiveWindow;
        /// <summary>The host window whose name or text is the document's name; the container name is not kept here.</summary>
        public HostWindow GetHostWindowForContainer(string container, string document) =>
            dock.DockWindows.OfType<HostWindow>().FirstOrDefault(w => w.Name == document || w.Text == document);
    }

    /// <summary>Documents as tabs of the main document container.</summary>
    public class RadDock : Panel, System.ComponentModel.ISupportInitialize
    {
        DocumentContainer main;
        public RadDock()
        {
            DockWindows = new DockWindowCollection(this);
            DocumentManager = new DocumentManager(this);
            MainDocumentContainer = new DocumentContainer();
        }
        internal TabControl Tabs => main.Tabs;
        public DocumentContainer MainDocumentContainer
        {
            get => main;
            set
            {
                if (main != null) { main.Tabs.ControlAdded -= Added; main.Tabs.ControlRemoved -= Removed; main.Tabs.SelectedIndexChanged -= Selected; }
                main = value;
                main.Tabs.ControlAdded += Added; main.Tabs.ControlRemoved += Removed; main.Tabs.SelectedIndexChanged += Selected;
                if (!Controls.Contains(main)) Controls.Add(main);
            }
        }
        void Added(object s, ControlEventArgs e) { if (e.Control is DockWindow w) DockWindowAdded?.Invoke(this, new DockWindowEventArgs(w)); }
        void Removed(object s, ControlEventArgs e) { if (e.Control is DockWindow w) DockWindowRemoved?.Invoke(this, new DockWindowEventArgs(w)); }
        void Selected(object s, EventArgs e) { if (ActiveWindow != null) ActiveWindowChanged?.Invoke(this, new DockWindowEventArgs(ActiveWindow)); }

        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public DockWindowCollection DockWindows { get; }
        public DocumentManager DocumentManager { get; }
        public IList<DockWindow> Documents => DockWindows.ToList();
        /// <summary>Null while Mono's tab control still holds the index of a tab being removed.</summary>
        public DockWindow ActiveWindow => Tabs.SelectedIndex < Tabs.TabCount ? Tabs.SelectedTab as DockWindow : null;
        public DockWindow SelectedDocument => ActiveWindow;
        public bool IsFloating => ActiveWindow?.DockState == DockState.Floating;
        public event DockWindowEventHandler DockWindowAdded;
        public event DockWindowEventHandler DockWindowRemoved;
        public event DockWindowEventHandler ActiveWindowChanged;

        public void AddDocument(DockWindow window) { Tabs.TabPages.Add(window); Tabs.SelectedTab = window; }
        public void ActivateWindow(DockWindow window) { if (Tabs.TabPages.Contains(window)) Tabs.SelectedTab = window; }
        public void CloseWindow(DockWindow window)
        {
            if ((window as HostWindow)?.Content is Form form) { form.Close(); if (!form.IsDisposed) return; } // the hosted form closes first; a cancelled close keeps the window
            int i = Tabs.TabPages.IndexOf(window);
            if (i > 0 && i == Tabs.SelectedIndex) Tabs.SelectedIndex = i - 1; // the window before becomes active first
            Tabs.TabPages.Remove(window);
            if (window.CloseAction == DockWindowCloseAction.CloseAndDispose) window.Dispose();
        }
        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>MDI children of the dock's form (an MDI container) show over the documents while they are open.</summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            MdiClient mdi = Parent?.Controls.OfType<MdiClient>().FirstOrDefault();
            if (mdi == null) return;
            mdi.ControlAdded += (s, a) => mdi.BringToFront();
            mdi.ControlRemoved += (s, a) => { if (mdi.Controls.Count == 0) mdi.SendToBack(); };
        }
    }
}
