/*
 * Read operations on a DraveFen handle. Each method first passes through CheckAccess, then
 * rebuilds the device model through ConfigureProduct or ReadProduct where it is missing or stale,
 * and only then reads from it. The methods share the handle's device, Session, Product and
 * ErrorCode. Many paths write their status into ErrorCode as well as returning it, so a caller can
 * read the last outcome afterwards. ReadStrings alone talks to the hardware directly, sending
 * commands through Transfer and polling for a sized response. Results go back through ref
 * parameters, some of which are replaced with new objects rather than filled in.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Text;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Diagnostics;

using DraveFen.SDK;
using DraveFen.SDK.DraveFenIO.D;
using System.Xml.Schema;
using Calibration;

namespace DraveFen.SDK
{
    namespace DraveFenIO
    {

        public partial class DraveFenHandle : BaseObject, IDisposable
        {
            #region API Methods
            internal ERROR_CODES ReadSensorReadings(ref ProductInfo productInfo, SENSOR_SCALE in_scale = SENSOR_SCALE.CELSIUS)
            {
                // ErrorCode is set here, so when the access check passes and no later branch runs
                // (firmware 0 or at least DEFAULT_ISO_670), the method returns SUCCESS with
                // Readings left untouched.
                ERROR_CODES eRet = ErrorCode = CheckAccess(true);
                if (eRet != ERROR_CODES.SUCCESS)
                    return eRet;
                if (device == null || device.FirmwareVersion != 0)
                {
                    if (device == null || device.FirmwareVersion < D.Values.DEFAULT_ISO_670)
                    {
                        // A missing device model is built first with the full flag true.
                        // ERROR_LOGGER_NOT_CALIBRATED is tolerated, so readings can still be
                        // decoded, and that code stays in ErrorCode as the final result.
                        if (device == null)
                        {
                            productInfo = new ProductInfo();
                            eRet = ErrorCode = ConfigureProduct(ref productInfo, CurrentScale, true);
                            if (eRet != ERROR_CODES.SUCCESS && eRet != ERROR_CODES.ERROR_LOGGER_NOT_CALIBRATED)
                                return eRet;
                        }
                        // GEN_2 interfaces are configured again with the flag false, even right
                        // after the null-device pass above. Each pass replaces the caller's
                        // productInfo with a new object.
                        if (Product.DeviceType == DeviceType.GEN_2_INTERFACE)
                        {
                            productInfo = new ProductInfo();
                            eRet = ErrorCode = ConfigureProduct(ref productInfo, CurrentScale, false);
                            if (eRet != ERROR_CODES.SUCCESS && eRet != ERROR_CODES.ERROR_LOGGER_NOT_CALIBRATED)
                                return eRet;
                        }

                        // The loop below runs from 0 to ConversionsPoints in steps of 2, so the
                        // value acts as an ADC span. ADCAvg is the ADC value the span starts from.
                        int ConversionsPoints = 1;
                        ushort ADCAvg = 0;
                        if (device.FirmwareVersion == D.Values.DEFAULT_ISO_490)
                        {
                            // A span of 2 gives exactly one reading, decoded at ADCFactory.
                            ConversionsPoints = 2;
                            ADCAvg = D.Values.ADCFactory;
                        }
                        else
                        {
                            // Older firmware takes the span from the first and last
                            // CalibrationItems. Newer firmware takes it from ConversionSet points.
                            // Either way the first entry must have at least one item, or indexing
                            // throws outside the try below.
                            if (device.FirmwareVersion < D.Values.DEFAULT_ISO_660)
                            {

                                int n = device.LogEntries[0].CalibrationItems.Count;

                                ConversionsPoints = Convert.ToInt32(device.LogEntries[0].CalibrationItems[n - 1].ADC - device.LogEntries[0].CalibrationItems[0].ADC);
                                ADCAvg = device.LogEntries[0].CalibrationItems[0].ADC;
                            }
                            else
                            {
                                int n = device.LogEntries[0].ConversionSet.ConversionPoints.Count;
                                ConversionsPoints = Convert.ToInt32(device.LogEntries[0].ConversionSet.ConversionPoints[n - 1].ADCValue - device.LogEntries[0].ConversionSet.ConversionPoints[0].ADCValue);
                                ADCAvg = device.LogEntries[0].ConversionSet.ConversionPoints[0].ADCValue;
                            }
                            
                        }

                        productInfo.Readings = new List<SensorReading>();
                        try
                        {
                            for (int s = 0; s < ConversionsPoints; s += 2)
                            {
                                // Example: if the first ADC is 100 and the last is 110, the span
                                // is 10 and s takes the values 0, 2, 4, 6 and 8, giving five
                                // readings at ADC 100, 102, 104, 106 and 108.
                                productInfo.Readings.Add(device.DecodeReading((uint)s, READING_ATTRIBUTES.RECORD_TYPE_LIVE_READING, ref productInfo, (ushort)(ADCAvg + s)));
                            }
                        }
                        catch
                        {
                            // Readings decoded before the failure remain in productInfo.Readings;
                            // only the status changes.
                            ErrorCode = ERROR_CODES.ERROR_UNKOWN_DEVICE;
                        }
                    }
                }
                return ErrorCode;
            }
            internal ERROR_CODES ReadStrings(ref List<string> texts)
            {
                // An existing list is kept, so its earlier entries take part in the duplicate
                // check further down.
                if (texts == null)
                    texts = new List<string>();
                String message = Resources.Messages.HandleCloseConnection;
                DateTime dt     = DateTime.Now;
                Trace.WriteLine(String.Format(message, dt.ToString()));
                // The result is stored in the interfaceInfo field. A failure stops the method
                // before any command is sent.
                ErrorCode = ReadInterfaceInfo(ref interfaceInfo);
                if (ErrorCode != ERROR_CODES.SUCCESS)
                    return ErrorCode;

                Thread.Sleep(100);
                try
                {
                    List<byte> lstReceivedPacket = ByteTables.SecondByteSequence();

                    // The read proceeds only if the channel or the device model reports
                    // DEFAULT_ISO_670; otherwise the caller is told to force-close the mission.
                    if (Channel.FirmwareVersion != D.Values.DEFAULT_ISO_670)
                    {
                        if (device == null || device.FirmwareVersion != D.Values.DEFAULT_ISO_670)
                            return ERROR_CODES.ERROR_TRY_FORCE_CLOSE_MISSION;
                    }

                    // Session is created lazily and then reused, and its first value is sent with
                    // every command below.
                    if (Session == null)
                    {
                        bool bFlag = false;
                        Session = new TableInitializer((byte)GeneralSpecifications.G_ISOTAG_BASE_BYTE20_MICRO_CL_HANDLER, (byte)GeneralSpecifications.G_ISOTAG_BASE_BYTE21_MICRO_CL_HANDLER, ref bFlag, (byte)GeneralSpecifications.G_ISOTAG_BASE_IDX22_MICRO_CL_HANDLER, (byte)GeneralSpecifications.G_ISOTAG_BASE_IDX23_MICRO_CL_HANDLER);
                    }

                    // DEFAULT_ISO_490 channels get a close-connection command before the
                    // characteristics request.
                    if (Channel.FirmwareVersion == D.Values.DEFAULT_ISO_490)
                        Transfer((byte)CommandsTagSpecs.COMMAND_CLOSE_CONNECTION, (int)Session.Values[0], lstReceivedPacket, GeneralSpecifications.G_ISOTAG_PACKET_DATA_CLOSE_COMM[0], true);
                    lstReceivedPacket = ByteTables.FirstByteSequence();
                    Transfer((byte)CommandsTagSpecs.COMMAND_GETCHARACTERISTICS, (int)Session.Values[0], lstReceivedPacket, GeneralSpecifications.G_ISOTAG_PACKET_DATA_INFO_START[0], true);

                    //It may have sent a response from a previous instruction as well.
                    DateTime dTimeout = DateTime.UtcNow + TimeSpan.FromSeconds(13);
                    // Responses are polled every 500 ms for up to 13 seconds. The size field is
                    // read from a fixed offset, byte-reversed and converted; a packet too short to
                    // hold it counts as size 0 and keeps the loop going.
                    Thread.Sleep(50);
                    while (DateTime.UtcNow < dTimeout)
                    {
                        Thread.Sleep(500);
                        lstReceivedPacket.Clear();
                        lstReceivedPacket.AddRange(Transfer((byte)CommandsTagSpecs.COMMAND_READ_RESPONSE, (int)Session.Values[0], null, GeneralSpecifications.G_ISOTAG_PACKET_DATA_INFO_END[0], true));
                        uint sizePacket = lstReceivedPacket.Count >= GeneralSpecifications.G_ISOTAG_PACKET_SYNC_SIZE + GeneralSpecifications.G_ISOTAG_PACKET_SYNC_OFFSET ? ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(lstReceivedPacket.GetRange(GeneralSpecifications.G_ISOTAG_PACKET_SYNC_SIZE, GeneralSpecifications.G_ISOTAG_PACKET_SYNC_OFFSET).ToArray())) : 0;
                        // Leaving on timeout is not an error by itself; the last response is still
                        // checked against the header byte below.
                        if (lstReceivedPacket.Count > 0 && sizePacket > GeneralSpecifications.G_ISOTAG_PACKET_SYNC_MIN_SIZE && sizePacket < GeneralSpecifications.G_ISOTAG_PACKET_SYNC_MAX_SIZE)
                            break;
                    }

                    {
                        if (lstReceivedPacket.Count > GeneralSpecifications.G_ISOTAG_PACKET_IDX1_RESPONSE && lstReceivedPacket[GeneralSpecifications.G_ISOTAG_PACKET_IDX1_RESPONSE] == (byte)CommandsTagSpecs.COMMAND_GETCHARACTERISTICS_RESPONSE_HEADER)
                        {

                            // The size is decoded again because the polling loop's variable is out
                            // of scope here. The same range check decides between reading the
                            // payload and reporting no mission.
                            uint sizePacket = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(lstReceivedPacket.GetRange(GeneralSpecifications.G_ISOTAG_PACKET_SYNC_SIZE, GeneralSpecifications.G_ISOTAG_PACKET_SYNC_OFFSET).ToArray()));
                            if (sizePacket > GeneralSpecifications.G_ISOTAG_PACKET_SYNC_MIN_SIZE && sizePacket < GeneralSpecifications.G_ISOTAG_PACKET_SYNC_MAX_SIZE)
                            {
                                lstReceivedPacket.Clear();
                                // The payload is requested with session value 0 and must come back
                                // at exactly the announced size, or the read counts as failed.
                                lstReceivedPacket.AddRange(Transfer((byte)CommandsTagSpecs.COMMAND_READ_RESPONSE, 0, null, (int)sizePacket, true));
                                if (lstReceivedPacket.Count == sizePacket)
                                {
                                    List<byte[]> textPackets = ByteUtilities.SplitByDelimiter(lstReceivedPacket.ToArray(), (byte)GeneralSpecifications.G_ISOTAG_CURRENT_MISSION_SYNC);
                                    // The payload is split on a delimiter, and only the first half
                                    // of the fields is walked as record indexes.
                                    for (int back = 0; back < textPackets.Count / 2; back++)
                                    {
                                        String m;
                                        try
                                        {
                                            // The parsed count is never kept. The parse only
                                            // filters records: a field that is not a valid Int16
                                            // in ASCII skips that record.
                                            Int16 nTotalPackets = Convert.ToInt16(Encoding.ASCII.GetString(textPackets[back * GeneralSpecifications.G_ISOTAG_CURRENT_MISSION_SYNC + GeneralSpecifications.G_ISOTAG_CURRENT_MISSION_SYNC_INDEX_1]));
                                        }
                                        catch
                                        {
                                            continue;
                                        }
                                        m = Encoding.ASCII.GetString(textPackets[back * GeneralSpecifications.G_ISOTAG_CURRENT_MISSION_SYNC_INDEX_0]);//Sync String

                                        // Strings are added in pairs, a sync string followed by
                                        // its message. A sync string already anywhere in the list,
                                        // including the caller's prior entries, is skipped along
                                        // with its message.
                                        if (!texts.Contains(m))
                                        {
                                            texts.Add(m);
                                            texts.Add(Encoding.ASCII.GetString(textPackets[back * GeneralSpecifications.G_ISOTAG_CURRENT_MISSION_SYNC_INDEX_0 + GeneralSpecifications.G_ISOTAG_CURRENT_MISSION_SYNC_INDEX_2]));//Message String
                                        }
                                    }
                                    return (ErrorCode = ERROR_CODES.SUCCESS);
                                }
                                else
                                {
                                    ErrorCode = ERROR_CODES.ERROR_MISSION_NOT_FOUND;
                                    ErrorDetails = ReadingKind.eERROR_SYNCSIZEPACKETNOTCORRECT.ToString();
                                }
                            }
                            else
                            {
                                ErrorCode = ERROR_CODES.ERROR_MISSION_NOT_FOUND;//never started mission
                            }
                        }
                        else
                        {
                            ErrorCode = ERROR_CODES.ERROR_MISSION_NOT_FOUND;//never started mission
                        }
                    }
                }
                catch
                {
                    // Any exception during transfer or parsing is reported as a missing mission
                    // rather than passed to the caller.
                    ErrorCode = ERROR_CODES.ERROR_MISSION_NOT_FOUND;
                }
                return ErrorCode;
            }
            internal ERROR_CODES ReadCalibration(ref ProductCalibration calibrationInfo)
            {
                ERROR_CODES eRet = ErrorCode = CheckAccess(true);
                if (eRet != ERROR_CODES.SUCCESS)
                    return eRet;
                // Calibration can be read only when the global DeviceSettings2 instance has
                // SuperUser set. This return leaves ErrorCode at the access-check result.
                if (!DeviceSettings2.Instance.SuperUser)
                    return ERROR_CODES.ERROR_NOT_SUPERUSER;

                bool bGetChar = false;
                // The same rebuild sequence as ReadSensorReadings is used here, but the
                // ProductInfo it produces is discarded; only the device model and ErrorCode are
                // needed.
                if (device == null)
                {
                    ProductInfo pi = new ProductInfo();
                    eRet = ErrorCode = ConfigureProduct(ref pi, CurrentScale, true);
                    if (eRet != ERROR_CODES.SUCCESS)
                    {
                        if (ErrorCode != ERROR_CODES.ERROR_LOGGER_NOT_CALIBRATED)
                            return eRet;
                    }
                }
                if (Product.DeviceType == DeviceType.GEN_2_INTERFACE)
                {
                    ProductInfo pi = new ProductInfo();
                    eRet = ErrorCode = ConfigureProduct(ref pi, CurrentScale, false);
                    if (eRet != ERROR_CODES.SUCCESS)
                    {
                        if (ErrorCode != ERROR_CODES.ERROR_LOGGER_NOT_CALIBRATED)
                            return eRet;
                    }
                }
                bGetChar = ErrorCode == ERROR_CODES.ERROR_LOGGER_NOT_CALIBRATED;
                // Without log entries there is nothing to read calibration from, so the interface
                // is reported as missing.
                if (device.LogEntries.Count > 0)
                {
                    ProductCalibration pcal = new ProductCalibration();
                    ErrorCode = device.ReadProductCalibration(Session, ref pcal);
                    // The caller receives the result of ByteUtilities.DeepCopy on pcal, not the
                    // object filled by ReadProductCalibration.
                    calibrationInfo = ByteUtilities.DeepCopy<ProductCalibration>(pcal);
                }
                else
                    ErrorCode = ERROR_CODES.ERROR_LOGGER_INTERFACE_MISSING;
                if (ErrorCode == ERROR_CODES.ERROR_LOGGER_NOT_CALIBRATED & bGetChar == true)
                    ErrorCode = ERROR_CODES.ERROR_LOGGER_NOT_CALIBRATED;

                return ErrorCode;
            }
            internal ERROR_CODES ReadProductInfo(ref ProductInfo productInfo, SENSOR_SCALE in_scale, bool full_read = false)
            {
                #region Checks
                ERROR_CODES eRet = ErrorCode = CheckAccess(true);
                if (eRet != ERROR_CODES.SUCCESS)
                    return eRet;
                #endregion
                try
                {
                    // Only full_read and in_scale come from the caller; the other ReadProduct
                    // flags are fixed. Any exception from the read is mapped to
                    // ERROR_UNKOWN_DEVICE.
                    eRet = ErrorCode = ReadProduct(ref productInfo, full_read, false, in_scale, false, true);
                    return ErrorCode;
                }
                catch
                {
                    ErrorCode = ERROR_CODES.ERROR_UNKOWN_DEVICE;
                    return ErrorCode;
                }
            }
            internal ERROR_CODES ReadDaySummary(ref IsoTagDaySummary isotDaySummary)
            {
                // Disposal is checked before access, and this return does not touch ErrorCode.
                if (disposed)
                    return ERROR_CODES.ERROR_DISPOSED_OBJECT;
                #region Checks
                ERROR_CODES eRet = ErrorCode = CheckAccess(true);
                if (eRet != ERROR_CODES.SUCCESS)
                    return eRet;
                #endregion
                // Firmware 0 skips reading and returns RefreshErrorState instead. Any nonzero
                // firmware other than G_ISOTAG_LOGGER_FW_2_0_0_0 is rejected.
                if (device.FirmwareVersion != 0)
                {
                    if (device.FirmwareVersion != GeneralSpecifications.G_ISOTAG_LOGGER_FW_2_0_0_0)
                        return ERROR_CODES.ERROR_INTERFACE_NOT_SUPPORTED;
                    // The device model is refreshed when RawData holds no more entries than the
                    // first ProductSoftwareVersion value of the session.
                    if (device.RawData.Count <= Session.ProductSoftwareVersion[0])
                    {
                        // A true result from WaitWhileLocked is treated as the interface being
                        // gone, so no refresh is attempted.
                        if (PortEnumerator.WaitWhileLocked(this))
                            return ERROR_CODES.ERROR_LOGGER_INTERFACE_MISSING;
                        ProductInfo pi = new ProductInfo();
                        eRet = ErrorCode = ReadProductInfo(ref pi, CurrentScale);
                        if (eRet != ERROR_CODES.SUCCESS)
                            return eRet;
                    }
                    #region 2.0.0.x version
                    isotDaySummary = ByteUtilities.DeepCopy<IsoTagDaySummary>(device.IsoTagDay);
                    // The device's own ErrorCode is returned, not the handle's, and the handle's
                    // ErrorCode is not updated on this path.
                    return device.ErrorCode;
                    #endregion
                }
                else
                    return RefreshErrorState();
            }
            #endregion
        }
    }
}
