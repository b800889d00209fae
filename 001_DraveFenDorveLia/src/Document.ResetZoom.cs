/*
 * Returns the logger chart's "Default" area to its unzoomed view on the X, Y and secondary Y axes,
 * and empties the zoom stack.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using MimeKit;
using Telerik.WinControls.UI.Docking;
using Telerik.WinControls.UI;
using Telerik.Licensing;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Gmail.v1;
using Google.Apis.Gmail.v1.Data;
using Google.Apis.Util.Store;
using Google.Apis.Services;
using System.Web;
using Telerik.WinControls.RichTextEditor.UI;
using Google;
using System.Data.OleDb;
using System.ComponentModel.Design;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        internal void ResetZoom(bool AllCharts = false)
        {
            ChartArea ca = LoggerChartView.ChartAreas["Default"];
            ca.AxisX.ScaleView.ZoomReset();
            ca.AxisY.ScaleView.ZoomReset();
            ca.AxisY2.ScaleView.ZoomReset();
            // The stack is cleared only after all three axes are reset.
            zoomstack.Clear();

            // Other charts are refreshed only when AllCharts is true; by default they are left as
            // they are.
            if (AllCharts) {UpdateAllCharts();}
        }
    }
}
