using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>
    /// Class in which Product Calibrations are stored and passed to and from .xml and
    /// the driver to an instrument.
    /// </summary>
    [System.Serializable(), ComVisible(true)]
    public class ProductCalibration
    {
        #region Class Variables

        /// <summary>
        /// New objects start flagged as CAL_CALIBRATED rather than with no flags, so a caller that
        /// never sets this field still reports a calibrated state.
        /// </summary>
        private CALIBRATION_FLAGS calibrationflags = CALIBRATION_FLAGS.CAL_CALIBRATED;
        private UInt16 firmwareversion = 0;
        /// <summary>
        /// Starts at 0xFFFF, not zero. Code comparing this key with an instrument's value sees
        /// 0xFFFF whenever nothing was assigned.
        /// </summary>
        private UInt16 installkey = 0xFFFF;
        /// <summary>
        /// Same 0xFFFF starting value as InstallKey. The two keys are set independently and nothing
        /// here ties them together.
        /// </summary>
        private UInt16 installkeyhumidity = 0xFFFF;
        private UInt16 adccalcount = 0;
        private UInt16 conversioncalcount = 0;
        /// <summary>
        /// NaN until assigned. Any == or != comparison against NaN is false, so a check that the
        /// stored value still matches the instrument must use double.IsNaN to tell "never read"
        /// from a real reading.
        /// </summary>
        private Double humiditycaltemp1 = double.NaN;
        private Double humiditycaltemp2 = double.NaN;
        /// <summary>
        /// DateTime.MinValue stands for a date that was never assigned. A value read as Excel
        /// serial date must be converted before it is stored here.
        /// </summary>
        private DateTime calibrationdate = DateTime.MinValue;
        private DateTime humcalibrationdate = DateTime.MinValue;
        private byte tablecontrol;
        private byte calversion;
        private byte humcalversion;
        private byte battcaltempco;
        private byte battcalcount;
        private SENSOR_SCALE calibrationscale;
        private SENSOR_SCALE humcaltempscale;
        private SENSOR_SCALE conversionscale;
        private SENSOR_SCALE correctionscale;
        #endregion Class Variables

        #region Class Objects
        /// <summary>
        /// These lists are created with the object and are public fields, so they are never null
        /// unless a caller assigns null. XML deserialization adds items to the existing list rather
        /// than replacing it.
        /// </summary>
        public List<CalibrationItem> CalSetTemperature = new List<CalibrationItem>();
        public List<CalibrationItem> CalSetHumidity1 = new List<CalibrationItem>();
        public List<CalibrationItem> CalSetHumidity2 = new List<CalibrationItem>();
        public List<CorrectionItem> CorrectionsTemperature = new List<CorrectionItem>();
        /// <summary>
        /// Created together with the calibration so its counts and points can be filled without a
        /// null check.
        /// </summary>
        public ConversionSet ConversionSet = new ConversionSet();
        #endregion Class Objects

        #region Class Properties
        /// <summary>
        /// Flags for calibration
        /// </summary>
        public CALIBRATION_FLAGS CalibrationFlags
        {
            get { return calibrationflags; }
            set { calibrationflags = value; }
        }

        /// <summary>
        /// Current Instrument Firmware version
        /// </summary>
        public UInt16 FirmwareVersion
        {
            get { return firmwareversion; }
            set { firmwareversion = value; }
        }

        /// <summary>
        /// Set to the instrument's MT_INSTALLKEY format 7 Key, since this
        /// should always be constant for an instrument ?
        /// </summary>
        public UInt16 InstallKey
        {
            get { return installkey; }
            set { installkey = value; }
        }

        /// <summary>
        /// MT_INSTALLKEY_HUMIDITY value from an instrument
        /// - read from the instrument when calibration is read, used to ensure it
        ///   hasn't changed when calibration is written to file.
        /// </summary>
        public UInt16 InstallKeyHumidity
        {
            get { return installkeyhumidity; }
            set { installkeyhumidity = value; }
        }

        /// <summary>
        /// CalCount from the .xml will be checked against the CalCount
        /// in the instrument, to see if the calibration has been changed
        /// in any way, since generated.
        /// </summary>
        public UInt16 ADCCalCount
        {
            get { return adccalcount; }
            set { adccalcount = value; }
        }

        /// <summary>
        /// ConvCalCount from the .xml will be checked against the ConvCalCount
        /// in the instrument, to see if the conversions have been changed
        /// in any way, since generated.
        /// </summary>
        public UInt16 ConversionCalCount
        {
            get { return conversioncalcount; }
            set { conversioncalcount = value; }
        }

        /// <summary>
        /// Humidity calibration Temp1
        /// - read from the instrument eeprom when the calibration is read and 
        ///   used to ensure that the value hasn't changed when calibration is written.
        ///   
        /// </summary>
        public Double HumidityCalTemp1
        {
            get { return humiditycaltemp1; }
            set { humiditycaltemp1 = value; }
        }

        /// <summary>
        /// Humidity calibration temp 2
        /// - read from the instrument eeprom when the calibration is read and 
        ///   used to ensure that the value hasn't changed when calibration is written.
        /// </summary>
        public Double HumidityCalTemp2
        {
            get { return humiditycaltemp2; }
            set { humiditycaltemp2 = value; }
        }

        /// <summary>
        /// Calibration date as read EXCEL SERIAL DATE format
        /// </summary>
        public DateTime CalibrationDate
        {
            get { return calibrationdate; }
            set { calibrationdate = value; }
        }

        /// <summary>
        /// Calibration date for humidity table
        /// </summary>
        public DateTime HumCalibrationDate
        {
            get { return humcalibrationdate; }
            set { humcalibrationdate = value; }
        }

        /// <summary>
        /// Table control - byte value transferred
        /// </summary>
        public byte TableControl
        {
            get { return tablecontrol; }
            set { tablecontrol = value; }
        }

        /// <summary>
        /// Calibration table version number
        /// </summary>
        public byte CalVersion
        {
            get { return calversion; }
            set { calversion = value; }
        }

        /// <summary>
        /// Humidity calibration table version number
        /// </summary>
        public byte HumCalVersion
        {
            get { return humcalversion; }
            set { humcalversion = value; }
        }

        /// <summary>
        /// Battery calibration temperature coefficient
        /// </summary>
        public byte BattCalTempco
        {
            get { return battcaltempco; }
            set { battcaltempco = value; }
        }

        /// <summary>
        /// Number of battery calibration entries
        /// </summary>
        public byte BattCalCount
        {
            get { return battcalcount; }
            set { battcalcount = value; }
        }

        /// <summary>
        /// Scale for the calibration table
        /// </summary>
        public SENSOR_SCALE CalibrationScale
        {
            get { return calibrationscale; }
            set { calibrationscale = value; }
        }

        /// <summary>
        /// Scale for humidity calibration table
        /// </summary>
        public SENSOR_SCALE HumCalTempScale
        {
            get { return humcaltempscale; }
            set { humcaltempscale = value; }
        }

        /// <summary>
        /// Scale for conversion table
        /// </summary>
        public SENSOR_SCALE ConversionScale
        {
            get { return conversionscale; }
            set { conversionscale = value; }
        }

        /// <summary>
        /// Scale for correction points
        /// </summary>
        public SENSOR_SCALE CorrectionScale
        {
            get { return correctionscale; }
            set { correctionscale = value; }
        }
        #endregion Class Properties
    }


    /// <summary>
    /// Class to store each conversion point
    /// </summary>
    [System.Serializable(), ComVisible(true)]
    public class ConversionPoint
    {
        #region Class Variables
        private Double temperature;
        private UInt16 adcvalue;
        #endregion Class Variables

        #region Constructors

        /// <summary>
        /// Constructor in which members can be preset
        /// </summary>
        public ConversionPoint()
        {
            temperature = Double.NaN;
            adcvalue = 0xFFFF;
        }

        /// <summary>
        /// Stores both values as given. No range or ordering check is made against the other points
        /// of a set.
        /// </summary>
        public ConversionPoint(Double Temp, UInt16 ADC)
        {
            temperature = Temp;
            adcvalue = ADC;
        }

        #endregion Constructors

        #region Class Properties
        /// <summary>
        /// Temperature Value for conversion point
        /// </summary>
        public Double Temperature
        {
            get { return temperature; }
            set { temperature = value; }
        }

        /// <summary>
        /// ADC value for conversion point.
        /// </summary>
        public UInt16 ADCValue
        {
            get { return adcvalue; }
            set { adcvalue = value; }
        }
        #endregion Class Properties
    }


    /// <summary>
    /// Class to store an entire Conversion set
    /// </summary>
    [System.Serializable(), ComVisible(true)]
    public class ConversionSet
    {
        #region ClassVariables
        /// <summary>
        /// Step, MinValue and MaxValue are stored as given. Nothing here derives one from the
        /// others or from ConversionPoints.
        /// </summary>
        private Double step;            // Step Value between points
        private SENSOR_SCALE valuescale;      // Scale of Temperature values
        private UInt16 calcount;        // Calcount matching the conversion set
        /// <summary>
        /// Despite the name, the property comment describes this as a CRC of the whole table. It is
        /// compared, not recomputed, in this class.
        /// </summary>
        private UInt16 conversioncount; // Calculated conversion count
        private Double minvalue;        // Minimum value in the list
        private Double maxvalue;        // Maximum value in the list
        /// <summary>
        /// A byte, so at most 255. It is set separately from ConversionPoints, and nothing here
        /// keeps it equal to ConversionPoints.Count.
        /// </summary>
        private byte numberentries;     // number of points in the list
        #endregion ClassVariables

        #region ClassObjects
        /// <summary>
        /// Collection of each point in the conversion set
        /// </summary>
        public List<ConversionPoint> ConversionPoints = new List<ConversionPoint>();
        #endregion ClassObjects

        #region ClassProperties
        /// <summary>
        /// Step value for each point in the set
        /// </summary>
        public Double Step
        {
            get { return step; }
            set { step = value; }
        }

        /// <summary>
        /// Scale of values stored in Conversion table
        /// </summary>
        public SENSOR_SCALE ValueScale
        {
            get { return valuescale; }
            set { valuescale = value; }
        }

        /// <summary>
        /// Calcount from the instrument eeprom, used to see if
        /// the instrument calibration and conversion tables
        /// are the same as those in the file.
        /// </summary>
        public UInt16 CalCount
        {
            get { return calcount; }
            set { calcount = value; }
        }

        /// <summary>
        /// CRC of the entire Conversion Table in the
        /// instrument used to quickly check if there 
        /// has been a change to the calibration.
        /// </summary>
        public UInt16 ConversionCount
        {
            get { return conversioncount; }
            set { conversioncount = value; }
        }

        /// <summary>
        /// Minimum Temperature value for conversion table
        /// </summary>
        public Double MinValue
        {
            get { return minvalue; }
            set { minvalue = value; }
        }

        /// <summary>
        /// Maximum temperature value for conversion table.
        /// </summary>
        public Double MaxValue
        {
            get { return maxvalue; }
            set { maxvalue = value; }
        }

        /// <summary>
        /// number of conversion points in the list
        /// </summary>
        public byte NumberEntries
        {
            get { return numberentries; }
            set { numberentries = value; }
        }
        #endregion ClassProperties

    }

    /// <summary>
    /// Class for reading and writing portinfo
    /// </summary>
    [System.Serializable(), ComVisible(true)]
    public class PortInfo
    {
        private COMMPORT_TYPE porttype;
        private UInt32 portindex;
        private UInt32 deviceid;
        private string devicetype;
        private string description;
        private string serialnumber;

        /// <summary>
        /// default constructor
        /// </summary>
        public PortInfo()
        {
            // A new port defaults to USB with index 0. A caller that forgets to set PortType gets
            // a USB port, not an unset value.
            porttype = COMMPORT_TYPE.USB;
            portindex = 0;
            deviceid = 0;
            // Strings start empty instead of null, so callers and COM clients can read them
            // without a null check until something assigns null.
            devicetype = "";
            description = "";
            serialnumber = "";
        }

        /// <summary>
        /// Port type for this port
        /// </summary>
        public COMMPORT_TYPE PortType
        {
            get { return porttype; }
            set { porttype = value; }
        }

        /// <summary>
        /// index for this port
        /// </summary>
        public UInt32 PortIndex
        {
            get { return portindex; }
            set { portindex = value; }
        }

        /// <summary>
        /// unique device identifier
        /// for  USB
        ///    serial number.
        /// </summary>
        public UInt32 DeviceID
        {
            get { return deviceid; }
            set { deviceid = value; }
        }

        /// <summary>
        /// device type
        /// </summary>
        public string DeviceType
        {
            get { return devicetype; }
            set { devicetype = value; }
        }

        /// <summary>
        /// description
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// serial number
        /// </summary>
        public string SerialNumber
        {
            get { return serialnumber; }
            set { serialnumber = value; }
        }

    }

    /// <summary>
    /// Class for generating Audit entries
    /// </summary>
    [System.Serializable(), ComVisible(true)]
    public class AuditEntry
    {
        #region Class Variables
        private UInt32 sizeinbytes;
        private AUDIT_EVENT_ID eventid;
        private DateTime signaturetimestamp;
        private Int32 timezonebias;
        private AUDIT_FLAGS auditflags;
        private DateTime serversystemtime;
        private UInt16 serverdaylightsave;
        private Int32 servertimezonebias;
        private string username;
        private string fullname;
        private string description;
        private string email;
        private string eventinfo;
        private string filename;
        private string logtagid;
        private string logtaguserid;
        private string workstation;
        private string timezonename;
        private string servername;
        #endregion ClassVariables

        /// <summary>
        /// Parameterless constructor needed by XML serialization and COM. All strings start empty,
        /// and both timestamps start at DateTime.MinValue.
        /// </summary>
        public AuditEntry()
        {
           sizeinbytes = 0;
           // Defaults to a device configuration change event and to server-approved flags. A
           // caller building another kind of entry must overwrite both.
           eventid = AUDIT_EVENT_ID.USER_DRAVEFEN_CONFIGURE;
           signaturetimestamp = DateTime.MinValue;
           timezonebias = 0;
           auditflags = AUDIT_FLAGS.AUDIT_FLAGS_SERVERAPPROVED;
           serversystemtime = DateTime.MinValue;
           serverdaylightsave = 0;
           servertimezonebias = 0;
               username = "";
           fullname = "";
            description = "";
            email = "";
            eventinfo = "";
            filename = "";
            logtagid = "";
            logtaguserid = "";
            workstation = "";
            timezonename = "";
            servername = "";
        }

        #region Class Properties
        /// <summary>
        /// Stored as given and not calculated from the string lengths here.
        /// </summary>
        public UInt32 SizeInBytes
        {
            get { return sizeinbytes; }
            set { sizeinbytes = value; }
        }

        public AUDIT_EVENT_ID EventID
        {
            get { return eventid; }
            set { eventid = value; }
        }

        public DateTime SignatureTimeStamp
        {
            get { return signaturetimestamp; }
            set { signaturetimestamp = value; }
        }

        /// <summary>
        /// Stored as a plain Int32. The unit and sign are not set by this class and must match
        /// whatever writer and reader agree on.
        /// </summary>
        public Int32 TimeZoneBias
        {
            get { return timezonebias; }
            set { timezonebias = value; }
        }

        public AUDIT_FLAGS AuditFlags
        {
            get { return auditflags; }
            set { auditflags = value; }
        }

        public DateTime ServerSystemTime
        {
            get { return serversystemtime; }
            set { serversystemtime = value; }
        }

        public UInt16 ServerDayLightSave
        {
            get { return serverdaylightsave; }
            set { serverdaylightsave = value; }
        }

        public Int32 ServerTimeZoneBias
        {
            get { return servertimezonebias; }
            set { servertimezonebias = value; }
        }

        public string UserName
        {
            get { return username; }
            set { username = value; }
        }

        public string FullName
        {
            get { return fullname; }
            set { fullname = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        public string EventInfo
        {
            get { return eventinfo; }
            set { eventinfo = value; }
        }

        public string FileName
        {
            get { return filename; }
            set { filename = value; }
        }

        /// <summary>
        /// The property name differs from the backing field. Serialized and COM member names follow
        /// the property, DraveFenID.
        /// </summary>
        public string DraveFenID
        {
            get { return logtagid; }
            set { logtagid = value; }
        }

        /// <summary>
        /// Backed by logtaguserid; as with DraveFenID, the public name is what appears in files and
        /// to COM callers.
        /// </summary>
        public string DraveFenUserID
        {
            get { return logtaguserid; }
            set { logtaguserid = value; }
        }

        public string WorkStation
        {
            get { return workstation; }
            set { workstation = value; }
        }

        public string TimeZoneName
        {
            get { return timezonename; }
            set { timezonename = value; }
        }

        public string ServerName
        {
            get { return servername; }
            set { servername = value; }
        }
        #endregion Class Properties
    }

    /// <summary>
    /// Class for data selection
    /// </summary>
    [System.Serializable(), ComVisible(true)]
    public class DataSelection
    {
        #region Class Variables
        private DateTime selectionstart;
        private DateTime selectionend;
        private UInt32 flags;
        private UInt16 formatversion;
        #endregion Class Variables

        /// <summary>
        /// Start and end both default to DateTime.MinValue, giving a zero-length range. Nothing
        /// here checks that the end is not before the start.
        /// </summary>
        public DataSelection()
        {
            selectionstart = DateTime.MinValue;
            selectionend = DateTime.MinValue;
            // Flags is a raw UInt32 with no enum, so bit meanings are decided by the code that
            // reads it.
            flags = 0;
            formatversion = 0;
        }

        #region Class Properties
        public DateTime SelectionStart
        {
            get { return selectionstart; }
            set { selectionstart = value; }
        }

        public DateTime SelectionEnd
        {
            get { return selectionend; }
            set { selectionend = value; }
        }

        public UInt32 Flags
        {
            get { return flags; }
            set { flags = value; }
        }

        public UInt16 FormatVersion
        {
            get { return formatversion; }
            set { formatversion = value; }

        }
        #endregion Class Properties
    }

    /// <summary>
    /// Class that generates a digital signature
    /// </summary>
    [System.Serializable(), ComVisible(true)]
    public class DigitalSignature
    {
        #region Class Variables.
        private SIGNATURE_FLAGS signatureflags;
        private UInt32 userid;
        private DateTime timestamp;
        private Int32 timezone;
        private string username;
        private string fullname;
        private string description;
        private string email;
        private string issuer;
        private string signature;
        #endregion Class Variables

        /// <summary>
        /// The default flag is SIGN_AUTOREADACTION, so a signature created without setting flags
        /// carries that flag, not an empty one.
        /// </summary>
        public DigitalSignature()
        {
            signatureflags = SIGNATURE_FLAGS.SIGN_AUTOREADACTION;
            userid = 0;
            timestamp = DateTime.MinValue;
            timezone = 0;
            username = "";
            fullname = "";
            description = "";
            email = "";
            issuer = "";
            // The signature text is held as a string and is not generated or verified by this
            // class. Despite the class comment, it only stores the values it is given.
            signature = "";
        }

        #region Class Properties
        public SIGNATURE_FLAGS SignatureFlags
        {
            get { return signatureflags; }
            set { signatureflags = value; }
        }

        public UInt32 UserID
        {
            get { return userid; }
            set { userid = value; }
        }

        public DateTime TimeStamp
        {
            get { return timestamp; }
            set { timestamp = value; }
        }

        /// <summary>
        /// An Int32 offset stored as given, separate from TimeStamp. TimeStamp itself is not
        /// adjusted by it.
        /// </summary>
        public Int32 TimeZone
        {
            get { return timezone; }
            set { timezone = value; }
        }

        public string UserName
        {
            get { return username; }
            set { username = value; }
        }

        public string FullName
        {
            get { return fullname; }
            set { fullname = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        public string Issuer
        {
            get { return issuer; }
            set { issuer = value; }
        }

        public string Signature
        {
            get { return signature; }
            set { signature = value; }
        }
        #endregion Class Properties
    }

    /// <summary>
    /// Class used to generate notification messages.
    /// </summary>
    [System.Serializable(), ComVisible(true)]
    public class FeedBack
    {
        #region Class Variables
        private FEEDBACK_FLAGS feedbackflags;
        private FEEDBACK_EVENT eventflags;
        private Int32 param;
        private UInt32 progress;
        private UInt32 remaining;
        #endregion Class Variables

        /// <summary>
        /// A new feedback object reports a process start with no flags and zero progress. A sender
        /// reusing one object must reset these between events.
        /// </summary>
        public FeedBack()
        {
            feedbackflags = FEEDBACK_FLAGS.OK;
            eventflags = FEEDBACK_EVENT.FEEDBACK_PROCESSSTARTED;
            param = 0;
            progress = 0;
            remaining = 0;
        }

        #region Class Properties
        public FEEDBACK_FLAGS FeedBackFlags
        {
            get { return feedbackflags; }
            set { feedbackflags = value; }
        }

        public FEEDBACK_EVENT EventFlags
        {
            get { return eventflags; }
            set { eventflags = value; }
        }

        /// <summary>
        /// A general signed value; its meaning depends on EventFlags and is not checked here.
        /// </summary>
        public Int32 Param
        {
            get { return param; }
            set { param = value; }
        }

        /// <summary>
        /// Progress and Remaining are unsigned and independent. Nothing here keeps their sum
        /// constant or stops Progress from going past a total.
        /// </summary>
        public UInt32 Progress
        {
            get { return progress; }
            set { progress = value; }
        }

        public UInt32 Remaining
        {
            get { return remaining; }
            set { remaining = value; }
        }
        #endregion Class Properties
    }
}
