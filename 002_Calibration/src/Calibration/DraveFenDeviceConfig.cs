/*
 * Configures a logger device for calibration by filling a LoggerProductInfoHandler's device
 * properties and overriding its product-info hooks with values looked up in ConstantTable and
 * StringTable. The constructor runs PreInitialize and InitializeDevice before any property is
 * assigned. ReadProductInfo and ApplyReadingsConfig both work on the ProductInfo passed by
 * reference, so their changes reach the caller.
 */
using System;
using DraveFen.SDK;
using FTD2XX_NET;

#pragma warning disable 1591

namespace Calibration
{
    internal sealed class DraveFenDeviceConfig : LoggerProductInfoHandler
    {
        internal DraveFenDeviceConfig()
            : base()
        {
            this.PreInitialize();
            this.InitializeDevice();
            // These assignments come after both initialization calls, so they overwrite any value
            // those calls set for the same properties.
            MinLogInterval = (uint)ConstantTable.GetInt32(15308);
            DeviceModel = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetInt32(15312);
            DeviceID = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetInt32(15316);
            // The same Threshold test decides the product name again in ReadProductInfo; string
            // 3344 is also that method's fallback name.
            if (RuntimeConfiguration.Threshold == ConstantTable.GetInt32(15320))
            {
                ProductName = StringTable.GetString(3365);
            }
            else
            {
                ProductName = StringTable.GetString(3344);
            }
            MaxBuffer = (uint)ConstantTable.GetInt32(15324);
            MemorySize = (uint)ConstantTable.GetInt32(15328);
            LowerTempLimit = (DraveFen.SDK.DraveFenIO.TEMP_LIMITS)ConstantTable.GetInt32(15332);
            UpperTempLimit = (DraveFen.SDK.DraveFenIO.TEMP_LIMITS)ConstantTable.GetInt32(15336);
            IsBusy2 = ConstantTable.GetInt32(15340) != 0;
            MultiSensor = ConstantTable.GetInt32(15344) != 0;
            LogSize = (uint)ConstantTable.GetInt32(15348);
        }

        internal override bool IsAckByte(byte ackByte)
        {
            // The comparison becomes 0 or 1 before it is tested, so the second constant picks the
            // range: if it is 1, bytes above the first constant count as acknowledgements; if it
            // is 0, bytes at or below it do.
            return (ackByte > ConstantTable.GetInt32(15268) ? 1 : 0) == ConstantTable.GetInt32(15272);
        }

        protected override void ApplyReadingsConfig(ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            productInfo.Version = StringTable.GetString(3314);
            // Any earlier NetworkInfo is replaced by a fresh instance.
            productInfo.NetworkInfo = new DraveFen.SDK.DraveFenIO.NetworkInfo();
            productInfo.NumReadingsConfig = (uint)ConstantTable.GetInt32(15276);
            productInfo.DeviceFlags = (DraveFen.SDK.DraveFenIO.DEVICE_FLAGS)((int)productInfo.DeviceFlags | ConstantTable.GetInt32(15280));
            productInfo.ExtraFlags = (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)((int)productInfo.ExtraFlags | ConstantTable.GetInt32(15284));
            // The AND mask runs after the OR, so it can clear bits that were just set.
            productInfo.ExtraFlags = (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)((int)productInfo.ExtraFlags & ConstantTable.GetInt32(15288));
        }

        protected override DraveFen.SDK.DraveFenIO.ERROR_CODES ReadProductInfo(TableInitializer initializer, ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            // The result never changes, so every branch below returns the same error code.
            DraveFen.SDK.DraveFenIO.ERROR_CODES result = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(15292);
            if (RuntimeConfiguration.Threshold == ConstantTable.GetInt32(15296) || this.HasValidChannelInfo(productInfo))
            {
                // The short-circuit order keeps PDFDescName from being read when PDFInfo is null.
                // The name is used only when it is longer than the constant; otherwise the fixed
                // string applies.
                if (this.SupportsExtendedStatus()
                    && productInfo.PDFInfo != null
                    && productInfo.PDFInfo.PDFDescName != null
                    && productInfo.PDFInfo.PDFDescName.Length > ConstantTable.GetInt32(15300))
                {
                    // ProductName and ProductID are given the same value on every branch.
                    ProductName = productInfo.PDFInfo.PDFDescName;
                    productInfo.ProductID = productInfo.PDFInfo.PDFDescName;
                }
                else
                {
                    ProductName = productInfo.ProductID = StringTable.GetString(3323);
                }
            }
            else
            {
                ProductName = productInfo.ProductID = StringTable.GetString(3344);
            }
            return result;
        }

        protected override bool CanHandleMessage(TableInitializer initializer)
        {
            // The initializer is ignored, so the answer is the same for every message.
            return ConstantTable.GetInt32(15304) != 0;
        }
    }
}
