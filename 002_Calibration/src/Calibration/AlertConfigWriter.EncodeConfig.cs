/*
 * Encodes a device's configuration and builds the checked payload read back from its buffers.
 * EncodeConfig acts only on basic device types. For those it writes filters, report intervals and
 * network flags into the session and commits them with WriteDelta. If the WPA auth method matches
 * and there is a certificate, it then sends over handle.Channel, in order, a command, a retried
 * command, the certificate and a closing command. GetFramedPayload picks the accumulated or raw
 * buffer, has BuildPayload join a config slice with one of two data slices, and passes the bytes
 * to ComputeCheckBytes.
 */
namespace Calibration
{
    using System.Collections.Generic;

    using DraveFen.SDK.DraveFenIO;

    internal partial class AlertConfigWriter : BranchInstruction
    {
        #region Methods

        /// <summary>
        /// Returns the first failing ERROR_CODES from the write steps and sets ErrorDetails after
        /// the writes that record a failure; the early WriteDelta branch returns its result without
        /// setting ErrorDetails. For a device type that is not basic, nothing is written and the
        /// table-derived starting value is returned unchanged.
        /// </summary>
        internal override ERROR_CODES EncodeConfig(TableInitializer session, ProductInfo productInfo, DraveFenHandle handle, List<byte> certificate)
        {
            ERROR_CODES result = (ERROR_CODES)ConstantTable.GetValue(30876);

            if (ByteUtilities.IsBasicDevice(productInfo.DeviceType))
            {
                WriteSmartProbeFilters(session, ref productInfo);
                // Each interval is cast to uint and turned into bytes, and whatever byte order
                // UIntToBytes yields for its flag is reversed before the bytes are written at the
                // session's address for that setting.
                WriteBytes(session.ReportIntervalAddress[ConstantTable.GetValue(30880)], ByteUtilities.ReverseBytes(ByteUtilities.UIntToBytes((uint)productInfo.NetworkInfo.ReportInterval, ConstantTable.GetValue(30884) != 0)));
                WriteBytes(session.BatteryReportIntervalAddress[ConstantTable.GetValue(30888)], ByteUtilities.ReverseBytes(ByteUtilities.UIntToBytes((uint)productInfo.NetworkInfo.ReportIntervalBattery, ConstantTable.GetValue(30892) != 0)));
                // The flags value written back is the one ReadUInt16 returns from the session, so
                // this step writes a value taken from the session rather than from productInfo.
                WriteUShort(session.NetworkFlagsAddress[ConstantTable.GetValue(30896)], ReadUInt16(session, ConstantTable.GetValue(30900) != 0), ConstantTable.GetValue(30904) != 0);

                // When the indexed WPA entry uses the matching auth method, the changes are
                // committed at once and the method returns, skipping LogProductInfo and every
                // certificate step.
                if (productInfo.NetworkInfo.WPASettings.Count > ConstantTable.GetValue(30908))
                {
                    if ((int)productInfo.NetworkInfo.WPASettings[ConstantTable.GetValue(30912)].AuthMethod == ConstantTable.GetValue(30916))
                    {
                        result = WriteDelta(handle.Channel, session, ConstantTable.GetValue(30920) != 0);
                        return result;
                    }
                }

                // Logging happens before the commit, so product info is recorded even when
                // WriteDelta then fails.
                LogProductInfo(session, productInfo);
                result = WriteDelta(handle.Channel, session, ConstantTable.GetValue(30924) != 0);

                if (result != ERROR_CODES.SUCCESS)
                {
                    ErrorDetails = StringTable.GetString(4569);
                    return result;
                }

                // The certificate upload runs only after a successful commit, when the certificate
                // list is longer than the table threshold and the indexed WPA entry has the second
                // auth method.
                if (certificate.Count > ConstantTable.GetValue(30928))
                {
                    if (productInfo.NetworkInfo.WPASettings.Count > ConstantTable.GetValue(30932))
                    {
                        if ((int)productInfo.NetworkInfo.WPASettings[ConstantTable.GetValue(30936)].AuthMethod == ConstantTable.GetValue(30940))
                        {
                            List<byte> commandBytes = new List<byte>()
                            {
                                (byte)ConstantTable.GetValue(30944),
                                (byte)ConstantTable.GetValue(30948),
                                (byte)ConstantTable.GetValue(30952),
                                (byte)ConstantTable.GetValue(30956),
                                (byte)ConstantTable.GetValue(30960),
                                (byte)ConstantTable.GetValue(30964),
                                (byte)ConstantTable.GetValue(30968),
                                (byte)ConstantTable.GetValue(30972),
                                (byte)ConstantTable.GetValue(30976)
                            };

                            // The command bytes go to the address held in session.Values, with a
                            // record kind and length taken from the table.
                            result = handle.Channel.WriteData(session.Values[ConstantTable.GetValue(30980)], commandBytes, (RecordKind)ConstantTable.GetValue(30984), (ushort)ConstantTable.GetValue(30988));

                            if (result != ERROR_CODES.SUCCESS)
                            {
                                ErrorDetails = StringTable.GetString(4638);
                                return result;
                            }

                            List<byte> retryBytes = new List<byte>()
                            {
                                (byte)ConstantTable.GetValue(30992),
                                (byte)ConstantTable.GetValue(30996),
                                (byte)ConstantTable.GetValue(31000),
                                (byte)ConstantTable.GetValue(31004)
                            };
                            // retryCount is passed to SendCommandWithRetry along with retryBytes
                            // by ref, so the call may change or replace that list.
                            short retryCount = (short)ConstantTable.GetValue(31008);

                            result = SendCommandWithRetry((byte)ConstantTable.GetValue(31012), ref retryBytes, session, handle, retryCount);

                            if (result != ERROR_CODES.SUCCESS)
                            {
                                ErrorDetails = StringTable.GetString(4638);
                                return result;
                            }

                            // Unlike the command writes, the certificate goes to an address cast
                            // straight from the table, not one looked up in the session.
                            result = handle.Channel.WriteData((uint)ConstantTable.GetValue(31016), certificate, (RecordKind)ConstantTable.GetValue(31020), (ushort)ConstantTable.GetValue(31024));

                            if (result != ERROR_CODES.SUCCESS)
                            {
                                ErrorDetails = StringTable.GetString(4725);
                                return result;
                            }

                            // commandBytes is reassigned to a new list, so the list sent earlier
                            // is not altered.
                            commandBytes = new List<byte>()
                            {
                                (byte)ConstantTable.GetValue(31028),
                                (byte)ConstantTable.GetValue(31032),
                                (byte)ConstantTable.GetValue(31036),
                                (byte)ConstantTable.GetValue(31040),
                                (byte)ConstantTable.GetValue(31044),
                                (byte)ConstantTable.GetValue(31048),
                                (byte)ConstantTable.GetValue(31052),
                                (byte)ConstantTable.GetValue(31056),
                                (byte)ConstantTable.GetValue(31060)
                            };

                            // A failure here uses its own message, different from the one shared
                            // by the first two command steps.
                            result = handle.Channel.WriteData(session.Values[ConstantTable.GetValue(31064)], commandBytes, (RecordKind)ConstantTable.GetValue(31068), (ushort)ConstantTable.GetValue(31072));

                            if (result != ERROR_CODES.SUCCESS)
                            {
                                ErrorDetails = StringTable.GetString(4798);
                                return result;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// useAccumulated chooses AccumulatedData over RawData; the built list is copied to an
        /// array, and whatever ComputeCheckBytes returns is the method's result.
        /// </summary>
        internal override byte[] GetFramedPayload(TableInitializer session, bool useAccumulated = false)
        {
            return ByteUtilities.ComputeCheckBytes(BuildPayload(session, useAccumulated ? AccumulatedData : RawData).ToArray());
        }

        /// <summary>
        /// Returns the config slice of source followed by one data slice, so the order of the
        /// AddRange calls fixes the byte layout.
        /// </summary>
        private List<byte> BuildPayload(TableInitializer session, List<byte> source)
        {
            // dataLength is a sum times the table multiplier plus a difference, all in uint; for
            // instance, a sum of 3, a multiplier of 4 and a difference of 16 give 3*4+16 = 28. The
            // subtraction assumes the HeaderLayout entry is not below the DataOffsets entry, since
            // uint arithmetic would otherwise wrap.
            uint dataLength = (session.HeaderLayout[ConstantTable.GetValue(31076)] + session.HeaderExtra[ConstantTable.GetValue(31080)]) * (uint)ConstantTable.GetValue(31084) + (session.HeaderLayout[ConstantTable.GetValue(31088)] - session.DataOffsets[ConstantTable.GetValue(31092)]);
            List<byte> payload = new List<byte>();

            uint configStart = session.ConfigStart[ConstantTable.GetValue(31096)];
            // configLength is the gap between the session's ConfigEnd and ConfigStart entries; for
            // example, 0x40 and 0x10 give 0x30 bytes.
            uint configLength = session.ConfigEnd[ConstantTable.GetValue(31100)] - session.ConfigStart[ConstantTable.GetValue(31104)];

            payload.AddRange(SliceBuffer(configStart, configLength, source));

            // Firmware below the table version takes dataLength bytes starting at a DataOffsets
            // entry. Other firmware takes bytes from an AlternateOffsets entry, with a length
            // equal to the difference of two DataOffsets entries.
            if (session.FirmwareVersion[ConstantTable.GetValue(31108)] < (uint)ConstantTable.GetValue(31112))
            {
                payload.AddRange(SliceBuffer(session.DataOffsets[ConstantTable.GetValue(31116)], dataLength, source));
            }
            else
            {
                payload.AddRange(SliceBuffer(session.AlternateOffsets[ConstantTable.GetValue(31120)], session.DataOffsets[ConstantTable.GetValue(31124)] - session.DataOffsets[ConstantTable.GetValue(31128)], source));
            }

            return payload;
        }

        #endregion
    }
}
