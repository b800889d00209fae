/*
 * Declares part of the main document window, a DocumentBase subclass that holds state for its
 * chart, data grid, day summary, calibration certificate and report pages. The constructor builds
 * a sample test time from a fixed string, copies the version and multi-document settings from R,
 * and sets the thread cultures. It then creates the designer controls. Only after
 * InitializeComponent does it select the chart page and add the print item to the File menu,
 * because those controls do not exist before that call.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing.Printing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.Reporting;

using DraveFen;
using DraveFen.SDK;
using DraveFen.SDK.DraveFenIO;
using DraveFen.DorveLia;
using DraveFen.SDK.ImportExport;
using Telerik.WinControls.Data;
using Telerik.WinControls.Themes;
using Telerik.Reporting.Processing;
using Telerik.Reporting.Drawing;
using Telerik.ReportViewer.WinForms;

namespace DraveFen.DorveLia {
  /// <summary>
  /// Our main window class
  /// </summary>
  public partial class Document:DocumentBase {
    /// <summary>
    /// Size and rendered flag for the day chart; the ints start at 0 and the flag at false until
    /// they are assigned.
    /// </summary>
    private int daychartwidth;
    private int daychartheight;
    private bool dayrendered;
    internal bool ValidTime;

    /// <summary>
    /// Margins and sizes held as Telerik Reporting Unit values, apart from the PaperSize kept
    /// below.
    /// </summary>
    private Unit leftmargin;
    private Unit rightmargin;
    private Unit topmargin;
    private Unit bottommargin;
    private Unit height;
    private Unit width;
    private Unit fullwidth;
    private Unit fullheight;
    private PaperSize papersize;
    /// <summary>
    /// Set once in the constructor from the sample time string.
    /// </summary>
    private DateTime testdate;
    private int datelength, timelength;
    private int columns,rows,tablesize;
    private bool pdfreport=false;

    internal DraveFenHandle LTHandle;

    internal DataTable Readings;
    internal TridDaySummary TridDaySummary;
    internal IsoTagDaySummary IsoTagDaySummary;
    internal CalCertificate CalCertificate;
    internal Comments Comments;
    internal Export Export;
    internal Options Options;
    /// <summary>
    /// A Stack, so the most recently pushed pan/zoom state is the first one popped.
    /// </summary>
    private Stack<PanZoomObject> zoomstack;

    internal bool IsValid;
    internal bool HasHumidity;
    internal bool MultiSensor;
    internal short SensorIndex;
    internal bool Indicator;
    internal FILE_TYPE FileType;
    /// <summary>
    /// Five separate double arrays that stay null until allocated, so reading any of them before
    /// that throws a NullReferenceException.
    /// </summary>
    private double[] minreading,maxreading,currentmin,currentmax,average;
    private int lastpresetreading;
    private int markerinterval;
    private uint loginterval;
    /// <summary>
    /// Index bounds of the zoomed range of readings; both default to 0.
    /// </summary>
    private int firstzoomedreading;
    private int lastzoomedreading;
    private int roweditindex;
    private bool gridediting;
    private bool chartrefresh;
    private bool autosavepdf;
    private DataTable charttable;
    private DataTable gridtable;
    private RadGridView contextmenuinvoker;

    #region Old Annotations
    private List<OldAnnotation> oldannotations;
    #endregion

    #region Designer Stuff
    /// <summary>
    /// Component container used by the designer code and filled in by InitializeComponent.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private RadPageView DocumentView;
    private RadPageViewPage DocumentReport;
    private RadPageViewPage DocumentChart;
    private RadPageViewPage DocumentData;
    private RadPageViewPage DocumentSummary;
    private RadCommandBar ChartCommands;
    private CommandBarRowElement ChartControls;
    private CommandBarStripElement CommandBarChartControls;
    private CommandBarButton ChartControlZoomOut;
    private CommandBarButton ChartControlRealTime;
    private CommandBarButton ChartControlElapsedTime;
    private CommandBarButton ChartControlZoomMarks;
    private CommandBarButton ChartControlZoomPrevious;
    private CommandBarButton ChartControlZoomNext;
    private CommandBarHostItem ChartControlInspectionMarks;
    private CommandBarHostItem ChartControlTempMarks;
    private CommandBarHostItem ChartControlDownloadMarks;
    private CommandBarHostItem ChartControlXGrids;
    private CommandBarHostItem ChartControlYGrids;
    private CommandBarHostItem ChartControlValidated;
    private CommandBarHostItem ChartControlAboveAlert;
    private CommandBarHostItem ChartControlNonAlert;
    private CommandBarHostItem ChartControlBelowAlert;
    private CommandBarToggleButton ChartControlAlertRange;
    private CommandBarButton ChartControlManualScale;
    private CommandBarButton ChartControlDefaultSettings;
    private RadPanel ChartAreaPanel;
    private RadCollapsiblePanel ChartControlsPanel;
    private CommandBarButton ChartControlZoomReadings;
    private CommandBarHostItem ChartControlPauseMarks;
    private RadPageViewPage DocumentDay;
    private ReportViewer LoggerReportView;
    private CommandBarButton ChartControlAnnotate;
    private CommandBarHostItem ChartControlAnnotations;
    private RadCheckBox ChartControlInspectionMarksCheck;
    private RadCheckBox ChartControlTempMarksCheck;
    private RadCheckBox ChartControlDownloadMarksCheck;
    private RadCheckBox ChartControlXGridsCheck;
    private RadCheckBox ChartControlYGridsCheck;
    private RadCheckBox ChartControlValidatedCheck;
    private RadCheckBox ChartControlAboveAlertCheck;
    private RadCheckBox ChartControlNonAlertCheck;
    private RadCheckBox ChartControlBelowAlertCheck;
    private RadCheckBox ChartControlAnnotationsCheck;
    private RadCheckBox ChartControlPauseMarksCheck;
    private ReportViewer CalCertView;
    internal System.Windows.Forms.DataVisualization.Charting.Chart LoggerChartView;
    internal System.Windows.Forms.DataVisualization.Charting.Chart LoggerChartView2;
    private RadButton ReportNotes;
    private RadPageViewPage DocumentDayChart;
    internal System.Windows.Forms.DataVisualization.Charting.Chart DayChartView;
    private RadDropDownList ChartRangeSelect;
    internal RadGridView LoggerDataGrid;
    internal RadGridView LoggerStatisticsGrid;
    internal RadGridView LoggerDaysGrid;
    private RadButton ChartControlsToggle;
    private System.Windows.Forms.ToolTip DocTTControl;
    private RadButton ShowCertificate;
    private System.Windows.Forms.PictureBox CalCertHelp;

    /// <summary>
    /// Legend flags that all default to false.
    /// </summary>
    private bool legendinspect;
    private bool legenddownload;
    private bool legendpaused;
    private bool legendinvalid;
    private bool legendclock;
    private bool legendalarm;
    private bool legendcalibrated;
    private bool legendminmaxclear;

    private SENSOR_SCALE previousscale;

    private bool beyondspec;

    private int rowindex;
    #endregion

    #region Constructors
    public Document() {
      // The ternary only swaps the order of the two middle number fields in the sample string;
      // GetTestDate turns the chosen text into the DateTime stored in testdate.
      testdate=(R.DateFormatTFront?"3:32:32 12-04-2008":"3:32:32 04-12-2008").GetTestDate();
      Version=R.Version;
      // Any nonzero R.MultiDocument value gives true, so 1 and 2 both give true and only 0 gives
      // false.
      MultiDocument=R.MultiDocument!=0;
      // Both culture calls run before InitializeComponent, so the controls are created after the
      // thread culture is set; WindowsCulture is applied second.
      InternalConstants.Culture.SetThisThreadCulture();
      InternalConstants.WindowsCulture.SetThisThreadCulture();
      InitializeComponent();
      InternalConstants.AppIcon.Extract(this);
      // Needs the pages that InitializeComponent builds; with the selection placed here the chart
      // page is the first one shown.
      DocumentView.SelectedPage=DocumentChart;
      AddMenuItem(MenuContainer.File,ReportPrintItem);
      // A new document starts with an empty name.
      DocumentName="";
      // Each new document gets its own ChartOptions and Comments objects.
      GraphOptions=new ChartOptions();
      Comments=new Comments();
    }
    #endregion

    #region Report
    private Unit previouswidth;
    internal bool ReportLoaded;
    private bool selectcolorset;
    /// <summary>
    /// Start and end coordinates kept as Double values; starty2 is a second start y value next to
    /// starty.
    /// </summary>
    private Double startx;
    private Double starty;
    private Double starty2;
    private Double endx, endy;
    private DateTime mousedown;
    private bool mousedowned;
    /// <summary>
    /// Both flags start false.
    /// </summary>
    private bool reportneedsrefresh=false;
    private bool firstload=false;
    #endregion

    private int contentsize;
    private int headersize;
  }
}
