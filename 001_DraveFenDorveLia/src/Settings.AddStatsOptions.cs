/*
 * Builds a three-column DataTable with one row for each of ten statistics selections, filled from
 * a StatisticsSelections object. Each row pairs a value read from the selections by that option's
 * getter with a text looked up through the resource manager and a value taken from ConstantTable.
 * Rows are appended in a fixed sequence, so the table's row order is the order of the blocks
 * below.
 */
using System.Data;
using System.IO.Ports;
using System.Management;
using System.Net.Http;
using System.Text;
using System.Windows.Forms;
using System.Web;
using FTD2XX_NET;
using System.Resources;
using Telerik.WinControls.UI;
using Singletons;

namespace DraveFen.DorveLia
{
    public partial class Settings : RadForm
    {
        /// <summary>
        /// Builds and returns a new table on every call; Selections is only read, through the
        /// getters, and never written here.
        /// </summary>
        private DataTable AddStatsOptions(StatisticsSelections Selections)
        {
            DataTable OutputTable = new DataTable();
            // The column types are set here: a bool, a string and a decimal column, with headers
            // taken from StringResources. A cell assigned a value that cannot be converted to its
            // column's type makes DataRow throw.
            DataColumn ItemColumnM = OutputTable.Columns.Add(StringResources.GetString(198934), typeof(bool));
            DataColumn ItemColumnC = OutputTable.Columns.Add(StringResources.GetString(1982), typeof(string));
            DataColumn ItemColumnI = OutputTable.Columns.Add(StringResources.GetString(198949), typeof(decimal));

            // Every block follows the same pattern. NewRow gives a row with the table's schema
            // that is not yet part of the table, three cells are set, and then Rows.Add appends
            // it.
            DataRow OutputRow = OutputTable.NewRow();
            OutputRow[ConstantTable.GetEnumValue(194692)] = StatsSelectionShowElapsedGetter.GetValue(Selections);
            // The text is a two-step lookup: StringResources yields a key, and
            // InternalConstants.ResM resolves that key to the string stored in the cell.
            OutputRow[ConstantTable.GetEnumValue(194696)] = InternalConstants.ResM.GetString(StringResources.GetString(199194));
            // The third cell gets a value from ConstantTable rather than from Selections.
            OutputRow[ConstantTable.GetEnumValue(194700)] = ConstantTable.GetEnumValue(194704);
            // Without this Add the row would be dropped. OutputRow is then reused to hold the next
            // new row.
            OutputTable.Rows.Add(OutputRow);

            OutputRow = OutputTable.NewRow();
            OutputRow[ConstantTable.GetEnumValue(194708)] = StatsSelectionShowRangeGetter.GetValue(Selections);
            OutputRow[ConstantTable.GetEnumValue(194712)] = InternalConstants.ResM.GetString(StringResources.GetString(199237));
            OutputRow[ConstantTable.GetEnumValue(194716)] = ConstantTable.GetEnumValue(194720);
            OutputTable.Rows.Add(OutputRow);

            OutputRow = OutputTable.NewRow();
            OutputRow[ConstantTable.GetEnumValue(194724)] = StatsSelectionShowAverageGetter.GetValue(Selections);
            OutputRow[ConstantTable.GetEnumValue(194728)] = InternalConstants.ResM.GetString(StringResources.GetString(199290));
            OutputRow[ConstantTable.GetEnumValue(194732)] = ConstantTable.GetEnumValue(194736);
            OutputTable.Rows.Add(OutputRow);

            OutputRow = OutputTable.NewRow();
            OutputRow[ConstantTable.GetEnumValue(194740)] = StatsSelectionShowDeviationGetter.GetValue(Selections);
            OutputRow[ConstantTable.GetEnumValue(194744)] = InternalConstants.ResM.GetString(StringResources.GetString(199333));
            OutputRow[ConstantTable.GetEnumValue(194748)] = ConstantTable.GetEnumValue(194752);
            OutputTable.Rows.Add(OutputRow);

            OutputRow = OutputTable.NewRow();
            OutputRow[ConstantTable.GetEnumValue(194756)] = StatsSelectionShowDmBelowAlertGetter.GetValue(Selections);
            OutputRow[ConstantTable.GetEnumValue(194760)] = InternalConstants.ResM.GetString(StringResources.GetString(199380));
            OutputRow[ConstantTable.GetEnumValue(194764)] = ConstantTable.GetEnumValue(194768);
            OutputTable.Rows.Add(OutputRow);

            OutputRow = OutputTable.NewRow();
            OutputRow[ConstantTable.GetEnumValue(194772)] = StatsSelectionShowDmAboveAlertGetter.GetValue(Selections);
            OutputRow[ConstantTable.GetEnumValue(194776)] = InternalConstants.ResM.GetString(StringResources.GetString(199423));
            OutputRow[ConstantTable.GetEnumValue(194780)] = ConstantTable.GetEnumValue(194784);
            OutputTable.Rows.Add(OutputRow);

            OutputRow = OutputTable.NewRow();
            OutputRow[ConstantTable.GetEnumValue(194788)] = StatsSelectionShowMktGetter.GetValue(Selections);
            OutputRow[ConstantTable.GetEnumValue(194792)] = InternalConstants.ResM.GetString(StringResources.GetString(199466));
            OutputRow[ConstantTable.GetEnumValue(194796)] = ConstantTable.GetEnumValue(194800);
            OutputTable.Rows.Add(OutputRow);

            OutputRow = OutputTable.NewRow();
            OutputRow[ConstantTable.GetEnumValue(194804)] = StatsSelectionShowTimeBelowGetter.GetValue(Selections);
            OutputRow[ConstantTable.GetEnumValue(194808)] = InternalConstants.ResM.GetString(StringResources.GetString(199501));
            OutputRow[ConstantTable.GetEnumValue(194812)] = ConstantTable.GetEnumValue(194816);
            OutputTable.Rows.Add(OutputRow);

            OutputRow = OutputTable.NewRow();
            OutputRow[ConstantTable.GetEnumValue(194820)] = StatsSelectionShowTimeAboveGetter.GetValue(Selections);
            OutputRow[ConstantTable.GetEnumValue(194824)] = InternalConstants.ResM.GetString(StringResources.GetString(199548));
            OutputRow[ConstantTable.GetEnumValue(194828)] = ConstantTable.GetEnumValue(194832);
            OutputTable.Rows.Add(OutputRow);

            OutputRow = OutputTable.NewRow();
            // This is the tenth and last row. Adding an option means another block of this shape
            // with its own getter and keys.
            OutputRow[ConstantTable.GetEnumValue(194836)] = StatsSelectionShowTimeNotGetter.GetValue(Selections);
            OutputRow[ConstantTable.GetEnumValue(194840)] = InternalConstants.ResM.GetString(StringResources.GetString(199595));
            OutputRow[ConstantTable.GetEnumValue(194844)] = ConstantTable.GetEnumValue(194848);
            OutputTable.Rows.Add(OutputRow);
            // The table is returned with every row in the Added state, since AcceptChanges is not
            // called.
            return OutputTable;
        }
    }
}
