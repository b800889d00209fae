/*
 * Sets up the first-generation tag logger: the constructor runs base initialization and then fixes
 * the model, log interval, buffer, memory, log size and temperature range as literal values.
 * ApplyReadingsConfig writes a fixed version label, an empty network block and zero readings
 * configurations, sets the USB-battery and low-power flags and clears the confirmation-button
 * flag. IsConnected and CanHandleMessage always return false.
 */
using System;
using FTD2XX_NET;
using DraveFen.Utilities;

using DraveFenIO = DraveFen.SDK.DraveFenIO;
using ErrorCodes = DraveFen.SDK.DraveFenIO.ERROR_CODES;
using TempLimits = DraveFen.SDK.DraveFenIO.TEMP_LIMITS;
using MD5Hash = System.UInt64;


namespace Calibration
{
    internal sealed class PrimaryDeviceConfig : LoggerProductInfoHandler
    {
        internal PrimaryDeviceConfig()
        {
            // Both setup calls run before the assignments below, so any value they give these
            // properties is overwritten.
            PreInitialize();
            InitializeDevice();

            MinLogInterval = 1000;
            DeviceModel = DraveFenIO.DEVICE_TYPE.Tag76;
            DeviceID = DraveFenIO.DEVICE_TYPE.Tag76;
            ProductName = Res.TAG_V1_Label;
            MaxBuffer = 4096;
            MemorySize = 0x10000;
            LowerTempLimit = TempLimits.TL_TAG76_LOW;
            UpperTempLimit = TempLimits.TL_TAG76_HIGH;
            IsBusy2 = true;
            MultiSensor = false;
            LogSize = 10240;
        }

        internal override bool IsAckByte(byte readData)
        {
            // Any nonzero byte counts as an acknowledgement; only 0 does not.
            return (readData > 0) == true;
        }

        protected override void ApplyReadingsConfig(ref DraveFenIO.ProductInfo pInfo)
        {
            pInfo.Version = Res.TAG_V1_Version_Label;

            pInfo.NetworkInfo = new DraveFenIO.NetworkInfo();
            pInfo.NetworkInfo.NetWorkConfig = DraveFenIO.NETWORK_FLAGS.NONE;
            pInfo.NetworkInfo.WifiSettingsVersion = DraveFenIO.WIFI_SETTINGS_VERSION.UNDEFINED;

            pInfo.NumReadingsConfig = 0x00;

            pInfo.DeviceFlags |= DraveFenIO.DEVICE_FLAGS.DF_USBBATTC;
            pInfo.ExtraFlags |= DraveFenIO.EXTRA_FLAGS.XF_LOWPWR;
            pInfo.ExtraFlags &= ~DraveFenIO.EXTRA_FLAGS.XF_CONFIRMATIONBUTTON;
        }

        protected override bool IsConnected()
        {
            return false;
        }

        protected override bool CanHandleMessage(TableInitializer session)
        {
            return false;
        }
    }

}
