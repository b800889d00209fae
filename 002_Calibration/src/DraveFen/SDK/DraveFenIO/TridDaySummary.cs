using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Calibration;
namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>
    /// Holds the period statistics. The stated count and the list length are independent.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public class TridDaySummary
    {
        // One day record per step; its size is not in the project.
        internal const int NUMBER_COLUMNS = 1, NUMBER_BYTES = 0;

        /// <summary>
        /// Specifies the number of day statistics
        /// </summary>
	    private UInt16 numberdaystats;
	
	    /// <summary>
        /// Specifies the Trid Day Statistics
        /// </summary>
	    public List<TridDayStats> DayStats;

	    /// <summary>
	    /// The capacity comes from the table, while DayStats.Count starts at 0 regardless of
	    /// numberdaystats.
	    /// </summary>
	    public TridDaySummary()
        {
            // Initialise to defaults
            numberdaystats = (ushort)ConstantTable.GetInt(93868);
            DayStats = new List<TridDayStats>(ConstantTable.GetInt(93872));            
        }

        /// <summary>
        /// Number of day statistics
        /// </summary>
        public UInt16 NumberDayStats { get { return numberdaystats; } set { numberdaystats = value; } }
    }
}
