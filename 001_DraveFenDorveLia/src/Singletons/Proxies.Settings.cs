using DraveFen.DorveLia;

namespace Singletons
{
    // Obfuscator call proxies of the options window (Settings.Validate/.14/.15): each is one property read.
    internal static class UserProfileReportRowColorGetter { internal static int Invoke(UserProfile a) => a.ReportRowColor; }
    internal static class StatsOptionsFontColorGetter { internal static int Invoke(StatisticsOptions a) => a.DefaultFontColor; }

    internal static class ChartOptionsShowTemperatureGetter { internal static bool Get(ChartOptions a) => a.ShowTemperature; }
    internal static class ChartOptionsInspectColorGetter { internal static int Invoke(ChartOptions a) => a.InspectColor; }
    internal static class ChartOptionsShowEventsGetter { internal static bool Get(ChartOptions a) => a.ShowEvents; }
    internal static class ChartOptionsGraphColorsGetter { internal static bool Get(ChartOptions a) => a.GraphColors; }
    internal static class ChartOptionsShowGapsGetter { internal static bool Get(ChartOptions a) => a.ShowGaps; }
    internal static class ChartOptionsDownloadColorGetter { internal static int Invoke(ChartOptions a) => a.DownloadColor; }
    internal static class ChartOptionsShowXGridGetter { internal static bool Get(ChartOptions a) => a.ShowXGrid; }
    internal static class ChartOptionsShowMinMaxMeanGetter { internal static bool Get(ChartOptions a) => a.ShowMinMaxMean; }
    internal static class ChartOptionsPausedColorGetter { internal static int Invoke(ChartOptions a) => a.PausedColor; }
    internal static class ChartOptionsShowDownloadMarksGetter { internal static bool Get(ChartOptions a) => a.ShowDownloadMarks; }
    internal static class ChartOptionsShowPauseGetter { internal static bool Get(ChartOptions a) => a.ShowPause; }
    internal static class ChartOptionsShowInvalidGetter { internal static bool Get(ChartOptions a) => a.ShowInvalid; }
    internal static class ChartOptionsShowThermometerGetter { internal static bool Get(ChartOptions a) => a.ShowReadingsThermometer; }
    internal static class ChartOptionsInvalidColorGetter { internal static int Invoke(ChartOptions a) => a.InvalidColor; }
    internal static class ChartOptionsShowElapsedTimeGetter { internal static bool Get(ChartOptions a) => a.ShowElapsedTime; }
    internal static class ChartOptionsShowAlarmAreaGetter { internal static bool Get(ChartOptions a) => a.ShowAlarmArea; }
    internal static class ChartOptionsShowHighLimitAreaGetter { internal static bool Get(ChartOptions a) => a.ShowHighLimitArea; }
    internal static class ChartOptionsShowLowLimitAreaGetter { internal static bool Get(ChartOptions a) => a.ShowLowLimitArea; }
    internal static class ChartOptionsShowNormalAreaGetter { internal static bool Get(ChartOptions a) => a.ShowNormalArea; }
    internal static class ChartOptionsShowYGridGetter { internal static bool Get(ChartOptions a) => a.ShowYGrid; }
    internal static class ChartOptionsAlingChartsGetter { internal static bool Get(ChartOptions a) => a.AlingCharts; }

    internal static class StatsSelectionShowElapsedGetter { internal static bool GetValue(StatisticsSelections a) => a.ShowElapsed; }
    internal static class StatsSelectionShowRangeGetter { internal static bool GetValue(StatisticsSelections a) => a.ShowRange; }
    internal static class StatsSelectionShowAverageGetter { internal static bool GetValue(StatisticsSelections a) => a.ShowAverage; }
    internal static class StatsSelectionShowDeviationGetter { internal static bool GetValue(StatisticsSelections a) => a.ShowDeviation; }
    internal static class StatsSelectionShowDmBelowAlertGetter { internal static bool GetValue(StatisticsSelections a) => a.ShowDMBelowAlert; }
    internal static class StatsSelectionShowDmAboveAlertGetter { internal static bool GetValue(StatisticsSelections a) => a.ShowDMAboveAlert; }
    internal static class StatsSelectionShowMktGetter { internal static bool GetValue(StatisticsSelections a) => a.ShowMKT; internal static bool Invoke(StatisticsSelections a) => a.ShowMKT; }
    internal static class StatsSelectionShowTimeBelowGetter { internal static bool GetValue(StatisticsSelections a) => a.ShowTimeBelow; }
    internal static class StatsSelectionShowTimeAboveGetter { internal static bool GetValue(StatisticsSelections a) => a.ShowTimeAbove; }
    internal static class StatsSelectionShowTimeNotGetter { internal static bool GetValue(StatisticsSelections a) => a.ShowTimeNot; }
}
