/*
 * Sets up a profile on AlertConfigWriter. Its constructor runs the base setup and then loads
 * identity, sizes and limits from the tables. Its overrides report extended-read support, the
 * start method and acknowledgement bytes from table values. ApplyReadingsConfig changes state on
 * both sides: it sets RevisionMajor on the profile while filling in the version, reading count and
 * flags on the caller's ProductInfo. Unlike the CompactProfile and FullSensorProfile versions, it
 * leaves productInfo.NetworkInfo untouched.
 */
namespace Calibration
{
    using System;
    using DraveFen.SDK.DraveFenIO;

    internal sealed class RevisionProfile : AlertConfigWriter
    {
        internal RevisionProfile()
        {
            this.PreInitialize();
            this.InitializeDevice();
            this.MinLogInterval = (uint) ConstantTable.GetValue(0x423c);
            this.DeviceModel = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE) ConstantTable.GetValue(0x4240);
            this.DeviceID = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE) ConstantTable.GetValue(0x4244);
            this.ProductName = StringTable.GetString(0xd93);
            this.MaxBuffer = (uint) ConstantTable.GetValue(0x4248);
            this.MemorySize = (uint) ConstantTable.GetValue(0x424c);
            this.LowerTempLimit = (DraveFen.SDK.DraveFenIO.TEMP_LIMITS) ConstantTable.GetValue(0x4250);
            this.UpperTempLimit = (DraveFen.SDK.DraveFenIO.TEMP_LIMITS) ConstantTable.GetValue(0x4254);
        }

        protected override bool SupportsExtendedRead()
        {
            return ConstantTable.GetValue(0x4214) != 0;
        }

        internal override DraveFen.SDK.DraveFenIO.START_METHOD GetStartMethod()
        {
            return (DraveFen.SDK.DraveFenIO.START_METHOD) ConstantTable.GetValue(0x4218);
        }

        internal override bool IsAckByte(byte value)
        {
            // The method is true when (value > threshold) as 1 or 0 equals the second table value,
            // so that value decides which side of the threshold is accepted.
            return ((value > ConstantTable.GetValue(0x421c)) ? 1 : 0) == ConstantTable.GetValue(0x4220);
        }

        protected override void ApplyReadingsConfig(ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            // RevisionMajor belongs to the profile, not to productInfo, so each call to this
            // method also changes the profile's own state.
            this.RevisionMajor = (ushort) ConstantTable.GetValue(0x4224);
            productInfo.Version = StringTable.GetString(0xd8a);
            productInfo.NumReadingsConfig = (uint) ConstantTable.GetValue(0x4228);
            productInfo.DeviceFlags = (DraveFen.SDK.DraveFenIO.DEVICE_FLAGS) (((int) productInfo.DeviceFlags) | ConstantTable.GetValue(0x422c));
            productInfo.ExtraFlags = (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS) (((int) productInfo.ExtraFlags) | ConstantTable.GetValue(0x4230));
            // Applied after the OR above, this mask can clear bits that the OR has just added.
            productInfo.ExtraFlags = (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS) (((int) productInfo.ExtraFlags) & ConstantTable.GetValue(0x4234));
        }

        protected override bool CanHandleMessage(TableInitializer message)
        {
            return ConstantTable.GetValue(0x4238) != 0;
        }
    }
}
