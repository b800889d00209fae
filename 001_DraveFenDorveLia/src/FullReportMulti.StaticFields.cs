/*
 * Fills the static text, images and styling of a Telerik report from a ReportData object and app
 * configuration. GetProduct stores the data in the shared data field, and BindStaticFields,
 * ListLegendText and both chart setters read that field, so GetProduct must run before them.
 * Labels are built by joining localized resource strings, table-supplied separators and recorder
 * values, with channel and probe suffixes added only when recorder flags allow. The chart is
 * placed either as-is or as a resized, JPEG-encoded and rotated copy.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Image = System.Drawing.Image;

namespace DraveFen.DorveLia
{
    public partial class FullReportMulti : BaseReport
    {
        /// <summary>
        /// Text comes from resource keys looked up through StringTable. RecordedDataLabel and
        /// DaySummaryLabel are first set plainly and then extended, so their plain assignments must
        /// stay before the appending blocks.
        /// </summary>
        private void BindStaticFields()
        {
            AlarmStatusLabel.Value = string.Format(StringTable.GetString(19027), InternalConstants.ResM.GetString(StringTable.GetString(48092)));
            RecorderInfoLabel.Value = InternalConstants.ResM.GetString(StringTable.GetString(48127));
            DaySummaryLabel.Value = InternalConstants.ResM.GetString(StringTable.GetString(138388));
            RecordedDataLabel.Value = InternalConstants.ResM.GetString(StringTable.GetString(48168));
            if (data.DraveFenInfo.ExtraFlags.HasFlag((DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)IntTable.GetEnumValue(113628)))
            {
                // The displayed channel number is ChannelIndex plus a table-supplied offset, and
                // it is appended between localized words.
                int channelNumber = data.ChannelIndex + IntTable.GetEnumValue(113656);
                RecordedDataLabel.Value = RecordedDataLabel.Value
                    + StringTable.GetString(22141)
                    + InternalConstants.ResM.GetString(StringTable.GetString(15459))
                    + StringTable.GetString(17924)
                    + channelNumber.ToString()
                    + StringTable.GetString(17924)
                    + InternalConstants.ResM.GetString("152");
            }
            // Either of two flags enables the probe suffix. The Count check keeps SmartProbes
            // indexing in range. If the index is out of range, or the product id matches neither
            // value, both labels stay unchanged.
            if (data.DraveFenInfo.ExtraFlags.HasFlag((DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)IntTable.GetEnumValue(113668)) || data.DraveFenInfo.ExtraFlags.HasFlag((DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)IntTable.GetEnumValue(113672)))
            {
                if (data.DraveFenInfo.SmartProbes.Count > data.ChannelIndex && (int)data.DraveFenInfo.SmartProbes[data.ChannelIndex].Productid == IntTable.GetEnumValue(113676))
                {
                    // For this product id, the probe ModelName is appended to both labels, after
                    // any channel text added above.
                    RecordedDataLabel.Value = RecordedDataLabel.Value
                        + StringTable.GetString(17924)
                        + InternalConstants.ResM.GetString(StringTable.GetString(141975))
                        + StringTable.GetString(17924)
                        + data.DraveFenInfo.SmartProbes[data.ChannelIndex].ModelName;
                    DaySummaryLabel.Value = DaySummaryLabel.Value
                        + StringTable.GetString(17924)
                        + InternalConstants.ResM.GetString(StringTable.GetString(141975))
                        + StringTable.GetString(17924)
                        + data.DraveFenInfo.SmartProbes[data.ChannelIndex].ModelName;
                }
                else if (data.DraveFenInfo.SmartProbes.Count > data.ChannelIndex && (int)data.DraveFenInfo.SmartProbes[data.ChannelIndex].Productid == IntTable.GetEnumValue(113728))
                {
                    // The other product id shows the probe serial number instead, turned into text
                    // with Convert.ToString.
                    RecordedDataLabel.Value = RecordedDataLabel.Value
                        + StringTable.GetString(17924)
                        + InternalConstants.ResM.GetString(StringTable.GetString(141975))
                        + StringTable.GetString(17924)
                        + Convert.ToString(data.DraveFenInfo.SmartProbes[data.ChannelIndex].Serialnumber);
                    DaySummaryLabel.Value = DaySummaryLabel.Value
                        + StringTable.GetString(17924)
                        + InternalConstants.ResM.GetString(StringTable.GetString(141975))
                        + StringTable.GetString(17924)
                        + Convert.ToString(data.DraveFenInfo.SmartProbes[data.ChannelIndex].Serialnumber);
                }
            }
            LowAlarmLabel.Value = InternalConstants.ResM.GetString(StringTable.GetString(142220));
            HighAlarmLabel.Value = InternalConstants.ResM.GetString(StringTable.GetString(142243));
            EventsInfoLabel.Value = InternalConstants.ResM.GetString(StringTable.GetString(48274));
            // Uses the timezone field together with the same resource key as EventsInfoLabel.
            ReadingsTimeZone.Value = GBase.GetTimeZoneString(InternalConstants.ResM.GetString(StringTable.GetString(48274)), StringTable.GetString(31157), timezone);
            SummaryLabel.Value = InternalConstants.ResM.GetString(StringTable.GetString(48303));
            RecorderInfoText.Value = data.GetRecorderInfo();
            // The current local time is formatted with the configured date format, a separator and
            // the configured time format, then inserted into a localized format string.
            CurrentTimeTextBox.Value = string.Format(InternalConstants.ResM.GetString(StringTable.GetString(48355)), DateTime.Now.ToString(App.Config.ChartOptions.DateFormat + StringTable.GetString(17924) + App.Config.ChartOptions.TimeFormat));
            PageNumberLabel.Value = StringTable.GetString(48386)
                + InternalConstants.ResM.GetString(StringTable.GetString(22417))
                + StringTable.GetString(48391)
                + InternalConstants.ResM.GetString(StringTable.GetString(22495))
                + StringTable.GetString(48432);
            ReportLogo.Value = GBase.GetOemLogo(this);
            LoggerChartImage.Value = data.ChartImage;
            // For this one culture name only, the three alarm labels get fixed point sizes from
            // IntTable. Other cultures keep their existing sizes.
            if (InternalConstants.Culture.Name == StringTable.GetString(48461))
            {
                AlarmStatusLabel.Style.Font.Size = Unit.Point(IntTable.GetEnumValue(113804));
                LowAlarmLabel.Style.Font.Size = Unit.Point(IntTable.GetEnumValue(113808));
                HighAlarmLabel.Style.Font.Size = Unit.Point(IntTable.GetEnumValue(113812));
            }
        }

        internal void GetProduct(ReportData Data)
        {
            // Must be set before every other method here, since they all read data. A null
            // argument makes the later reads of data.DraveFenInfo or data.ChartImage throw.
            data = Data;
            SetDraveFen30Pro(this);
            this.SetPaperSize();
        }

        internal void ListLegendText()
        {
            EventsLegendText.Value = GBase.GetEventsLegendText(data);
            // A null or empty legend sets visibility from a table value compared with zero. A
            // non-empty legend leaves Visible as it was.
            if (EventsLegendText.Value == null || EventsLegendText.Value.Length == 0)
            {
                EventsLegendText.Visible = IntTable.GetEnumValue(113816) != 0;
            }

            DaySummaryLegendText.Value = GBase.GetDaySummaryLegendText(data);
        }

        internal void SetChartJPG()
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                Image chart = data.ChartImage;
                Size size = data.ChartImage.Size;
                // The new width is the chart height times a table factor, and the height is kept.
                // For example, a factor of 2 on a 300-pixel-high chart gives 600 by 300.
                int num = (int)(size.Height * IntTable.GetDoubleValue(113820));
                size = data.ChartImage.Size;
                new Bitmap(chart, new Size(num, size.Height)).Save(memoryStream, ImageFormat.Jpeg);
                // The resized bitmap is encoded as JPEG into the stream and read back, so pdfimage
                // holds the JPEG-decoded image.
                pdfimage = Image.FromStream(memoryStream);
                // One rotation is always applied. When RotateChart is off, a second table-chosen
                // rotation is applied on top of it.
                pdfimage.RotateFlip((RotateFlipType)IntTable.GetEnumValue(113828));
                if (!App.Config.ExportImport.RotateChart)
                {
                    pdfimage.RotateFlip((RotateFlipType)IntTable.GetEnumValue(113832));
                }

                // The clone is assigned while the memory stream is still open, before the using
                // block disposes it.
                ChartImage.Value = (Image)pdfimage.Clone();
            }
        }

        internal void SetChartEMF()
        {
            // Unlike SetChartJPG, the chart image is assigned directly, with no resizing,
            // re-encoding or rotation.
            ChartImage.Value = data.ChartImage;
        }
    }
}
