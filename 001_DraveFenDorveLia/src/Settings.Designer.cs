using Telerik.WinControls.UI;

namespace DraveFen.DorveLia {
  public partial class Settings {
    private void LoadDropDownText() {
      this.TempRangeDropDown.Items.Clear();
      this.TempRangeDropDown.Items.Add(new RadListDataItem(string.Format(InternalConstants.ResM.GetString(StringTable.GetString(199861)), StringTable.GetString(199888))));
      if(!InternalConstants.HideFahrenheit) {
        this.TempRangeDropDown.Items.Add(new RadListDataItem(string.Format(InternalConstants.ResM.GetString(StringTable.GetString(199899)), StringTable.GetString(199932))));
      }
      this.TempRangeDropDown.Items.Add(new RadListDataItem(string.Format(InternalConstants.ResM.GetString(StringTable.GetString(199943)), StringTable.GetString(199968))));

      this.DefaultReadingsRange.Items.Clear();
      this.DefaultReadingsRange.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(22968))));
      this.DefaultReadingsRange.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(22999))));
      this.DefaultReadingsRange.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(33192))));
      this.DefaultReadingsRange.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(33242))));
      this.DefaultReadingsRange.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(199977))));
      this.DefaultReadingsRange.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200008))));

      this.SelectDeviationDropDown.Items.Clear();
      this.SelectDeviationDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200039))));
      this.SelectDeviationDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200080))));

      this.StatsSelectedFontStyle.Items.Clear();
      this.StatsSelectedFontStyle.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(4451))));
      this.StatsSelectedFontStyle.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(4476))));
      this.StatsSelectedFontStyle.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(4501))));
      this.StatsSelectedFontStyle.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(4526))));

      this.StatsHaxoDisplayType.Items.Clear();
      this.StatsHaxoDisplayType.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200121))));
      this.StatsHaxoDisplayType.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200154))));
      this.StatsHaxoDisplayType.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200187))));

      this.ChartLineThicknessDropDown.Items.Clear();
      this.ChartLineThicknessDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200220)), IntTable.GetEnumValue(195036)));
      this.ChartLineThicknessDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200253)), IntTable.GetEnumValue(195040)));
      this.ChartLineThicknessDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200286)), IntTable.GetEnumValue(195044)));
      this.ChartLineThicknessDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200319)), IntTable.GetEnumValue(195048)));

      this.MultiChartLegendDropDown.Items.Clear();
      this.MultiChartLegendDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200352))));
      this.MultiChartLegendDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200391))));
      this.MultiChartLegendDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200430))));
      this.MultiChartLegendDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200469))));
      this.MultiChartLegendDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200508))));
      this.MultiChartLegendDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200547))));
      this.MultiChartLegendDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200586))));

      this.ChartMousePanDropDown.Items.Clear();
      this.ChartMousePanDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200625))));
      this.ChartMousePanDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200656))));
      this.ChartMousePanDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200687))));
      this.ChartMousePanDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200718))));

      this.ChartMouseZoomDropDown.Items.Clear();
      this.ChartMouseZoomDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200625))));
      this.ChartMouseZoomDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200656))));
      this.ChartMouseZoomDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200687))));
      this.ChartMouseZoomDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200718))));

      this.ChartWheelPanDropDown.Items.Clear();
      this.ChartWheelPanDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200749))));
      this.ChartWheelPanDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200774))));
      this.ChartWheelPanDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200799))));
      this.ChartWheelPanDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200824))));

      this.ChartWheelZoomDropDown.Items.Clear();
      this.ChartWheelZoomDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200749))));
      this.ChartWheelZoomDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200774))));
      this.ChartWheelZoomDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200799))));
      this.ChartWheelZoomDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200824))));

      this.ChartZoomDropdown.Items.Clear();
      this.ChartZoomDropdown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200849))));
      this.ChartZoomDropdown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200874))));
      this.ChartZoomDropdown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200899))));

      this.AutoSaveDropDown.Items.Clear();
      this.AutoSaveDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200924))));
      this.AutoSaveDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200947))));
      this.AutoSaveDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(200970))));

      this.DefaultFormatDropDown.Items.Clear();
      this.DefaultFormatDropDown.Items.Add(new RadListDataItem(string.Format(InternalConstants.ResM.GetString(StringTable.GetString(200993)), StringTable.GetString(17593), StringTable.GetString(17593))));
      this.DefaultFormatDropDown.Items.Add(new RadListDataItem(string.Format(InternalConstants.ResM.GetString(StringTable.GetString(201026)), StringTable.GetString(22805), StringTable.GetString(22805))));

      this.FileOverwriteDropDown.Items.Clear();
      this.FileOverwriteDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(201059))));
      this.FileOverwriteDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(201092))));
      this.FileOverwriteDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(201125))));

      this.DefaultTabDropDown.Items.Clear();
      this.DefaultTabDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(201158))));
      this.DefaultTabDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(138322))));
      this.DefaultTabDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(201185))));
      this.DefaultTabDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(48303))));

      this.ReportDefaultZoom.Items.Clear();
      this.ReportDefaultZoom.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(201212))));
      this.ReportDefaultZoom.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(201239))));
      this.ReportDefaultZoom.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(201266))));

      this.DisplayTimeZoneDropDown.Items.Clear();
      this.DisplayTimeZoneDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(120481))));
      this.DisplayTimeZoneDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(120512))));
      this.DisplayTimeZoneDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(120549))));
      this.DisplayTimeZoneDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(120582))));

      this.LogFileFrequency.Items.Clear();
      this.LogFileFrequency.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(201293))));
      this.LogFileFrequency.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(201322))));
      this.LogFileFrequency.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(201351))));
    }
  }
}
