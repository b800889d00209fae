/*
 * Builds a string-typed DataTable of daily temperature statistics, one row per entry in
 * TicDaySummary.DayStats, followed by one totals row. Column headers come from Loc.GetString, and
 * each cell is addressed by the same localized text, so headers and cell keys must stay in step.
 * Alarm durations are loginterval times a sample count, and cells are left blank when the relevant
 * counts are zero. The totals row holds only a label and the run time rounded up to a step that is
 * derived from loginterval.
 */
using System;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Forms;
namespace DraveFen.DorveLia
{
public partial class Document : DocumentBase
{
    /// <summary>
    /// Its DAControl flags choose the starting sample point number in GetTICTable.
    /// </summary>
    internal SDK.DraveFenIO.ProductInfo ProductInfo = new SDK.DraveFenIO.ProductInfo();
    /// <summary>
    /// Supplies the per-day rows, the run time and the DACorrectedTimes formatting used by
    /// GetTICTable.
    /// </summary>
    internal SDK.DraveFenIO.TicDaySummary TicDaySummary = new SDK.DraveFenIO.TicDaySummary();


    internal DataTable GetTICTable()
    {
        DataTable ChartTable = new DataTable();

        // Initial count used to generate sample point numbers and times
        int SamplePointCount = 0;

        int StepInterval = 1;                                // Hours
        int DateDiff = 24;                              // Number of hours

        // With the DACONTROL_NO_DEC_PT flag set, the first row shows 12 instead of 24.
        if (ProductInfo.DAControl.HasFlag(SDK.DraveFenIO.DACONTROL_FLAGS.DACONTROL_NO_DEC_PT))
        {
            DateDiff = 12;
        }

        // We will always have a sampling point column
        DataColumn ChartHourStats = new DataColumn(Loc.GetString("SamplePointsTable"), typeof(System.String));

        ChartTable.Columns.Add(ChartHourStats);
        // Cells are set by column name, so the order of these columns affects only how the table
        // is displayed.
        DataColumn s0 = new DataColumn(Loc.GetString("TimeTable"), typeof(System.String));
        DataColumn s1 = new DataColumn(Loc.GetString("MaxTempTable"), typeof(System.String));
        DataColumn s2 = new DataColumn(Loc.GetString("MinTempTable"), typeof(System.String));
        DataColumn s3 = new DataColumn(Loc.GetString("AvgTempTable"), typeof(System.String));
        DataColumn s4 = new DataColumn(Loc.GetString("KineticTable"), typeof(System.String));
        DataColumn s5 = new DataColumn(Loc.GetString("AlarmTempHighTable"), typeof(System.String));
        DataColumn s6 = new DataColumn(Loc.GetString("AlarmTimeHighTable"), typeof(System.String));
        DataColumn s7 = new DataColumn(Loc.GetString("AlarmTempLowTable"), typeof(System.String));
        DataColumn s8 = new DataColumn(Loc.GetString("AlarmTimeLowTable"), typeof(System.String));
        DataColumn s9 = new DataColumn(Loc.GetString("AlarmTempCumulativeTable"), typeof(System.String));

        ChartTable.Columns.Add(s0);
        ChartTable.Columns.Add(s1);
        ChartTable.Columns.Add(s2);
        ChartTable.Columns.Add(s3);
        ChartTable.Columns.Add(s4);
        ChartTable.Columns.Add(s5);
        ChartTable.Columns.Add(s6);
        ChartTable.Columns.Add(s7);
        ChartTable.Columns.Add(s8);
        ChartTable.Columns.Add(s9);
        DataRow r;

        // An empty DayStats gives a table with only the totals row.
        foreach (SDK.DraveFenIO.TicDayStats tds in TicDaySummary.DayStats)
        {
            r = ChartTable.NewRow();
            // The value is SamplePointCount + 24, or + 12 with the flag. For example, the third
            // day (count 2) shows 26.
            r[Loc.GetString("SamplePointsTable")] = SamplePointCount * StepInterval + DateDiff;
            r[Loc.GetString("MaxTempTable")] = tds.DayMaxTemperature;
            r[Loc.GetString("MinTempTable")] = tds.DayMinTemperature;

            // The cell is blank unless both the cumulative and high sample counts are nonzero. For
            // example, a loginterval of 5 with 3 samples gives "15", shown with at most one
            // decimal place.
            if (tds.AlarmStats.CumulativeSampleCount == 0 || tds.AlarmStats.HighTempStats.SampleCount == 0)
            {
                r[Loc.GetString("AlarmTempHighTable")] = "";

            }
            else
            {
                r[Loc.GetString("AlarmTempHighTable")] = String.Format("{0:0.#}", ((double)loginterval * ((double)tds.AlarmStats.HighTempStats.SampleCount)), loginterval != 0) ;
            }

            if (tds.AlarmStats.LowTempStats.SampleCount == 0 || tds.AlarmStats.CumulativeSampleCount == 0)
            {
                r[Loc.GetString("AlarmTempLowTable")] = "";
            }
            else
            {
                r[Loc.GetString("AlarmTempLowTable")] = String.Format("{0:0.#}", ((double)loginterval * ((double)tds.AlarmStats.LowTempStats.SampleCount)), loginterval != 0);
            }

            // The value passed to DACorrectedTimes is multiplied by SamplePointCount, so the first
            // day always passes 0 when an alarm is present.
            if (tds.AlarmStats.HighTempStats.SampleCount == 0)
            {
                r[Loc.GetString("AlarmTimeHighTable")] = "";

            }
            else
            {
                r[Loc.GetString("AlarmTimeHighTable")] = TicDaySummary.DACorrectedTimes(((double)(loginterval) * ((double)((tds.AlarmStats.HighTempStats.AlarmEvents - 1) * SamplePointCount))));
            }

            if (tds.AlarmStats.LowTempStats.SampleCount == 0)
            {
                r[Loc.GetString("AlarmTimeLowTable")] = "";

            }
            else
            {
                r[Loc.GetString("AlarmTimeLowTable")] = TicDaySummary.DACorrectedTimes((double)(loginterval) * ((double)((tds.AlarmStats.LowTempStats.AlarmEvents - 1) * SamplePointCount)));

            }

            // If this test fails, the kinetic cell keeps its default value instead of a formatted
            // number.
            if (!tds.KineticD.Equals(null))
            {
                r[Loc.GetString("KineticTable")] = String.Format("{0:0.##}", tds.KineticD);

            }
            if (tds.AlarmStats.CumulativeSampleCount == 0)
            {
                r[Loc.GetString("AlarmTempCumulativeTable")] = "";
            }
            else
            {
                r[Loc.GetString("AlarmTempCumulativeTable")] = String.Format("{0:0.#}", ((double)loginterval * ((double)tds.AlarmStats.CumulativeSampleCount)), loginterval != 0);
            }

            ChartTable.Rows.Add(r);
            // The counter is incremented after the row is added, so the sample point number and
            // the alarm time multiplier both grow by one per day.
            SamplePointCount += 1;
        }


        // In the totals row, every column except the label and Time keeps its default value.
        r = ChartTable.NewRow();
        // The label text comes from InternalConstants.ResM, while the column key comes from Loc.
        r[Loc.GetString("SamplePointsTable")] = InternalConstants.ResM.GetString("TotalTable");

        // The step is loginterval / 60, at least 1, so an interval under 60 gives a step of 1.
        int StepIntervalLine = Math.Max(1, (int)(loginterval / 60));

        // If RunTime is not above the step, the step itself is shown. For example, a loginterval
        // of 300 gives a step of 5, so a run time of 3 shows 5.
        if (TicDaySummary.RunTime > StepIntervalLine)
        {
            // This rounds the run time up to the next step. For a step of 10, a run time of 95
            // gives 100, and 90 also gives 100.
            StepIntervalLine = ((int)TicDaySummary.RunTime - (int)TicDaySummary.RunTime % StepIntervalLine + StepIntervalLine);
        }

        r[Loc.GetString("TimeTable")] = TicDaySummary.DACorrectedTimes((double)StepIntervalLine);

        ChartTable.Rows.Add(r);

        return ChartTable;
    }
}

}
