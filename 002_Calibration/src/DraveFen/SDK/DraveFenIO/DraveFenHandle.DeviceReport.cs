/*
 * Builds a text report on a device by sending it a series of setup frames and recording, step by
 * step, the bytes sent. The single method checks access, makes sure product settings are loaded,
 * then picks the write path and the set of frames from the device's firmware version and model.
 * Each step appends a label and the nibble-encoded bytes to one growing string. A failed channel
 * write stops the run and returns what was gathered so far plus a failure line, so the caller sees
 * how far the sequence got.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using Calibration;

namespace DraveFen.SDK.DraveFenIO
{
    public partial class DraveFenHandle : BaseObject, IDisposable
    {
        /// <summary>
        /// Returns the report text rather than an error code; only the early access and product
        /// checks store their result in ErrorCode, while write failures show up only in the
        /// returned string.
        /// </summary>
        internal string BuildDeviceReport()
        {
            // On an access failure the method returns just the error code's name, with no report
            // text and nothing sent to the device.
            ErrorCode = CheckAccess(false);
            if (ErrorCode != ERROR_CODES.SUCCESS)
            {
                return (ErrorCode.ToString());
            }

            // ERR_INVALID_PRODUCT_INFO is tolerated here and below, so a product with unreadable
            // info still gets a report; any other configure error ends the method.
            if (device == null)
            {
                ProductInfo product_info = new ProductInfo();
                ErrorCode = ConfigureProduct(ref product_info, CurrentScale, false);
                if (ErrorCode != ERROR_CODES.SUCCESS)
                {
                    if (ErrorCode != ERROR_CODES.ERR_INVALID_PRODUCT_INFO)
                    {
                        return ErrorCode.ToString();
                    }
                }
            }

            // Pressure products are configured again even if the block above already ran, using
            // the same tolerance for invalid product info.
            if (Product.DeviceType == DataType.Pressure)
            {
                ProductInfo product_info = new ProductInfo();
                ErrorCode = ConfigureProduct(ref product_info, CurrentScale, false);
                if (ErrorCode != ERROR_CODES.SUCCESS)
                {
                    if (ErrorCode != ERROR_CODES.ERR_INVALID_PRODUCT_INFO)
                    {
                        return ErrorCode.ToString();
                    }
                }
            }

            // For firmware versions above 1 and below 6 (2 to 5 for whole numbers), SetupData is
            // replaced by the contents of secondaryTagSetupData; the same range later selects
            // device.WriteBytes instead of the channel.
            if (device.FirmwareVersion > 1)
            {
                if (device.FirmwareVersion < 6)
                {
                    device.SetupData.Clear();
                    device.SetupData.AddRange(device.secondaryTagSetupData);
                }
            }

            // The first frame is the parsed response with check bytes added; the two-byte buffer
            // holds the setup bytes found at offsets taken from StartEventCommand, and both go
            // into the report.
            List<byte> cmnd = device.ParseResponse(Session, false, ByteListHolder.Current);
            byte[] byteArray = ByteUtilities.ComputeCheckBytes(cmnd.ToArray());
            byte[] buffer = ByteArrayFactory.Create(ConstantTable.GetInt32(41228));

            buffer[0] = device.secondaryTagSetupData[Convert.ToInt32(Session.StartEventCommand[ConstantTable.GetInt32(41236)])];
            buffer[1] = device.secondaryTagSetupData[Convert.ToInt32(Session.StartEventCommand[ConstantTable.GetInt32(41244)] + ConstantTable.GetInt32(41248))];

            // val is the list sent to the device; it starts as a copy of the checked frame and is
            // reused for each later frame.
            List<byte> val = new List<byte>(1);

            val.AddRange(byteArray);

            string str = StringTable.GetString(5828) + ByteUtilities.GetDefaultString() + ByteUtilities.GetDefaultString();
            str = str + StringTable.GetString(5861) + ByteUtilities.EncodeNibbles(buffer, false) + ByteUtilities.GetDefaultString() + StringTable.GetString(5924) + ByteUtilities.EncodeNibbles(byteArray, false);

            // Firmware below 2 or above 5 sends through Channel.WriteData at 57600 and checks the
            // result; the 2 to 5 range writes straight through the device instead.
            if ((device.FirmwareVersion < 2) || (device.FirmwareVersion > 5))
            {
                ERROR_CODES er = Channel.WriteData(Session.StartEventCommand[ConstantTable.GetInt32(41300)], val, RecordKind.FULLSPEED, 57600);
                if (er != ERROR_CODES.SUCCESS)
                {
                    return (str + ByteUtilities.GetDefaultString() + ByteUtilities.GetDefaultString() + StringTable.GetString(5977));
                }
            }
            else
            {
                device.WriteBytes(Session.StartEventCommand[ConstantTable.GetInt32(41312)], val.ToArray());
            }

            // val now holds the status command; its first 18 bytes always go to the
            // DelayStartCommand target, and any bytes past 18 are sent as an extended block.
            val = device.BuildStatusCommand(Session, false);

            // Two slices of the status command are logged before the write, so they appear in the
            // report even if the write fails.
            str = str + ByteUtilities.GetDefaultString() + ByteUtilities.GetDefaultString() + StringTable.GetString(6022) + ByteUtilities.EncodeNibbles(val.GetRange(ConstantTable.GetInt32(41340), ConstantTable.GetInt32(41344)).ToArray(), false) + ByteUtilities.GetDefaultString() + StringTable.GetString(6085) + ByteUtilities.EncodeNibbles(val.GetRange(ConstantTable.GetInt32(41364), ConstantTable.GetInt32(41368)).ToArray(), false);

            if (device.FirmwareVersion < 2 || device.FirmwareVersion > 5)
            {
                ERROR_CODES ec = Channel.WriteData(Session.DelayStartCommand[ConstantTable.GetInt32(41384)], val.GetRange(0, 18), RecordKind.FULLSPEED, 57600);
                if (ec != ERROR_CODES.SUCCESS)
                {
                    return (str + ByteUtilities.GetDefaultString() + ByteUtilities.GetDefaultString() + StringTable.GetString(5977));
                }
            }
            else
            {
                device.WriteBytes(Session.DelayStartCommand[ConstantTable.GetInt32(41404)], val.GetRange(0, 18).ToArray());
            }

            // Example: with 37 bytes a non-TBI device sends bytes 18 to 36 (19 bytes); a TBI
            // device sends only bytes 18 to 26 (9 bytes), always over the channel.
            if (val.Count > 18)
            {
                if (device.DeviceModel == DraveFenDeviceModel.TBI)
                {
                    str = str + ByteUtilities.GetDefaultString() + ByteUtilities.GetDefaultString() + StringTable.GetString(6138) + ByteUtilities.EncodeNibbles(val.GetRange(ConstantTable.GetInt32(41448), ConstantTable.GetInt32(41452)).ToArray(), false) + ByteUtilities.GetDefaultString() + StringTable.GetString(6201) + ByteUtilities.EncodeNibbles(val.GetRange(ConstantTable.GetInt32(41472), ConstantTable.GetInt32(41476)).ToArray(), false);

                    ERROR_CODES e = Channel.WriteData(Session.ExtendedTbiCommand[ConstantTable.GetInt32(41484)], val.GetRange(18, 9), RecordKind.FULLSPEED, 57600);
                    if (e != ERROR_CODES.SUCCESS)
                    {
                        return (str + ByteUtilities.GetDefaultString() + ByteUtilities.GetDefaultString() + StringTable.GetString(5977));
                    }
                }
                else
                {
                    str = str + ByteUtilities.GetDefaultString() + ByteUtilities.GetDefaultString() + StringTable.GetString(6254) + ByteUtilities.EncodeNibbles(val.GetRange(ConstantTable.GetInt32(41528), ConstantTable.GetInt32(41532)).ToArray(), false) + ByteUtilities.GetDefaultString() + StringTable.GetString(6319) + ByteUtilities.EncodeNibbles(val.GetRange(ConstantTable.GetInt32(41552), ConstantTable.GetInt32(41556)).ToArray(), false);

                    // Non-TBI firmware 6 to 9 uses WriteBytes for the extended block; all other
                    // versions, 2 to 5 included, go through the channel here. So firmware 3, for
                    // instance, uses WriteBytes for the first two frames but the channel for this
                    // one.
                    if (device.FirmwareVersion < 6 || device.FirmwareVersion > 9)
                    {
                        ERROR_CODES e1 = Channel.WriteData(Session.ExtendedCommand[ConstantTable.GetInt32(41572)], val.GetRange(18, 19), RecordKind.FULLSPEED, 57600);
                        if (e1 != ERROR_CODES.SUCCESS)
                        {
                            return (str + ByteUtilities.GetDefaultString() + ByteUtilities.GetDefaultString() + StringTable.GetString(5977));
                        }
                    }
                    else
                    {
                        device.WriteBytes(Session.ExtendedCommand[ConstantTable.GetInt32(41592)], val.GetRange(18, 19).ToArray());
                    }
                }

                // Only firmware 6 also sends the erase command to ConfigCommand, with its setup
                // bytes picked the same way as for the first frame.
                if (device.FirmwareVersion == 6)
                {
                    val.Clear();
                    val.AddRange(device.BuildEraseCommand(Session, false));
                    buffer[0] = device.secondaryTagSetupData[Convert.ToInt32(Session.ConfigCommand[ConstantTable.GetInt32(41616)])];
                    buffer[1] = device.secondaryTagSetupData[Convert.ToInt32(Session.ConfigCommand[ConstantTable.GetInt32(41624)] + ConstantTable.GetInt32(41628))];

                    str = str + ByteUtilities.GetDefaultString() + ByteUtilities.GetDefaultString() + StringTable.GetString(6374) + ByteUtilities.EncodeNibbles(buffer, false) + ByteUtilities.GetDefaultString() + StringTable.GetString(6437) + ByteUtilities.EncodeNibbles(val.ToArray(), false);

                    ERROR_CODES er1 = Channel.WriteData(Session.ConfigCommand[ConstantTable.GetInt32(41676)], val, RecordKind.FULLSPEED, 57600);
                    if (er1 != ERROR_CODES.SUCCESS)
                    {
                        return (str + ByteUtilities.GetDefaultString() + ByteUtilities.GetDefaultString() + StringTable.GetString(5977));
                    }
                }

                // Firmware 7 and 8 send two more checked frames in order, the read command to
                // Config1Command and then the write command to Config2Command; a failure of the
                // first stops the second.
                if (device.FirmwareVersion == 7 || device.FirmwareVersion == 8)
                {
                    val.Clear();
                    val.AddRange(ByteUtilities.ComputeCheckBytes(device.BuildReadCommand(Session, false).ToArray()));
                    buffer[0] = device.secondaryTagSetupData[Convert.ToInt32(Session.Config1Command[ConstantTable.GetInt32(41704)])];
                    buffer[1] = device.secondaryTagSetupData[Convert.ToInt32(Session.Config1Command[ConstantTable.GetInt32(41712)] + ConstantTable.GetInt32(41716))];

                    str = str + ByteUtilities.GetDefaultString() + ByteUtilities.GetDefaultString() + StringTable.GetString(6490) + ByteUtilities.EncodeNibbles(buffer, false) + ByteUtilities.GetDefaultString() + StringTable.GetString(6555) + ByteUtilities.EncodeNibbles(val.ToArray(), false);

                    ERROR_CODES er2 = Channel.WriteData(Session.Config1Command[ConstantTable.GetInt32(41764)], val, RecordKind.FULLSPEED, 57600);
                    if (er2 != ERROR_CODES.SUCCESS)
                    {
                        return (str + ByteUtilities.GetDefaultString() + ByteUtilities.GetDefaultString() + StringTable.GetString(5977));
                    }

                    val.Clear();
                    val.AddRange(ByteUtilities.ComputeCheckBytes(device.BuildWriteCommand(Session, false).ToArray()));
                    buffer[0] = device.secondaryTagSetupData[Convert.ToInt32(Session.Config2Command[ConstantTable.GetInt32(41784)])];
                    buffer[1] = device.secondaryTagSetupData[Convert.ToInt32(Session.Config2Command[ConstantTable.GetInt32(41792)] + ConstantTable.GetInt32(41796))];

                    str = str + ByteUtilities.GetDefaultString() + ByteUtilities.GetDefaultString() + StringTable.GetString(6610) + ByteUtilities.EncodeNibbles(buffer, false) + ByteUtilities.GetDefaultString() + StringTable.GetString(6673) + ByteUtilities.EncodeNibbles(val.ToArray(), false);

                    ERROR_CODES err = Channel.WriteData(Session.Config2Command[ConstantTable.GetInt32(41844)], val, RecordKind.FULLSPEED, 57600);
                    if (err != ERROR_CODES.SUCCESS)
                    {
                        return (str + ByteUtilities.GetDefaultString() + ByteUtilities.GetDefaultString() + StringTable.GetString(5977));
                    }
                }
            }

            // Versions above 9 and below 11 end the report with the result of an authentication
            // over the channel, so they never get the closing line below.
            if (device.FirmwareVersion > 9)
            {
                if (device.FirmwareVersion < 11)
                {
                    return (str + ByteUtilities.GetDefaultString() + ByteUtilities.GetDefaultString() + StringTable.GetString(6726) + device.Authenticate(Channel, Session, false).ToString());
                }
            }

            // Every other path that reaches here appends the same closing text after all frames
            // were sent or skipped.
            return (str + ByteUtilities.GetDefaultString() + ByteUtilities.GetDefaultString() + StringTable.GetString(6755));
        }
    }
}
