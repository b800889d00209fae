/*
 * Declares small sealed internal classes. Most hold only one static readonly instance of their own
 * type, created during type initialization. Four classes instead expose mutable static fields: the
 * main Form, a settings Hashtable, a Telerik InstanceReportSource and a logo Bitmap. These start
 * as null, and nothing in these classes assigns them. A few classes add one-line static helpers
 * that read a profile's chart heading, color a chart legend item, index a statistics list, supply
 * UTF-8 encoding or return an axis's major grid. None of the classes shares state with another.
 */
using System.Windows.Forms;
using Telerik.Reporting;

namespace Singletons
{
	internal sealed class SharedHolderA
	{
		/// <summary>
		/// The class is sealed and cannot be derived from, so protected internal gives no wider
		/// access here than internal would.
		/// </summary>
		protected internal static readonly SharedHolderA Shared = new SharedHolderA();
	}

	internal sealed class FolderPathTrimmer
	{
		internal static readonly FolderPathTrimmer Instance = new FolderPathTrimmer();
	}

	internal sealed class FileCopier
	{
		internal static readonly FileCopier Instance = new FileCopier();
	}

	internal sealed class MainFormHolder
	{
		/// <summary>
		/// Not readonly and not synchronized. It reads as null until some code assigns it, so every
		/// reader has to allow for null.
		/// </summary>
		internal static Form MainForm = null;
	}

	internal sealed class PortFormatter
	{
		internal static readonly PortFormatter Instance = new PortFormatter();
	}

	internal sealed class GridColumnHeaderSetter
	{
		protected internal static readonly GridColumnHeaderSetter Shared = new GridColumnHeaderSetter();
	}

	internal sealed class ViewerFlagSetterFour
	{
		protected internal static readonly ViewerFlagSetterFour Shared = new ViewerFlagSetterFour();
	}

	internal sealed class CheckBoxFactory
	{
		internal static readonly CheckBoxFactory Instance = new CheckBoxFactory();
	}

	internal sealed class SettingsFormContext
	{
		internal static readonly SettingsFormContext Instance = new SettingsFormContext();
	}

	internal sealed class UnitLabelProvider
	{
		protected internal static readonly UnitLabelProvider Shared = new UnitLabelProvider();
		// The chart heading setting (Settings.SaveFields stores it), for Document.ChartTitles's title
		internal static string GetLabel(DraveFen.DorveLia.UserProfile profile) => profile.ChartOptions.DefaultChartHeading;
	}

	internal sealed class ChannelSelectionBinder
	{
		protected internal static readonly ChannelSelectionBinder Shared = new ChannelSelectionBinder();
	}

	internal sealed class DropDownAccessor
	{
		protected internal static readonly DropDownAccessor Shared = new DropDownAccessor();
	}

	internal sealed class ControlVisibility
	{
		protected internal static readonly ControlVisibility Shared = new ControlVisibility();

		/// <summary>
		/// Shared and Instance are two separate objects made by two constructor calls, so a
		/// reference comparison between them returns false.
		/// </summary>
		internal static readonly ControlVisibility Instance = new ControlVisibility();
	}

	internal sealed class LegendItemCellsOps
	{
		protected internal static readonly LegendItemCellsOps Shared = new LegendItemCellsOps();
		/// <summary>
		/// Sets the legend item's own color, which changes how it is drawn in the legend. A null
		/// item throws NullReferenceException.
		/// </summary>
		internal static void Invoke(global::System.Windows.Forms.DataVisualization.Charting.LegendItem item, global::System.Drawing.Color color) => item.Color = color;
	}

	internal sealed class StatisticsIndexer
	{
		protected internal static readonly StatisticsIndexer Shared = new StatisticsIndexer();
		/// <summary>
		/// Uses the List indexer directly and has no bounds check. For a list with Count 3, indexes
		/// 0 to 2 work, while 3 or -1 throws ArgumentOutOfRangeException.
		/// </summary>
		internal static global::DraveFen.SDK.DraveFenIO.Statistics Invoke(global::System.Collections.Generic.List<global::DraveFen.SDK.DraveFenIO.Statistics> statistics, int index) => statistics[index];
	}

	internal sealed class ProfileDateReader
	{
		protected internal static readonly ProfileDateReader Shared = new ProfileDateReader();
	}

	internal sealed class SettingsTableHolder
	{
		/// <summary>
		/// Null until assigned, so any lookup before that throws NullReferenceException. Once it is
		/// set, a missing key gives null instead of an exception, because that is how Hashtable's
		/// indexer behaves.
		/// </summary>
		internal static global::System.Collections.Hashtable SettingsTable = null;
	}

	internal sealed class CheckedSetter
	{
		protected internal static readonly CheckedSetter Shared = new CheckedSetter();
	}

	internal sealed class PageSettingsPaperSizesAccessor
	{
		protected internal static readonly PageSettingsPaperSizesAccessor Shared = new PageSettingsPaperSizesAccessor();
	}

	internal sealed class SignatureCounter
	{
		protected internal static readonly SignatureCounter Shared = new SignatureCounter();
	}

	internal sealed class ControlEnabledSetter
	{
		protected internal static readonly ControlEnabledSetter Shared = new ControlEnabledSetter();
	}

	internal sealed class FileNameExtractor
	{
		protected internal static readonly FileNameExtractor Shared = new FileNameExtractor();
	}

	internal sealed class LeftEdgeReader
	{
		protected internal static readonly LeftEdgeReader Shared = new LeftEdgeReader();
	}

	internal sealed class ClipboardOrLogWriter
	{
		protected internal static readonly ClipboardOrLogWriter Shared = new ClipboardOrLogWriter();
	}

	internal sealed class DocumentFinder
	{
		protected internal static readonly DocumentFinder Shared = new DocumentFinder();
	}

	internal sealed class EncodingSource
	{
		internal static readonly EncodingSource Instance = new EncodingSource();
		/// <summary>
		/// Returns the shared Encoding.UTF8 instance, whose preamble is the UTF-8 byte order mark.
		/// Writers that emit a preamble will put it at the start of their output.
		/// </summary>
		internal static global::System.Text.Encoding Format() => global::System.Text.Encoding.UTF8;
	}

	internal sealed class HandleEndTimeReader
	{
		protected internal static readonly HandleEndTimeReader Shared = new HandleEndTimeReader();
	}

	internal sealed class MenuItemInsertionService
	{
		protected internal static readonly MenuItemInsertionService Shared = new MenuItemInsertionService();
	}

	internal sealed class ReportSourceHolder
	{
		/// <summary>
		/// The report source is null until assigned, so a viewer that reads it earlier has no
		/// report to show.
		/// </summary>
		internal static InstanceReportSource ReportSource = null;
	}

	internal sealed class TitleCollectionClearer
	{
		protected internal static readonly TitleCollectionClearer Shared = new TitleCollectionClearer();
	}

	internal sealed class ControlBringToFront
	{
		internal static readonly ControlBringToFront Instance = new ControlBringToFront();

		/// <summary>
		/// As in ControlVisibility, this class has both an Instance and a Shared field, and they
		/// refer to different objects.
		/// </summary>
		protected internal static readonly ControlBringToFront Shared = new ControlBringToFront();
	}

	internal sealed class LogoImageHolder
	{
		/// <summary>
		/// Holds the bitmap as a plain static field that starts as null. Whoever sets it decides
		/// when it is replaced.
		/// </summary>
		internal static global::System.Drawing.Bitmap LogoImage = null;
	}

	internal sealed class AxisLabelStyles
	{
		protected internal static readonly AxisLabelStyles Shared = new AxisLabelStyles();
		/// <summary>
		/// Returns the axis's major grid, not its minor grid. A null axis throws
		/// NullReferenceException.
		/// </summary>
		internal static global::System.Windows.Forms.DataVisualization.Charting.Grid GetGrid(global::System.Windows.Forms.DataVisualization.Charting.Axis axis) => axis.MajorGrid;
	}

	internal sealed class ResourceApplier
	{
		protected internal static readonly ResourceApplier Shared = new ResourceApplier();
	}

	internal sealed class ControlFinder
	{
		protected internal static readonly ControlFinder Shared = new ControlFinder();
	}

	internal sealed class CellRowRemover
	{
		protected internal static readonly CellRowRemover Shared = new CellRowRemover();
	}

	/// <summary>
	/// Exposes its instance under the name Instance rather than Shared. Both names are used in this
	/// file, so check which one a class declares before referring to it.
	/// </summary>
	internal sealed class TimerFactory
	{
		internal static readonly TimerFactory Instance = new TimerFactory();
	}

	internal sealed class MessageDisplay
	{
		internal static readonly MessageDisplay Instance = new MessageDisplay();
	}

	internal sealed class CellFormattingBinder
	{
		protected internal static readonly CellFormattingBinder Shared = new CellFormattingBinder();
	}
}
