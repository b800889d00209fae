/*
 * Sets up the text titles and grid line styles of a chart that shows the document's sensor data.
 * SetChartTitles clears a given chart's titles and rebuilds three of them. The first is a sensor
 * heading built from the product info, the current user's unit label and the sensor index. The
 * other two each join a resource string with the name of a series read back from the chart.
 * SetGridLines works on the LoggerChartView field rather than a parameter, and it picks dash
 * styles for the X, Y and secondary Y grids from the graph options. Every size, style, alignment
 * and colour channel here comes from a ConstantTable lookup.
 */
using System.Text;
using System.Windows.Forms;
using DraveFen.SDK.DraveFenIO;
using System.Drawing;
using System.Xml.Serialization;
using System.IO;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using Singletons;


// Telerik
using Telerik.Reporting.Processing;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;
using System.Windows.Forms.DataVisualization.Charting;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        private void SetChartTitles(System.Windows.Forms.DataVisualization.Charting.Chart ChartToTitle)
        {
            // Clearing first keeps the indexes fixed, so the three Add calls below always land at
            // Titles[0], [1] and [2], which the styling lines then address directly. Calling this
            // method again rebuilds the titles instead of stacking more of them.
            ChartToTitle.Titles.Clear();
            ChartToTitle.Titles.Add(FunctionsNameStringReplace.GetSensorText(ProductInfo, UnitLabelProvider.GetLabel(UserProfileInstanceGetter.GetCurrent()), SensorIndex));

            // Each title gets the same six settings in the same order: alignment, colour, font,
            // docking, border width and an ARGB back colour built from four scaled channel values.
            ChartToTitle.Titles[0].Alignment = (ContentAlignment)ConstantTable.GetEnumValue(26120);
            ChartToTitle.Titles[0].ForeColor = InternalConstants.ChartLabelColor;
            ChartToTitle.Titles[0].Font = new Font(StringResources.GetString(19174), ConstantTable.GetScaledInt(26132), (FontStyle)ConstantTable.GetEnumValue(26136));
            ChartToTitle.Titles[0].Docking = (Docking)ConstantTable.GetEnumValue(26144);
            ChartTitleBorderWidthSetter.SetValue(ChartToTitle.Titles[0], ConstantTable.GetEnumValue(26152));
            ChartTitleBackColorSetter.SetValue(ChartToTitle.Titles[0], ColorFromArgbChannels.Create(ConstantTable.GetScaledInt(26160), ConstantTable.GetScaledInt(26164), ConstantTable.GetScaledInt(26168), ConstantTable.GetScaledInt(26172)));

            // The series whose name is shown depends on HasHumidity, because each branch reads the
            // series index from a different ConstantTable entry. The chart must already hold its
            // series, since their names are read back from it here.
            if (!HasHumidity)
                ChartToTitle.Titles.Add(StringConcatTwo.Format(StringResources.GetString(27812), ConvertObjectToString.GetExceptionText(SeriesNameGetter.GetValue(ChartSeriesAt.GetItem(ChartSeriesGetter.GetValue(ChartToTitle), ConstantTable.GetEnumValue(26176))))));
            else
                ChartToTitle.Titles.Add(StringConcatTwo.Format(StringResources.GetString(27812), ConvertObjectToString.GetExceptionText(SeriesNameGetter.GetValue(ChartSeriesAt.GetItem(ChartSeriesGetter.GetValue(ChartToTitle), ConstantTable.GetEnumValue(26180))))));

            ChartToTitle.Titles[1].Alignment = (ContentAlignment)ConstantTable.GetEnumValue(26188);
            // Both series titles use the axis label colour, while the heading uses the chart label
            // colour.
            ChartToTitle.Titles[1].ForeColor = InternalConstants.ChartAxisLabelColor;
            ChartToTitle.Titles[1].Font = new Font(StringResources.GetString(19174), ConstantTable.GetScaledInt(26200), (FontStyle)ConstantTable.GetEnumValue(26204));
            ChartToTitle.Titles[1].Docking = (Docking)ConstantTable.GetEnumValue(26212);
            ChartTitleBorderWidthSetter.SetValue(ChartToTitle.Titles[1], ConstantTable.GetEnumValue(26220));
            ChartTitleBackColorSetter.SetValue(ChartToTitle.Titles[1], ColorFromArgbChannels.Create(ConstantTable.GetScaledInt(26228), ConstantTable.GetScaledInt(26232), ConstantTable.GetScaledInt(26236), ConstantTable.GetScaledInt(26240)));

            // Unlike the second title, this one also switches its resource string with
            // HasHumidity, using 27823 instead of 27812 when humidity is present.
            if (!HasHumidity)
                ChartToTitle.Titles.Add(StringConcatTwo.Format(StringResources.GetString(27812), ConvertObjectToString.GetExceptionText(SeriesNameGetter.GetValue(ChartSeriesAt.GetItem(ChartSeriesGetter.GetValue(ChartToTitle), ConstantTable.GetEnumValue(26244))))));
            else
                ChartToTitle.Titles.Add(StringConcatTwo.Format(StringResources.GetString(27823), ConvertObjectToString.GetExceptionText(SeriesNameGetter.GetValue(ChartSeriesAt.GetItem(ChartSeriesGetter.GetValue(ChartToTitle), ConstantTable.GetEnumValue(26248))))));

            ChartToTitle.Titles[2].Alignment = (ContentAlignment)ConstantTable.GetEnumValue(26256);
            ChartToTitle.Titles[2].ForeColor = InternalConstants.ChartAxisLabelColor;
            ChartToTitle.Titles[2].Font = new Font(StringResources.GetString(19174), ConstantTable.GetScaledInt(26268), (FontStyle)ConstantTable.GetEnumValue(26272));
            ChartToTitle.Titles[2].Docking = (Docking)ConstantTable.GetEnumValue(26280);
            ChartTitleBorderWidthSetter.SetValue(ChartToTitle.Titles[2], ConstantTable.GetEnumValue(26288));
            ChartTitleBackColorSetter.SetValue(ChartToTitle.Titles[2], ColorFromArgbChannels.Create(ConstantTable.GetScaledInt(26296), ConstantTable.GetScaledInt(26300), ConstantTable.GetScaledInt(26304), ConstantTable.GetScaledInt(26308)));
        }

        private void SetGridLines()
        {
            // The X grid style follows only the show-X option, and each branch takes its chart
            // area and dash style from its own ConstantTable entries.
            if (!ChartOptionsShowXGridGetter.Get(GraphOptions))
                AxisLabelStyles.GetGrid(ChartAreaAxisXGetter.GetAxis(LoggerChartView.ChartAreas[ConstantTable.GetEnumValue(26312)])).LineDashStyle = (ChartDashStyle)ConstantTable.GetEnumValue(26316);
            else
                AxisLabelStyles.GetGrid(ChartAreaAxisXGetter.GetAxis(LoggerChartView.ChartAreas[ConstantTable.GetEnumValue(26320)])).LineDashStyle = (ChartDashStyle)ConstantTable.GetEnumValue(26324);

            // The primary and secondary Y axes share the show-Y option, so both of their grids
            // switch together.
            if (!ChartOptionsShowYGridGetter.Get(GraphOptions))
            {
                AxisLabelStyles.GetGrid(AxisYAccessor.GetAxis(LoggerChartView.ChartAreas[ConstantTable.GetEnumValue(26328)])).LineDashStyle = (ChartDashStyle)ConstantTable.GetEnumValue(26332);
                AxisLabelStyles.GetGrid(ChartAreaAxisY2Getter.GetAxis(LoggerChartView.ChartAreas[ConstantTable.GetEnumValue(26336)])).LineDashStyle = (ChartDashStyle)ConstantTable.GetEnumValue(26340);
            }
            else
            {
                AxisLabelStyles.GetGrid(AxisYAccessor.GetAxis(LoggerChartView.ChartAreas[ConstantTable.GetEnumValue(26344)])).LineDashStyle = (ChartDashStyle)ConstantTable.GetEnumValue(26348);
                AxisLabelStyles.GetGrid(ChartAreaAxisY2Getter.GetAxis(LoggerChartView.ChartAreas[ConstantTable.GetEnumValue(26352)])).LineDashStyle = (ChartDashStyle)ConstantTable.GetEnumValue(26356);
            }
        }
    }
}
