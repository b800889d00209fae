/*
 * Configures the CT30 variant of AlertConfigWriter, which can also report itself as CTX. Its
 * constructor runs the base initialization before setting identity and sizes. ReadProductInfo
 * renames the product from a buffer value, and ValidateProductInfo lowers the temperature limit
 * for devices last saved before a fixed cutoff date.
 */
namespace Calibration
{
    using System;

    using DraveFen.SDK.DraveFenIO;

    internal sealed class StandardProductConfig : AlertConfigWriter
    {
        #region Constructors

        internal StandardProductConfig(bool autoWakeOnTempLimitsPresent = false)
        {
            PreInitialize();
            InitializeDevice();
            this.MinLogInterval = 180;
            this.DeviceModel = DEVICE_TYPE.CT30;
            this.DeviceID = DEVICE_TYPE.TRIX30_CT30;
            this.ProductName = "CT30";
            this.MaxBuffer = 175104;
            this.MemorySize = 192000;
            this.LowerTempLimit = TEMP_LIMITS.MIN_TEMPERATURE_UNKNOWN;
            this.UpperTempLimit = TEMP_LIMITS.MAX_TEMPERATURE_UNKNOWN;
            this.IsLegacyFormat = autoWakeOnTempLimitsPresent;
        }

        #endregion

        #region Methods

        protected override bool SupportsExtendedRead()
        {
            return true;
        }

        /// <summary>
        /// The comparison yields 0 or 1, and the byte counts as an acknowledgement when that value
        /// equals the table value.
        /// </summary>
        internal override bool IsAckByte(byte deviceVariant)
        {
            return (deviceVariant > ConstantTable.GetValue(31140) ? 1 : 0) == ConstantTable.GetValue(31144);
        }

        protected override void ApplyReadingsConfig(ref ProductInfo currentDraveFenState)
        {
            RevisionMajor = 0x0101;
            currentDraveFenState.Version = "1.1.1";
            currentDraveFenState.NumReadingsConfig = 2;

            // ProductInfo is copied into temp and the flag is set on that copy, so
            // currentDraveFenState itself is not changed by this step.
            ProductInfo temp = currentDraveFenState;
            temp.DeviceFlags = temp.DeviceFlags | DEVICE_FLAGS.HAS_EXT_EEPROM_1M_DEVICE;

            ProductInfo temp1 = currentDraveFenState;
            temp1.ExtraFlags = temp1.ExtraFlags | EXTRA_FLAGS.SELF_TEST_ENABLED;
        }

        protected override ERROR_CODES ReadProductInfo(TableInitializer session, ref ProductInfo productInfo)
        {
            ERROR_CODES errorCheckin = ERROR_CODES.NOT_SUPPORTED;
            // Reads a 32-bit value from the RawData slice bounded by two VariantRange entries; a
            // value of 37 renames the product to CTX before ProductID is set.
            int checkDevice = (int)ByteUtilities.BytesToUInt32(SliceBuffer(session.VariantRange[ConstantTable.GetValue(31168)], session.VariantRange[ConstantTable.GetValue(31172)], RawData));

            if (checkDevice == 37)
            {
                ProductName = "CTX";
            }

            productInfo.ProductID = ProductName;
            // errorCheckin is never reassigned, so the method returns NOT_SUPPORTED even after
            // setting ProductID.
            return errorCheckin;
        }

        internal override ERROR_CODES ValidateProductInfo(ref ProductInfo productInfo)
        {
            bool result = false;
            DateTime lastSavedDate = ByteUtilities.LastSavedDate(productInfo, ref result);

            DateTime tempCutOffDate = new DateTime(2023, 7, 31);

            // When LastSavedDate reports failure, LowerTempLimit is left unchanged; a date equal
            // to the cutoff also leaves it unchanged, because only a strictly earlier date passes
            // Compare.
            if (result)
            {
                if (DateTime.Compare(lastSavedDate, tempCutOffDate) < 0)
                {
                    this.LowerTempLimit = TEMP_LIMITS.MIN_TEMPERATURE_LEVEL_4;
                }
            }

            // SUCCESS is returned whether or not the date could be read or the limit changed.
            return ERROR_CODES.SUCCESS;
        }

        #endregion
    }
}
