/*
 * Turns the rows of a Telerik RadGridView into tab-separated text and puts it on the Windows
 * clipboard, either for every row of the master template or for the selected rows only. The two
 * context-menu handlers pass the grid held in contextmenuinvoker to CopyAllToClipboard or
 * CopySelected. Both write a header line of visible column titles and then one line per row. They
 * skip columns whose runtime type is GridViewSelectionColumn, format date-time cells with the
 * chart options' formats, and replace two fixed numeric values with string-table text. The result
 * is stored in the clipboard field before it is given to Clipboard.SetDataObject, while
 * SetInspectColor separately recolours a bitmap.
 */
#region Using directives

using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Color = System.Drawing.Color;

#endregion

namespace DraveFen.DorveLia
{

    /// <summary>
    /// Represents the main document in DraveFen Analyzer, where a user of DraveFen Analyzer works on their data.
    /// </summary>
    public partial class Document : DocumentBase
    {

        #region Methods

        /// <summary>
        /// Sets every pixel of the image that is not white to the given color.
        /// </summary>
        /// <param name="Image"></param>
        /// <param name="NewColor"></param>
        private void SetInspectColor(Image Image, Color NewColor)
        {
            // Loop through the images pixels to reset color.
            for (var X = 0; X < Image.Width; X = X + 1)
            {
                for (var Y = 0; Y < Image.Height; Y = Y + 1)
                {
                    // The image is cast to Bitmap at each pixel because GetPixel and SetPixel
                    // exist only on Bitmap.
                    var Color = ((Bitmap) Image).GetPixel(X, Y);
                    // ARGB integers are compared instead of Color values because Color equality
                    // also compares names, and a pixel read back is never the named White. So only
                    // fully opaque white is kept, and any other pixel, including semi-transparent
                    // white, is recoloured.
                    if (Color.ToArgb().Equals(Color.White.ToArgb()) == false)
                    {
                        ((Bitmap) Image).SetPixel(X, Y, NewColor);
                    }
                }
            }
        }

        private void CopyAllClick2(object sender, EventArgs e)
        {
            // contextmenuinvoker is read when the menu item is clicked, so the grid it holds at
            // that moment is the one copied.
            CopyAllToClipboard(contextmenuinvoker);
        }
        
        private void CopyClick2(object sender, EventArgs e)
        {
            CopySelected(contextmenuinvoker);
        }
        

        /// <summary>
        ///     Copy grid view contents onto clipboard, separated by tabs and new lines.
        /// </summary>
        /// <param name="GridView"> Telerik GridView object</param>
        private void CopyAllToClipboard(RadGridView GridView)
        {
            // The text is kept in the clipboard field as well as being placed on the system
            // clipboard, so the field holds the last text copied here.
            clipboard = CopyAllToString(GridView);
            Clipboard.SetDataObject(clipboard);
        }

        /// <summary>
        /// Builds the grid view contents as text, separated by tabs and new lines.
        /// </summary>
        /// <param name="GridView"></param>
        /// <returns></returns>
        private string CopyAllToString(RadGridView GridView)
        {
            var Line = new StringBuilder();

            // Get the column names for the header.
            const double dateFormat = 2958465;
            // The constant's default ToString text in the current culture is what cell text is
            // compared against below. A cell matches only if its value converts to exactly this
            // string; for example, a double 2958465 produces the same text and matches.
            var dateFormatStr = dateFormat.ToString();

            const double dateTimeFormat = 2958465.5833333;
            var dateTimeFormatStr = dateTimeFormat.ToString();


            // Headers follow the order of the master template's column collection. Each written
            // header is followed by a tab, and within it any text equal to string 4113 is replaced
            // by string 17924.
            foreach (var Column in GridView.MasterTemplate.Columns)
            {
                if (Column.IsVisible)
                {
                    // The selection column is recognised by its full type name as text, so a
                    // derived column type with another name is still copied.
                    if (string.Compare(Column.GetType().ToString(), "DraveFen.DorveLia.GridViewSelectionColumn") !=
                        0) // Don't copy selection column
                    {


                        Line.Append(Column.HeaderText.Replace(Singletons.StringTable.GetString(4113),
                            Singletons.StringTable.GetString(17924)) + "\t");
                    }
                }
            }

            Line.Append("\r\n");

            //Running through the rows
            foreach (var Row in GridView.MasterTemplate.Rows)
            {
                // VisibleColumnCount is the index into Row.VisibleCells, while CellsWritten counts
                // only the cells actually appended; both restart for every row.
                var VisibleColumnCount = 0;
                var CellsWritten = 0;

                // One index addresses Row.VisibleCells, and each cell's own column supplies the
                // visibility and type checks for that cell.
                while (VisibleColumnCount < Row.VisibleCells.Count())
                {
                    if (Convert.ToBoolean(Row.VisibleCells[VisibleColumnCount].ColumnInfo.IsVisible))
                    //Ignoring hidden columns
                    {
                        if (string.Compare(Row.VisibleCells[VisibleColumnCount].ColumnInfo.GetType().ToString(),
                                ("DraveFen.DorveLia.GridViewSelectionColumn")) != 0) // Don't copy selection column
                        {
                            // The separator depends on how many cells were written.
                            if (CellsWritten++ > 0)
                            {
                                // Because of the post-increment, the first written cell gets no
                                // leading tab and each later one does, so cells A, B, C become
                                // A\tB\tC.
                                Line.Append("\t");
                            }

                            if (Row.VisibleCells[VisibleColumnCount].ColumnInfo.GetType() ==
                                typeof(GridViewDateTimeColumn))
                            {
                                // Only the column whose Name equals string 27273 gets the date
                                // format alone. Every other date-time column gets the date format,
                                // a space, then the time format.
                                var Format = Row.VisibleCells[VisibleColumnCount].ColumnInfo.Name ==
                                             Singletons.StringTable.GetString(27273)
                                    ? InternalConstants.AppSettings.ChartOptions.DateFormat
                                    : InternalConstants.AppSettings.ChartOptions.DateFormat + " " + InternalConstants.AppSettings.ChartOptions.TimeFormat;
                                // The boxed cell value is unboxed straight to DateTime, so this
                                // branch relies on date-time columns holding DateTime values.
                                var Date = (DateTime) Row.VisibleCells[VisibleColumnCount].Value;
                                Line.Append(Date.ToString(Format));
                            }
                            else if (Convert.ToString(Row.VisibleCells[VisibleColumnCount].Value) == dateFormatStr)
                            {
                                // These constant checks are reached only for columns that are not
                                // date-time columns. A cell whose text equals the first constant's
                                // text is written as string 28496 instead of the number.
                                Line.Append(Singletons.StringTable.GetString(28496));
                            }
                            else if (Convert.ToString(Row.VisibleCells[VisibleColumnCount].Value) == dateTimeFormatStr)
                            {
                                Line.Append(Singletons.StringTable.GetString(17924));
                            }
                            else
                            {
                                // Append(object) writes the value's ToString text. A null value
                                // appends nothing, which leaves an empty field between tabs.
                                Line.Append(Row.VisibleCells[VisibleColumnCount].Value);
                            }
                        }
                    }

                    VisibleColumnCount += 1;
                }

                // Every row ends with CRLF, including the last one, so the copied text ends with a
                // line break.
                Line.Append("\r\n");
            }

            return Line.ToString();
        }



        /// <summary>
        /// Method to copy a subset of grid view contents to clipboard, across a range of selected rows
        /// </summary>
        /// <param name="GridView">GridView</param>
        private void CopySelected(RadGridView GridView)
        {
            // The layout is the same as in CopyAllToString, but the rows come from
            // GridView.SelectedRows instead of the template rows. The header still lists every
            // visible, non-selection column.
            var Line = new StringBuilder();

            // Get the column names for the header.
            const double dateFormat = 2958465;
            var dateFormatStr = dateFormat.ToString();

            const double dateTimeFormat = 2958465.5833333;
            var dateTimeFormatStr = dateTimeFormat.ToString();


            foreach (var Column in GridView.MasterTemplate.Columns)
            {
                if (Column.IsVisible)
                {
                    if (string.Compare(Column.GetType().ToString(), "DraveFen.DorveLia.GridViewSelectionColumn") != 0)
                    {
                        Line.Append(Column.HeaderText.Replace(Singletons.StringTable.GetString(4113),
                            Singletons.StringTable.GetString(17924)) + "\t");
                    }
                }
            }

            Line.Append("\r\n");

            //Running through the rows
            foreach (var Row in GridView.SelectedRows)
            {
                var VisibleColumnCount = 0;
                // Resetting the counter for each row means each selected row starts again without
                // a leading tab.
                var CellsWritten = 0;

                while (VisibleColumnCount < Row.VisibleCells.Count())
                {
                    if (Convert.ToBoolean(Row.VisibleCells[VisibleColumnCount].ColumnInfo.IsVisible))
                    //Ignoring hidden columns
                    {
                        if (string.Compare(Row.VisibleCells[VisibleColumnCount].ColumnInfo.GetType().ToString(),
                                ("DraveFen.DorveLia.GridViewSelectionColumn")) != 0) // Don't copy selection column
                        {
                            if (CellsWritten++ > 0)
                            {
                                Line.Append("\t");
                            }

                            if (Row.VisibleCells[VisibleColumnCount].ColumnInfo.GetType() ==
                                typeof(GridViewDateTimeColumn))
                            {
                                var Format = Row.VisibleCells[VisibleColumnCount].ColumnInfo.Name ==
                                             Singletons.StringTable.GetString(27273)
                                    ? InternalConstants.AppSettings.ChartOptions.DateFormat
                                    : InternalConstants.AppSettings.ChartOptions.DateFormat + " " + InternalConstants.AppSettings.ChartOptions.TimeFormat;
                                var Date = (DateTime) Row.VisibleCells[VisibleColumnCount].Value;
                                Line.Append(Date.ToString(Format));
                            }
                            else if (Convert.ToString(Row.VisibleCells[VisibleColumnCount].Value) == dateFormatStr)
                            {
                                Line.Append(Singletons.StringTable.GetString(28496));
                            }
                            else if (Convert.ToString(Row.VisibleCells[VisibleColumnCount].Value) == dateTimeFormatStr)
                            {
                                Line.Append(Singletons.StringTable.GetString(17924));
                            }
                            else
                            {
                                Line.Append(Row.VisibleCells[VisibleColumnCount].Value);
                            }
                        }
                    }

                    VisibleColumnCount += 1;
                }

                Line.Append("\r\n");
            }

            // Here the text is built inline rather than through CopyAllToString. The clipboard
            // field is still set before SetDataObject, as in CopyAllToClipboard.
            clipboard = Line.ToString();

            Clipboard.SetDataObject(clipboard);
        }
        #endregion

    }
}
