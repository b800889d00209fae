/*
 * Sets up the SytaVanWLExt30 profile on LoggerProductInfoHandler rather than a Wi-Fi configurator.
 * The constructor sets limits, sizes, the MultiSensor switch and LogSize from ConstantTable after
 * the shared setup calls. ApplyReadingsConfig fills version, readings count and flags into a
 * ProductInfo passed by ref. It attaches an empty NetworkInfo without setting any network flags.
 */
using System;
using System.Text;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    /// <summary>
    /// USB3.0 multi sensor recorder
    /// </summary>
    internal sealed class ProductProfileMultiSensor : LoggerProductInfoHandler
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
        /// USB3.0 multi sensor recorder specific settings
        /// </summary>
        internal ProductProfileMultiSensor()
            : base ()
        {
            // The property assignments below must follow these setup calls so that they are not
            // overwritten by them.
            PreInitialize();
            InitializeDevice();
            MinLogInterval = (UInt32)ConstantTable.GetInt32(35384);
            DeviceModel = DEVICE_TYPE.SytaVanWLExt30;
            DeviceID = DEVICE_TYPE.SytaVanWLExt30;
            ProductName = StringTable.GetString(3492); 
            MaxBuffer = (UInt32)ConstantTable.GetInt32(35396);
            MemorySize = (UInt32)ConstantTable.GetInt32(35400);
            LowerTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(35404);
            UpperTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(35408);                
            IsBusy2 = ConstantTable.GetInt32(35412) != 0;
            // MultiSensor and LogSize are set only in this profile's constructor. Any nonzero
            // table value switches MultiSensor on.
            MultiSensor = ConstantTable.GetInt32(35416) != 0;
            LogSize = (UInt32)ConstantTable.GetInt32(35420);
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
            // The strict comparison result, as 1 or 0, must equal the second constant. With
            // constants T and 1, only bytes above T are acknowledgements.
            return ((value > ConstantTable.GetInt32(35356)) ? 1 : 0) == ConstantTable.GetInt32(35360);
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
            productInfo.Version = StringTable.GetString(5042);
            // The new NetworkInfo is left with its defaults: neither NetWorkConfig nor
            // WifiSettingsVersion is assigned here, unlike the Wi-Fi profiles.
            productInfo.NetworkInfo = new NetworkInfo();
            productInfo.NumReadingsConfig = (UInt32)ConstantTable.GetInt32(35364);
            productInfo.DeviceFlags |= DEVICE_FLAGS.DEVICEFLAGS_OVERRUN_STOP;
            productInfo.ExtraFlags |= (EXTRA_FLAGS)ConstantTable.GetInt32(35372);
            // The mask is applied after the OR, so it decides the final ExtraFlags, including bits
            // set just before it.
            productInfo.ExtraFlags &= (EXTRA_FLAGS)ConstantTable.GetInt32(35376);
        }

        protected override bool CanHandleMessage(TableInitializer eh)
        {
            // Message handling is decided only by the table constant being nonzero; eh is not
            // examined.
            return ConstantTable.GetInt32(35380) != 0;
        }

        #endregion //Protected Functions: Base Class Virtual Functions

    }
}
