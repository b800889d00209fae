using System.Drawing;
using System.Drawing.Printing;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace DraveFen.DorveLia
{
    /// <summary>
    /// Base of the program's reports: the report data, the images they show, the page setup, and
    /// the helpers the reports' layouts are built with (each item on its own line of its section).
    /// </summary>
    public partial class BaseReport : Report
    {
        internal ReportData data;
        internal string timezone;
        internal Image pdfimage;
        internal Image LogoImage;
        // Scale factors for the chart image: its width is multiplied by KH and its height by KW.
        internal int KH = 1, KW = 1;

        public BaseReport()
        {
            PageSettings.Margins = new MarginsU(Unit.Mm(10), Unit.Mm(10), Unit.Mm(10), Unit.Mm(10));
            Width = Unit.Mm(190);
        }

        /// <summary>The report takes the report data and shows its chart.</summary>
        internal void SetDraveFen30Pro(BaseReport report)
        {
            report.DataSource = report.data;
            report.pdfimage = report.data.ChartImage;
        }

        /// <summary>Paper, orientation and margins (in cm) from the user's page setup.</summary>
        internal void SetPaperSize()
        {
            PageSetup setup = UserProfile.Instance.PageSetup;
            PageSettings.PaperKind = (PaperKind)setup.PaperKind;
            if (PageSettings.PaperKind == PaperKind.Custom)
                PageSettings.PaperSize = new SizeU(Unit.Cm(setup.PaperWidth), Unit.Cm(setup.PaperHeight));
            PageSettings.Landscape = setup.Landscape;
            PageSettings.Margins = new MarginsU(Unit.Cm(setup.LeftMargin), Unit.Cm(setup.RightMargin), Unit.Cm(setup.TopMargin), Unit.Cm(setup.BottomMargin));
        }

        /// <summary>Every text item takes the report font chosen in the settings.</summary>
        internal void UpdateStyle()
        {
            foreach (ReportItemBase section in Items) UpdateStyle(section);
        }

        void UpdateStyle(ReportItemBase item)
        {
            if (item is TextItemBase && !string.IsNullOrEmpty(InternalConstants.ReportFont)) item.Style.Font.Name = InternalConstants.ReportFont;
            foreach (ReportItemBase child in item.Items) UpdateStyle(child);
        }

        #region Layout helpers
        /// <summary>Adds a section to the report; a group header or footer gets its own group.</summary>
        protected T Section<T>() where T : ReportSectionBase, new()
        {
            T section = new T();
            section.Height = Unit.Mm(0);
            Items.Add(section);
            if (section is GroupHeaderSection header) Groups.Add(new Group { GroupHeader = header });
            if (section is GroupFooterSection footer) Groups.Insert(0, new Group { GroupFooter = footer });
            return section;
        }

        /// <summary>Puts the item under the section's other items, as wide as the report.</summary>
        protected T Line<T>(ReportSectionBase section, T item, double heightMm = 6) where T : ReportItem
        {
            item.Location = new PointU(Unit.Mm(0), section.Height);
            item.Size = new SizeU(Width, Unit.Mm(heightMm));
            section.Items.Add(item);
            section.Height = section.Height + item.Height;
            return item;
        }

        protected TextBox Text(ReportSectionBase section) => Line(section, new TextBox());
        protected PictureBox Picture(ReportSectionBase section) => Line(section, new PictureBox(), 90);

        /// <summary>
        /// A table on its own line: the header items in the first columns' header row, the cells in
        /// one body row, and as many columns as the code addresses (those past the items start at
        /// no width).
        /// </summary>
        protected T Grid<T>(ReportSectionBase section, int columns, ReportItem[] headers, params ReportItem[] cells) where T : Table, new()
        {
            T table = new T();
            int used = System.Math.Max(1, System.Math.Max(headers.Length, cells.Length));
            columns = System.Math.Max(columns, used);
            table.Body.Rows.Add(new TableBodyRow(Unit.Mm(6)));
            for (int i = 0; i < columns; i++)
            {
                Unit width = i < used ? Width / used : Unit.Mm(0);
                table.Body.Columns.Add(new TableBodyColumn(width));
                ReportItem header = i < headers.Length ? headers[i] : new TextBox();
                header.Size = new SizeU(width, Unit.Mm(i < headers.Length ? 6 : 0));
                table.ColumnGroups.Add(new TableGroup { ReportItem = header });
                table.Items.Add(header);
                if (i < cells.Length)
                {
                    cells[i].Size = new SizeU(width, Unit.Mm(6));
                    table.Body.SetCellContent(0, i, cells[i]);
                    table.Items.Add(cells[i]);
                }
            }
            return Line(section, table, headers.Length > 0 ? 12 : 6);
        }

        /// <summary>The table's records are what the named member of the report data (or the report's data source) gives.</summary>
        protected Table Bind(Table table, string member)
        {
            table.NeedDataSource += (sender, e) => ((Table)sender).DataSource = new ObjectDataSource { DataSource = data ?? DataSource, DataMember = member };
            return table;
        }

        /// <summary>The events table: date and time, then the event, of EventsData's records.</summary>
        protected Table EventsGrid(ReportSectionBase section, out TextBox time1, out TextBox data1, out TextBox time2, out TextBox data2) =>
            Bind(Grid<Table>(section, 4, NoHeaders, time1 = new TextBox { Value = "=Fields.Date + \" \" + Fields.Time" }, data1 = new TextBox { Value = "=Fields.Event" }, time2 = new TextBox(), data2 = new TextBox()), "EventsData");

        /// <summary>An alarm table of the named member's records: each alarm's label and data.</summary>
        protected Table AlarmGrid(ReportSectionBase section, string member, out TextBox label, out TextBox data) =>
            Bind(Grid<Table>(section, 2, NoHeaders, label = new TextBox { Value = "=Fields.AlarmInfoLabel" }, data = new TextBox { Value = "=Fields.AlarmInfoData" }), member);

        /// <summary>An alarm table of the named member's records: each alarm's data.</summary>
        protected Table AlarmGrid(ReportSectionBase section, string member, out TextBox data) =>
            Bind(Grid<Table>(section, 2, NoHeaders, data = new TextBox { Value = "=Fields.AlarmInfoData" }), member);

        /// <summary>A readings list: date and time headers over their cells.</summary>
        protected Table ListGrid(ReportSectionBase section, out TextBox dateLabel, out TextBox timeLabel, out TextBox dateText, out TextBox timeText) =>
            Grid<Table>(section, 7, new ReportItem[] { dateLabel = new TextBox(), timeLabel = new TextBox() }, dateText = new TextBox(), timeText = new TextBox());

        protected static readonly ReportItem[] NoHeaders = new ReportItem[0];
        #endregion
    }
}
