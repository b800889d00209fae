// Stand-in for Telerik UI for WinForms (Telerik.WinControls core): elements, enums, helpers, written from the program's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public enum ElementVisibility { Visible, Hidden, Collapsed }
    public enum RadMessageIcon { None, Info, Question, Exclamation, Error }
    public enum RadDropDownStyle { DropDown, DropDownList }
    public enum RadFitToSizeMode { FitToParentContent, FitToParentPadding, FitToParentBounds }

    public class RadPropertyChangedEventArgs : EventArgs
    {
        public RadPropertyChangedEventArgs(string name) { PropertyName = name; }
        public string PropertyName { get; }
    }
    public delegate void RadPropertyChangedEventHandler(object sender, RadPropertyChangedEventArgs e);

    /// <summary>A visual element: holds the values set on it and tells of changes.</summary>
    public class RadElement
    {
        ElementVisibility visibility;
        string text = "";
        public ElementVisibility Visibility { get => visibility; set { if (visibility != value) { visibility = value; OnPropertyChanged(nameof(Visibility)); } } }
        public virtual string Text { get => text; set { text = value; OnPropertyChanged(nameof(Text)); } }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public List<RadElement> Children { get; } = new List<RadElement>();
        public RadElement GetChildAt(int index) => Children[index];
        /// <summary>The first element of type T in this element's tree, itself included.</summary>
        public T FindElement<T>() where T : RadElement
        {
            if (this is T t) return t;
            foreach (RadElement c in Children) { T f = c.FindElement<T>(); if (f != null) return f; }
            return null;
        }
        public event RadPropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name) => PropertyChanged?.Invoke(this, new RadPropertyChangedEventArgs(name));
    }

    public class RootRadElement : RadElement
    {
        public bool ApplyShapeToControl { get; set; }
        public Rectangle ControlBounds { get; set; }
        public bool StretchHorizontally { get; set; }
        public bool StretchVertically { get; set; }
        public SizeF DpiScaleFactor { get; set; } = new SizeF(1f, 1f);
        public string AccessibleName { get; set; }
        public string AccessibleDescription { get; set; }
        public RadFitToSizeMode FitToSizeMode { get; set; }
        public double Opacity { get; set; } = 1d;
    }

    /// <summary>Base of controls that are neither a plain WinForms control nor a form.</summary>
    public class RadControl : Control
    {
        public static bool EnableDpiScaling { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public static class TelerikHelper
    {
        static bool Win => Environment.OSVersion.Platform == PlatformID.Win32NT;
        public static bool IsWindows8OrLower => Win && Environment.OSVersion.Version < new Version(6, 3);
        public static bool IsWindows10CreatorsUpdateOrHigher => Win && Environment.OSVersion.Version >= new Version(10, 0, 15063);
    }

    public static class TelerikDpiHelper
    {
        public static SizeF ScaleSizeF(SizeF size, SizeF scale) => new SizeF(size.Width * scale.Width, size.Height * scale.Height);
    }

    public static class NativeMethods
    {
        public enum DpiType { Effective, Angular, Raw }
        public static bool IsWindows8_1OrLater => Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(6, 3);
        public static SizeF GetMonitorDpi(Screen screen, DpiType type)
        {
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                return new SizeF(g.DpiX / 96f, g.DpiY / 96f);
        }
    }
}

namespace Telerik.WinControls.Enumerations
{
    public enum ToggleState { Off, On, Indeterminate }
}

namespace Telerik.WinControls.Data
{
    public enum NotifyCollectionChangedAction { Add, Remove, Replace, Move, Reset, ItemChanged }
    public class NotifyCollectionChangedEventArgs : EventArgs
    {
        public NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action, System.Collections.IList newItems) { Action = action; NewItems = newItems; }
        public NotifyCollectionChangedAction Action { get; }
        public System.Collections.IList NewItems { get; }
    }
    public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e);
}
