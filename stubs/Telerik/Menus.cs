// Stand-in for Telerik UI for WinForms (menus and command bar): items are System.Windows.Forms tool strip items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;

namespace Telerik.WinControls
{
    public enum DisplayStyle { None, Text, Image, ImageAndText }

    /// <summary>What menus and strips hold; every item is a ToolStripItem.</summary>
    public interface RadItem
    {
        string Name { get; set; }
        string Text { get; set; }
        bool Enabled { get; set; }
        ElementVisibility Visibility { get; set; }
    }

    internal static class ItemVisibility
    {
        internal static ElementVisibility Get(ToolStripItem item) => item.Available ? ElementVisibility.Visible : ElementVisibility.Collapsed;
        internal static void Set(ToolStripItem item, ElementVisibility value) => item.Available = value == ElementVisibility.Visible;
    }

    /// <summary>Items of a menu or strip, kept in the tool strip's own item list.</summary>
    public class RadItemOwnerCollection<T> : IEnumerable<T> where T : class, RadItem
    {
        readonly ToolStripItemCollection items;
        internal RadItemOwnerCollection(ToolStripItemCollection items) { this.items = items; }
        public int Count => items.Count;
        public T this[int index] => items[index] as T;
        public int Add(T item) => items.Add((ToolStripItem)(object)item);
        public void AddRange(params T[] range) { foreach (T i in range) Add(i); }
        public void Insert(int index, T item) => items.Insert(index, (ToolStripItem)(object)item);
        public void Remove(T item) => items.Remove((ToolStripItem)(object)item);
        public void RemoveAt(int index) => items.RemoveAt(index);
        public void Clear() => items.Clear();
        public bool Contains(T item) => items.Contains((ToolStripItem)(object)item);
        public IEnumerator<T> GetEnumerator() { foreach (ToolStripItem i in items) if (i is T t) yield return t; }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Telerik.WinControls.UI
{
    public class RadMenuItem : ToolStripMenuItem, RadItem
    {
        public RadMenuItem() { Items = new RadItemOwnerCollection<RadItem>(DropDownItems); }
        public RadMenuItem(string text) : this() { Text = text; }
        public RadItemOwnerCollection<RadItem> Items { get; }
        public bool IsChecked { get => Checked; set => Checked = value; }
        public ContentAlignment ImageAlignment { get => ImageAlign; set => ImageAlign = value; }
        public ElementVisibility Visibility { get => ItemVisibility.Get(this); set => ItemVisibility.Set(this, value); }
    }

    public class RadMenuSeparatorItem : ToolStripSeparator, RadItem
    {
        public ElementVisibility Visibility { get => ItemVisibility.Get(this); set => ItemVisibility.Set(this, value); }
    }

    public class RadMenuHeaderItem : ToolStripLabel, RadItem
    {
        public RadMenuHeaderItem() { }
        public RadMenuHeaderItem(string text) : base(text) { }
        public ElementVisibility Visibility { get => ItemVisibility.Get(this); set => ItemVisibility.Set(this, value); }
    }

    public class RadMenu : MenuStrip
    {
        public RadMenu() { Items = new RadItemOwnerCollection<RadItem>(base.Items); }
        public new RadItemOwnerCollection<RadItem> Items { get; }
        public string ThemeName { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadDropDownMenu : ContextMenuStrip
    {
        public RadDropDownMenu() { Items = new RadItemOwnerCollection<RadItem>(base.Items); }
        public new RadItemOwnerCollection<RadItem> Items { get; }
    }

    /// <summary>A button that opens its Items as a menu.</summary>
    public class RadDropDownButton : Button, System.ComponentModel.ISupportInitialize
    {
        readonly RadDropDownMenu menu = new RadDropDownMenu();
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public RadItemOwnerCollection<RadItem> Items => menu.Items;
        public DisplayStyle DisplayStyle { get; set; } = DisplayStyle.ImageAndText;
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Act();
        }
        internal virtual void Act() { if (menu.Items.Count > 0) menu.Show(this, new Point(0, Height)); }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A drop-down button whose main part clicks its DefaultItem; the arrow part at the right opens the menu.</summary>
    public class RadSplitButton : RadDropDownButton
    {
        const int ArrowWidth = 16;
        int downX;
        public RadItem DefaultItem { get; set; }
        protected override void OnMouseDown(MouseEventArgs e) { downX = e.X; base.OnMouseDown(e); }
        protected override void OnKeyDown(KeyEventArgs e) { downX = 0; base.OnKeyDown(e); }
        internal override void Act()
        {
            if (DefaultItem is ToolStripItem item && downX < Width - ArrowWidth) item.PerformClick();
            else base.Act();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = Width - ArrowWidth, y = Height / 2;
            e.Graphics.DrawLine(SystemPens.ControlDark, x, 3, x, Height - 4);
            e.Graphics.FillPolygon(SystemBrushes.ControlText, new[] { new Point(x + 4, y - 2), new Point(x + 12, y - 2), new Point(x + 8, y + 2) });
        }
    }

    public class RadButtonElement : RadElement
    {
        readonly Control owner;
        internal RadButtonElement(Control owner) { this.owner = owner; }
        public Font Font { get => owner.Font; set => owner.Font = value; }
        public string ToolTipText { get; set; }
        public ElementShape Shape { get; set; }
    }
    public class ElementShape { }
    public class RoundRectShape : ElementShape
    {
        public RoundRectShape(int radius) { Radius = radius; }
        public int Radius { get; }
    }

    public class RadToggleButton : CheckBox, System.ComponentModel.ISupportInitialize
    {
        readonly ToolTip tip = new ToolTip();
        public RadToggleButton() { Appearance = Appearance.Button; ButtonElement = new RadButtonElement(this); }
        public RadButtonElement ButtonElement { get; }
        public event ToolTipTextNeededEventHandler ToolTipTextNeeded;
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            var args = new ToolTipTextNeededEventArgs { ToolTipText = ButtonElement.ToolTipText };
            ToolTipTextNeeded?.Invoke(this, args);
            if (!string.IsNullOrEmpty(args.ToolTipText)) tip.Show(args.ToolTipText, this, 0, Height);
        }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public ToggleState ToggleState { get => (ToggleState)(int)CheckState; set => CheckState = (CheckState)(int)value; }
        public event StateChangedEventHandler ToggleStateChanged;
        ToggleState told;
        void Notify() { if (ToggleState == told) return; told = ToggleState; ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(told)); }
        // Mono's Checked setter calls only OnCheckedChanged, .NET's calls both: each change is told once.
        protected override void OnCheckedChanged(EventArgs e) { base.OnCheckedChanged(e); Notify(); }
        protected override void OnCheckStateChanged(EventArgs e) { base.OnCheckStateChanged(e); Notify(); }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>What command bar strips hold.</summary>
    public interface RadCommandBarBaseItem : RadItem
    {
        bool VisibleInStrip { get; set; }
        DisplayStyle DisplayStyle { get; set; }
        Size Size { get; set; }
    }

    internal static class ItemDisplay
    {
        internal static DisplayStyle Get(ToolStripItem item) => (DisplayStyle)(int)item.DisplayStyle;
        internal static void Set(ToolStripItem item, DisplayStyle value) => item.DisplayStyle = (ToolStripItemDisplayStyle)(int)value;
    }

    public class CommandBarButton : ToolStripButton, RadCommandBarBaseItem
    {
        public ElementVisibility Visibility { get => ItemVisibility.Get(this); set => ItemVisibility.Set(this, value); }
        public bool VisibleInStrip { get => Available; set => Available = value; }
        public new DisplayStyle DisplayStyle { get => ItemDisplay.Get(this); set => ItemDisplay.Set(this, value); }
        public bool ShowBorder { get; set; }
    }

    public class CommandBarToggleButton : ToolStripButton, RadCommandBarBaseItem
    {
        public CommandBarToggleButton() { CheckOnClick = true; }
        public ElementVisibility Visibility { get => ItemVisibility.Get(this); set => ItemVisibility.Set(this, value); }
        public bool VisibleInStrip { get => Available; set => Available = value; }
        public new DisplayStyle DisplayStyle { get => ItemDisplay.Get(this); set => ItemDisplay.Set(this, value); }
        public ToggleState ToggleState { get => (ToggleState)(int)CheckState; set => CheckState = (CheckState)(int)value; }
        public Control HostedControl { get; set; }
        public Point Location { get; set; }
    }

    /// <summary>Hosts a control (set through HostedControl) in a strip.</summary>
    public class CommandBarHostItem : ToolStripControlHost, RadCommandBarBaseItem
    {
        public CommandBarHostItem() : base(new Panel()) { }
        public Control HostedControl
        {
            get => Control.Controls.Count > 0 ? Control.Controls[0] : null;
            set { Control.Controls.Clear(); if (value == null) return; Control.Size = value.Size; value.Dock = DockStyle.Fill; Control.Controls.Add(value); }
        }
        public ElementVisibility Visibility { get => ItemVisibility.Get(this); set => ItemVisibility.Set(this, value); }
        public bool VisibleInStrip { get => Available; set => Available = value; }
        public new DisplayStyle DisplayStyle { get => ItemDisplay.Get(this); set => ItemDisplay.Set(this, value); }
    }

    public class RadCommandBarOverflowPanel : RadElement
    {
        public Orientation Orientation { get; set; }
    }
    public class RadMenuItemHost : RadElement
    {
        public RadElement ContentElement { get; } = new RadCommandBarOverflowPanel();
    }
    public class CommandBarOverflowButton : RadElement
    {
        public RadDropDownMenu DropDownMenu { get; } = new RadDropDownMenu();
        public RadMenuItem AddRemoveButtonsMenuItem { get; } = new RadMenuItem();
        public RadMenuItem CustomizeButtonMenuItem { get; } = new RadMenuItem();
        public RadMenuItemHost HostMenuItem { get; } = new RadMenuItemHost();
    }

    public class CommandBarLineChangingEventArgs : System.ComponentModel.CancelEventArgs { }
    public delegate void CommandBarLineChangingEventHandler(object sender, CommandBarLineChangingEventArgs e);

    /// <summary>One strip of a command bar: a ToolStrip.</summary>
    public class CommandBarStripElement : ToolStrip
    {
        public CommandBarStripElement()
        {
            Items = new RadItemOwnerCollection<RadCommandBarBaseItem>(base.Items);
            Grip.PropertyChanged += (s, e) => GripStyle = Grip.Visibility == ElementVisibility.Visible ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden;
        }
        public new RadItemOwnerCollection<RadCommandBarBaseItem> Items { get; }
        public RadItemOwnerCollection<RadCommandBarBaseItem> HostedItems => Items;
        public new CommandBarOverflowButton OverflowButton { get; } = new CommandBarOverflowButton();
        public RadElement Grip { get; } = new RadElement();
        public bool VisibleInCommandBar { get => Visible; set => Visible = value; }
        public bool EnableDragging { get; set; }
        public event CommandBarLineChangingEventHandler LineChanging;
        public event EventHandler ItemOverflowed;
        public event EventHandler ItemOutOfOverflow;
        readonly HashSet<ToolStripItem> overflowed = new HashSet<ToolStripItem>();
        /// <summary>After each layout, tells of every item that went into or came out of the overflow.</summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            foreach (ToolStripItem item in base.Items)
            {
                bool over = item.Placement == ToolStripItemPlacement.Overflow;
                if (over && overflowed.Add(item)) ItemOverflowed?.Invoke(item, EventArgs.Empty);
                else if (!over && overflowed.Remove(item)) ItemOutOfOverflow?.Invoke(item, EventArgs.Empty);
            }
        }
        public static readonly RadProperty BackColorProperty = LightVisualElement.BackColorProperty;
        public void ResetValue(RadProperty property) { if (property == BackColorProperty) ResetBackColor(); }
    }

    public class CommandBarRowElement
    {
        internal RadCommandBar Owner;
        public CommandBarRowElement() { Strips = new CommandBarStripCollection(this); }
        public CommandBarStripCollection Strips { get; }
    }

    public class CommandBarStripCollection : System.Collections.ObjectModel.Collection<CommandBarStripElement>
    {
        readonly CommandBarRowElement row;
        internal CommandBarStripCollection(CommandBarRowElement row) { this.row = row; }
        public void AddRange(params CommandBarStripElement[] strips) { foreach (var s in strips) Add(s); }
        protected override void InsertItem(int index, CommandBarStripElement item) { base.InsertItem(index, item); row.Owner?.Show(item); }
    }

    public class CommandBarRowCollection : System.Collections.ObjectModel.Collection<CommandBarRowElement>
    {
        readonly RadCommandBar bar;
        internal CommandBarRowCollection(RadCommandBar bar) { this.bar = bar; }
        public void AddRange(params CommandBarRowElement[] rows) { foreach (var r in rows) Add(r); }
        protected override void InsertItem(int index, CommandBarRowElement item)
        {
            base.InsertItem(index, item);
            item.Owner = bar;
            foreach (var s in item.Strips) bar.Show(s);
        }
    }

    public class RadCommandBarElement : RadElement
    {
        readonly RadCommandBar bar;
        internal RadCommandBarElement(RadCommandBar bar) { this.bar = bar; }
        /// <summary>Writes each strip and the visibility of its items as XML.</summary>
        public void SaveLayout(string fileName)
        {
            using (XmlWriter w = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
            {
                w.WriteStartElement("CommandBar");
                foreach (CommandBarRowElement row in bar.Rows)
                    foreach (CommandBarStripElement strip in row.Strips)
                    {
                        w.WriteStartElement("Strip");
                        w.WriteAttributeString("Name", strip.Name);
                        w.WriteAttributeString("Visible", strip.VisibleInCommandBar.ToString());
                        foreach (RadCommandBarBaseItem item in strip.Items)
                        {
                            w.WriteStartElement("Item");
                            w.WriteAttributeString("Name", item.Name);
                            w.WriteAttributeString("VisibleInStrip", item.VisibleInStrip.ToString());
                            w.WriteEndElement();
                        }
                        w.WriteEndElement();
                    }
                w.WriteEndElement();
            }
        }
    }

    /// <summary>A bar whose rows of strips flow from the left.</summary>
    public class RadCommandBar : FlowLayoutPanel, System.ComponentModel.ISupportInitialize
    {
        public RadCommandBar()
        {
            AutoSize = true;
            Rows = new CommandBarRowCollection(this);
            CommandBarElement = new RadCommandBarElement(this);
        }
        internal void Show(CommandBarStripElement strip) { if (!Controls.Contains(strip)) Controls.Add(strip); }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public CommandBarRowCollection Rows { get; }
        public RadCommandBarElement CommandBarElement { get; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadProgressBar : ProgressBar, System.ComponentModel.ISupportInitialize
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public int Value1 { get => Value; set => Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        public int Value2 { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadWaitingBar : ProgressBar, System.ComponentModel.ISupportInitialize
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public WaitingBarStyles WaitingStyle { get; set; }
        public int WaitingSpeed { get => MarqueeAnimationSpeed; set => MarqueeAnimationSpeed = value; }
        public int WaitingStep { get; set; }
        public bool IsWaiting => Style == ProgressBarStyle.Marquee;
        public void StartWaiting() => Style = ProgressBarStyle.Marquee;
        public void StopWaiting() { Style = ProgressBarStyle.Blocks; Value = Minimum; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Telerik.WinControls.Enumerations
{
    public enum WaitingBarStyles { Indeterminate, Throbber, Dash, DotsLine, DotsRing }
}
