/*
 * Turns a device handle into a segmented binary file. ExportToFile either writes the handle's
 * stored payload unchanged, or has BuildFileData assemble a FileData that WriteFileData then
 * stores. BuildFileData fills the raw-data, signature and spare segments and builds a header
 * holding each segment's offset and length plus integrity bytes. It picks the label, type field
 * and checksum style from firmware version and device ID. Offsets are running sums of earlier
 * segment lengths, so they are valid only because WriteFileData writes the segments in that same
 * order right after the header.
 */
namespace Calibration
{
    internal sealed partial class DraveFenSerializer
    {
        /// <summary>
        /// Packs value into a new array from the factory: three slots get a masked, right-shifted
        /// part of value and the last slot gets the masked value unshifted. The array size, slot
        /// indexes, masks and shift widths all come from the constant table; the byte cast keeps
        /// only the low eight bits of each result.
        /// </summary>
        internal byte[] IntToByteArray(int value)
        {
            byte[] bytes = ByteArrayFactory.Create(ConstantTable.GetInt(3700));
            bytes[ConstantTable.GetInt(3704)] = (byte)((value & (uint)ConstantTable.GetInt(3708)) >> ConstantTable.GetInt(3712));
            bytes[ConstantTable.GetInt(3716)] = (byte)((value & ConstantTable.GetInt(3720)) >> ConstantTable.GetInt(3724));
            bytes[ConstantTable.GetInt(3728)] = (byte)((value & ConstantTable.GetInt(3732)) >> ConstantTable.GetInt(3736));
            bytes[ConstantTable.GetInt(3740)] = (byte)(value & ConstantTable.GetInt(3744));
            return bytes;
        }
        internal string ToAsciiFromEvenBytes(System.Collections.Generic.List<byte> source)
        {
            // The output length is source.Count divided by a table value, rounded down, so a
            // trailing partial group is dropped. The loop copies source[i * stride], with its
            // start, bound, step and stride each read from separate table entries.
            byte[] bytes = ByteArrayFactory.Create(source.Count / ConstantTable.GetInt(3748));
            for (int i = ConstantTable.GetInt(3752); i < source.Count / ConstantTable.GetInt(3764); i += ConstantTable.GetInt(3760)) bytes[i] = source[i * ConstantTable.GetInt(3756)];
            // ASCII decoding turns any byte above 0x7F into '?'.
            return System.Text.Encoding.ASCII.GetString(bytes);
        }
        internal void GetStorageDirectory()
        {
            string path = StringJoiner2.Join(System.Environment.GetFolderPath((System.Environment.SpecialFolder)ConstantTable.GetInt(3768)), StringTable.GetString(750));
        }
        internal byte[] ReverseBytes(byte[] source)
        {
            // Builds a new array of the same length where slot i takes the source element at
            // length minus i minus a table offset, walking the source from its end.
            byte[] bytes = ByteArrayFactory.Create((int)ArrayHelper.GetLength(source));
            for (int i = ConstantTable.GetInt(3772); i < (int)ArrayHelper.GetLength(source); i += ConstantTable.GetInt(3780)) bytes[i] = source[(int)ArrayHelper.GetLength(source) - i - ConstantTable.GetInt(3776)];
            return bytes;
        }
        internal DraveFen.SDK.DraveFenIO.ERROR_CODES ExportToFile(DraveFen.SDK.DraveFenIO.DraveFenHandle handle, string fileName, DraveFen.SDK.DraveFenIO.DataSelection selection = null, bool extended = false)
        {
            // A stored payload longer than the table threshold is written as is, with no header
            // built; a null or shorter payload falls through to a fresh build.
            if (handle.Payload != null)
            {
                if ((int)ArrayHelper.GetLength(handle.Payload) > ConstantTable.GetInt(3784)) return ByteUtilities.WriteBytesToFile(fileName, handle.Payload);
            }
            DraveFen.SDK.DraveFenIO.FileData fileData = new DraveFen.SDK.DraveFenIO.FileData();
            // Any nonzero code from BuildFileData returns before the file is opened, so a failed
            // build never creates or overwrites the target.
            DraveFen.SDK.DraveFenIO.ERROR_CODES result = BuildFileData(handle, ref fileData, selection, extended);
            if (result != 0) return result;
            else return WriteFileData(fileName, fileData);
        }
        /// <summary>
        /// Fills fileData in place and returns a code; each failing step returns its own code, and
        /// a stage that throws is logged before returning.
        /// </summary>
        internal DraveFen.SDK.DraveFenIO.ERROR_CODES BuildFileData(DraveFen.SDK.DraveFenIO.DraveFenHandle handle, ref DraveFen.SDK.DraveFenIO.FileData fileData, DraveFen.SDK.DraveFenIO.DataSelection selection = null, bool extended = false)
        {
            if (selection != null)
            {
                // Both bounds must be set: a selection with either end still at DateTime.MinValue
                // is rejected before anything is built, and a valid one is copied onto the handle.
                if (DateTimeComparer.NotEqual(selection.SelectionStart, System.DateTime.MinValue) && DateTimeComparer.NotEqual(selection.SelectionEnd, System.DateTime.MinValue))
                {
                    handle.selectionStart = selection.SelectionStart;
                    handle.selectionEnd = selection.SelectionEnd;
                }
                else return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(3788);
            }
            // The raw-data offset comes from CounterTwo rather than from the dataOffset computed
            // below.
            fileData.FileOffsets.RawData = (uint)CounterTwo;
            System.Collections.Generic.List<System.Byte> header = new System.Collections.Generic.List<byte>();
            // One of three ASCII labels opens the header; a channel firmware match is checked
            // before the device firmware ranges.
            if (handle.Channel.FirmwareVersion == ConstantTable.GetInt(3792)) header.AddRange(System.Text.Encoding.ASCII.GetBytes(LegacyLabel));
            else if (handle.device.FirmwareVersion > ConstantTable.GetInt(3796) && handle.device.FirmwareVersion < ConstantTable.GetInt(3800) || handle.device.FirmwareVersion > ConstantTable.GetInt(3804)) header.AddRange(System.Text.Encoding.ASCII.GetBytes(AlternateLabel));
            else header.AddRange(System.Text.Encoding.ASCII.GetBytes(DefaultLabel));
            header.AddRange(EncodedBuffer);
            int dataOffset = ConstantTable.GetInt(3808);
            // checkStart marks the end of the label and EncodedBuffer, so the check bytes and hash
            // added later cover only the header from this point on.
            int checkStart = header.Count;
            while (header.Count < ConstantTable.GetInt(3816)) header.Add((byte)ConstantTable.GetInt(3812));
            // dataOffset is fixed only after padding has brought the header to its table length,
            // so it cannot move as later fields are appended.
            dataOffset = header.Count + ConstantTable.GetInt(3820);
            // Exactly one type field is appended; the first matching test wins, in the order
            // channel firmware, device ID, then device firmware ranges.
            if (handle.Channel.FirmwareVersion == ConstantTable.GetInt(3824)) header.AddRange(EncodeUInt((uint)ConstantTable.GetInt(3828), ConstantTable.GetInt(3832)));
            else if ((int)handle.device.DeviceID == ConstantTable.GetInt(3836)) header.AddRange(EncodeUInt((uint)ConstantTable.GetInt(3840), ConstantTable.GetInt(3844)));
            else if (handle.device.FirmwareVersion == ConstantTable.GetInt(3848)) header.AddRange(EncodeUInt((uint)ConstantTable.GetInt(3852), ConstantTable.GetInt(3856)));
            else if (handle.device.FirmwareVersion > ConstantTable.GetInt(3860) && handle.device.FirmwareVersion < ConstantTable.GetInt(3864) || handle.device.FirmwareVersion > ConstantTable.GetInt(3868)) header.AddRange(EncodeUInt((uint)ConstantTable.GetInt(3872), ConstantTable.GetInt(3876)));
            else if (handle.device.FirmwareVersion == ConstantTable.GetInt(3880)) header.AddRange(EncodeUInt((uint)ConstantTable.GetInt(3884), ConstantTable.GetInt(3888)));
            else header.AddRange(EncodeUInt((uint)ConstantTable.GetInt(3892), ConstantTable.GetInt(3896)));
            System.Collections.Generic.List<System.Byte> deviceBlock = new System.Collections.Generic.List<byte>();
            {
                {
                    // A throwing device-block build is logged and returns its own code, leaving
                    // fileData partly filled.
                    try
                    {
                        deviceBlock = BuildDeviceBlock(handle);
                    }
                    catch (System.Exception ex)
                    {
                        ByteUtilities.AppendSessionLog(StringJoiner4.Join(ByteUtilities.GetDefaultString(), StringTable.GetString(853), ByteUtilities.GetDefaultString(), ex.ToString()));
                        return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(3900);
                    }
                }
            }
            System.Collections.Generic.List<byte> deviceInfo = new System.Collections.Generic.List<byte>();
            {
                {
                    try
                    {
                        deviceInfo = SerializeDeviceInfo(handle);
                    }
                    catch (System.Exception ex)
                    {
                        ByteUtilities.AppendSessionLog(StringJoiner4.Join(ByteUtilities.GetDefaultString(), StringTable.GetString(912), ByteUtilities.GetDefaultString(), ex.ToString()));
                        return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(3904);
                    }
                }
            }
            // Raw data is the device block followed by the device info; the offsets below rely on
            // this total length.
            fileData.RawData.Data.AddRange(deviceBlock);
            fileData.RawData.Data.AddRange(deviceInfo);
            // For the listed firmware ranges, or a matching channel firmware, a CRC is appended;
            // otherwise the keyed hash is appended in reversed byte order.
            if (handle.device.FirmwareVersion > ConstantTable.GetInt(3908) && handle.device.FirmwareVersion < ConstantTable.GetInt(3912) || (handle.device.FirmwareVersion > ConstantTable.GetInt(3916) || handle.Channel.FirmwareVersion == ConstantTable.GetInt(3920))) fileData.RawData.Data.AddRange(ByteUtilities.ComputeCrc(fileData.RawData.Data));
            else fileData.RawData.Data.AddRange(ReverseBytes(ByteUtilities.ComputeKeyedHash(fileData.RawData.Data.ToArray())));
            // The stored raw count includes the integrity trailer just appended.
            fileData.RawData.Count = System.Convert.ToUInt32(fileData.RawData.Data.Count);
            header.AddRange(EncodeUInt(fileData.RawData.Count, ConstantTable.GetInt(3924)));
            // Either branch appends an offset field and a length field; table placeholder values
            // stand in when user data is not above the threshold.
            if (fileData.UserData.Count > (uint)ConstantTable.GetInt(3928))
            {
                fileData.FileOffsets.UserData = System.Convert.ToUInt32(dataOffset + fileData.RawData.Count);
                header.AddRange(EncodeUInt(fileData.FileOffsets.UserData, ConstantTable.GetInt(3932)));
                header.AddRange(EncodeUInt(fileData.UserData.Count, ConstantTable.GetInt(3936)));
            }
            else
            {
                header.AddRange(EncodeUInt((uint)ConstantTable.GetInt(3940), ConstantTable.GetInt(3944)));
                header.AddRange(EncodeUInt((uint)ConstantTable.GetInt(3948), ConstantTable.GetInt(3952)));
            }
            fileData.Signatures.Data = SerializeSignatures(handle);
            fileData.Signatures.Count = System.Convert.ToUInt32(fileData.Signatures.Data.Count);
            if (fileData.Signatures.Count > (uint)ConstantTable.GetInt(3956))
            {
                // Signatures start after raw and user data; for example, with dataOffset 100, 40
                // raw bytes and no user data, they start at 140. Convert.ToUInt32 throws
                // OverflowException if the sum exceeds the uint range.
                fileData.FileOffsets.Signatures = System.Convert.ToUInt32(dataOffset + fileData.RawData.Count + fileData.UserData.Count);
                header.AddRange(EncodeUInt(fileData.FileOffsets.Signatures, ConstantTable.GetInt(3960)));
                header.AddRange(EncodeUInt(fileData.Signatures.Count, ConstantTable.GetInt(3964)));
            }
            else
            {
                header.AddRange(EncodeUInt((uint)ConstantTable.GetInt(3968), ConstantTable.GetInt(3972)));
                header.AddRange(EncodeUInt((uint)ConstantTable.GetInt(3976), ConstantTable.GetInt(3980)));
            }
            {
                {
                    try
                    {
                        // A throw here is logged with its own code; otherwise the spare offset and
                        // length are recorded even when the spare data is empty.
                        fileData.Spare.Data = SerializeSelectionState(handle);
                        fileData.Spare.Count = System.Convert.ToUInt32(fileData.Spare.Data.Count);
                    }
                    catch (System.Exception ex)
                    {
                        ByteUtilities.AppendSessionLog(StringJoiner4.Join(ByteUtilities.GetDefaultString(), StringTable.GetString(967), ByteUtilities.GetDefaultString(), ex.ToString()));
                        return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(3984);
                    }
                }
            }
            // Spare data follows signatures: continuing the example, 16 signature bytes put it at
            // 156.
            fileData.FileOffsets.Spare = System.Convert.ToUInt32(dataOffset + fileData.RawData.Count + fileData.UserData.Count + fileData.Signatures.Count);
            header.AddRange(EncodeUInt(fileData.FileOffsets.Spare, ConstantTable.GetInt(3988)));
            header.AddRange(EncodeUInt(System.Convert.ToUInt32(fileData.Spare.Count), ConstantTable.GetInt(3992)));
            // Check bytes cover every header byte from checkStart, including the offset and length
            // fields just appended.
            header.AddRange(ByteUtilities.ComputeCheckBytes(header.GetRange(checkStart, header.Count - checkStart).ToArray()));
            // The CRC range leaves out the last table-count bytes before the check bytes' end,
            // while the keyed hash covers the whole range from checkStart; which one applies uses
            // the same firmware test as the raw-data trailer.
            if (handle.device.FirmwareVersion > ConstantTable.GetInt(3996) && handle.device.FirmwareVersion < ConstantTable.GetInt(4000) || (handle.device.FirmwareVersion > ConstantTable.GetInt(4004) || handle.Channel.FirmwareVersion == ConstantTable.GetInt(4008))) header.AddRange(ByteUtilities.ComputeCrc(header.GetRange(checkStart, header.Count - checkStart - ConstantTable.GetInt(4012))));
            else header.AddRange(ByteUtilities.ComputeKeyedHash(header.GetRange(checkStart, header.Count - checkStart).ToArray()));
            fileData.FileHeader.Data.AddRange(header);
            // The total size adds Registers.Count, which has no header field but is written last
            // by WriteFileData.
            fileData.SizeInBytes = System.Convert.ToUInt32(dataOffset + fileData.RawData.Count + fileData.UserData.Count + fileData.Signatures.Count + fileData.Spare.Count + fileData.Registers.Count);
            return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(4016);
        }
        internal DraveFen.SDK.DraveFenIO.ERROR_CODES WriteFileData(string fileName, DraveFen.SDK.DraveFenIO.FileData fileData)
        {
            DraveFen.SDK.DraveFenIO.ERROR_CODES result = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(4020);
            {
                {
                    try
                    {
                        // File mode and access come from the table; the using block closes the
                        // stream even if writing throws.
                        using (System.IO.FileStream stream = new System.IO.FileStream(fileName, (System.IO.FileMode)ConstantTable.GetInt(4024), (System.IO.FileAccess)ConstantTable.GetInt(4028)))
                        {
                            {
                                System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
                                try
                                {
                                    // Segment order here must match the offset sums in
                                    // BuildFileData: header, raw data, user data, signatures,
                                    // spare, registers.
                                    writer.Write(fileData.FileHeader.Data.ToArray());
                                    writer.Write(fileData.RawData.Data.ToArray());
                                    writer.Write(fileData.UserData.Data.ToArray());
                                    writer.Write(fileData.Signatures.Data.ToArray());
                                    writer.Write(fileData.Spare.Data.ToArray());
                                    writer.Write(fileData.Registers.Data.ToArray());
                                    writer.Flush();
                                }
                                finally
                                {
                                    if (writer != null) writer.Dispose();
                                }
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Any failure while opening or writing is logged and returns an error
                        // code; segments written before the failure stay in the file.
                        ByteUtilities.AppendSessionLog(StringJoiner2.Join(ByteUtilities.GetDefaultString(), ex.ToString()));
                        return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(4032);
                    }
                }
            }
            // On success the method returns the value set at its start, not a code from the write.
            return result;
        }
    }
}
