/*
 * Sets up the SytaVanWL30 profile on WifiNetworkConfigurator. It fixes the product name at
 * construction and supplies connection and message-handling answers from table constants. Unlike
 * the Standard and Extended profiles, it does not override ReadProductInfo, so nothing here
 * changes ProductName after the constructor. ApplyReadingsConfig fills network and readings
 * settings into a ProductInfo that the caller passes by ref.
 */
using System;
using System.Text;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    /// <summary>
    /// USB3.0 network recorder
    /// </summary>
    internal sealed class ProductProfileLegacy : WifiNetworkConfigurator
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
        /// USB3.0 network recorder specific settings
        /// </summary>
        internal ProductProfileLegacy()
            : base()
        {
            // These two setup calls run before the assignments, so the profile's own limits and
            // sizes take effect over any values these calls set.
            PreInitialize();
            InitializeDevice();
            MinLogInterval = (UInt32)ConstantTable.GetInt32(35464);
            DeviceModel = DEVICE_TYPE.SytaVanWL30;
            DeviceID = DEVICE_TYPE.SytaVanWL30;
            // The name comes from a single string key, with no Threshold check as in the Standard
            // and Extended profiles.
            ProductName = StringTable.GetString(5060);
            MaxBuffer = (UInt32)ConstantTable.GetInt32(35476);
            MemorySize = (UInt32)ConstantTable.GetInt32(35480);
            LowerTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(35484);
            UpperTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(35488);                
            IsBusy2 = ConstantTable.GetInt32(35492) != 0;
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
            // True only when the strict greater-than test against the first constant, taken as 1
            // or 0, equals the second constant. For example, with T and 0, every byte up to and
            // including T is an acknowledgement.
            return ((value > ConstantTable.GetInt32(35424)) ? 1 : 0) == ConstantTable.GetInt32(35428);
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
            productInfo.Version = StringTable.GetString(5051);
            // A fresh NetworkInfo replaces the old one, so only the network fields set here
            // survive.
            productInfo.NetworkInfo = new NetworkInfo();
            productInfo.NetworkInfo.NetWorkConfig = NETWORK_FLAGS.NETWORKFLAGS_SUPPORT_NETWORK;
            productInfo.NetworkInfo.WifiSettingsVersion = (WIFI_SETTINGS_VERSION)ConstantTable.GetInt32(35436);
            productInfo.NumReadingsConfig = (UInt32)ConstantTable.GetInt32(35440);
            productInfo.DeviceFlags |= DEVICE_FLAGS.DEVICEFLAGS_OVERRUN_STOP;
            productInfo.ExtraFlags |= (EXTRA_FLAGS)ConstantTable.GetInt32(35448);
            // This AND runs after the OR, so the mask limits the final ExtraFlags and can remove
            // bits the previous line added.
            productInfo.ExtraFlags &= (EXTRA_FLAGS)ConstantTable.GetInt32(35452);
        }

        protected override bool IsConnected() { return ConstantTable.GetInt32(35456) != 0; }

        protected override bool CanHandleMessage(TableInitializer eh)
        {
            // The answer ignores eh and depends only on whether the table constant is nonzero.
            return ConstantTable.GetInt32(35460) != 0;
        }

        #endregion //Protected Functions: Base Class Virtual Functions

    }
}
