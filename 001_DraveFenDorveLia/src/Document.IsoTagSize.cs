/*
 * Fits an iS0TagReport to the printable width of its page. It works out one content width from the
 * paper size, the orientation and the margins, then sizes and places the report's text boxes,
 * chart images and table columns from that width. Most widths are either the content width minus a
 * fixed pixel amount, or that remainder divided by a constant, so items grow with the page while
 * the fixed parts stay put. The content width is kept in previouswidth, and on later calls a
 * change in width sets reportneedsrefresh.
 */
using Telerik.Reporting;
using Drawing = Telerik.Reporting.Drawing;
using Singletons;

namespace DraveFen.DorveLia
{
	public partial class Document : DocumentBase
	{
		/// <summary>
		/// Paper size, margins and orientation are all read from TabReport's page settings, so
		/// those must be set before this runs.
		/// </summary>
		private void ReportAdjustSize(iS0TagReport TabReport)
		{
			Drawing.Unit contentWidth, leftMargin, rightMargin, newWidth;
			Drawing.PointU labelLocation, tableLocation;
			// In portrait the paper width is the starting width; the landscape branch below
			// replaces it.
			Drawing.SizeU reportSize = PageSettingsPaperSizeGetter.Invoke(ReportPageSettingsGetter.Invoke(TabReport));
			contentWidth = SizeUWidthGetter.Apply(ref reportSize);
			leftMargin = MarginsULeftGetter.Invoke(PageSettingsMarginsGetter.Invoke(ReportPageSettingsGetter.Invoke(TabReport)));
			rightMargin = MarginsURightGetter.Invoke(PageSettingsMarginsGetter.Invoke(ReportPageSettingsGetter.Invoke(TabReport)));
			MarginsUTopGetter.Invoke(PageSettingsMarginsGetter.Invoke(ReportPageSettingsGetter.Invoke(TabReport)));
			MarginsUBottomGetter.Invoke(PageSettingsMarginsGetter.Invoke(ReportPageSettingsGetter.Invoke(TabReport)));
			// In landscape the paper's height runs across the page, so the height is used as the
			// width to divide up.
			if (PageSettingsLandscapeGetter.Invoke(ReportPageSettingsGetter.Invoke(TabReport)))
			{
				reportSize = PageSettingsPaperSizeGetter.Invoke(ReportPageSettingsGetter.Invoke(TabReport));
				contentWidth = HeightReader.Apply(ref reportSize);
			}

			// Content width is the paper width minus both side margins. For example, 8.5in paper
			// with 0.75in margins gives 7in in portrait, and 11in paper height minus 1.5in gives
			// 9.5in in landscape.
			newWidth = UnitDifference.Apply(UnitDifference.Apply(contentWidth, leftMargin), rightMargin);
			ReportSizeSetter.Invoke(TabReport, newWidth);
			// These widths are the content width minus a fixed pixel allowance, so each box's
			// right edge follows the page edge.
			ReportItemWidthSetter.Invoke(TabReport.DownloadedTextBox, UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10076))));
			ReportItemWidthSetter.Invoke(TabReport.ReadingsTimeZone, UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10080))));
			IsoTagReportTimeZoneAutoSize.Invoke(TabReport);
			ReportItemWidthSetter.Invoke(TabReport.RecorderInfoText, UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10084))));
			// Each chart gets its size mode first, then the full content width, then a height
			// equal to that width times a constant. This keeps the chart's proportions: a 7in
			// width and a ratio r give a height of 7r inches.
			ImageSizeModeSetter.Invoke(TabReport.LoggerChartImage, (Drawing.ImageSizeMode)ConstantTable.GetEnumValue(10088));
			ReportItemWidthSetter.Invoke(TabReport.LoggerChartImage, newWidth);
			ReportItemHeightSetter.Invoke(TabReport.LoggerChartImage, UnitMultiplyByDouble.Apply(newWidth, ConstantTable.GetDouble(10092)));
			ImageSizeModeSetter.Invoke(TabReport.DayChartImage, (Drawing.ImageSizeMode)ConstantTable.GetEnumValue(10100));
			ReportItemWidthSetter.Invoke(TabReport.DayChartImage, newWidth);
			// The day chart's height must be set here, before the notes box below is placed from
			// it.
			ReportItemHeightSetter.Invoke(TabReport.DayChartImage, UnitMultiplyByDouble.Apply(newWidth, ConstantTable.GetDouble(10104)));
			ReportItemWidthSetter.Invoke(TabReport.ReceiverNotesBox, UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10112))));
			// A nonzero length means there are notes to print; this choice sets both the section
			// height and the notes box state.
			if (StringLengthGetter.Invoke(ReceiverNotes) != 0)
			{
				// With notes, the section gets its own fixed pixel height, and the notes box is
				// placed to start exactly where the day chart ends (its Y plus its height).
				ReportSectionHeightSetter.Invoke(TabReport.DayChartSection, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10116)));
				ReportItemBaseVisibleSetter.Invoke(TabReport.ReceiverNotesBox, ConstantTable.GetEnumValue(10120) != 0);
				HtmlTextSetter.Invoke(TabReport.ReceiverNotesBox, ReceiverNotes);
				Drawing.PointU chartLocation = ReportItemLocationGetter.Invoke(TabReport.DayChartImage);
				ReportItemTopSetter.Invoke(TabReport.ReceiverNotesBox, UnitSum.Apply(PointUYGetter.Apply(ref chartLocation), ReportItemHeightGetter.Invoke(TabReport.DayChartImage)));
			}
			else
			{
				ReportItemBaseVisibleSetter.Invoke(TabReport.ReceiverNotesBox, ConstantTable.GetEnumValue(10124) != 0);
				ReportSectionHeightSetter.Invoke(TabReport.DayChartSection, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10128)));
			}

			// Start, end and step of the column loop all come from the constant table; the one
			// index excluded below keeps its width as it is.
			for (int i = ConstantTable.GetEnumValue(10132); i < ConstantTable.GetEnumValue(10168); i = i + ConstantTable.GetEnumValue(10164))
			{
				if (i != ConstantTable.GetEnumValue(10136))
				{
					// Each body column and the header item of the matching column group get the
					// content width minus a fixed pixel amount, divided by a constant. The columns
					// share that remainder and widen with the page.
					TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.EventsTable)), i), UnitDivideByDouble.Apply(UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10140))), ConstantTable.GetDouble(10144)));
					ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.EventsTable), i)), UnitDivideByDouble.Apply(UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10152))), ConstantTable.GetDouble(10156)));
				}
			}

			// The event data text boxes use the same remainder-over-divisor formula, so they match
			// the event table's columns.
			ReportItemWidthSetter.Invoke(TabReport.EventsDataText1, UnitDivideByDouble.Apply(UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10172))), ConstantTable.GetDouble(10176)));
			ReportItemWidthSetter.Invoke(TabReport.EventsDataText2, UnitDivideByDouble.Apply(UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10184))), ConstantTable.GetDouble(10188)));
			// Each new font size is the current size minus a fixed number of points. A repeat
			// would shrink it again, so this step runs only while the report is not loaded and on
			// the first load.
			if (!ReportLoaded && firstload)
			{
				FontSizeSetter.Invoke(ReportStyleFontGetter.Invoke(ReportItemBaseStyleGetter.Invoke(TabReport.EventsTimeText1)), UnitDifference.Apply(ReportFontSizeGetter.Invoke(ReportStyleFontGetter.Invoke(ReportItemBaseStyleGetter.Invoke(TabReport.EventsTimeText1))), UnitFromPoints.Apply(ConstantTable.GetEnumValue(10196))));
				FontSizeSetter.Invoke(ReportStyleFontGetter.Invoke(ReportItemBaseStyleGetter.Invoke(TabReport.EventsDataText1)), UnitDifference.Apply(ReportFontSizeGetter.Invoke(ReportStyleFontGetter.Invoke(ReportItemBaseStyleGetter.Invoke(TabReport.EventsDataText1))), UnitFromPoints.Apply(ConstantTable.GetEnumValue(10200))));
				FontSizeSetter.Invoke(ReportStyleFontGetter.Invoke(ReportItemBaseStyleGetter.Invoke(TabReport.EventsTimeText2)), UnitDifference.Apply(ReportFontSizeGetter.Invoke(ReportStyleFontGetter.Invoke(ReportItemBaseStyleGetter.Invoke(TabReport.EventsTimeText2))), UnitFromPoints.Apply(ConstantTable.GetEnumValue(10204))));
				FontSizeSetter.Invoke(ReportStyleFontGetter.Invoke(ReportItemBaseStyleGetter.Invoke(TabReport.EventsDataText2)), UnitDifference.Apply(ReportFontSizeGetter.Invoke(ReportStyleFontGetter.Invoke(ReportItemBaseStyleGetter.Invoke(TabReport.EventsDataText2))), UnitFromPoints.Apply(ConstantTable.GetEnumValue(10208))));
			}

			// Vertical chain: the events label starts at the notes box's bottom and the events
			// table at the label's bottom. Each top depends on the item above, so this order must
			// stay.
			ReportItemTopSetter.Invoke(TabReport.EventsInfoLabel, ReportItemBottomGetter.Invoke(TabReport.ReceiverNotesBox));
			ReportItemWidthSetter.Invoke(TabReport.EventsTable, UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10212))));
			ReportItemTopSetter.Invoke(TabReport.EventsTable, ReportItemBottomGetter.Invoke(TabReport.EventsInfoLabel));
			// The source line is built from a resource format string, a further string resource
			// and the document's file name taken from its full path.
			ReportTextBoxValueSetter.Invoke(TabReport.SourceTextBox, StringConcatThree.FormatMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(22379)), StringResources.GetString(17924), PathGetFileName.Apply(PathGetFullPath.Apply(DocumentName))));
			ReportItemWidthSetter.Invoke(TabReport.SourceTextBox, newWidth);
			// The page number label's width is the content width minus its own left offset, so it
			// ends at the content's right edge.
			ReportItemWidthSetter.Invoke(TabReport.PageNumberLabel, UnitDifference.Apply(newWidth, ReportItemLeftGetter.Invoke(TabReport.PageNumberLabel)));
			// The low and high alarm tables size one body column, one column-group header item and
			// one data text box each, all by the shared remainder-over-divisor formula.
			TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.LowAlarmTable)), ConstantTable.GetEnumValue(10216)), UnitDivideByDouble.Apply(UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10220))), ConstantTable.GetDouble(10224)));
			ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.LowAlarmTable), ConstantTable.GetEnumValue(10232))), UnitDivideByDouble.Apply(UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10236))), ConstantTable.GetDouble(10240)));
			ReportItemWidthSetter.Invoke(TabReport.LowAlarmDataText, UnitDivideByDouble.Apply(UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10248))), ConstantTable.GetDouble(10252)));
			TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.HighAlarmTable)), ConstantTable.GetEnumValue(10260)), UnitDivideByDouble.Apply(UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10264))), ConstantTable.GetDouble(10268)));
			ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.HighAlarmTable), ConstantTable.GetEnumValue(10276))), UnitDivideByDouble.Apply(UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10280))), ConstantTable.GetDouble(10284)));
			ReportItemWidthSetter.Invoke(TabReport.HighAlarmDataText, UnitDivideByDouble.Apply(UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10292))), ConstantTable.GetDouble(10296)));
			// The high alarm label copies the low alarm label's location, including its Y, and
			// only its X is replaced by a fraction of the content width. This lines the two up
			// side by side.
			labelLocation = ReportItemLocationGetter.Invoke(TabReport.LowAlarmLabel);
			PointUXSetter.Apply(ref labelLocation, UnitDivideByDouble.Apply(newWidth, ConstantTable.GetDouble(10304)));
			ReportItemLocationSetter.Invoke(TabReport.HighAlarmLabel, labelLocation);
			// The high alarm table is placed the same way relative to the low alarm table.
			tableLocation = ReportItemLocationGetter.Invoke(TabReport.LowAlarmTable);
			PointUXSetter.Apply(ref tableLocation, UnitDivideByDouble.Apply(newWidth, ConstantTable.GetDouble(10312)));
			ReportItemLocationSetter.Invoke(TabReport.HighAlarmTable, tableLocation);
			// The visibility and fixed width of one config column group are set only while the
			// report is not yet loaded.
			if (!ReportLoaded)
			{
				TableGroupVisibleSetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.ConfigTable), ConstantTable.GetEnumValue(10320)), ConstantTable.GetEnumValue(10324) != 0);
				ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.ConfigTable), ConstantTable.GetEnumValue(10328))), UnitFromPixels.Apply(ConstantTable.GetEnumValue(10332)));
			}

			// This config column and its header get fixed pixel widths that do not scale with the
			// page; the loop below scales the remaining columns.
			TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.ConfigTable)), ConstantTable.GetEnumValue(10336)), UnitFromPixels.Apply(ConstantTable.GetEnumValue(10340)));
			ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.ConfigTable), ConstantTable.GetEnumValue(10344))), UnitFromPixels.Apply(ConstantTable.GetEnumValue(10348)));
			// The loop bounds and step come from the constant table, and each config column in
			// range gets the scaled width.
			for (int configIndex = ConstantTable.GetEnumValue(10352); configIndex < ConstantTable.GetEnumValue(10384); configIndex = configIndex + ConstantTable.GetEnumValue(10380))
			{
				TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.ConfigTable)), configIndex), UnitDivideByDouble.Apply(UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10356))), ConstantTable.GetDouble(10360)));
				ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.ConfigTable), configIndex)), UnitDivideByDouble.Apply(UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10368))), ConstantTable.GetDouble(10372)));
			}

			// The config label keeps a fixed pixel width, while the data and alarm texts scale
			// with the content width.
			ReportItemWidthSetter.Invoke(TabReport.ConfigLabelText, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10388)));
			ReportItemWidthSetter.Invoke(TabReport.ConfigDataText, UnitDivideByDouble.Apply(UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10392))), ConstantTable.GetDouble(10396)));
			ReportItemWidthSetter.Invoke(TabReport.TempAlarmText, UnitDivideByDouble.Apply(UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10404))), ConstantTable.GetDouble(10408)));
			// The recordings table follows the config table's pattern: one fixed-width column and
			// header, then a loop of scaled columns.
			TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.RecordingsTable)), ConstantTable.GetEnumValue(10416)), UnitFromPixels.Apply(ConstantTable.GetEnumValue(10420)));
			ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.RecordingsTable), ConstantTable.GetEnumValue(10424))), UnitFromPixels.Apply(ConstantTable.GetEnumValue(10428)));
			for (int recordIndex = ConstantTable.GetEnumValue(10432); recordIndex < ConstantTable.GetEnumValue(10464); recordIndex = recordIndex + ConstantTable.GetEnumValue(10460))
			{
				TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.RecordingsTable)), recordIndex), UnitDivideByDouble.Apply(UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10436))), ConstantTable.GetDouble(10440)));
				ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.RecordingsTable), recordIndex)), UnitDivideByDouble.Apply(UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10448))), ConstantTable.GetDouble(10452)));
			}

			// The record label is fixed; the record and temperature texts scale like the table
			// columns they sit beside.
			ReportItemWidthSetter.Invoke(TabReport.RecordsLabelText, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10468)));
			ReportItemWidthSetter.Invoke(TabReport.RecordsDataText, UnitDivideByDouble.Apply(UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10472))), ConstantTable.GetDouble(10476)));
			ReportItemWidthSetter.Invoke(TabReport.TempLabelText, UnitDivideByDouble.Apply(UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10484))), ConstantTable.GetDouble(10488)));
			ReportItemWidthSetter.Invoke(TabReport.TempDataText, UnitDivideByDouble.Apply(UnitDifference.Apply(newWidth, UnitFromPixels.Apply(ConstantTable.GetEnumValue(10496))), ConstantTable.GetDouble(10500)));

			// After the first load, a content width that differs from the last one stored sets
			// reportneedsrefresh from a constant flag; an unchanged width leaves it as it was.
			if (!firstload)
			{
				if (UnitNotEqual.Apply(previouswidth, newWidth))
				{
					reportneedsrefresh = ConstantTable.GetEnumValue(10508) != 0;
				}

				previouswidth = newWidth;
				return;
			}

			// On the first load the width is only recorded, giving later calls a value to compare
			// against.
			previouswidth = newWidth;
		}
	}
}
