/*
 * Describes one device model to the base alert configuration writer, taking every number, enum and
 * flag from ConstantTable and every text from StringTable. The constructor sets identity, memory
 * and temperature properties, and the overrides answer the base class's capability and protocol
 * queries from the same tables.
 */
using DraveFenIO = DraveFen.SDK.DraveFenIO;
namespace Calibration
{
    using DraveFen.SDK;

    internal sealed class DeviceSettings : AlertConfigWriter
    {
        internal DeviceSettings()
        {
            this.PreInitialize();
            this.InitializeDevice();
            // These assignments run after both setup calls, so they replace any values those calls
            // put in the same properties.
            base.MinLogInterval = (uint) ConstantTable.GetValue(34356);
            base.DeviceModel = (DraveFenIO.DEVICE_TYPE) ConstantTable.GetValue(34360);
            base.DeviceID = (DraveFenIO.DEVICE_TYPE) ConstantTable.GetValue(34364);
            base.ProductName = StringTable.GetString(5006);
            base.MaxBuffer = (uint) ConstantTable.GetValue(34368);
            base.MemorySize = (uint) ConstantTable.GetValue(34372);
            base.LowerTempLimit = (DraveFenIO.TEMP_LIMITS) ConstantTable.GetValue(34376);
            base.UpperTempLimit = (DraveFenIO.TEMP_LIMITS) ConstantTable.GetValue(34380);
        }

        protected override bool SupportsExtendedRead()
        {
            // Any nonzero table entry counts as true.
            return (ConstantTable.GetValue(34316) != 0);
        }

        internal override DraveFenIO.START_METHOD GetStartMethod()
        {
            // The stored integer is cast without a range check, so a value outside the enum passes
            // through unchanged.
            return (DraveFenIO.START_METHOD) ConstantTable.GetValue(34320);
        }

        internal override bool IsAckByte(byte value)
        {
            // True when the byte's "above threshold" result (1 or 0) equals the stored entry: with
            // entry 1, only bytes above the threshold match; with entry 0, only bytes at or below
            // it.
            return ((value > ConstantTable.GetValue(34324) ? 1 : 0) == ConstantTable.GetValue(34328));
        }

        protected override void ApplyReadingsConfig(ref DraveFenIO.ProductInfo productInfo)
        {
            base.RevisionMajor = (ushort) ConstantTable.GetValue(34332);
            productInfo.Version = StringTable.GetString(4997);
            productInfo.NumReadingsConfig = (uint) ConstantTable.GetValue(34336);
            DraveFenIO.ProductInfo info = productInfo;
            info.DeviceFlags |= (DraveFenIO.DEVICE_FLAGS)ConstantTable.GetValue(34340);
            DraveFenIO.ProductInfo info2 = productInfo;
            info2.ExtraFlags |= (DraveFenIO.EXTRA_FLAGS)ConstantTable.GetValue(34344);
            DraveFenIO.ProductInfo info3 = productInfo;
            info3.ExtraFlags &= (DraveFenIO.EXTRA_FLAGS)ConstantTable.GetValue(34348);
        }

        protected override bool CanHandleMessage(TableInitializer message)
        {
            // The answer comes from one table entry and ignores the message itself.
            return (ConstantTable.GetValue(34352) != 0);
        }
    }
}
