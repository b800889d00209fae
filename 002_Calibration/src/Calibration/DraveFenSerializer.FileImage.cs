/*
 * Builds two byte layouts for the serializer: a device description block whose format depends on
 * the connected channel's firmware and port type, and a complete file image. The file image is a
 * header followed by data sections. The header's offset fields are computed from a fixed data
 * offset plus the sizes of the sections before each one. The sections are then appended in that
 * same order, so each offset matches where its section lands. The header ends with check bytes and
 * a keyed hash over every field after the magic and encoded buffer.
 */
namespace Calibration {
    using System;
    using System.Collections.Generic;
    using System.Text;
    using DraveFen.SDK.DraveFenIO;

    internal sealed partial class DraveFenSerializer {
        /// <summary>
        /// Chooses one of three layouts: a fixed-firmware layout, a short product and chip layout
        /// for certain device firmware ranges, or a port-coded layout carrying the chip, firmware,
        /// revision and either a port index or a serial number.
        /// </summary>
        private List<byte> BuildDeviceBlock(DraveFenHandle handle) {
            List<byte> block = new List<byte>();

            // Exact match on the channel firmware selects a layout that embeds the raw response
            // bytes and a padded ASCII serial number.
            if(handle.Channel.FirmwareVersion == ConstantTable.GetValue(2012)) {
                block.AddRange(EncodeUInt((uint)ConstantTable.GetValue(2016), ConstantTable.GetValue(2020)));
                block.AddRange(EncodeUInt((uint)ConstantTable.GetValue(2024), ConstantTable.GetValue(2028)));
                block.AddRange(EncodeUInt((uint)handle.Channel.FirmwareVersion, ConstantTable.GetValue(2032)));
                // Indexes lastResponseBytes directly, so the array must be longer than the table
                // index or an IndexOutOfRangeException is thrown.
                block.AddRange(EncodeUInt((uint)handle.Channel.lastResponseBytes[ConstantTable.GetValue(2036)], ConstantTable.GetValue(2040)));
                block.AddRange(handle.Channel.responseBytes);
                block.AddRange(PadBytes(Encoding.ASCII.GetBytes(handle.Channel.SerialNumber), ConstantTable.GetValue(2044)));
                block.AddRange(PadBytes(handle.Channel.lastResponseBytes, ConstantTable.GetValue(2048)));
            } else {
                uint portCode;

                // Both bounds of the first range are exclusive, so firmware equal to either limit
                // falls through to the port-coded layout unless it exceeds the last threshold.
                if((handle.device.FirmwareVersion > ConstantTable.GetValue(2052) && handle.device.FirmwareVersion < ConstantTable.GetValue(2056)) || handle.device.FirmwareVersion > ConstantTable.GetValue(2060)) {
                    // A zero ProductID means the device did not report one, so the id is taken
                    // from the channel's USB_PID text instead.
                    if(handle.device.ProductID == 0) {
                        UInt16 pid = (UInt16)ConstantTable.GetValue(2064);

                        // The text is parsed only when its length matches the table value. A parse
                        // failure is caught and replaced by a fallback id rather than thrown,
                        // while a length mismatch keeps the first default.
                        if(handle.Channel.USB_PID.Length == ConstantTable.GetValue(2068)) {
                            try {
                                pid = Convert.ToUInt16(handle.Channel.USB_PID, ConstantTable.GetValue(2072));
                            } catch {
                                pid = (UInt16)ConstantTable.GetValue(2076);
                            }
                        }

                        block.AddRange(EncodeUInt(pid, ConstantTable.GetValue(2080)));
                    } else {
                        block.AddRange(EncodeUInt((UInt16)handle.device.ProductID, ConstantTable.GetValue(2084)));
                    }

                    block.AddRange(EncodeUInt((uint)handle.device.ChipType, ConstantTable.GetValue(2088)));
                    block.Add(handle.Channel.lastResponseBytes[ConstantTable.GetValue(2092)]);
                    block.Add(handle.Channel.lastResponseBytes[ConstantTable.GetValue(2096)]);
                    // Two constant bytes close the short layout after the two bytes copied from
                    // the last response.
                    block.Add((Byte)ConstantTable.GetValue(2100));
                    block.Add((Byte)ConstantTable.GetValue(2104));

                    // The early return leaves out the port code, serial data and padded response
                    // bytes that the other layouts append.
                    return block;
                }

                // The default code stays when no port type below matches. Because the checks are
                // separate ifs, equal table values would let the later assignment win.
                portCode = (uint)ConstantTable.GetValue(2108);

                if((int)handle.portInfo.PortType == ConstantTable.GetValue(2112)) {
                    portCode = (uint)ConstantTable.GetValue(2116);
                }

                if((int)handle.portInfo.PortType == ConstantTable.GetValue(2120)) {
                    portCode = (uint)ConstantTable.GetValue(2124);
                }

                if((int)handle.portInfo.PortType == ConstantTable.GetValue(2128)) {
                    portCode = (uint)ConstantTable.GetValue(2132);
                }

                if((int)handle.portInfo.PortType == ConstantTable.GetValue(2136)) {
                    portCode = (uint)ConstantTable.GetValue(2140);
                }

                block.AddRange(EncodeUInt(portCode, ConstantTable.GetValue(2144)));
                block.AddRange(EncodeUInt((uint)handle.Channel.ChipID, ConstantTable.GetValue(2148)));
                block.AddRange(EncodeUInt((uint)handle.Channel.FirmwareVersion, ConstantTable.GetValue(2152)));
                block.AddRange(EncodeUInt((uint)handle.Channel.RevisionMajor, ConstantTable.GetValue(2156)));

                // One port type stores its port index. All others store the serial length followed
                // by the serial text, padded to that length times a table factor.
                if((int)handle.portInfo.PortType == ConstantTable.GetValue(2160)) {
                    block.AddRange(EncodeUInt((uint)handle.Channel.PortIndex, ConstantTable.GetValue(2164)));
                } else {
                    block.AddRange(EncodeUInt((uint)handle.Channel.SerialNumber.Length, ConstantTable.GetValue(2168)));
                    block.AddRange(EncodeAsciiPadded(handle.Channel.SerialNumber, handle.Channel.SerialNumber.Length * ConstantTable.GetValue(2172)));
                }

                block.AddRange(PadBytes(handle.Channel.lastResponseBytes, ConstantTable.GetValue(2176)));
            }

            return block;
        }

        /// <summary>
        /// Overwrites the caller's image list and returns a status code from the table. No path in
        /// this method returns a different code.
        /// </summary>
        internal ERROR_CODES BuildFileImage(ref List<byte> image, ProductInfo productInfo, DraveFenHandle handle) {
            FileData fileData = new FileData();
            List<byte> header = new List<byte>();

            header.AddRange(Encoding.ASCII.GetBytes(Magic));
            header.AddRange(EncodedBuffer);

            // The magic and encoded buffer come before checkStart, so neither is covered by the
            // check bytes or the hash.
            int checkStart = header.Count;
            // dataOffset assumes the header grows by exactly this table amount after checkStart.
            // For example, a 12-byte prefix and an amount of 64 would place raw data at 76, so
            // adding header fields without changing the amount misplaces every section.
            int dataOffset = header.Count + ConstantTable.GetValue(2180);

            header.AddRange(EncodeUInt((uint)ConstantTable.GetValue(2184), ConstantTable.GetValue(2188)));
            fileData.RawData.Data.AddRange(ByteUtilities.SerializeToBytes<ProductInfo>(productInfo, ConstantTable.GetValue(2192) != 0));
            // The reversed keyed hash is appended inside the raw section, so the count written
            // next includes it.
            fileData.RawData.Data.AddRange(ReverseBytes(ByteUtilities.ComputeKeyedHash(fileData.RawData.Data.ToArray())));

            fileData.RawData.Count = Convert.ToUInt32(fileData.RawData.Data.Count);
            header.AddRange(EncodeUInt(fileData.RawData.Count, ConstantTable.GetValue(2196)));
            header.AddRange(EncodeUInt((uint)ConstantTable.GetValue(2200), ConstantTable.GetValue(2204)));
            header.AddRange(EncodeUInt((uint)ConstantTable.GetValue(2208), ConstantTable.GetValue(2212)));
            fileData.Signatures.Data = SerializeSignatures(handle);

            fileData.Signatures.Count = Convert.ToUInt32(fileData.Signatures.Data.Count);

            // Offset and count are written only when the signature data exceeds the threshold.
            // Otherwise, table placeholder values fill the same two header fields.
            if(fileData.Signatures.Count > (uint)ConstantTable.GetValue(2216)) {
                fileData.FileOffsets.Signatures = Convert.ToUInt32(dataOffset + fileData.RawData.Count + fileData.UserData.Count);
                header.AddRange(EncodeUInt(fileData.FileOffsets.Signatures, ConstantTable.GetValue(2220)));
                header.AddRange(EncodeUInt(fileData.Signatures.Count, ConstantTable.GetValue(2224)));
            } else {
                header.AddRange(EncodeUInt((uint)ConstantTable.GetValue(2228), ConstantTable.GetValue(2232)));
                header.AddRange(EncodeUInt((uint)ConstantTable.GetValue(2236), ConstantTable.GetValue(2240)));
            }

            fileData.Spare.Data = SerializeSelectionState(handle);
            fileData.Spare.Count = Convert.ToUInt32(fileData.Spare.Data.Count);
            // UserData is never filled here, but its count still enters the offset sums so the
            // offsets stay right if it gains data.
            fileData.FileOffsets.Spare = Convert.ToUInt32(dataOffset + fileData.RawData.Count + fileData.UserData.Count + fileData.Signatures.Count);

            header.AddRange(EncodeUInt(fileData.FileOffsets.Spare, ConstantTable.GetValue(2244)));
            header.AddRange(EncodeUInt(Convert.ToUInt32(fileData.Spare.Count), ConstantTable.GetValue(2248)));
            // Check bytes are added before the hash, so the hash also covers the check bytes, and
            // reordering these lines changes the output.
            header.AddRange(ByteUtilities.ComputeCheckBytes(header.GetRange(checkStart, header.Count - checkStart).ToArray()));
            header.AddRange(ByteUtilities.ComputeKeyedHash(header.GetRange(checkStart, header.Count - checkStart).ToArray()));

            fileData.FileHeader.Data.AddRange(header);

            // The total size adds Registers, which the header gives no offset for.
            fileData.SizeInBytes = Convert.ToUInt32(dataOffset + fileData.RawData.Count + fileData.UserData.Count + fileData.Signatures.Count + fileData.Spare.Count + fileData.Registers.Count);

            // Sections are appended in the order their offsets were summed.
            image.Clear();
            image.AddRange(fileData.FileHeader.Data.ToArray());
            image.AddRange(fileData.RawData.Data.ToArray());
            image.AddRange(fileData.UserData.Data.ToArray());
            image.AddRange(fileData.Signatures.Data.ToArray());
            image.AddRange(fileData.Spare.Data.ToArray());
            image.AddRange(fileData.Registers.Data.ToArray());

            return (ERROR_CODES)ConstantTable.GetValue(2252);
        }
    }
}
