/*
 * Builds a fresh DataTable of chart display options for the settings form, one row per option. The
 * method adds four typed columns (bool, string, string, int), then fills thirteen rows in a fixed
 * order. In each row, a flag and a second value come from getters over the current user profile's
 * ChartOptions or from a constant, a label comes from a resource lookup passed through
 * MessageFormatter, and a string comes from StringResources. Every value is read when the method
 * runs, so the table is a snapshot of the profile at that moment, and each call builds a new one.
 */
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Management;
using System.Net.Http;
using System.Text;
using Singletons;

namespace DraveFen.DorveLia
{
    public partial class Settings : Telerik.WinControls.UI.RadForm
    {
        /// <summary>
        /// Takes no arguments and reaches the profile through UserProfileInstanceGetter on every
        /// cell. If that getter returned null, the first ChartOptions access would throw before any
        /// row was added. Rows appear in the order they are written below, with no sorting.
        /// </summary>
        private System.Data.DataTable AddChartOptions()
        {
            // Built once per call from a resource base name and the executing assembly. Nine of
            // the thirteen labels come from this manager. The other four come from the shared
            // InternalConstants.ResM, so a label has to exist in the matching resource set to be
            // found.
            System.Resources.ResourceManager resManager = ResourceManagerFactory.Create(StringResources.GetString(198873), ExecutingAssemblyGetter.Get());
            // The order of the Columns.Add calls fixes the column ordinals 0 to 3. The column
            // names come from StringResources, so any lookup by name depends on those strings.
            DataTable tmpTbl = new DataTable();
            DataColumn chartTypeCol = tmpTbl.Columns.Add(StringResources.GetString(198934), typeof(bool));
            DataColumn resourceStringCol = tmpTbl.Columns.Add(StringResources.GetString(1982), typeof(string));
            tmpTbl.Columns.Add(StringResources.GetString(198949), typeof(string));
            DataColumn chartElementCol = tmpTbl.Columns.Add(StringResources.GetString(198962), typeof(int));
            // Each row follows the same pattern. NewRow gives a detached row with the table's
            // schema, four cells are set, then Rows.Add attaches it. Reusing r afterwards is fine
            // because every NewRow call returns a separate row.
            DataRow r = tmpTbl.NewRow();
            // Cells are addressed through ConstantTable.GetEnumValue rather than the column
            // variables, with a different constant for each cell (here 194464 to 194476, stepping
            // by 4). A value the target column cannot store makes the DataRow assignment throw.
            r[ConstantTable.GetEnumValue(194464)] = ChartOptionsShowTemperatureGetter.Get(UserProfileInstanceGetter.GetInstance().ChartOptions);
            // Every label goes through BuildMessage with the same second argument and an empty
            // third. Only the resource key differs from row to row.
            r[ConstantTable.GetEnumValue(194468)] = MessageFormatter.BuildMessage(resManager.GetString(StringResources.GetString(33357)), StringResources.GetString(132921), "");
            // The third cell is a fixed string per row taken from StringResources, not from the
            // profile, so it does not change between calls.
            r[ConstantTable.GetEnumValue(194472)] = StringResources.GetString(181637);
            // The last cell of the row comes from a second getter over the same ChartOptions
            // object, read at the same moment as the first cell.
            r[ConstantTable.GetEnumValue(194476)] = ChartOptionsShowMarkersGetter.Get(UserProfileInstanceGetter.GetInstance().ChartOptions);
            tmpTbl.Rows.Add(r);
            r = tmpTbl.NewRow();
            r[ConstantTable.GetEnumValue(194480)] = ChartOptionsShowMarkersGetter.Get(UserProfileInstanceGetter.GetInstance().ChartOptions);
            // Unlike the first row, this label is looked up in InternalConstants.ResM. Rows three,
            // nine and thirteen do the same.
            r[ConstantTable.GetEnumValue(194484)] = MessageFormatter.BuildMessage(InternalConstants.ResM.GetString(StringResources.GetString(198973)), StringResources.GetString(132921), "");
            r[ConstantTable.GetEnumValue(194488)] = StringResources.GetString(181593);
            r[ConstantTable.GetEnumValue(194492)] = ChartOptionsShowEventsGetter.Get(UserProfileInstanceGetter.GetInstance().ChartOptions);
            tmpTbl.Rows.Add(r);
            r = tmpTbl.NewRow();
            r[ConstantTable.GetEnumValue(194496)] = ChartOptionsGraphColorsGetter.Get(UserProfileInstanceGetter.GetInstance().ChartOptions);
            r[ConstantTable.GetEnumValue(194500)] = MessageFormatter.BuildMessage(InternalConstants.ResM.GetString(StringResources.GetString(199000)), StringResources.GetString(132921), "");
            r[ConstantTable.GetEnumValue(194504)] = StringResources.GetString(181616);
            r[ConstantTable.GetEnumValue(194508)] = ChartOptionsShowEventsGetter.Get(UserProfileInstanceGetter.GetInstance().ChartOptions);
            tmpTbl.Rows.Add(r);
            r = tmpTbl.NewRow();
            r[ConstantTable.GetEnumValue(194512)] = ChartOptionsShowGapsGetter.Get(UserProfileInstanceGetter.GetInstance().ChartOptions);
            r[ConstantTable.GetEnumValue(194516)] = MessageFormatter.BuildMessage(resManager.GetString(StringResources.GetString(33495)), StringResources.GetString(132921), "");
            r[ConstantTable.GetEnumValue(194520)] = StringResources.GetString(181668);
            r[ConstantTable.GetEnumValue(194524)] = ChartOptionsShowXGridGetter.Get(UserProfileInstanceGetter.GetInstance().ChartOptions);
            tmpTbl.Rows.Add(r);
            r = tmpTbl.NewRow();
            r[ConstantTable.GetEnumValue(194528)] = ChartOptionsShowMinMaxMeanGetter.Get(UserProfileInstanceGetter.GetInstance().ChartOptions);
            r[ConstantTable.GetEnumValue(194532)] = MessageFormatter.BuildMessage(resManager.GetString(StringResources.GetString(33566)), StringResources.GetString(132921), "");
            r[ConstantTable.GetEnumValue(194536)] = StringResources.GetString(181695);
            // This getter is called through Invoke rather than Get, but it receives the same
            // ChartOptions argument as the others.
            r[ConstantTable.GetEnumValue(194540)] = ChartOptionsShowInspectionMarksGetter.Invoke(UserProfileInstanceGetter.GetInstance().ChartOptions);
            tmpTbl.Rows.Add(r);
            r = tmpTbl.NewRow();
            r[ConstantTable.GetEnumValue(194544)] = ChartOptionsShowDownloadMarksGetter.Get(UserProfileInstanceGetter.GetInstance().ChartOptions);
            r[ConstantTable.GetEnumValue(194548)] = MessageFormatter.BuildMessage(resManager.GetString(StringResources.GetString(33631)), StringResources.GetString(132921), "");
            r[ConstantTable.GetEnumValue(194552)] = StringResources.GetString(199025);
            // Here the fourth cell is filled from another ConstantTable value rather than the
            // profile, so it is the same on every call. The pause, invalid and final rows follow
            // this pattern too.
            r[ConstantTable.GetEnumValue(194556)] = ConstantTable.GetEnumValue(194560);
            tmpTbl.Rows.Add(r);
            r = tmpTbl.NewRow();
            r[ConstantTable.GetEnumValue(194564)] = ChartOptionsShowPauseGetter.Get(UserProfileInstanceGetter.GetInstance().ChartOptions);
            r[ConstantTable.GetEnumValue(194568)] = MessageFormatter.BuildMessage(resManager.GetString(StringResources.GetString(33688)), StringResources.GetString(132921), "");
            r[ConstantTable.GetEnumValue(194572)] = StringResources.GetString(199052);
            r[ConstantTable.GetEnumValue(194576)] = ConstantTable.GetEnumValue(194580);
            tmpTbl.Rows.Add(r);
            r = tmpTbl.NewRow();
            r[ConstantTable.GetEnumValue(194584)] = ChartOptionsShowInvalidGetter.Get(UserProfileInstanceGetter.GetInstance().ChartOptions);
            r[ConstantTable.GetEnumValue(194588)] = MessageFormatter.BuildMessage(resManager.GetString(StringResources.GetString(33745)), StringResources.GetString(132921), "");
            r[ConstantTable.GetEnumValue(194592)] = StringResources.GetString(197275);
            r[ConstantTable.GetEnumValue(194596)] = ConstantTable.GetEnumValue(194600);
            tmpTbl.Rows.Add(r);
            r = tmpTbl.NewRow();
            r[ConstantTable.GetEnumValue(194604)] = ChartOptionsShowThermometerGetter.Get(UserProfileInstanceGetter.GetInstance().ChartOptions);
            r[ConstantTable.GetEnumValue(194608)] = MessageFormatter.BuildMessage(InternalConstants.ResM.GetString(StringResources.GetString(199079)), StringResources.GetString(132921), "");
            r[ConstantTable.GetEnumValue(194612)] = StringResources.GetString(181716);
            r[ConstantTable.GetEnumValue(194616)] = ChartOptionsShowElapsedTimeGetter.Get(UserProfileInstanceGetter.GetInstance().ChartOptions);
            tmpTbl.Rows.Add(r);
            r = tmpTbl.NewRow();
            r[ConstantTable.GetEnumValue(194620)] = ChartOptionsShowAlarmAreaGetter.Get(UserProfileInstanceGetter.GetInstance().ChartOptions);
            r[ConstantTable.GetEnumValue(194624)] = MessageFormatter.BuildMessage(resManager.GetString(StringResources.GetString(33808)), StringResources.GetString(132921), "");
            r[ConstantTable.GetEnumValue(194628)] = StringResources.GetString(181749);
            r[ConstantTable.GetEnumValue(194632)] = ChartOptionsShowHighLimitAreaGetter.Get(UserProfileInstanceGetter.GetInstance().ChartOptions);
            tmpTbl.Rows.Add(r);
            r = tmpTbl.NewRow();
            r[ConstantTable.GetEnumValue(194636)] = ChartOptionsShowLowLimitAreaGetter.Get(UserProfileInstanceGetter.GetInstance().ChartOptions);
            r[ConstantTable.GetEnumValue(194640)] = MessageFormatter.BuildMessage(resManager.GetString(StringResources.GetString(33873)), StringResources.GetString(132921), "");
            r[ConstantTable.GetEnumValue(194644)] = StringResources.GetString(181768);
            r[ConstantTable.GetEnumValue(194648)] = ChartOptionsShowNormalAreaGetter.Get(UserProfileInstanceGetter.GetInstance().ChartOptions);
            tmpTbl.Rows.Add(r);
            r = tmpTbl.NewRow();
            r[ConstantTable.GetEnumValue(194652)] = ChartOptionsShowYGridGetter.Get(UserProfileInstanceGetter.GetInstance().ChartOptions);
            r[ConstantTable.GetEnumValue(194656)] = MessageFormatter.BuildMessage(resManager.GetString(StringResources.GetString(33934)), StringResources.GetString(132921), "");
            r[ConstantTable.GetEnumValue(194660)] = StringResources.GetString(181783);
            r[ConstantTable.GetEnumValue(194664)] = ChartOptionsAlingChartsGetter.Get(UserProfileInstanceGetter.GetInstance().ChartOptions);
            tmpTbl.Rows.Add(r);
            r = tmpTbl.NewRow();
            // UserProfileLimitToRatedGetter reads the settings instance itself rather than ChartOptions. Its bool is
            // mapped to 1 or 0 and compared with a constant, so the checkbox is ticked only when
            // that constant equals the mapped value. For example, if the getter is true and the
            // constant is 0, the box shows unticked.
            r[ConstantTable.GetEnumValue(194668)] = (UserProfileLimitToRatedGetter.Get(UserProfileInstanceGetter.GetInstance()) ? 1 : 0) == ConstantTable.GetEnumValue(194672);
            // The final row's label also comes from InternalConstants.ResM. Its fourth cell is
            // again a constant.
            r[ConstantTable.GetEnumValue(194676)] = MessageFormatter.BuildMessage(InternalConstants.ResM.GetString(StringResources.GetString(199126)), StringResources.GetString(132921), "");
            r[ConstantTable.GetEnumValue(194680)] = StringResources.GetString(199173);
            r[ConstantTable.GetEnumValue(194684)] = ConstantTable.GetEnumValue(194688);
            tmpTbl.Rows.Add(r);
            // The returned table holds thirteen rows in insertion order. AcceptChanges is not
            // called, so every row still has the Added row state when the caller receives it.
            return tmpTbl;
        }
    }
}
