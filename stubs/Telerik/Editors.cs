// Stand-in for Telerik UI for WinForms (Telerik.WinControls.UI): forms, buttons and editors on System.Windows.Forms.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(ToggleState state) { ToggleState = state; }
        public ToggleState ToggleState { get; }
    }
    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs args);

    public class ValueChangingEventArgs : CancelEventArgs
    {
        public ValueChangingEventArgs(object newValue, object oldValue) { NewValue = newValue; OldValue = oldValue; }
        public object NewValue { get; }
        public object OldValue { get; }
    }
    public delegate void ValueChangingEventHandler(object sender, ValueChangingEventArgs e);

    public class RadForm : Form, ISupportInitialize
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadButton : Button, ISupportInitialize
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public RadButton() { ButtonElement = new RadButtonElement(this); }
        public RadButtonElement ButtonElement { get; }
        public ContentAlignment TextAlignment { get => TextAlign; set => TextAlign = value; }
        public string ThemeName { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadLabel : Label, ISupportInitialize
    {
        public RadLabel() { LabelElement = new RadLabelElement(this); }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public RadLabelElement LabelElement { get; }
        public ContentAlignment TextAlignment { get => TextAlign; set => TextAlign = value; }
        public bool TextWrap { get => !AutoSize; set => AutoSize = !value; }
        public string ThemeName { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadCheckBox : CheckBox, ISupportInitialize
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public bool TextWrap { get; set; }
        public ContentAlignment CheckAlignment { get => CheckAlign; set => CheckAlign = value; }
        public bool ShowBorder { get; set; }
        public ContentAlignment TextAlignment { get => TextAlign; set => TextAlign = value; }
        public bool IsChecked { get => Checked; set => Checked = value; }
        public ToggleState ToggleState { get => (ToggleState)(int)CheckState; set => CheckState = (CheckState)(int)value; }
        public event StateChangedEventHandler ToggleStateChanged;
        ToggleState told;
        void Notify() { if (ToggleState == told) return; told = ToggleState; ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(told)); }
        // Mono's Checked setter calls only OnCheckedChanged, .NET's calls both: each change is told once.
        protected override void OnCheckedChanged(EventArgs e) { base.OnCheckedChanged(e); Notify(); }
        protected override void OnCheckStateChanged(EventArgs e) { base.OnCheckStateChanged(e); Notify(); }
        /// <summary>Sets the state without raising ToggleStateChanged.</summary>
        public void SetCheckedNoChangeEvent(CheckState state) { told = (ToggleState)(int)state; CheckState = state; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadRadioButton : RadioButton, ISupportInitialize
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public bool IsChecked { get => Checked; set => Checked = value; }
        public CheckState CheckState { get => Checked ? CheckState.Checked : CheckState.Unchecked; set => Checked = value == CheckState.Checked; }
        public ToggleState ToggleState { get => Checked ? ToggleState.On : ToggleState.Off; set => Checked = value == ToggleState.On; }
        public event StateChangedEventHandler ToggleStateChanged;
        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(ToggleState));
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public enum ColorPickerActiveMode { Basic, System, Web, Professional }

    /// <summary>Shows a colour; a click opens the colour dialog to choose another.</summary>
    public class RadColorBox : Control
    {
        Color value = Color.Empty;
        public RadColorBox() { SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true); }
        public Color Value { get => value; set { this.value = value; Invalidate(); } }
        public Color Color { get => Value; set => Value = value; }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var r = new Rectangle(2, 2, Math.Max(1, Height - 5), Math.Max(1, Height - 5));
            using (var b = new SolidBrush(value)) e.Graphics.FillRectangle(b, r);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
            TextRenderer.DrawText(e.Graphics, value.IsEmpty ? "" : value.IsNamedColor ? value.Name : ColorTranslator.ToHtml(value), Font,
                new Rectangle(r.Right + 4, 0, Width - r.Right - 4, Height), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (var d = new ColorDialog { Color = value, FullOpen = true })
                if (d.ShowDialog(FindForm()) == DialogResult.OK) Value = d.Color;
        }
    }

    public class RadGroupBox : GroupBox, ISupportInitialize
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public ContentAlignment HeaderTextAlignment { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadTextBox : TextBox, ISupportInitialize
    {
        public RadTextBox() { RootElement.Children.Add(new RadTextBoxElement(this)); }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        public string NullText { get; set; }
        public string ThemeName { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadTextBoxControl : TextBox, ISupportInitialize
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string NullText { get; set; }
        public string ThemeName { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadSpinEditor : NumericUpDown
    {
        public RadSpinEditor() { RootElement.Children.Add(new RadSpinEditorElement(this)); }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        public HorizontalAlignment TextAlignment { get => TextAlign; set => TextAlign = value; }
        public string ThemeName { get; set; }
        public decimal? NullableValue { get => Value; set { if (value.HasValue) Value = value.Value; } }
        public new decimal Value
        {
            get => base.Value;
            set
            {
                if (value == base.Value) return;
                var e = new ValueChangingEventArgs(value, base.Value);
                ValueChanging?.Invoke(this, e);
                if (!e.Cancel) base.Value = value;
            }
        }
        public event ValueChangingEventHandler ValueChanging;
        public override void UpButton() => Value = Math.Min(Maximum, base.Value + Increment);
        public override void DownButton() => Value = Math.Max(Minimum, base.Value - Increment);
    }

    public class RadListDataItem
    {
        public RadListDataItem() { }
        public RadListDataItem(string text) { Text = text; }
        public RadListDataItem(string text, object value) { Text = text; Value = value; }
        public string Text { get; set; }
        public object Value { get; set; }
        internal RadDropDownList Owner;
        public int Index => Owner == null ? -1 : Owner.Items.IndexOf(this);
        public bool Selected
        {
            get => Owner != null && Owner.SelectedItem == this;
            set { if (Owner == null) return; if (value) Owner.SelectedItem = this; else if (Selected) Owner.SelectedIndex = -1; }
        }
        public override string ToString() => Text;
    }

    public class RadListDataItemCollection : Collection<RadListDataItem>
    {
        readonly RadDropDownList owner;
        readonly ComboBox.ObjectCollection items;
        internal RadListDataItemCollection(RadDropDownList owner, ComboBox.ObjectCollection items) { this.owner = owner; this.items = items; }
        protected override void InsertItem(int index, RadListDataItem item) { base.InsertItem(index, item); items.Insert(index, item); item.Owner = owner; }
        protected override void RemoveItem(int index) { this[index].Owner = null; base.RemoveItem(index); items.RemoveAt(index); }
        protected override void SetItem(int index, RadListDataItem item) { base.SetItem(index, item); items[index] = item; item.Owner = owner; }
        protected override void ClearItems() { foreach (RadListDataItem i in this) i.Owner = null; base.ClearItems(); items.Clear(); }
        public void Add(string text) => Add(new RadListDataItem(text));
        public void AddRange(System.Collections.Generic.IEnumerable<string> texts) { foreach (string t in texts) Add(t); }
        /// <summary>Puts the items in order of their text; the selected item stays selected.</summary>
        public void Sort()
        {
            RadListDataItem selected = owner.SelectedItem;
            var sorted = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(this, i => i.Text, System.StringComparer.CurrentCulture));
            for (int i = 0; i < sorted.Count; i++) SetItem(i, sorted[i]);
            if (selected != null) owner.SelectedItem = selected;
        }
    }

    public class RadArrowButtonElement : RadElement
    {
        public event MouseEventHandler MouseDown;
    }
    public class RadDropDownListElement : RadElement
    {
        readonly ComboBox owner;
        internal RadDropDownListElement(ComboBox owner) { this.owner = owner; Children.Add(new Primitives.FillPrimitive()); }
        public RadArrowButtonElement ArrowButton { get; } = new RadArrowButtonElement();
        public void ClosePopup(RadPopupCloseReason reason) => owner.DroppedDown = false;
    }

    public enum SizingMode { None, RightBottom, UpDown, UpDownAndRightBottom }

    public class RadDropDownList : ComboBox, ISupportInitialize
    {
        public RadDropDownList()
        {
            Items = new RadListDataItemCollection(this, base.Items);
            DropDownListElement = new RadDropDownListElement(this);
            RootElement.Children.Add(DropDownListElement);
        }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        public RadDropDownListElement DropDownListElement { get; }
        public event RadPopupClosingEventHandler PopupClosing;
        public event RadPopupClosedEventHandler PopupClosed;
        public event EventHandler PopupOpened;
        protected override void OnDropDown(EventArgs e) { base.OnDropDown(e); PopupOpened?.Invoke(this, e); }
        protected override void OnDropDownClosed(EventArgs e)
        {
            PopupClosing?.Invoke(this, new RadPopupClosingEventArgs(RadPopupCloseReason.Mouse));
            base.OnDropDownClosed(e);
            PopupClosed?.Invoke(this, new RadPopupClosedEventArgs(RadPopupCloseReason.Mouse));
        }
        public string ThemeName { get; set; }
        public new RadListDataItemCollection Items { get; }
        public bool IsChanged { get; set; }
        /// <summary>Selects the item whose text is the typed text, if there is one.</summary>
        public void ValidateText() { int i = FindStringExact(Text); if (i >= 0) SelectedIndex = i; }
        public string AutoCompleteDisplayMember { get; set; }
        public string AutoCompleteValueMember { get; set; }
        public int DefaultItemsCountInDropDown { get => MaxDropDownItems; set => MaxDropDownItems = value; }
        public SizingMode DropDownSizingMode { get; set; }
        public new RadDropDownStyle DropDownStyle
        {
            get => base.DropDownStyle == ComboBoxStyle.DropDownList ? RadDropDownStyle.DropDownList : RadDropDownStyle.DropDown;
            set => base.DropDownStyle = value == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
        }
        public new RadListDataItem SelectedItem { get => base.SelectedItem as RadListDataItem; set => base.SelectedItem = value; }
        public new object SelectedValue
        {
            get => SelectedItem?.Value;
            set
            {
                for (int i = 0; i < Items.Count; i++)
                    if (Equals(Items[i].Value, value)) { SelectedIndex = i; return; }
                SelectedIndex = -1;
            }
        }
        public new int SelectedIndex
        {
            get => base.SelectedIndex;
            set
            {
                if (value == base.SelectedIndex) return;
                var e = new Data.PositionChangingCancelEventArgs(value);
                SelectedIndexChanging?.Invoke(this, e);
                if (!e.Cancel) base.SelectedIndex = value;
            }
        }
        public event Data.PositionChangingEventHandler SelectedIndexChanging;
        public new event Data.PositionChangedEventHandler SelectedIndexChanged;
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedIndexChanged?.Invoke(this, new Data.PositionChangedEventArgs(base.SelectedIndex));
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Telerik.WinControls.UI.Data
{
    public class PositionChangedEventArgs : EventArgs
    {
        public PositionChangedEventArgs(int position) { Position = position; }
        public int Position { get; }
    }
    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);

    public class PositionChangingCancelEventArgs : CancelEventArgs
    {
        public PositionChangingCancelEventArgs(int position) { Position = position; }
        public int Position { get; }
    }
    public delegate void PositionChangingEventHandler(object sender, PositionChangingCancelEventArgs e);
}
