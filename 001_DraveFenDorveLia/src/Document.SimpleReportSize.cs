/*
 * Fits a SimpleReport to its page: it derives a content width from the paper size and margins in
 * the report's page settings, then sizes, scales and places the report's text boxes, tables, chart
 * and notes from that width. Most widths are the content width minus a fixed pixel inset, often
 * scaled by a factor from ConstantTable, so they change with the page size and orientation. The
 * product type from ProductInfo selects between two layouts for the configuration and recordings
 * tables. Fonts are set only on a first load, before ReportLoaded. The chart, events label, events
 * table and notes box are then stacked top to bottom, and the content width is kept in
 * previouswidth so a later call can tell whether the width changed and set reportneedsrefresh.
 */
using Singletons;
using Telerik.Reporting.Drawing;

namespace DraveFen.DorveLia
{

	public partial class Document : DocumentBase
	{
		/// <summary>
		///     Modifies the passed in report so it has the correct contents and size, usually based upon the passed in document
		///     general <paramref name="Display" /> indicates whether the report is to be displayed or printed.
		/// </summary>
		/// <param name="TabReport">The report to adjust</param>
		internal void ReportAdjustSize(SimpleReport TabReport, bool Display = false)
		{
			// Horizontal extent of the page. It starts as the paper width and is replaced by the
			// paper height when the page settings are landscape.
			Unit pageExtent;
			Unit leftMargin;
			Unit rightMargin;
			// Page extent minus the left and right margins; nearly every width below is derived
			// from this value.
			Unit contentWidth;
			// Start point for HighAlarmLabel, copied from LowAlarmLabel and shifted right.
			PointU highLabelLocation;
			// Start point for HighAlarmTable, copied from LowAlarmTable and shifted right in the
			// same way.
			PointU highTableLocation;
			SizeU paperSize;
			if (Display)
			{
				paperSize = PageSettingsPaperSizeGetter.GetPaperSize(ReportPageSettingsGetter.GetPageSettings(TabReport));
				SizeUWidthGetter.Read(ref paperSize);
			}
			else
			{
				paperSize = PageSettingsPaperSizeGetter.GetPaperSize(ReportPageSettingsGetter.GetPageSettings(TabReport));
				SizeUWidthGetter.Read(ref paperSize);
			}
			Unit unit6;
			// Either branch stores the paper width of the report's current page settings in unit6,
			// which seeds pageExtent.
			if (Display)
			{
				paperSize = PageSettingsPaperSizeGetter.GetPaperSize(ReportPageSettingsGetter.GetPageSettings(TabReport));
				unit6 = SizeUWidthGetter.Read(ref paperSize);
			}
			else
			{
				paperSize = PageSettingsPaperSizeGetter.GetPaperSize(ReportPageSettingsGetter.GetPageSettings(TabReport));
				unit6 = SizeUWidthGetter.Read(ref paperSize);
			}
			pageExtent = unit6;
			// Both margins are read fresh from the page settings on each call, so a margin change
			// since the last call is reflected here.
			leftMargin = MarginsULeftGetter.GetLeft(PageSettingsMarginsGetter.GetMargins(ReportPageSettingsGetter.GetPageSettings(TabReport)));
			rightMargin = MarginsURightGetter.GetRight(PageSettingsMarginsGetter.GetMargins(ReportPageSettingsGetter.GetPageSettings(TabReport)));
			MarginsUTopGetter.GetTop(PageSettingsMarginsGetter.GetMargins(ReportPageSettingsGetter.GetPageSettings(TabReport)));
			MarginsUBottomGetter.GetBottom(PageSettingsMarginsGetter.GetMargins(ReportPageSettingsGetter.GetPageSettings(TabReport)));
			// In landscape the paper height, not its width, becomes the horizontal extent that the
			// margins are taken from.
			if (PageSettingsLandscapeGetter.IsLandscape(ReportPageSettingsGetter.GetPageSettings(TabReport)))
			{
				paperSize = PageSettingsPaperSizeGetter.GetPaperSize(ReportPageSettingsGetter.GetPageSettings(TabReport));
				HeightReader.Read(ref paperSize);
				paperSize = PageSettingsPaperSizeGetter.GetPaperSize(ReportPageSettingsGetter.GetPageSettings(TabReport));
				pageExtent = HeightReader.Read(ref paperSize);
			}
			// Example: an 8.5 in extent with 0.5 in left and right margins gives 8.5 − 0.5 − 0.5 =
			// 7.5 in of content width.
			contentWidth = UnitDifference.Subtract(UnitDifference.Subtract(pageExtent, leftMargin), rightMargin);
			// The report itself takes the content width, so no item sized below can be wider than
			// this.
			ReportSizeSetter.SetWidth(TabReport, contentWidth);
			// Each of these text boxes is the content width less its own fixed pixel inset from
			// ConstantTable, which leaves room on its left or right.
			ReportItemWidthSetter.SetWidth(TabReport.DownloadedTextBox, UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31380))));
			ReportItemWidthSetter.SetWidth(TabReport.ReadingsTimeZone, UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31384))));
			// Runs after ReadingsTimeZone has been given its new width.
			SimpleReportTimeZoneAutoSize.UpdateTimeZone(TabReport);
			ReportItemWidthSetter.SetWidth(TabReport.RecorderInfoText, UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31388))));
			// The chart image's size mode is set before its width and height.
			ImageSizeModeSetter.SetSizeMode(TabReport.LoggerChartImage, (ImageSizeMode)ConstantTable.GetEnumValue(31392));
			ReportItemWidthSetter.SetWidth(TabReport.LoggerChartImage, contentWidth);
			// Chart height is the content width times a factor from ConstantTable, so height
			// follows width. For example, a 7.5 in width and a factor of 0.5 give a 3.75 in chart.
			ReportItemHeightSetter.SetHeight(TabReport.LoggerChartImage, UnitMultiplyByDouble.Multiply(contentWidth, ConstantTable.GetDoubleValue(31396)));
			// The notes box width is set in both cases; only its content, growth and the footer
			// and spacer heights depend on whether there are notes.
			ReportItemWidthSetter.SetWidth(TabReport.ReceiverNotesBox, UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31404))));
			// Non-empty notes set a footer height, a CanGrow flag, the HTML value and a Spacer5
			// height. With empty notes the box's value is not set here, and the other three take
			// different values from ConstantTable.
			if (StringLengthGetter.GetLength(ReceiverNotes) != 0)
			{
				ReportSectionHeightSetter.SetHeight(TabReport.LTSimpleFooter, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31408)));
				ReportItemBaseVisibleSetter.SetCanGrow(TabReport.ReceiverNotesBox, ConstantTable.GetEnumValue(31412) != 0);
				HtmlTextSetter.SetValue(TabReport.ReceiverNotesBox, ReceiverNotes);
				ReportItemHeightSetter.SetHeight(TabReport.Spacer5, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31416)));
			}
			else
			{
				ReportItemBaseVisibleSetter.SetCanGrow(TabReport.ReceiverNotesBox, ConstantTable.GetEnumValue(31420) != 0);
				ReportSectionHeightSetter.SetHeight(TabReport.LTSimpleFooter, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31424)));
				ReportItemHeightSetter.SetHeight(TabReport.Spacer5, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31428)));
			}
			// Shows a resource label joined with a second string and the file name of
			// DocumentName's full path, and spans the full content width.
			ReportTextBoxValueSetter.SetValue(TabReport.SourceTextBox, StringConcatThree.FormatMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(22379)), StringResources.GetString(17924), PathGetFileName.Format(PathGetFullPath.Read(DocumentName))));
			ReportItemWidthSetter.SetWidth(TabReport.SourceTextBox, contentWidth);
			// The path line passes DocumentName's directory, not the document itself, through
			// PathGetFileName before joining it with its resource label.
			ReportTextBoxValueSetter.SetValue(TabReport.PathTextBox, StringConcatThree.FormatMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(22211)), StringResources.GetString(20030), PathGetFileName.Format(PathGetDirectoryName.Read(DocumentName))));
			ReportItemWidthSetter.SetWidth(TabReport.PathTextBox, contentWidth);
			// Width is the content width minus the label's own left offset, so its right edge
			// meets the content's right edge. Example: left 5 in of 7.5 in gives 2.5 in.
			ReportItemWidthSetter.SetWidth(TabReport.PageNumberLabel, UnitDifference.Subtract(contentWidth, ReportItemLeftGetter.GetLeft(TabReport.PageNumberLabel)));
			// In the low alarm table one body column, one column group item and the data text box
			// each get (content width − inset) scaled by a double from ConstantTable. Each call
			// has its own inset and factor.
			TableBodyColumnWidthSetter.SetWidth(TableBodyColumnAt.GetItem(TableBodyColumnsGetter.GetColumns(ReportTableBodyGetter.GetBody(TabReport.LowAlarmTable)), ConstantTable.GetEnumValue(31432)), UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31436))), ConstantTable.GetDoubleValue(31440)));
			ReportItemWidthSetter.SetWidth(TableGroupReportItemGetter.GetItem(TableGroupAt.GetItem(ReportTableColumnGroupsGetter.GetItems(TabReport.LowAlarmTable), ConstantTable.GetEnumValue(31448))), UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31452))), ConstantTable.GetDoubleValue(31456)));
			ReportItemWidthSetter.SetWidth(TabReport.LowAlarmDataText, UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31464))), ConstantTable.GetDoubleValue(31468)));
			// The high alarm table gets the same set of width settings as the low alarm table,
			// with its own inset and factor entries.
			TableBodyColumnWidthSetter.SetWidth(TableBodyColumnAt.GetItem(TableBodyColumnsGetter.GetColumns(ReportTableBodyGetter.GetBody(TabReport.HighAlarmTable)), ConstantTable.GetEnumValue(31476)), UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31480))), ConstantTable.GetDoubleValue(31484)));
			ReportItemWidthSetter.SetWidth(TableGroupReportItemGetter.GetItem(TableGroupAt.GetItem(ReportTableColumnGroupsGetter.GetItems(TabReport.HighAlarmTable), ConstantTable.GetEnumValue(31492))), UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31496))), ConstantTable.GetDoubleValue(31500)));
			ReportItemWidthSetter.SetWidth(TabReport.HighAlarmDataText, UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31508))), ConstantTable.GetDoubleValue(31512)));
			// The high alarm label is placed at the low alarm label's position, moved horizontally
			// by a scaled fraction of the content width. It therefore tracks both the low label's
			// position and the page width.
			highLabelLocation = ReportItemLocationGetter.GetLocation(TabReport.LowAlarmLabel);
			// The offset is applied to the local highLabelLocation; it reaches the report only
			// when SetLocation assigns it to HighAlarmLabel.
			PointUXSetter.Offset(ref highLabelLocation, UnitDivideByDouble.Scale(contentWidth, ConstantTable.GetDoubleValue(31520)));
			ReportItemLocationSetter.SetLocation(TabReport.HighAlarmLabel, highLabelLocation);
			// The high alarm table is positioned from the low alarm table the same way, so the two
			// tables stay side by side at any width.
			highTableLocation = ReportItemLocationGetter.GetLocation(TabReport.LowAlarmTable);
			PointUXSetter.Offset(ref highTableLocation, UnitDivideByDouble.Scale(contentWidth, ConstantTable.GetDoubleValue(31528)));
			ReportItemLocationSetter.SetLocation(TabReport.HighAlarmTable, highTableLocation);
			int column;
			// Walks the events table's column indexes from a start value up to an exclusive bound
			// in fixed steps. Each visited column except one is given a width here.
			for (column = ConstantTable.GetEnumValue(31536); column < ConstantTable.GetEnumValue(31572); column += ConstantTable.GetEnumValue(31568))
			{
				// The index skipped here keeps whatever width it already has. Every other visited
				// column gets the same scaled share of the content width.
				if (column != ConstantTable.GetEnumValue(31540))
				{
					// The body column and its column group item get their widths from separate
					// inset and factor entries, so the header and body can be sized independently.
					TableBodyColumnWidthSetter.SetWidth(TableBodyColumnAt.GetItem(TableBodyColumnsGetter.GetColumns(ReportTableBodyGetter.GetBody(TabReport.EventsTable)), column), UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31544))), ConstantTable.GetDoubleValue(31548)));
					ReportItemWidthSetter.SetWidth(TableGroupReportItemGetter.GetItem(TableGroupAt.GetItem(ReportTableColumnGroupsGetter.GetItems(TabReport.EventsTable), column)), UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31556))), ConstantTable.GetDoubleValue(31560)));
				}
			}
			// The two events data text boxes are sized after the column loop, each with its own
			// inset and factor.
			ReportItemWidthSetter.SetWidth(TabReport.EventsDataText1, UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31576))), ConstantTable.GetDoubleValue(31580)));
			ReportItemWidthSetter.SetWidth(TabReport.EventsDataText2, UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31588))), ConstantTable.GetDoubleValue(31592)));
			// Fonts and the alternative table layout are touched only when ReportLoaded is false
			// and firstload is true. Once either changes, later calls leave fonts and column
			// visibility as they are and only recompute sizes.
			if (!this.ReportLoaded && this.firstload)
			{
				// For the product type this branch matches, the configuration, recording and alarm
				// text items get their fonts from this adjustment.
				if ((int)ProductInfoDeviceModelGetter.GetProductType(this.ProductInfo) == ConstantTable.GetEnumValue(31600))
				{
					// Each font size is computed from the shared ReportFontSize minus a point
					// amount from ConstantTable, not from the item's current size. Repeated runs
					// therefore give the same result.
					FontSizeSetter.SetSize(ReportStyleFontGetter.GetFont(ReportItemBaseStyleGetter.GetStyle(TabReport.ConfigLabelText)), UnitDifference.Subtract(InternalConstants.ReportFontSize, UnitFromPoints.ToUnit(ConstantTable.GetEnumValue(31604))));
					FontSizeSetter.SetSize(ReportStyleFontGetter.GetFont(ReportItemBaseStyleGetter.GetStyle(TabReport.ConfigDataText)), UnitDifference.Subtract(InternalConstants.ReportFontSize, UnitFromPoints.ToUnit(ConstantTable.GetEnumValue(31608))));
					FontSizeSetter.SetSize(ReportStyleFontGetter.GetFont(ReportItemBaseStyleGetter.GetStyle(TabReport.TempAlarmText)), UnitDifference.Subtract(InternalConstants.ReportFontSize, UnitFromPoints.ToUnit(ConstantTable.GetEnumValue(31612))));
					FontSizeSetter.SetSize(ReportStyleFontGetter.GetFont(ReportItemBaseStyleGetter.GetStyle(TabReport.HumAlarmText)), UnitDifference.Subtract(InternalConstants.ReportFontSize, UnitFromPoints.ToUnit(ConstantTable.GetEnumValue(31616))));
					FontSizeSetter.SetSize(ReportStyleFontGetter.GetFont(ReportItemBaseStyleGetter.GetStyle(TabReport.RecordsLabelText)), UnitDifference.Subtract(InternalConstants.ReportFontSize, UnitFromPoints.ToUnit(ConstantTable.GetEnumValue(31620))));
					FontSizeSetter.SetSize(ReportStyleFontGetter.GetFont(ReportItemBaseStyleGetter.GetStyle(TabReport.RecordsDataText)), UnitDifference.Subtract(InternalConstants.ReportFontSize, UnitFromPoints.ToUnit(ConstantTable.GetEnumValue(31624))));
					FontSizeSetter.SetSize(ReportStyleFontGetter.GetFont(ReportItemBaseStyleGetter.GetStyle(TabReport.TempLabelText)), UnitDifference.Subtract(InternalConstants.ReportFontSize, UnitFromPoints.ToUnit(ConstantTable.GetEnumValue(31628))));
					FontSizeSetter.SetSize(ReportStyleFontGetter.GetFont(ReportItemBaseStyleGetter.GetStyle(TabReport.TempDataText)), UnitDifference.Subtract(InternalConstants.ReportFontSize, UnitFromPoints.ToUnit(ConstantTable.GetEnumValue(31632))));
					FontSizeSetter.SetSize(ReportStyleFontGetter.GetFont(ReportItemBaseStyleGetter.GetStyle(TabReport.HumLabelText)), UnitDifference.Subtract(InternalConstants.ReportFontSize, UnitFromPoints.ToUnit(ConstantTable.GetEnumValue(31636))));
					FontSizeSetter.SetSize(ReportStyleFontGetter.GetFont(ReportItemBaseStyleGetter.GetStyle(TabReport.HumDataText)), UnitDifference.Subtract(InternalConstants.ReportFontSize, UnitFromPoints.ToUnit(ConstantTable.GetEnumValue(31640))));
					FontSizeSetter.SetSize(ReportStyleFontGetter.GetFont(ReportItemBaseStyleGetter.GetStyle(TabReport.LowAlarmLabelText)), UnitDifference.Subtract(InternalConstants.ReportFontSize, UnitFromPoints.ToUnit(ConstantTable.GetEnumValue(31644))));
					FontSizeSetter.SetSize(ReportStyleFontGetter.GetFont(ReportItemBaseStyleGetter.GetStyle(TabReport.LowAlarmDataText)), UnitDifference.Subtract(InternalConstants.ReportFontSize, UnitFromPoints.ToUnit(ConstantTable.GetEnumValue(31648))));
					FontSizeSetter.SetSize(ReportStyleFontGetter.GetFont(ReportItemBaseStyleGetter.GetStyle(TabReport.HighAlarmLabelText)), UnitDifference.Subtract(InternalConstants.ReportFontSize, UnitFromPoints.ToUnit(ConstantTable.GetEnumValue(31652))));
					FontSizeSetter.SetSize(ReportStyleFontGetter.GetFont(ReportItemBaseStyleGetter.GetStyle(TabReport.HighAlarmDataText)), UnitDifference.Subtract(InternalConstants.ReportFontSize, UnitFromPoints.ToUnit(ConstantTable.GetEnumValue(31656))));
				}
				else
				{
					// For other product types the configuration and recordings tables instead have
					// column groups shown or hidden and fixed pixel widths applied. A flag is true
					// when its ConstantTable entry is nonzero.
					TableGroupVisibleSetter.SetVisible(TableGroupAt.GetItem(ReportTableColumnGroupsGetter.GetItems(TabReport.ConfigTable), ConstantTable.GetEnumValue(31660)), ConstantTable.GetEnumValue(31664) != 0);
					ReportItemWidthSetter.SetWidth(TableGroupReportItemGetter.GetItem(TableGroupAt.GetItem(ReportTableColumnGroupsGetter.GetItems(TabReport.ConfigTable), ConstantTable.GetEnumValue(31668))), UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31672)));
					ReportItemWidthSetter.SetWidth(TableGroupReportItemGetter.GetItem(TableGroupAt.GetItem(ReportTableColumnGroupsGetter.GetItems(TabReport.RecordingsTable), ConstantTable.GetEnumValue(31676))), UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31680)));
					TableGroupVisibleSetter.SetVisible(TableGroupAt.GetItem(ReportTableColumnGroupsGetter.GetItems(TabReport.RecordingsTable), ConstantTable.GetEnumValue(31684)), ConstantTable.GetEnumValue(31688) != 0);
					ReportItemWidthSetter.SetWidth(TableGroupReportItemGetter.GetItem(TableGroupAt.GetItem(ReportTableColumnGroupsGetter.GetItems(TabReport.RecordingsTable), ConstantTable.GetEnumValue(31692))), UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31696)));
					TableGroupVisibleSetter.SetVisible(TableGroupAt.GetItem(ReportTableColumnGroupsGetter.GetItems(TabReport.RecordingsTable), ConstantTable.GetEnumValue(31700)), ConstantTable.GetEnumValue(31704) != 0);
				}
				// The events time and data fonts are set on first load for every product type,
				// again as ReportFontSize minus a point amount.
				FontSizeSetter.SetSize(ReportStyleFontGetter.GetFont(ReportItemBaseStyleGetter.GetStyle(TabReport.EventsTimeText1)), UnitDifference.Subtract(InternalConstants.ReportFontSize, UnitFromPoints.ToUnit(ConstantTable.GetEnumValue(31708))));
				FontSizeSetter.SetSize(ReportStyleFontGetter.GetFont(ReportItemBaseStyleGetter.GetStyle(TabReport.EventsDataText1)), UnitDifference.Subtract(InternalConstants.ReportFontSize, UnitFromPoints.ToUnit(ConstantTable.GetEnumValue(31712))));
				FontSizeSetter.SetSize(ReportStyleFontGetter.GetFont(ReportItemBaseStyleGetter.GetStyle(TabReport.EventsTimeText2)), UnitDifference.Subtract(InternalConstants.ReportFontSize, UnitFromPoints.ToUnit(ConstantTable.GetEnumValue(31716))));
				FontSizeSetter.SetSize(ReportStyleFontGetter.GetFont(ReportItemBaseStyleGetter.GetStyle(TabReport.EventsDataText2)), UnitDifference.Subtract(InternalConstants.ReportFontSize, UnitFromPoints.ToUnit(ConstantTable.GetEnumValue(31720))));
			}
			int configColumn, recordColumn, plainConfigColumn, plainRecordColumn;
			// This check is separate from the first-load one above and runs on every call. It
			// picks which widths and heights the configuration, recordings and alarm tables
			// receive.
			if ((int)ProductInfoDeviceModelGetter.GetProductType(this.ProductInfo) == ConstantTable.GetEnumValue(31724))
			{
				// Each configuration column in the stepped range gets a scaled share of (content
				// width − inset) plus a pixel extra. One index, identified by the equality test,
				// receives a different extra from the rest.
				for (configColumn = ConstantTable.GetEnumValue(31728); configColumn < ConstantTable.GetEnumValue(31784); configColumn += ConstantTable.GetEnumValue(31780))
				{
					// Example: if 600 px remain after the inset and the factor yields a quarter, a
					// column gets 150 px plus its chosen extra.
					TableBodyColumnWidthSetter.SetWidth(TableBodyColumnAt.GetItem(TableBodyColumnsGetter.GetColumns(ReportTableBodyGetter.GetBody(TabReport.ConfigTable)), configColumn), UnitSum.Add(UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31732))), ConstantTable.GetDoubleValue(31736)), UnitFromPixels.ToUnit(configColumn == ConstantTable.GetEnumValue(31744) ? ConstantTable.GetEnumValue(31752) : ConstantTable.GetEnumValue(31748))));
					ReportItemWidthSetter.SetWidth(TableGroupReportItemGetter.GetItem(TableGroupAt.GetItem(ReportTableColumnGroupsGetter.GetItems(TabReport.ConfigTable), configColumn)), UnitSum.Add(UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31756))), ConstantTable.GetDoubleValue(31760)), UnitFromPixels.ToUnit(configColumn == ConstantTable.GetEnumValue(31768) ? ConstantTable.GetEnumValue(31776) : ConstantTable.GetEnumValue(31772))));
				}
				// The configuration data text and the two alarm texts follow the same
				// inset-and-factor pattern. The alarm texts also add a fixed pixel amount.
				ReportItemWidthSetter.SetWidth(TabReport.ConfigDataText, UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31788))), ConstantTable.GetDoubleValue(31792)));
				ReportItemWidthSetter.SetWidth(TabReport.TempAlarmText, UnitSum.Add(UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31800))), ConstantTable.GetDoubleValue(31804)), UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31812))));
				ReportItemWidthSetter.SetWidth(TabReport.HumAlarmText, UnitSum.Add(UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31816))), ConstantTable.GetDoubleValue(31820)), UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31828))));
				// One configuration body row and its label and data items get fixed pixel heights.
				// These do not depend on the page width.
				TableBodyRowHeightSetter.SetHeight(TableBodyRowAt.GetItem(TableBodyRowsGetter.GetRows(ReportTableBodyGetter.GetBody(TabReport.ConfigTable)), ConstantTable.GetEnumValue(31832)), UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31836)));
				ReportItemHeightSetter.SetHeight(TabReport.ConfigLabelText, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31840)));
				ReportItemHeightSetter.SetHeight(TabReport.ConfigDataText, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31844)));
				ReportItemHeightSetter.SetHeight(TabReport.TempAlarmText, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31848)));
				ReportItemHeightSetter.SetHeight(TabReport.HumAlarmText, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31852)));
				// Recording columns also get a share of the width plus an extra. The extra depends
				// on whether the index is a multiple of a ConstantTable value, so it can alternate
				// between neighbouring columns.
				for (recordColumn = ConstantTable.GetEnumValue(31856); recordColumn < ConstantTable.GetEnumValue(31912); recordColumn += ConstantTable.GetEnumValue(31908))
				{
					TableBodyColumnWidthSetter.SetWidth(TableBodyColumnAt.GetItem(TableBodyColumnsGetter.GetColumns(ReportTableBodyGetter.GetBody(TabReport.RecordingsTable)), recordColumn), UnitSum.Add(UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31860))), ConstantTable.GetDoubleValue(31864)), UnitFromPixels.ToUnit(recordColumn % ConstantTable.GetEnumValue(31872) == 0 ? ConstantTable.GetEnumValue(31880) : ConstantTable.GetEnumValue(31876))));
					ReportItemWidthSetter.SetWidth(TableGroupReportItemGetter.GetItem(TableGroupAt.GetItem(ReportTableColumnGroupsGetter.GetItems(TabReport.RecordingsTable), recordColumn)), UnitSum.Add(UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31884))), ConstantTable.GetDoubleValue(31888)), UnitFromPixels.ToUnit(recordColumn % ConstantTable.GetEnumValue(31896) == 0 ? ConstantTable.GetEnumValue(31904) : ConstantTable.GetEnumValue(31900))));
				}
				// The recordings data, temperature and humidity texts get scaled widths. The data
				// texts also add a fixed pixel amount.
				ReportItemWidthSetter.SetWidth(TabReport.RecordsDataText, UnitSum.Add(UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31916))), ConstantTable.GetDoubleValue(31920)), UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31928))));
				ReportItemWidthSetter.SetWidth(TabReport.TempLabelText, UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31932))), ConstantTable.GetDoubleValue(31936)));
				ReportItemWidthSetter.SetWidth(TabReport.TempDataText, UnitSum.Add(UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31944))), ConstantTable.GetDoubleValue(31948)), UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31956))));
				ReportItemWidthSetter.SetWidth(TabReport.HumLabelText, UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31960))), ConstantTable.GetDoubleValue(31964)));
				ReportItemWidthSetter.SetWidth(TabReport.HumDataText, UnitSum.Add(UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31972))), ConstantTable.GetDoubleValue(31976)), UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31984))));
				// Fixed pixel heights for the recordings row and its text items.
				TableBodyRowHeightSetter.SetHeight(TableBodyRowAt.GetItem(TableBodyRowsGetter.GetRows(ReportTableBodyGetter.GetBody(TabReport.RecordingsTable)), ConstantTable.GetEnumValue(31988)), UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31992)));
				ReportItemHeightSetter.SetHeight(TabReport.RecordsLabelText, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(31996)));
				ReportItemHeightSetter.SetHeight(TabReport.RecordsDataText, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32000)));
				ReportItemHeightSetter.SetHeight(TabReport.TempLabelText, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32004)));
				ReportItemHeightSetter.SetHeight(TabReport.TempDataText, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32008)));
				ReportItemHeightSetter.SetHeight(TabReport.HumLabelText, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32012)));
				ReportItemHeightSetter.SetHeight(TabReport.HumDataText, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32016)));
				// One row in each alarm table, with its label and data text, gets a fixed pixel
				// height.
				TableBodyRowHeightSetter.SetHeight(TableBodyRowAt.GetItem(TableBodyRowsGetter.GetRows(ReportTableBodyGetter.GetBody(TabReport.LowAlarmTable)), ConstantTable.GetEnumValue(32020)), UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32024)));
				ReportItemHeightSetter.SetHeight(TabReport.LowAlarmLabelText, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32028)));
				ReportItemHeightSetter.SetHeight(TabReport.LowAlarmDataText, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32032)));
				TableBodyRowHeightSetter.SetHeight(TableBodyRowAt.GetItem(TableBodyRowsGetter.GetRows(ReportTableBodyGetter.GetBody(TabReport.HighAlarmTable)), ConstantTable.GetEnumValue(32036)), UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32040)));
				ReportItemHeightSetter.SetHeight(TabReport.HighAlarmLabelText, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32044)));
				ReportItemHeightSetter.SetHeight(TabReport.HighAlarmDataText, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32048)));
			}
			else
			{
				// Here the first configuration column and its group item have a fixed pixel width.
				// Only the columns in the loop below scale with the content width.
				TableBodyColumnWidthSetter.SetWidth(TableBodyColumnAt.GetItem(TableBodyColumnsGetter.GetColumns(ReportTableBodyGetter.GetBody(TabReport.ConfigTable)), ConstantTable.GetEnumValue(32052)), UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32056)));
				ReportItemWidthSetter.SetWidth(TableGroupReportItemGetter.GetItem(TableGroupAt.GetItem(ReportTableColumnGroupsGetter.GetItems(TabReport.ConfigTable), ConstantTable.GetEnumValue(32060))), UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32064)));
				// Every column in this range receives the same scaled width, with separate factors
				// for the body column and the group item.
				for (plainConfigColumn = ConstantTable.GetEnumValue(32068); plainConfigColumn < ConstantTable.GetEnumValue(32100); plainConfigColumn += ConstantTable.GetEnumValue(32096))
				{
					TableBodyColumnWidthSetter.SetWidth(TableBodyColumnAt.GetItem(TableBodyColumnsGetter.GetColumns(ReportTableBodyGetter.GetBody(TabReport.ConfigTable)), plainConfigColumn), UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32072))), ConstantTable.GetDoubleValue(32076)));
					ReportItemWidthSetter.SetWidth(TableGroupReportItemGetter.GetItem(TableGroupAt.GetItem(ReportTableColumnGroupsGetter.GetItems(TabReport.ConfigTable), plainConfigColumn)), UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32084))), ConstantTable.GetDoubleValue(32088)));
				}
				// The configuration label has a fixed pixel width, while the data and alarm texts
				// scale with the page.
				ReportItemWidthSetter.SetWidth(TabReport.ConfigLabelText, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32104)));
				ReportItemWidthSetter.SetWidth(TabReport.ConfigDataText, UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32108))), ConstantTable.GetDoubleValue(32112)));
				ReportItemWidthSetter.SetWidth(TabReport.TempAlarmText, UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32120))), ConstantTable.GetDoubleValue(32124)));
				ReportItemWidthSetter.SetWidth(TabReport.RecordsLabelText, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32132)));
				// The recordings table repeats the pattern: one fixed-width column and group item,
				// then scaled columns in the loop below.
				TableBodyColumnWidthSetter.SetWidth(TableBodyColumnAt.GetItem(TableBodyColumnsGetter.GetColumns(ReportTableBodyGetter.GetBody(TabReport.RecordingsTable)), ConstantTable.GetEnumValue(32136)), UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32140)));
				ReportItemWidthSetter.SetWidth(TableGroupReportItemGetter.GetItem(TableGroupAt.GetItem(ReportTableColumnGroupsGetter.GetItems(TabReport.RecordingsTable), ConstantTable.GetEnumValue(32144))), UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32148)));
				for (plainRecordColumn = ConstantTable.GetEnumValue(32152); plainRecordColumn < ConstantTable.GetEnumValue(32184); plainRecordColumn += ConstantTable.GetEnumValue(32180))
				{
					TableBodyColumnWidthSetter.SetWidth(TableBodyColumnAt.GetItem(TableBodyColumnsGetter.GetColumns(ReportTableBodyGetter.GetBody(TabReport.RecordingsTable)), plainRecordColumn), UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32156))), ConstantTable.GetDoubleValue(32160)));
					ReportItemWidthSetter.SetWidth(TableGroupReportItemGetter.GetItem(TableGroupAt.GetItem(ReportTableColumnGroupsGetter.GetItems(TabReport.RecordingsTable), plainRecordColumn)), UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32168))), ConstantTable.GetDoubleValue(32172)));
				}
				// The recordings data and temperature texts are sized from the content width after
				// the column loop.
				ReportItemWidthSetter.SetWidth(TabReport.RecordsDataText, UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32188))), ConstantTable.GetDoubleValue(32192)));
				ReportItemWidthSetter.SetWidth(TabReport.TempLabelText, UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32200))), ConstantTable.GetDoubleValue(32204)));
				ReportItemWidthSetter.SetWidth(TabReport.TempDataText, UnitDivideByDouble.Scale(UnitDifference.Subtract(contentWidth, UnitFromPixels.ToUnit(ConstantTable.GetEnumValue(32212))), ConstantTable.GetDoubleValue(32216)));
			}
			// Vertical stacking. The events label's top is set to the chart's Y plus the chart's
			// height, using the height computed from the content width above.
			Telerik.Reporting.TextBox eventsInfoLabel = TabReport.EventsInfoLabel;
			PointU location = ReportItemLocationGetter.GetLocation(TabReport.LoggerChartImage);
			ReportItemTopSetter.SetTop(eventsInfoLabel, UnitSum.Add(PointUYGetter.GetY(ref location), ReportItemHeightGetter.GetHeight(TabReport.LoggerChartImage)));
			Telerik.Reporting.Table eventsTable = TabReport.EventsTable;
			// The events table sits directly under the events label. The label's location is
			// re-read here so that its newly set top is used.
			location = ReportItemLocationGetter.GetLocation(TabReport.EventsInfoLabel);
			ReportItemTopSetter.SetTop(eventsTable, UnitSum.Add(PointUYGetter.GetY(ref location), ReportItemHeightGetter.GetHeight(TabReport.EventsInfoLabel)));
			Telerik.Reporting.HtmlTextBox receiverNotesBox = TabReport.ReceiverNotesBox;
			// The notes box goes below the events table plus the Spacer5 height chosen by the
			// notes check. These three steps depend on each other and must keep this order.
			location = ReportItemLocationGetter.GetLocation(TabReport.EventsTable);
			ReportItemTopSetter.SetTop(receiverNotesBox, UnitSum.Add(UnitSum.Add(PointUYGetter.GetY(ref location), ReportItemHeightGetter.GetHeight(TabReport.EventsTable)), ReportItemHeightGetter.GetHeight(TabReport.Spacer5)));
			// On a first load the width is only recorded and the method returns.
			// reportneedsrefresh is not touched, and firstload itself is not changed here.
			if (this.firstload)
			{
				this.previouswidth = contentWidth;
				return;
			}
			// On later calls a width that differs from the previous call's width sets
			// reportneedsrefresh from a ConstantTable entry (true when nonzero). An unchanged
			// width leaves the flag as it was.
			if (UnitNotEqual.HasChanged(this.previouswidth, contentWidth))
			{
				this.reportneedsrefresh = (ConstantTable.GetEnumValue(32224) != 0);
			}
			// Stored after the comparison so that the next call compares against this call's
			// width.
			this.previouswidth = contentWidth;
		}
	}
}
