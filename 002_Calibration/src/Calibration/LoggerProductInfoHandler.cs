/*
 * Converts between a logger's raw configuration buffer (RawData) and a ProductInfo object for one
 * product family. RefreshProductInfo reads network, Wi-Fi, first-configuration and secure-logging
 * fields out of RawData. LogProductInfo writes the network fields back in the same byte orders, so
 * the two methods must stay symmetric. ApplyProductInfo turns the daily and hourly statistics
 * blocks into TridDayList entries, and PopulateProductInfo fills a ProductInfo with fixed
 * defaults. Each layout field is an array whose entries, picked by ConstantTable indices, act as
 * offset and length arguments to SliceBuffer and WriteBytes. Nearly every index, mask, limit and
 * default is fetched from ConstantTable instead of being written inline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FTD2XX_NET;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    /// <summary>
    /// Decoder for one product. Its state (RawData, ErrorCode, TridDayList, RevisionMajor and the
    /// device limits) is shared with the ProductDecoder base, so the read, write and stats methods
    /// all operate on the same buffer.
    /// </summary>
    internal class LoggerProductInfoHandler : ProductDecoder
    {
        /// <summary>
        /// Parameterless constructor that adds no setup of its own; the buffer and device
        /// properties it works on are filled in elsewhere before the decode methods run.
        /// </summary>
        public LoggerProductInfoHandler()
        {
        }

        /// <summary>
        /// Extended-read support is not taken from the device. It is fixed by a table value and is
        /// true whenever that entry is nonzero.
        /// </summary>
        protected override bool SupportsExtendedRead() {
            return ConstantTable.GetInt(15352) != 0;
        }

        /// <summary>
        /// Writes network settings into the buffer only when the reported device type counts as
        /// basic; other devices pass through untouched. The handle is not used here, and the
        /// returned code is whatever ErrorCode already holds, because LogProductInfo never sets it.
        /// </summary>
        internal override ERROR_CODES StartSession(TableInitializer layout, ProductInfo productInfo, DraveFenHandle handle)
        {
            if (ByteUtilities.IsBasicDevice(productInfo.DeviceType))
                LogProductInfo(layout, productInfo);
            return ErrorCode;
        }

        /// <summary>
        /// NetworkInfo is replaced first, so a non-basic device ends up with an empty NetworkInfo
        /// instead of stale values from an earlier read. The basic-device test here uses the
        /// decoder's DeviceID, whereas StartSession tests productInfo.DeviceType.
        /// </summary>
        internal override void RefreshProductInfo(TableInitializer layout, ref ProductInfo productInfo) {
            productInfo.NetworkInfo = new NetworkInfo();
            if (!ByteUtilities.IsBasicDevice(DeviceID)) {
                return;
            }
            // NetWorkConfig is byte-reversed before conversion, while IP, mask, gateway and both
            // DNS fields below are not: the two groups are stored in opposite byte orders.
            // LogProductInfo reverses exactly the same set on write, and changing one side without
            // the other would corrupt the round trip.
            productInfo.NetworkInfo.NetWorkConfig = (NETWORK_FLAGS) (int) ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(layout.NetworkConfigField[ConstantTable.GetInt(15356)], layout.NetworkConfigField[ConstantTable.GetInt(15360)], RawData)));
            // Address-type fields are converted straight from the slice with no reversal, so they
            // keep the buffer's stored byte order inside the uint.
            productInfo.NetworkInfo.IPAddress = ByteUtilities.BytesToUInt32(SliceBuffer(layout.IPAddressField[ConstantTable.GetInt(15364)], layout.IPAddressField[ConstantTable.GetInt(15368)], RawData));
            productInfo.NetworkInfo.NetMask = ByteUtilities.BytesToUInt32(SliceBuffer(layout.NetMaskField[ConstantTable.GetInt(15372)], layout.NetMaskField[ConstantTable.GetInt(15376)], RawData));
            productInfo.NetworkInfo.Gateway = ByteUtilities.BytesToUInt32(SliceBuffer(layout.GatewayField[ConstantTable.GetInt(15380)], layout.GatewayField[ConstantTable.GetInt(15384)], RawData));
            productInfo.NetworkInfo.PrimaryDNS = ByteUtilities.BytesToUInt32(SliceBuffer(layout.PrimaryDnsField[ConstantTable.GetInt(15388)], layout.PrimaryDnsField[ConstantTable.GetInt(15392)], RawData));
            productInfo.NetworkInfo.AlternateDNS = ByteUtilities.BytesToUInt32(SliceBuffer(layout.AlternateDnsField[ConstantTable.GetInt(15396)], layout.AlternateDnsField[ConstantTable.GetInt(15400)], RawData));
            // The four-byte conversion is cast down to ushort, so only the low 16 bits of the
            // decoded value survive as the MTU.
            productInfo.NetworkInfo.MTU = (ushort) ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(layout.MtuField[ConstantTable.GetInt(15404)], layout.MtuField[ConstantTable.GetInt(15408)], RawData)));
            productInfo.NetworkInfo.AlternateKey1 = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(layout.AlternateKey1Field[ConstantTable.GetInt(15412)], layout.AlternateKey1Field[ConstantTable.GetInt(15416)], RawData)));
            productInfo.NetworkInfo.AlternateKey2 = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(layout.AlternateKey2Field[ConstantTable.GetInt(15420)], layout.AlternateKey2Field[ConstantTable.GetInt(15424)], RawData)));
            productInfo.NetworkInfo.AlternateKey3 = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(layout.AlternateKey3Field[ConstantTable.GetInt(15428)], layout.AlternateKey3Field[ConstantTable.GetInt(15432)], RawData)));
            productInfo.NetworkInfo.AlternateKey4 = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(layout.AlternateKey4Field[ConstantTable.GetInt(15436)], layout.AlternateKey4Field[ConstantTable.GetInt(15440)], RawData)));
            // The short casts here and below keep the low 16 bits of the decoded value, so a
            // decoded value above 32767 comes out negative.
            productInfo.NetworkInfo.DefaultRounds = (short) ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(layout.DefaultRoundsField[ConstantTable.GetInt(15444)], layout.DefaultRoundsField[ConstantTable.GetInt(15448)], RawData)));
            productInfo.NetworkInfo.WifiPower = (short) ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(layout.WifiPowerField[ConstantTable.GetInt(15452)], layout.WifiPowerField[ConstantTable.GetInt(15456)], RawData)));
            // The server port is stored reversed like the other numeric settings and narrowed to
            // ushort.
            productInfo.NetworkInfo.LTServerPort = (ushort) ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(layout.ServerPortField[ConstantTable.GetInt(15460)], layout.ServerPortField[ConstantTable.GetInt(15464)], RawData)));
            productInfo.NetworkInfo.ReportInterval = (short) ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(layout.ReportIntervalField[ConstantTable.GetInt(15468)], layout.ReportIntervalField[ConstantTable.GetInt(15472)], RawData)));
            productInfo.NetworkInfo.ReportIntervalBattery = (short) ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(layout.ReportIntervalBatteryField[ConstantTable.GetInt(15476)], layout.ReportIntervalBatteryField[ConstantTable.GetInt(15480)], RawData)));
            // The MAC address is kept as the raw slice with no byte-order or text conversion.
            productInfo.NetworkInfo.MacAddress = SliceBuffer(layout.MacAddressField[ConstantTable.GetInt(15484)], layout.MacAddressField[ConstantTable.GetInt(15488)], RawData);
            // Text fields are cut at the first zero byte and decoded as ASCII. When TrimAtZeroByte
            // yields null, the property keeps the default from the new NetworkInfo.
            byte[] data = ByteUtilities.TrimAtZeroByte(SliceBuffer(layout.ServerUrlField[ConstantTable.GetInt(15492)], layout.ServerUrlField[ConstantTable.GetInt(15496)], RawData));
            if (data != null) {
                productInfo.NetworkInfo.LTServerURL = Encoding.ASCII.GetString(data);
            }
            data = ByteUtilities.TrimAtZeroByte(SliceBuffer(layout.ServerUserNameField[ConstantTable.GetInt(15500)], layout.ServerUserNameField[ConstantTable.GetInt(15504)], RawData));
            if (data != null) {
                productInfo.NetworkInfo.ServerUserName = Encoding.ASCII.GetString(data);
            }
            data = ByteUtilities.TrimAtZeroByte(SliceBuffer(layout.ServerPasswordField[ConstantTable.GetInt(15508)], layout.ServerPasswordField[ConstantTable.GetInt(15512)], RawData));
            if (data != null) {
                productInfo.NetworkInfo.ServerPassword = Encoding.ASCII.GetString(data);
            }
            data = ByteUtilities.TrimAtZeroByte(SliceBuffer(layout.ServerIdField[ConstantTable.GetInt(15516)], layout.ServerIdField[ConstantTable.GetInt(15520)], RawData));
            if (data != null) {
                productInfo.NetworkInfo.ServerID = Encoding.ASCII.GetString(data);
            }
            data = ByteUtilities.TrimAtZeroByte(SliceBuffer(layout.UpdatePathField[ConstantTable.GetInt(15524)], layout.UpdatePathField[ConstantTable.GetInt(15528)], RawData));
            if (data != null) {
                productInfo.NetworkInfo.UpdatePath = Encoding.ASCII.GetString(data);
            }
            // The WPA entry count and the settings version are single bytes read directly from
            // RawData at the offsets given by their layout fields.
            int wpaCount = RawData[(int) layout.WpaCountField[ConstantTable.GetInt(15532)]];
            short settingsVersion = RawData[(int) (short) layout.WifiSettingsVersionField[ConstantTable.GetInt(15536)]];
            // A version byte of zero is treated as unset. A table default is used instead, and a
            // table value is also written back into RawData, so later reads of this byte,
            // including the one in LogProductInfo, see a nonzero version.
            if (settingsVersion == 0) {
                settingsVersion = (short) ConstantTable.GetInt(15540);
                RawData[(int) (short) layout.WifiSettingsVersionField[ConstantTable.GetInt(15544)]] = (byte) ConstantTable.GetInt(15548);
            }
            byte[] firstConfig;
            // Older settings versions use fixed slots in which an SSID is followed by its PSK.
            // Slot i is found at the SSID base entry plus i times the sum of an SSID entry and a
            // PSK entry, so slots sit back to back; slot 2, for example, starts two strides past
            // the base.
            if (settingsVersion < ConstantTable.GetInt(15552)) {
                productInfo.NetworkInfo.WifiSettingsVersion = (WIFI_SETTINGS_VERSION) ConstantTable.GetInt(15556);
                // The count must fall strictly between two table bounds. Outside that range
                // WPASettings is left as the new NetworkInfo created it and nothing is parsed.
                if (wpaCount > ConstantTable.GetInt(15560) && wpaCount < ConstantTable.GetInt(15564)) {
                    productInfo.NetworkInfo.WPASettings = new List<WPASetting>(wpaCount);
                    // The loop runs over every stored slot index up to the stored count, reading
                    // one slot per pass.
                    for (uint index = (uint) ConstantTable.GetInt(15568); index < wpaCount; index += (uint) ConstantTable.GetInt(15608)) {
                        WPASetting setting = new WPASetting();
                        data = ByteUtilities.TrimAtZeroByte(SliceBuffer(layout.SsidField[ConstantTable.GetInt(15572)] + (layout.SsidField[ConstantTable.GetInt(15576)] + layout.WpaPskField[ConstantTable.GetInt(15580)]) * index, layout.SsidField[ConstantTable.GetInt(15584)], RawData));
                        // A slot whose SSID trims to null is skipped, so the list can hold fewer
                        // entries than wpaCount. Slot positions still advance with index, so later
                        // slots are read from their own offsets.
                        if (data != null) {
                            setting.SSID = Encoding.ASCII.GetString(data);
                            // The PSK is copied as raw bytes from just past the SSID area of the
                            // same slot, using the same stride as the SSID.
                            setting.WpaPsk = SliceBuffer(layout.SsidField[ConstantTable.GetInt(15588)] + (layout.SsidField[ConstantTable.GetInt(15592)] + layout.WpaPskField[ConstantTable.GetInt(15596)]) * index + layout.SsidField[ConstantTable.GetInt(15600)], layout.WpaPskField[ConstantTable.GetInt(15604)], RawData);
                            productInfo.NetworkInfo.WPASettings.Add(setting);
                        }
                    }
                }
            } else if (settingsVersion == ConstantTable.GetInt(15612)) {
                bool parsed = productInfo.NetworkInfo.ParseWpaSettings(layout, RawData);
            }
            // The first-configuration stamp is converted without byte reversal and passed to
            // DecodeDate.
            firstConfig = SliceBuffer(layout.FirstConfigField[ConstantTable.GetInt(15616)], layout.FirstConfigField[ConstantTable.GetInt(15620)], RawData);
            productInfo.FirstConfig = DecodeDate(ByteUtilities.BytesToUInt32(firstConfig));
            // The secure-logging flag is only examined when the decoder supports it. A single byte
            // equal to a table value ORs a flag into ExtraFlags, and any flags already set there
            // are kept.
            if (SupportsSecureLogging()) {
                if (RawData[(int)layout.SecureLoggingField[ConstantTable.GetInt(15624)]] == ConstantTable.GetInt(15628)) {
                    productInfo.ExtraFlags |= (EXTRA_FLAGS) ConstantTable.GetInt(15632);
                }
            }
        }

        /// <summary>
        /// The start method is fixed by a table value, whatever the buffer contains.
        /// </summary>
        internal override START_METHOD GetStartMethod() {
            return (START_METHOD) ConstantTable.GetInt(15636);
        }

        /// <summary>
        /// ErrorCode is reset and TridDayList cleared up front, so afterwards the list holds zero,
        /// one or two summaries: the daily one if it parsed fully and the hourly one if it did. A
        /// daily error does not stop hourly parsing, and a hourly failure overwrites the daily
        /// error code.
        /// </summary>
        internal override void ApplyProductInfo(TableInitializer layout, ProductInfo productInfo) {
            ErrorCode = (ERROR_CODES) ConstantTable.GetInt(15640);
            DACONTROL_FLAGS daflags = productInfo.DAControl;
            TridDayList.Clear();
            TridDaySummary tridDaySummary = new TridDaySummary();
            // The record count is a single byte, clamped to a table maximum before any other
            // check.
            tridDaySummary.NumberDayStats = RawData[Convert.ToInt32(layout.DayStatsCountField[ConstantTable.GetInt(15644)])];
            if (tridDaySummary.NumberDayStats > ConstantTable.GetInt(15648)) {
                tridDaySummary.NumberDayStats = (ushort) ConstantTable.GetInt(15652);
            }
            // The flags slice is combined into one uint from four of its bytes, each shifted by a
            // table amount. Bit n of the result is tested later against record n.
            byte[] bytes = SliceBuffer(layout.DayStatsFlagsField[ConstantTable.GetInt(15656)], layout.DayStatsFlagsField[ConstantTable.GetInt(15660)], RawData);
            uint lstrdaystats = ((uint) bytes[ConstantTable.GetInt(15664)] << ConstantTable.GetInt(15668)) + ((uint)bytes[ConstantTable.GetInt(15672)] << ConstantTable.GetInt(15676)) + ((uint)bytes[ConstantTable.GetInt(15680)] << ConstantTable.GetInt(15684)) + bytes[ConstantTable.GetInt(15688)];
            TridDaySummary tridDaySummaryHourly;
            // A count still above this limit after clamping sets an error and skips the daily
            // block. Execution then falls through to the hourly block instead of returning.
            if (tridDaySummary.NumberDayStats > ConstantTable.GetInt(15692)) {
                ErrorCode = (ERROR_CODES) ConstantTable.GetInt(15696);
            } else if (tridDaySummary.NumberDayStats > ConstantTable.GetInt(15700)) {
                try {
                    // The index byte, clamped to a table maximum, picks the starting record. The
                    // start pointer is the buffer base entry plus index times the record stride.
                    byte bStatSize = RawData[Convert.ToInt32(layout.DayStatsIndexField[ConstantTable.GetInt(15704)])];
                    if (bStatSize > ConstantTable.GetInt(15708))
                        bStatSize = (byte) ConstantTable.GetInt(15712);
                    // Convert.ToInt32 and Convert.ToUInt32 throw on overflow; inside this try,
                    // that ends the whole daily parse through the catch below.
                    int lstrbufferptr = Convert.ToInt32(layout.DayStatsBufferField[ConstantTable.GetInt(15716)] + Convert.ToUInt32(bStatSize * layout.DayStatsBufferField[ConstantTable.GetInt(15720)]));
                    // Each pass reads one record at lstrbufferptr and then moves the pointer, so
                    // records come out in buffer-walk order rather than storage order.
                    for (ushort count = (ushort) ConstantTable.GetInt(15724); count < tridDaySummary.NumberDayStats; count += (ushort) ConstantTable.GetInt(15892)) {
                        // Raw units default to one scale and switch to another when a DAControl
                        // flag is set; this decides which conversion below applies.
                        SENSOR_SCALE sUnits = (SENSOR_SCALE) ConstantTable.GetInt(15728);
                        if (daflags.HasFlag((DACONTROL_FLAGS) ConstantTable.GetInt(15732)))
                            sUnits = (SENSOR_SCALE) ConstantTable.GetInt(15736);
                        // The battery-check mode depends on the decoder: revisions above a table
                        // threshold use a table boolean, and older ones check for one firmware
                        // value. It does not change between passes.
                        bool bV35BatCheck = RevisionMajor > ConstantTable.GetInt(15740) ? ConstantTable.GetInt(15748) != 0 : FirmwareVersion == ConstantTable.GetInt(15744);
                        // GetRange throws when a fixed-length record would run past the end of
                        // RawData; the catch turns that into an error code and drops the partial
                        // summary.
                        TridDayStats tmp = ByteUtilities.ParseDayStats(RawData.GetRange(lstrbufferptr, ConstantTable.GetInt(15752)).ToArray(), bV35BatCheck);
                        //Adjust the Period Min and Max...
                        if (ConstantTable.GetDouble(15756) != tmp.PeriodMaxTemp)
                        {
                            if (ConstantTable.GetDouble(15764) != tmp.PeriodMaxTemp)
                            {
                                if (SelectedScale != (SENSOR_SCALE) ConstantTable.GetInt(15772) && sUnits == (SENSOR_SCALE) ConstantTable.GetInt(15776)) {
                                    tmp.PeriodMaxTemp = ScaleConversion.ConvertScale(tmp.PeriodMaxTemp, (SENSOR_SCALE) ConstantTable.GetInt(15780), SelectedScale, (short) ConstantTable.GetInt(15784));
                                }
                                if (SelectedScale != (SENSOR_SCALE) ConstantTable.GetInt(15788) && sUnits == (SENSOR_SCALE) ConstantTable.GetInt(15792)) {
                                    tmp.PeriodMaxTemp = ScaleConversion.ConvertScale(tmp.PeriodMaxTemp, (SENSOR_SCALE) ConstantTable.GetInt(15796), SelectedScale, (short) ConstantTable.GetInt(15800));
                                }                                    
                            }
                        }
                        // The same sentinel guard and unit conversion is applied to the period
                        // minimum independently of the maximum.
                        if (ConstantTable.GetDouble(15804) != tmp.PeriodMinTemp)
                        {
                            if (ConstantTable.GetDouble(15812) != tmp.PeriodMinTemp)
                            {
                                if (SelectedScale != (SENSOR_SCALE) ConstantTable.GetInt(15820) && sUnits == (SENSOR_SCALE) ConstantTable.GetInt(15824)) {
                                    tmp.PeriodMinTemp = ScaleConversion.ConvertScale(tmp.PeriodMinTemp, (SENSOR_SCALE) ConstantTable.GetInt(15828), SelectedScale, (short) ConstantTable.GetInt(15832));
                                }
                                if (SelectedScale != (SENSOR_SCALE) ConstantTable.GetInt(15836) && sUnits == (SENSOR_SCALE) ConstantTable.GetInt(15840)) {
                                    tmp.PeriodMinTemp = ScaleConversion.ConvertScale(tmp.PeriodMinTemp, (SENSOR_SCALE) ConstantTable.GetInt(15844), SelectedScale, (short) ConstantTable.GetInt(15848));
                                }                                    
                            }
                        }

                        // When extended status is supported and smart probes exist, bit count of
                        // one probe's SwapSummary marks this record. The same attribute bits are
                        // then set on both its minimum and maximum.
                        if (SupportsExtendedStatus()) {
                            if (productInfo.SmartProbes.Count > ConstantTable.GetInt(15852)) {
                                if (ByteUtilities.IsBitSet(productInfo.SmartProbes[ConstantTable.GetInt(15856)].SwapSummary, (int) count)) {
                                    tmp.MinAttributes |= (READING_ATTRIBUTES) ConstantTable.GetInt(15860);
                                    tmp.MaxAttributes |= (READING_ATTRIBUTES) ConstantTable.GetInt(15864);
                                }
                            }
                        }
                        // A set bit for this record in the combined day-stats flags adds further
                        // attribute bits to both readings.
                        if (ByteUtilities.IsBitSet(lstrdaystats, (int) count)) {
                            tmp.MinAttributes |= (READING_ATTRIBUTES) ConstantTable.GetInt(15868);
                            tmp.MaxAttributes |= (READING_ATTRIBUTES) ConstantTable.GetInt(15872);
                        }

                        tridDaySummary.DayStats.Add(tmp);
                        // The buffer is walked backwards one stride at a time, wrapping when it
                        // reaches the base. With base B, stride L, start index 2 and wrap factor
                        // N, the pointer goes B+2L, B+L, B, B+N·L, B+(N−1)L and so on.
                        if (lstrbufferptr == Convert.ToInt32(layout.DayStatsBufferField[ConstantTable.GetInt(15876)])) {
                            lstrbufferptr = Convert.ToInt32(lstrbufferptr + (uint)((int)layout.DayStatsBufferField[ConstantTable.GetInt(15880)] * ConstantTable.GetInt(15884)));
                        }
                        else {
                            lstrbufferptr = Convert.ToInt32(lstrbufferptr - layout.DayStatsBufferField[ConstantTable.GetInt(15888)]);
                        }
                    }
                    // The summary is added only after every record has parsed. An exception
                    // partway through discards it entirely.
                    TridDayList.Add(tridDaySummary);
                }
                catch {
                    ErrorCode = (ERROR_CODES) ConstantTable.GetInt(15896);
                }
            }
            // Hourly statistics repeat the daily procedure with their own count, index and buffer
            // fields. The day-stats flag bits are not applied here.
            tridDaySummaryHourly = new TridDaySummary();
            tridDaySummaryHourly.NumberDayStats = RawData[Convert.ToInt32(layout.HourlyStatsCountField[ConstantTable.GetInt(15900)])];
            if (tridDaySummaryHourly.NumberDayStats > ConstantTable.GetInt(15904))
            {
                tridDaySummaryHourly.NumberDayStats = (ushort)ConstantTable.GetInt(15908);
            }
            // Unlike the daily block, a hourly count over the limit returns immediately, so no
            // hourly summary is added and later steps are skipped.
            if (tridDaySummaryHourly.NumberDayStats > ConstantTable.GetInt(15912))
            {
                ErrorCode = (ERROR_CODES)ConstantTable.GetInt(15916);
                return;
            }
            if (tridDaySummaryHourly.NumberDayStats > ConstantTable.GetInt(15920))
            {
                try
                {
                    byte bStatSize = RawData[Convert.ToInt32(layout.HourlyStatsIndexField[ConstantTable.GetInt(15924)])];
                    if (bStatSize > ConstantTable.GetInt(15928))
                        bStatSize = (byte)ConstantTable.GetInt(15932);
                    int lstrbufferptr = Convert.ToInt32(layout.HourlyStatsBufferField[ConstantTable.GetInt(15936)] + Convert.ToUInt32(bStatSize * layout.HourlyStatsBufferField[ConstantTable.GetInt(15940)]));
                    // The step is added through an explicit ushort cast; the bound is the clamped
                    // byte count, so the counter cannot overflow.
                    for (ushort count = (ushort)ConstantTable.GetInt(15944); count < tridDaySummaryHourly.NumberDayStats; count = (ushort)(count + ConstantTable.GetInt(16104)))
                    {
                        SENSOR_SCALE sUnits = (SENSOR_SCALE) ConstantTable.GetInt(15948);
                        if (daflags.HasFlag((DACONTROL_FLAGS)ConstantTable.GetInt(15952)))
                            sUnits = (SENSOR_SCALE)ConstantTable.GetInt(15956);
                        // Chosen the same way as the daily battery-check mode, but from its own
                        // table entries, so the two blocks can differ.
                        bool bHourlyBatCheck = RevisionMajor > ConstantTable.GetInt(15960) ? ConstantTable.GetInt(15968) != 0 : FirmwareVersion == ConstantTable.GetInt(15964);
                        // Hourly records are read with their own table-given length; running past
                        // the buffer end is caught below.
                        TridDayStats tmp = ByteUtilities.ParseDayStats(RawData.GetRange(lstrbufferptr, ConstantTable.GetInt(15972)).ToArray(), bHourlyBatCheck);
                        //Adjust the Period Min and Max...
                        if (ConstantTable.GetDouble(15976) != tmp.PeriodMaxTemp)
                        {
                            // Same sentinel guard and unit conversion as the daily block, using
                            // the hourly table entries.
                            if (ConstantTable.GetDouble(15984) != tmp.PeriodMaxTemp)
                            {
                                if (SelectedScale != (SENSOR_SCALE)ConstantTable.GetInt(15992) && sUnits == (SENSOR_SCALE)ConstantTable.GetInt(15996))
                                {
                                    tmp.PeriodMaxTemp = ScaleConversion.ConvertScale(tmp.PeriodMaxTemp, (SENSOR_SCALE)ConstantTable.GetInt(16000), SelectedScale, (short)ConstantTable.GetInt(16004));
                                }
                                if (SelectedScale != (SENSOR_SCALE)ConstantTable.GetInt(16008) && sUnits == (SENSOR_SCALE)ConstantTable.GetInt(16012))
                                {
                                    tmp.PeriodMaxTemp = ScaleConversion.ConvertScale(tmp.PeriodMaxTemp, (SENSOR_SCALE)ConstantTable.GetInt(16016), SelectedScale, (short)ConstantTable.GetInt(16020));
                                }
                            }
                        }
                        if (ConstantTable.GetDouble(16024) != tmp.PeriodMinTemp)
                        {
                            if (ConstantTable.GetDouble(16032) != tmp.PeriodMinTemp)
                            {
                                if (SelectedScale != (SENSOR_SCALE)ConstantTable.GetInt(16040) && sUnits == (SENSOR_SCALE)ConstantTable.GetInt(16044))
                                {
                                    tmp.PeriodMinTemp = ScaleConversion.ConvertScale(tmp.PeriodMinTemp, (SENSOR_SCALE)ConstantTable.GetInt(16048), SelectedScale, (short)ConstantTable.GetInt(16052));
                                }
                                if (SelectedScale != (SENSOR_SCALE)ConstantTable.GetInt(16056) && sUnits == (SENSOR_SCALE)ConstantTable.GetInt(16060))
                                {
                                    tmp.PeriodMinTemp = ScaleConversion.ConvertScale(tmp.PeriodMinTemp, (SENSOR_SCALE)ConstantTable.GetInt(16064), SelectedScale, (short)ConstantTable.GetInt(16068));
                                }
                            }
                        }

                        // Swap-summary bits mark hourly records exactly as they mark daily ones,
                        // with the same bit index per record.
                        if (SupportsExtendedStatus())
                        {
                            if (productInfo.SmartProbes.Count > ConstantTable.GetInt(16072))
                            {
                                if (ByteUtilities.IsBitSet(productInfo.SmartProbes[ConstantTable.GetInt(16076)].SwapSummary, (int)count))
                                {
                                    tmp.MinAttributes |= (READING_ATTRIBUTES)ConstantTable.GetInt(16080);
                                    tmp.MaxAttributes |= (READING_ATTRIBUTES)ConstantTable.GetInt(16084);
                                }
                            }
                        }

                        tridDaySummaryHourly.DayStats.Add(tmp);
                        // Same backward walk with wrap-around at the base, using the hourly
                        // buffer's stride and table factor.
                        if (lstrbufferptr == Convert.ToInt32(layout.HourlyStatsBufferField[ConstantTable.GetInt(16088)]))
                        {
                            lstrbufferptr = Convert.ToInt32(lstrbufferptr + (uint)((int)layout.HourlyStatsBufferField[ConstantTable.GetInt(16092)] * ConstantTable.GetInt(16096)));
                        }
                        else
                        {
                            lstrbufferptr = Convert.ToInt32(lstrbufferptr - layout.HourlyStatsBufferField[ConstantTable.GetInt(16100)]);
                        }
                    }
                    // The hourly summary is appended after the daily one, when that one exists, so
                    // list order tells the two apart.
                    TridDayList.Add(tridDaySummaryHourly);
                }
                catch
                {
                    // Any exception in the hourly block replaces whatever ErrorCode the daily
                    // block left.
                    ErrorCode = (ERROR_CODES)ConstantTable.GetInt(16108);
                }
            }
        }

        /// <summary>
        /// Fills productInfo with fixed defaults instead of reading the buffer. It also overwrites
        /// the decoder's own RevisionMajor and LogSize, which affects later battery-check choices
        /// in ApplyProductInfo.
        /// </summary>
        protected override void PopulateProductInfo(ref ProductInfo productInfo) {
			RevisionMajor = (ushort) ConstantTable.GetInt(16112);
			LogSize = (uint) ConstantTable.GetInt(16116);
			// Both sensors copy their rated, limit, alert and threshold values from UpperTempLimit
			// and LowerTempLimit, truncated toward zero by the int casts.
			ProductSensor productSensor = new ProductSensor();
			productSensor.DeviceType = (SENSOR_TYPE) ConstantTable.GetInt(16120);
			productSensor.Identifier = (ushort) ConstantTable.GetInt(16124);
			productSensor.SensorGroup = (ushort) ConstantTable.GetInt(16128);
			productSensor.NumDecimalPoints = (short) ConstantTable.GetInt(16132);
			productSensor.MaxConsecAlertDelay = (ushort) ConstantTable.GetInt(16136);
			productSensor.MaxNonConsecAlertDelay = (ushort) ConstantTable.GetInt(16140);
			productSensor.MeasurementUnits = (SENSOR_SCALE) ConstantTable.GetInt(16144);
			productSensor.UpperRated = (int) UpperTempLimit;
			productSensor.LowerRated = (int) LowerTempLimit;
			productSensor.UpperLimit = (int) UpperTempLimit;
			productSensor.LowerLimit = (int) LowerTempLimit;
			productSensor.SensorFlags = (SENSOR_FLAGS) ConstantTable.GetInt(16148);
			productSensor.UpperAlert = (int) UpperTempLimit;
			productSensor.LowerAlert = (int) LowerTempLimit;
			// AlertControl is ORed, so any bits the new sensor already carries are kept.
			productSensor.AlertControl[ConstantTable.GetInt(16152)] |= (ALERT_CONTROL) ConstantTable.GetInt(16156);
			productSensor.AlertThreshold[ConstantTable.GetInt(16160)] = (int) UpperTempLimit;
			productSensor.AlertThreshold[ConstantTable.GetInt(16164)] = (int) LowerTempLimit;
			// Sensors is cleared before the first sensor is added, so repeated calls leave exactly
			// two entries instead of accumulating.
			productInfo.Sensors.Clear();
			productInfo.Sensors.Add(productSensor);
			ProductSensor sensor = new ProductSensor();
			sensor.DeviceType = (SENSOR_TYPE) ConstantTable.GetInt(16168);
			sensor.Identifier = (ushort) ConstantTable.GetInt(16172);
			sensor.SensorGroup = (ushort) ConstantTable.GetInt(16176);
			sensor.NumDecimalPoints = (short) ConstantTable.GetInt(16180);
			sensor.MaxConsecAlertDelay = (ushort) ConstantTable.GetInt(16184);
			sensor.MaxNonConsecAlertDelay = (ushort) ConstantTable.GetInt(16188);
			sensor.MeasurementUnits = (SENSOR_SCALE) ConstantTable.GetInt(16192);
			sensor.UpperRated = (int) UpperTempLimit;
			sensor.LowerRated = (int) LowerTempLimit;
			sensor.UpperLimit = (int) UpperTempLimit;
			sensor.LowerLimit = (int) LowerTempLimit;
			sensor.SensorFlags = (SENSOR_FLAGS) ConstantTable.GetInt(16196);
			sensor.UpperAlert = (int) UpperTempLimit;
			sensor.LowerAlert = (int) LowerTempLimit;
			sensor.AlertControl[ConstantTable.GetInt(16200)] |= (ALERT_CONTROL) ConstantTable.GetInt(16204);
			sensor.AlertThreshold[ConstantTable.GetInt(16208)] = (int) UpperTempLimit;
			sensor.AlertThreshold[ConstantTable.GetInt(16212)] = (int) LowerTempLimit;
			productInfo.Sensors.Add(sensor);
			// Secondary alert tables are rebuilt through their factories with table-given
			// arguments, replacing any earlier contents.
			productInfo.AlertControl2 = AlertControlTable.Create(ConstantTable.GetInt(16216));
			productInfo.AlertDelay2 = AlertDelayTable.Create(ConstantTable.GetInt(16220));
			productInfo.AlertThreshold2 = AlertThresholdTable.Create(ConstantTable.GetInt(16224));
			// Identity and size limits are copied from the decoder's inherited properties rather
			// than from the buffer.
			productInfo.DeviceType = DeviceID;
			productInfo.DeviceModel = DeviceModel;
			productInfo.ProductID = ProductName;
			productInfo.MaxChannelInfo = ChannelInfoBytes;
			productInfo.MaxUserInfo = UserInfoBytes;
			productInfo.MaxPassword = PasswordBytes;
			productInfo.MaxDurationLimit = (uint) ConstantTable.GetInt(16228);
			productInfo.MaxStartDelay = (uint) ConstantTable.GetInt(16232);
			productInfo.MinLogInterval = MinLogInterval;
			productInfo.MaxLogInterval = MaxLogInterval;
			productInfo.MaxRecordDelay = MaxRecordDelay;
			productInfo.MaxReadings = (uint) ConstantTable.GetInt(16236);
			productInfo.NumReadingsConfig = (uint) ConstantTable.GetInt(16240);
			productInfo.MaxNumberSensors = (ushort) ConstantTable.GetInt(16244);
			productInfo.Battery = (ushort) ConstantTable.GetInt(16248);
			productInfo.BatteryVoltage = (ushort) ConstantTable.GetInt(16252);
			productInfo.DaysRemainLife = ConstantTable.GetInt(16256);
			productInfo.LogInterval = (uint) ConstantTable.GetInt(16260);
			productInfo.StartMethod = (START_METHOD) ConstantTable.GetInt(16264);
			productInfo.StartMethodSupported = (START_METHOD) ConstantTable.GetInt(16268);
			productInfo.DeviceFlags = (DEVICE_FLAGS) ConstantTable.GetInt(16272);
			productInfo.ExtraFlags = (EXTRA_FLAGS) ConstantTable.GetInt(16276);
			productInfo.AlertControl[ConstantTable.GetInt(16280)] = (ALERT_CONTROL) ConstantTable.GetInt(16284);
			// Product-level alert thresholds are stored as doubles, unlike the sensors' int
			// thresholds.
			productInfo.AlertThreshold[ConstantTable.GetInt(16288)] = ConstantTable.GetDouble(16292);
			productInfo.AlertThreshold[ConstantTable.GetInt(16300)] = ConstantTable.GetDouble(16304);
			// A new PDFInfo replaces any earlier one before its three fields are set.
			productInfo.PDFInfo = new PDFInfo();
			productInfo.PDFInfo.FileControl = (USB_FILE_CONTROL) ConstantTable.GetInt(16312);
			productInfo.PDFInfo.PDFExtraFlags = (PDF_EXTRA_FLAGS) ConstantTable.GetInt(16316);
			productInfo.PDFInfo.PDFLanguage = (uint) ConstantTable.GetInt(16320);
			// ApplyReadingsConfig runs last, so it sees every default set above and can override
			// them.
			ApplyReadingsConfig(ref productInfo);
        }

        /// <summary>
        /// Writes productInfo.NetworkInfo into the buffer, using the same byte orders
        /// RefreshProductInfo reads. The two report intervals are written before the early-return
        /// test, so they are stored even when the rest is skipped.
        /// </summary>
        internal override void LogProductInfo(TableInitializer layout, ProductInfo productInfo) {
            // UInt32ToBytes gets a table-driven boolean, and the result is then reversed, matching
            // the reversed read in RefreshProductInfo.
            WriteBytes(layout.ReportIntervalField[ConstantTable.GetInt(16324)], ByteUtilities.ReverseBytes(ByteUtilities.UInt32ToBytes((uint) productInfo.NetworkInfo.ReportInterval, ConstantTable.GetInt(16328) != 0)));
            WriteBytes(layout.ReportIntervalBatteryField[ConstantTable.GetInt(16332)], ByteUtilities.ReverseBytes(ByteUtilities.UInt32ToBytes((uint) productInfo.NetworkInfo.ReportIntervalBattery, ConstantTable.GetInt(16336) != 0)));
            // When the first WPA setting exists and uses a table-given auth method, the method
            // stops here. The remaining network fields, WPA slots, count byte and framed payload
            // are then not written.
            if (productInfo.NetworkInfo.WPASettings.Count > ConstantTable.GetInt(16340) &&
                productInfo.NetworkInfo.WPASettings[ConstantTable.GetInt(16344)].AuthMethod == (WIFI_AUTH_METHOD) ConstantTable.GetInt(16348)) {
                return;
            }
            // A table flag is ORed into NetWorkConfig before it is written, so the stored value
            // always carries that bit.
            productInfo.NetworkInfo.NetWorkConfig |= (NETWORK_FLAGS) ConstantTable.GetInt(16352);
            WriteBytes(layout.NetworkConfigField[ConstantTable.GetInt(16356)], ByteUtilities.ReverseBytes(ByteUtilities.UInt32ToBytes((uint) (int) productInfo.NetworkInfo.NetWorkConfig, ConstantTable.GetInt(16360) != 0)));
            // Address fields are written unreversed, mirroring the unreversed reads.
            WriteBytes(layout.IPAddressField[ConstantTable.GetInt(16364)], ByteUtilities.UInt32ToBytes(productInfo.NetworkInfo.IPAddress, ConstantTable.GetInt(16368) != 0));
            WriteBytes(layout.NetMaskField[ConstantTable.GetInt(16372)], ByteUtilities.UInt32ToBytes(productInfo.NetworkInfo.NetMask, ConstantTable.GetInt(16376) != 0));
            WriteBytes(layout.GatewayField[ConstantTable.GetInt(16380)], ByteUtilities.UInt32ToBytes(productInfo.NetworkInfo.Gateway, ConstantTable.GetInt(16384) != 0));
            WriteBytes(layout.PrimaryDnsField[ConstantTable.GetInt(16388)], ByteUtilities.UInt32ToBytes(productInfo.NetworkInfo.PrimaryDNS, ConstantTable.GetInt(16392) != 0));
            WriteBytes(layout.AlternateDnsField[ConstantTable.GetInt(16396)], ByteUtilities.UInt32ToBytes(productInfo.NetworkInfo.AlternateDNS, ConstantTable.GetInt(16400) != 0));
            WriteBytes(layout.MtuField[ConstantTable.GetInt(16404)], ByteUtilities.ReverseBytes(ByteUtilities.UInt32ToBytes(productInfo.NetworkInfo.MTU, ConstantTable.GetInt(16408) != 0)));
            WriteBytes(layout.AlternateKey1Field[ConstantTable.GetInt(16412)], ByteUtilities.ReverseBytes(ByteUtilities.UInt32ToBytes(productInfo.NetworkInfo.AlternateKey1, ConstantTable.GetInt(16416) != 0)));
            WriteBytes(layout.AlternateKey2Field[ConstantTable.GetInt(16420)], ByteUtilities.ReverseBytes(ByteUtilities.UInt32ToBytes(productInfo.NetworkInfo.AlternateKey2, ConstantTable.GetInt(16424) != 0)));
            WriteBytes(layout.AlternateKey3Field[ConstantTable.GetInt(16428)], ByteUtilities.ReverseBytes(ByteUtilities.UInt32ToBytes(productInfo.NetworkInfo.AlternateKey3, ConstantTable.GetInt(16432) != 0)));
            WriteBytes(layout.AlternateKey4Field[ConstantTable.GetInt(16436)], ByteUtilities.ReverseBytes(ByteUtilities.UInt32ToBytes(productInfo.NetworkInfo.AlternateKey4, ConstantTable.GetInt(16440) != 0)));
            WriteBytes(layout.DefaultRoundsField[ConstantTable.GetInt(16444)], ByteUtilities.ReverseBytes(ByteUtilities.UInt32ToBytes((uint) productInfo.NetworkInfo.DefaultRounds, ConstantTable.GetInt(16448) != 0)));
            WriteBytes(layout.WifiPowerField[ConstantTable.GetInt(16452)], ByteUtilities.ReverseBytes(ByteUtilities.UInt32ToBytes((uint) productInfo.NetworkInfo.WifiPower, ConstantTable.GetInt(16456) != 0)));
            WriteBytes(layout.ServerPortField[ConstantTable.GetInt(16460)], ByteUtilities.ReverseBytes(ByteUtilities.UInt32ToBytes(productInfo.NetworkInfo.LTServerPort, ConstantTable.GetInt(16464) != 0)));
            // Strings as long as the field entry or longer are cut to the entry minus a table
            // amount before the terminator byte is appended. The same steps repeat for each text
            // field below.
            if (productInfo.NetworkInfo.LTServerURL.Length >= layout.ServerUrlField[ConstantTable.GetInt(16468)]) {
                productInfo.NetworkInfo.LTServerURL = productInfo.NetworkInfo.LTServerURL.Substring(ConstantTable.GetInt(16472), (int) layout.ServerUrlField[ConstantTable.GetInt(16476)] - ConstantTable.GetInt(16480));
            }
            // Encoding.ASCII replaces characters outside ASCII with '?', so non-ASCII text does
            // not round-trip.
            List<byte> bytes = new List<byte>(Encoding.ASCII.GetBytes(productInfo.NetworkInfo.LTServerURL));
            bytes.Add((byte) ConstantTable.GetInt(16484));
            WriteBytes(layout.ServerUrlField[ConstantTable.GetInt(16488)], bytes.ToArray());
            if (productInfo.NetworkInfo.ServerUserName.Length >= layout.ServerUserNameField[ConstantTable.GetInt(16492)]) {
                productInfo.NetworkInfo.ServerUserName = productInfo.NetworkInfo.ServerUserName.Substring(ConstantTable.GetInt(16496), (int) layout.ServerUserNameField[ConstantTable.GetInt(16500)] - ConstantTable.GetInt(16504));
            }
            bytes = new List<byte>(Encoding.ASCII.GetBytes(productInfo.NetworkInfo.ServerUserName));
            bytes.Add((byte) ConstantTable.GetInt(16508));
            WriteBytes(layout.ServerUserNameField[ConstantTable.GetInt(16512)], bytes.ToArray());
            if (productInfo.NetworkInfo.ServerPassword.Length >= layout.ServerPasswordField[ConstantTable.GetInt(16516)]) {
                productInfo.NetworkInfo.ServerPassword = productInfo.NetworkInfo.ServerPassword.Substring(ConstantTable.GetInt(16520), (int) layout.ServerPasswordField[ConstantTable.GetInt(16524)] - ConstantTable.GetInt(16528));
            }
            bytes = new List<byte>(Encoding.ASCII.GetBytes(productInfo.NetworkInfo.ServerPassword));
            bytes.Add((byte) ConstantTable.GetInt(16532));
            WriteBytes(layout.ServerPasswordField[ConstantTable.GetInt(16536)], bytes.ToArray());
            if (productInfo.NetworkInfo.ServerID.Length >= layout.ServerIdField[ConstantTable.GetInt(16540)]) {
                productInfo.NetworkInfo.ServerID = productInfo.NetworkInfo.ServerID.Substring(ConstantTable.GetInt(16544), (int) layout.ServerIdField[ConstantTable.GetInt(16548)] - ConstantTable.GetInt(16552));
            }
            bytes = new List<byte>(Encoding.ASCII.GetBytes(productInfo.NetworkInfo.ServerID));
            bytes.Add((byte) ConstantTable.GetInt(16556));
            WriteBytes(layout.ServerIdField[ConstantTable.GetInt(16560)], bytes.ToArray());
            if (productInfo.NetworkInfo.UpdatePath.Length >= layout.UpdatePathField[ConstantTable.GetInt(16564)]) {
                productInfo.NetworkInfo.UpdatePath = productInfo.NetworkInfo.UpdatePath.Substring(ConstantTable.GetInt(16568), (int) layout.UpdatePathField[ConstantTable.GetInt(16572)] - ConstantTable.GetInt(16576));
            }
            bytes = new List<byte>(Encoding.ASCII.GetBytes(productInfo.NetworkInfo.UpdatePath));
            bytes.Add((byte) ConstantTable.GetInt(16580));
            WriteBytes(layout.UpdatePathField[ConstantTable.GetInt(16584)], bytes.ToArray());
            // loffset counts slots actually written and is kept apart from counter. A setting that
            // writes nothing then leaves no slot gap, though the next setting reuses its slot.
            int loffset = ConstantTable.GetInt(16588);
            // Same version-byte read as RefreshProductInfo. On zero, the default is used and a
            // value is written back through WriteUShort.
            short sWifiSettingsVersion = RawData[(int) (short) layout.WifiSettingsVersionField[ConstantTable.GetInt(16592)]];
            if (sWifiSettingsVersion == 0) {
                sWifiSettingsVersion = (short) ConstantTable.GetInt(16596);
                WriteUShort(layout.WifiSettingsVersionField[ConstantTable.GetInt(16600)], (ushort) ConstantTable.GetInt(16604), ConstantTable.GetInt(16608) != 0);
            }
            if (sWifiSettingsVersion < ConstantTable.GetInt(16612)) {
				productInfo.NetworkInfo.WifiSettingsVersion = (WIFI_SETTINGS_VERSION) ConstantTable.GetInt(16616);
				// The loop stops early when counter reaches a table value, capping how many
				// settings can be written.
				for (int counter = ConstantTable.GetInt(16620); counter < productInfo.NetworkInfo.WPASettings.Count; counter += ConstantTable.GetInt(16800)) {
					if (counter == ConstantTable.GetInt(16624)) {
						break;
					}
					WPASetting s = productInfo.NetworkInfo.WPASettings[counter];
					// A setting with an SSID, no password and a PSK of the expected table length
					// is written as stored. This keeps a previously derived PSK without
					// recomputing it.
					if (s.SSID.Length > ConstantTable.GetInt(16628)) {
						if (s.Password.Length == 0) {
							if ((int) ArrayHelper.GetLength(s.WpaPsk) == ConstantTable.GetInt(16632)) {
								if (s.SSID.Length >= layout.SsidField[ConstantTable.GetInt(16636)]) {
									s.SSID = s.SSID.Substring(ConstantTable.GetInt(16640), (int) layout.SsidField[ConstantTable.GetInt(16644)] - ConstantTable.GetInt(16648));
								}
								bytes = new List<byte>(Encoding.ASCII.GetBytes(s.SSID));
								bytes.Add((byte) ConstantTable.GetInt(16652));
								WriteBytes((uint) (layout.SsidField[ConstantTable.GetInt(16656)] + ((layout.SsidField[ConstantTable.GetInt(16660)] + layout.WpaPskField[ConstantTable.GetInt(16664)]) * loffset)), bytes.ToArray());
								// The PSK goes right after the SSID area of the same slot, at the
								// same stride RefreshProductInfo reads from.
								WriteBytes((uint) (layout.SsidField[ConstantTable.GetInt(16668)] + ((layout.SsidField[ConstantTable.GetInt(16672)] + layout.WpaPskField[ConstantTable.GetInt(16676)]) * loffset + layout.SsidField[ConstantTable.GetInt(16680)])), s.WpaPsk);
								loffset += ConstantTable.GetInt(16684);
								continue;
							}
						}
					}
					// Any other setting with an SSID has its SSID truncated first. The PSK derived
					// next therefore matches the SSID actually stored.
					if (s.SSID.Length > ConstantTable.GetInt(16688)) {
						if (s.SSID.Length >= layout.SsidField[ConstantTable.GetInt(16692)]) {
							s.SSID = s.SSID.Substring(ConstantTable.GetInt(16696), (int) layout.SsidField[ConstantTable.GetInt(16700)] - ConstantTable.GetInt(16704));
						}
						// A password present is cut to a table maximum length and run through
						// ComputeWpaPsk with the SSID to produce the stored key.
						if (s.Password.Length > ConstantTable.GetInt(16708)) {
							if (s.Password.Length > ConstantTable.GetInt(16712)) {
								s.Password = s.Password.Substring(ConstantTable.GetInt(16716), ConstantTable.GetInt(16720));
							}
							s.WpaPsk = ByteUtilities.ComputeWpaPsk(s.Password, s.SSID);
						}
						else if (productInfo.NetworkInfo.WpaPskEmpty()) {
							s.WpaPsk = ByteArrayFactory.Create(ConstantTable.GetInt(16724));
						}
						else {
							s.WpaPsk = productInfo.NetworkInfo.WPASettings[ConstantTable.GetInt(16728)].WpaPsk;
						}
						bytes = new List<byte>(Encoding.ASCII.GetBytes(s.SSID));
						bytes.Add((byte) ConstantTable.GetInt(16732));
						WriteBytes((uint) (layout.SsidField[ConstantTable.GetInt(16736)] + ((layout.SsidField[ConstantTable.GetInt(16740)] + layout.WpaPskField[ConstantTable.GetInt(16744)]) * loffset)), bytes.ToArray());
						WriteBytes((uint) (layout.SsidField[ConstantTable.GetInt(16748)] + ((layout.SsidField[ConstantTable.GetInt(16752)] + layout.WpaPskField[ConstantTable.GetInt(16756)]) * loffset + layout.SsidField[ConstantTable.GetInt(16760)])), s.WpaPsk);
						loffset += ConstantTable.GetInt(16764);
					}
					else if (s.SSID.Length == 0) {
						if (s.Password.Length == 0) {
							bytes = new List<byte>(ByteArrayFactory.Create(ConstantTable.GetInt(16768)));
							WriteBytes((uint) (layout.SsidField[ConstantTable.GetInt(16772)] + ((layout.SsidField[ConstantTable.GetInt(16776)] + layout.WpaPskField[ConstantTable.GetInt(16780)]) * loffset)), bytes.ToArray());
							WriteBytes((uint) (layout.SsidField[ConstantTable.GetInt(16784)] + ((layout.SsidField[ConstantTable.GetInt(16788)] + layout.WpaPskField[ConstantTable.GetInt(16792)]) * loffset + layout.SsidField[ConstantTable.GetInt(16796)])), s.WpaPsk);
						}
					}
				}
			}
            else if (sWifiSettingsVersion == ConstantTable.GetInt(16804)) {
                bool ibTmp = productInfo.NetworkInfo.WriteWpaSettings(layout, AccumulatedData);
            }
            // The count byte is set from WPASettings.Count and cast to byte, so counts above 255
            // wrap.
            SetByte(layout.WpaCountField[ConstantTable.GetInt(16808)], (byte) productInfo.NetworkInfo.WPASettings.Count);
            // The framed payload is built and written last, after every field write above.
            WriteBytes(layout.FramedPayloadField[ConstantTable.GetInt(16812)], GetFramedPayload(layout, ConstantTable.GetInt(16816) != 0));
        }

        /// <summary>
        /// The override has an empty body, so calling it through this decoder leaves productInfo
        /// unchanged.
        /// </summary>
        protected override void FillAlertSettings(TableInitializer layout, ref ProductInfo productInfo) {
        }
    }
}
