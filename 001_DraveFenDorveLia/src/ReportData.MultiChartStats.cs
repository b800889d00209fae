/*
 * Builds report text about the recorder. One method turns a row of the multi chart statistics
 * table into a one-row DataTable of labelled strings with units. The other fills a resource text
 * template with the recorder's serial number, version, logger ID, logger name, product name and a
 * product description. Both take their labels, column names, cell positions and thresholds from
 * the shared string and integer tables at run time. The chart method reads the class's
 * multichartstats table and DocumentScale, and the recorder method reads sensorIndex and
 * DraveFenInfo.
 */
using System;
using System.Text;
using System.Data;
using System.Web;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class ReportData
    {
        /// <summary>
        /// Provides a list of information to be displayed in the report's multi chart
        /// </summary>
        private DataTable GetMultiChartStats(bool IsZoomed)
        {
            /* Adds DraveFen information to multi chart */
            DataTable mchartdata;
            mchartdata = new DataTable();
            try
            {
                mchartdata.TableName = Singletons.StringTable.GetString(168885);

                mchartdata.Columns.Add(Singletons.StringTable.GetString(168327), typeof(string));
                mchartdata.Columns.Add(Singletons.StringTable.GetString(168356), typeof(string));
                mchartdata.Columns.Add(Singletons.StringTable.GetString(168383), typeof(string));
                mchartdata.Columns.Add(Singletons.StringTable.GetString(168416), typeof(string));
                mchartdata.Columns.Add(Singletons.StringTable.GetString(168447), typeof(string));
                mchartdata.Columns.Add(Singletons.StringTable.GetString(168472), typeof(string));
                mchartdata.Columns.Add(Singletons.StringTable.GetString(168495), typeof(string));
                mchartdata.Columns.Add(Singletons.StringTable.GetString(168526), typeof(string));

                // Exactly one row is built, and all eight columns hold text.
                DataRow _Row = mchartdata.NewRow();
                // The default row index comes from the integer table. When zoomed, a second index
                // is used only if multichartstats has more rows than a table-given count.
                short index = (short)Singletons.IntTable.GetEnumValue(163552);
                if (IsZoomed)
                {
                    if (multichartstats.Rows.Count > Singletons.IntTable.GetEnumValue(163556))
                    {
                        index = (short)Singletons.IntTable.GetEnumValue(163560);
                    }
                }

                // Keeps the index inside multichartstats so the row lookups cannot throw. With an
                // empty table this goes to the else branch.
                if (index < multichartstats.Rows.Count)
                {
                    _Row[Singletons.IntTable.GetEnumValue(163564)] = InternalConstants.ResM.GetString(Singletons.StringTable.GetString(30949));
                    // The value cell is a tab followed by the statistic and the symbol of the
                    // current DocumentScale.
                    _Row[Singletons.IntTable.GetEnumValue(163568)] = tab
                        + multichartstats.Rows[index][Singletons.IntTable.GetEnumValue(163572)]?.ToString()
                        + GetScaleSymbol(DocumentScale);
                    if (Convert.ToDouble((string)multichartstats.Rows[index][Singletons.IntTable.GetEnumValue(163576)]) > Singletons.IntTable.GetEnumValue(163580))
                        _Row[Singletons.IntTable.GetEnumValue(163584)] = _Row[Singletons.IntTable.GetEnumValue(163588)]?.ToString()
                            + Singletons.StringTable.GetString(35789)
                            + multichartstats.Rows[index][Singletons.IntTable.GetEnumValue(163592)]?.ToString()
                            + GetScaleSymbol((SENSOR_SCALE)Singletons.IntTable.GetEnumValue(163596));

                    _Row[Singletons.IntTable.GetEnumValue(163600)] = InternalConstants.ResM.GetString(Singletons.StringTable.GetString(168695));
                    // Works like the first pair, except the scale symbol is added only when a
                    // marker cell of the source row equals a given table string. Otherwise the
                    // number is shown bare.
                    _Row[Singletons.IntTable.GetEnumValue(163604)] = tab
                        + multichartstats.Rows[index][Singletons.IntTable.GetEnumValue(163608)]?.ToString()
                        + ((string)multichartstats.Rows[index][Singletons.IntTable.GetEnumValue(163612)] == Singletons.StringTable.GetString(32724) ? GetScaleSymbol(DocumentScale) : "");
                    if (Convert.ToDouble((string)multichartstats.Rows[index][Singletons.IntTable.GetEnumValue(163616)]) > Singletons.IntTable.GetEnumValue(163620))
                        _Row[Singletons.IntTable.GetEnumValue(163624)] = _Row[Singletons.IntTable.GetEnumValue(163628)]?.ToString()
                            + Singletons.StringTable.GetString(35789)
                            + multichartstats.Rows[index][Singletons.IntTable.GetEnumValue(163632)]?.ToString()
                            + ((string)multichartstats.Rows[index][Singletons.IntTable.GetEnumValue(163636)] == Singletons.StringTable.GetString(32724) ? GetScaleSymbol((SENSOR_SCALE)Singletons.IntTable.GetEnumValue(163640)) : "");
                }
                else
                {
                    // With no usable source row, only one cell holds a resource message and the
                    // other cells stay DBNull.
                    _Row[Singletons.IntTable.GetEnumValue(163644)] = InternalConstants.ResM.GetString(Singletons.StringTable.GetString(151407));
                }
                mchartdata.Rows.Add(_Row);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Singletons.StringTable.GetString(4113) + ex.ToString());
            }
            return mchartdata;
        }


        /// <summary>
        /// Fills the placeholders of a resource template one Replace at a time. Each pass works on
        /// the previous result, so a substituted value that contains a later placeholder would be
        /// replaced too.
        /// </summary>
        public string GetRecorderInfo(string text)
        {
            text = InternalConstants.ResM.GetString(Singletons.StringTable.GetString(168800)).Replace(Singletons.StringTable.GetString(168841), DraveFenInfo.SerialNumber.ToString());
            text = text.Replace(Singletons.StringTable.GetString(34213), DraveFenInfo.Version);

            string replacestr = text;
            string oldstr = Singletons.StringTable.GetString(31157);
            uint UIntlogid = DraveFenInfo.GetProductId();
            // The product ID is copied into a local uint, and that local is what the ref parameter
            // receives.
            text = replacestr.Replace(oldstr, Helper.GetLoggerIDFromUint(ref UIntlogid));
            // A sensorIndex of 0 selects UserInfo, and any other value selects UserInfo2.
            text = text.Replace(Singletons.StringTable.GetString(162215), Helper.GetLoggerNAme((sensorIndex == 0) ? (DraveFenInfo.UserInfo) : (DraveFenInfo.UserInfo2)));
            text = text.Replace(Singletons.StringTable.GetString(14765), InternalConstants.ProductName);
            // One placeholder becomes a product description. A matching ProductType gets a fixed
            // text; otherwise ProductSubType decides: above a threshold, exactly zero, or in
            // between.
            if ((int)DraveFenInfo.ProductType == Singletons.IntTable.GetEnumValue(163648))
            {
                text = text.Replace(Singletons.StringTable.GetString(148435), InternalConstants.ResM.GetString(Singletons.StringTable.GetString(32096)));
            }
            else if (DraveFenInfo.ProductSubType > Singletons.IntTable.GetEnumValue(163652))
            {
                text = text.Replace(Singletons.StringTable.GetString(148435), InternalConstants.ResM.GetString(Singletons.StringTable.GetString(32135)));
            }
            else if (DraveFenInfo.ProductSubType == 0)
            {
                text = text.Replace(Singletons.StringTable.GetString(148435), InternalConstants.ResM.GetString(Singletons.StringTable.GetString(32172)));
            }
            else
            {
                // In the in-between case, a second threshold picks the text. A separator, the
                // subtype divided by a table double and rounded to a table-given number of digits,
                // and a suffix are then appended. Math.Round uses banker's rounding by default, so
                // midpoints go to the even digit.
                text = text.Replace(Singletons.StringTable.GetString(148435),
                    (DraveFenInfo.ProductSubType <= Singletons.IntTable.GetEnumValue(163656) ? InternalConstants.ResM.GetString(Singletons.StringTable.GetString(32172)) : InternalConstants.ResM.GetString(Singletons.StringTable.GetString(32135)))
                    + Singletons.StringTable.GetString(17924)
                    + Math.Round(DraveFenInfo.ProductSubType / Singletons.IntTable.GetDoubleValue(163660), Singletons.IntTable.GetEnumValue(163668)).ToString()
                    + Singletons.StringTable.GetString(32211));
            }
            return text;
        }
    }
}
