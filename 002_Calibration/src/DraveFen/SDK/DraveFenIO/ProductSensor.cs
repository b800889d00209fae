using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using Calibration;
namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>
    /// This structure contains all the attributes that may be set for a sensor of a data logger.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public partial class ProductSensor
    {
        /// <param name="devicetype">
        /// Specifies the Sensor Type. This indication which individual sensors are available on the tag
        /// </param>
        private SENSOR_TYPE devicetype;

        /// <param name="identifier">
        /// Set this field to a user defined value if required.
        /// </param>
        private ushort identifier;

        /// <param name="numdecimalpoints">
        /// This specifies the number of decimal points that will be used for displaying sensor readings. 
        /// </param>
        private short numdecimalpoints;
        
        /// <param name="consecutivealertdelay">
        /// This sets the time to wait before the "Consecutive Alert Delay Exceeded" warning is triggered. 
        /// </param>
        private ushort consecutivealertdelay;
        
        /// <param name="nonconsecutivealertdelay">
        /// This sets the time to wait before the "Nonconsecutive Alert Delay Exceeded" warning is triggered. 
        /// </param>
        private ushort nonconsecutivealertdelay;
        
        /// <param name="maxconsecalertdelay">
        /// This is the maximum time that the Consecutive Alert Delay Exceeded warning will be triggered. 
        /// </param>
        private ushort maxconsecalertdelay;
        
        /// <param name="maxnonconsecalertdelay">
        /// This is the maximum time that the Nonconsecutive Alert Delay Exceeded warning will be triggered. 
        /// </param>
        private ushort maxnonconsecalertdelay;
        
        /// <param name="upperlimit">
        /// Specifies the upper limit of the sensors rated range.
        /// </param>
        private double upperlimit;
        
        /// <param name="lowerlimit">
        /// Specifies the lower limit of the sensors rated range.
        /// </param>
        private double lowerlimit;

        /// <param name="upperalert">
        /// Specifies the threshold that is alerted if a reading is greater than this value
        /// </param>
        private double upperalert;
        
        /// <param name="loweralert">
        /// Specifies the threshold that is alerted if a reading is less than this value
        /// </param>
        private double loweralert;
        
        /// <param name="sensorflags">
        /// The following flags can be combined using the or operation to store any additional sensor properties. 
        /// Set to zero to disable all additional properties.
        /// </param>
        private SENSOR_FLAGS sensorflags;
        
        /// <param name="measurementunits">
        /// This specifies how the temperature reading will be converted and displayed.  
        /// </param>
        private SENSOR_SCALE measurementunits;
        
        /// <param name="maxuserinfo">
        /// This specifies the maximum size of the UserInfo field in bytes. 
        /// </param>
        private ushort maxuserinfo;

        /// <param name="maxuserscale">
        /// This specifies the maximum size of the UserScale field in bytes. 
        /// </param>
        private ushort maxuserscale;

        /// <param name="calibratedon">
        /// This specifies the date and time when the tag was last calibrated if any. Defaults to DateTime.MinValue.
        /// </param>
        private DateTime calibratedon;
        
        /// <param name="upperrated">
        /// Specifies the upper limit of the sensors specified range.
        /// </param>
        private double upperrated;
        
        /// <param name="lowerrated">
        /// Specifies the lower limit of the sensors specified range. 
        /// </param>
        private double lowerrated;

        /// <param name="userinfo">
        /// This specifies the UserInfo field. 
        /// </param>
        private string userinfo;
        
        /// <param name="userscale">
        /// This specifies the UserScale field. 
        /// </param>
        private string userscale;
        
        /// <param name="alarmflags">
        /// This specifies the alarm flags of this sensor. 
        /// </param>
        private ALARM_FLAGS alarmflags;
        
        /// <param name="calinstallkey">
        /// Do not use the setter to assign values to this variable.
        /// Returns the cal/install key for this sensor
        /// </param>
        private byte calinstallkey;
        
        /// <param name="sensorGroup">
        /// This allows you to specify the sensor group to place this sensor into.
        /// </param>
        private ushort sensorGroup;
        
        /// <param name="Statistics">
        /// This gets the sensor statistics for this sensor.
        /// </param>
        public List<Statistics> Statistics;
        
        /// <param name="AlertControl">
        /// This specifies the alert control data that determines when and how a warning will occur.
        /// </param>
        public ALERT_CONTROL[] AlertControl;
        
        /// <param name="AlertDelay">
        /// This specifies the alert delays.
        /// </param>
        public UInt16[] AlertDelay;
        
        /// <param name="AlertThreshold">
        /// This specifies the alert thresholds.
        /// </param>
        public double[] AlertThreshold;

        /// <summary>
        /// Every default comes from ConstantTable, read by numeric key. Integer keys are 4 apart
        /// and double keys 8 apart: 93660, 93668, 93676 and 93684 are four doubles in a row, while
        /// 93692 resumes integers. A new field must use a key that does not overlap its neighbours'
        /// slots.
        /// </summary>
        public ProductSensor()
        {
            // Initialise to defaults
            devicetype = (SENSOR_TYPE)ConstantTable.GetInt(93632);
            // The unchecked casts from int truncate silently. A table value above 65535 stored in
            // a ushort keeps only its low 16 bits, so 65536 becomes 0.
            identifier = (ushort)ConstantTable.GetInt(93636);
            numdecimalpoints = (short)ConstantTable.GetInt(93640);
            consecutivealertdelay = (ushort)ConstantTable.GetInt(93644);
            nonconsecutivealertdelay = (ushort)ConstantTable.GetInt(93648);
            maxconsecalertdelay = (ushort)ConstantTable.GetInt(93652);
            maxnonconsecalertdelay = (ushort)ConstantTable.GetInt(93656);
            // These four doubles take consecutive 8-step keys. Reordering the assignments is
            // harmless, but changing a key shifts which table slot is read.
            upperlimit = ConstantTable.GetDouble(93660);
            lowerlimit = ConstantTable.GetDouble(93668);
            upperalert = ConstantTable.GetDouble(93676);
            loweralert = ConstantTable.GetDouble(93684);
            sensorflags = (SENSOR_FLAGS)ConstantTable.GetInt(93692);
            measurementunits = (SENSOR_SCALE)ConstantTable.GetInt(93696);
            maxuserinfo = (ushort)ConstantTable.GetInt(93700);
            maxuserscale = (ushort)ConstantTable.GetInt(93704);
            // DateTime.MinValue marks "never calibrated", so callers comparing against it rely on
            // this default.
            calibratedon = DateTime.MinValue;
            upperrated = ConstantTable.GetDouble(93708);
            lowerrated = ConstantTable.GetDouble(93716);
            // The user strings start empty rather than null, so readers can take Length without a
            // null check.
            userinfo = "";
            userscale = "";
            // Statistics starts empty and is a public field, so callers may replace it with null
            // or a shared list.
            Statistics = new List<Statistics>();
            
            // This flags default is read after the rated limits but uses the next integer key
            // after 93716 + 8 = 93724.
            alarmflags = (ALARM_FLAGS)ConstantTable.GetInt(93724);
            
            // Calinstallkey and CalInstallKey both wrap this one field, so a write through either
            // property is seen by both.
            calinstallkey = (byte)ConstantTable.GetInt(93728);
            
            sensorGroup = (ushort)ConstantTable.GetInt(93732);
            // The table value passed to each Create call decides the contents of the array. These
            // arrays are public fields and can be replaced or resized by callers.
            AlertControl = AlertControlTable.Create(ConstantTable.GetInt(93736));
            AlertDelay = AlertDelayTable.Create(ConstantTable.GetInt(93740));
            AlertThreshold = AlertThresholdTable.Create(ConstantTable.GetInt(93744));
        }
        /// <summary>
        /// Specifies the Sensor Type. This indication which individual sensors are available on the tag
        /// </summary>
        public SENSOR_TYPE DeviceType { get { return devicetype; } set { devicetype = value; } }
        /// <summary>
        /// Set this field to a user defined value if required.
        /// </summary>
        public ushort Identifier { get { return identifier; } set { identifier = value; } }
        /// <summary>
        /// Do not use the setter to assign values to this variable.
        /// Returns the cal/install key for this sensor
        /// </summary>
        public byte Calinstallkey { get { return calinstallkey; } set { calinstallkey = value; } }
        /// <summary>
        /// This specifies the number of decimal points that will be used for displaying sensor readings. 
        /// </summary>
        public Int16 NumDecimalPoints { get { return numdecimalpoints; } set { numdecimalpoints = value; } }
        /// <summary>
        /// This sets the time to wait before the "Consecutive Alert Delay Exceeded" warning is triggered. 
        /// </summary>
        public UInt16 ConsecutiveAlertDelay { get { return consecutivealertdelay; } set { consecutivealertdelay = value; } }
        /// <summary>
        /// This sets the time to wait before the "Nonconsecutive Alert Delay Exceeded" warning is triggered. 
        /// </summary>
        public UInt16 NonConsecutiveAlertDelay { get { return nonconsecutivealertdelay; } set { nonconsecutivealertdelay = value; } }
        /// <summary>
        /// This is the maximum time that the Consecutive Alert Delay Exceeded warning will be triggered. 
        /// </summary>
        public UInt16 MaxConsecAlertDelay
        {
            // This is a plain pass-through with no check against ConsecutiveAlertDelay, so the
            // maximum may be set below the delay.
            get { return maxconsecalertdelay; }
            set { maxconsecalertdelay = value; }
        }
        /// <summary>
        /// This is the maximum time that the Nonconsecutive Alert Delay Exceeded warning will be triggered. 
        /// </summary>
        public UInt16 MaxNonConsecAlertDelay
        {
            // As above, no ordering with NonConsecutiveAlertDelay is enforced here.
            get { return maxnonconsecalertdelay; }
            set { maxnonconsecalertdelay = value; }
        }
        /// <summary>
        /// Specifies the upper limit of the sensors rated range.
        /// </summary>

        public double UpperLimit { get { return upperlimit; } set { upperlimit = value; } }
        /// <summary>
        /// Specifies the lower limit of the sensors rated range.
        /// </summary>
        public double LowerLimit { get { return lowerlimit; } set { lowerlimit = value; } }

        /// <summary>
        /// Specifies the threshold that is alerted if a reading is greater than this value
        /// </summary>

        public double UpperAlert { get { return upperalert; } set { upperalert = value; } }
        /// <summary>
        /// Specifies the threshold that is alerted if a reading is less than this value
        /// </summary>
        public double LowerAlert { get { return loweralert; } set { loweralert = value; } }
        /// <summary>
        /// The following flags can be combined using the or operation to store any additional sensor properties. 
        /// Set to zero to disable all additional properties.
        /// </summary>
        public SENSOR_FLAGS SensorFlags { get { return sensorflags; } set { sensorflags = value; } }
        /// <summary>
        /// This specifies how the temperature reading will be converted and displayed.  
        /// </summary>
        public SENSOR_SCALE MeasurementUnits { get { return measurementunits; } set { measurementunits = value; } }
        /// <summary>
        /// This specifies the maximum size of the UserInfo field in bytes. 
        /// </summary>
        public UInt16 MaxUserInfo { get { return maxuserinfo; } set { maxuserinfo = value; } }
        /// <summary>
        /// This specifies the maximum size of the UserScale field in bytes. 
        /// </summary>
        public UInt16 MaxUserScale { get { return maxuserscale; } set { maxuserscale = value; } }
        /// <summary>
        /// This specifies the date and time when the tag was last calibrated if any. Defaults to DateTime.MinValue.
        /// </summary>
        public DateTime CalibratedOn { get { return calibratedon; } set { calibratedon = value; } }
        /// <summary>
        /// Specifies the upper limit of the sensors specified range.
        /// </summary>
        public double UpperRated { get { return upperrated; } set { upperrated = value; } }
        /// <summary>
        /// Specifies the lower limit of the sensors specified range. 
        /// </summary>
        public double LowerRated { get { return lowerrated; } set { lowerrated = value; } }
        /// <summary>
        /// This specifies the UserInfo field. 
        /// </summary>
        public string UserInfo { get { return userinfo; } set { userinfo = value; } }
        /// <summary>
        /// This specifies the UserScale field. 
        /// </summary>
        public string UserScale { get { return userscale; } set { userscale = value; } }
        /// <summary>
        /// This specifies the alarm flags of this sensor. 
        /// </summary>
        public ALARM_FLAGS AlarmFlags { get { return alarmflags; } set { alarmflags = value; } }
        /// <summary>
        /// Do not use the setter to assign values to this variable.
        /// Returns the cal/install key for this sensor
        /// </summary>
        public byte CalInstallKey { get { return calinstallkey; } set { calinstallkey = value; } }

        /// <summary>
        /// This allows you to specify the sensor group to place this sensor into.
        /// </summary>
        public ushort SensorGroup { get { return sensorGroup; } set { sensorGroup = value; } }

        /// <summary>
        /// This is internal and auto-implemented, has no default from the table and starts at 0.
        /// </summary>
        internal int UsricRawHigh
        {
            get;
            set;
        }

        internal int UsricRawLow
        {
            get;
            set;
        }

        /// <summary>
        /// This starts as null until assigned, unlike the public alert arrays that the constructor
        /// fills.
        /// </summary>
        internal int[] USricRawAlerts
        {
            get;
            set;
        }
    }
}
