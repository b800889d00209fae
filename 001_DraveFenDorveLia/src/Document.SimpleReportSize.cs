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
			Unit pageExtent;
			Unit leftMargin;
			Unit rightMargin;
			Unit contentWidth;
			PointU highLabelLocation;
			PointU highTableLocation;
			SizeU paperSize;
			if (Display)
			{
				paperSize = SizeConverter.GetPaperSize(DualHolder72.GetPageSettings(TabReport));
				SingletonHolder059.Read(ref paperSize);
			}
			else
			{
				paperSize = SizeConverter.GetPaperSize(DualHolder72.GetPageSettings(TabReport));
				SingletonHolder059.Read(ref paperSize);
			}
			Unit unit6;
			if (Display)
			{
				paperSize = SizeConverter.GetPaperSize(DualHolder72.GetPageSettings(TabReport));
				unit6 = SingletonHolder059.Read(ref paperSize);
			}
			else
			{
				paperSize = SizeConverter.GetPaperSize(DualHolder72.GetPageSettings(TabReport));
				unit6 = SingletonHolder059.Read(ref paperSize);
			}
			pageExtent = unit6;
			leftMargin = ItemLeftProvider.GetLeft(MouseBindings.GetMargins(DualHolder72.GetPageSettings(TabReport)));
			rightMargin = Holder0993.GetRight(MouseBindings.GetMargins(DualHolder72.GetPageSettings(TabReport)));
			InstanceHolder0923.GetTop(MouseBindings.GetMargins(DualHolder72.GetPageSettings(TabReport)));
			SentinelHolder099.GetBottom(MouseBindings.GetMargins(DualHolder72.GetPageSettings(TabReport)));
			// A landscape page replaces the extent with the other reading of the paper size, so
			// the content width follows the page's horizontal side.
			if (SingletonHolder1344.IsLandscape(DualHolder72.GetPageSettings(TabReport)))
			{
				paperSize = SizeConverter.GetPaperSize(DualHolder72.GetPageSettings(TabReport));
				HeightReader.Read(ref paperSize);
				paperSize = SizeConverter.GetPaperSize(DualHolder72.GetPageSettings(TabReport));
				pageExtent = HeightReader.Read(ref paperSize);
			}
			// The usable width is the page extent less both side margins. For example, an 8.5 in
			// extent with 1 in margins gives 6.5 in. Every width below is derived from this value,
			// so it must be computed first.
			contentWidth = SingletonHolder394.Subtract(SingletonHolder394.Subtract(pageExtent, leftMargin), rightMargin);
			// The report body is set to the content width before any item is sized, so no item is
			// laid out wider than the body.
			ReportSizeSetter.SetWidth(TabReport, contentWidth);
			// Each header box is the content width less a fixed allowance, so the boxes shrink and
			// grow with the page.
			GladeKeeper.SetWidth(TabReport.DownloadedTextBox, SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31380))));
			GladeKeeper.SetWidth(TabReport.ReadingsTimeZone, SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31384))));
			// The time zone is updated after its box has been given its new width.
			SingletonHolder0194.UpdateTimeZone(TabReport);
			GladeKeeper.SetWidth(TabReport.RecorderInfoText, SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31388))));
			// The size mode is set before the image is given its new width and height.
			ImageSizeModeSetter.SetSizeMode(TabReport.LoggerChartImage, (ImageSizeMode)ConstantTable.GetEnumValue(31392));
			GladeKeeper.SetWidth(TabReport.LoggerChartImage, contentWidth);
			// The chart height is a fixed multiple of the content width, so the chart keeps its
			// proportions on every paper size and orientation.
			ImageSourceSetter.SetHeight(TabReport.LoggerChartImage, InstanceHolder0027.Multiply(contentWidth, ConstantTable.GetDoubleValue(31396)));
			GladeKeeper.SetWidth(TabReport.ReceiverNotesBox, SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31404))));
			// The notes box is filled only when there are notes. With empty notes its value is
			// left as it was, and only its growth, the footer height and the spacer height change.
			if (HolderET.GetLength(ReceiverNotes) != 0)
			{
				FooterTextSetter.SetHeight(TabReport.LTSimpleFooter, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31408)));
				// Whether the notes box may grow is set differently depending on whether notes
				// exist.
				ServiceHolder100.SetCanGrow(TabReport.ReceiverNotesBox, ConstantTable.GetEnumValue(31412) != 0);
				HtmlTextSetter.SetValue(TabReport.ReceiverNotesBox, ReceiverNotes);
				// Spacer5 height is also used when placing the notes box below the events table.
				// The gap above the notes therefore depends on which branch ran.
				ImageSourceSetter.SetHeight(TabReport.Spacer5, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31416)));
			}
			else
			{
				ServiceHolder100.SetCanGrow(TabReport.ReceiverNotesBox, ConstantTable.GetEnumValue(31420) != 0);
				FooterTextSetter.SetHeight(TabReport.LTSimpleFooter, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31424)));
				ImageSourceSetter.SetHeight(TabReport.Spacer5, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31428)));
			}
			// The source and path lines are rebuilt from the document name on every call and span
			// the full content width.
			PlotArea.SetValue(TabReport.SourceTextBox, Holder011.FormatMessage(StaticHolder0832.GetResource(InternalConstants.ResM, StringResources.GetString(22379)), StringResources.GetString(17924), DocumentNameFormatter.Format(DocumentNameReader.Read(DocumentName))));
			GladeKeeper.SetWidth(TabReport.SourceTextBox, contentWidth);
			PlotArea.SetValue(TabReport.PathTextBox, Holder011.FormatMessage(StaticHolder0832.GetResource(InternalConstants.ResM, StringResources.GetString(22211)), StringResources.GetString(20030), DocumentNameFormatter.Format(SingletonHolder743.Read(DocumentName))));
			GladeKeeper.SetWidth(TabReport.PathTextBox, contentWidth);
			// The label keeps its left position, and its width is cut so that its right edge lands
			// on the right edge of the content area.
			GladeKeeper.SetWidth(TabReport.PageNumberLabel, SingletonHolder394.Subtract(contentWidth, JadeVault.GetLeft(TabReport.PageNumberLabel)));
			// The body column and the cell item at the same index are resized together with the
			// same kind of formula. This keeps the column and its contents paired.
			TableRowAdder.SetWidth(KeenOrchard.GetItem(Marker075.GetColumns(SingletonHolder583.GetBody(TabReport.LowAlarmTable)), ConstantTable.GetEnumValue(31432)), InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31436))), ConstantTable.GetDoubleValue(31440)));
			GladeKeeper.SetWidth(InstanceHolder024.GetItem(EarthenLantern.GetItem(TableRowAccessor.GetItems(TabReport.LowAlarmTable), ConstantTable.GetEnumValue(31448))), InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31452))), ConstantTable.GetDoubleValue(31456)));
			GladeKeeper.SetWidth(TabReport.LowAlarmDataText, InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31464))), ConstantTable.GetDoubleValue(31468)));
			TableRowAdder.SetWidth(KeenOrchard.GetItem(Marker075.GetColumns(SingletonHolder583.GetBody(TabReport.HighAlarmTable)), ConstantTable.GetEnumValue(31476)), InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31480))), ConstantTable.GetDoubleValue(31484)));
			GladeKeeper.SetWidth(InstanceHolder024.GetItem(EarthenLantern.GetItem(TableRowAccessor.GetItems(TabReport.HighAlarmTable), ConstantTable.GetEnumValue(31492))), InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31496))), ConstantTable.GetDoubleValue(31500)));
			GladeKeeper.SetWidth(TabReport.HighAlarmDataText, InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31508))), ConstantTable.GetDoubleValue(31512)));
			// The high alarm label and table are placed at the low alarm ones' positions, shifted
			// by a share of the content width. The low alarm items therefore set where the high
			// alarm pair sits, and both pairs move apart as the page widens.
			highLabelLocation = SingletonHolder1355.GetLocation(TabReport.LowAlarmLabel);
			OffsetPoint.Offset(ref highLabelLocation, InstanceHolder106.Scale(contentWidth, ConstantTable.GetDoubleValue(31520)));
			AssignItem.SetLocation(TabReport.HighAlarmLabel, highLabelLocation);
			highTableLocation = SingletonHolder1355.GetLocation(TabReport.LowAlarmTable);
			OffsetPoint.Offset(ref highTableLocation, InstanceHolder106.Scale(contentWidth, ConstantTable.GetDoubleValue(31528)));
			AssignItem.SetLocation(TabReport.HighAlarmTable, highTableLocation);
			int column;
			// One column index is skipped, so that column keeps its designed width while the
			// others are rescaled.
			for (column = ConstantTable.GetEnumValue(31536); column < ConstantTable.GetEnumValue(31572); column += ConstantTable.GetEnumValue(31568))
			{
				if (column != ConstantTable.GetEnumValue(31540))
				{
					TableRowAdder.SetWidth(KeenOrchard.GetItem(Marker075.GetColumns(SingletonHolder583.GetBody(TabReport.EventsTable)), column), InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31544))), ConstantTable.GetDoubleValue(31548)));
					GladeKeeper.SetWidth(InstanceHolder024.GetItem(EarthenLantern.GetItem(TableRowAccessor.GetItems(TabReport.EventsTable), column)), InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31556))), ConstantTable.GetDoubleValue(31560)));
				}
			}
			GladeKeeper.SetWidth(TabReport.EventsDataText1, InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31576))), ConstantTable.GetDoubleValue(31580)));
			GladeKeeper.SetWidth(TabReport.EventsDataText2, InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31588))), ConstantTable.GetDoubleValue(31592)));
			// Fonts are set only once, on the first load and before the report is marked loaded.
			// Each size is derived from InternalConstants.ReportFontSize and not from the current
			// font, so repeating this block would give the same sizes rather than shrinking them
			// further.
			if (!this.ReportLoaded && this.firstload)
			{
				// For this product type the fonts are reduced. Other types keep their fonts but
				// hide some configuration and recording rows and fix a few cell widths.
				if ((int)ProductInfoDeviceModelGetter.GetProductType(this.ProductInfo) == ConstantTable.GetEnumValue(31600))
				{
					FontSizeSetter.SetSize(ProtectedHolder36.GetFont(SingletonHolder1313.GetStyle(TabReport.ConfigLabelText)), SingletonHolder394.Subtract(InternalConstants.ReportFontSize, HolderEQ.ToUnit(ConstantTable.GetEnumValue(31604))));
					FontSizeSetter.SetSize(ProtectedHolder36.GetFont(SingletonHolder1313.GetStyle(TabReport.ConfigDataText)), SingletonHolder394.Subtract(InternalConstants.ReportFontSize, HolderEQ.ToUnit(ConstantTable.GetEnumValue(31608))));
					FontSizeSetter.SetSize(ProtectedHolder36.GetFont(SingletonHolder1313.GetStyle(TabReport.TempAlarmText)), SingletonHolder394.Subtract(InternalConstants.ReportFontSize, HolderEQ.ToUnit(ConstantTable.GetEnumValue(31612))));
					FontSizeSetter.SetSize(ProtectedHolder36.GetFont(SingletonHolder1313.GetStyle(TabReport.HumAlarmText)), SingletonHolder394.Subtract(InternalConstants.ReportFontSize, HolderEQ.ToUnit(ConstantTable.GetEnumValue(31616))));
					FontSizeSetter.SetSize(ProtectedHolder36.GetFont(SingletonHolder1313.GetStyle(TabReport.RecordsLabelText)), SingletonHolder394.Subtract(InternalConstants.ReportFontSize, HolderEQ.ToUnit(ConstantTable.GetEnumValue(31620))));
					FontSizeSetter.SetSize(ProtectedHolder36.GetFont(SingletonHolder1313.GetStyle(TabReport.RecordsDataText)), SingletonHolder394.Subtract(InternalConstants.ReportFontSize, HolderEQ.ToUnit(ConstantTable.GetEnumValue(31624))));
					FontSizeSetter.SetSize(ProtectedHolder36.GetFont(SingletonHolder1313.GetStyle(TabReport.TempLabelText)), SingletonHolder394.Subtract(InternalConstants.ReportFontSize, HolderEQ.ToUnit(ConstantTable.GetEnumValue(31628))));
					FontSizeSetter.SetSize(ProtectedHolder36.GetFont(SingletonHolder1313.GetStyle(TabReport.TempDataText)), SingletonHolder394.Subtract(InternalConstants.ReportFontSize, HolderEQ.ToUnit(ConstantTable.GetEnumValue(31632))));
					FontSizeSetter.SetSize(ProtectedHolder36.GetFont(SingletonHolder1313.GetStyle(TabReport.HumLabelText)), SingletonHolder394.Subtract(InternalConstants.ReportFontSize, HolderEQ.ToUnit(ConstantTable.GetEnumValue(31636))));
					FontSizeSetter.SetSize(ProtectedHolder36.GetFont(SingletonHolder1313.GetStyle(TabReport.HumDataText)), SingletonHolder394.Subtract(InternalConstants.ReportFontSize, HolderEQ.ToUnit(ConstantTable.GetEnumValue(31640))));
					FontSizeSetter.SetSize(ProtectedHolder36.GetFont(SingletonHolder1313.GetStyle(TabReport.LowAlarmLabelText)), SingletonHolder394.Subtract(InternalConstants.ReportFontSize, HolderEQ.ToUnit(ConstantTable.GetEnumValue(31644))));
					FontSizeSetter.SetSize(ProtectedHolder36.GetFont(SingletonHolder1313.GetStyle(TabReport.LowAlarmDataText)), SingletonHolder394.Subtract(InternalConstants.ReportFontSize, HolderEQ.ToUnit(ConstantTable.GetEnumValue(31648))));
					FontSizeSetter.SetSize(ProtectedHolder36.GetFont(SingletonHolder1313.GetStyle(TabReport.HighAlarmLabelText)), SingletonHolder394.Subtract(InternalConstants.ReportFontSize, HolderEQ.ToUnit(ConstantTable.GetEnumValue(31652))));
					FontSizeSetter.SetSize(ProtectedHolder36.GetFont(SingletonHolder1313.GetStyle(TabReport.HighAlarmDataText)), SingletonHolder394.Subtract(InternalConstants.ReportFontSize, HolderEQ.ToUnit(ConstantTable.GetEnumValue(31656))));
				}
				else
				{
					ConfigRowVisibilitySetter.SetVisible(EarthenLantern.GetItem(TableRowAccessor.GetItems(TabReport.ConfigTable), ConstantTable.GetEnumValue(31660)), ConstantTable.GetEnumValue(31664) != 0);
					GladeKeeper.SetWidth(InstanceHolder024.GetItem(EarthenLantern.GetItem(TableRowAccessor.GetItems(TabReport.ConfigTable), ConstantTable.GetEnumValue(31668))), InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31672)));
					GladeKeeper.SetWidth(InstanceHolder024.GetItem(EarthenLantern.GetItem(TableRowAccessor.GetItems(TabReport.RecordingsTable), ConstantTable.GetEnumValue(31676))), InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31680)));
					ConfigRowVisibilitySetter.SetVisible(EarthenLantern.GetItem(TableRowAccessor.GetItems(TabReport.RecordingsTable), ConstantTable.GetEnumValue(31684)), ConstantTable.GetEnumValue(31688) != 0);
					GladeKeeper.SetWidth(InstanceHolder024.GetItem(EarthenLantern.GetItem(TableRowAccessor.GetItems(TabReport.RecordingsTable), ConstantTable.GetEnumValue(31692))), InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31696)));
					ConfigRowVisibilitySetter.SetVisible(EarthenLantern.GetItem(TableRowAccessor.GetItems(TabReport.RecordingsTable), ConstantTable.GetEnumValue(31700)), ConstantTable.GetEnumValue(31704) != 0);
				}
				// The events table fonts are reduced for every product type. The block above
				// differs by product type.
				FontSizeSetter.SetSize(ProtectedHolder36.GetFont(SingletonHolder1313.GetStyle(TabReport.EventsTimeText1)), SingletonHolder394.Subtract(InternalConstants.ReportFontSize, HolderEQ.ToUnit(ConstantTable.GetEnumValue(31708))));
				FontSizeSetter.SetSize(ProtectedHolder36.GetFont(SingletonHolder1313.GetStyle(TabReport.EventsDataText1)), SingletonHolder394.Subtract(InternalConstants.ReportFontSize, HolderEQ.ToUnit(ConstantTable.GetEnumValue(31712))));
				FontSizeSetter.SetSize(ProtectedHolder36.GetFont(SingletonHolder1313.GetStyle(TabReport.EventsTimeText2)), SingletonHolder394.Subtract(InternalConstants.ReportFontSize, HolderEQ.ToUnit(ConstantTable.GetEnumValue(31716))));
				FontSizeSetter.SetSize(ProtectedHolder36.GetFont(SingletonHolder1313.GetStyle(TabReport.EventsDataText2)), SingletonHolder394.Subtract(InternalConstants.ReportFontSize, HolderEQ.ToUnit(ConstantTable.GetEnumValue(31720))));
			}
			int configColumn, recordColumn, plainConfigColumn, plainRecordColumn;
			// Unlike the font block, this product-type branch is not gated by the first load.
			// Table widths and row heights are recomputed on every call, so they follow each
			// change of page width.
			if ((int)ProductInfoDeviceModelGetter.GetProductType(this.ProductInfo) == ConstantTable.GetEnumValue(31724))
			{
				for (configColumn = ConstantTable.GetEnumValue(31728); configColumn < ConstantTable.GetEnumValue(31784); configColumn += ConstantTable.GetEnumValue(31780))
				{
					// Each column gets a share of the reduced content width plus a fixed extra.
					// One column index takes a different extra than the rest.
					TableRowAdder.SetWidth(KeenOrchard.GetItem(Marker075.GetColumns(SingletonHolder583.GetBody(TabReport.ConfigTable)), configColumn), InstanceHolder0242.Add(InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31732))), ConstantTable.GetDoubleValue(31736)), InstanceHolder25.ToUnit(configColumn == ConstantTable.GetEnumValue(31744) ? ConstantTable.GetEnumValue(31752) : ConstantTable.GetEnumValue(31748))));
					GladeKeeper.SetWidth(InstanceHolder024.GetItem(EarthenLantern.GetItem(TableRowAccessor.GetItems(TabReport.ConfigTable), configColumn)), InstanceHolder0242.Add(InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31756))), ConstantTable.GetDoubleValue(31760)), InstanceHolder25.ToUnit(configColumn == ConstantTable.GetEnumValue(31768) ? ConstantTable.GetEnumValue(31776) : ConstantTable.GetEnumValue(31772))));
				}
				GladeKeeper.SetWidth(TabReport.ConfigDataText, InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31788))), ConstantTable.GetDoubleValue(31792)));
				GladeKeeper.SetWidth(TabReport.TempAlarmText, InstanceHolder0242.Add(InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31800))), ConstantTable.GetDoubleValue(31804)), InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31812))));
				GladeKeeper.SetWidth(TabReport.HumAlarmText, InstanceHolder0242.Add(InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31816))), ConstantTable.GetDoubleValue(31820)), InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31828))));
				// Row and cell heights are fixed values for this product type and do not depend on
				// the page width.
				MeadowMarker.SetHeight(SingletonHolder1273.GetItem(GoldenValley.GetRows(SingletonHolder583.GetBody(TabReport.ConfigTable)), ConstantTable.GetEnumValue(31832)), InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31836)));
				ImageSourceSetter.SetHeight(TabReport.ConfigLabelText, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31840)));
				ImageSourceSetter.SetHeight(TabReport.ConfigDataText, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31844)));
				ImageSourceSetter.SetHeight(TabReport.TempAlarmText, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31848)));
				ImageSourceSetter.SetHeight(TabReport.HumAlarmText, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31852)));
				for (recordColumn = ConstantTable.GetEnumValue(31856); recordColumn < ConstantTable.GetEnumValue(31912); recordColumn += ConstantTable.GetEnumValue(31908))
				{
					// The modulo test gives every nth column one fixed extra and the others
					// another, so paired label and value columns can differ in width.
					TableRowAdder.SetWidth(KeenOrchard.GetItem(Marker075.GetColumns(SingletonHolder583.GetBody(TabReport.RecordingsTable)), recordColumn), InstanceHolder0242.Add(InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31860))), ConstantTable.GetDoubleValue(31864)), InstanceHolder25.ToUnit(recordColumn % ConstantTable.GetEnumValue(31872) == 0 ? ConstantTable.GetEnumValue(31880) : ConstantTable.GetEnumValue(31876))));
					GladeKeeper.SetWidth(InstanceHolder024.GetItem(EarthenLantern.GetItem(TableRowAccessor.GetItems(TabReport.RecordingsTable), recordColumn)), InstanceHolder0242.Add(InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31884))), ConstantTable.GetDoubleValue(31888)), InstanceHolder25.ToUnit(recordColumn % ConstantTable.GetEnumValue(31896) == 0 ? ConstantTable.GetEnumValue(31904) : ConstantTable.GetEnumValue(31900))));
				}
				GladeKeeper.SetWidth(TabReport.RecordsDataText, InstanceHolder0242.Add(InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31916))), ConstantTable.GetDoubleValue(31920)), InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31928))));
				GladeKeeper.SetWidth(TabReport.TempLabelText, InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31932))), ConstantTable.GetDoubleValue(31936)));
				GladeKeeper.SetWidth(TabReport.TempDataText, InstanceHolder0242.Add(InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31944))), ConstantTable.GetDoubleValue(31948)), InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31956))));
				GladeKeeper.SetWidth(TabReport.HumLabelText, InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31960))), ConstantTable.GetDoubleValue(31964)));
				GladeKeeper.SetWidth(TabReport.HumDataText, InstanceHolder0242.Add(InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31972))), ConstantTable.GetDoubleValue(31976)), InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31984))));
				MeadowMarker.SetHeight(SingletonHolder1273.GetItem(GoldenValley.GetRows(SingletonHolder583.GetBody(TabReport.RecordingsTable)), ConstantTable.GetEnumValue(31988)), InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31992)));
				ImageSourceSetter.SetHeight(TabReport.RecordsLabelText, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(31996)));
				ImageSourceSetter.SetHeight(TabReport.RecordsDataText, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32000)));
				ImageSourceSetter.SetHeight(TabReport.TempLabelText, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32004)));
				ImageSourceSetter.SetHeight(TabReport.TempDataText, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32008)));
				ImageSourceSetter.SetHeight(TabReport.HumLabelText, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32012)));
				ImageSourceSetter.SetHeight(TabReport.HumDataText, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32016)));
				MeadowMarker.SetHeight(SingletonHolder1273.GetItem(GoldenValley.GetRows(SingletonHolder583.GetBody(TabReport.LowAlarmTable)), ConstantTable.GetEnumValue(32020)), InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32024)));
				ImageSourceSetter.SetHeight(TabReport.LowAlarmLabelText, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32028)));
				ImageSourceSetter.SetHeight(TabReport.LowAlarmDataText, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32032)));
				MeadowMarker.SetHeight(SingletonHolder1273.GetItem(GoldenValley.GetRows(SingletonHolder583.GetBody(TabReport.HighAlarmTable)), ConstantTable.GetEnumValue(32036)), InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32040)));
				ImageSourceSetter.SetHeight(TabReport.HighAlarmLabelText, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32044)));
				ImageSourceSetter.SetHeight(TabReport.HighAlarmDataText, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32048)));
			}
			else
			{
				// For other product types the first configuration column has a fixed width, and
				// only the columns in the loop below scale with the page.
				TableRowAdder.SetWidth(KeenOrchard.GetItem(Marker075.GetColumns(SingletonHolder583.GetBody(TabReport.ConfigTable)), ConstantTable.GetEnumValue(32052)), InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32056)));
				GladeKeeper.SetWidth(InstanceHolder024.GetItem(EarthenLantern.GetItem(TableRowAccessor.GetItems(TabReport.ConfigTable), ConstantTable.GetEnumValue(32060))), InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32064)));
				for (plainConfigColumn = ConstantTable.GetEnumValue(32068); plainConfigColumn < ConstantTable.GetEnumValue(32100); plainConfigColumn += ConstantTable.GetEnumValue(32096))
				{
					TableRowAdder.SetWidth(KeenOrchard.GetItem(Marker075.GetColumns(SingletonHolder583.GetBody(TabReport.ConfigTable)), plainConfigColumn), InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32072))), ConstantTable.GetDoubleValue(32076)));
					GladeKeeper.SetWidth(InstanceHolder024.GetItem(EarthenLantern.GetItem(TableRowAccessor.GetItems(TabReport.ConfigTable), plainConfigColumn)), InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32084))), ConstantTable.GetDoubleValue(32088)));
				}
				GladeKeeper.SetWidth(TabReport.ConfigLabelText, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32104)));
				GladeKeeper.SetWidth(TabReport.ConfigDataText, InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32108))), ConstantTable.GetDoubleValue(32112)));
				GladeKeeper.SetWidth(TabReport.TempAlarmText, InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32120))), ConstantTable.GetDoubleValue(32124)));
				GladeKeeper.SetWidth(TabReport.RecordsLabelText, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32132)));
				// As with the configuration table, one recordings column is fixed and the looped
				// columns scale.
				TableRowAdder.SetWidth(KeenOrchard.GetItem(Marker075.GetColumns(SingletonHolder583.GetBody(TabReport.RecordingsTable)), ConstantTable.GetEnumValue(32136)), InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32140)));
				GladeKeeper.SetWidth(InstanceHolder024.GetItem(EarthenLantern.GetItem(TableRowAccessor.GetItems(TabReport.RecordingsTable), ConstantTable.GetEnumValue(32144))), InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32148)));
				for (plainRecordColumn = ConstantTable.GetEnumValue(32152); plainRecordColumn < ConstantTable.GetEnumValue(32184); plainRecordColumn += ConstantTable.GetEnumValue(32180))
				{
					TableRowAdder.SetWidth(KeenOrchard.GetItem(Marker075.GetColumns(SingletonHolder583.GetBody(TabReport.RecordingsTable)), plainRecordColumn), InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32156))), ConstantTable.GetDoubleValue(32160)));
					GladeKeeper.SetWidth(InstanceHolder024.GetItem(EarthenLantern.GetItem(TableRowAccessor.GetItems(TabReport.RecordingsTable), plainRecordColumn)), InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32168))), ConstantTable.GetDoubleValue(32172)));
				}
				GladeKeeper.SetWidth(TabReport.RecordsDataText, InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32188))), ConstantTable.GetDoubleValue(32192)));
				GladeKeeper.SetWidth(TabReport.TempLabelText, InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32200))), ConstantTable.GetDoubleValue(32204)));
				GladeKeeper.SetWidth(TabReport.TempDataText, InstanceHolder106.Scale(SingletonHolder394.Subtract(contentWidth, InstanceHolder25.ToUnit(ConstantTable.GetEnumValue(32212))), ConstantTable.GetDoubleValue(32216)));
			}
			// The stacking below depends on order. Each item's top is set from the bottom of the
			// one placed just before it, and the chart height set earlier has to be final before
			// this runs.
			Telerik.Reporting.TextBox eventsInfoLabel = TabReport.EventsInfoLabel;
			PointU location = SingletonHolder1355.GetLocation(TabReport.LoggerChartImage);
			SingletonHolder1173.SetTop(eventsInfoLabel, InstanceHolder0242.Add(InstanceHolder0013.GetY(ref location), InstanceHolder0056.GetHeight(TabReport.LoggerChartImage)));
			Telerik.Reporting.Table eventsTable = TabReport.EventsTable;
			location = SingletonHolder1355.GetLocation(TabReport.EventsInfoLabel);
			// The events table top is read back from the label just moved, so these two steps
			// cannot be swapped.
			SingletonHolder1173.SetTop(eventsTable, InstanceHolder0242.Add(InstanceHolder0013.GetY(ref location), InstanceHolder0056.GetHeight(TabReport.EventsInfoLabel)));
			Telerik.Reporting.HtmlTextBox receiverNotesBox = TabReport.ReceiverNotesBox;
			location = SingletonHolder1355.GetLocation(TabReport.EventsTable);
			// The notes box sits below the events table plus the spacer height chosen in the notes
			// branch.
			SingletonHolder1173.SetTop(receiverNotesBox, InstanceHolder0242.Add(InstanceHolder0242.Add(InstanceHolder0013.GetY(ref location), InstanceHolder0056.GetHeight(TabReport.EventsTable)), InstanceHolder0056.GetHeight(TabReport.Spacer5)));
			// On the first load the width is only recorded, so the first layout never flags a
			// refresh. Later calls compare against this stored value.
			if (this.firstload)
			{
				this.previouswidth = contentWidth;
				return;
			}
			// A refresh is requested only when the content width differs from the one used by the
			// previous call. This method only ever sets the flag and never clears it, so clearing
			// it is the caller's job.
			if (InstanceHolder1333.HasChanged(this.previouswidth, contentWidth))
			{
				this.reportneedsrefresh = (ConstantTable.GetEnumValue(32224) != 0);
			}
			// Stored on every call, so the next comparison is always against the most recent
			// layout and not the first one.
			this.previouswidth = contentWidth;
		}
	}
}
