// Stand-in for Telerik Reporting (Telerik.Reporting): report, sections and items that hold their values for the renderer.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    [Flags]
    public enum AnchoringStyles { None = 0, Top = 1, Bottom = 2, Left = 4, Right = 8 }
    public enum PageBreak { None, Before, After, BeforeAndAfter }
    public enum FilterOperator { Equal, NotEqual, GreaterThan, LessThan }

    public class ReportItemCollection : Collection<ReportItemBase>
    {
        readonly ReportItemBase owner;
        public ReportItemCollection(ReportItemBase owner) { this.owner = owner; }
        protected override void InsertItem(int index, ReportItemBase item) { item.Parent = owner; base.InsertItem(index, item); }
        public void AddRange(ReportItemBase[] items) { foreach (var i in items) Add(i); }

        public ReportItemBase[] Find(string name, bool recursive)
        {
            var found = new List<ReportItemBase>();
            foreach (var i in this)
            {
                if (i.Name == name) found.Add(i);
                if (recursive) found.AddRange(i.Items.Find(name, true));
            }
            return found.ToArray();
        }
    }

    /// <summary>Every report element: name, place, size, style and child items.</summary>
    public class ReportItemBase
    {
        ReportItemCollection items;
        public string Name { get; set; }
        public ReportItemBase Parent { get; internal set; }
        public ReportItemCollection Items => items ?? (items = new ReportItemCollection(this));
        public Style Style { get; } = new Style();
        public string StyleName { get; set; }
        public bool Visible { get; set; } = true;
        public AnchoringStyles Anchoring { get; set; }
        public List<FormattingRule> StyleRules { get; } = new List<FormattingRule>();
        public PointU Location { get; set; }
        public SizeU Size { get; set; }
        public Unit Left { get => Location.X; set => Location = new PointU(value, Location.Y); }
        public Unit Top { get => Location.Y; set => Location = new PointU(Location.X, value); }
        public Unit Width { get => Size.Width; set => Size = new SizeU(value, Size.Height); }
        public Unit Height { get => Size.Height; set => Size = new SizeU(Size.Width, value); }
        public Unit Right => Left + Width;
        public Unit Bottom => Top + Height;

        public Report Report
        {
            get { var p = this; while (p != null && !(p is Report)) p = p.Parent; return (Report)p; }
        }
    }

    public class ReportItem : ReportItemBase { }

    public class TextItemBase : ReportItem
    {
        /// <summary>Plain text, or an expression when it starts with "=".</summary>
        public string Value { get; set; } = "";
        public bool CanGrow { get; set; } = true;
        public bool CanShrink { get; set; }
        public bool TextWrap { get; set; } = true;
        public bool Multiline { get; set; } = true;
    }

    public class TextBox : TextItemBase { }

    /// <summary>Holds HTML text; the renderer draws it without its tags.</summary>
    public class HtmlTextBox : TextItemBase { }

    public class PictureBox : ReportItem
    {
        /// <summary>A System.Drawing.Image, or the path of an image file.</summary>
        public object Value { get; set; }
        public ImageSizeMode Sizing { get; set; } = ImageSizeMode.ScaleProportional;
        public ImageSizeMode SizingMode { get => Sizing; set => Sizing = value; }
        public ImageSizeMode SizeMode { get => Sizing; set => Sizing = value; }
        public string MimeType { get; set; }
    }

    public class ReportSectionBase : ReportItemBase
    {
        public PageBreak PageBreak { get; set; }
        public bool KeepTogether { get; set; }
    }

    public class PageHeaderSection : ReportSectionBase { }
    public class PageFooterSection : ReportSectionBase { }
    public class DetailSection : ReportSectionBase { }
    public class ReportHeaderSection : ReportSectionBase { }
    public class ReportFooterSection : ReportSectionBase { }
    public class GroupHeaderSection : ReportSectionBase { }
    public class GroupFooterSection : ReportSectionBase { }

    public class Grouping
    {
        public string Expression { get; }
        public Grouping(string expression) { Expression = expression; }
    }

    public class Group
    {
        public string Name { get; set; }
        public GroupHeaderSection GroupHeader { get; set; }
        public GroupFooterSection GroupFooter { get; set; }
        public List<Grouping> Groupings { get; } = new List<Grouping>();
    }

    public class GroupCollection : List<Group> { public void AddRange(Group[] g) => base.AddRange(g); }

    public class Filter
    {
        public string Expression { get; }
        public FilterOperator Operator { get; }
        public string Value { get; }
        public Filter(string expression, FilterOperator op, string value) { Expression = expression; Operator = op; Value = value; }
    }

    /// <summary>Data for a table or list: the named member of DataSource (property, field or method).</summary>
    public class ObjectDataSource
    {
        public object DataSource { get; set; }
        public string DataMember { get; set; }
    }

    public class TableBodyColumn
    {
        public Unit Width { get; set; }
        public TableBodyColumn(Unit width) { Width = width; }
    }

    public class TableBodyRow
    {
        public Unit Height { get; set; }
        public TableBodyRow(Unit height) { Height = height; }
    }

    public class TableBodyColumnCollection : List<TableBodyColumn> { }
    public class TableBodyRowCollection : List<TableBodyRow> { }
    public class TableGroupCollection : List<TableGroup> { }

    public class TableBody
    {
        internal readonly Dictionary<(int, int), ReportItemBase> Cells = new Dictionary<(int, int), ReportItemBase>();
        public TableBodyColumnCollection Columns { get; } = new TableBodyColumnCollection();
        public TableBodyRowCollection Rows { get; } = new TableBodyRowCollection();
        public void SetCellContent(int row, int column, ReportItemBase item) => Cells[(row, column)] = item;
    }

    public class TableGroup
    {
        public string Name { get; set; }
        /// <summary>The header cell of the column (or row) this group stands for.</summary>
        public ReportItem ReportItem { get; set; }
        public bool Visible { get; set; } = true;
        public List<Grouping> Groupings { get; } = new List<Grouping>();
    }

    /// <summary>Body cells repeat for each record of DataSource, under one header row of the column groups.</summary>
    public class Table : ReportItem
    {
        public TableBody Body { get; } = new TableBody();
        public TableGroupCollection ColumnGroups { get; } = new TableGroupCollection();
        public TableGroupCollection RowGroups { get; } = new TableGroupCollection();
        public object DataSource { get; set; }
        public bool ColumnHeadersPrintOnEveryPage { get; set; }
        public string NoDataMessage { get; set; }
        public Style NoDataStyle { get; } = new Style();
        public event EventHandler NeedDataSource;
        internal void OnNeedDataSource() => NeedDataSource?.Invoke(this, EventArgs.Empty);
    }

    public class List : Table { }

    public class PageSettings
    {
        SizeU? paperSize;
        public PaperKind PaperKind { get; set; } = PaperKind.A4;
        public bool Landscape { get; set; }
        public MarginsU Margins { get; set; } = new MarginsU(Unit.Inch(1), Unit.Inch(1), Unit.Inch(1), Unit.Inch(1));
        public BackgroundImage BackgroundImage { get; } = new BackgroundImage();

        /// <summary>The paper as it stands in portrait; set alone it gives a custom paper.</summary>
        public SizeU PaperSize
        {
            get
            {
                if (paperSize.HasValue) return paperSize.Value;
                switch (PaperKind)
                {
                    case PaperKind.Letter: return new SizeU(Unit.Inch(8.5), Unit.Inch(11));
                    case PaperKind.Legal: return new SizeU(Unit.Inch(8.5), Unit.Inch(14));
                    case PaperKind.A3: return new SizeU(Unit.Mm(297), Unit.Mm(420));
                    case PaperKind.A5: return new SizeU(Unit.Mm(148), Unit.Mm(210));
                    default: return new SizeU(Unit.Mm(210), Unit.Mm(297));
                }
            }
            set { paperSize = value; PaperKind = PaperKind.Custom; }
        }
    }

    public interface IReportDocument { }

    public class Report : ReportItemBase, IReportDocument, ISupportInitialize
    {
        public PageSettings PageSettings { get; } = new PageSettings();
        public GroupCollection Groups { get; } = new GroupCollection();
        public List<StyleRule> StyleSheet { get; } = new List<StyleRule>();
        public object DataSource { get; set; }
        public string DocumentName { get; set; }
        public System.Globalization.CultureInfo Culture { get; set; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class ReportSourceCollection : List<ReportSource>
    {
        public void Add(Report report) => Add(new InstanceReportSource { ReportDocument = report });
    }

    /// <summary>Reports rendered one after the other: Reports first, then ReportSources.</summary>
    public class ReportBook : IReportDocument
    {
        public List<Report> Reports { get; } = new List<Report>();
        public ReportSourceCollection ReportSources { get; } = new ReportSourceCollection();
    }

    public abstract class ReportSource { }

    public class InstanceReportSource : ReportSource
    {
        public IReportDocument ReportDocument { get; set; }
    }
}

namespace Telerik.Reporting.XmlSerialization
{
    /// <summary>Only named by a using directive of the program; it gives the namespace a type so the directive resolves.</summary>
    public class ReportXmlSerializer { }
}
