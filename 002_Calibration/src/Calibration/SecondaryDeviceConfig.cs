/*
 * Configures a second logger model. Like the other configs, its constructor runs base
 * initialization and then loads the interval, model, buffer, memory and temperature limits from
 * ConstantTable, with the product name from StringTable. The extended-read, start-method and
 * acknowledgement overrides answer from table entries. ApplyReadingsConfig sets the revision,
 * version text, reading count and flag masks in the same table-driven way. CanHandleMessage is the
 * only override that also depends on the device's revision numbers.
 */
using System;
using System.Text;
using FTD2XX_NET;
using DraveFen.Utilities;
using MD5Hash = System.UInt64;

using DraveFenIO = DraveFen.SDK.DraveFenIO;
using ErrorCodes = DraveFen.SDK.DraveFenIO.ERROR_CODES;
using TempLimits = DraveFen.SDK.DraveFenIO.TEMP_LIMITS;


namespace Calibration
{
    internal sealed class SecondaryDeviceConfig : AlertConfigWriter
    {
        internal SecondaryDeviceConfig()
        {
            PreInitialize();
            InitializeDevice();

            MinLogInterval = (uint)ConstantTable.GetValue(35640);
            DeviceModel = (DraveFenIO.DEVICE_TYPE)ConstantTable.GetValue(35644);
            DeviceID = (DraveFenIO.DEVICE_TYPE)ConstantTable.GetValue(35648);
            ProductName = StringTable.GetString(5085);
            MaxBuffer = (uint)ConstantTable.GetValue(35652);
            MemorySize = (uint)ConstantTable.GetValue(35656);
            LowerTempLimit = (TempLimits)ConstantTable.GetValue(35660);
            UpperTempLimit = (TempLimits)ConstantTable.GetValue(35664);
        }

        protected override bool SupportsExtendedRead()
        {
            return ConstantTable.GetValue(35576) != 0;
        }

        internal override DraveFenIO.START_METHOD GetStartMethod()
        {
            return (DraveFenIO.START_METHOD)ConstantTable.GetValue(35580);
        }

        internal override bool IsAckByte(byte readData)
        {
            // Same form of ack test as the extended config: a 0/1 threshold comparison matched
            // against a table value.
            return (readData > ConstantTable.GetValue(35584) ? 1 : 0) == ConstantTable.GetValue(35588);
        }

        protected override void ApplyReadingsConfig(ref DraveFenIO.ProductInfo pInfo)
        {
            RevisionMajor = (ushort)ConstantTable.GetValue(35592);
            pInfo.Version = StringTable.GetString(4997);
            pInfo.NumReadingsConfig = (uint)ConstantTable.GetValue(35596);

            pInfo.DeviceFlags |= (DraveFenIO.DEVICE_FLAGS)ConstantTable.GetValue(35600);
            pInfo.ExtraFlags |= (DraveFenIO.EXTRA_FLAGS)ConstantTable.GetValue(35604);
            // ANDing with a table mask clears every extra-flag bit that is zero in that mask.
            pInfo.ExtraFlags &= (DraveFenIO.EXTRA_FLAGS)ConstantTable.GetValue(35608);
        }

        protected override bool CanHandleMessage(TableInitializer session)
        {
            // The revision is compared as a major/minor pair. A higher major, or an equal major
            // with a higher minor against either table pair, selects the first table answer, and
            // every other revision gets the second.
            if (RevisionMajor > ConstantTable.GetValue(35612)
                || (RevisionMajor == ConstantTable.GetValue(35616) && RevisionMinor > ConstantTable.GetValue(35620))
                || (RevisionMajor == ConstantTable.GetValue(35624) && RevisionMinor > ConstantTable.GetValue(35628)))
            {
                // Both outcomes are table entries, so neither branch is fixed to true or false.
                return ConstantTable.GetValue(35632) != 0;
            }
            return ConstantTable.GetValue(35636) != 0;
        }
    }
}
