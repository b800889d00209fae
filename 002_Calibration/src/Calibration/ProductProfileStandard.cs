/*
 * Sets up the SytaVan30 profile on WifiNetworkConfigurator. The constructor runs the shared setup
 * calls, then sets limits, sizes, IsBusy2 and a starting name picked by comparing
 * RuntimeConfiguration.Threshold with a table constant. ApplyReadingsConfig fills version,
 * readings count and flags into the ProductInfo passed by ref. ReadProductInfo then picks the
 * final name and copies it into both ProductName and ProductInfo.ProductID. This profile does not
 * override IsConnected.
 */
using System;
using System.Text;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    /// <summary>
    /// USB3.0 recorder specific settings
    /// </summary>
    internal sealed class ProductProfileStandard : WifiNetworkConfigurator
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
        internal ProductProfileStandard()
        {
            // Order matters: these calls precede the assignments so that the profile values are
            // not overwritten by them.
            PreInitialize();
            InitializeDevice();
            MinLogInterval = (UInt32)ConstantTable.GetInt32(35144);
            DeviceModel = DEVICE_TYPE.SytaVan30;
            DeviceID = DEVICE_TYPE.SytaVan30; 
            // The constant compared here has a different key from the one in ReadProductInfo, so
            // the starting name and the name chosen later can come from different tests.
            if (RuntimeConfiguration.Threshold == ConstantTable.GetInt32(35156))
            {
                ProductName = StringTable.GetString(3365);
            }
            else
            {
                ProductName = StringTable.GetString(3344);
            }
            MaxBuffer = (UInt32)ConstantTable.GetInt32(35160);
            MemorySize = (UInt32)ConstantTable.GetInt32(35164);
            LowerTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(35168);
            UpperTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(35172);            
            IsBusy2 = ConstantTable.GetInt32(35176) != 0;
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
            // The greater-than result, as 1 or 0, is compared with the second constant. With T and
            // 1, byte T+1 returns true and byte T returns false; any second constant other than 0
            // or 1 makes every byte fail.
            return ((value > ConstantTable.GetInt32(35104)) ? 1 : 0) == ConstantTable.GetInt32(35108);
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

        protected override void ApplyReadingsConfig(ref ProductInfo productInfo)
        {
            productInfo.Version = StringTable.GetString(3314);
            // A new NetworkInfo with default fields replaces the existing one, and no network
            // flags are set on it here.
            productInfo.NetworkInfo = new NetworkInfo();
            productInfo.NumReadingsConfig = (UInt32)ConstantTable.GetInt32(35112);
            productInfo.DeviceFlags |= DEVICE_FLAGS.DEVICEFLAGS_OVERRUN_STOP;
            productInfo.ExtraFlags |= (EXTRA_FLAGS)ConstantTable.GetInt32(35120);
            // After the OR adds one constant's bits, this AND keeps only the bits in the mask, so
            // it can undo part of that OR.
            productInfo.ExtraFlags &= (EXTRA_FLAGS)ConstantTable.GetInt32(35124);
        }

        protected override bool CanHandleMessage(TableInitializer eh)
        {
            // Every message is accepted, whatever eh holds.
            return true;
        }

        protected override ERROR_CODES ReadProductInfo(TableInitializer eh, ref ProductInfo productInfo)
        {
            ERROR_CODES ec;

            // A Threshold match or valid channel info leads to the extended-status branch;
            // anything else gets the fallback string below.
            if (RuntimeConfiguration.Threshold == ConstantTable.GetInt32(35136) ||
                HasValidChannelInfo(productInfo))
            {
                if (SupportsExtendedStatus())
                {
                    // The PDF descriptor name wins only when PDFInfo and its name are non-null and
                    // the name has at least one character.
                    if (productInfo.PDFInfo != null &&
                        productInfo.PDFInfo.PDFDescName != null &&
                        productInfo.PDFInfo.PDFDescName.Length > 0)
                    {
                        ProductName = productInfo.PDFInfo.PDFDescName;
                        productInfo.ProductID = productInfo.PDFInfo.PDFDescName;
                    }
                    else
                    {
                        // The chained assignment makes ProductName and ProductID identical.
                        ProductName = productInfo.ProductID = StringTable.GetString(3323);
                    }
                }
                else
                {
                    // Without extended status, the fixed string used here is the same one the
                    // constructor uses when Threshold matches.
                    ProductName = productInfo.ProductID = StringTable.GetString(3365);
                }
            }
            else
            {
                ProductName = productInfo.ProductID = StringTable.GetString(3344);
            }
            
            // SUCCESS is returned on every path; no branch produces an error code.
            ec = ERROR_CODES.SUCCESS;
            
            return ec;
        }
        #endregion //Protected Functions: Base Class Virtual Functions

    }
}
