/*
 * Builds a string from this document and its logger grid by passing both to Export.GetData, which
 * does the conversion.
 */
using System.Data;
using Telerik.WinControls.UI;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Telerik.Reporting;
using Telerik.WinControls.UI.Export;
using Telerik.WinControls.UI.Docking;
using DraveFen.SDK.ImportExport;

namespace DraveFen.DorveLia
{
    public partial class MultiDoc : DocumentBase
    {
        internal string GetDataString()
        {
            // Only LoggerDataGrid is passed as the grid, beside the document itself.
            return Export.GetData(this, LoggerDataGrid);
        }
    }
}
