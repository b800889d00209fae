using Telerik.Reporting;
using Drawing = Telerik.Reporting.Drawing;
using Singletons;

namespace DraveFen.DorveLia
{
	public partial class Document : DocumentBase
	{
		private void ReportAdjustSize(iS0TagReport TabReport)
		{
			Drawing.Unit contentWidth, leftMargin, rightMargin, newWidth;
			Drawing.PointU labelLocation, tableLocation;
			Drawing.SizeU reportSize = SizeConverter.Invoke(DualHolder72.Invoke(TabReport));
			contentWidth = SingletonHolder059.Apply(ref reportSize);
			leftMargin = ItemLeftProvider.Invoke(MouseBindings.Invoke(DualHolder72.Invoke(TabReport)));
			rightMargin = Holder0993.Invoke(MouseBindings.Invoke(DualHolder72.Invoke(TabReport)));
			InstanceHolder0923.Invoke(MouseBindings.Invoke(DualHolder72.Invoke(TabReport)));
			SentinelHolder099.Invoke(MouseBindings.Invoke(DualHolder72.Invoke(TabReport)));
			// When this check holds, the size is read again and the width comes from a different
			// reader, replacing the value from the first read.
			if (SingletonHolder1344.Invoke(DualHolder72.Invoke(TabReport)))
			{
				reportSize = SizeConverter.Invoke(DualHolder72.Invoke(TabReport));
				contentWidth = HeightReader.Apply(ref reportSize);
			}

			// The width every other item is sized from. It is built from the content width and
			// both margins, and it is written to the report before any child item is sized.
			newWidth = SingletonHolder394.Apply(SingletonHolder394.Apply(contentWidth, leftMargin), rightMargin);
			ReportSizeSetter.Invoke(TabReport, newWidth);
			GladeKeeper.Invoke(TabReport.DownloadedTextBox, SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10076))));
			GladeKeeper.Invoke(TabReport.ReadingsTimeZone, SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10080))));
			Holder0162.Invoke(TabReport);
			GladeKeeper.Invoke(TabReport.RecorderInfoText, SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10084))));
			ImageSizeModeSetter.Invoke(TabReport.LoggerChartImage, (Drawing.ImageSizeMode)ConstantTable.GetEnumValue(10088));
			GladeKeeper.Invoke(TabReport.LoggerChartImage, newWidth);
			ImageSourceSetter.Invoke(TabReport.LoggerChartImage, InstanceHolder0027.Apply(newWidth, ConstantTable.GetDouble(10092)));
			ImageSizeModeSetter.Invoke(TabReport.DayChartImage, (Drawing.ImageSizeMode)ConstantTable.GetEnumValue(10100));
			GladeKeeper.Invoke(TabReport.DayChartImage, newWidth);
			ImageSourceSetter.Invoke(TabReport.DayChartImage, InstanceHolder0027.Apply(newWidth, ConstantTable.GetDouble(10104)));
			GladeKeeper.Invoke(TabReport.ReceiverNotesBox, SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10112))));
			// Both branches set the notes box and the day chart footer, each from its own table
			// entries, so these items are set on every call whether notes are present or not.
			if (HolderET.Invoke(ReceiverNotes) != 0)
			{
				FooterTextSetter.Invoke(TabReport.DayChartSection, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10116)));
				ServiceHolder100.Invoke(TabReport.ReceiverNotesBox, ConstantTable.GetEnumValue(10120) != 0);
				HtmlTextSetter.Invoke(TabReport.ReceiverNotesBox, ReceiverNotes);
				// This reads the day chart's location and another of its values after the chart
				// was resized above. Moving these lines before the chart sizing would place the
				// notes box from stale chart geometry.
				Drawing.PointU chartLocation = SingletonHolder1355.Invoke(TabReport.DayChartImage);
				SingletonHolder1173.Invoke(TabReport.ReceiverNotesBox, InstanceHolder0242.Apply(InstanceHolder0013.Apply(ref chartLocation), InstanceHolder0056.Invoke(TabReport.DayChartImage)));
			}
			else
			{
				ServiceHolder100.Invoke(TabReport.ReceiverNotesBox, ConstantTable.GetEnumValue(10124) != 0);
				FooterTextSetter.Invoke(TabReport.DayChartSection, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10128)));
			}

			// One index inside the range is skipped, so that row keeps whatever width it already
			// has.
			for (int i = ConstantTable.GetEnumValue(10132); i < ConstantTable.GetEnumValue(10168); i = i + ConstantTable.GetEnumValue(10164))
			{
				if (i != ConstantTable.GetEnumValue(10136))
				{
					TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.EventsTable)), i), InstanceHolder106.Apply(SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10140))), ConstantTable.GetDouble(10144)));
					GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.EventsTable), i)), InstanceHolder106.Apply(SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10152))), ConstantTable.GetDouble(10156)));
				}
			}

			GladeKeeper.Invoke(TabReport.EventsDataText1, InstanceHolder106.Apply(SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10172))), ConstantTable.GetDouble(10176)));
			GladeKeeper.Invoke(TabReport.EventsDataText2, InstanceHolder106.Apply(SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10184))), ConstantTable.GetDouble(10188)));
			// Each font size is computed from that same item's current font size. Running this
			// more than once would change the sizes again on every layout, so it is limited to the
			// first load before the report is loaded.
			if (!ReportLoaded && firstload)
			{
				FontSizeSetter.Invoke(ProtectedHolder36.Invoke(SingletonHolder1313.Invoke(TabReport.EventsTimeText1)), SingletonHolder394.Apply(ItemTextReader2.Invoke(ProtectedHolder36.Invoke(SingletonHolder1313.Invoke(TabReport.EventsTimeText1))), HolderEQ.Apply(ConstantTable.GetEnumValue(10196))));
				FontSizeSetter.Invoke(ProtectedHolder36.Invoke(SingletonHolder1313.Invoke(TabReport.EventsDataText1)), SingletonHolder394.Apply(ItemTextReader2.Invoke(ProtectedHolder36.Invoke(SingletonHolder1313.Invoke(TabReport.EventsDataText1))), HolderEQ.Apply(ConstantTable.GetEnumValue(10200))));
				FontSizeSetter.Invoke(ProtectedHolder36.Invoke(SingletonHolder1313.Invoke(TabReport.EventsTimeText2)), SingletonHolder394.Apply(ItemTextReader2.Invoke(ProtectedHolder36.Invoke(SingletonHolder1313.Invoke(TabReport.EventsTimeText2))), HolderEQ.Apply(ConstantTable.GetEnumValue(10204))));
				FontSizeSetter.Invoke(ProtectedHolder36.Invoke(SingletonHolder1313.Invoke(TabReport.EventsDataText2)), SingletonHolder394.Apply(ItemTextReader2.Invoke(ProtectedHolder36.Invoke(SingletonHolder1313.Invoke(TabReport.EventsDataText2))), HolderEQ.Apply(ConstantTable.GetEnumValue(10208))));
			}

			// The events label is positioned from the notes box, and the events table from the
			// label below. These lines must stay after the notes box is placed and in this order,
			// or each item follows an outdated position.
			SingletonHolder1173.Invoke(TabReport.EventsInfoLabel, ItemNameReader.Invoke(TabReport.ReceiverNotesBox));
			GladeKeeper.Invoke(TabReport.EventsTable, SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10212))));
			SingletonHolder1173.Invoke(TabReport.EventsTable, ItemNameReader.Invoke(TabReport.EventsInfoLabel));
			// The source label text is built from a formatted resource string and the document
			// name, and it is rebuilt on every layout.
			PlotArea.Invoke(TabReport.SourceTextBox, Holder011.FormatMessage(StaticHolder0832.GetResource(InternalConstants.ResM, StringResources.GetString(22379)), StringResources.GetString(17924), DocumentNameFormatter.Apply(DocumentNameReader.Apply(DocumentName))));
			GladeKeeper.Invoke(TabReport.SourceTextBox, newWidth);
			// The page number label width is derived from the new width together with a value read
			// from the label itself.
			GladeKeeper.Invoke(TabReport.PageNumberLabel, SingletonHolder394.Apply(newWidth, JadeVault.Invoke(TabReport.PageNumberLabel)));
			TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.LowAlarmTable)), ConstantTable.GetEnumValue(10216)), InstanceHolder106.Apply(SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10220))), ConstantTable.GetDouble(10224)));
			GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.LowAlarmTable), ConstantTable.GetEnumValue(10232))), InstanceHolder106.Apply(SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10236))), ConstantTable.GetDouble(10240)));
			GladeKeeper.Invoke(TabReport.LowAlarmDataText, InstanceHolder106.Apply(SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10248))), ConstantTable.GetDouble(10252)));
			TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.HighAlarmTable)), ConstantTable.GetEnumValue(10260)), InstanceHolder106.Apply(SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10264))), ConstantTable.GetDouble(10268)));
			GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.HighAlarmTable), ConstantTable.GetEnumValue(10276))), InstanceHolder106.Apply(SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10280))), ConstantTable.GetDouble(10284)));
			GladeKeeper.Invoke(TabReport.HighAlarmDataText, InstanceHolder106.Apply(SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10292))), ConstantTable.GetDouble(10296)));
			// The high alarm label and table take their positions from the low alarm items, offset
			// by an amount derived from the new width. Moving the low alarm items therefore moves
			// the high alarm ones on the next layout.
			labelLocation = SingletonHolder1355.Invoke(TabReport.LowAlarmLabel);
			OffsetPoint.Apply(ref labelLocation, InstanceHolder106.Apply(newWidth, ConstantTable.GetDouble(10304)));
			AssignItem.Invoke(TabReport.HighAlarmLabel, labelLocation);
			tableLocation = SingletonHolder1355.Invoke(TabReport.LowAlarmTable);
			OffsetPoint.Apply(ref tableLocation, InstanceHolder106.Apply(newWidth, ConstantTable.GetDouble(10312)));
			AssignItem.Invoke(TabReport.HighAlarmTable, tableLocation);
			// These configuration table changes are made only while the report is not yet loaded.
			// Later layouts leave that row as it is.
			if (!ReportLoaded)
			{
				ConfigRowVisibilitySetter.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.ConfigTable), ConstantTable.GetEnumValue(10320)), ConstantTable.GetEnumValue(10324) != 0);
				GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.ConfigTable), ConstantTable.GetEnumValue(10328))), InstanceHolder25.Apply(ConstantTable.GetEnumValue(10332)));
			}

			TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.ConfigTable)), ConstantTable.GetEnumValue(10336)), InstanceHolder25.Apply(ConstantTable.GetEnumValue(10340)));
			GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.ConfigTable), ConstantTable.GetEnumValue(10344))), InstanceHolder25.Apply(ConstantTable.GetEnumValue(10348)));
			for (int configIndex = ConstantTable.GetEnumValue(10352); configIndex < ConstantTable.GetEnumValue(10384); configIndex = configIndex + ConstantTable.GetEnumValue(10380))
			{
				TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.ConfigTable)), configIndex), InstanceHolder106.Apply(SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10356))), ConstantTable.GetDouble(10360)));
				GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.ConfigTable), configIndex)), InstanceHolder106.Apply(SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10368))), ConstantTable.GetDouble(10372)));
			}

			GladeKeeper.Invoke(TabReport.ConfigLabelText, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10388)));
			GladeKeeper.Invoke(TabReport.ConfigDataText, InstanceHolder106.Apply(SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10392))), ConstantTable.GetDouble(10396)));
			GladeKeeper.Invoke(TabReport.TempAlarmText, InstanceHolder106.Apply(SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10404))), ConstantTable.GetDouble(10408)));
			TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.RecordingsTable)), ConstantTable.GetEnumValue(10416)), InstanceHolder25.Apply(ConstantTable.GetEnumValue(10420)));
			GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.RecordingsTable), ConstantTable.GetEnumValue(10424))), InstanceHolder25.Apply(ConstantTable.GetEnumValue(10428)));
			for (int recordIndex = ConstantTable.GetEnumValue(10432); recordIndex < ConstantTable.GetEnumValue(10464); recordIndex = recordIndex + ConstantTable.GetEnumValue(10460))
			{
				TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.RecordingsTable)), recordIndex), InstanceHolder106.Apply(SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10436))), ConstantTable.GetDouble(10440)));
				GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.RecordingsTable), recordIndex)), InstanceHolder106.Apply(SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10448))), ConstantTable.GetDouble(10452)));
			}

			GladeKeeper.Invoke(TabReport.RecordsLabelText, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10468)));
			GladeKeeper.Invoke(TabReport.RecordsDataText, InstanceHolder106.Apply(SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10472))), ConstantTable.GetDouble(10476)));
			GladeKeeper.Invoke(TabReport.TempLabelText, InstanceHolder106.Apply(SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10484))), ConstantTable.GetDouble(10488)));
			GladeKeeper.Invoke(TabReport.TempDataText, InstanceHolder106.Apply(SingletonHolder394.Apply(newWidth, InstanceHolder25.Apply(ConstantTable.GetEnumValue(10496))), ConstantTable.GetDouble(10500)));

			// The refresh flag is only ever assigned here, and only after the first load. The
			// first layout never marks the report, and this method never clears the flag, so
			// whatever reads it has to reset it.
			if (!firstload)
			{
				if (InstanceHolder1333.Apply(previouswidth, newWidth))
				{
					reportneedsrefresh = ConstantTable.GetEnumValue(10508) != 0;
				}

				// The width is stored whether or not the comparison fired, so each call compares
				// against the layout just before it, not against the first one.
				previouswidth = newWidth;
				return;
			}

			// On the first load the width is recorded as the baseline without touching the refresh
			// flag.
			previouswidth = newWidth;
		}
	}
}
