using DraveFen.DorveLia;

namespace Singletons
{
    // Obfuscator call proxies of the options window (Settings.Validate/.14/.15): each is one property read.
    internal static class ProtectedHolder29 { internal static int Invoke(UserProfile a) => a.ReportRowColor; }
    internal static class ShapeStyle { internal static int Invoke(StatisticsOptions a) => a.DefaultFontColor; }

    internal static class StaticHolder0932 { internal static bool Get(ChartOptions a) => a.ShowTemperature; }
    internal static class SingletonHolder712 { internal static int Invoke(ChartOptions a) => a.InspectColor; internal static bool Get(ChartOptions a) => a.ShowMarkers; }
    internal static class ChartOptionsFlagConverter { internal static bool Get(ChartOptions a) => a.ShowEvents; }
    internal static class ChartOptionsColorConverter { internal static bool Get(ChartOptions a) => a.GraphColors; }
    internal static class InstanceHolder012 { internal static bool Get(ChartOptions a) => a.ShowGaps; }
    internal static class ChartOptionsAxisConverter { internal static int Invoke(ChartOptions a) => a.DownloadColor; internal static bool Get(ChartOptions a) => a.ShowXGrid; }
    internal static class ChartOptionsLegendConverter { internal static bool Get(ChartOptions a) => a.ShowMinMaxMean; }
    internal static class InstanceHolder051 { internal static int Invoke(ChartOptions a) => a.PausedColor; internal static bool Get(ChartOptions a) => a.ShowInspectionMarks; }
    internal static class InstanceHolder1122 { internal static bool IsSet(ChartOptions a) => a.ShowXGrid; internal static bool Get(ChartOptions a) => a.ShowDownloadMarks; }
    internal static class Holder0322 { internal static bool IsSet(ChartOptions a) => a.ShowYGrid; internal static bool Get(ChartOptions a) => a.ShowPause; }
    internal static class InstanceHolder1354 { internal static bool Get(ChartOptions a) => a.ShowInvalid; }
    internal static class ChartOptionsTooltipConverter { internal static bool Get(ChartOptions a) => a.ShowReadingsThermometer; }
    internal static class ChartOptionsZoomConverter { internal static int Invoke(ChartOptions a) => a.InvalidColor; internal static bool Get(ChartOptions a) => a.ShowElapsedTime; }
    internal static class SingletonHolder1246 { internal static bool Get(ChartOptions a) => a.ShowAlarmArea; }
    internal static class SingletonHolder1148 { internal static bool Get(ChartOptions a) => a.ShowHighLimitArea; }
    internal static class ProtectedHolder50 { internal static bool Get(ChartOptions a) => a.ShowLowLimitArea; }
    internal static class Marker005 { internal static bool Get(ChartOptions a) => a.ShowNormalArea; }
    internal static class ProtectedHolder120 { internal static bool Get(ChartOptions a) => a.ShowYGrid; }
    internal static class CedarPool { internal static bool Get(ChartOptions a) => a.AlingCharts; }

    internal static class SelectionSerializer { internal static bool GetValue(StatisticsSelections a) => a.ShowElapsed; }
    internal static class HolderAP { internal static bool GetValue(StatisticsSelections a) => a.ShowRange; }
    internal static class SingletonCR { internal static bool GetValue(StatisticsSelections a) => a.ShowAverage; }
    internal static class SelectionValueThree { internal static bool GetValue(StatisticsSelections a) => a.ShowDeviation; }
    internal static class SelectionValueFour { internal static bool GetValue(StatisticsSelections a) => a.ShowDMBelowAlert; }
    internal static class InstanceHolder1157 { internal static bool GetValue(StatisticsSelections a) => a.ShowDMAboveAlert; }
    internal static class InstanceHolder0034 { internal static bool GetValue(StatisticsSelections a) => a.ShowMKT; internal static bool Invoke(StatisticsSelections a) => a.ShowMKT; }
    internal static class InstanceHolder076 { internal static bool GetValue(StatisticsSelections a) => a.ShowTimeBelow; }
    internal static class SelectionValueEight { internal static bool GetValue(StatisticsSelections a) => a.ShowTimeAbove; }
    internal static class Holder005 { internal static bool GetValue(StatisticsSelections a) => a.ShowTimeNot; }
}
