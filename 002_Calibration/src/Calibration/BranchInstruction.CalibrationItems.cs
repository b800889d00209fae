/*
 * Fills a product-info record and per-sensor log entries from a device session's byte buffers, and
 * converts dates between packed integers or bytes and DateTime. Offsets, masks, shifts, limits and
 * flag values are looked up in ConstantTable, and literal text pieces come from StringTable.
 * LoadCalibrationItems reads a header from the RawData or AccumulatedData buffer, derives the item
 * count and table address, then slices fixed-stride records into LogEntries[sensorIndex].
 * CheckCalibration writes bytes back only while FixCalibration is set, reassigning that flag
 * before calling WriteDelta.
 */
using System;
using System.Linq;
using System.Text;
using DraveFen.SDK.DraveFenIO;

using UInt16 = System.UInt16;
using UInt32 = System.UInt32;
namespace Calibration
{
    internal abstract partial class BranchInstruction : AbstractDeviceSession
    {
        /// <summary>
        /// Chooses between two sets of table constants for Battery, BatteryVoltage and
        /// DaysRemainLife, depending on whether UStatus has the looked-up permission flag. No
        /// device buffer is read here, so each branch always yields the same three values.
        /// </summary>
        protected void ReadBatteryInfo(ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            if (UStatus.HasFlag((PermissionFlags)ConstantTable.GetInt(55312)))
            {
                productInfo.Battery = (ushort)ConstantTable.GetInt(55316);
                productInfo.BatteryVoltage = (ushort)ConstantTable.GetInt(55320);
                productInfo.DaysRemainLife = ConstantTable.GetInt(55324);
            }
            else
            {
                productInfo.Battery = (ushort)ConstantTable.GetInt(55328);
                productInfo.BatteryVoltage = (ushort)ConstantTable.GetInt(55332);
                productInfo.DaysRemainLife = ConstantTable.GetInt(55336);
            }
        }

        /// <summary>
        /// Unpacks day, year and month from masked and shifted bits of rawDate, range-checks each,
        /// joins StringTable pieces into text and parses it. Zero input, an out-of-range field and
        /// unparseable text all return DateTime.MinValue, so callers test for MinValue instead of
        /// catching exceptions.
        /// </summary>
        internal DateTime DecodeDate(UInt32 rawDate)
        {
            if (rawDate == 0)
            {
                return DateTime.MinValue;
            }

            Byte day =
                Convert.ToByte(rawDate &
                               ConstantTable.GetInt(55340));
            Byte year =
                Convert.ToByte((rawDate &
                                ConstantTable.GetInt(55344))
                               >> ConstantTable.GetInt(55348));
            Byte month =
                Convert.ToByte((rawDate &
                                ConstantTable.GetInt(55352))
                               >> ConstantTable.GetInt(55356));

            // Each field has its own table-given lower and upper bound, and any field outside them
            // returns MinValue before any text is built.
            if (day > ConstantTable.GetInt(55360)
                || month > ConstantTable.GetInt(55364)
                || year > ConstantTable.GetInt(55368)
                || day < ConstantTable.GetInt(55372)
                || month < ConstantTable.GetInt(55376)
                || year < ConstantTable.GetInt(55380))
            {
                return DateTime.MinValue;
            }

            // The pieces are joined in the order of their index constants, not the order they are
            // assigned here, so changing an index constant reorders the parsed text.
            String[] parts =
                new String[ConstantTable.GetInt(55384)];
            parts[ConstantTable.GetInt(55388)] =
                StringTable.GetString(10292);
            // Year, month and day share one format string, so all three are rendered with the same
            // width and style.
            parts[ConstantTable.GetInt(55392)] =
                year.ToString(StringTable.GetString(10297));
            parts[ConstantTable.GetInt(55396)] =
                StringTable.GetString(470);
            parts[ConstantTable.GetInt(55400)] =
                month.ToString(StringTable.GetString(10297));
            parts[ConstantTable.GetInt(55404)] =
                StringTable.GetString(470);
            parts[ConstantTable.GetInt(55408)] =
                day.ToString(StringTable.GetString(10297));
            parts[ConstantTable.GetInt(55412)] =
                StringTable.GetString(10302);

            String date = String.Concat(parts);
            try
            {
                // DateTime.Parse without a format provider uses the current culture, so how the
                // joined text is read can depend on machine settings. The catch turns any parse
                // failure into MinValue.
                return DateTime.Parse(date);
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Packs a DateTime into a new byte array. One byte combines the shifted month with masked,
        /// shifted day bits. Another combines a masked, offset year with one of two table values
        /// chosen by the masked day bits. Convert.ToByte throws OverflowException when a sum
        /// exceeds 255, so unsupported dates raise an error instead of wrapping.
        /// </summary>
        internal Byte[] EncodeDate(DateTime date)
        {
            Byte[] bytes =
                ByteArrayFactory.Create(
                    ConstantTable.GetInt(55416));
            bytes[ConstantTable.GetInt(55420)] =
                Convert.ToByte(
                    (date.Month << ConstantTable.GetInt(55424))
                    + ((date.Day &
                        ConstantTable.GetInt(55428)) >>
                       ConstantTable.GetInt(55432)));
            // Subtraction binds tighter than &, so the year is offset first and then masked: (Year
            // - offset) & mask.
            bytes[ConstantTable.GetInt(55436)] =
                Convert.ToByte(
                    (date.Year -
                     ConstantTable.GetInt(55440) &
                     ConstantTable.GetInt(55444))
                    +
                    (((date.Day &
                       ConstantTable.GetInt(55448)) <=
                      ConstantTable.GetInt(55452))
                         ? ConstantTable.GetInt(55456)
                         : ConstantTable.GetInt(55460)));
            return bytes;
        }

        /// <summary>
        /// Adds one base to the year below a threshold, and another base to year minus an offset at
        /// or above it. The (Byte) casts keep only the low eight bits in the default unchecked
        /// context, so out-of-range years wrap silently, unlike EncodeDate.
        /// </summary>
        internal Byte EncodeYearOffset(Int32 year)
        {
            if (year <
                ConstantTable.GetInt(55464))
            {
                return
                    (Byte)(ConstantTable.GetInt(55468) +
                           (Byte)year);
            }
            else
            {
                return
                    (Byte)(ConstantTable.GetInt(55472) +
                           (Byte)(year -
                                  ConstantTable.GetInt(55476)));
            }
        }


        /// <summary>
        /// Unless FixCalibration is set, this only returns a table value. When it is set, two
        /// CalibrationBytes2 entries go through SetByte, and two RawData bytes are set by whether
        /// other entries are nonzero. WriteDelta then runs on the handle's channel. One table value
        /// is returned when WriteDelta gives 0, another on every other path.
        /// </summary>
        internal Boolean CheckCalibration(DraveFen.SDK.DraveFenIO.DraveFenHandle handle, TableInitializer table)
        {
            if (FixCalibration)
            {
                SetByte((UInt32)ConstantTable.GetInt(55480), CalibrationBytes2[ConstantTable.GetInt(55484)]);
                SetByte((UInt32)ConstantTable.GetInt(55488), CalibrationBytes2[ConstantTable.GetInt(55492)]);
                this.RawData[ConstantTable.GetInt(55496)] =
                    (byte)(CalibrationBytes2[ConstantTable.GetInt(55500)] != 0
                               ? ConstantTable.GetInt(55508)
                               : ConstantTable.GetInt(55504));
                this.RawData[ConstantTable.GetInt(55512)] =
                    (byte)(CalibrationBytes2[ConstantTable.GetInt(55516)] != 0
                               ? ConstantTable.GetInt(55524)
                               : ConstantTable.GetInt(55520));
                // The flag is reassigned before WriteDelta runs, so the new value stays whatever
                // the write returns.
                this.FixCalibration = ConstantTable.GetInt(55528) != 0;
                if (WriteDelta(handle.Channel, table, ConstantTable.GetInt(55532) != 0) == 0)
                {
                    return ConstantTable.GetInt(55536) != 0;
                }
            }

            return ConstantTable.GetInt(55540) != 0;
        }

        /// <summary>
        /// The base version ignores table and returns the stored BaseTime unchanged.
        /// </summary>
        internal virtual DateTime GetBaseTime(TableInitializer table)
        {
            return this.BaseTime;
        }

        /// <summary>
        /// The TimeSpan is built as days, hours, minutes and seconds. The day count switches to a
        /// second table value for two DeviceType values when ExtraFlags has the looked-up flag. The
        /// result is both written to productInfo.CalCertValidity and returned.
        /// </summary>
        protected virtual TimeSpan GetCertValidity(ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            Int32 ca = ConstantTable.GetInt(55544); //so ngay cert hieu luc
            if (((int)productInfo.DeviceType == ConstantTable.GetInt(55548) ||
                      (int)productInfo.DeviceType == ConstantTable.GetInt(55552)) &&
                     productInfo.ExtraFlags.HasFlag((EXTRA_FLAGS)ConstantTable.GetInt(55556)))
            {
                ca = ConstantTable.GetInt(55560);
            }

             TimeSpan calCertValididy = new TimeSpan(ca, ConstantTable.GetInt(55564), ConstantTable.GetInt(55568), ConstantTable.GetInt(55572));
            productInfo.CalCertValidity = calCertValididy;

            return calCertValididy;
        }


        /// <summary>
        /// Reads the calibration table from AccumulatedData when useAccumulated is true, otherwise
        /// from RawData, each path using its own header offset. The header supplies the item count
        /// and CalVersion. The byte after the item records supplies CalInstallKey. Each record
        /// becomes a CalibrationItem, and the first and last temperatures become the limits.
        /// </summary>
        protected virtual Boolean LoadCalibrationItems(TableInitializer table, Int32 sensorIndex, Boolean useAccumulated = false)
        {
            Boolean result = ConstantTable.GetInt(55576) != 0;
            var header =
                    (ByteUtilities.SplitIntoBytes(
                        useAccumulated
                            ? AccumulatedData[Convert.ToInt32(table.CalHeaderOffsets[ConstantTable.GetInt(55584)])]
                            : RawData[Convert.ToInt32(table.CalHeaderOffsets[ConstantTable.GetInt(55580)])]));
            Byte itemCount =
                header[ConstantTable.GetInt(55588)];

            // itemCount was already copied as a byte value, so this subtraction affects only later
            // reads of header, such as CalVersion if it uses the same slot.
            if (header[ConstantTable.GetInt(55592)] >
                ConstantTable.GetInt(55596))
            {
                this.ReCalibrated = ConstantTable.GetInt(55600) != 0;
                header[ConstantTable.GetInt(55604)] =
                    Convert.ToByte(
                        header[ConstantTable.GetInt(55608)] -
                        ConstantTable.GetInt(55612));
            }

            // Address is the table start plus itemCount times the record stride. For example, a
            // start of 100 with 4 items at stride 4 gives 116. Convert.ToUInt16 throws if the sum
            // exceeds 65535.
            UInt16 address =
                Convert.ToUInt16(
                    table.CalTableOffsets[
                        ConstantTable.GetInt(55616)] +
                    itemCount *
                    ConstantTable.GetInt(55620));
            CalInstallKey = useAccumulated
                                ? AccumulatedData[
                                      address +
                                      ConstantTable.GetInt(55628)]
                                : RawData[
                                      address +
                                      ConstantTable.GetInt(55624)];

            // Correction items are read only on the RawData path. A failure changes result, but
            // loading continues.
            if (!useAccumulated)
            {
                if (!ReadCorrectionItems(table, itemCount, sensorIndex))
                {
                    result = ConstantTable.GetInt(55632) != 0;
                }
            }

            LogEntries[sensorIndex].CalVersion = header[ConstantTable.GetInt(55636)];

            if (itemCount < ConstantTable.GetInt(55640))
            {
                result = ConstantTable.GetInt(55644) != 0;
            }

            // This return comes before Clear, so a too-short table leaves previously loaded items
            // in place, while the earlier check only changes result.
            if (itemCount < ConstantTable.GetInt(55648))
            {
                return ConstantTable.GetInt(55652) != 0;
            }

            LogEntries[sensorIndex].CalibrationItems.Clear();

            // Record i starts at the table offset plus i times the stride, and the loop step is
            // itself a table value.
            for (Int32 i = ConstantTable.GetInt(55656);
                 i < itemCount;
                 i += ConstantTable.GetInt(55696))

            {
                UInt16 LineID = Convert.ToUInt16(
                    ByteUtilities.BytesToUInt32(
                        SliceBuffer(
                            table.CalTableOffsets[
                                ConstantTable.GetInt(55660)] +
                            Convert.ToUInt32(
                                (i *
                                 ConstantTable.GetInt(55664))), (uint)ConstantTable.GetInt(55668),
                            useAccumulated
                                ? AccumulatedData
                                : RawData)));
                // The value field sits at a further offset inside the same record.
                // Convert.ToUInt16 throws if the assembled integer exceeds 65535, and ToInt16Safe
                // then turns it into an Int16.
                Int16 rawValue = ByteUtilities.ToInt16Safe(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Convert.ToUInt32((table.CalTableOffsets[ConstantTable.GetInt(55672)] + Convert.ToUInt32(i * ConstantTable.GetInt(55676))) + ConstantTable.GetInt(55680)), (uint)ConstantTable.GetInt(55684), useAccumulated ? AccumulatedData : RawData))));
                // With a divisor of 10, for example, a raw value of 253 gives 25.3.
                Double temperature =
                    Convert.ToDouble(rawValue)/
                    ConstantTable.GetDouble(55688);
                var item = new DraveFen.SDK.DraveFenIO.CalibrationItem(LineID,
                                                                   rawValue,
                                                                   temperature);
                LogEntries[sensorIndex].CalibrationItems.
                    Add(
                    item);
            }

            // UpperLimit comes from a table-indexed item and LowerLimit from Count minus a table
            // value. A list too short for either index makes the indexer throw
            // ArgumentOutOfRangeException.
            LogEntries[sensorIndex].UpperLimit = LogEntries[sensorIndex].CalibrationItems[ConstantTable.GetInt(55700)].Temperature;
            LogEntries[sensorIndex].LowerLimit =
                LogEntries[sensorIndex].CalibrationItems[
                    LogEntries[sensorIndex].CalibrationItems.Count -
                    ConstantTable.GetInt(55704)].Temperature;

            return result;
        }

        /// <summary>
        /// Slices the password and user-info ranges from RawData, may rewrite one byte in each,
        /// trims each at its zero byte, and decodes both into productInfo.
        /// </summary>
        protected virtual void ReadPasswords(TableInitializer table, ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            var pass = SliceBuffer(table.PasswordRange[ConstantTable.GetInt(55708)], table.PasswordRange[ConstantTable.GetInt(55712)], this.RawData);
            var user = SliceBuffer(table.UserInfoRange[ConstantTable.GetInt(55716)], table.UserInfoRange[ConstantTable.GetInt(55720)], this.RawData);

            // The outer test passes if either buffer matches its byte pair. Each inner test
            // re-checks its own buffer with its own constants, so the outer test only gates
            // whether any rewrite can happen.
            if ((pass[ConstantTable.GetInt(55724)] == ConstantTable.GetInt(55728) && pass[ConstantTable.GetInt(55732)] == ConstantTable.GetInt(55736))
                || (user[ConstantTable.GetInt(55740)] == ConstantTable.GetInt(55744) && user[ConstantTable.GetInt(55748)] == ConstantTable.GetInt(55752)))
            {
                if (pass[ConstantTable.GetInt(55756)] == ConstantTable.GetInt(55760) && pass[ConstantTable.GetInt(55764)] == ConstantTable.GetInt(55768))
                {
                    pass[ConstantTable.GetInt(55772)] = (byte)ConstantTable.GetInt(55776);
                }

                if (user[ConstantTable.GetInt(55780)] == ConstantTable.GetInt(55784) && user[ConstantTable.GetInt(55788)] == ConstantTable.GetInt(55792))
                {
                    user[ConstantTable.GetInt(55796)] = (byte)ConstantTable.GetInt(55800);
                }
            }

            pass = ByteUtilities.TrimAtZeroByte(pass);
            user = ByteUtilities.TrimAtZeroByte(user);

            // CodePage 0 uses table-given encodings directly. Otherwise the record's own code page
            // is tried first.
            if (productInfo.CodePage == 0)
            {
                if (pass != null)
                {
                    productInfo.Password =
                        Encoding.GetEncoding(
                            ConstantTable.GetInt(55804))
                            .GetString(pass);
                }

                if (user != null)
                {
                    productInfo.UserInfo =
                        Encoding.GetEncoding(
                            ConstantTable.GetInt(55808))
                            .GetString(user);
                }
            }
            else
            {
                if (pass != null)
                {
            
                    // GetEncoding throws for a code page the runtime does not provide, and
                    // Convert.ToInt32 can overflow. Either failure falls back to a table-given
                    // encoding, decided separately for password and user info.
                    try
                    {
                        productInfo.Password = Encoding.GetEncoding(Convert.ToInt32(productInfo.CodePage)).GetString(pass);
                    }
                    catch
                    {
                        productInfo.Password = Encoding.GetEncoding(ConstantTable.GetInt(55812)).GetString(pass);
                      
                    }
                  
                }

                if (user != null)
                {

                    try
                    {
                        productInfo.UserInfo = Encoding.GetEncoding(Convert.ToInt32(productInfo.CodePage)).GetString(user);
                    }
                    catch
                    {
                        
                       productInfo.UserInfo = Encoding.GetEncoding(ConstantTable.GetInt(55816)).GetString(user);
                       
                    }



                }
            }
        }
    }
}
