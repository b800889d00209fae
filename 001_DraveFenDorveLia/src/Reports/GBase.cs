using System.Drawing;

namespace DraveFen.DorveLia
{
    /// <summary>Texts and images the reports share (used by FullReportMulti).</summary>
    internal static class GBase
    {
        /// <summary>The readings' time zone line: the label and the zone put into the format.</summary>
        internal static string GetTimeZoneString(string label, string format, string timezone) => string.Format(format, label, timezone);

        /// <summary>The logo the report shows (the OEM logo set on the report).</summary>
        internal static Image GetOemLogo(BaseReport report) => report.LogoImage;

        /// <summary>The events legend; none when the data has no events.</summary>
        internal static string GetEventsLegendText(ReportData data) => data.NoEvents ? "" : InternalConstants.ResM.GetString("EventsLegend");

        /// <summary>The day summary legend; none without a day summary.</summary>
        internal static string GetDaySummaryLegendText(ReportData data) => data.Days == null ? "" : InternalConstants.ResM.GetString("DaySummaryLegend");
    }
}
