/*
 * Fills a ProductInfo record with this logger's fixed capabilities and defaults, and overrides
 * device-specific steps of the base class for status, command flags, transfer limits, sensor block
 * writes, alert settings and an error query. Most values come from ConstantTable and StringTable
 * lookups by key. The rest come from inherited properties such as temperature limits, buffer sizes
 * and log-interval bounds. Most overrides write through SetByte or WriteUShort at offsets taken
 * from a TableInitializer record. WriteRegisters and ReadErrorCode talk to a PortDriver, and
 * SupportsExtendedStatus decides by product ID whether SendCommandByte writes anything.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DraveFen.SDK.DraveFenIO;
using FTD2XX_NET;
using System.Windows.Forms;

namespace Calibration 
{
    internal abstract partial class AlertConfigurator : BranchInstruction
    {


        #region Implementation of Abstract Functions

        /// <summary>
        ///   Set the product related variables
        /// </summary>
        protected override void PopulateProductInfo(ref ProductInfo macReset)
        {
            {

                // Each field below is either a ConstantTable value cast to the field's type or an
                // inherited property, so changing a default means changing the table entry under
                // that key.
                RevisionMajor = (ushort)ConstantTable.GetInt32(71328);

                ProductSensor sensor = new ProductSensor();
                sensor.DeviceType = (SENSOR_TYPE)ConstantTable.GetInt32(71332);
                sensor.Identifier = (ushort)ConstantTable.GetInt32(71336);
                sensor.NumDecimalPoints = (short)ConstantTable.GetInt32(71340);
                sensor.MaxConsecAlertDelay = (ushort)ConstantTable.GetInt32(71344);
                sensor.MaxNonConsecAlertDelay = (ushort)ConstantTable.GetInt32(71348);
                sensor.MeasurementUnits = (SENSOR_SCALE)ConstantTable.GetInt32(71352);
                // The rated range and the allowed limits are set from the same pair of temperature
                // limits, so they are identical.
                sensor.UpperRated = (int)this.UpperTempLimit;
                sensor.LowerRated = (int)this.LowerTempLimit;
                sensor.UpperLimit = (int)this.UpperTempLimit;
                sensor.LowerLimit = (int)this.LowerTempLimit;
                sensor.SensorFlags = (SENSOR_FLAGS)ConstantTable.GetInt32(71356);

                sensor.UpperAlert = ConstantTable.GetDouble(71360);
                sensor.LowerAlert = ConstantTable.GetDouble(71368);

                // The list is cleared before the add, so the record always ends up describing
                // exactly one sensor, even if the caller passed one that already had entries.
                macReset.Sensors.Clear();
                macReset.Sensors.Add(sensor);
                macReset.DeviceType = this.DeviceID;
                macReset.DeviceModel = this.DeviceModel;
                macReset.ProductID = this.ProductName;
                macReset.MaxChannelInfo = this.ChannelInfoBytes;
                macReset.MaxUserInfo = this.UserInfoBytes;
                macReset.MaxPassword = this.PasswordBytes;
                macReset.MaxDurationLimit = (uint)ConstantTable.GetInt32(71376);
                macReset.MaxStartDelay = (uint)ConstantTable.GetInt32(71380);
                macReset.MinLogInterval = this.MinLogInterval;
                macReset.MaxLogInterval = this.MaxLogInterval;
                macReset.MaxRecordDelay = this.MaxRecordDelay;
                // Reserves part of the log buffer: a proportional share (buffer times one table
                // value, integer-divided by another) plus a fixed table count. For instance, a
                // 1000 buffer with a ratio of 1/10 and a fixed part of 5 gives 1000 - (100 + 5) =
                // 895. A zero divisor throws, and Convert.ToUInt32 throws on a negative product.
                macReset.MaxReadings = LogBufferSize - (Convert.ToUInt32(Convert.ToUInt32(LogBufferSize * ConstantTable.GetInt32(71384)) / Convert.ToUInt32(ConstantTable.GetInt32(71388))) + Convert.ToUInt32(ConstantTable.GetInt32(71392)));
                // The slots given defaults here are chosen by table keys as well, so which alert
                // gets the control value and which thresholds are set depends on those entries.
                macReset.AlertControl[ConstantTable.GetInt32(71396)] = (ALERT_CONTROL)ConstantTable.GetInt32(71400);
                macReset.AlertThreshold[ConstantTable.GetInt32(71404)] = ConstantTable.GetDouble(71408);
                macReset.AlertThreshold[ConstantTable.GetInt32(71416)] = ConstantTable.GetDouble(71420);
                macReset.NumReadingsConfig = (uint)ConstantTable.GetInt32(71428);
                macReset.MaxNumberSensors = (ushort)ConstantTable.GetInt32(71432);
                macReset.Battery = (ushort)ConstantTable.GetInt32(71436);
                macReset.BatteryVoltage = (ushort)ConstantTable.GetInt32(71440);
                macReset.DaysRemainLife = ConstantTable.GetInt32(71444);
                macReset.Version = StringTable.GetString(11353);
                macReset.LogInterval = (uint)ConstantTable.GetInt32(71448);
                macReset.StartMethod = (START_METHOD)ConstantTable.GetInt32(71452);
                macReset.StartMethodSupported = (START_METHOD)ConstantTable.GetInt32(71456);
                macReset.DeviceFlags = (DEVICE_FLAGS)ConstantTable.GetInt32(71460);
                macReset.ExtraFlags = (EXTRA_FLAGS)ConstantTable.GetInt32(71464);

                // These are ORed onto the value set just above, so the bits accumulate rather than
                // replace each other.
                macReset.ExtraFlags |= (EXTRA_FLAGS)ConstantTable.GetInt32(71468);
                macReset.ExtraFlags |= (EXTRA_FLAGS)ConstantTable.GetInt32(71472);
                macReset.ExtraFlags |= (EXTRA_FLAGS)ConstantTable.GetInt32(71476);

                macReset.DayAlarmControl = (byte)ConstantTable.GetInt32(71480);
                // Unlike the other fields, ProbeStatus is ORed, so bits already set in the
                // caller's record survive.
                macReset.ProbeStatus |= (byte)ConstantTable.GetInt32(71484);
            }
            // This runs after every default is in place, so anything ApplyReadingsConfig sets on
            // macReset takes precedence over the values above.
            this.ApplyReadingsConfig(ref macReset);
        }

        #endregion Implementation of Abstract Functions

        #region Overriding Functions
     
        /// <summary>
        /// Only for format versions at or above a table threshold, it reads a status byte from
        /// RawData, ORs in a table mask and writes the byte back, keeping its existing bits. Older
        /// formats are untouched. The same fixed code is returned on both paths.
        /// </summary>
        internal override ERROR_CODES GetErrorCode(TableInitializer deviceRecord)
        {
            if (FormatVersion >= ConstantTable.GetInt32(71488))
            {
                PermissionFlags2 logStatus = (PermissionFlags2)RawData[Convert.ToInt32(deviceRecord.StatusOffsets[ConstantTable.GetInt32(71492)])];
                logStatus |= (PermissionFlags2)ConstantTable.GetInt32(71496);
                SetByte(deviceRecord.StatusOffsets[ConstantTable.GetInt32(71500)], (byte)logStatus);
            }
            return (ERROR_CODES)ConstantTable.GetInt32(71504);
        }

        /// <summary>
        /// The flag byte is written only when none of the masked bits are set and the product
        /// supports extended status. Otherwise nothing is written, and the same fixed code is
        /// returned.
        /// </summary>
        internal override ERROR_CODES SendCommandByte(TableInitializer deviceRecord, byte flagByte)
        {
            if ((flagByte & ConstantTable.GetInt32(71508)) == 0)
            {
                if(SupportsExtendedStatus()) SetByte(deviceRecord.FlagOffsets[ConstantTable.GetInt32(71512)], flagByte);
            }
            return (ERROR_CODES)ConstantTable.GetInt32(71516);
        }

        /// <summary>
        /// Sets the per-transfer send and receive sizes back to their table defaults.
        /// </summary>
        internal override void ResetLimits()
        {
            MaxTransmit = (byte)ConstantTable.GetInt32(71520);
            MaxReceive = (byte)ConstantTable.GetInt32(71524);
        }

        /// <summary>
        /// Sends two regions of the sensors buffer, one per block, each written at its own start
        /// address. Each slice length is two offset entries summed minus the start, so the slice
        /// runs from the start up to that computed end.
        /// </summary>
        internal override void WriteRegisters(PortDriver l_device, TableInitializer deviceRecord, List<byte> sensors )
        {
            // read the first sensor here
            List<byte> lcl_data = new List<byte>();
            lcl_data.AddRange(SliceBuffer(deviceRecord.FirstSensorStart[ConstantTable.GetInt32(71528)], deviceRecord.FirstSensorOffsets[ConstantTable.GetInt32(71532)] + deviceRecord.FirstSensorOffsets[ConstantTable.GetInt32(71536)] - deviceRecord.FirstSensorStart[ConstantTable.GetInt32(71540)], sensors));

            // A failed block write is kept in ErrorCode, which Transfer returns to the caller.
            ERROR_CODES rv = ReadBlock(l_device, lcl_data, deviceRecord.FirstSensorStart[ConstantTable.GetInt32(71544)]);
            // Only a failure overwrites ErrorCode. The second block is still sent after the first
            // fails, and if both fail the second failure's code is the one kept.
            if (rv != ERROR_CODES.SUCCESS) ErrorCode = rv;
            // Cleared so the second block does not carry the first block's bytes in front of it.
            lcl_data.Clear();
            lcl_data.AddRange(SliceBuffer(deviceRecord.SecondSensorStart[ConstantTable.GetInt32(71548)], deviceRecord.SecondSensorOffsets[ConstantTable.GetInt32(71552)] + deviceRecord.SecondSensorOffsets[ConstantTable.GetInt32(71556)] - deviceRecord.SecondSensorStart[ConstantTable.GetInt32(71560)], sensors));

            rv = ReadBlock(l_device, lcl_data, deviceRecord.SecondSensorStart[ConstantTable.GetInt32(71564)]);
            if (rv != ERROR_CODES.SUCCESS) ErrorCode = rv;
        }

 

        /// <summary>
        /// Copies the two alerts' control bytes, delays and thresholds into their tables, then
        /// updates the calibrated-on date.
        /// </summary>
        protected override void OnLogOpened(TableInitializer deviceRecord, ProductInfo l_deviceInfo, DraveFenHandle lTagHandle)
        {
            {
                SetByte(deviceRecord.Table001[ConstantTable.GetInt32(71568)], (byte)l_deviceInfo.AlertControl[(int)ALERT_ID.ALERT_ID_1]);
                SetByte(deviceRecord.Table005[ConstantTable.GetInt32(71576)], (byte)l_deviceInfo.AlertControl[(int)ALERT_ID.ALERT_ID_2]);
                // If reading either delay throws, the catch writes zero for both alerts. That
                // includes the first alert even when its write had already succeeded.
                try
                {
                    SetByte(deviceRecord.Table002[ConstantTable.GetInt32(71584)], (byte)l_deviceInfo.AlertDelay[(int)ALERT_ID.ALERT_ID_1]);
                    SetByte(deviceRecord.Table006[ConstantTable.GetInt32(71592)], (byte)l_deviceInfo.AlertDelay[(int)ALERT_ID.ALERT_ID_2]);
                }
                catch
                {
                    SetByte(deviceRecord.Table002[ConstantTable.GetInt32(71600)], (byte)0x00);
                    SetByte(deviceRecord.Table006[ConstantTable.GetInt32(71608)], (byte)0x00);
                }
                // The threshold is converted from the first sensor's units to a table-chosen scale
                // and decimal count, multiplied by a table factor, and truncated to short before
                // ShortToUShort. Both alerts use Sensors[0], so a record with no sensors throws
                // here.
                UInt16 lAlert1 = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(l_deviceInfo.AlertThreshold[(int)ALERT_ID.ALERT_ID_1], l_deviceInfo.Sensors[0].MeasurementUnits, (SENSOR_SCALE)ConstantTable.GetInt32(71624), (short)ConstantTable.GetInt32(71628)) * ConstantTable.GetDouble(71632)));
                UInt16 lAlert2 = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(l_deviceInfo.AlertThreshold[(int)ALERT_ID.ALERT_ID_2], l_deviceInfo.Sensors[0].MeasurementUnits, (SENSOR_SCALE)ConstantTable.GetInt32(71648), (short)ConstantTable.GetInt32(71652)) * ConstantTable.GetDouble(71656)));
                WriteUShort(deviceRecord.Table003[ConstantTable.GetInt32(71664)], lAlert1, ConstantTable.GetInt32(71668) != 0);
                WriteUShort(deviceRecord.Table007[ConstantTable.GetInt32(71672)], lAlert2, ConstantTable.GetInt32(71676) != 0);

                // Runs after both alert thresholds are written, as the last step.
                UpdateCalibratedOnDate(deviceRecord, l_deviceInfo, ConstantTable.GetInt32(71680) != 0);
            }
        }

        /// <summary>
        /// Builds a single frame addressed by a FirstSensorOffsets entry and exchanges it with
        /// table-set timing and size arguments. The frame is disposed right after, and success is
        /// judged from LastCommError alone.
        /// </summary>
        internal override ERROR_CODES ReadErrorCode(PortDriver l_device, TableInitializer deviceRecord)
        {
            SerialChannel frame = PacketBuilder.CreateFrame((byte)deviceRecord.FirstSensorOffsets[ConstantTable.GetInt32(71684)], (byte)ConstantTable.GetInt32(71688), ConstantTable.GetInt32(71692) != 0);
            List<byte> response = l_device.ExchangeFrame(frame, (uint)ConstantTable.GetInt32(71696), (ushort)ConstantTable.GetInt32(71700), (byte)ConstantTable.GetInt32(71704));
            frame.Dispose();
            if (l_device.LastCommError != 0)
            {
                return (ERROR_CODES)ConstantTable.GetInt32(71708);
            }
            return (ERROR_CODES)ConstantTable.GetInt32(71712);
        }
        #endregion Overriding Functions

        #region public Functions

        /// <summary>
        /// True for just the two CSV62 product codes. This is the check that gates the flag-byte
        /// write in SendCommandByte.
        /// </summary>
        public override bool SupportsExtendedStatus()
        {
            return ProductID == (ushort)PRODUCT_CODES.PRODUCT_NET_CSV62 || ProductID == (ushort)PRODUCT_CODES.PRODUCT_NET_CSV62_WET;
        }

        #endregion public Functions   
    }
}
