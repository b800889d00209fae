/*
 * Holds the details read from a device, and the readings it returns, as plain data containers.
 * ProductInfo's constructor marks each setting as not yet read: numeric fields get the largest
 * value their type allows, DateTime fields get DateTime.MinValue, strings are empty and enums
 * start at UNDEFINED or NONE. It also creates every alert array and list it exposes, so callers
 * can index or add straight away. FileData groups a file's sections as RawItem objects, each
 * pairing a byte list with a separate count. SensorReading carries one timestamp with lists of
 * reading values and attributes, plus raw integers appended through SetRaw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.ComponentModel;
using DraveFen.SDK.DraveFenIO.PublicStructures;

using DraveFen.SDK.DraveFenIO;

namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>
    /// Class returned by device to hold details
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public partial class ProductInfo
    {
        /// <summary>
        /// Backing fields for the properties below. The constructor sets most of them to a type
        /// maximum or DateTime.MinValue rather than zero, so a field never filled from a device can
        /// be told apart from one that really holds zero or an early date.
        /// </summary>
        private DEVICE_TYPE devicetype;
        private DEVICE_FLAGS deviceflags;           
        private ushort battery;                     
        private ushort batteryvoltage;              
        /// <summary>
        /// Signed, because an offset can point either way. Its "not set" marker is int.MaxValue
        /// rather than zero, since zero is a real offset.
        /// </summary>
        private Int32 clockoffset;                  
        private Int32 timezone;                     
        private START_METHOD startmethod;           
        private START_METHOD startmethodsupported;  
        private UInt32 numberofstarts;              
        private UInt32 maxstartsconfig;              
        /// <summary>
        /// Declared signed, unlike the unsigned start counters above it, so its marker is
        /// int.MaxValue rather than UInt32.MaxValue.
        /// </summary>
        private Int32 startsremaining;              
        private UInt32 startdelay;                  
        private UInt32 loginterval;                 
        private UInt32 minloginterval;              
        private UInt32 maxloginterval;              
        private UInt32 maxreadings;                 
        private UInt32 maxrecorddelay;              
        private DateTime nextstart;                 
        private DateTime finish;                    
        private ushort maxchannelinfo;              
        private ushort maxpassword;                 
        private ushort maxuserid;                   
        private ushort channelid;                   
        private string channelinfo;                 
        private string password;                   
        private string productid;                   
        private string serialnumber;                
        private string userinfo;                    
        private string userinfo2;                   
        private string version;                     
        private UInt32 codepage;                    
        private ushort maxnumbersensors;            
        private ushort numsensorstructs;            
        private DateTime firstreading;              
        private DateTime recordstart;               
        private DateTime lastreading;               
        private READING_FLAGS readingsflag;         
        private UInt32 numreadingsconfig;           
        private UInt32 numprestartreadings;         
        private UInt32 numstartedreadings;          
        private UInt32 numofreadings;               
        private UInt32 numreadingstructs;           
        private DateTime downloaded;                
        private Int32 downloadedtimezone;           
        private UInt32 durationlimit;                
        private UInt32 maxdurationlimit;             
        private UInt32 maxstartdelay;               
        private Int32 daysremainlife;               
        private DACONTROL_FLAGS dacontrol;          
        private EXTRA_FLAGS extraflags;             
        private Int32 displayclockoffset;           

        /// <summary>
        /// Kept apart from devicetype so the two can differ. Both start at DEVICE_TYPE.UNDEFINED.
        /// </summary>
        private DEVICE_TYPE devicemodel;

        private ushort profilenumber;
        private LCONTROL lcontrol;

        /// <summary>
        /// The constructor doesn't set these three, so they start at 0 rather than at a maximum
        /// like the other numeric fields.
        /// </summary>
        private byte dayalarmcontrol;
        private byte dayalarmhour;
        private byte dayalarmminute;
        /// <summary>
        /// Starts as a zero TimeSpan rather than a maximum, so zero validity and "not read" look
        /// the same.
        /// </summary>
        private TimeSpan calCertValidity;
        private DISPLAY_CHANNELS displayChannels;
        private DateTime firstConfig;

        /// <summary>
        /// Starts at 255, the largest byte value, as its "not set" marker.
        /// </summary>
        private byte probeStatus;
        /// <summary>
        /// Public field created by the constructor. A caller can replace it, so code reading it
        /// should not assume it is the instance the constructor made.
        /// </summary>
        public PDFInfo PDFInfo;

        public NetworkInfo NetworkInfo;
        // Start settings that AlertConfigWriter writes (written from its caller).
        internal ushort SessionID, ControlMask;
        /// <summary>
        /// Not set in the constructor, so these start at 0, unlike the sentinel-filled fields
        /// above.
        /// </summary>
        internal uint ScheduledStart, SamplingFreqMin;
        /// <summary>
        /// With no assignment in the constructor, this holds the enum's default zero value until it
        /// is written.
        /// </summary>
        internal SENSOR_SCALE TempUnits;

        /// <summary>
        /// Fills every field with a marker or an empty value, and allocates every array and list,
        /// so no public array or list member is null after construction. The counts, times and
        /// strings stay at their markers until something copies device data into them.
        /// </summary>
        public ProductInfo()
        {
            this.devicetype = DEVICE_TYPE.UNDEFINED;
            this.deviceflags = DEVICE_FLAGS.NONE;
            // 0xFFFF is ushort.MaxValue, the same "not set" marker used for the other ushort
            // fields.
            this.battery = 0xFFFF;
            this.batteryvoltage = 0xFFFF;
            // The signed time fields use int.MaxValue, because negative values are valid offsets
            // and time zones.
            this.clockoffset = int.MaxValue;
            this.timezone = int.MaxValue;
            this.startmethod = START_METHOD.UNDEFINED;
            this.startmethodsupported = START_METHOD.UNDEFINED;
            this.numberofstarts = UInt32.MaxValue;
            this.maxstartsconfig = UInt32.MaxValue;
            this.startsremaining = int.MaxValue;
            this.startdelay = UInt32.MaxValue;
            this.loginterval = UInt32.MaxValue;
            this.minloginterval = UInt32.MaxValue;
            this.maxloginterval = UInt32.MaxValue;
            this.maxreadings = UInt32.MaxValue;
            this.maxrecorddelay = UInt32.MaxValue;
            this.nextstart = DateTime.MinValue;
            this.finish = DateTime.MinValue;
            this.maxchannelinfo = ushort.MaxValue;
            this.maxpassword = ushort.MaxValue;
            this.maxuserid = ushort.MaxValue;
            this.channelid = ushort.MaxValue;
            this.maxnumbersensors = ushort.MaxValue;
            this.numsensorstructs = ushort.MaxValue;
            this.firstreading = DateTime.MinValue;
            this.recordstart = DateTime.MinValue;
            this.lastreading = DateTime.MinValue;
            this.readingsflag = READING_FLAGS.NONE;
            this.numreadingsconfig = UInt32.MaxValue;
            this.numprestartreadings = UInt32.MaxValue;
            this.numstartedreadings = UInt32.MaxValue;
            this.numofreadings = UInt32.MaxValue;
            this.numreadingstructs = UInt32.MaxValue;
            this.downloaded = DateTime.MinValue;
            this.downloadedtimezone = int.MaxValue;
            this.durationlimit = UInt32.MaxValue;
            this.maxdurationlimit = UInt32.MaxValue;
            this.maxstartdelay = UInt32.MaxValue;
            this.daysremainlife = int.MaxValue;
            this.dacontrol = DACONTROL_FLAGS.NONE;
            this.extraflags = EXTRA_FLAGS.NONE;
            this.displayclockoffset = int.MaxValue;
            // Strings start empty rather than null, so length checks and concatenation work before
            // any device data arrives.
            this.password = "";
            this.productid = "";
            this.serialnumber = "";
            this.userinfo = "";
            this.userinfo2 = "";
            this.version = "";
            this.channelinfo = "";
            this.codepage = UInt32.MaxValue;
            this.devicemodel = DEVICE_TYPE.UNDEFINED;
            this.profilenumber = ushort.MaxValue;
            this.lcontrol = LCONTROL.NONE;
            this.calCertValidity = new TimeSpan(
                0, 0, 0, 0);
            // Starts at NotFenretor rather than a NONE-style value.
            this.displayChannels = DISPLAY_CHANNELS.NotFenretor;
            this.firstConfig = DateTime.MinValue;
            this.probeStatus = 255;
            // Each alert array gets five entries. The control, delay and threshold arrays share
            // that length, so one index from 0 to 4 reaches a matching entry in each; the values
            // start at the element type's zero.
            this.AlertControl = new ALERT_CONTROL[5];
            this.AlertDelay = new ushort[5];
            this.AlertThreshold = new double[5];
            this.AlertControl2 = new ALERT_CONTROL[5];
            this.AlertDelay2 = new ushort[5];
            this.AlertThreshold2 = new double[5];
            // Eight zero bytes.
            this.LCDCustomChars = new byte[8];

            // The lists start empty and not null, so code that fills them can call Add without
            // checking first.
            this.Sensors = new List<ProductSensor>();
            this.Readings = new List<SensorReading>();
            this.SmartProbes = new List<SmartProbe>();
            this.SmartProbeFilters = new List<SmartProbe>();

            // Both helper objects are created here too, so their members can be reached at once.
            PDFInfo = new PDFInfo();
            NetworkInfo = new NetworkInfo();
        }

        /// <summary>
        /// Replaces the second alert set with fresh arrays. The first four controls become Both and
        /// the fifth becomes Dual, while the delays and thresholds go back to zero. Any second-set
        /// values set earlier are lost. The first set (AlertControl, AlertDelay, AlertThreshold) is
        /// not touched.
        /// </summary>
        public void EnableDualSensors()
        {
            this.AlertControl2 = new ALERT_CONTROL[]
                {
                    ALERT_CONTROL.Both,
                    ALERT_CONTROL.Both,
                    ALERT_CONTROL.Both,
                    ALERT_CONTROL.Both,
                    ALERT_CONTROL.Dual
                };
            // New zeroed arrays of five, matching the control array's length, so an index that is
            // valid for AlertControl2 is also valid here.
            this.AlertDelay2 = new ushort[5];
            this.AlertThreshold2 = new double[5];
        }


        /// <summary>
        /// The product type of the device, from  DraveFenIO.DEVICE_TYPE
        /// </summary>
        public DraveFen.SDK.DraveFenIO.DEVICE_TYPE DeviceType
        {
            get { return this.devicetype; }
            set { this.devicetype = value; }
        }


        /// <summary>
        /// Flags from DraveFenIO.DEVICE_FLAGS
        /// </summary>
        public DEVICE_FLAGS DeviceFlags
        {
            get { return this.deviceflags; }
            set { this.deviceflags = value; }
        }


        /// <summary>
        /// Battery life remaining
        /// </summary>
        public UInt16 Battery
        {
            get { return this.battery; }
            set { this.battery = value; }
        }


        /// <summary>
        /// Battery voltage
        /// </summary>
        public UInt16 BatteryVoltage
        {
            get { return this.batteryvoltage; }
            set { this.batteryvoltage = value; }
        }


        /// <summary>
        /// Time offset between computer and device
        /// </summary>
        public int ClockOffset
        {
            get { return this.clockoffset; }
            set { this.clockoffset = value; }
        }

        /// <summary>
        /// Amount of time that the calibration of the
        /// device will still be valid. Requires firmware
        /// 3.2 or later.
        /// </summary>
        public TimeSpan CalCertValidity
        {
            get { return this.calCertValidity; }
            set { this.calCertValidity = value; }
        }

        /// <summary>
        /// Time zone that the device is operating in
        /// </summary>
        public int TimeZone
        {
            get { return this.timezone; }
            set { this.timezone = value; }
        }


        /// <summary>
        /// Method of starting from START_METHOD
        /// </summary>
        public START_METHOD StartMethod
        {
            get { return this.startmethod; }
            set { this.startmethod = value; }
        }


        /// <summary>
        /// The start method the device reports as supported. It is kept apart from StartMethod,
        /// which holds the method in use, and both start at UNDEFINED.
        /// </summary>
        public START_METHOD StartMethodSupported
        {
            get { return this.startmethodsupported; }
            set { this.startmethodsupported = value; }
        }


        /// <summary>
        /// Number of times started
        /// </summary>
        public UInt32 NumberOfStarts
        {
            get { return this.numberofstarts; }
            set { this.numberofstarts = value; }
        }

        /// <summary>
        /// Maxiumum number of starts
        /// </summary>
        public UInt32 MaxStartsConfig
        {
            get { return this.maxstartsconfig; }
            set { this.maxstartsconfig = value; }
        }

        /// <summary>
        /// Starts remaining
        /// </summary>
        public int StartsRemaining
        {
            get { return this.startsremaining; }
            set { this.startsremaining = value; }
        }

        /// <summary>
        /// Start time is startdelay after startmethod
        /// </summary>
        public UInt32 StartDelay
        {
            // Unsigned seconds. UInt32.MaxValue means the value has not been read.
            get { return this.startdelay; }
            set { this.startdelay = value; }
        }

        /// <summary>
        /// Logging interval in seconds
        /// </summary>
        public UInt32 LogInterval
        {
            get { return this.loginterval; }
            set { this.loginterval = value; }
        }

        /// <summary>
        /// Minimum logging interval supported
        /// </summary>
        public UInt32 MinLogInterval
        {
            get { return this.minloginterval; }
            set { this.minloginterval = value; }
        }

        /// <summary>
        /// Maximum logging interval supported
        /// </summary>
        public UInt32 MaxLogInterval
        {
            get { return this.maxloginterval; }
            set { this.maxloginterval = value; }
        }


        /// <summary>
        /// Maximum number of readings to record
        /// </summary>
        public UInt32 MaxReadings
        {
            get { return this.maxreadings; }
            set { this.maxreadings = value; }
        }


        /// <summary>
        /// Maximum supported record delay  in seconds
        /// </summary>
        public UInt32 MaxRecordDelay
        {
            get { return this.maxrecorddelay; }
            set { this.maxrecorddelay = value; }
        }

        /// <summary>
        /// Next calculated start time
        /// </summary>
        public DateTime NextStart
        {
            get { return this.nextstart; }
            set { this.nextstart = value; }
        }

        /// <summary>
        /// Calculated finish time
        /// </summary>
        public DateTime Finish
        {
            get { return this.finish; }
            set { this.finish = value; }
        }

        /// <summary>
        /// Maximum length of channelinfo
        /// </summary>
        public UInt16 MaxChannelInfo
        {
            get { return this.maxchannelinfo; }
            set { this.maxchannelinfo = value; }
        }


        /// <summary>
        /// Maximum length of password
        /// </summary>
        public UInt16 MaxPassword
        {
            get { return this.maxpassword; }
            set { this.maxpassword = value; }
        }


        /// <summary>
        /// Maximum length of userinfo and userinfo2
        /// </summary>
        public UInt16 MaxUserInfo
        {
            // The public name says UserInfo, but the field behind it is maxuserid. Per the
            // summary, the limit applies to both UserInfo and UserInfo2.
            get { return this.maxuserid; }
            set { this.maxuserid = value; }
        }

        /// <summary>
        /// Channel ID, used for device grouping
        /// </summary>
        public UInt16 ChannelID
        {
            get { return this.channelid; }
            set { this.channelid = value; }
        }
          /// <summary>
        /// Information about the group of devices
        /// </summary>
        public string ChannelInfo
        {
            get { return this.channelinfo; }
            set { this.channelinfo = value; }
        }

        /// <summary>
        /// Password currently in use
        /// </summary>
        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }


        /// <summary>
        /// ProductId given to device from factory, ie KITJ
        /// </summary>
        public string ProductID
        {
            get { return this.productid; }
            set { this.productid = value; }
        }


        /// <summary>
        /// Serial number set from factory
        /// </summary>
        public string SerialNumber
        {
            get { return this.serialnumber; }
            set { this.serialnumber = value; }
        }


        /// <summary>
        /// Info about user (80 chars)
        /// </summary>
        public string UserInfo
        {
            get { return this.userinfo; }
            set { this.userinfo = value; }
        }


        /// <summary>
        /// Info about user (80 chars)
        /// </summary>
        public string UserInfo2
        {
            get { return this.userinfo2; }
            set { this.userinfo2 = value; }
        }


        /// <summary>
        /// Firmware version
        /// </summary>
        public string Version
        {
            get { return this.version; }
            set { this.version = value; }
        }

        /// <summary>
        /// Max number of sensors device can support
        /// </summary>
        public UInt16 MaxNumberSensors
        {
            get { return this.maxnumbersensors; }
            set { this.maxnumbersensors = value; }
        }

        /// <summary>
        /// Number of sensor structs returned. Not applicable
        /// to uWay
        /// </summary>
        public UInt16 NumSensorStructs
        {
            get { return this.numsensorstructs; }
            set { this.numsensorstructs = value; }
        }

        /// <summary>
        /// Time of first reading
        /// </summary>
        public DateTime FirstReading
        {
            get { return this.firstreading; }
            set { this.firstreading = value; }
        }

        /// <summary>
        /// Time that recording started
        /// </summary>
        public DateTime RecordStart
        {
            get { return this.recordstart; }
            set { this.recordstart = value; }
        }

        /// <summary>
        /// Time of last Reading
        /// </summary>
        public DateTime LastReading
        {
            get { return this.lastreading; }
            set { this.lastreading = value; }
        }


        /// <summary>
        /// From DraveFenIO.READING_FLAGS
        /// </summary>
        public READING_FLAGS ReadingsFlag
        {
            get { return this.readingsflag; }
            set { this.readingsflag = value; }
        }

        /// <summary>
        /// Number of readings configured to record
        /// </summary>
        public UInt32 NumReadingsConfig
        {
            get { return this.numreadingsconfig; }
            set { this.numreadingsconfig = value; }
        }


        /// <summary>
        /// Number of readings recorded before start
        /// </summary>
        public UInt32 NumPrestartReadings
        {
            get { return this.numprestartreadings; }
            set { this.numprestartreadings = value; }
        }

        /// <summary>
        /// Number of readings recorded since start
        /// </summary>
        public UInt32 NumStartedReadings
        {
            get { return this.numstartedreadings; }
            set { this.numstartedreadings = value; }
        }


        /// <summary>
        /// Number of readings currently stored
        /// </summary>
        public UInt32 NumOfReadings
        {
            // Kept apart from NumReadingStructs, which holds how many reading structs were
            // actually returned, so the two counts can differ.
            get { return this.numofreadings; }
            set { this.numofreadings = value; }
        }


        /// <summary>
        /// Actual number of reading structs returned
        /// </summary>
        public UInt32 NumReadingStructs
        {
            get { return this.numreadingstructs; }
            set { this.numreadingstructs = value; }
        }

        /// <summary>
        /// Time that DraveFen File was read
        /// </summary>
        public DateTime Downloaded
        {
            get { return this.downloaded; }
            set { this.downloaded = value; }
        }

        /// <summary>
        /// Time zone of last reading, ie time zone when file was read
        /// </summary>
        public int DownloadedTimeZone
        {
            get { return this.downloadedtimezone; }
            set { this.downloadedtimezone = value; }
        }

        /// <summary>
        /// Duration limit in seconds
        /// </summary>
        public UInt32 DurationLimit
        {
            get { return this.durationlimit; }
            set { this.durationlimit = value; }
        }

        /// <summary>
        /// Maximum supported duration limit
        /// </summary>
        public UInt32 MaxDurationLimit
        {
            get { return this.maxdurationlimit; }
            set { this.maxdurationlimit = value; }
        }


        /// <summary>
        /// Maximum start delay in seconds
        /// </summary>
        public UInt32 MaxStartDelay
        {
            get { return this.maxstartdelay; }
            set { this.maxstartdelay = value; }
        }

        /// <summary>
        /// Number of days remaining lif ebattery life reamining
        /// </summary>
        public int DaysRemainLife
        {
            // Signed. int.MaxValue is its "not set" marker.
            get { return this.daysremainlife; }
            set { this.daysremainlife = value; }
        }
        /// <summary>
        /// From DraveFenIO.DACONTROL_FLAGS
        /// </summary>
        public DACONTROL_FLAGS DAControl
        {
            get { return this.dacontrol; }
            set { this.dacontrol = value; }
        }


        /// <summary>
        /// From DraveFenIO.EXTRA_FLAGS
        /// </summary>
        public EXTRA_FLAGS ExtraFlags
        {
            get { return this.extraflags; }
            set { this.extraflags = value; }
        }

        /// <summary>
        /// Time offset that was set for display, these bits indicate that the
        /// time offset is valid
        /// </summary>
        public int DisplayClockOffset
        {
            // Starts at int.MaxValue, the same marker as ClockOffset, until a value is copied in.
            get { return this.displayclockoffset; }
            set { this.displayclockoffset = value; }
        }


        /// <summary>
        /// Codepage, i.e. 1252
        /// </summary>
        public UInt32 CodePage
        {
            get { return this.codepage; }
            set { this.codepage = value; }
        }

        /// <summary>
        /// Device model (aka upgraded DeviceType)
        /// </summary>
        public DraveFen.SDK.DraveFenIO.DEVICE_TYPE DeviceModel
        {
            get { return this.devicemodel; }
            set { this.devicemodel = value; }
        }

        /// <summary>
        /// ushort.MaxValue until set.
        /// </summary>
        public ushort ProfileNumber
        {
            get { return this.profilenumber; }
            set { this.profilenumber = value; }
        }

        /// <summary>
        /// Starts at LCONTROL.NONE.
        /// </summary>
        public LCONTROL LControl
        {
            get { return this.lcontrol; }
            set { this.lcontrol = value; }
        }

        /// <summary>
        /// Raw byte with no marker value, so 0 is both the starting value and a possible device
        /// value.
        /// </summary>
        public byte DayAlarmControl
        {
            get { return this.dayalarmcontrol; }
            set { this.dayalarmcontrol = value; }
        }

        public byte DayAlarmHour
        {
            get { return this.dayalarmhour; }
            set { this.dayalarmhour = value; }
        }

        public byte DayAlarmMinute
        {
            get { return this.dayalarmminute; }
            set { this.dayalarmminute = value; }
        }


        /// <summary>
        /// Fenretor only: Which channel(s)
        /// </summary>
        public DISPLAY_CHANNELS DisplayChannels
        {
            get { return this.displayChannels; }
            set { this.displayChannels = value; }
        }

        /// <summary>
        /// Written as a full property, but it behaves like the one-line accessors.
        /// DateTime.MinValue means no first-configuration time has been set.
        /// </summary>
        public DateTime FirstConfig
        {
            get
            {
                return firstConfig;
            }
            set
            {
                firstConfig = value;
            }
        }
        /// <summary>
        /// 255 until set, the same as the constructor's marker.
        /// </summary>
        public byte ProbeStatus
        {
            get { return this.probeStatus; }
            set { this.probeStatus = value; }
        }

        /// <summary>
        /// Public fields rather than properties, so a caller can swap in an array of any length.
        /// Code indexing them should check Length instead of assuming the constructor's five.
        /// </summary>
        public ALERT_CONTROL[] AlertControl;
        public ushort[] AlertDelay;
        public double[] AlertThreshold;

        /// <summary>
        /// Eight bytes, zeroed by the constructor.
        /// </summary>
        public byte[] LCDCustomChars;

        /// <summary>
        /// Second alert set, parallel to the first. The constructor gives it zeroed arrays of five,
        /// and EnableDualSensors swaps in new arrays with preset controls.
        /// </summary>
        public ALERT_CONTROL[] AlertControl2;
        public ushort[] AlertDelay2;
        public double[] AlertThreshold2;


        /// <summary>
        /// Collections filled after construction. They start empty, and as public fields they can
        /// be replaced outright.
        /// </summary>
        public List<ProductSensor> Sensors;
        public List<SmartProbe> SmartProbes;
        /// <summary>
        /// Same element type as SmartProbes, but a separate list, so entries added here do not
        /// appear in SmartProbes.
        /// </summary>
        public List<SmartProbe> SmartProbeFilters;
        public List<SensorReading> Readings;
   
    }


    /// <summary>
    /// Groups a file's sections (header, raw data, user data, signatures, spare, registers) with
    /// its offsets, version and total size. Visible only inside this assembly.
    /// </summary>
    [Serializable]
    internal sealed class FileData
    {
        /// <summary>
        /// Not set in the constructor, so the file version starts at 0, while the size starts at
        /// UInt32.MaxValue.
        /// </summary>
        private int fileversion;
        private UInt32 sizeinbytes;
        internal RawItem FileHeader;
        internal RawItem RawData;
        internal RawItem UserData;
        internal RawItem Signatures;
        internal RawItem Spare;
        internal RawItem Registers;
        internal FileOffsets FileOffsets;

        /// <summary>
        /// Creates every section and the offsets object up front, so callers can read Data or Count
        /// on any section without a null check.
        /// </summary>
        internal FileData()
        {
            this.sizeinbytes = UInt32.MaxValue;
            this.FileHeader = new RawItem();
            this.RawData = new RawItem();
            this.UserData = new RawItem();
            this.Signatures = new RawItem();
            this.Spare = new RawItem();
            this.Registers = new RawItem();
            this.FileOffsets = new FileOffsets();
        }

        internal int FileVersion
        {
            get { return this.fileversion; }
            set { this.fileversion = value; }
        }

        internal UInt32 SizeInBytes
        {
            get { return this.sizeinbytes; }
            set { this.sizeinbytes = value; }
        }
    }


    /// <summary>
    /// Pairs a byte list with a count that is stored on its own. Nothing here keeps Count equal to
    /// Data.Count, so whoever fills one must set the other.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class RawItem
    {
        private UInt32 count;

        public List<byte> Data;

        public RawItem()
        {
            // UInt32.MaxValue marks the count as not yet set, the same marker used by
            // FileData.SizeInBytes.
            this.count = UInt32.MaxValue;
            Data = new List<byte>();
        }

        public UInt32 Count
        {
            get { return this.count; }
            set { this.count = value; }
        }
    }


    /// <summary>
    /// Structures used to return result of getreadings
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public class SensorReading
    {
        /// <summary>
        /// The attribute and value lists get a starting capacity of five, but that is only a size
        /// hint: they are empty and can grow past five. The comment starts empty and the timestamp
        /// at DateTime.MinValue.
        /// </summary>
        public SensorReading()
        {
            this.timestamp = DateTime.MinValue;
            this.ReadingAttributes = new List<READING_ATTRIBUTES>(5);
            this.Reading = new List<double>(5);
            this.comment = "";
            UsricRaw = new List<int>();
        }

        /// <summary>
        /// TimeStamp of reading
        /// </summary>
        public DateTime TimeStamp
        {
            get { return this.timestamp; }
            set { this.timestamp = value; }
        }


        /// <summary>
        /// Computed reading. Check READING_ATTRIBUTES for type and SENSOR_ERROR
        /// for errors.
        /// </summary>
        public List<READING_ATTRIBUTES> ReadingAttributes;
        /// <summary>
        /// Starts empty with room for five values. Values are added in order, so the list index is
        /// the only link between a value and its entry in ReadingAttributes.
        /// </summary>
        public List<double> Reading;

        private string comment;
        /// <summary>
        /// Raw integers, filled only through SetRaw and visible only inside this assembly.
        /// </summary>
        internal List<int> UsricRaw;
        /// <summary>
        /// User comment about reading. Only valid for dravefen ECO II devices.
        /// </summary>
        public string Comment
        {
            get { return this.comment; }
            set { this.comment = value; }
        }

        /// <summary>
        /// DateTime.MinValue until the reading's time is set.
        /// </summary>
        private DateTime timestamp;

        /// <summary>
        /// Appends RawVal to the end of UsricRaw, but only if the list's count is at or below
        /// Position. Position is only compared, never used as an index. For example, with 0 items,
        /// SetRaw(7, 2) stores 7 at index 0. With 3 items, SetRaw(9, 1) does nothing, and no
        /// existing entry is overwritten.
        /// </summary>
        public void SetRaw(int RawVal, int Position)
        {
            if (UsricRaw.Count <= Position)
            {
                UsricRaw.Add(RawVal);
            }
        }

    }
}
