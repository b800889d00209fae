/*
 * Describes one sensor product to the SensorProductInfoBuilder base class, reading every size,
 * limit, type, name and flag by fixed index from ConstantTable or StringTable. The constructor
 * runs the base setup calls and then fills the builder's properties. The overrides answer the base
 * class's queries and patch a ProductInfo passed by reference. Only IsAckByte's result depends on
 * its argument.
 */
using System;
using System.Management;

using FTD2XX_NET;

using DraveFen.SDK;
using DraveFen.SDK.DraveFenIO;

namespace Calibration {
    internal sealed class PrimaryDeviceProfile2 : SensorProductInfoBuilder {
        internal PrimaryDeviceProfile2() {
            // The assignments below run after both base setup calls, so they replace any value
            // those calls give the same properties.
            PreInitialize();
            InitializeDevice();

            LogSize = (UInt32)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10536);
            MinLogInterval = (UInt32)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10540);

            DeviceModel = (DEVICE_TYPE)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10544);
            DeviceID = (DEVICE_TYPE)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10548);
            // Index 3034 is also the ProductID that ReadProductInfo sets, so the product name and
            // the ID stay equal; change both together.
            ProductName = StringTable.cfc3d3a8c1c62a306ddfa1876b5e0b760(3034);

            MaxBuffer = (UInt32)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10552);
            MemorySize = (UInt32)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10556);

            LowerTempLimit = (TEMP_LIMITS)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10560);
            UpperTempLimit = (TEMP_LIMITS)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10564);

            IsBusy2 =
                (ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10568) != 0);
        }

        protected override bool SupportsExtendedRead() {
            return ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10480) != 0;
        }

        internal override START_METHOD GetStartMethod() {
            return (START_METHOD)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10484);
        }

        internal override bool IsAckByte(byte value) {
            // The comparison yields 1 or 0, and that is matched against a second table value. If
            // that value is 1, a byte is an acknowledgement only when it is above the threshold.
            // If it is 0, only when it is not above it. If it is any other value, no byte is one.
            return (value > ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10488) ? 1 : 0) ==
                ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10492);
        }

        protected override ERROR_CODES ReadProductInfo(
            TableInitializer initializer, ref ProductInfo productInfo) {

            // The initializer is not read, and the status returned is a fixed table entry rather
            // than a computed result.
            ERROR_CODES errorCode = (ERROR_CODES)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10496);

            productInfo.ProductID = StringTable.cfc3d3a8c1c62a306ddfa1876b5e0b760(3034);

            return errorCode;
        }

        protected override void ApplyReadingsConfig(ref ProductInfo productInfo) {
            RevisionMajor = (UInt16)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10500);

            productInfo.Version = StringTable.cfc3d3a8c1c62a306ddfa1876b5e0b760(3051);

            productInfo.NumReadingsConfig = (UInt32)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10504);
            productInfo.MaxReadings = (UInt32)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10508);

            // Bits are OR'd in before the AND mask below, so a bit set here survives only if the
            // mask keeps it; the mask also clears any incoming ExtraFlags bit it lacks.
            productInfo.ExtraFlags = (EXTRA_FLAGS)((int)productInfo.ExtraFlags | ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10512));

            productInfo.DeviceFlags = (DEVICE_FLAGS)((int)productInfo.DeviceFlags | ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10516));

            productInfo.ExtraFlags = (EXTRA_FLAGS)((int)productInfo.ExtraFlags & ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10520));

            productInfo.MaxStartsConfig = (UInt32)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10524);
            productInfo.StartsRemaining = ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10528);
        }

        protected override bool CanHandleMessage(TableInitializer initializer) {
            // The initializer is ignored, so the answer is the same for every message.
            return ConstantTable.c30bce0c660cb29ceabedb3204b596a09(10532) != 0;
        }
    }
}
