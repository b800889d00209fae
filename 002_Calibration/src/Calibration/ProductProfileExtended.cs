/*
 * Sets up the SytaVanUsb30 profile on top of WifiNetworkConfigurator. The constructor runs the
 * shared setup calls first, then overwrites the limits, sizes, flags and a starting product name
 * with values taken from ConstantTable and StringTable. The overrides answer the base class's
 * per-device questions: how an acknowledge byte is recognised, whether the device counts as
 * connected, and what readings and network settings go into a ProductInfo. ProductName is assigned
 * at construction and again by ReadProductInfo, which also writes the same name into
 * ProductInfo.ProductID.
 */
using System;
using System.Text;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    /// <summary>
    /// USB3.0 recorder specific settings
    /// </summary>
    internal sealed class ProductProfileExtended : WifiNetworkConfigurator
    {
        /*******************************************************
         * 
         * 
         * Properties
         * 
         * 
         * *****************************************************/
        #region Properties

        /// <summary>
        /// USB3.0 recorder specific settings
        /// </summary>
        internal ProductProfileExtended()
        {
            // PreInitialize and InitializeDevice must come before the assignments below, so that
            // any values these calls give the same properties are replaced by this profile's
            // values rather than the other way round.
            PreInitialize();
            InitializeDevice();
            MinLogInterval = (UInt32)ConstantTable.GetInt32(35232);
            DeviceModel = DEVICE_TYPE.SytaVanUsb30;
            DeviceID = DEVICE_TYPE.SytaVanUsb30;
            // The starting name depends on whether RuntimeConfiguration.Threshold equals a table
            // constant. ReadProductInfo compares Threshold against a different constant key and
            // may replace this name later.
            if (RuntimeConfiguration.Threshold == ConstantTable.GetInt32(35244))
            {
                ProductName = StringTable.GetString(3418);
            }
            else
            {
                ProductName = StringTable.GetString(3441);
            }
            MaxBuffer = (UInt32)ConstantTable.GetInt32(35248);
            MemorySize = (UInt32)ConstantTable.GetInt32(35252);
            LowerTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(35256);
            UpperTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(35260);                
            // Any nonzero table value makes IsBusy2 true, not only 1.
            IsBusy2 = ConstantTable.GetInt32(35264) != 0;
        }

        #endregion //Properties

        /*******************************************************
         * 
         * 
         * Internal Functions: Base Class Virtual Functions
         * 
         * 
         * *****************************************************/
        #region Internal Functions: Base Class Virtual Functions

        internal override bool IsAckByte(byte value)
        {
            // The byte is compared strictly against one constant, and the 1 or 0 result must equal
            // a second constant. With constants T and 1, byte T+1 gives 1 and returns true, while
            // byte T gives 0 and returns false. If the second constant is neither 0 nor 1, no byte
            // matches.
            return ((value > ConstantTable.GetInt32(35184)) ? 1 : 0) == ConstantTable.GetInt32(35188);
        }
        #endregion //Internal Functions: Base Class Virtual Functions

        /*******************************************************
         * 
         * 
         * Protected Functions: Base Class Virtual Functions
         * 
         * 
         * *****************************************************/
        #region Protected Functions: Base Class Virtual Functions

        protected override bool IsConnected() { return ConstantTable.GetInt32(35180) != 0; }

        /// <summary>
        /// Edits the caller's ProductInfo in place through ref. Assigning a new NetworkInfo drops
        /// any network settings the ProductInfo already held before the two fields below are
        /// filled.
        /// </summary>
        protected override void ApplyReadingsConfig(ref ProductInfo productInfo)
        {
            productInfo.Version = StringTable.GetString(3314);
            productInfo.NetworkInfo = new NetworkInfo();
            productInfo.NetworkInfo.NetWorkConfig = NETWORK_FLAGS.NETWORKFLAGS_SUPPORT_NETWORK;
            productInfo.NetworkInfo.WifiSettingsVersion = (WIFI_SETTINGS_VERSION)ConstantTable.GetInt32(35196);
            productInfo.NumReadingsConfig = (UInt32)ConstantTable.GetInt32(35200);
            // The flags are merged, not replaced: OVERRUN_STOP is added, then one constant's bits
            // are set, and the result is masked by another constant. The mask can therefore clear
            // bits that the OR or earlier code had set.
            productInfo.DeviceFlags |= DEVICE_FLAGS.DEVICEFLAGS_OVERRUN_STOP;
            productInfo.ExtraFlags |= (EXTRA_FLAGS)ConstantTable.GetInt32(35208);
            productInfo.ExtraFlags &= (EXTRA_FLAGS)ConstantTable.GetInt32(35212);
        }

        protected override bool CanHandleMessage(TableInitializer eh)
        {
            // Accepts every message regardless of eh.
            return true;
        }

        protected override ERROR_CODES ReadProductInfo(TableInitializer eh, ref ProductInfo productInfo)
        {
            ERROR_CODES ec;

            // Either a Threshold match or valid channel info leads to the extended-status check.
            // Failing both gives the fixed fallback name at the bottom.
            if (RuntimeConfiguration.Threshold == ConstantTable.GetInt32(35224) ||
                HasValidChannelInfo(productInfo))
            {
                if (SupportsExtendedStatus())
                {
                    // The descriptor name is used only when PDFInfo and PDFDescName are both
                    // non-null and the name is non-empty. A null or empty name falls through to a
                    // fixed string.
                    if (productInfo.PDFInfo != null &&
                        productInfo.PDFInfo.PDFDescName != null &&
                        productInfo.PDFInfo.PDFDescName.Length > 0)
                    {
                        ProductName = productInfo.PDFInfo.PDFDescName;
                        productInfo.ProductID = productInfo.PDFInfo.PDFDescName;
                    }
                    else
                    {
                        // The chained assignment gives ProductName and ProductID the same string.
                        ProductName = productInfo.ProductID = StringTable.GetString(3395);
                    }
                }
                else
                {
                    ProductName = productInfo.ProductID = StringTable.GetString(3418);
                }
            }
            else
            {
                ProductName = productInfo.ProductID = StringTable.GetString(3441);
            }
            
            // Every branch reports SUCCESS, so callers cannot tell from the code which name was
            // chosen.
            ec = ERROR_CODES.SUCCESS;

            return ec;
        }
        #endregion //Protected Functions: Base Class Virtual Functions

    }
}
