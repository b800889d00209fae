// Stand-in for Telerik UI for WinForms: panels, tree, tabbed form, themes, message box and element types the program calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls
{
    public class RadProperty
    {
        public RadProperty(string name) { Name = name; }
        public string Name { get; }
    }

    public delegate void ToolTipTextNeededEventHandler(object sender, UI.ToolTipTextNeededEventArgs e);

    public class RadThemeManager : Component { }

    public static class ThemeResolutionService
    {
        public static string ApplicationThemeName { get; set; }
    }

    public static class RadMessageBox
    {
        public static string GetTextToShow(string text) => text;
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon, DialogResult defaultButton, RightToLeft rtl, bool detailsOpen, object helpTopic)
            => MessageBox.Show(text, caption, buttons, Icon(icon));
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon)
            => MessageBox.Show(text, caption, buttons, Icon(icon));
        public static DialogResult Show(string text, string caption) => MessageBox.Show(text, caption);
        static MessageBoxIcon Icon(RadMessageIcon icon) =>
            icon == RadMessageIcon.Info ? MessageBoxIcon.Information : icon == RadMessageIcon.Question ? MessageBoxIcon.Question :
            icon == RadMessageIcon.Exclamation ? MessageBoxIcon.Exclamation : icon == RadMessageIcon.Error ? MessageBoxIcon.Error : MessageBoxIcon.None;
    }
}

namespace Telerik.WinControls.Primitives
{
    public class FillPrimitive : RadElement
    {
        public Color BackColor { get; set; }
    }
}

namespace Telerik.WinControls.UI
{
    public class ToolTipTextNeededEventArgs : EventArgs
    {
        public string ToolTipText { get; set; }
    }

    public enum RadDirection { Left, Right, Up, Down }
    public enum CollapsiblePanelAnimationType { Reveal, Slide, SlideLeftRight, SlideRightLeft }
    public enum StripViewButtons { None, Scroll, Close, All }
    public enum ScrollState { AutoHide, AlwaysShow, AlwaysHide }

    public class LightVisualElement : RadElement
    {
        public static readonly RadProperty BackColorProperty = new RadProperty("BackColor");
        public Color BackColor { get; set; }
        public Font Font { get; set; }
    }

    /// <summary>The text box part of an editor; its settings go to the owner control.</summary>
    public class RadTextBoxItem : RadElement
    {
        readonly Control owner;
        internal RadTextBoxItem(Control owner) { this.owner = owner; }
        public bool AutoToolTip { get; set; }
        public string ToolTipText { get; set; }
        public Font Font { get => owner.Font; set => owner.Font = value; }
        public bool Multiline { get => (owner as TextBox)?.Multiline ?? false; set { if (owner is TextBox t) t.Multiline = value; } }
        public HorizontalAlignment TextAlignment
        {
            get => owner is TextBox t ? t.TextAlign : owner is UpDownBase u ? u.TextAlign : HorizontalAlignment.Left;
            set { if (owner is TextBox t) t.TextAlign = value; else if (owner is UpDownBase u) u.TextAlign = value; }
        }
    }
    public class RadTextBoxElement : RadElement
    {
        internal RadTextBoxElement(Control owner) { TextBoxItem = new RadTextBoxItem(owner); Children.Add(TextBoxItem); }
        public RadTextBoxItem TextBoxItem { get; }
    }
    public class RadSpinEditorElement : RadElement
    {
        internal RadSpinEditorElement(Control owner) { TextBoxItem = new RadTextBoxItem(owner); Children.Add(new FillPrimitive()); }
        public RadTextBoxItem TextBoxItem { get; }
    }
    public class RadLabelElement : LightVisualElement
    {
        readonly Control owner;
        internal RadLabelElement(Control owner) { this.owner = owner; }
        public new Font Font { get => owner.Font; set => owner.Font = value; }
    }
    public class RadRadioButtonElement : RadElement
    {
        public bool IsChecked { get; set; }
    }

    public class RadPageViewStripElement : RadElement
    {
        public StripViewButtons StripButtons { get; set; }
    }
    public class RadPageViewElement : RadPageViewStripElement
    {
        public RadPageViewElement() { }
        internal RadPageViewElement(RadPageView view) { PageHeaderElement = new RadPageViewHeaderElement(view); }
        public bool DrawBorder { get; set; }
        public RadPageViewHeaderElement PageHeaderElement { get; }
    }

    public class RadPanel : Panel, ISupportInitialize
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadToolTip : ToolTip
    {
        public RadToolTip() { }
        public RadToolTip(IContainer container) : base(container) { }
    }

    /// <summary>A panel that collapses to a strip along one edge and expands back.</summary>
    public class RadCollapsiblePanel : Panel, ISupportInitialize
    {
        int expandedWidth;
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public RadDirection ExpandDirection { get; set; }
        public CollapsiblePanelAnimationType AnimationType { get; set; }
        public bool IsExpanded { get; private set; } = true;
        public RadElement CollapsedElement { get; } = new RadElement();
        public RadElement ExpandedPanel { get; } = new RadElement();
        public bool Collapsed { get => !IsExpanded; set { if (value) Collapse(); else Expand(); } }
        public RadElement PanelElement { get; } = new RadElement { Children = { new NoRepaintCollapsiblePanelCollapsedContainerElement() } };
        public CollapsiblePanelElement CollapsiblePanelElement { get; } = new CollapsiblePanelElement();
        public event CancelEventHandler Expanding;
        public event EventHandler Expanded;
        /// <summary>Raised after Collapse(); not named Collapsed, which the program sets as a bool.</summary>
        public event EventHandler PanelCollapsed;
        public void Collapse()
        {
            if (!IsExpanded) return;
            expandedWidth = Width; Width = 16; IsExpanded = false;
            foreach (Control c in Controls) c.Visible = false;
            PanelCollapsed?.Invoke(this, EventArgs.Empty);
        }
        public void Expand()
        {
            if (IsExpanded) return;
            var e = new CancelEventArgs();
            Expanding?.Invoke(this, e);
            if (e.Cancel) return;
            Width = expandedWidth; IsExpanded = true;
            foreach (Control c in Controls) c.Visible = true;
            Expanded?.Invoke(this, EventArgs.Empty);
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class CollapsiblePanelElement : RadElement
    {
        public CollapsiblePanelElement() { Children.Add(PanelContentElement); }
        public RadElement PanelContentElement { get; } = new RadElement { Children = { new NoRepaintCollapsiblePanelContentElement() } };
    }
    public class NoRepaintCollapsiblePanelCollapsedContainerElement : RadElement { }
    public class NoRepaintCollapsiblePanelContentElement : RadElement { }

    public class RadTreeNode : TreeNode
    {
        public RadTreeNode() { }
        public RadTreeNode(string text) : base(text) { }
        public CheckState CheckState { get => Checked ? CheckState.Checked : CheckState.Unchecked; set => Checked = value == CheckState.Checked; }
        public Size Size => Bounds.Size;
        public new RadTreeNodeCollection Nodes => new RadTreeNodeCollection(base.Nodes);
    }

    public class RadTreeNodeCollection : IEnumerable<RadTreeNode>
    {
        readonly TreeNodeCollection nodes;
        internal RadTreeNodeCollection(TreeNodeCollection nodes) { this.nodes = nodes; }
        public int Count => nodes.Count;
        public RadTreeNode this[int index] => (RadTreeNode)nodes[index];
        public void Add(RadTreeNode node) => nodes.Add(node);
        public void Insert(int index, RadTreeNode node) => nodes.Insert(index, node);
        public void Remove(RadTreeNode node) => nodes.Remove(node);
        public void RemoveAt(int index) => nodes.RemoveAt(index);
        public void Clear() => nodes.Clear();
        public IEnumerator<RadTreeNode> GetEnumerator() => nodes.Cast<RadTreeNode>().ToList().GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class PreviewDragHintEventArgs : EventArgs
    {
        public bool UseDefaultHint { get; set; } = true;
    }
    public class RadTreeViewDragDropService
    {
        public event EventHandler<PreviewDragHintEventArgs> PreviewDragHint;
    }
    public class RadTreeViewElement : RadElement
    {
        public enum UpdateActions { Reset, Resume, StateChanged }
        public RadTreeViewDragDropService DragDropService { get; } = new RadTreeViewDragDropService();
        internal TreeView Tree;
        public void Update(UpdateActions action) => Tree?.Refresh();
    }

    public class RadTreeView : TreeView, ISupportInitialize
    {
        public RadTreeView() { TreeViewElement.Tree = this; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public RadTreeViewElement TreeViewElement { get; } = new RadTreeViewElement();
        public IList<TreeNode> CheckedNodes => All(base.Nodes).Where(n => n.Checked).ToList();
        public new RadTreeNodeCollection Nodes => new RadTreeNodeCollection(base.Nodes);
        public new RadTreeNode SelectedNode { get => base.SelectedNode as RadTreeNode; set => base.SelectedNode = value; }
        static IEnumerable<TreeNode> All(TreeNodeCollection nodes) { foreach (TreeNode n in nodes) { yield return n; foreach (TreeNode c in All(n.Nodes)) yield return c; } }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadQuickAccessToolBar : RadElement { }

    public class RadListVisualItem : RadElement
    {
        public RadListDataItem Data { get; set; }
    }
    public class ComponentElementTree
    {
        public RadElement GetElementAtPoint(Point point) => null;
    }
    public class RadListElement : RadElement
    {
        public ComponentElementTree ElementTree { get; } = new ComponentElementTree();
    }
    public class DropDownPopupForm : Form
    {
        public RadListElement ListElement { get; } = new RadListElement();
    }
    public class RadTabbedFormControlElement : RadElement
    {
        public RadTabbedFormControlElement() { Children.Add(new RadElement()); Children[0].Children.Add(new RadQuickAccessToolBar()); }
    }
    public class RadTabbedFormControlTab : TabPage { }

    /// <summary>The tabs of a tabbed form.</summary>
    public class RadTabbedFormControl : TabControl, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public RadTabbedFormControl() { RootElement.Children.Add(new RadTabbedFormControlElement()); RootElement.Children.Add(RootElement.Children[0]); }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public TabPageCollection Tabs => TabPages;
        public new RadTabbedFormControlTab SelectedTab { get => base.SelectedTab as RadTabbedFormControlTab; set => base.SelectedTab = value; }
        public bool ShowNewTabButton { get; set; }
        public bool ShowTabCloseButton { get; set; }
        public int TabWidth { get; set; }
        public event EventHandler SelectedTabChanged;
        protected override void OnSelectedIndexChanged(EventArgs e) { base.OnSelectedIndexChanged(e); SelectedTabChanged?.Invoke(this, e); }
        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
    }

    public class RadTabbedForm : RadForm { }
    public class ShapedForm : Form { }

    public class RadToggleSwitch : CheckBox
    {
        public RadToggleSwitch() { Appearance = Appearance.Button; }
        public bool Value { get => Checked; set => Checked = value; }
    }
}

namespace Telerik.WinControls.UI.Localization
{
    public class RadGridLocalizationProvider
    {
        public static RadGridLocalizationProvider CurrentProvider { get; set; } = new RadGridLocalizationProvider();
        public virtual string GetLocalizedString(string id) => id;
    }
}

namespace Telerik.WinControls.Themes { internal class Namespace { } }
namespace Telerik.WinControls.Localization { internal class Namespace { } }
namespace Telerik.WinControls.Layouts { internal class Namespace { } }
namespace Telerik.WinControls.Export { internal class Namespace { } }
namespace Telerik.WinControls.UI.Export { internal class Namespace { } }
namespace Telerik.WinControls.UI.Export.GridViewExport { internal class Namespace { } }
namespace Telerik.WinControls.UI.Shell { internal class Namespace { } }
namespace Telerik.WinControls.RichTextEditor { internal class Namespace { } }
namespace Telerik.WinControls.RichTextEditor.UI { internal class Namespace { } }
namespace Telerik.WinControls.RichTextEditor.Commands { internal class Namespace { } }
namespace Telerik.WinControls.RadDock { internal class Namespace { } }
namespace Telerik.Licensing { internal class Namespace { } }
namespace Telerik.Licensing.Runtime { internal class Namespace { } }
