using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using MimeKit;
using Telerik.WinControls.UI.Docking;
using Telerik.WinControls.UI;
using DraveFen.Data;
using DraveFen.Report;
using Telerik.Licensing;
using Telerik.WinControls;
using DraveFen.Helper;
using DraveFen.Responses;
using Telerik.WinControls.Data;
using DraveFen.Properties;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Gmail.v1;
using Google.Apis.Gmail.v1.Data;
using Google.Apis.Util.Store;
using Google.Apis.Services;
using DraveFen.Gmail;
using System.Web;
using Telerik.WinControls.RichTextEditor.UI;
using Google;
using System.Data.OleDb;
using System.ComponentModel.Design;
using DraveFen.Actions;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        /// <summary>
        /// Resets zoom on this chart's X, Y and secondary Y axes; ZoomAllCharts runs only when
        /// AllCharts is true.
        /// </summary>
        internal void ResetZoom(bool AllCharts = false)
        {
            ChartArea ca = LoggerChartView.ChartAreas["Default"];
            // Y2 is reset too, so a secondary scale never stays zoomed.
            ca.AxisX.ScaleView.ZoomReset();
            ca.AxisY.ScaleView.ZoomReset();
            ca.AxisY2.ScaleView.ZoomReset();
            // Clearing the saved history stops later zoom steps from restoring views from before
            // the reset.
            zoomstack.Clear();

            if (AllCharts) {ZoomAllCharts();}
        }
    }
}
