/*
 * Defines a device profile on LoggerProductInfoHandler whose product name depends on
 * RuntimeConfiguration.Threshold. The constructor picks one of two StringTable names, and
 * ReadProductInfo later chooses a name again from the ProductInfo it receives. Each branch of
 * ReadProductInfo writes the chosen name to both this.ProductName and productInfo.ProductID, so
 * the two match after the call. ApplyReadingsConfig fills in the version, network settings and
 * reading count, and merges table masks into the existing flags.
 */
namespace Calibration
{
    using System;
    using DraveFen.SDK.DraveFenIO;

    internal sealed class FullSensorProfile : LoggerProductInfoHandler
    {
        internal FullSensorProfile()
        {
            this.PreInitialize();
            this.InitializeDevice();
            this.MinLogInterval = (uint) ConstantTable.GetValue(0x41e8);
            this.DeviceModel = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE) ConstantTable.GetValue(0x41ec);
            this.DeviceID = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE) ConstantTable.GetValue(0x41f0);
            // The two names chosen here are the same StringTable entries that ReadProductInfo uses
            // for its unsupported-extended-status branch (0xd5a) and its final else (0xd71).
            if (RuntimeConfiguration.Threshold == ConstantTable.GetValue(0x41f4))
            {
                this.ProductName = StringTable.GetString(0xd5a);
            }
            else
            {
                this.ProductName = StringTable.GetString(0xd71);
            }
            this.MaxBuffer = (uint) ConstantTable.GetValue(0x41f8);
            this.MemorySize = (uint) ConstantTable.GetValue(0x41fc);
            this.LowerTempLimit = (DraveFen.SDK.DraveFenIO.TEMP_LIMITS) ConstantTable.GetValue(0x4200);
            this.UpperTempLimit = (DraveFen.SDK.DraveFenIO.TEMP_LIMITS) ConstantTable.GetValue(0x4204);
            this.IsBusy2 = ConstantTable.GetValue(0x4208) != 0;
            this.MultiSensor = ConstantTable.GetValue(0x420c) != 0;
            this.LogSize = (uint) ConstantTable.GetValue(0x4210);
        }

        protected override bool IsConnected()
        {
            return ConstantTable.GetValue(0x41b4) != 0;
        }

        internal override bool IsAckByte(byte value)
        {
            return ((value > ConstantTable.GetValue(0x41b8)) ? 1 : 0) == ConstantTable.GetValue(0x41bc);
        }

        protected override void ApplyReadingsConfig(ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            productInfo.Version = StringTable.GetString(0xd3a);
            // A new NetworkInfo replaces whatever productInfo held, so earlier network settings
            // are dropped before the two fields below are set.
            productInfo.NetworkInfo = new DraveFen.SDK.DraveFenIO.NetworkInfo();
            productInfo.NetworkInfo.NetWorkConfig = (DraveFen.SDK.DraveFenIO.NETWORK_FLAGS) ConstantTable.GetValue(0x41c0);
            productInfo.NetworkInfo.WifiSettingsVersion = (DraveFen.SDK.DraveFenIO.WIFI_SETTINGS_VERSION) ConstantTable.GetValue(0x41c4);
            productInfo.NumReadingsConfig = (uint) ConstantTable.GetValue(0x41c8);
            productInfo.DeviceFlags = (DraveFen.SDK.DraveFenIO.DEVICE_FLAGS) (((int) productInfo.DeviceFlags) | ConstantTable.GetValue(0x41cc));
            productInfo.ExtraFlags = (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS) (((int) productInfo.ExtraFlags) | ConstantTable.GetValue(0x41d0));
            // The AND runs after the OR, so ExtraFlags ends up as (old | added bits) masked. An
            // added bit that the mask excludes is cleared again.
            productInfo.ExtraFlags = (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS) (((int) productInfo.ExtraFlags) & ConstantTable.GetValue(0x41d4));
        }

        protected override DraveFen.SDK.DraveFenIO.ERROR_CODES ReadProductInfo(TableInitializer message, ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            // The result comes from a table value, and no branch below changes it, so the returned
            // code does not depend on which name is picked.
            DraveFen.SDK.DraveFenIO.ERROR_CODES result = (DraveFen.SDK.DraveFenIO.ERROR_CODES) ConstantTable.GetValue(0x41d8);
            // The || short-circuits, so HasValidChannelInfo is called only when Threshold does not
            // match. If both tests fail, the final else assigns the 0xd71 name.
            if ((RuntimeConfiguration.Threshold == ConstantTable.GetValue(0x41dc)) || this.HasValidChannelInfo(productInfo))
            {
                if (this.SupportsExtendedStatus())
                {
                    // The checks run left to right, so Length is read only when PDFInfo and
                    // PDFDescName are both non-null. A name that is no longer than the table limit
                    // falls through to the 0xd43 entry.
                    if ((productInfo.PDFInfo != null)
                        && (productInfo.PDFInfo.PDFDescName != null)
                        && (productInfo.PDFInfo.PDFDescName.Length > ConstantTable.GetValue(0x41e0)))
                    {
                        this.ProductName = productInfo.PDFInfo.PDFDescName;
                        productInfo.ProductID = productInfo.PDFInfo.PDFDescName;
                    }
                    else
                    {
                        // The chained assignment stores the string in productInfo.ProductID and
                        // then in this.ProductName, so both hold the same reference.
                        this.ProductName = productInfo.ProductID = StringTable.GetString(0xd43);
                    }
                }
                else
                {
                    this.ProductName = productInfo.ProductID = StringTable.GetString(0xd5a);
                }
            }
            else
            {
                this.ProductName = productInfo.ProductID = StringTable.GetString(0xd71);
            }
            return result;
        }

        protected override bool CanHandleMessage(TableInitializer message)
        {
            return ConstantTable.GetValue(0x41e4) != 0;
        }
    }
}
