/*
 * Reads one saved device file block by walking a byte cursor through its raw data, and turns the
 * fields into the device description, session table and download time kept on this handle. A type
 * code from the file header picks the layout the cursor follows. Some layouts first fill the raw
 * data through ParseRawData, and one builds a fresh UsbInterface channel from two data bytes. A
 * status record read at the cursor seeds a TableInitializer, whose tables then say where in the
 * config block the product ID and settings for CreateRequest sit. Results land in shared fields
 * (Channel, CachedBytes, Session, device, Product, ErrorCode, selection bounds), not in the return
 * value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Management;
using System.Timers;
using System.Windows.Forms;
using System.IO.Ports;
using FTD2XX_NET;
using Calibration;


namespace DraveFen.SDK.DraveFenIO
{
    public partial class DraveFenHandle : BaseObject, IDisposable
    {
        /// <summary>
        /// Returns an ERROR_CODES value: the final constant on success, or a constant chosen per
        /// failure path. Info is taken by reference, and only its Version is written. Any exception
        /// outside the inner try blocks, such as a GetRange past the end of the data, reaches the
        /// outer catch, is logged and becomes an error code.
        /// </summary>
        private ERROR_CODES ParseFileBlock(ref ProductInfo Info, FileData Data, DraveFenSerializer Serializer)
        {

            try
            {
                // hasFile is set before any parsing starts, but isCached is set only after the
                // session table accepts the firmware further down.
                hasFile = ConstantTable.GetInt(44660) != 0;
                // start is the one cursor into Data.RawData.Data. Each read is GetRange(start, n)
                // followed by an addition to start, so the additions must follow the field order
                // of the block; one misplaced step shifts every later field.
                int start = ConstantTable.GetInt(44664);
                // The type code is read from the file header at the serializer's CounterOne
                // offset. The three range tests below run in order, so a code that passes the
                // first test never reaches the later ones. A code that passes none goes straight
                // to the status read with start unchanged.
                int PIDType = Serializer.DecodeInt(Data.FileHeader.Data.GetRange(Serializer.CounterOne, ConstantTable.GetInt(44668)));

                if (PIDType <= ConstantTable.GetInt(44672))
                {

                    // ParseRawData fills Data.RawData for this type. A nonzero result logs a fixed
                    // message, then stores and returns an error code before the cursor moves.
                    if (ParseRawData(Data, Serializer, PIDType) != 0)
                    {
                        ByteUtilities.AppendSessionLog(StringJoiner2.Join(ByteUtilities.GetDefaultString(), StringTable.GetString(7336)));
                        ErrorCode = (ERROR_CODES)ConstantTable.GetInt(44676);
                        return ErrorCode;
                    }

                    if (PIDType > ConstantTable.GetInt(44680))
                    {
                        start += ConstantTable.GetInt(44684);
                    }
                    else
                    {
                        start += ConstantTable.GetInt(44688);
                    }

                    // A decoded field at a fixed position decides how the next part is skipped. On
                    // a match the skip has a fixed size. Otherwise the byte at the new cursor is a
                    // length, and the cursor passes a fixed header plus that many units; a length
                    // byte of 5 skips the header plus five units.
                    if (Serializer.DecodeInt(Data.RawData.Data.GetRange(ConstantTable.GetInt(44692), ConstantTable.GetInt(44696))) == ConstantTable.GetInt(44700))
                    {
                        start += ConstantTable.GetInt(44704);
                    }
                    else
                    {
                        start += ConstantTable.GetInt(44708);
                        byte nameLength = Data.RawData.Data[start];
                        start = start + ConstantTable.GetInt(44712) + nameLength * ConstantTable.GetInt(44716);
                    }

                    // Unless a marker byte is present, either a fixed skip is taken or the cursor
                    // steps forward until a terminator byte appears.
                    if (Data.RawData.Data[start + ConstantTable.GetInt(44720)] != ConstantTable.GetInt(44724))
                    {
                        if (Data.RawData.Data[start + ConstantTable.GetInt(44728)] == ConstantTable.GetInt(44732))
                        {
                            start += ConstantTable.GetInt(44736);
                        }
                        else
                        {
                            // If the scan runs past the end of the list, the indexer throws and
                            // this catch returns an error code at once. Unlike the other exits, it
                            // does not store the code in ErrorCode.
                            try
                            {
                                while (Data.RawData.Data[start + ConstantTable.GetInt(44744)] != ConstantTable.GetInt(44748))
                                {
                                    start += ConstantTable.GetInt(44740);
                                }
                            }
                            catch
                            {
                                return (ERROR_CODES)ConstantTable.GetInt(44752);
                            }
                        }
                    }

                    if (PIDType > ConstantTable.GetInt(44756))
                    {
                        start += ConstantTable.GetInt(44760);
                    }
                    else
                    {
                        start += ConstantTable.GetInt(44764);
                    }
                }
                else if (PIDType <= ConstantTable.GetInt(44768))
                {
                    // Channel is replaced here. Its responseBytes list gets its length from the
                    // loop, not from the capacity argument, and is filled with a constant byte.
                    // Two of its slots are then overwritten with bytes copied from the data near
                    // the cursor.
                    Channel = new UsbInterface();
                    Channel.responseBytes = new List<byte>(ConstantTable.GetInt(44772));
                    for (int index = ConstantTable.GetInt(44776); index < ConstantTable.GetInt(44788); index += ConstantTable.GetInt(44784))
                    {
                        Channel.responseBytes.Add((byte)ConstantTable.GetInt(44780));
                    }
                    Channel.responseBytes[ConstantTable.GetInt(44792)] = Data.RawData.Data[start + ConstantTable.GetInt(44796)];
                    Channel.responseBytes[ConstantTable.GetInt(44800)] = Data.RawData.Data[start + ConstantTable.GetInt(44804)];
                    start += ConstantTable.GetInt(44808);
                }
                else if (PIDType <= ConstantTable.GetInt(44812))
                {

                    // This branch does not create Channel. It writes lastResponseBytes, an ASCII
                    // SerialNumber and extra responseBytes into the Channel that already exists.
                    if (ParseRawData(Data, Serializer, PIDType) != 0)
                    {
                        ByteUtilities.AppendSessionLog(StringJoiner2.Join(ByteUtilities.GetDefaultString(), StringTable.GetString(7336)));
                        ErrorCode = (ERROR_CODES)ConstantTable.GetInt(44816);
                        return ErrorCode;
                    }

                    start += ConstantTable.GetInt(44820);
                    Channel.lastResponseBytes = Data.RawData.Data.GetRange(start, ConstantTable.GetInt(44824)).ToArray();
                    start += ConstantTable.GetInt(44828);
                    Channel.SerialNumber = Encoding.ASCII.GetString(Data.RawData.Data.GetRange(start, ConstantTable.GetInt(44832)).ToArray());
                    start += ConstantTable.GetInt(44836);
                    Channel.responseBytes.AddRange(Data.RawData.Data.GetRange(start, ConstantTable.GetInt(44840)));
                    start += ConstantTable.GetInt(44844);
                }

                // The status slice is taken at the cursor. One type code takes a slice of a
                // different length, which replaces the first one.
                byte[] statusBytes = Data.RawData.Data.GetRange(start, ConstantTable.GetInt(44848)).ToArray();
                if (PIDType == ConstantTable.GetInt(44852))
                {
                    statusBytes = Data.RawData.Data.GetRange(start, ConstantTable.GetInt(44856)).ToArray();
                }
                // CachedBytes keeps a copy of whichever status slice was chosen.
                CachedBytes.Clear();
                CachedBytes.AddRange(statusBytes);

                // supported is passed by reference so that TableInitializer can report back. The
                // first Session is built with two constant selector bytes, and it may be rebuilt
                // once the config data is known.
                bool supported = ConstantTable.GetInt(44860) != 0;
                DeviceStatusRecord status = new DeviceStatusRecord(statusBytes);
                Session = new TableInitializer(status.Firmware, status.MajorRev, ref supported, (byte)ConstantTable.GetInt(44864), (byte)ConstantTable.GetInt(44868));


                // An unsupported firmware and revision pair stops parsing before any device is
                // built.
                if (supported == false)
                {
                    ErrorCode = (ERROR_CODES)ConstantTable.GetInt(44872);
                    return ErrorCode;
                }

                isCached = ConstantTable.GetInt(44876) != 0;

                // The version text is joined from four parts: firmware, a separator string, major
                // revision and minor revision. The three numbers use the same format string.
                Info.Version = StringJoiner4.Join(status.Firmware.ToString(StringTable.GetString(2545)),
                                                    StringTable.GetString(240),
                                                    status.MajorRev.ToString(StringTable.GetString(2545)),
                                                    status.MinorRev.ToString(StringTable.GetString(2545)));


                if (PIDType == ConstantTable.GetInt(44880))
                {
                    start += ConstantTable.GetInt(44884);
                }
                else
                {
                    start += ConstantTable.GetInt(44888);
                }

                // The adapter block starts with a count field. That many filler bytes are put
                // first in the list; they are not read from the data. A length-prefixed payload
                // follows. A count of 2 and a length of 4 give a 6-byte list: two fillers, then
                // four data bytes. The filler keeps the table offsets used below aligned with the
                // list.
                List<byte> adapterArray = new List<byte>();
                int count = Serializer.DecodeInt(Data.RawData.Data.GetRange(start, ConstantTable.GetInt(44892)));

                for (int i = ConstantTable.GetInt(44896); i < count; i += ConstantTable.GetInt(44904))
                {
                    adapterArray.Add((byte)ConstantTable.GetInt(44900));
                }
                // The cursor moves a fixed step past the count field, whatever the count is.
                start += ConstantTable.GetInt(44908);

                int length = Serializer.DecodeInt(Data.RawData.Data.GetRange(start, ConstantTable.GetInt(44912)));
                start += ConstantTable.GetInt(44916);
                adapterArray.AddRange(Data.RawData.Data.GetRange(start, length));
                start += length;


                // The config block has the same count, filler and payload layout as the adapter
                // block. The cursor is left at the start of its payload; later branches add length
                // to pass it.
                List<byte> passwordArray = new List<byte>();

                count = Serializer.DecodeInt(Data.RawData.Data.GetRange(start, ConstantTable.GetInt(44920)));

                for (int i = ConstantTable.GetInt(44924); i < count; i += ConstantTable.GetInt(44932))
                {
                    passwordArray.Add((byte)ConstantTable.GetInt(44928));
                }
                start += ConstantTable.GetInt(44936);

                length = Serializer.DecodeInt(Data.RawData.Data.GetRange(start, ConstantTable.GetInt(44940)));
                start += ConstantTable.GetInt(44944);
                passwordArray.AddRange(Data.RawData.Data.GetRange(start, length));

                // These are the defaults: PID comes from the status record, and the other three
                // come from constants. Each branch below overrides only some of them.
                ushort PID = status.ProductID;
                byte hwConfigBit = (byte)ConstantTable.GetInt(44948);
                byte TxPower = (byte)ConstantTable.GetInt(44952);
                bool configWifiFlag = ConstantTable.GetInt(44956) != 0;

                List<byte> passwrdTemp = new List<byte>();
                // When the session's TestPID entry is nonzero, it gives an offset into the config
                // list. The PID is then either one byte or two bytes joined by shift, add and
                // mask. Convert.ToUInt16 throws if the value is out of range, and the outer catch
                // handles that.
                if (Session.TestPID[ConstantTable.GetInt(44960)] != 0)
                {
                    passwrdTemp = passwordArray.GetRange(Convert.ToInt32(Session.TestPID[ConstantTable.GetInt(44964)]), ConstantTable.GetInt(44968));
                    if ((int)Session.TestPID[ConstantTable.GetInt(44972)] == ConstantTable.GetInt(44976))
                    {
                        PID = passwrdTemp[ConstantTable.GetInt(44980)];
                    }
                    else
                    {
                        PID = Convert.ToUInt16(((passwrdTemp[ConstantTable.GetInt(44984)] << ConstantTable.GetInt(44988)) + passwrdTemp[ConstantTable.GetInt(44992)]) & ConstantTable.GetInt(44996));
                    }
                }
                else
                {
                    // When TestPID is zero, the slice offset comes from AdapterNameIndex, or from
                    // RevMinor when that entry is zero. GetRange copies the bytes, so the changes
                    // made to the config list later do not reach this slice.
                    uint nameIndex = Session.AdapterNameIndex[ConstantTable.GetInt(45000)];
                    if (nameIndex == 0)
                    {
                        nameIndex = Session.RevMinor[ConstantTable.GetInt(45004)];
                    }

                    passwrdTemp = passwordArray.GetRange((int)nameIndex, ConstantTable.GetInt(45008));

                    // A nonzero flag entry takes the PID from one byte of the split value. One
                    // firmware value forces a constant PID instead. Otherwise the status PID
                    // stays.
                    if (Session.AdapterNameIndex[ConstantTable.GetInt(45012)] != 0)
                    {
                        byte[] tempPID = ByteUtilities.SplitIntoBytes(passwrdTemp[ConstantTable.GetInt(45016)]);
                        PID = tempPID[ConstantTable.GetInt(45020)];

                    }
                    else if (status.Firmware == ConstantTable.GetInt(45024))
                    {
                        PID = (ushort)ConstantTable.GetInt(45028);
                    }

                    hwConfigBit = passwrdTemp[ConstantTable.GetInt(45032)];

                    // Only two firmware values read transmit power and the Wi-Fi flag from the
                    // slice, at positions that differ between them. The flag is true when the
                    // masked byte exceeds a threshold.
                    if (status.Firmware == ConstantTable.GetInt(45036))
                    {
                        configWifiFlag = (passwrdTemp[ConstantTable.GetInt(45040)] & ConstantTable.GetInt(45044)) > ConstantTable.GetInt(45048);
                        TxPower = passwrdTemp[ConstantTable.GetInt(45052)];
                    }
                    else if (status.Firmware == ConstantTable.GetInt(45056))
                    {
                        TxPower = passwrdTemp[ConstantTable.GetInt(45060)];
                        configWifiFlag = (passwrdTemp[ConstantTable.GetInt(45064)] & ConstantTable.GetInt(45068)) > ConstantTable.GetInt(45072);
                    }
                }

                device = CreateRequest(status.Firmware, status.MajorRev, PID, TxPower, status.LogBufSize, hwConfigBit, configWifiFlag);
                // For this one type code, the server path sits after the config payload plus a
                // fixed gap, as a length-prefixed byte run.
                if (PIDType == ConstantTable.GetInt(45076))
                {
                    start = start + length + ConstantTable.GetInt(45080);
                    length = Serializer.DecodeInt(Data.RawData.Data.GetRange(start, ConstantTable.GetInt(45084)));
                    start += ConstantTable.GetInt(45088);

                    List<byte> ServerPath_List = new List<byte>();
                    ServerPath_List.AddRange(Data.RawData.Data.GetRange(start, length));
                    device.ServerPath = ServerPath_List;
                }
                if (device == null)
                {
                    ErrorCode = (ERROR_CODES)ConstantTable.GetInt(45092);
                    return ErrorCode;
                }


                // The download time is read in one of several ways. The simplest case is a newer
                // type code with an empty spare block, where a timestamp and a time zone follow
                // the config payload directly.
                if (PIDType > ConstantTable.GetInt(45096) && Data.Spare.Count == 0)
                {
                    start += length;
                    Product.Downloaded = Serializer.DeserializeDateTime(Data.RawData.Data.GetRange(start, ConstantTable.GetInt(45100)));
                    start += ConstantTable.GetInt(45104);
                    Product.DownloadedTimeZone = Serializer.DecodeInt(Data.RawData.Data.GetRange(start, ConstantTable.GetInt(45108)));
                }
                else if (PIDType < ConstantTable.GetInt(45112) || PIDType > ConstantTable.GetInt(45116))
                {
                    // A large enough spare block, together with matching version bytes, sends the
                    // config list through ApplyCipher. The flag passed depends on the device ID
                    // and further spare bytes. The PID and settings above were read before this
                    // step, from the list as it stood then.
                    if (Data.Spare.Count > (uint)ConstantTable.GetInt(45120))
                    {
                        if ((Data.Spare.Data[ConstantTable.GetInt(45124)] > ConstantTable.GetInt(45128) &&
                             Data.Spare.Data[ConstantTable.GetInt(45132)] > ConstantTable.GetInt(45136)) ||
                            Data.Spare.Data[ConstantTable.GetInt(45140)] > ConstantTable.GetInt(45144))
                        {
                            if ((int)device.DeviceID == ConstantTable.GetInt(45148) &&
                                ((Data.Spare.Data[ConstantTable.GetInt(45152)] > ConstantTable.GetInt(45156) &&
                                  (Data.Spare.Data[ConstantTable.GetInt(45160)] == ConstantTable.GetInt(45164) &&
                                   Data.Spare.Data[ConstantTable.GetInt(45168)] == ConstantTable.GetInt(45172))) ||
                                 (Data.Spare.Data[ConstantTable.GetInt(45176)] > ConstantTable.GetInt(45180) &&
                                  Data.Spare.Data[ConstantTable.GetInt(45184)] == ConstantTable.GetInt(45188))))
                            {
                                passwordArray = DraveFenSerializer.ApplyCipher(this, passwordArray, ConstantTable.GetInt(45192) != 0);
                            }
                            else
                            {
                                passwordArray = DraveFenSerializer.ApplyCipher(this, passwordArray, ConstantTable.GetInt(45196) != 0);
                            }
                        }
                    }

                    // This moves the cursor past the config payload.
                    start += length;

                    // For these two firmware values with a newer type code, the block holds the
                    // server path, then the download timestamp and time zone. If the date read
                    // fails, device.Downloaded falls back to the local time and Product.Downloaded
                    // keeps its earlier value.
                    if ((status.Firmware == ConstantTable.GetInt(45200) || status.Firmware == ConstantTable.GetInt(45204)) &&
                        PIDType > ConstantTable.GetInt(45208))
                    {
                        start += ConstantTable.GetInt(45212);
                        length = Serializer.DecodeInt(Data.RawData.Data.GetRange(start, ConstantTable.GetInt(45216)));
                        start += ConstantTable.GetInt(45220);

                        List<byte> ServerPath_List = new List<byte>();
                        ServerPath_List.AddRange(Data.RawData.Data.GetRange(start, length));
                        device.ServerPath = ServerPath_List;
                        device.LControl = (LCONTROL)status.LControl;
                        try
                        {
                            start += length;
                            Product.Downloaded = Serializer.DeserializeDateTime(Data.RawData.Data.GetRange(start, ConstantTable.GetInt(45224)));
                            start += ConstantTable.GetInt(45228);
                            Product.DownloadedTimeZone = Serializer.DecodeInt(Data.RawData.Data.GetRange(start, ConstantTable.GetInt(45232)));
                        }
                        catch
                        {
                            device.Downloaded = DateTime.Now;
                        }
                    }
                    else if (PIDType > ConstantTable.GetInt(45236))
                    {
                        // DateTime.MinValue marks a stored time that is absent. In that case the
                        // device takes the local time and Product.Downloaded is left as it was.
                        DateTime downloaded = Serializer.DeserializeDateTime(Data.RawData.Data.GetRange(start, ConstantTable.GetInt(45240)));
                        start += ConstantTable.GetInt(45244);
                        if (DateTimeComparer.NotEqual(downloaded, DateTime.MinValue))
                        {
                            Product.Downloaded = downloaded;
                        }
                        else
                        {
                            device.Downloaded = DateTime.Now;
                        }
                    }
                    else
                    {
                        // Older layouts depend on FileVersion. This read leaves the cursor where
                        // it is, and the step below moves it past the timestamp.
                        if (Data.FileVersion > ConstantTable.GetInt(45248))
                        {
                            try
                            {
                                device.Downloaded = Serializer.DeserializeDateTime(Data.RawData.Data.GetRange(start, ConstantTable.GetInt(45252)));
                            }
                            catch
                            {
                                device.Downloaded = DateTime.Now;
                            }
                        }

                        try
                        {
                            if (Data.FileVersion > ConstantTable.GetInt(45256))
                            {
                                start += ConstantTable.GetInt(45260);
                                DateTime Tdateconverted = Serializer.DeserializeDateTime(Data.RawData.Data.GetRange(start, ConstantTable.GetInt(45264)));


                                start += ConstantTable.GetInt(45268);
                                int istimezone = Serializer.DecodeInt(Data.RawData.Data.GetRange(start, ConstantTable.GetInt(45272)));

                                // A stored nonzero time zone is used as it is. A zero zone means
                                // the offset has to be worked out from the two timestamps.
                                if (istimezone != 0 && DateTimeComparer.NotEqual(Tdateconverted, Product.Downloaded))
                                {
                                    Product.Downloaded = Tdateconverted;
                                    Product.DownloadedTimeZone = istimezone;
                                }
                                else if (istimezone == 0 && DateTimeComparer.NotEqual(Tdateconverted, Product.Downloaded))
                                {
                                    // The int cast drops the fraction, so a span of 90.7 minutes
                                    // becomes 90.
                                    int minsdifferent = (int)TimeSpanCalculator.Invoke(Tdateconverted, device.Downloaded).TotalMinutes;
                                    if (minsdifferent < ConstantTable.GetInt(45276))
                                    {
                                        Product.Downloaded = Tdateconverted;
                                        // Math.Round rounds the divided minutes to the given
                                        // number of decimals, using midpoint-to-even by default.
                                        // The result is scaled by the multiplier and truncated
                                        // into the time zone value.
                                        Product.DownloadedTimeZone = (int)(Math.Round(minsdifferent / ConstantTable.GetDouble(45280), ConstantTable.GetInt(45288)) * ConstantTable.GetDouble(45292));
                                    }
                                    else
                                    {
                                        // Past the minute limit, the stored timestamp is not
                                        // trusted. The device time is used with a constant zone.
                                        Product.Downloaded = device.Downloaded;
                                        Product.DownloadedTimeZone = ConstantTable.GetInt(45300);
                                    }
                                }
                                else
                                {
                                    Product.Downloaded = device.Downloaded;
                                    Product.DownloadedTimeZone = ConstantTable.GetInt(45304);
                                }
                            }
                            else
                            {
                                Product.Downloaded = device.Downloaded;
                            }
                        }
                        catch
                        {
                            // This fallback uses UtcNow, while the fallbacks that set
                            // device.Downloaded use local Now.
                            Product.Downloaded = DateTime.UtcNow;
                        }

                        try
                        {
                            // The selection bounds come from fixed positions in the spare block.
                            // Any failure is ignored, and the earlier selectionStart and
                            // selectionEnd values stay.
                            if (Data.Spare.Count > (uint)ConstantTable.GetInt(45308))
                            {
                                selectionStart = Serializer.DeserializeDateTime(Data.Spare.Data.GetRange(ConstantTable.GetInt(45312), ConstantTable.GetInt(45316)));
                                selectionEnd = Serializer.DeserializeDateTime(Data.Spare.Data.GetRange(ConstantTable.GetInt(45320), ConstantTable.GetInt(45324)));
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    // Type codes inside the middle range read the server path, lock control,
                    // timestamp and time zone in that order. A failure partway keeps the fields
                    // set so far and sets Product.Downloaded to UtcNow.
                    try
                    {
                        start += length;
                        start += ConstantTable.GetInt(45328);
                        length = Serializer.DecodeInt(Data.RawData.Data.GetRange(start, ConstantTable.GetInt(45332)));
                        start += ConstantTable.GetInt(45336);

                        List<byte> ServerPath_List = new List<byte>();
                        ServerPath_List.AddRange(Data.RawData.Data.GetRange(start, length));
                        device.ServerPath = ServerPath_List;
                        device.LControl = (LCONTROL)status.LControl;

                        start += length;
                        Product.Downloaded = Serializer.DeserializeDateTime(Data.RawData.Data.GetRange(start, ConstantTable.GetInt(45340)));
                        start += ConstantTable.GetInt(45344);
                        Product.DownloadedTimeZone = Serializer.DecodeInt(Data.RawData.Data.GetRange(start, ConstantTable.GetInt(45348)));
                    }
                    catch
                    {
                        Product.Downloaded = DateTime.UtcNow;
                    }
                }

                // The status values are copied onto the device after all the branches, so they win
                // over anything CreateRequest set.
                device.FirmwareVersion = status.Firmware;
                device.RevisionMajor = status.MajorRev;
                device.RevisionMinor = status.MinorRev;
                device.ProductID = PID;
                if (device.FirmwareVersion == ConstantTable.GetInt(45352))
                {
                    // device is passed by reference, so this call may change or replace the object
                    // that the later assignments write to.
                    ByteUtilities.NormalizeDeviceRevision(ref device);
                }
                device.LogBufferSize = status.LogBufSize;
                device.StatusBytes = statusBytes;
                device.LTStatus = (ModuleFlags)status.LStatus;
                device.AlertStatus = (ControlFlags)status.AStatus;
                device.UStatus = (PermissionFlags)status.UStatus;
                // These store the lists themselves. The config list may already have been through
                // ApplyCipher.
                device.AdapterData = adapterArray;
                device.ConfigData = passwordArray;

                // configIndex is read from the final config list at the RevMinor offset. For one
                // firmware, a value below a limit rebuilds Session with it as the selector.
                byte configIndex = device.ConfigData[Convert.ToInt32(Session.RevMinor[ConstantTable.GetInt(45356)])];
                if (status.Firmware == ConstantTable.GetInt(45360) && configIndex < ConstantTable.GetInt(45364))
                {
                    Session = new TableInitializer(status.Firmware, status.MajorRev, ref supported, configIndex, (byte)ConstantTable.GetInt(45368));
                }
                if (status.Firmware == ConstantTable.GetInt(45372))
                {
                    // For another firmware and two PID values, Session is rebuilt with hwConfigBit
                    // and the low byte of the PID.
                    if (PID == ConstantTable.GetInt(45376) || PID == ConstantTable.GetInt(45380))
                    {
                        Session = new TableInitializer(status.Firmware, status.MajorRev, ref supported, hwConfigBit, (byte)PID);
                    }
                }
            }
            catch (Exception ex)
            {

                // The log line carries the exception text, and the error code is stored before it
                // is returned.
                ByteUtilities.AppendSessionLog(StringJoiner4.Join(ByteUtilities.GetDefaultString(), StringTable.GetString(7407), ByteUtilities.GetDefaultString(), ex.ToString()));
                ErrorCode = (ERROR_CODES)ConstantTable.GetInt(45384);
                return ErrorCode;
            }


            // The success path returns a constant without writing ErrorCode, so that field keeps
            // whatever value it held before.
            return (ERROR_CODES)ConstantTable.GetInt(45388);
        }

    }
}
