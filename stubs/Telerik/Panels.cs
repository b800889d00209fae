// Stand-in for Telerik UI for WinForms (Telerik.WinControls.UI): page view, panels, track bar, pickers on System.Windows.Forms.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.UI
{
    public class RadPageViewItem : RadElement
    {
        internal RadPageViewPage Page;
        public SizeF DesiredSize => Page?.Parent is TabControl t && t.TabPages.Contains(Page) ? t.GetTabRect(t.TabPages.IndexOf(Page)).Size : SizeF.Empty;
        public Padding Margin { get; set; }
        public Point Location => Page?.Parent is TabControl t && t.TabPages.Contains(Page) ? t.GetTabRect(t.TabPages.IndexOf(Page)).Location : Point.Empty;
    }
    public class RadPageViewHeaderElement : RadElement
    {
        readonly RadPageView view;
        internal RadPageViewHeaderElement(RadPageView view) { this.view = view; }
        public IList<RadPageViewItem> Items => view.Pages.Select(p => p.Item).Where(i => i.Visibility == ElementVisibility.Visible).ToList();
    }

    /// <summary>A tab page; its Item's Visibility shows or hides the tab.</summary>
    public class RadPageViewPage : TabPage
    {
        public RadPageViewPage() { Item = new RadPageViewItem { Page = this }; }
        public RadPageViewItem Item { get; }
        public SizeF ItemSize { get; set; }
    }

    public enum StripViewAlignment { Top, Bottom, Left, Right }

    public class RadPageViewCancelEventArgs : CancelEventArgs
    {
        public RadPageViewCancelEventArgs(RadPageViewPage page) { Page = page; }
        public RadPageViewPage Page { get; }
    }

    public class RadPageViewPageCollection : Collection<RadPageViewPage>
    {
        readonly RadPageView owner;
        internal RadPageViewPageCollection(RadPageView owner) { this.owner = owner; }
        protected override void InsertItem(int index, RadPageViewPage page)
        {
            base.InsertItem(index, page);
            page.Item.PropertyChanged += owner.ItemChanged;
            owner.Sync();
        }
        protected override void RemoveItem(int index)
        {
            RadPageViewPage page = this[index];
            page.Item.PropertyChanged -= owner.ItemChanged;
            base.RemoveItem(index);
            owner.TabPages.Remove(page);
        }
        protected override void ClearItems() { while (Count > 0) RemoveItem(Count - 1); }
    }

    /// <summary>A tab control that keeps all its pages in Pages and shows those whose Item is visible.</summary>
    public class RadPageView : TabControl, ISupportInitialize
    {
        bool syncing;
        public RadPageView()
        {
            Pages = new RadPageViewPageCollection(this);
            PageViewElement = new RadPageViewElement(this);
            RootElement.Children.Add(PageViewElement);
        }
        public RadPageViewElement PageViewElement { get; }
        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public RadPageViewPageCollection Pages { get; }
        public StripViewAlignment TabAlignment { get => (StripViewAlignment)(int)Alignment; set => Alignment = (TabAlignment)(int)value; }
        public RadPageViewPage SelectedPage { get => SelectedTab as RadPageViewPage; set => SelectedTab = value; }
        public event EventHandler SelectedPageChanged;
        public event EventHandler<RadPageViewCancelEventArgs> SelectedPageChanging;

        internal void ItemChanged(object sender, RadPropertyChangedEventArgs e) => Sync();
        internal void Sync()
        {
            syncing = true;
            int at = 0;
            foreach (RadPageViewPage page in Pages)
            {
                bool show = page.Item.Visibility == ElementVisibility.Visible;
                int now = TabPages.IndexOf(page);
                if (show && now < 0) TabPages.Insert(at, page);
                else if (!show && now >= 0) TabPages.Remove(page);
                if (show) at++;
            }
            foreach (TabPage page in TabPages) ((Control)page).Visible = page == SelectedTab; // the selected page stays shown when it was taken out and put back (TabPage.Visible sets nothing)
            syncing = false;
        }
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (!syncing && e.Control is RadPageViewPage page && !Pages.Contains(page)) Pages.Add(page);
        }
        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            var args = new RadPageViewCancelEventArgs(e.TabPage as RadPageViewPage);
            SelectedPageChanging?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedPageChanged?.Invoke(this, e);
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadScrollablePanelContainer : Panel
    {
        public RadScrollablePanelContainer() { AutoScroll = true; Dock = DockStyle.Fill; }
        public ScrollableControl ScrollBarControl => this;
        /// <summary>The elements of the Rad controls inside, in control order.</summary>
        public IEnumerable<T> GetChildrenOfType<T>() where T : RadElement
        {
            foreach (Control c in Controls)
            {
                var root = c.GetType().GetProperty("RootElement")?.GetValue(c) as RadElement;
                if (root != null) foreach (T e in Elements(root).OfType<T>()) yield return e;
            }
        }
        static IEnumerable<RadElement> Elements(RadElement e) { foreach (RadElement c in e.Children) { yield return c; foreach (RadElement d in Elements(c)) yield return d; } }
    }

    /// <summary>A panel whose children go into PanelContainer, which scrolls.</summary>
    public class RadScrollablePanel : Panel, ISupportInitialize
    {
        public RadScrollablePanel() { Controls.Add(PanelContainer); }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public RadScrollablePanelContainer PanelContainer { get; } = new RadScrollablePanelContainer();
        public Panel ContainedPanel => PanelContainer;
        public VScrollProperties VerticalScrollBar => PanelContainer.VerticalScroll;
        public RadElement PanelElement { get; } = new RadElement();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadDateTimePicker : DateTimePicker, ISupportInitialize
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadMaskedEditBox : MaskedTextBox, ISupportInitialize
    {
        public object Value { get => Text; set => Text = Convert.ToString(value); }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class TrackBarRange
    {
        float start, end;
        internal TrackBarRangeCollection Owner;
        public float Start { get => start; set { start = value; Owner?.Changed(this); } }
        public float End { get => end; set { end = value; Owner?.Changed(this); } }
    }

    public class TrackBarRangeCollection : Collection<TrackBarRange>
    {
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        internal void Changed(TrackBarRange r, NotifyCollectionChangedAction a = NotifyCollectionChangedAction.ItemChanged)
            => CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(a, new[] { r }));
        protected override void InsertItem(int index, TrackBarRange item)
        {
            base.InsertItem(index, item);
            item.Owner = this;
            Changed(item, NotifyCollectionChangedAction.Add);
        }
    }

    /// <summary>A slider drawn with its ranges; dragging near a range end moves that end.</summary>
    public class RadTrackBar : RadControl
    {
        float minimum, maximum = 20f;
        TrackBarRange drag; bool dragEnd;
        public RadTrackBar()
        {
            DoubleBuffered = true;
            Ranges.CollectionChanged += (s, e) => Invalidate();
        }
        public float Minimum { get => minimum; set { minimum = value; Invalidate(); } }
        public float Maximum { get => maximum; set { maximum = value; Invalidate(); } }
        public Size ThumbSize { get; set; } = new Size(10, 16);
        public TrackBarRangeCollection Ranges { get; } = new TrackBarRangeCollection();

        float X(float v) => ThumbSize.Width / 2f + (Width - ThumbSize.Width) * (maximum > minimum ? (v - minimum) / (maximum - minimum) : 0f);
        float V(int x) => Math.Max(minimum, Math.Min(maximum, minimum + (x - ThumbSize.Width / 2f) / Math.Max(1, Width - ThumbSize.Width) * (maximum - minimum)));

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int mid = Height / 2;
            e.Graphics.DrawLine(SystemPens.ControlDark, X(minimum), mid, X(maximum), mid);
            foreach (TrackBarRange r in Ranges)
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, X(r.Start), mid - 2, Math.Max(1, X(r.End) - X(r.Start)), 4);
                foreach (float v in new[] { r.Start, r.End })
                    e.Graphics.FillRectangle(SystemBrushes.ControlDarkDark, X(v) - ThumbSize.Width / 2f, mid - ThumbSize.Height / 2f, ThumbSize.Width, ThumbSize.Height);
            }
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            float best = float.MaxValue;
            foreach (TrackBarRange r in Ranges)
                foreach (bool isEnd in new[] { false, true })
                {
                    float d = Math.Abs(X(isEnd ? r.End : r.Start) - e.X);
                    if (d < best) { best = d; drag = r; dragEnd = isEnd; }
                }
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (drag == null || e.Button != MouseButtons.Left) return;
            if (dragEnd) drag.End = V(e.X); else drag.Start = V(e.X);
        }
        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); drag = null; }
    }

    public enum RadPopupCloseReason { Mouse, Keyboard, CloseCalled }
    public class RadPopupClosedEventArgs : EventArgs
    {
        public RadPopupClosedEventArgs(RadPopupCloseReason reason) { CloseReason = reason; }
        public RadPopupCloseReason CloseReason { get; }
    }
    public delegate void RadPopupClosedEventHandler(object sender, RadPopupClosedEventArgs args);
    public class RadPopupClosingEventArgs : CancelEventArgs
    {
        public RadPopupClosingEventArgs(RadPopupCloseReason reason) { CloseReason = reason; }
        public RadPopupCloseReason CloseReason { get; }
    }
    public delegate void RadPopupClosingEventHandler(object sender, RadPopupClosingEventArgs args);
}
