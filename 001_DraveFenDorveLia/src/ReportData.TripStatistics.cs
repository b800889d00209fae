/*
 * Builds the trip statistics report table as a DataTable whose cells are filled with text.
 * TripStatistics first scans one sensor's statistics list for entries of the wanted types and
 * stores them in the LowestSta and HighestSta arrays. It then picks one of those arrays as the
 * source for the lowest, highest, average and deviation rows. Next it walks a row counter up to a
 * limit set by chart options and sensor count, and fills each row's cells with labels, rounded
 * numbers, reading times or placeholder text. Formatting relies on ReportData members used here
 * without qualification: tab, numdps, dpformat, StatsType and the document scale.
 */
using DraveFen.SDK.DraveFenIO;
using Singletons;
using System;
using System.ComponentModel;
using System.Data;

namespace DraveFen.DorveLia
{

    public partial class ReportData
    {

        /// <summary>
        /// The Select attribute lets data-source designers such as ObjectDataSource list this as a
        /// select method. The method takes no arguments and returns a new table on each call, with
        /// one row for each counter value that passes the final option check.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable TripStatistics()
        {
            // Both arrays are sized by ConstantTable lookups and are filled from sensor statistics
            // only in the scan loop below. Slots the scan does not set keep whatever
            // StatisticsArrayFactory put there.
            Statistics[] LowestSta = StatisticsArrayFactory.CreateStatisticsArray(ConstantTable.GetEnumValue(166444));
            Statistics[] HighestSta = StatisticsArrayFactory.CreateStatisticsArray(ConstantTable.GetEnumValue(166448));
            // IsActivity starts from a constant and can be reassigned inside the scan loop. If it
            // is still false after the scan, the fallback branch and the error trace below run.
            bool IsActivity = ConstantTable.GetEnumValue(166452) != 0;
            // arrStats stays null until the selection after the scan. Every later read of min,
            // max, average and deviation values goes through it.
            Statistics[] arrStats = null;
            // thisAliasFormat is the date-time pattern for every reading time in the table. The
            // chart date format and the chart time format each pass through
            // MessageFormatter.BuildMessage with the same two resource strings. The results are
            // then joined with resource 17924 between them.
            string thisAliasFormat = StringConcatThree.FormatMessage(
                MessageFormatter.BuildMessage(ChartOptionsDateFormatGetter.Invoke(UserProfileInstanceGetter.Call().ChartOptions), StringResources.GetString(17924), StringResources.GetString(43354)),
                StringResources.GetString(17924),
                MessageFormatter.BuildMessage(ChartOptionsTimeFormatGetter.Invoke(UserProfileInstanceGetter.Call().ChartOptions), StringResources.GetString(17924), StringResources.GetString(43354)));
            // The table gets four columns: one from TableColumnAdder and three from
            // DataColumnsAddWithType. The types of the last three come from TypeResolver with the
            // StringHandle type handle. Rows later address these columns by ConstantTable indices
            // rather than by name.
            DataTable dtMinMax = NewEmptyDataTable.Call();
            TableColumnAdder.Invoke(dtMinMax, StringResources.GetString(48636));
            DataColumnsAddWithType.Invoke(DataTableColumnsGetter.Invoke(dtMinMax), StringResources.GetString(169624), TypeResolver.Call(StringHandle.GetTypeHandle()));
            DataColumnsAddWithType.Invoke(DataTableColumnsGetter.Invoke(dtMinMax), StringResources.GetString(169653), TypeResolver.Call(StringHandle.GetTypeHandle()));
            DataColumnsAddWithType.Invoke(DataTableColumnsGetter.Invoke(dtMinMax), StringResources.GetString(169680), TypeResolver.Call(StringHandle.GetTypeHandle()));

            // Scans the statistics list of the sensor picked by ConstantTable indices. The start,
            // the step and the sensor whose list count bounds the loop all come from lookups. If
            // that list is empty, the body never runs and both arrays keep their factory contents.
            for (int j = ConstantTable.GetEnumValue(166460); j < StatisticsListCount.Invoke(ProductSensorListAt.Invoke(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(166520)).Statistics); j += ConstantTable.GetEnumValue(166516))
            {
                // Entries whose Type equals the StatsType member go into two LowestSta slots. If
                // several entries match, each later match overwrites the earlier one, so the last
                // match in the list is the one kept.
                if (StatisticsIndexer.Invoke(ProductSensorListAt.Invoke(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(166464)).Statistics, j).Type == StatsType)
                {
                    LowestSta[ConstantTable.GetEnumValue(166468)] = StatisticsIndexer.Invoke(ProductSensorListAt.Invoke(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(166472)).Statistics, j);
                    LowestSta[ConstantTable.GetEnumValue(166476)] = StatisticsIndexer.Invoke(ProductSensorListAt.Invoke(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(166480)).Statistics, j);
                    // Any StatsType match sets IsActivity from a constant. This is what decides
                    // whether the fallback branch after the loop runs.
                    IsActivity = ConstantTable.GetEnumValue(166484) != 0;
                }
                // This test compares Type as an int against a constant instead of against
                // StatsType. It fills HighestSta separately from LowestSta, and again the last
                // matching entry wins.
                if ((int)StatisticsIndexer.Invoke(ProductSensorListAt.Invoke(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(166488)).Statistics, j).Type == ConstantTable.GetEnumValue(166492))
                {
                    HighestSta[ConstantTable.GetEnumValue(166496)] = StatisticsIndexer.Invoke(ProductSensorListAt.Invoke(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(166500)).Statistics, j);
                    // The second HighestSta slot is filled only when the product has more sensors
                    // than a constant. With fewer sensors, that slot keeps its factory contents.
                    if (ProductSensorListCount.Invoke(DraveFenInfo.Sensors) > ConstantTable.GetEnumValue(166504))
                    {
                        HighestSta[ConstantTable.GetEnumValue(166508)] = StatisticsIndexer.Invoke(ProductSensorListAt.Invoke(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(166512)).Statistics, j);
                    }
                }
            }
            // With no activity match, a LowestSta slot is filled from a fixed list position, but
            // only when the list holds more entries than a constant. That way the indexer is not
            // called on a list that is too short.
            if (IsActivity == false)
            {
                if (StatisticsListCount.Invoke(ProductSensorListAt.Invoke(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(166524)).Statistics) > ConstantTable.GetEnumValue(166528))
                {
                    LowestSta[ConstantTable.GetEnumValue(166532)] = StatisticsIndexer.Invoke(ProductSensorListAt.Invoke(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(166536)).Statistics, ConstantTable.GetEnumValue(166540));
                }
                // After the fallback, an error is traced with the list count formatted into
                // resource 168974. The method then goes on building the table; it does not stop.
                string message = StringResources.GetString(168974);
                int count = StatisticsListCount.Invoke(ProductSensorListAt.Invoke(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(166544)).Statistics);
                DiagnosticsTraceWriteLine.ReportError(StringConcatTwo.Format(message, IntToString.Call(ref count)));
            }

            // The source array is chosen once for all value rows. If the checked HighestSta slot
            // is non-null, every lowest, highest, average, deviation and MKT cell reads
            // HighestSta; otherwise they all read LowestSta. The dew-point rows make their own
            // choice further down.
            if (HighestSta[ConstantTable.GetEnumValue(166548)] != null)
            {
                arrStats = HighestSta;
            }
            else
            {
                arrStats = LowestSta;
            }

            // The row count depends on two things. If inspection marks are off in the chart
            // options, or the sensor count is at or below a constant, the first limit is used;
            // otherwise the second limit is used.
            int limit;
            if (!ChartOptionsShowInspectionMarksGetter.Invoke(UserProfileInstanceGetter.Call().ChartOptions) || ProductSensorListCount.Invoke(DraveFenInfo.Sensors) <= ConstantTable.GetEnumValue(166552))
            {
                limit = ConstantTable.GetEnumValue(166556);
            }
            else
            {
                limit = ConstantTable.GetEnumValue(166560);
            }
            // Each pass builds one row, and which cells are set depends on which compared value i
            // equals. A value of i that matches no branch still produces a row, added with no
            // cells set.
            for (int i = ConstantTable.GetEnumValue(166564); i < limit; i += ConstantTable.GetEnumValue(167164))
            {
                // The row is created from dtMinMax but is not part of the table until the add at
                // the end of the pass. Skipping that add discards the row.
                DataRow dtMinMaxRow = RowFactory.Invoke(dtMinMax);
                DateTime date;
                double value;
                string[] parts;
                object current;

                // The first row is the header. Its two cells use scale symbols: one for the
                // document's scale, and one for a fixed SENSOR_SCALE cast from a constant.
                if (i == 0)
                {
                    DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166568), StringConcatThree.FormatMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(169068)), StringResources.GetString(17924), ReportDataScaleSymbol.Call(this, ReportDataDocumentScaleGetter.Call(this))));
                    DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166572), StringConcatThree.FormatMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(169395)), StringResources.GetString(17924), ReportDataScaleSymbol.Call(this, (SENSOR_SCALE)ConstantTable.GetEnumValue(166576))));
                }
                // The lowest-value row. The label cell is the tab followed by a resource string.
                // Each value cell joins, through StringConcatArray.JoinLines, the value formatted
                // with resource format 28321, separators, a label and the formatted reading time.
                if (i == ConstantTable.GetEnumValue(166580))
                {
                    DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166584), StringConcatTwo.Format(tab, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(169167))));
                    parts = StringArrayFactory.CreateArray(ConstantTable.GetEnumValue(166592));
                    // Unlike the average and deviation cells, the lowest and highest values are
                    // not passed through MathRoundToDigits with numdps. They are formatted
                    // directly with the resource format string instead of dpformat.
                    parts[ConstantTable.GetEnumValue(166596)] = DoubleToStringWithFormat.Call(ref arrStats[ConstantTable.GetEnumValue(166600)].Lowest, StringResources.GetString(28321));
                    parts[ConstantTable.GetEnumValue(166604)] = StringResources.GetString(17924);
                    parts[ConstantTable.GetEnumValue(166608)] = ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(169202));
                    parts[ConstantTable.GetEnumValue(166612)] = StringResources.GetString(17924);
                    // The lowest time passes through ReportDataFormatReadingTime before formatting, so the
                    // shown date is whatever that call returns for this report rather than the raw
                    // stored value.
                    date = ReportDataFormatReadingTime.Call(this, arrStats[ConstantTable.GetEnumValue(166620)].LowestDateTime);
                    parts[ConstantTable.GetEnumValue(166616)] = DateTimeToStringFormat.Call(ref date, thisAliasFormat);
                    DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166588), StringConcatArray.JoinLines(parts));
                    // When the lowest value is above the double threshold from ConstantTable, an
                    // extra cell gets the tab plus resource 32724. This is the same resource that
                    // replaces out-of-range averages.
                    if (arrStats[ConstantTable.GetEnumValue(166624)].Lowest > ConstantTable.GetDoubleValue(166628))
                    {
                        DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166636), StringConcatTwo.Format(tab, StringResources.GetString(32724)));
                    }
                    // The second value cell repeats the same five-part build as the first. It
                    // reads arrStats through its own set of constant indices and writes to
                    // different columns.
                    parts = StringArrayFactory.CreateArray(ConstantTable.GetEnumValue(166644));
                    parts[ConstantTable.GetEnumValue(166648)] = DoubleToStringWithFormat.Call(ref arrStats[ConstantTable.GetEnumValue(166652)].Lowest, StringResources.GetString(28321));
                    parts[ConstantTable.GetEnumValue(166656)] = StringResources.GetString(17924);
                    parts[ConstantTable.GetEnumValue(166660)] = ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(169202));
                    parts[ConstantTable.GetEnumValue(166664)] = StringResources.GetString(17924);
                    date = ReportDataFormatReadingTime.Call(this, arrStats[ConstantTable.GetEnumValue(166672)].LowestDateTime);
                    parts[ConstantTable.GetEnumValue(166668)] = DateTimeToStringFormat.Call(ref date, thisAliasFormat);
                    DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166640), StringConcatArray.JoinLines(parts));
                    if (arrStats[ConstantTable.GetEnumValue(166676)].Lowest > ConstantTable.GetDoubleValue(166680))
                    {
                        DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166688), StringConcatTwo.Format(tab, StringResources.GetString(32724)));
                    }
                }
                // The highest-value row mirrors the lowest-value row, using Highest and
                // HighestDateTime. It has the same extra cell when the value is above a constant
                // threshold.
                if (i == ConstantTable.GetEnumValue(166692))
                {
                    DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166696), StringConcatTwo.Format(tab, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(169237))));
                    parts = StringArrayFactory.CreateArray(ConstantTable.GetEnumValue(166704));
                    parts[ConstantTable.GetEnumValue(166708)] = DoubleToStringWithFormat.Call(ref arrStats[ConstantTable.GetEnumValue(166712)].Highest, StringResources.GetString(28321));
                    parts[ConstantTable.GetEnumValue(166716)] = StringResources.GetString(17924);
                    parts[ConstantTable.GetEnumValue(166720)] = ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(169202));
                    parts[ConstantTable.GetEnumValue(166724)] = StringResources.GetString(17924);
                    date = ReportDataFormatReadingTime.Call(this, arrStats[ConstantTable.GetEnumValue(166732)].HighestDateTime);
                    parts[ConstantTable.GetEnumValue(166728)] = DateTimeToStringFormat.Call(ref date, thisAliasFormat);
                    DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166700), StringConcatArray.JoinLines(parts));
                    if (arrStats[ConstantTable.GetEnumValue(166736)].Highest > ConstantTable.GetDoubleValue(166740))
                    {
                        DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166748), StringConcatTwo.Format(tab, StringResources.GetString(32724)));
                    }
                    parts = StringArrayFactory.CreateArray(ConstantTable.GetEnumValue(166756));
                    parts[ConstantTable.GetEnumValue(166760)] = DoubleToStringWithFormat.Call(ref arrStats[ConstantTable.GetEnumValue(166764)].Highest, StringResources.GetString(28321));
                    parts[ConstantTable.GetEnumValue(166768)] = StringResources.GetString(17924);
                    parts[ConstantTable.GetEnumValue(166772)] = ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(169202));
                    parts[ConstantTable.GetEnumValue(166776)] = StringResources.GetString(17924);
                    date = ReportDataFormatReadingTime.Call(this, arrStats[ConstantTable.GetEnumValue(166784)].HighestDateTime);
                    parts[ConstantTable.GetEnumValue(166780)] = DateTimeToStringFormat.Call(ref date, thisAliasFormat);
                    DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166752), StringConcatArray.JoinLines(parts));
                    if (arrStats[ConstantTable.GetEnumValue(166788)].Highest > ConstantTable.GetDoubleValue(166792))
                    {
                        DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166800), StringConcatTwo.Format(tab, StringResources.GetString(32724)));
                    }
                }
                // The average row. Each value cell either shows a formatted average or, when
                // DoubleIsNaNCheck flags it, the text built from the cell's current content.
                if (i == ConstantTable.GetEnumValue(166804))
                {
                    DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166808), StringConcatTwo.Format(tab, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(169705))));
                    if (DoubleIsNaNCheck.Call(arrStats[ConstantTable.GetEnumValue(166812)].Average))
                    {
                        current = DataRowColumnValueGetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166820));
                        // When DoubleIsNaNCheck flags the average, the cell's current text is
                        // read first and the output is composed from it, the tab and a resource
                        // string. A null cell passes null into the formatter.
                        DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166816), StringConcatThree.FormatMessage(current == null ? null : ConvertObjectToString.GetExceptionText(current), tab, StringResources.GetString(28314)));
                    }
                    else
                    {
                        string averageText;
                        // Only the first average cell checks OutOfRange. In that case it shows
                        // resource 32724 instead of a number, while the second cell has no such
                        // check.
                        if (!arrStats[ConstantTable.GetEnumValue(166828)].OutOfRange)
                        {
                            // Every numeric cell follows the same path: the value goes through
                            // MathRoundToDigits with numdps, then DoubleToStringWithFormat with dpformat.
                            // Changing either field changes all of these columns together.
                            value = MathRoundToDigits.Call(arrStats[ConstantTable.GetEnumValue(166832)].Average, numdps);
                            averageText = DoubleToStringWithFormat.Call(ref value, dpformat);
                        }
                        else
                        {
                            averageText = StringResources.GetString(32724);
                        }
                        DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166824), averageText);
                    }
                    if (DoubleIsNaNCheck.Call(arrStats[ConstantTable.GetEnumValue(166836)].Average))
                    {
                        current = DataRowColumnValueGetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166844));
                        DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166840), StringConcatThree.FormatMessage(current == null ? null : ConvertObjectToString.GetExceptionText(current), tab, StringResources.GetString(28314)));
                    }
                    else
                    {
                        value = MathRoundToDigits.Call(arrStats[ConstantTable.GetEnumValue(166852)].Average, numdps);
                        DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166848), DoubleToStringWithFormat.Call(ref value, dpformat));
                    }
                }
                // The deviation row. The profile's deviation option chooses the statistic. For
                // example, an option of 0 appends resource 169775 to the label and shows
                // StandDevSampleBased, while 1 or any other nonzero value appends resource 169784
                // and shows StandDevPopulationBased.
                if (i == ConstantTable.GetEnumValue(166856))
                {
                    DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166860), StringConcatTwo.Format(tab, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(169736))));
                    if (StatisticsOptionsDeviationGetter.Invoke(UserProfileInstanceGetter.Call().StatisticsOptions) == 0)
                    {
                        current = DataRowColumnValueGetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166868));
                        // The label is rebuilt from whatever the read cell already holds, plus a
                        // suffix. So the result depends on the cells written to this row earlier
                        // in the same pass.
                        DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166864), StringConcatTwo.Format(current == null ? null : ConvertObjectToString.GetExceptionText(current), StringResources.GetString(169775)));
                        if (DoubleIsNaNCheck.Call(arrStats[ConstantTable.GetEnumValue(166872)].StandDevSampleBased))
                        {
                            current = DataRowColumnValueGetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166880));
                            DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166876), StringConcatThree.FormatMessage(current == null ? null : ConvertObjectToString.GetExceptionText(current), tab, StringResources.GetString(28314)));
                        }
                        else
                        {
                            value = MathRoundToDigits.Call(arrStats[ConstantTable.GetEnumValue(166888)].StandDevSampleBased, numdps);
                            DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166884), DoubleToStringWithFormat.Call(ref value, dpformat));
                        }
                        if (DoubleIsNaNCheck.Call(arrStats[ConstantTable.GetEnumValue(166892)].StandDevSampleBased))
                        {
                            current = DataRowColumnValueGetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166900));
                            DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166896), StringConcatThree.FormatMessage(current == null ? null : ConvertObjectToString.GetExceptionText(current), tab, StringResources.GetString(28314)));
                        }
                        else
                        {
                            value = MathRoundToDigits.Call(arrStats[ConstantTable.GetEnumValue(166908)].StandDevSampleBased, numdps);
                            DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166904), DoubleToStringWithFormat.Call(ref value, dpformat));
                        }
                    }
                    else
                    {
                        current = DataRowColumnValueGetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166916));
                        DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166912), StringConcatTwo.Format(current == null ? null : ConvertObjectToString.GetExceptionText(current), StringResources.GetString(169784)));
                        if (DoubleIsNaNCheck.Call(arrStats[ConstantTable.GetEnumValue(166920)].StandDevPopulationBased))
                        {
                            current = DataRowColumnValueGetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166928));
                            DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166924), StringConcatThree.FormatMessage(current == null ? null : ConvertObjectToString.GetExceptionText(current), tab, StringResources.GetString(28314)));
                        }
                        else
                        {
                            value = MathRoundToDigits.Call(arrStats[ConstantTable.GetEnumValue(166936)].StandDevPopulationBased, numdps);
                            DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166932), DoubleToStringWithFormat.Call(ref value, dpformat));
                        }
                        if (DoubleIsNaNCheck.Call(arrStats[ConstantTable.GetEnumValue(166940)].StandDevPopulationBased))
                        {
                            current = DataRowColumnValueGetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166948));
                            DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166944), StringConcatThree.FormatMessage(current == null ? null : ConvertObjectToString.GetExceptionText(current), tab, StringResources.GetString(28314)));
                        }
                        else
                        {
                            value = MathRoundToDigits.Call(arrStats[ConstantTable.GetEnumValue(166956)].StandDevPopulationBased, numdps);
                            DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166952), DoubleToStringWithFormat.Call(ref value, dpformat));
                        }
                    }
                }
                // The MKT row. The label's placeholder resource is swapped for the MKT constant
                // from the statistics options, formatted by DoubleToString rather than with
                // dpformat.
                if (i == ConstantTable.GetEnumValue(166960))
                {
                    DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166964), StringConcatTwo.Format(tab, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(168730))));
                    // The MKT label is the cell's existing text with the placeholder resource
                    // replaced by a value from the statistics options, formatted through
                    // DoubleToString.
                    string mktText = ConvertObjectToString.GetExceptionText(DataRowColumnValueGetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166972)));
                    string mktPlaceholder = StringResources.GetString(31980);
                    value = StatisticsOptionsMktConstantGetter.Invoke(UserProfileInstanceGetter.Call().StatisticsOptions);
                    DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166968), MessageFormatter.BuildMessage(mktText, mktPlaceholder, DoubleToString.Call(ref value)));
                    // Unlike the average and deviation rows, a NaN MKT does not read the cell's
                    // existing text. It writes the tab plus resource 28314 directly.
                    if (DoubleIsNaNCheck.Call(arrStats[ConstantTable.GetEnumValue(166976)].MKT))
                    {
                        DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166980), StringConcatTwo.Format(tab, StringResources.GetString(28314)));
                    }
                    else
                    {
                        value = MathRoundToDigits.Call(arrStats[ConstantTable.GetEnumValue(166988)].MKT, numdps);
                        DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166984), DoubleToStringWithFormat.Call(ref value, dpformat));
                    }
                }
                // The dew-difference range row. It checks HighestSta itself for null instead of
                // reading arrStats, so its source follows its own constant index.
                if (i == ConstantTable.GetEnumValue(166992))
                {
                    DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(166996), StringConcatThree.FormatMessage(tab, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(169795)), StringResources.GetString(37295)));
                    if (HighestSta[ConstantTable.GetEnumValue(167000)] != null)
                    {
                        // A minimum above the maximum marks the range as unusable. For example,
                        // MinDewDiff 3.0 with MaxDewDiff 1.5 shows resource 32724. MinDewDiff 1.5
                        // with MaxDewDiff 3.0 rounds both values and joins them around label
                        // resource 31027.
                        if (HighestSta[ConstantTable.GetEnumValue(167004)].MinDewDiff > HighestSta[ConstantTable.GetEnumValue(167008)].MaxDewDiff)
                        {
                            DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(167012), StringResources.GetString(32724));
                        }
                        else
                        {
                            parts = StringArrayFactory.CreateArray(ConstantTable.GetEnumValue(167020));
                            value = MathRoundToDigits.Call(HighestSta[ConstantTable.GetEnumValue(167028)].MinDewDiff, numdps);
                            parts[ConstantTable.GetEnumValue(167024)] = DoubleToStringWithFormat.Call(ref value, dpformat);
                            parts[ConstantTable.GetEnumValue(167032)] = StringResources.GetString(17924);
                            parts[ConstantTable.GetEnumValue(167036)] = ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(31027));
                            parts[ConstantTable.GetEnumValue(167040)] = StringResources.GetString(17924);
                            value = MathRoundToDigits.Call(HighestSta[ConstantTable.GetEnumValue(167048)].MaxDewDiff, numdps);
                            parts[ConstantTable.GetEnumValue(167044)] = DoubleToStringWithFormat.Call(ref value, dpformat);
                            DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(167016), StringConcatArray.JoinLines(parts));
                        }
                    }
                    else if (LowestSta[ConstantTable.GetEnumValue(167052)].MinDewDiff > LowestSta[ConstantTable.GetEnumValue(167056)].MaxDewDiff)
                    {
                        DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(167060), StringResources.GetString(32724));
                    }
                    else
                    {
                        parts = StringArrayFactory.CreateArray(ConstantTable.GetEnumValue(167068));
                        value = MathRoundToDigits.Call(LowestSta[ConstantTable.GetEnumValue(167076)].MinDewDiff, numdps);
                        parts[ConstantTable.GetEnumValue(167072)] = DoubleToStringWithFormat.Call(ref value, dpformat);
                        parts[ConstantTable.GetEnumValue(167080)] = StringResources.GetString(17924);
                        parts[ConstantTable.GetEnumValue(167084)] = ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(31027));
                        parts[ConstantTable.GetEnumValue(167088)] = StringResources.GetString(17924);
                        value = MathRoundToDigits.Call(LowestSta[ConstantTable.GetEnumValue(167096)].MaxDewDiff, numdps);
                        parts[ConstantTable.GetEnumValue(167092)] = DoubleToStringWithFormat.Call(ref value, dpformat);
                        DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(167064), StringConcatArray.JoinLines(parts));
                    }
                }
                // The average dew-difference row. It picks HighestSta or LowestSta with the same
                // null test as the range row above, then rounds and formats AvgDewDiff with numdps
                // and dpformat.
                if (i == ConstantTable.GetEnumValue(167100))
                {
                    DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(167104), StringConcatThree.FormatMessage(tab, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(169826)), StringResources.GetString(37295)));
                    if (HighestSta[ConstantTable.GetEnumValue(167108)] != null)
                    {
                        // The dew-point average is hidden behind the placeholder both when the
                        // min/max range is unusable and when DoubleIsNaNCheck flags the average
                        // itself.
                        if (HighestSta[ConstantTable.GetEnumValue(167112)].MinDewDiff > HighestSta[ConstantTable.GetEnumValue(167116)].MaxDewDiff || DoubleIsNaNCheck.Call(HighestSta[ConstantTable.GetEnumValue(167120)].AvgDewDiff))
                        {
                            DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(167124), StringResources.GetString(32724));
                        }
                        else
                        {
                            value = MathRoundToDigits.Call(HighestSta[ConstantTable.GetEnumValue(167132)].AvgDewDiff, numdps);
                            DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(167128), DoubleToStringWithFormat.Call(ref value, dpformat));
                        }
                    }
                    else if (LowestSta[ConstantTable.GetEnumValue(167136)].MinDewDiff > LowestSta[ConstantTable.GetEnumValue(167140)].MaxDewDiff || DoubleIsNaNCheck.Call(LowestSta[ConstantTable.GetEnumValue(167144)].AvgDewDiff))
                    {
                        DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(167148), StringResources.GetString(32724));
                    }
                    else
                    {
                        value = MathRoundToDigits.Call(LowestSta[ConstantTable.GetEnumValue(167156)].AvgDewDiff, numdps);
                        DataRowColumnValueSetter.Invoke(dtMinMaxRow, ConstantTable.GetEnumValue(167152), DoubleToStringWithFormat.Call(ref value, dpformat));
                    }
                }
                // For the counter value compared here, the row is dropped when the profile's
                // summary selections have ShowMkt off. The continue skips the add below, so that
                // row never reaches the table.
                if (i == ConstantTable.GetEnumValue(167160))
                {
                    if (!StatsSelectionShowMktGetter.Invoke(StatisticsOptionsSummarySelectionsGetter.Invoke(UserProfileInstanceGetter.Call().StatisticsOptions)))
                    {
                        continue;
                    }
                }

                // Rows are appended in counter order. The table's row order therefore follows the
                // compared constants, not the order of the branches in the source.
                DataRowCollectionAdd.Invoke(DataTableRowsGetter.Invoke(dtMinMax), dtMinMaxRow);
            }

            // The table is built fresh on every call and handed to the caller. No copy is kept in
            // ReportData.
            return dtMinMax;
        }

    }

}
