/*
 * Configures the version 8 tag family and two revision variants. ExtendedDeviceConfig takes its
 * limits, model and several answers from ConstantTable lookups. StartSession writes LCD custom
 * characters and day-alarm settings into the session's byte image only when a permission bit is
 * clear, and OnDisconnected rebuilds the display clock offset from a slice of that image.
 * ReadProductInfo sets or clears the delayed-start and XDEL flags depending on the PF_TAG89 bit.
 * The revision subclasses replace only ApplyReadingsConfig, taking the revision number, reading
 * count and flag masks from ConstantTable instead of the base's literals.
 */
using System;
using FTD2XX_NET;
using DraveFen.Utilities;

using DraveFenIO = DraveFen.SDK.DraveFenIO;
using ErrorCodes = DraveFen.SDK.DraveFenIO.ERROR_CODES;
using TempLimits = DraveFen.SDK.DraveFenIO.TEMP_LIMITS;
using LogMode = DraveFen.SDK.DraveFenIO.LOGGER_STATUS;
using MD5Hash = System.UInt64;
using pdfControlFlags = DraveFen.SDK.DraveFenIO.PDF_CONTROL_FLAGS;
using pdfExtraFlags = DraveFen.SDK.DraveFenIO.PDF_EXTRA_FLAGS;


namespace Calibration
{
    internal class ExtendedDeviceConfig : AlertConfigWriter
    {
        internal ExtendedDeviceConfig()
        {
            PreInitialize();
            InitializeDevice();

            MinLogInterval = (uint)ConstantTable.GetValue(35788);
            DeviceModel = (DraveFenIO.DEVICE_TYPE)ConstantTable.GetValue(35792);
            DeviceID = (DraveFenIO.DEVICE_TYPE)ConstantTable.GetValue(35796);
            ProductName = Res.TAG_84;
            MaxBuffer = (uint)ConstantTable.GetValue(35800);
            MemorySize = (uint)ConstantTable.GetValue(35804);
            LowerTempLimit = (TempLimits)ConstantTable.GetValue(35808);
            UpperTempLimit = (TempLimits)ConstantTable.GetValue(35812);
        }

        protected override bool SupportsExtendedRead()
        {
            return ConstantTable.GetValue(35668) != 0;
        }

        internal override ErrorCodes StartSession(TableInitializer session, DraveFenIO.ProductInfo pInfo, DraveFenIO.DraveFenHandle deviceHandle)
        {
            // The permission byte is read from RawData at an address taken from the session's
            // control-flag address list; the address is converted to int so it can index the
            // array.
            PermissionFlags2 permissions = (PermissionFlags2)RawData[Convert.ToInt32(session.ControlFlagAddresses[ConstantTable.GetValue(35672)])];
            // If the permission flag is already set, nothing is written and the current ErrorCode
            // is returned unchanged.
            if (!permissions.HasFlag((PermissionFlags2)ConstantTable.GetValue(35676)))
            {
                // Each write pairs a session address list with a ProductInfo field: two LCD custom
                // characters, then the day-alarm control, hour and minute bytes.
                SetByte(session.FirstCustomCharAddresses[ConstantTable.GetValue(35680)], pInfo.LCDCustomChars[ConstantTable.GetValue(35684)]);
                SetByte(session.SecondCustomCharAddresses[ConstantTable.GetValue(35688)], pInfo.LCDCustomChars[ConstantTable.GetValue(35692)]);
                SetByte(session.DayAlarmControlAddresses[ConstantTable.GetValue(35696)], pInfo.DayAlarmControl);
                SetByte(session.DayAlarmHourAddresses[ConstantTable.GetValue(35700)], pInfo.DayAlarmHour);
                SetByte(session.DayAlarmMinuteAddresses[ConstantTable.GetValue(35704)], pInfo.DayAlarmMinute);
            }
            return ErrorCode;
        }

        internal override DraveFenIO.START_METHOD GetStartMethod()
        {
            return (DraveFenIO.START_METHOD)ConstantTable.GetValue(35708);
        }

        internal override bool IsAckByte(byte readData)
        {
            // The 0/1 result of comparing readData with a table threshold must equal a second
            // table value, so those two entries decide whether an ack lies above the threshold or
            // at or below it.
            return (readData > ConstantTable.GetValue(35712) ? 1 : 0) == ConstantTable.GetValue(35716);
        }

        protected override void ApplyReadingsConfig(ref DraveFenIO.ProductInfo pInfo)
        {
            // Literal settings: revision 8, 0x16 (22) reading configurations, USB-battery and
            // low-power flags set, the confirmation-button flag cleared and cyclic logging
            // enabled.
            RevisionMajor = 8;
            pInfo.Version = Res.TAG_V8_Version_Label80;
            pInfo.NumReadingsConfig = 0x16;
            pInfo.DeviceFlags |= DraveFenIO.DEVICE_FLAGS.DF_USBBATTC;
            pInfo.ExtraFlags |= DraveFenIO.EXTRA_FLAGS.XF_LOWPWR;
            pInfo.ExtraFlags &= ~DraveFenIO.EXTRA_FLAGS.XF_CONFIRMATIONBUTTON;
            pInfo.DAControl |= DraveFenIO.DACONTROL_FLAGS.DAC_CYCLIC;

        }

        protected override bool CanHandleMessage(TableInitializer session)
        {
            return ConstantTable.GetValue(35744) != 0;
        }

        internal override void ApplyProductInfo(TableInitializer session, DraveFenIO.ProductInfo pInfo)
        {
            // Only day statistics are built here; no other ProductInfo field is written.
            BuildDayStats(session, pInfo);
        }

        internal override void OnDisconnected(TableInitializer session)
        {
            ExtendedFlag2 = ConstantTable.GetValue(35748) != 0;
            DisplayClockOffset = (int)ScaleConversion.ToDoubleXor32(ByteUtilities.BytesToUInt32Reversed(SliceBuffer(session.ClockOffsetAddresses[ConstantTable.GetValue(35752)], session.ClockOffsetAddresses[ConstantTable.GetValue(35756)], RawData)));
        }

        protected override ErrorCodes ReadProductInfo(TableInitializer session, ref DraveFenIO.ProductInfo pInfo)
        {
            ErrorCodes ec = ErrorCodes.SUCCESS;

            // Both branches set the same product name and differ only in flags: with PF_TAG89 the
            // XDEL and timed-start flags are cleared, otherwise both are set.
            if (pInfo.PDFInfo.PDFExtraFlags.HasFlag(pdfExtraFlags.PF_TAG89))
            {
                ProductName = pInfo.ProductID = Res.TAG_84;
                pInfo.ExtraFlags &= ~DraveFenIO.EXTRA_FLAGS.XF_XDEL;
                pInfo.DAControl &= ~DraveFenIO.DACONTROL_FLAGS.DAC_TIMEDSTART;
            }
            else
            {
                ProductName = pInfo.ProductID = Res.TAG_84;
                pInfo.ExtraFlags |= DraveFenIO.EXTRA_FLAGS.XF_XDEL;
                pInfo.DAControl |= DraveFenIO.DACONTROL_FLAGS.DAC_TIMEDSTART;
            }

            // DF_DELAY is set whichever branch ran.
            pInfo.DeviceFlags |= DraveFenIO.DEVICE_FLAGS.DF_DELAY;

            return ec;
        }
    }

    /// <summary>
    /// Only ApplyReadingsConfig differs here; the empty constructor still runs the base
    /// constructor's full setup.
    /// </summary>
    internal sealed class RevisionOneDeviceConfig : ExtendedDeviceConfig
    {
        internal RevisionOneDeviceConfig()
        {
        }

        protected override void ApplyReadingsConfig(ref DraveFenIO.ProductInfo pInfo)
        {
            RevisionMajor = (ushort)ConstantTable.GetValue(35816);
            pInfo.Version = Res.TAG_V8_Version_Label80;
            pInfo.NumReadingsConfig = (uint)ConstantTable.GetValue(35820);
            pInfo.DeviceFlags |= (DraveFenIO.DEVICE_FLAGS)ConstantTable.GetValue(35824);
            pInfo.ExtraFlags |= (DraveFenIO.EXTRA_FLAGS)ConstantTable.GetValue(35828);
            // This ANDs in a table mask, so every extra-flag bit that is zero in the mask is
            // cleared, not only the confirmation-button bit that the base clears.
            pInfo.ExtraFlags &= (DraveFenIO.EXTRA_FLAGS)ConstantTable.GetValue(35832);
        }
    }

    internal sealed class RevisionTwoDeviceConfig : ExtendedDeviceConfig
    {
        internal RevisionTwoDeviceConfig()
        {
        }

        protected override void ApplyReadingsConfig(ref DraveFenIO.ProductInfo pInfo)
        {
            RevisionMajor = (ushort)ConstantTable.GetValue(35836);
            pInfo.Version = Res.TAG_V8_Version_Label80;
            pInfo.NumReadingsConfig = (uint)ConstantTable.GetValue(35840);
            pInfo.DeviceFlags |= (DraveFenIO.DEVICE_FLAGS)ConstantTable.GetValue(35844);
            pInfo.ExtraFlags |= (DraveFenIO.EXTRA_FLAGS)ConstantTable.GetValue(35848);
            // As in RevisionOneDeviceConfig, every bit that is zero in this table mask is cleared
            // from ExtraFlags.
            pInfo.ExtraFlags &= (DraveFenIO.EXTRA_FLAGS)ConstantTable.GetValue(35852);
        }
    }

}
