using System;
using System.Collections.Generic;
using System.Linq;

namespace Calibration
{
    abstract partial class AlertConfigurator : BranchInstruction
    {
        /// <summary>
        /// Sets DisplayTime from the clock bytes that EncodeBranch stores in ByteTable. If
        /// ByteTable is too short to hold those bytes, LoggerDate is used as it is.
        /// </summary>
        internal override void OnConnected(TableInitializer tables)
        {
            // ExtendedFlag2 comes only from a configured constant and not from the device bytes,
            // so it is set the same way on every connect.
            ExtendedFlag2 = ConstantTable.Get(70880) != 0;
            // This count check protects the indexed reads below. A ByteTable that ends before this
            // offset, such as an empty one, takes the else branch instead of throwing.
            if (this.ByteTable.Count > (long)tables.Table002[ConstantTable.Get(70884)])
            {
                // Seconds, minutes and hours are single bytes read at offsets taken from three
                // different tables. A byte outside the range DateTime accepts makes the
                // constructor throw ArgumentOutOfRangeException.
                byte seconds = this.ByteTable[Convert.ToInt32(tables.Table003[ConstantTable.Get(70888)])];
                byte minutes = this.ByteTable[Convert.ToInt32(tables.Table002[ConstantTable.Get(70892)])];
                byte hours = this.ByteTable[Convert.ToInt32(tables.Table004[ConstantTable.Get(70896)])];
                // Only the time of day comes from the device bytes. The date comes from Downloaded
                // when SleepStart is set and from LoggerDate otherwise.
                if (this.SleepStart)
                {
                    this.DisplayTime = new DateTime(this.Downloaded.Year, this.Downloaded.Month, this.Downloaded.Day, (int)hours, (int)minutes, (int)seconds);
                    return;
                }
                this.DisplayTime = new DateTime(this.LoggerDate.Year, this.LoggerDate.Month, this.LoggerDate.Day, (int)hours, (int)minutes, (int)seconds);
            }
            else
            {
                this.DisplayTime = this.LoggerDate;
            }
        }
        /// <summary>
        /// Rebuilds ByteTable as an image of device memory. Gaps between blocks are filled with
        /// padding, so each block sits at the index of its own address, which OnConnected relies on
        /// when it indexes the clock bytes directly.
        /// </summary>
        internal override bool EncodeBranch(PortDriver driver, TableInitializer tables, bool readAll = false)
        {
            // Clearing first means a repeated call never appends to the bytes left by an earlier
            // call.
            this.ByteTable.Clear();
            // Leading padding up to the start address of the first block, so from here on each
            // list index matches a device address.
            for (int i = ConstantTable.Get(70900); (long)i < (long)tables.Table005[ConstantTable.Get(70912)]; i += ConstantTable.Get(70908))
            {
                this.ByteTable.Add((byte)ConstantTable.Get(70904));
            }
            if (!readAll)
            {
                // The clock block is read first but appended last, after the gap filler, which
                // keeps ByteTable in address order. Its length is base plus size minus start, and
                // the cast to ushort wraps any span over 65535.
                List<byte> clockData = driver.ReadData(tables.Table003[ConstantTable.Get(70916)], (ushort)(tables.Table006[ConstantTable.Get(70920)] + tables.Table006[ConstantTable.Get(70924)] - tables.Table003[ConstantTable.Get(70928)]), (StepCode)ConstantTable.Get(70932), (byte)ConstantTable.Get(70936), (ushort)ConstantTable.Get(70940));
                this.ByteTable.AddRange(driver.ReadData(tables.Table005[ConstantTable.Get(70944)], (ushort)(tables.Table007[ConstantTable.Get(70948)] + tables.Table007[ConstantTable.Get(70952)] - tables.Table005[ConstantTable.Get(70956)]), (StepCode)ConstantTable.Get(70960), (byte)ConstantTable.Get(70964), (ushort)ConstantTable.Get(70968)));
                // Fills the gap between the end of the second block and the start of the clock
                // block. If the second block ends at or after that start, the loop body does not
                // run.
                for (int j = Convert.ToInt32(tables.Table007[ConstantTable.Get(70972)] + tables.Table007[ConstantTable.Get(70976)]); (long)j < (long)tables.Table003[ConstantTable.Get(70988)]; j += ConstantTable.Get(70984))
                {
                    this.ByteTable.Add((byte)ConstantTable.Get(70980));
                }
                this.ByteTable.AddRange(clockData);
                // The result depends only on the total length. If the driver returns fewer bytes
                // than asked for, ByteTable stops short of the expected end address. Both return
                // values come from constants.
                if ((long)this.ByteTable.Count < (long)(tables.Table006[ConstantTable.Get(70992)] + tables.Table006[ConstantTable.Get(70996)]))
                {
                    return ConstantTable.Get(71000) != 0;
                }
                return ConstantTable.Get(71004) != 0;
            }
            else
            {
                // The full read takes several blocks at fixed or table-driven addresses. Padding
                // follows each block up to the start of the next, so offsets stay aligned with
                // device addresses.
                this.ByteTable.AddRange(driver.ReadData(tables.Table005[ConstantTable.Get(71008)], (uint)ConstantTable.Get(71012), (StepCode)ConstantTable.Get(71016), (byte)ConstantTable.Get(71020), (ushort)ConstantTable.Get(71024)));
                for (int k = ConstantTable.Get(71028); (long)k < (long)tables.Table008[ConstantTable.Get(71040)]; k += ConstantTable.Get(71036))
                {
                    this.ByteTable.Add((byte)ConstantTable.Get(71032));
                }
                this.ByteTable.AddRange(driver.ReadData(tables.Table008[ConstantTable.Get(71044)], (uint)ConstantTable.Get(71048), (StepCode)ConstantTable.Get(71052), (byte)ConstantTable.Get(71056), (ushort)ConstantTable.Get(71060)));
                // The bound of this padding loop is a plain constant, unlike the other loops,
                // which take their bound from a table entry.
                for (int l = ConstantTable.Get(71064); (long)l < (long)ConstantTable.Get(71076); l += ConstantTable.Get(71072))
                {
                    this.ByteTable.Add((byte)ConstantTable.Get(71068));
                }
                this.ByteTable.AddRange(driver.ReadData((uint)ConstantTable.Get(71080), (uint)ConstantTable.Get(71084), (StepCode)ConstantTable.Get(71088), (byte)ConstantTable.Get(71092), (ushort)ConstantTable.Get(71096)));
                for (int m = ConstantTable.Get(71100); (long)m < (long)tables.Table003[ConstantTable.Get(71112)]; m += ConstantTable.Get(71108))
                {
                    this.ByteTable.Add((byte)ConstantTable.Get(71104));
                }
                this.ByteTable.AddRange(driver.ReadData(tables.Table003[ConstantTable.Get(71116)], (ushort)(tables.Table009[ConstantTable.Get(71120)] + tables.Table009[ConstantTable.Get(71124)] - tables.Table003[ConstantTable.Get(71128)]), (StepCode)ConstantTable.Get(71132), (byte)ConstantTable.Get(71136), (ushort)ConstantTable.Get(71140)));
                // The same length check as in the partial read, measured against the end of the
                // last block.
                if ((long)this.ByteTable.Count < (long)(tables.Table009[ConstantTable.Get(71144)] + tables.Table009[ConstantTable.Get(71148)]))
                {
                    return ConstantTable.Get(71152) != 0;
                }
                return ConstantTable.Get(71156) != 0;
            }
        }
        /// <summary>
        /// Copies ErrorCode and AlertStatus into the SDK sensor record, which is passed by
        /// reference.
        /// </summary>
        internal override void UpdateSensor(ref DraveFen.SDK.DraveFenIO.ProductSensor sensor)
        {
            if ((int)this.ErrorCode == ConstantTable.Get(71160))
            {
                // This assignment replaces all the flags. The next statement then ORs in two more
                // bits, so those bits end up set whatever ErrorCode is.
                sensor.SensorFlags = (DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)ConstantTable.Get(71164);
            }
            sensor.SensorFlags = (DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)((int)sensor.SensorFlags | ConstantTable.Get(71168) | ConstantTable.Get(71172));
            // If any of these three alert bits is set, AlarmFlags is set to one constant, which
            // replaces any alarm bits already there.
            if (this.AlertStatus.HasFlag((ControlFlags)ConstantTable.Get(71176)) || (this.AlertStatus.HasFlag((ControlFlags)ConstantTable.Get(71180)) || this.AlertStatus.HasFlag((ControlFlags)ConstantTable.Get(71184))))
            {
                sensor.AlarmFlags = (DraveFen.SDK.DraveFenIO.ALARM_FLAGS)ConstantTable.Get(71188);
            }
            if (this.AlertStatus.HasFlag((ControlFlags)ConstantTable.Get(71192)))
            {
                DraveFen.SDK.DraveFenIO.ProductSensor target = sensor;
                target.AlarmFlags = (DraveFen.SDK.DraveFenIO.ALARM_FLAGS)((int)target.AlarmFlags | ConstantTable.Get(71196));
            }
            if (this.AlertStatus.HasFlag((ControlFlags)ConstantTable.Get(71200)))
            {
                DraveFen.SDK.DraveFenIO.ProductSensor target = sensor;
                target.AlarmFlags = (DraveFen.SDK.DraveFenIO.ALARM_FLAGS)((int)target.AlarmFlags | ConstantTable.Get(71204));
            }
        }

        /// <summary>
        /// Returns the same start method every time, whatever the device state.
        /// </summary>
        internal override DraveFen.SDK.DraveFenIO.START_METHOD GetStartMethod()
        {
            return (DraveFen.SDK.DraveFenIO.START_METHOD)ConstantTable.Get(71208);
        }

        /// <summary>
        /// For older format versions the answer depends on DeviceID alone. Newer versions read a
        /// permission byte from RawData at a table-given offset and test one bit.
        /// </summary>
        protected override bool HasPendingData(TableInitializer tables)
        {
            if (this.FormatVersion < ConstantTable.Get(71212))
            {
                if ((int)this.DeviceID == ConstantTable.Get(71216))
                {
                    return ConstantTable.Get(71220) != 0;
                }
                return ConstantTable.Get(71224) != 0;
            }
            else
            {
                // If RawData is shorter than the offset taken from the table, this index throws.
                PermissionFlags2 flags = (PermissionFlags2)this.RawData[Convert.ToInt32(tables.Table010[ConstantTable.Get(71228)])];
                if (flags.HasFlag((PermissionFlags2)ConstantTable.Get(71232)))
                {
                    return ConstantTable.Get(71236) != 0;
                }
                return ConstantTable.Get(71240) != 0;
            }
        }

        /// <summary>
        /// The result is a constant, and tables is never read.
        /// </summary>
        internal override bool HasSufficientLogBuffer(TableInitializer tables)
        {
            return ConstantTable.Get(71244) != 0;
        }

        /// <summary>
        /// Joins several address ranges from RawData, or from AccumulatedData when display is true,
        /// into a new list. Each length is end address minus start address in uint arithmetic, so
        /// an end below its start wraps to a very large length.
        /// </summary>
        internal override List<byte> ParseResponse(TableInitializer tables, bool display = false, List<byte> buffer = null)
        {
            List<byte> result = new List<byte>();
            // target and result refer to the same list, so the first slice is simply the first
            // segment of the result.
            List<byte> target = result;
            uint start = tables.Table011[ConstantTable.Get(71248)];
            uint length = tables.Table012[ConstantTable.Get(71252)] - tables.Table011[ConstantTable.Get(71256)];
            List<byte> source;
            if (!display)
            {
                source = this.RawData;
            }
            else
            {
                source = this.AccumulatedData;
            }
            target.AddRange(this.SliceBuffer(start, length, source));
            result.AddRange(this.SliceBuffer(tables.Table013[ConstantTable.Get(71260)], tables.Table014[ConstantTable.Get(71264)] - tables.Table013[ConstantTable.Get(71268)], display ? this.AccumulatedData : this.RawData));
            result.AddRange(this.SliceBuffer(tables.Table001[ConstantTable.Get(71272)], tables.Table015[ConstantTable.Get(71276)] - tables.Table001[ConstantTable.Get(71280)], display ? this.AccumulatedData : this.RawData));
            // The fourth segment depends on FormatVersion. One version starts it at a Table016
            // address, another version or any version above a threshold starts it at a Table018
            // address, and any other version adds no fourth segment.
            if (this.FormatVersion == ConstantTable.Get(71284))
            {
                // The length is a Table017 entry minus the start plus a second Table017 entry,
                // measuring from the start address to the end of the Table017 region.
                result.AddRange(this.SliceBuffer(tables.Table016[ConstantTable.Get(71288)], tables.Table017[ConstantTable.Get(71292)] - tables.Table016[ConstantTable.Get(71296)] + tables.Table017[ConstantTable.Get(71300)], display ? this.AccumulatedData : this.RawData));
            }
            else if (this.FormatVersion == ConstantTable.Get(71304) || this.FormatVersion > ConstantTable.Get(71308))
            {
                result.AddRange(this.SliceBuffer(tables.Table018[ConstantTable.Get(71312)], tables.Table017[ConstantTable.Get(71316)] - tables.Table018[ConstantTable.Get(71320)] + tables.Table017[ConstantTable.Get(71324)], display ? this.AccumulatedData : this.RawData));
            }
            return result;
        }
    }
}
