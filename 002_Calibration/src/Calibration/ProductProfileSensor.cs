/*
 * Sets up the SytaVanTM362CUsb30 profile on AlertConfigurator. The constructor sets the name,
 * device type, buffer, memory and temperature limits after the shared setup calls, but not
 * MinLogInterval or IsBusy2. ApplyReadingsConfig writes alert limits and alert thresholds into a
 * ProductInfo passed by ref and turns DA control off.
 */
using System;
using System.Text;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    /// <summary>
    /// USB3.0 recorder with alert functions
    /// </summary>
    internal sealed class ProductProfileSensor : AlertConfigurator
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
        /// USB3.0 recorder with alert functions specific settings
        /// </summary>
        internal ProductProfileSensor()
            : base()
        {
            // The setup calls run before the assignments so that the values below are the ones
            // that remain.
            PreInitialize();
            InitializeDevice();
            ProductName = StringTable.GetString(5023);
            DeviceID = DEVICE_TYPE.SytaVanTM362CUsb30;
            DeviceModel = DEVICE_TYPE.SytaVanTM362CUsb30;
            MaxBuffer = (UInt32)ConstantTable.GetInt32(35352);
            MemorySize = (UInt32)ConstantTable.GetInt32(35340);
            LowerTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(35344);
            UpperTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(35348);                
        }         

        #endregion //Properties

        /*******************************************************
         * 
         * 
         * Protected Functions: Base Class Virtual Functions
         * 
         * 
         * *****************************************************/
        #region Protected Functions: Base Class Virtual Functions

        protected override bool SupportsExtendedRead() { return ConstantTable.GetInt32(35268) != 0; }

        protected override void ApplyReadingsConfig(ref ProductInfo productInfo)
        {
            // The sensor and threshold indices come from the table, so Sensors and AlertThreshold
            // must already be allocated with entries at those positions, or the assignment throws.
            productInfo.Sensors[ConstantTable.GetInt32(35272)].UpperAlert = ConstantTable.GetNumber(35276);
            productInfo.Sensors[ConstantTable.GetInt32(35284)].LowerAlert = ConstantTable.GetNumber(35288);
            productInfo.AlertThreshold[ConstantTable.GetInt32(35296)] = ConstantTable.GetNumber(35300);
            productInfo.AlertThreshold[ConstantTable.GetInt32(35308)] = ConstantTable.GetNumber(35312);
            // ExtraFlags is only ORed here, with no mask, so bits already present are kept.
            productInfo.ExtraFlags |= (EXTRA_FLAGS)ConstantTable.GetInt32(35320);
            productInfo.ExtraFlags |= (EXTRA_FLAGS)ConstantTable.GetInt32(35324);
            // DAControl is replaced outright, discarding any flags the ProductInfo had.
            productInfo.DAControl = DACONTROL_FLAGS.NONE;
        }

        #endregion //Protected Functions: Base Class Virtual Functions

    }
}
