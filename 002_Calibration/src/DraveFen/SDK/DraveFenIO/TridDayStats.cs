using System;
using System.Runtime.InteropServices;
namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>
    /// Per-period extremes and alert durations. Unlike the Tic classes, defaults come from
    /// PRODUCT_DETAILS constants, not ConstantTable.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public class TridDayStats
    {
        internal const double MAGIC_VALUE_WHEN_MIN_MAX_UNAVAILABLE = 0;

        /// <summary>
        /// Specifies the Maximum daily temperature
        /// </summary>
	    private double periodmaxtemp;
	
	    /// <summary>
        /// Specifies Maximum daily attributes
        /// </summary>
	    private READING_ATTRIBUTES maxattributes;
	
	    /// <summary>
        /// Specifies Minimum daily temperature
        /// </summary>
	    private double periodmintemp;
	
	    /// <summary>
        /// Specifies Minimum daily attributes
        /// </summary>
	    private READING_ATTRIBUTES minattributes;
	
	    /// <summary>
        /// Specifies Upper alarm triggered
        /// </summary>
	    private bool upperalarmtriggered;
	
	    /// <summary>
        /// Specifies Duration above upper alert
        /// </summary>
	    private ushort durationaboveupperalert;
	
	    /// <summary>
        /// Specifies Lower alert triggered
        /// </summary>
	    private bool loweralarmtriggered;
	
	    /// <summary>
        /// Specifies Duration below lower alert
        /// </summary>
	    private ushort durationbelowloweralert;

        /// <summary>
        /// Creates a new instance of the TridDayStats class 
        /// </summary>
        public TridDayStats()
        {
            // Initialise to defaults
            periodmaxtemp = PRODUCT_DETAILS.TRIDDAY_PERIOD_MAX_TEMP_DEFAULT;
            // Max and min are taken from separate constants, so no ordering between them is
            // enforced.
            periodmintemp = PRODUCT_DETAILS.TRIDDAY_PERIOD_MIN_TEMP_DEFAULT;
            maxattributes = (READING_ATTRIBUTES)PRODUCT_DETAILS.TRIDDAY_PERIOD_MAX_ATTRIBUTE_DEFAULT;
            minattributes = (READING_ATTRIBUTES)PRODUCT_DETAILS.TRIDDAY_PERIOD_MIN_ATTRIBUTE_DEFAULT;
            // These are assigned to ushort fields with no cast, so the constants must already fit
            // ushort.
            durationaboveupperalert = PRODUCT_DETAILS.TRIDDAY_DURATION_ABOVE_UPPER_ALERT_DEFAULT;
            durationbelowloweralert = PRODUCT_DETAILS.TRIDDAY_DURATION_BELOW_LOWER_ALERT_DEFAULT;
            // Integer constants become bools: any positive value gives true, while zero or a
            // negative value gives false.
            upperalarmtriggered = PRODUCT_DETAILS.TRIDDAY_UPPER_ALARM_TRIGGERED_DEFAULT > 0;
            loweralarmtriggered = PRODUCT_DETAILS.TRIDDAY_LOWER_ALARM_TRIGGERED_DEFAULT > 0;
        }

        /// <summary>
        /// Maximum daily temperature
        /// </summary>
        public double PeriodMaxTemp { get { return periodmaxtemp; } set { periodmaxtemp = value; } }

        /// <summary>
        /// Minimum daily temperature
        /// </summary>
        public double PeriodMinTemp { get { return periodmintemp; } set { periodmintemp = value; } }

        /// <summary>
        /// Maximum daily attributes 
        /// </summary>
        public READING_ATTRIBUTES MaxAttributes { get { return maxattributes; } set { maxattributes = value; } }

        /// <summary>
        /// Minimum daily attributes
        /// </summary>
        public READING_ATTRIBUTES MinAttributes { get { return minattributes; } set { minattributes = value; } }

        /// <summary>
        /// Duration above upper alert
        /// </summary>
        public ushort DurationAboveUpperAlert { get { return durationaboveupperalert; } set { durationaboveupperalert = value; } }

        /// <summary>
        /// Duration below lower alert
        /// </summary>
        public ushort DurationBelowLowerAlert { get { return durationbelowloweralert; } set { durationbelowloweralert = value; } }

        /// <summary>
        /// Upper alarm triggered
        /// </summary>
        public bool UpperAlarmTriggered { get { return upperalarmtriggered; } set { upperalarmtriggered = value; } }

        /// <summary>
        /// Lower alarm triggered
        /// </summary>
        public bool LowerAlarmTriggered { get { return loweralarmtriggered; } set { loweralarmtriggered = value; } }
    }
}
