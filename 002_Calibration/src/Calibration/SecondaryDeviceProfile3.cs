/*
 * Describes a second sensor product to the SensorProductInfoBuilder base class in the same way as
 * PrimaryDeviceProfile2, but with its own ConstantTable indices and product name. The constructor
 * fills the builder's properties after the base setup calls. The overrides return fixed table
 * values, with IsAckByte alone depending on its argument.
 */
using System;
using System.Management;

using FTD2XX_NET;

using DraveFen.SDK;
using DraveFen.SDK.DraveFenIO;

namespace Calibration {
    internal sealed class SecondaryDeviceProfile3 : SensorProductInfoBuilder {
        internal SecondaryDeviceProfile3() {
            // Both base setup calls must run first; the assignments below then replace any value
            // those calls give the same properties.
            PreInitialize();
            InitializeDevice();

            LogSize = (UInt32)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10616);
            MinLogInterval = (UInt32)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10620);

            DeviceModel = (DEVICE_TYPE)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10624);
            DeviceID = (DEVICE_TYPE)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10628);
            ProductName = StringTable.cfc3d3a8c1c62a306ddfa1876b5e0b760(3062);

            MaxBuffer = (UInt32)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10632);
            MemorySize = (UInt32)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10636);

            LowerTempLimit = (TEMP_LIMITS)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10640);
            UpperTempLimit = (TEMP_LIMITS)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10644);

            IsBusy2 =
                (ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10648) != 0);
        }

        protected override bool SupportsExtendedRead() {
            return ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10572) != 0;
        }

        internal override START_METHOD GetStartMethod() {
            return (START_METHOD)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10576);
        }

        internal override bool IsAckByte(byte value) {
            // As in PrimaryDeviceProfile2, the 1-or-0 comparison result must equal the second
            // table value. With 1, only bytes above the threshold count as acknowledgements. With
            // 0, only bytes not above it. With any other value, none do.
            return (value > ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10580) ? 1 : 0) ==
                ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10584);
        }

        protected override void ApplyReadingsConfig(ref ProductInfo productInfo) {
            RevisionMajor = (UInt16)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10588);

            // This is the same version string index that PrimaryDeviceProfile2 uses, so both
            // products report one version text.
            productInfo.Version = StringTable.cfc3d3a8c1c62a306ddfa1876b5e0b760(3051);

            productInfo.NumReadingsConfig = (UInt32)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10592);
            productInfo.MaxReadings = (UInt32)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10596);

            productInfo.DeviceFlags = (DEVICE_FLAGS)((int)productInfo.DeviceFlags | ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10600));

            // The OR comes before the AND mask on the next line, so bits set here are kept only
            // where the mask allows.
            productInfo.ExtraFlags = (EXTRA_FLAGS)((int)productInfo.ExtraFlags | ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10604));

            productInfo.ExtraFlags = (EXTRA_FLAGS)((int)productInfo.ExtraFlags & ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10608));
        }

        protected override bool CanHandleMessage(TableInitializer initializer) {
            // The initializer is not consulted; the result is fixed by the table entry.
            return ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10612) != 0;
        }
    }
}
