using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Calibration;
namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>
    /// A day summary with flag words, run time and lists of day statistics and alarm settings.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public class TicDaySummary
    {
        /// <summary>
        /// Specifies the number of day statistics
        /// </summary>
	    private ushort numberdaystats;
	
	    /// <summary>
        /// Specifies the TIC DA Flags1
        /// </summary>
	    private TIC_DA_FLAGS1 ticdaflags1;
	
	    /// <summary>
        /// Specifies the TIC DA Flags2
        /// </summary>
	    private TIC_DA_FLAGS2 ticdaflags2;

        /// <summary>
        /// Specifies the run time
        /// </summary>
	    private ushort runtime;
	
	    /// <summary>
        /// Specifies the Day statistics
        /// </summary>
	    public List<TicDayStats> DayStats;

        /// <summary>
        /// Specifies the TIC Alarm Settings
        /// </summary>
        public List<TicAlarmSettings> AlarmSettings;
        
        /// <summary>
        /// Creates a new instance of the TicDaySummary class 
        /// </summary>
        public TicDaySummary()
        {
            // Initialise to defaults
            numberdaystats = (ushort)ConstantTable.GetInt(93804);
            // Flag defaults are cast straight from int, so bits outside the enum's named values
            // are kept.
            ticdaflags1 = (TIC_DA_FLAGS1)ConstantTable.GetInt(93808);
            ticdaflags2 = (TIC_DA_FLAGS2)ConstantTable.GetInt(93812);
            runtime = (ushort)ConstantTable.GetInt(93816);
            // This sets capacity only, and the list starts empty. NumberDayStats is a separate
            // field and is not updated when entries are added.
            DayStats = new List<TicDayStats>(ConstantTable.GetInt(93820));
            // Same capacity rule as above. A negative table value throws here after the earlier
            // fields are set.
            AlarmSettings = new List<TicAlarmSettings>(ConstantTable.GetInt(93824));
                
        }

        /// <summary>
        /// Number of day statistics
        /// </summary>
        public ushort NumberDayStats { get { return numberdaystats; } set { numberdaystats = value; } }

        /// <summary>
        /// TIC DA Flags 1
        /// </summary>
        public TIC_DA_FLAGS1 TicDAFlags1 { get { return ticdaflags1; } set { ticdaflags1 = value; } }

        /// <summary>
        /// TIC DA Flags 2
        /// </summary>
        public TIC_DA_FLAGS2 TicDAFlags2 { get { return ticdaflags2; } set { ticdaflags2 = value; } }

        /// <summary>
        /// Run time
        /// </summary>
        public ushort RunTime { get { return runtime; } set { runtime = value; } }

    }
}
