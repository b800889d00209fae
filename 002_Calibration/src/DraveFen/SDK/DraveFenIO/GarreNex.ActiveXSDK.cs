/*
 * Lets a COM client find data loggers on USB and serial ports, read a chosen logger into an
 * XmlDocument, and write edited settings from such a document back to the logger. Search must run
 * first, because it fills the searchResult list that Configure, Download and GetConfigInfo index
 * into. Each of those three methods opens a handle, attaches it to the chosen port and refuses a
 * bootloaded interface. It then reads the logger and either calls Serialize to write elements
 * under a DraveFenHeader root, or calls Deserialize to copy document values onto the logger's
 * settings before LT_SetInfo. Each method returns 0 on success, or an ActiveX_Results code
 * otherwise.
 */
namespace DraveFen.SDK.DraveFenIO {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Management;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Xml;
    using FTD2XX_NET;

    /// <summary>
    /// Process specific tasks for interfacing with the XMl file format
    /// Version 2.0 and higher.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public partial class DraveFenAX {
        /// <summary>
        /// Search result list from a dongle search
        /// </summary>
        private List<PortInfo> searchResult;

        /// <summary>
        /// Version text set once by the constructor and returned unchanged by FileVersion; nothing
        /// else in the class writes it.
        /// </summary>
        private string fileVersion;

        /// <summary>
        /// ActiveX specific results to expose to the user
        /// </summary>
        public enum ActiveX_Results : int {
            /// <summary>
            /// Codes start at 1 so that 0, which each device method returns on success, is never
            /// one of them. The public methods cast these values to ushort before returning them.
            /// </summary>
            FILE_IS_NULL = 1,
            WRONG_INDEX = 2,
            HANDLE_IS_NULL = 3,
            SPEED_ERROR = 4,
            INTERFACE_ERROR = 5,
            NO_DRAVEFEN = 6,
            NO_INFO = 7,
            SERIALIZE_ERROR = 8,
            TRY_ERROR = 9,
            NO_READINGS = 10,
            TEMPPATH_ERROR = 11,
            FILESAVE_ERROR = 12,
            XMLAPPEND_ERROR = 13,
            WRONG_SERIALNUMBER = 14,
            DESERIALIZE_ERROR = 15,
            CONFIGURATION_ERROR = 16,
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DraveFenAX" /> class.
        /// </summary>
        public DraveFenAX() {
            // The version is a fixed literal, not read from assembly metadata, so it changes only
            // when this line is edited.
            this.fileVersion = "3.2.8.1";
        }

        /// <summary>
        /// Gets the internal SDK version.
        /// </summary>
        /// <returns>The SKD Version.</returns>
        [ComVisible(true)]
        public string FileVersion() {
            return this.fileVersion;
        }

        /// <summary>
        /// Finds an element by ID, or by name when the document declares no ID attributes.
        /// </summary>
        private static XmlElement FindElement(XmlDocument doc, string name) {
            // GetElementById only finds elements whose attributes are declared as ID type in a
            // DTD, so documents without one fall through to the XPath query. That query returns
            // the first element with the given tag name anywhere in the document, in document
            // order. If both lookups miss, the result is null.
            return doc.GetElementById(name) ?? doc.SelectSingleNode("//" + name) as XmlElement;
        }

        /// <summary>
        /// Searches for LogTags.
        /// </summary>
        /// <returns>The number of LogTags found.</returns>
        [ComVisible(true)]
        public ushort Search() {
            // The list is reused across calls and each Search replaces its contents, so an index
            // obtained before a new search may now point to a different logger or be out of range.
            if (this.searchResult == null) {
                this.searchResult = new List<PortInfo>();
            } else {
                this.searchResult.Clear();
            }

            // Each port type gets its own list, so one LT_GetPortInfo call cannot mix its results
            // into the other's.
            List<PortInfo> USBResult = new List<PortInfo>();
            List<PortInfo> CommResults = new List<PortInfo>();

            int Count = 0;
            ERROR_CODES ReturnCode = DraveFenIO.LT_GetPortInfo(USBResult, ref Count, COMMPORT_TYPE.USB);
            // USB results are appended before serial ones, so the USB loggers take the lowest
            // indexes. Example: 2 USB and 1 serial logger make Search return 3, and index 2 is the
            // serial logger. A failed call or a zero count just adds nothing; no error is reported
            // to the caller.
            if (ReturnCode == ERROR_CODES.SUCCESS && Count > 0) {
                this.searchResult.AddRange(USBResult);
            }

            Count = 0;
            ReturnCode = DraveFenIO.LT_GetPortInfo(CommResults, ref Count, COMMPORT_TYPE.SERIAL);
            if (ReturnCode == ERROR_CODES.SUCCESS && Count > 0) {
                this.searchResult.AddRange(CommResults);
            }

            // The count is narrowed to ushort for the COM return value.
            return (ushort)this.searchResult.Count;
        }

        /// <summary>
        /// Configures a DraveFen from the populated document.
        /// </summary>
        /// <param name="doc">The Populated ActiveX Document.</param>
        /// <returns>Status of the Configuration Attempt.</returns>
        [ComVisible(true)]
        public ushort Configure(XmlDocument doc) {
            if (doc == null) {
                return (ushort)ActiveX_Results.FILE_IS_NULL;
            }

            ERROR_CODES ReturnCode = ERROR_CODES.SUCCESS;
            short index = (short)ActiveX_Results.NO_DRAVEFEN;

            // FindElement falls back to the element name when no attribute is typed as an ID.
            // If no element is found, hdr is null and the next line throws outside any try block.
            XmlElement hdr = FindElement(doc, "DraveFenHeader");
            // The index comes from the header attribute that Serialize writes from its Index
            // argument, so a document produced by GetConfigInfo for index 2 configures index 2 of
            // the current search. GetAttribute returns an empty string for a missing attribute,
            // and Convert.ToInt16 throws on that or on non-numeric text; nothing here catches it.
            index = Convert.ToInt16(hdr.GetAttribute("DraveFenIndex"));

            // searchResult is null until Search has run, so Search is a precondition. Example:
            // with 3 results, "3" or "-1" returns WRONG_INDEX.
            if (index < 0 || index >= this.searchResult.Count) {
                return (ushort)ActiveX_Results.WRONG_INDEX;
            }

            // From LT_GetInterface onward, each failure path shown closes the handle before
            // returning its code.
            DraveFenHandle handle = DraveFenIO.LT_OpenAccess();
            if (handle == null) {
                return (ushort)ActiveX_Results.HANDLE_IS_NULL;
            }

            ReturnCode = DraveFenIO.LT_AttachIO(handle, this.searchResult[index]);
            if (ReturnCode != ERROR_CODES.SUCCESS) {
                return (ushort)ActiveX_Results.INTERFACE_ERROR;
            }

            // Config the Interface
            InterfaceInfo CurrentInterface = new InterfaceInfo();
            ReturnCode = DraveFenIO.LT_GetInterface(handle, ref CurrentInterface);
            if (ReturnCode != ERROR_CODES.SUCCESS) {
                DraveFenIO.LT_CloseIO(handle);
                return (ushort)ActiveX_Results.INTERFACE_ERROR;
            }

            // A bootloaded interface gets the same INTERFACE_ERROR code as a failed attach or a
            // failed interface query, so the caller cannot tell these cases apart.
            if (CurrentInterface.StatusFlags.HasFlag(INTERFACE_STATUS.INTERFACE_BOOTLOADED)) {
                DraveFenIO.LT_CloseIO(handle);
                return (ushort)ActiveX_Results.INTERFACE_ERROR;
            }

            // Read the info
            ProductInfo CurrentDraveFen = new ProductInfo();
            // Configure reads settings with LT_GetInfo, while Download and GetConfigInfo use
            // LT_GetData. The settings read here are the base that Deserialize overwrites.
            ReturnCode = DraveFenIO.LT_GetInfo(handle, ref CurrentDraveFen, SENSOR_SCALE.INTERNAL_SCALE);
            if (ReturnCode != ERROR_CODES.SUCCESS) {
                DraveFenIO.LT_CloseIO(handle);
                return (ushort)ActiveX_Results.NO_INFO;
            }

            // The same variable now holds the data element, which carries the serial number
            // attribute written by Serialize. A missing data element leaves it null, and the next
            // line then throws, as with the header.
            hdr = FindElement(doc, "DraveFenData");
            string Serial = hdr.GetAttribute("DraveFenSerialNumber");
            // The write is refused when the document's serial number differs from the one
            // Serialize writes for the attached logger (its ChannelInfo when set, else its serial
            // number). This keeps settings from one logger from being written to another at the
            // same index. The comparison is ordinal and case-sensitive.
            if (!Serial.Equals(CurrentDraveFen.ChannelInfo == string.Empty ? this.GetFullLengthLoggerSerialNo(CurrentDraveFen.SerialNumber) : CurrentDraveFen.ChannelInfo)) {
                DraveFenIO.LT_CloseIO(handle);
                return (ushort)ActiveX_Results.WRONG_SERIALNUMBER;
            }

            // Deserialize overwrites only the fields the document carries; all other fields keep
            // the values just read, so LT_SetInfo writes them back unchanged. When Deserialize
            // returns false, nothing is sent, so values assigned before its failure never reach
            // the logger.
            if (Deserialize(doc, ref CurrentDraveFen)) {
                ReturnCode = DraveFenIO.LT_SetInfo(handle, CurrentDraveFen);
            } else {
                DraveFenIO.LT_CloseIO(handle);
                return (ushort)ActiveX_Results.DESERIALIZE_ERROR;
            }

            // A failed write is reported as CONFIGURATION_ERROR, distinct from NO_INFO for a
            // failed read, so the caller can tell whether the logger was reached and whether it
            // took the settings.
            if (ReturnCode != ERROR_CODES.SUCCESS) {
                DraveFenIO.LT_CloseIO(handle);
                return (ushort)ActiveX_Results.CONFIGURATION_ERROR;
            }

            DraveFenIO.LT_CloseIO(handle);
            return 0;
        }

        /// <summary>
        /// Download a DraveFen File.
        /// </summary>
        /// <param name="index">DraveFen Index from Search Result.</param>
        /// <param name="doc">The ActiveX File.</param>
        /// <returns>Status of the Download Attempt.</returns>
        [ComVisible(true)]
        public ushort Download(ushort index, XmlDocument doc) {
            if (doc == null) {
                return (ushort)ActiveX_Results.FILE_IS_NULL;
            }

            ERROR_CODES ReturnCode = ERROR_CODES.SUCCESS;
            short iIndex = (short)ActiveX_Results.NO_DRAVEFEN;

            XmlElement hdr = FindElement(doc, "DraveFenHeader");
            // The logger is chosen by the index argument from the search result.
            iIndex = (short)index;
            // The ushort argument is cast to short, so values above 32767 turn negative and are
            // caught by the first test. Example: 40000 becomes -25536 and returns WRONG_INDEX.
            // Search must have run first, as in Configure.
            if (iIndex < 0 || iIndex >= this.searchResult.Count) {
                return (ushort)ActiveX_Results.WRONG_INDEX;
            }

            DraveFenHandle handle = DraveFenIO.LT_OpenAccess();
            if (handle == null) {
                return (ushort)ActiveX_Results.HANDLE_IS_NULL;
            }

            ReturnCode = DraveFenIO.LT_AttachIO(handle, this.searchResult[iIndex]);
            if (ReturnCode != ERROR_CODES.SUCCESS) {
                return (ushort)ActiveX_Results.INTERFACE_ERROR;
            }

            // Config the Interface
            InterfaceInfo CurrentInterface = new InterfaceInfo();
            ReturnCode = DraveFenIO.LT_GetInterface(handle, ref CurrentInterface);
            if (ReturnCode != ERROR_CODES.SUCCESS) {
                DraveFenIO.LT_CloseIO(handle);
                return (ushort)ActiveX_Results.INTERFACE_ERROR;
            }

            if (CurrentInterface.StatusFlags.HasFlag(INTERFACE_STATUS.INTERFACE_BOOTLOADED)) {
                DraveFenIO.LT_CloseIO(handle);
                return (ushort)ActiveX_Results.INTERFACE_ERROR;
            }

            // Read the info
            ProductInfo CurrentDraveFen = new ProductInfo();
            // LT_GetData reads the readings together with the settings. Serialize needs
            // NumOfReadings and the FirstReading and LastReading times from this read.
            ReturnCode = DraveFenIO.LT_GetData(handle, ref CurrentDraveFen, SENSOR_SCALE.INTERNAL_SCALE);
            if (ReturnCode != ERROR_CODES.SUCCESS) {
                DraveFenIO.LT_CloseIO(handle);
                return (ushort)ActiveX_Results.NO_INFO;
            }

            // An empty logger returns NO_READINGS before the document is touched, so the caller's
            // document stays as it was.
            if (CurrentDraveFen.NumOfReadings == 0) {
                DraveFenIO.LT_CloseIO(handle);
                return (ushort)ActiveX_Results.NO_READINGS;
            }

            try {
                // HasReadings true adds the reading times, the summary element and an empty
                // DraveFenHTTPDownload element. isConfiguring false leaves out the SystemTimeZone
                // attribute.
                if (!Serialize(ref doc, CurrentDraveFen, (ushort)iIndex, true, 1, false)) {
                    DraveFenIO.LT_CloseIO(handle);
                    return (ushort)ActiveX_Results.SERIALIZE_ERROR;
                }

                // Download the readings from the device
                List<Byte> DownloadBytes = new List<Byte>();
                // The raw download bytes come back in this list and are stored in the document
                // below.
                ReturnCode = DraveFenIO.LT_WriteFileData(handle, ref DownloadBytes);
                if (ReturnCode != ERROR_CODES.SUCCESS) {
                    DraveFenIO.LT_CloseIO(handle);
                    return (ushort)ActiveX_Results.INTERFACE_ERROR;
                }

                // The bytes go into the element found by ID, or into a newly created one when the
                // ID lookup finds nothing.
                XmlElement HTTPData = doc.GetElementById("DraveFenHTTPDownload");
                if (HTTPData == null) {
                    HTTPData = doc.CreateElement("DraveFenHTTPDownload");
                }

                // Base64 lets binary data sit in an XML attribute; for example the bytes 1, 2, 3
                // become "AQID", and an empty list gives an empty string.
                HTTPData.SetAttribute("DraveFenHTTPDownload", Convert.ToBase64String(DownloadBytes.ToArray()));

                // AppendChild moves a node that is already in the tree, so a reused
                // DraveFenHTTPDownload element is not duplicated.
                hdr = FindElement(doc, "DraveFenHeader");
                XmlNode localTag = hdr.AppendChild(HTTPData);
                hdr.SetAttribute("DraveFenSerialNumberType", "SerialNoStringWithSpace");
            } catch {
                DraveFenIO.LT_CloseIO(handle);
                return (ushort)ActiveX_Results.TRY_ERROR;
            }

            DraveFenIO.LT_CloseIO(handle);
            return 0;
        }

        /// <summary>
        /// Gets the Configuration Information.
        /// </summary>
        /// <param name="index">Downloaded Index of the Device from Search Result.</param>
        /// <param name="doc">Document handling the XML.</param>
        /// <returns>The Status from the Process.</returns>
        [ComVisible(true)]
        public ushort GetConfigInfo(ushort index, XmlDocument doc) {
            // GetConfigInfo takes the index from its argument, not from the document, unlike
            // Configure.
            if (doc == null) {
                return (ushort)ActiveX_Results.FILE_IS_NULL;
            }

            // index is a ushort, so only the upper bound can fail; searchResult must have been
            // filled by Search first.
            if (index < 0 || index >= this.searchResult.Count) {
                return (ushort)ActiveX_Results.WRONG_INDEX;
            }

            DraveFenHandle handle = DraveFenIO.LT_OpenAccess();
            if (handle == null) {
                return (ushort)ActiveX_Results.HANDLE_IS_NULL;
            }

            ERROR_CODES ReturnCode = DraveFenIO.LT_AttachIO(handle, this.searchResult[index]);
            if (ReturnCode != ERROR_CODES.SUCCESS) {
                return (ushort)ActiveX_Results.INTERFACE_ERROR;
            }

            // Config the Interface
            InterfaceInfo CurrentInterface = new InterfaceInfo();
            ReturnCode = DraveFenIO.LT_GetInterface(handle, ref CurrentInterface);
            if (ReturnCode != ERROR_CODES.SUCCESS) {
                DraveFenIO.LT_CloseIO(handle);
                return (ushort)ActiveX_Results.INTERFACE_ERROR;
            }

            if (CurrentInterface.StatusFlags.HasFlag(INTERFACE_STATUS.INTERFACE_BOOTLOADED)) {
                DraveFenIO.LT_CloseIO(handle);
                return (ushort)ActiveX_Results.INTERFACE_ERROR;
            }

            // Read the info
            ProductInfo CurrentDraveFen = new ProductInfo();
            // Like Download this uses LT_GetData, but there is no NO_READINGS check, so a logger
            // with no readings still yields a configuration document.
            ReturnCode = DraveFenIO.LT_GetData(handle, ref CurrentDraveFen, SENSOR_SCALE.INTERNAL_SCALE);
            if (ReturnCode != ERROR_CODES.SUCCESS) {
                DraveFenIO.LT_CloseIO(handle);
                return (ushort)ActiveX_Results.NO_INFO;
            }

            try {
                // HasReadings false leaves out the reading times, the summary and the HTTP
                // download element. isConfiguring true records the host's time zone ID as
                // SystemTimeZone, giving a document meant for a later Configure call.
                if (!Serialize(ref doc, CurrentDraveFen, index, false, 1, true)) {
                    DraveFenIO.LT_CloseIO(handle);
                    return (ushort)ActiveX_Results.SERIALIZE_ERROR;
                }
            } catch {
                DraveFenIO.LT_CloseIO(handle);
                return (ushort)ActiveX_Results.TRY_ERROR;
            }

            DraveFenIO.LT_CloseIO(handle);
            return 0;
        }

        /// <summary>
        /// Serializes the specified DraveFen.
        /// XML Serialization.
        /// </summary>
        /// <param name="DocXML">The Specified XML document.</param>
        /// <param name="DraveFen">The Dravefen Device in Question.</param>
        /// <param name="Index">The Index to use for the DraveFen from Search Results.</param>
        /// <param name="HasReadings">Applies that the logger has readings.</param>
        /// <param name="Configured">The Flag for if the file has been configured.</param>
        /// <param name="isConfiguring">Applies that the device is going to be configured.</param>
        /// <returns>True: Suceeded in Serializing.</returns>
        public bool Serialize(
            ref XmlDocument DocXML,
            ProductInfo DraveFen,
            ushort Index,
            bool HasReadings,
            ushort Configured,
            bool isConfiguring = false) {

            // Declaration and initialization section
            XmlElement node = DocXML.GetElementById("DraveFenHeader");
            // The header is reused when the ID lookup finds it, and otherwise created. A created
            // element is not part of the document until it is appended as the root at the end of
            // this method.
            if (node == null) {
                node = DocXML.CreateElement("DraveFenHeader");
            }

            node.SetAttribute("TimeZoneOfCreation", DraveFen.TimeZone.ToString());

            if (isConfiguring) {
                node.SetAttribute("SystemTimeZone", TimeZoneInfo.Local.Id);
            }

            // This header flag comes straight from the CONFIGURED device flag. It is separate from
            // the isConfigured attribute on DraveFenData below, which is derived from START_NOW
            // and StartsRemaining.
            node.SetAttribute("isConfigured", DraveFen.DeviceFlags.HasFlag(DEVICE_FLAGS.CONFIGURED) ? "true" : "false");
            // Configure reads this value back to choose which search result to write to.
            node.SetAttribute("DraveFenIndex", Index.ToString());
            node.SetAttribute("NumberOfStartedSinceFactoryInit", DraveFen.NumberOfStarts.ToString());
            // Written as the start count plus one; the same sum appears again on the data element.
            node.SetAttribute("NumberOfStartedSinceFactoryInitAndConfig", (DraveFen.NumberOfStarts + 1).ToString());
            node.SetAttribute("HTTPUpload", string.Empty);
            node.SetAttribute("DraveFenData", "true");
            node.SetAttribute("DraveFenSerialNumberType", "SerialNoStringWithSpace");

            XmlElement xmlelem = DocXML.GetElementById("DraveFenData");
            if (xmlelem == null) {
                xmlelem = DocXML.CreateElement("DraveFenData");
            }

            // Flag and enum values are written as their numeric values, which is the form
            // Deserialize parses back for DeviceFlags, StartMethod, DAControl and ExtraFlags.
            xmlelem.SetAttribute("DeviceModel", ((int)DraveFen.DeviceModel).ToString());
            xmlelem.SetAttribute("DeviceFlags", ((uint)DraveFen.DeviceFlags).ToString());
            xmlelem.SetAttribute("InternalNumberOfStarts", DraveFen.NumberOfStarts.ToString());
            xmlelem.SetAttribute("InternalNumberOfStartsPlusOne", (DraveFen.NumberOfStarts + 1).ToString());

            // A battery value under 25 gives "true", and any value from 25 upward gives "false".
            // Example: 24 gives "true", and both 30 and 80 give "false".
            if (DraveFen.Battery < 25) {
                xmlelem.SetAttribute("DraveFenBatteryAlarmStatus", "true");
            } else if (DraveFen.Battery < 50) {
                xmlelem.SetAttribute("DraveFenBatteryAlarmStatus", "false");
            } else {
                xmlelem.SetAttribute("DraveFenBatteryAlarmStatus", "false");
            }

            // bConfigured is false only when START_NOW is set and no starts remain.
            bool bConfigured = true;
            if (DraveFen.DeviceFlags.HasFlag(DEVICE_FLAGS.START_NOW)) {
                if (DraveFen.StartsRemaining == 0) {
                    bConfigured = false;
                }
            }

            // isConfigured is written as the inverse of bConfigured, and isActivated as equal to
            // it. Example: START_NOW with StartsRemaining 0 gives isConfigured "true" and
            // isActivated "false"; every other case gives "false" and "true".
            xmlelem.SetAttribute("isConfigured", (bConfigured) ? "false" : "true");

            if (DraveFen.DeviceFlags.HasFlag(DEVICE_FLAGS.MANUAL_START_STOP)) {
                xmlelem.SetAttribute("isManualStart", "true");
            } else {
                xmlelem.SetAttribute("isManualStart", "false");
            }

            xmlelem.SetAttribute("isActivated", (bConfigured) ? "true" : "false");

            xmlelem.SetAttribute("DraveFenBatteryDisplayValue", DraveFen.Battery.ToString());
            xmlelem.SetAttribute("DraveFenBatteryMillVolts", DraveFen.BatteryVoltage.ToString());
            xmlelem.SetAttribute("ClockOffset", DraveFen.ClockOffset.ToString());
            xmlelem.SetAttribute("TimeZone", DraveFen.TimeZone.ToString());
            xmlelem.SetAttribute("DraveFenStartMethod", ((uint)DraveFen.StartMethod).ToString());
            xmlelem.SetAttribute("DraveFenStartMethodSupported", ((uint)DraveFen.StartMethodSupported).ToString());
            xmlelem.SetAttribute("NumStartsLog", DraveFen.NumberOfStarts.ToString());
            xmlelem.SetAttribute("MaxNumStartsLog", DraveFen.MaxStartsConfig.ToString());
            xmlelem.SetAttribute("StartsRemaining", DraveFen.StartsRemaining.ToString());
            // Durations are held in milliseconds and written here in minutes; Deserialize
            // multiplies StartDelay and LogInterval by 60000 again. Example: 900000 ms is written
            // as "15" and read back as 900000. The minimum and maximum intervals are not read
            // back.
            xmlelem.SetAttribute("StartDelayMinLooped", (DraveFen.StartDelay / 60000).ToString());
            xmlelem.SetAttribute("LogIntervalMinLooped", (DraveFen.LogInterval / 60000).ToString());
            xmlelem.SetAttribute("MinLogIntervalMinLooped", (DraveFen.MinLogInterval / 60000).ToString());
            xmlelem.SetAttribute("MaxLogIntervalMinLooped", (DraveFen.MaxLogInterval / 60000).ToString());
            xmlelem.SetAttribute("MaxNumReadings", DraveFen.MaxReadings.ToString());
            xmlelem.SetAttribute("MaxStartDelay", DraveFen.MaxStartDelay.ToString());
            // NextStart is split into seven components, which Deserialize joins back into a
            // DateTime.
            xmlelem.SetAttribute("NextStartYear", DraveFen.NextStart.Year.ToString());
            xmlelem.SetAttribute("NextStartMonth", DraveFen.NextStart.Month.ToString());
            xmlelem.SetAttribute("NextStartDay", DraveFen.NextStart.Day.ToString());
            xmlelem.SetAttribute("NextStartHour", DraveFen.NextStart.Hour.ToString());
            xmlelem.SetAttribute("NextStartMinute", DraveFen.NextStart.Minute.ToString());
            xmlelem.SetAttribute("NextStartSecond", DraveFen.NextStart.Second.ToString());
            xmlelem.SetAttribute("NextStartMillisec", DraveFen.NextStart.Millisecond.ToString());
            // The stop time is split the same way, but Deserialize does not read it.
            xmlelem.SetAttribute("LogStopYear", DraveFen.Finish.Year.ToString());
            xmlelem.SetAttribute("LogStopMonth", DraveFen.Finish.Month.ToString());
            xmlelem.SetAttribute("LogStopDay", DraveFen.Finish.Day.ToString());
            xmlelem.SetAttribute("LogStopHour", DraveFen.Finish.Hour.ToString());
            xmlelem.SetAttribute("LogStopMinute", DraveFen.Finish.Minute.ToString());
            xmlelem.SetAttribute("LogStopSecond", DraveFen.Finish.Second.ToString());
            xmlelem.SetAttribute("LogStopMillisec", DraveFen.Finish.Millisecond.ToString());
            xmlelem.SetAttribute("NumReadingsConfigured", DraveFen.NumReadingsConfig.ToString());
            xmlelem.SetAttribute("MaxChannelInfo", DraveFen.MaxChannelInfo.ToString());
            xmlelem.SetAttribute("MaxPasswordChars", DraveFen.MaxPassword.ToString());
            xmlelem.SetAttribute("MaxUserInfoChars", DraveFen.MaxUserInfo.ToString());
            xmlelem.SetAttribute("LogChannelSN", DraveFen.ChannelID.ToString());
            // The serial number attribute holds ChannelInfo when that text is set. Configure
            // compares this attribute against the same value for the attached logger.
            if (DraveFen.ChannelInfo == string.Empty) {
                xmlelem.SetAttribute("DraveFenSerialNumber", this.GetFullLengthLoggerSerialNo(DraveFen.SerialNumber));
            } else {
                xmlelem.SetAttribute("DraveFenSerialNumber", DraveFen.ChannelInfo);
            }

            // Written as hexadecimal digits, unlike the decimal numbers around it.
            xmlelem.SetAttribute("LogStatusFlags", DraveFen.DeviceType.ToString("X"));
            xmlelem.SetAttribute("UserInfo", DraveFen.UserInfo);
            xmlelem.SetAttribute("UserInfo2", DraveFen.UserInfo2);
            xmlelem.SetAttribute("VersionStrMinMax", DraveFen.Version);
            xmlelem.SetAttribute("MaxNumberSensors", DraveFen.MaxNumberSensors.ToString());
            xmlelem.SetAttribute("NumSensorStructs", DraveFen.NumSensorStructs.ToString());

            if (HasReadings) {
                // Both the FirstReading and the FirstReadingOverall sets are taken from the same
                // FirstReading value, so the two always match.
                xmlelem.SetAttribute(
                    "FirstReadingYear",
                    DraveFen.FirstReading.Year.ToString());
                xmlelem.SetAttribute(
                    "FirstReadingMonth",
                    DraveFen.FirstReading.Month.ToString());
                xmlelem.SetAttribute(
                    "FirstReadingDay",
                    DraveFen.FirstReading.Day.ToString());
                xmlelem.SetAttribute(
                    "FirstReadingHour",
                    DraveFen.FirstReading.Hour.ToString());
                xmlelem.SetAttribute(
                    "FirstReadingMinute",
                    DraveFen.FirstReading.Minute.ToString());
                xmlelem.SetAttribute(
                    "FirstReadingSecond",
                    DraveFen.FirstReading.Second.ToString());
                xmlelem.SetAttribute(
                    "FirstReadingMilli",
                    DraveFen.FirstReading.Millisecond.ToString());
                xmlelem.SetAttribute(
                    "FirstReadingOverallYear",
                    DraveFen.FirstReading.Year.ToString());
                xmlelem.SetAttribute(
                    "FirstReadingOverallMonth",
                    DraveFen.FirstReading.Month.ToString());
                xmlelem.SetAttribute(
                    "FirstReadingOverallDay",
                    DraveFen.FirstReading.Day.ToString());
                xmlelem.SetAttribute(
                    "FirstReadingOverallHour",
                    DraveFen.FirstReading.Hour.ToString());
                xmlelem.SetAttribute(
                    "FirstReadingOverallMinute",
                    DraveFen.FirstReading.Minute.ToString());
                xmlelem.SetAttribute(
                    "FirstReadingOverallSecond",
                    DraveFen.FirstReading.Second.ToString());
                xmlelem.SetAttribute(
                    "FirstReadingOverallMilli",
                    DraveFen.FirstReading.Millisecond.ToString());
                // The last reading time is written only in the Overall form.
                xmlelem.SetAttribute(
                    "LastReadingOverallYear",
                    DraveFen.LastReading.Year.ToString());
                xmlelem.SetAttribute(
                    "LastReadingOverallMonth",
                    DraveFen.LastReading.Month.ToString());
                xmlelem.SetAttribute(
                    "LastReadingOverallDay",
                    DraveFen.LastReading.Day.ToString());
                xmlelem.SetAttribute(
                    "LastReadingOverallHour",
                    DraveFen.LastReading.Hour.ToString());
                xmlelem.SetAttribute(
                    "LastReadingOverallMinute",
                    DraveFen.LastReading.Minute.ToString());
                xmlelem.SetAttribute(
                    "LastReadingOverallSecond",
                    DraveFen.LastReading.Second.ToString());
                xmlelem.SetAttribute(
                    "LastReadingOverallMilli",
                    DraveFen.LastReading.Millisecond.ToString());
            }

            // The reading counts are informational here; Deserialize sets these four counters to
            // zero instead of reading them back.
            xmlelem.SetAttribute("ReadingFlags", DraveFen.ReadingsFlag.ToString());
            xmlelem.SetAttribute("NumPreStartReadings", DraveFen.NumPrestartReadings.ToString());
            xmlelem.SetAttribute("NumStartedReadings", DraveFen.NumStartedReadings.ToString());
            xmlelem.SetAttribute("NumOfReadings", DraveFen.NumOfReadings.ToString());
            xmlelem.SetAttribute("NumReadingsStruct", DraveFen.NumReadingStructs.ToString());
            xmlelem.SetAttribute("DraveFenTimeDownloadedYear", DraveFen.Downloaded.Year.ToString());
            xmlelem.SetAttribute("DraveFenTimeDownloadedMonth", DraveFen.Downloaded.Month.ToString());
            xmlelem.SetAttribute("DraveFenTimeDownloadedDay", DraveFen.Downloaded.Day.ToString());
            xmlelem.SetAttribute("DraveFenTimeDownloadedHour", DraveFen.Downloaded.Hour.ToString());
            xmlelem.SetAttribute("DraveFenTimeDownloadedMinute", DraveFen.Downloaded.Minute.ToString());
            xmlelem.SetAttribute("DraveFenTimeDownloadedSecond", DraveFen.Downloaded.Second.ToString());
            xmlelem.SetAttribute("DraveFenTimeDownloadedMillisecond", DraveFen.Downloaded.Millisecond.ToString());
            // Despite its name, this attribute holds the local time zone ID, the same source used
            // for SystemTimeZone.
            xmlelem.SetAttribute("DraveFenTimeDownloadedTimeZone", DraveFen.DownloadedTimeZone.ToString());
            xmlelem.SetAttribute("DraveFenTimeDownloadedMachineID", TimeZoneInfo.Local.Id);
            xmlelem.SetAttribute("DraveFenReadingsLimit", DraveFen.DurationLimit.ToString());
            xmlelem.SetAttribute("MaxDraveFenReadingsLimit", DraveFen.MaxDurationLimit.ToString());
            xmlelem.SetAttribute("MaxDraveFenStartDelayLimitMin", DraveFen.MaxStartDelay.ToString());
            xmlelem.SetAttribute("DraveFenLifeRemainDays", DraveFen.DaysRemainLife.ToString());
            xmlelem.SetAttribute("DAControl", ((uint)DraveFen.DAControl).ToString());
            xmlelem.SetAttribute("ExtraFlags", ((uint)DraveFen.ExtraFlags).ToString());
            xmlelem.SetAttribute("DisplayClockOffset", DraveFen.DisplayClockOffset.ToString());
            xmlelem.SetAttribute("DraveFenCodePage", DraveFen.CodePage.ToString());

            // The data element becomes a child of the header. AppendChild moves a reused element
            // to the end, so the children end up in this order: data, summary, alarms, sensors,
            // HTTP download.
            XmlNode headerRoot = node.AppendChild(xmlelem);

            if (HasReadings) {
                // The summary is only built when readings were requested.
                xmlelem = DocXML.GetElementById("DraveFenSummaryHistory");
                if (xmlelem == null) {
                    xmlelem = DocXML.CreateElement("DraveFenSummaryHistory");
                }

                // The reading times are shifted by DownloadedTimeZone minutes and formatted with
                // the invariant culture, so the text does not depend on the host locale. Example:
                // a reading at 10:00 with DownloadedTimeZone 60 is written as 11:00.
                xmlelem.SetAttribute(
                    "FirstReadingTimeLogged",
                    DraveFen.FirstReading.AddMinutes(DraveFen.DownloadedTimeZone).ToString(CultureInfo.InvariantCulture));
                xmlelem.SetAttribute(
                    "LastReadingTimeLogged",
                    DraveFen.LastReading.AddMinutes(DraveFen.DownloadedTimeZone).ToString(CultureInfo.InvariantCulture));

                string exceedHigh = "No";
                string exceedLow = "No";
                // Every sensor is checked, but only its first statistics entry; one sensor with
                // any high or low alarm events is enough to set "Yes". Sensors with no statistics
                // are skipped.
                foreach (ProductSensor sensor in DraveFen.Sensors) {
                    if (sensor.Statistics.Count > 0) {
                        if (sensor.Statistics[0].HighAlarmEventsCount > 0) {
                            exceedHigh = "Yes";
                        }

                        if (sensor.Statistics[0].LowAlarmEventsCount > 0) {
                            exceedLow = "Yes";
                        }
                    }
                }

                xmlelem.SetAttribute("HighExceed", exceedHigh);
                xmlelem.SetAttribute("LowExceed", exceedLow);

                XmlNode subSummaryRoot = node.AppendChild(xmlelem);
            }

            string xmlname;

            // Only the even alarm slots are handled: 0, 2 and 4 of the five, which gives three
            // elements. Odd slots are neither written nor read.
            for (int i = 0; i < DraveFen.AlertControl.Length; i += 2) {
                xmlname = string.Format("DraveFenAlarmSettingRH-T{0}", i);
                xmlelem = DocXML.GetElementById(xmlname);
                if (xmlelem == null) {
                    xmlname = string.Format("DraveFenAlarmSettingRH-T{0}", i);
                    // The name has only letters, digits and a hyphen, all valid in XML names, so
                    // EncodeName leaves it unchanged and Deserialize's lookup by the plain name
                    // finds the element.
                    xmlelem = DocXML.CreateElement(System.Xml.XmlConvert.EncodeName(xmlname));
                }

                xmlelem.SetAttribute("AlarmSettingsIndex", i.ToString());
                // The alert setting is stored as a byte; Deserialize reads it back with
                // Convert.ToByte.
                byte bVal = (byte)DraveFen.AlertControl[i];
                xmlelem.SetAttribute("DraveFenAlarmSettingValue", bVal.ToString());
                xmlelem.SetAttribute("NumAlarmStartDelayMin", DraveFen.AlertDelay[i].ToString());
                // Thresholds are multiplied by 100 and converted with the current culture;
                // Deserialize divides by 100 again. Example: 4.5 is written as "450" and read back
                // as 4.5. A result that is not a whole number keeps a culture-specific decimal
                // separator.
                xmlelem.SetAttribute("TempAlarmValue", Convert.ToString(DraveFen.AlertThreshold[i] * 100));

                XmlNode subSummaryRoot = node.AppendChild(xmlelem);
            }

            // One element is written for each of the NumSensorStructs sensors. Deserialize scans
            // up to MaxNumberSensors and skips any index that has no element.
            for (int i = 0; i < DraveFen.NumSensorStructs; i++) {
                xmlname = string.Format("DraveFenSensor{0}", i);
                xmlelem = DocXML.GetElementById(xmlname);
                if (xmlelem == null) {
                    xmlname = string.Format("DraveFenSensor{0}", i);
                    xmlelem = DocXML.CreateElement(System.Xml.XmlConvert.EncodeName(xmlname));
                }

                // The attribute named AlarmSettingsIndex holds the sensor's position here, not an
                // alarm slot.
                xmlelem.SetAttribute("AlarmSettingsIndex", i.ToString());
                xmlelem.SetAttribute("MeasurementUnits", ((uint)DraveFen.Sensors[i].MeasurementUnits).ToString());
                xmlelem.SetAttribute("MaxNonConsecAlertDelay", DraveFen.Sensors[i].MaxNonConsecAlertDelay.ToString());
                xmlelem.SetAttribute("MaxConsecAlertDelay", DraveFen.Sensors[i].MaxConsecAlertDelay.ToString());
                xmlelem.SetAttribute("DeviceType", DraveFen.Sensors[i].DeviceType.ToString());
                xmlelem.SetAttribute("ConsecutiveAlertDelay", DraveFen.Sensors[i].ConsecutiveAlertDelay.ToString());
                xmlelem.SetAttribute("NonConsecutiveAlertDelay", DraveFen.Sensors[i].NonConsecutiveAlertDelay.ToString());
                xmlelem.SetAttribute("DeviceFlags", ((uint)DraveFen.Sensors[i].SensorFlags).ToString());
                xmlelem.SetAttribute("SensorNumDecPoints", DraveFen.Sensors[i].NumDecimalPoints.ToString());
                // Limits use the same ×100 scaling as thresholds. Of these, only the upper and
                // lower alarm values are read back by Deserialize.
                xmlelem.SetAttribute("SensorRatedUpperLimit", Convert.ToString(DraveFen.Sensors[i].UpperRated * 100));
                xmlelem.SetAttribute("SensorUpperLimit", Convert.ToString(DraveFen.Sensors[i].UpperLimit * 100));
                xmlelem.SetAttribute("SensorUpperAlarm", Convert.ToString(DraveFen.Sensors[i].UpperAlert * 100));
                xmlelem.SetAttribute("SensorRatedLowerLimit", Convert.ToString(DraveFen.Sensors[i].LowerRated * 100));
                xmlelem.SetAttribute("SensorLowerLimit", Convert.ToString(DraveFen.Sensors[i].LowerLimit * 100));
                xmlelem.SetAttribute("SensorLowerAlarm", Convert.ToString(DraveFen.Sensors[i].LowerAlert * 100));

                XmlNode subSummaryRoot = node.AppendChild(xmlelem);
            }

            // These repeat the values already set at the top, so the header ends with the same two
            // attributes either way.
            node.SetAttribute("HTTPUpload", string.Empty);
            node.SetAttribute("DraveFenData", "true");

            if (HasReadings) {
                // The element stays empty here; Download fills it with the base64 readings after
                // this method returns.
                xmlelem = DocXML.GetElementById("DraveFenHTTPDownload");
                if (xmlelem == null) {
                    xmlelem = DocXML.CreateElement("DraveFenHTTPDownload");
                }

                XmlNode httpDownloadRoot = node.AppendChild(xmlelem);
            }

            // The header becomes the document element. XmlDocument allows only one, so this throws
            // when the document already has a different root; both callers catch that and return
            // TRY_ERROR. A header that is already the root is removed and added again in place.
            XmlNode documentRoot = DocXML.AppendChild(node);

            // Failure shows up as an exception reaching the caller rather than as a false return.
            return true;
        }

        /// <summary>
        /// Deserializes the specified DraveFen.
        /// </summary>
        /// <param name="DocXML">Document XML to parse.</param>
        /// <param name="DraveFen">Dravefen to populate upon.</param>
        /// <returns>True: Succeeded in Deserializing.</returns>
        public bool Deserialize(XmlDocument DocXML, ref ProductInfo DraveFen) {
            // Any exception below makes the method return false. Fields assigned before the
            // failure stay changed in DraveFen, and Configure then skips LT_SetInfo.
            try {
                // Declaration and initialization section
                XmlElement node = DocXML.GetElementById("DraveFenHeader");

                // The data element is required; if it is missing, hdrRoot is null, the next access
                // throws, and the method returns false.
                XmlElement hdrRoot = FindElement(DocXML, "DraveFenData");

                // GetAttribute returns an empty string for a missing attribute, so absent user
                // texts are cleared rather than causing a failure.
                DraveFen.UserInfo = hdrRoot.GetAttribute("UserInfo");
                DraveFen.UserInfo2 = hdrRoot.GetAttribute("UserInfo2");

                // Each numeric attribute must be present and parse; an empty string makes the
                // Convert call throw FormatException, and the method returns false.
                DraveFen.NumReadingsConfig = Convert.ToUInt32(hdrRoot.GetAttribute("NumReadingsConfigured"));
                // Minutes are turned back into milliseconds. Example: "15" becomes 900000.
                DraveFen.LogInterval = Convert.ToUInt32(hdrRoot.GetAttribute("LogIntervalMinLooped")) * 60000;
                DraveFen.DAControl = (DACONTROL_FLAGS)Convert.ToUInt32(hdrRoot.GetAttribute("DAControl"));
                DraveFen.StartMethod = (START_METHOD)Convert.ToUInt16(hdrRoot.GetAttribute("DraveFenStartMethod"));
                DraveFen.StartDelay = Convert.ToUInt32(hdrRoot.GetAttribute("StartDelayMinLooped")) * 60000;
                // The value is parsed as UInt32 and cast through int before it becomes
                // EXTRA_FLAGS.
                DraveFen.ExtraFlags = (EXTRA_FLAGS)(int)Convert.ToUInt32(hdrRoot.GetAttribute("ExtraFlags"));
                DraveFen.DeviceFlags = (DEVICE_FLAGS)Convert.ToUInt32(hdrRoot.GetAttribute("DeviceFlags"));

                // The seven components must form a valid date and time; for example a month of 13
                // throws ArgumentOutOfRangeException, and the method returns false.
                DraveFen.NextStart = new DateTime(
                    Convert.ToInt32(hdrRoot.GetAttribute("NextStartYear")),
                    Convert.ToInt32(hdrRoot.GetAttribute("NextStartMonth")),
                    Convert.ToInt32(hdrRoot.GetAttribute("NextStartDay")),
                    Convert.ToInt32(hdrRoot.GetAttribute("NextStartHour")),
                    Convert.ToInt32(hdrRoot.GetAttribute("NextStartMinute")),
                    Convert.ToInt32(hdrRoot.GetAttribute("NextStartSecond")),
                    Convert.ToInt32(hdrRoot.GetAttribute("NextStartMillisec")));
                DraveFen.CodePage = Convert.ToUInt32(hdrRoot.GetAttribute("DraveFenCodePage"));

                // All four reading counters in the settings passed on to LT_SetInfo are set to
                // zero.
                DraveFen.NumPrestartReadings = DraveFen.NumStartedReadings = DraveFen.NumOfReadings = DraveFen.NumReadingStructs = (uint)0;

                int i;
                string xmlname;

                // Alarm elements are optional; a missing slot keeps the values read from the
                // logger. Only the even slots written by Serialize are looked up.
                for (i = 0; i < DraveFen.AlertControl.Length; i += 2) {
                    xmlname = string.Format("DraveFenAlarmSettingRH-T{0}", i);
                    hdrRoot = FindElement(DocXML, xmlname);
                    if (hdrRoot != null) {
                        DraveFen.AlertControl[i] = (ALERT_CONTROL)Convert.ToByte(hdrRoot.GetAttribute("DraveFenAlarmSettingValue"));
                        DraveFen.AlertDelay[i] = Convert.ToUInt16(hdrRoot.GetAttribute("NumAlarmStartDelayMin"));
                        // Dividing by 100 reverses the scaling in Serialize, and both directions
                        // use the current culture. Example: "450" gives 4.5.
                        DraveFen.AlertThreshold[i] = Convert.ToDouble(hdrRoot.GetAttribute("TempAlarmValue")) / 100;
                    }
                }

                // Sensors must have an entry at each index below MaxNumberSensors that has an
                // element; an out-of-range index throws, and the method returns false.
                for (i = 0; i < DraveFen.MaxNumberSensors; i++) {
                    xmlname = string.Format("DraveFenSensor{0}", i);
                    hdrRoot = FindElement(DocXML, xmlname);
                    if (hdrRoot != null) {
                        // Only the alarm values, the two alert delays, the flags and the units are
                        // read. Rated limits and sensor limits in the document are ignored.
                        DraveFen.Sensors[i].UpperAlert = Convert.ToDouble(hdrRoot.GetAttribute("SensorUpperAlarm")) / 100;
                        DraveFen.Sensors[i].LowerAlert = Convert.ToDouble(hdrRoot.GetAttribute("SensorLowerAlarm")) / 100;
                        DraveFen.Sensors[i].NonConsecutiveAlertDelay = Convert.ToUInt16(hdrRoot.GetAttribute("NonConsecutiveAlertDelay"));
                        DraveFen.Sensors[i].ConsecutiveAlertDelay = Convert.ToUInt16(hdrRoot.GetAttribute("ConsecutiveAlertDelay"));
                        DraveFen.Sensors[i].SensorFlags = (SENSOR_FLAGS)Convert.ToUInt32(hdrRoot.GetAttribute("DeviceFlags"));
                        DraveFen.Sensors[i].MeasurementUnits = (SENSOR_SCALE)Convert.ToUInt16(hdrRoot.GetAttribute("MeasurementUnits"));
                    }
                }
            } catch {
                return false;
            }

            return true;
        }

        /// <summary>The serial number as stored; Serialize writes it and Configure matches it as is.</summary>
        private string GetFullLengthLoggerSerialNo(string serialNo) => serialNo;
    }
}
