// Stand-in for Telerik Reporting (Telerik.Reporting.Drawing): units, points, sizes and styles that report items hold.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Telerik.Reporting.Drawing
{
    public enum UnitType { Pixel, Point, Pica, Inch, Mm, Centimeter }

    /// <summary>A length with its unit; arithmetic and comparison work in points.</summary>
    public struct Unit : IComparable<Unit>
    {
        public double Value { get; }
        public UnitType Type { get; }

        public Unit(double value, UnitType type) { Value = value; Type = type; }
        public Unit(double value) : this(value, UnitType.Pixel) { }
        public static implicit operator Unit(double value) => new Unit(value);

        static double PerPoint(UnitType t)
        {
            switch (t)
            {
                case UnitType.Inch: return 72.0;
                case UnitType.Mm: return 72.0 / 25.4;
                case UnitType.Centimeter: return 72.0 / 2.54;
                case UnitType.Pica: return 12.0;
                case UnitType.Pixel: return 0.75;
                default: return 1.0;
            }
        }

        /// <summary>This length in points (1/72 inch).</summary>
        public double Points => Value * PerPoint(Type);
        public Unit To(UnitType type) => new Unit(Points / PerPoint(type), type);

        public static Unit Mm(double v) => new Unit(v, UnitType.Mm);
        public static Unit Inch(double v) => new Unit(v, UnitType.Inch);
        public static Unit Point(double v) => new Unit(v, UnitType.Point);
        public static Unit Cm(double v) => new Unit(v, UnitType.Centimeter);
        public static Unit Pixel(double v) => new Unit(v, UnitType.Pixel);

        // Results keep the unit of the left operand.
        public static Unit operator +(Unit a, Unit b) => new Unit(a.Value + b.To(a.Type).Value, a.Type);
        public static Unit operator -(Unit a, Unit b) => new Unit(a.Value - b.To(a.Type).Value, a.Type);
        public static Unit operator *(Unit a, double k) => new Unit(a.Value * k, a.Type);
        public static Unit operator *(double k, Unit a) => new Unit(a.Value * k, a.Type);
        public static Unit operator /(Unit a, double k) => new Unit(a.Value / k, a.Type);
        public static double operator /(Unit a, Unit b) => a.Points / b.Points;
        public static bool operator <(Unit a, Unit b) => a.Points < b.Points;
        public static bool operator >(Unit a, Unit b) => a.Points > b.Points;
        public static bool operator <=(Unit a, Unit b) => a.Points <= b.Points;
        public static bool operator >=(Unit a, Unit b) => a.Points >= b.Points;
        public static bool operator ==(Unit a, Unit b) => Math.Abs(a.Points - b.Points) < 1e-9;
        public static bool operator !=(Unit a, Unit b) => !(a == b);
        public override bool Equals(object obj) => obj is Unit u && u == this;
        public override int GetHashCode() => Math.Round(Points, 6).GetHashCode();
        public int CompareTo(Unit other) => Points.CompareTo(other.Points);

        public override string ToString()
        {
            string[] names = { "px", "pt", "pc", "in", "mm", "cm" };
            return Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + names[(int)Type];
        }
    }

    public struct PointU
    {
        public Unit X { get; set; }
        public Unit Y { get; set; }
        public PointU(Unit x, Unit y) { X = x; Y = y; }
    }

    public struct SizeU
    {
        public Unit Width { get; set; }
        public Unit Height { get; set; }
        public SizeU(Unit width, Unit height) { Width = width; Height = height; }
    }

    public struct MarginsU
    {
        public Unit Left { get; set; }
        public Unit Right { get; set; }
        public Unit Top { get; set; }
        public Unit Bottom { get; set; }
        public MarginsU(Unit left, Unit right, Unit top, Unit bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
    }

    public enum HorizontalAlign { Left, Center, Right, Justify }
    public enum VerticalAlign { Top, Middle, Bottom }
    public enum BorderType { None, Solid, Dashed, Dotted, Double }
    public enum ImageSizeMode { AutoSize, Center, Normal, ScaleProportional, Stretch }
    public enum BackgroundRepeat { Repeat, RepeatX, RepeatY, NoRepeat }

    public class Font
    {
        public string Name { get; set; } = "Microsoft Sans Serif";
        public Unit Size { get; set; } = Unit.Point(10);
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public bool Strikeout { get; set; }
    }

    public class Padding
    {
        public Unit Left { get; set; }
        public Unit Right { get; set; }
        public Unit Top { get; set; }
        public Unit Bottom { get; set; }
    }

    /// <summary>A value for each side of a box; Default applies where a side has none of its own.</summary>
    public class SideValues<T> where T : struct
    {
        public T Default { get; set; }
        public T? Top { get; set; }
        public T? Bottom { get; set; }
        public T? Left { get; set; }
        public T? Right { get; set; }
    }

    public class BorderStyle : SideValues<BorderType> { }
    public class BorderWidth : SideValues<Unit> { public BorderWidth() { Default = Unit.Point(1); } }
    public class BorderColor : SideValues<Color> { public BorderColor() { Default = Color.Black; } }

    public class BackgroundImage
    {
        public object ImageData { get; set; }
        public string MimeType { get; set; }
        public BackgroundRepeat Repeat { get; set; }
    }

    public class Style
    {
        public Color BackgroundColor { get; set; } = Color.Transparent;
        public Color Color { get; set; } = Color.Black;
        public Font Font { get; } = new Font();
        public HorizontalAlign TextAlign { get; set; }
        public VerticalAlign VerticalAlign { get; set; }
        public Padding Padding { get; } = new Padding();
        public BorderStyle BorderStyle { get; } = new BorderStyle();
        public BorderWidth BorderWidth { get; } = new BorderWidth();
        public BorderColor BorderColor { get; } = new BorderColor();
        public bool Visible { get; set; } = true;
        public BackgroundImage BackgroundImage { get; } = new BackgroundImage();
    }

    public interface ISelector { bool Matches(object item); }

    public class TypeSelector : ISelector
    {
        public Type Type { get; }
        public TypeSelector(Type type) { Type = type; }
        public bool Matches(object item) => Type.IsInstanceOfType(item);
    }

    public class SelectorCollection : List<ISelector> { public void AddRange(ISelector[] s) => base.AddRange(s); }

    /// <summary>A style sheet entry: its style applies to items that any selector matches.</summary>
    public class StyleRule
    {
        public SelectorCollection Selectors { get; } = new SelectorCollection();
        public Style Style { get; } = new Style();
    }

    /// <summary>A conditional style: its style applies to an item when every filter holds.</summary>
    public class FormattingRule
    {
        public List<Filter> Filters { get; } = new List<Filter>();
        public Style Style { get; } = new Style();
    }
}
