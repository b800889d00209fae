/*
 * Checks and adjusts a product configuration before a device session starts. ValidateStart writes
 * corrections into productInfo, encodes the password and user info into bytes according to
 * firmware version and code page, then runs size, capability and sensor checks in order. At the
 * first failing check it sets handle.ErrorDetails and returns that check's code. CheckStartLimit
 * reads start counters from RawData. ComputeLogInterval derives a ushort interval and may lower
 * NumReadingsConfig or clear a DeviceFlags bit. The last three methods are virtual stubs that
 * return fixed table codes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SDK = DraveFen.SDK;

namespace Calibration
{
    internal abstract partial class BranchInstruction : AbstractDeviceSession
    {
        internal virtual SDK.DraveFenIO.ERROR_CODES ValidateStart(TableInitializer session, SDK.DraveFenIO.ProductInfo productInfo, SDK.DraveFenIO.DraveFenHandle handle)
        {
            // One configured start method is swapped for another before the supported-method check
            // further down, so that check sees the replacement value.
            if (productInfo.StartMethod == (SDK.DraveFenIO.START_METHOD)ConstantTable.GetInt(53956))
            {
                productInfo.StartMethod = (SDK.DraveFenIO.START_METHOD)ConstantTable.GetInt(53960);
            }
            // Caps the requested reading count at the product maximum. For example, a request of
            // 20000 with MaxReadings 16000 becomes 16000.
            if (productInfo.NumReadingsConfig > handle.Product.MaxReadings)
            {
                productInfo.NumReadingsConfig = handle.Product.MaxReadings;
            }
            List<byte> listCustomEncoding;
            List<byte> listCustomUserInfoEncoding;
            // && binds tighter than ||, so this branch is taken for firmware below the first
            // bound, or strictly between the second and third bounds.
            if (FirmwareVersion < ConstantTable.GetInt(53964) || FirmwareVersion > ConstantTable.GetInt(53968) && FirmwareVersion < ConstantTable.GetInt(53972))
            {
                // If the code page cannot be turned into an int or an encoding, the catch falls
                // back to ASCII, and .NET's ASCII encoder writes '?' for each non-ASCII character.
                try
                {
                    listCustomEncoding = new List<byte>(Encoding.GetEncoding(Convert.ToInt32(productInfo.CodePage)).GetBytes(productInfo.Password));
                }
                catch
                {
                    listCustomEncoding = new List<byte>(Encoding.ASCII.GetBytes(productInfo.Password));
                }
                try
                {
                    listCustomUserInfoEncoding = new List<byte>(Encoding.GetEncoding(Convert.ToInt32(productInfo.CodePage)).GetBytes(productInfo.UserInfo));
                }
                catch
                {
                    listCustomUserInfoEncoding = new List<byte>(Encoding.ASCII.GetBytes(productInfo.UserInfo));
                }
            }
            else
            {
                // In this branch the password is always UTF-8. The user info uses the code page
                // only when UsesLegacyEncoding is true, and that GetEncoding call has no fallback,
                // so an unsupported code page throws out of this method.
                listCustomEncoding = new List<byte>(Encoding.UTF8.GetBytes(productInfo.Password));
                if (UsesLegacyEncoding())
                {
                    Encoding encoding = Encoding.GetEncoding((int)productInfo.CodePage);
                    listCustomUserInfoEncoding = new List<byte>(encoding.GetBytes(productInfo.UserInfo));
                }
                else
                {
                    listCustomUserInfoEncoding = new List<byte>(Encoding.UTF8.GetBytes(productInfo.UserInfo));
                }
            }
            // An empty sensor list ends validation here with an empty detail message, before any
            // size or capability check runs.
            if (productInfo.Sensors.Count == 0)
            {
                handle.ErrorDetails = "";
                return (SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(53976);
            }
            if (FirmwareVersion > ConstantTable.GetInt(53980) && FirmwareVersion < ConstantTable.GetInt(53984))
            {
                // For firmware strictly inside this range, the device flags are ANDed with a table
                // mask, which drops the bits that are not in the mask.
                productInfo.DeviceFlags = (SDK.DraveFenIO.DEVICE_FLAGS)((int)productInfo.DeviceFlags & ConstantTable.GetInt(53988));
            }
            // The byte limit comes from productInfo.MaxUserInfo, not handle.Product. Any result
            // other than SUCCESS is passed back to the caller unchanged.
            SDK.DraveFenIO.ERROR_CODES returned = ValidateUserInfo(listCustomUserInfoEncoding, productInfo);
            if (returned != SDK.DraveFenIO.ERROR_CODES.SUCCESS)
            {
                handle.ErrorDetails = "The logger information is too large for this DraveFen";
                return returned;
            }
            // The limit counts encoded bytes, not characters. Under UTF-8, "é" takes two bytes, so
            // a password can fail here even when its character count fits.
            if (listCustomEncoding.Count > handle.Product.MaxPassword)
            {
                handle.ErrorDetails = "The password is too large for this DraveFen";
                return (SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(53992);
            }
            // HasFlag needs every bit of StartMethod to be set in the supported mask. A zero
            // StartMethod always passes.
            if (!handle.Product.StartMethodSupported.HasFlag(productInfo.StartMethod))
            {
                handle.ErrorDetails = "Start method is not supported by this DraveFen";
                return (SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(53996);
            }
            // Both restriction checks are skipped when AllowRestricted or SuperUser is on.
            if (!DeviceSettings2.Instance.AllowRestricted && !DeviceSettings2.Instance.SuperUser && FirmwareVersion == ConstantTable.GetInt(54000) && productInfo.DeviceFlags.HasFlag((SDK.DraveFenIO.DEVICE_FLAGS)ConstantTable.GetInt(54004)))
            {
                handle.ErrorDetails = "Device is not supported by this version of Electron";
                return (SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(54008);
            }
            if (!DeviceSettings2.Instance.AllowRestricted && !DeviceSettings2.Instance.SuperUser && productInfo.DeviceFlags.HasFlag((SDK.DraveFenIO.DEVICE_FLAGS)ConstantTable.GetInt(54012)) && !SupportsExtendedRead())
            {
                handle.ErrorDetails = "Device is not supported by this version of Electron";
                return (SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(54016);
            }
            // A sensor count below the general minimum fails, and one firmware version also has
            // its own minimum.
            if (productInfo.Sensors.Count < ConstantTable.GetInt(54020) || FirmwareVersion == ConstantTable.GetInt(54024) && productInfo.Sensors.Count < ConstantTable.GetInt(54028))
            {
                handle.ErrorDetails = "Invalid number of supported sensors";
                return (SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(54032);
            }
            // These clamps, and the later ones, run only after every check has passed, so a failed
            // validation leaves these fields as they were.
            productInfo.MaxStartsConfig = ByteUtilities.ClampToMax(productInfo.MaxStartsConfig);
            productInfo.DurationLimit = ByteUtilities.ClampToMax(productInfo.DurationLimit);
            if (FirmwareVersion <= ConstantTable.GetInt(54036))
            {
                productInfo.Sensors[ConstantTable.GetInt(54040)].ConsecutiveAlertDelay = ByteUtilities.ClampToMax(productInfo.Sensors[ConstantTable.GetInt(54044)].ConsecutiveAlertDelay);
                productInfo.Sensors[ConstantTable.GetInt(54048)].NonConsecutiveAlertDelay = ByteUtilities.ClampToMax(productInfo.Sensors[ConstantTable.GetInt(54052)].NonConsecutiveAlertDelay);
            }
            if (FirmwareVersion == ConstantTable.GetInt(54056))
            {
                productInfo.Sensors[ConstantTable.GetInt(54060)].ConsecutiveAlertDelay = ByteUtilities.ClampToMax(productInfo.Sensors[ConstantTable.GetInt(54064)].ConsecutiveAlertDelay);
                productInfo.Sensors[ConstantTable.GetInt(54068)].NonConsecutiveAlertDelay = ByteUtilities.ClampToMax(productInfo.Sensors[ConstantTable.GetInt(54072)].NonConsecutiveAlertDelay);
            }
            // Caps StartDelay at the product's MaxRecordDelay.
            if (handle.Product.MaxRecordDelay < productInfo.StartDelay)
            {
                productInfo.StartDelay = handle.Product.MaxRecordDelay;
            }
            return (SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(54076);
        }

        /// <summary>
        /// Compares the encoded user-info length with the per-product limit. Overrides can apply
        /// other rules to the same bytes.
        /// </summary>
        protected virtual SDK.DraveFenIO.ERROR_CODES ValidateUserInfo(List<byte> userInfoBytes, SDK.DraveFenIO.ProductInfo productInfo)
        {
            if (userInfoBytes.Count > productInfo.MaxUserInfo)
            {
                return (SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(54080);
            }
            return (SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(54084);
        }

        internal virtual SDK.DraveFenIO.ERROR_CODES CheckStartLimit(TableInitializer session, SDK.DraveFenIO.ProductInfo productInfo, SDK.DraveFenIO.DraveFenHandle handle)
        {
            // Stores a default code in the ErrorCode field, which is returned unless the limit
            // condition below is met.
            ErrorCode = (SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(54088);
            uint c = handle.Product.NumberOfStarts;
            // Both counters are decoded from slices of RawData whose bounds come from the
            // session's StartCountRange and ExtraStartsRange.
            uint d = ByteUtilities.BytesToUInt32(SliceBuffer(session.StartCountRange[ConstantTable.GetInt(54092)], session.StartCountRange[ConstantTable.GetInt(54096)], RawData));
            uint e = ByteUtilities.BytesToUInt32(SliceBuffer(session.ExtraStartsRange[ConstantTable.GetInt(54100)], session.ExtraStartsRange[ConstantTable.GetInt(54104)], RawData));
            // Starts are blocked only when all of these hold: the flag is set, e is above the
            // threshold, the device's start count has reached d + e, and the user is not
            // SuperUser. For example, c=10, d=8 and e=2 blocks the start, because 10 >= 10.
            if (productInfo.DeviceFlags.HasFlag((SDK.DraveFenIO.DEVICE_FLAGS)ConstantTable.GetInt(54108)) && e > (uint)ConstantTable.GetInt(54112) && c >= d + e && !DeviceSettings2.Instance.SuperUser)
            {
                ErrorCode = (SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(54116);
            }
            return ErrorCode;
        }

        protected ushort ComputeLogInterval(SDK.DraveFenIO.ProductInfo productInfo, SDK.DraveFenIO.DraveFenHandle handle)
        {
            // c is the log interval divided by a table constant, and it stays in those units until
            // it is returned.
            uint c = productInfo.LogInterval / (uint)ConstantTable.GetInt(54120);
            uint d = (uint)ConstantTable.GetInt(54124);
            // With AllowRestricted or SuperUser on, the duration limit comes from the caller's
            // productInfo. Otherwise it comes from the product definition.
            if (DeviceSettings2.Instance.AllowRestricted || DeviceSettings2.Instance.SuperUser)
            {
                d = productInfo.DurationLimit;
            }
            else
            {
                d = handle.Product.DurationLimit;
            }
            if (d > (uint)ConstantTable.GetInt(54128))
            {
                if (productInfo.DeviceFlags.HasFlag((SDK.DraveFenIO.DEVICE_FLAGS)ConstantTable.GetInt(54132)))
                {
                    productInfo.DeviceFlags = (SDK.DraveFenIO.DEVICE_FLAGS)((int)productInfo.DeviceFlags & ConstantTable.GetInt(54136));
                }
                // Limits the total c * readings to d times a factor. With 1000 readings and a
                // product limit of 50000, a c of 60 is lowered to 50. When NumReadingsConfig is
                // zero the product is zero, so the division below is never reached.
                if (c * productInfo.NumReadingsConfig > (uint)((int)d * ConstantTable.GetInt(54140)))
                {
                    c = d * (uint)ConstantTable.GetInt(54144) / productInfo.NumReadingsConfig;
                }
            }
            // The min and max log intervals are divided by the same kind of scaling before
            // comparison, so c is clamped in its own units.
            if (c < MinLogInterval / (uint)ConstantTable.GetInt(54148))
            {
                c = MinLogInterval / (uint)ConstantTable.GetInt(54152);
            }
            if (c > MaxLogInterval / (uint)ConstantTable.GetInt(54156))
            {
                c = MaxLogInterval / (uint)ConstantTable.GetInt(54160);
            }
            // The minimum clamp can raise c, so after it the same duration limit is enforced by
            // reducing NumReadingsConfig instead of c.
            if (d > (uint)ConstantTable.GetInt(54164))
            {
                if (c * productInfo.NumReadingsConfig > (uint)((int)d * ConstantTable.GetInt(54168)))
                {
                    productInfo.NumReadingsConfig = d * (uint)ConstantTable.GetInt(54172) / c;
                }
            }
            // For one firmware version, intervals that ByteUtilities.NeedsIntervalAdjustment flags
            // are reduced by a table constant.
            if (FirmwareVersion == ConstantTable.GetInt(54176) && ByteUtilities.NeedsIntervalAdjustment(Convert.ToInt32(c)))
            {
                c -= (uint)ConstantTable.GetInt(54180);
            }
            // The cast to ushort is unchecked, so only the low 16 bits of c are returned.
            return (ushort)c;
        }

        /// <summary>
        /// The base implementation ignores its arguments and returns a fixed table code. Derived
        /// classes can override it.
        /// </summary>
        internal virtual SDK.DraveFenIO.ERROR_CODES ValidateRecordSource(TableInitializer session, SDK.DraveFenIO.ProductInfo productInfo, SDK.DraveFenIO.DraveFenHandle handle)
        {
            return (SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(54184);
        }

        /// <summary>
        /// Returns a fixed table code without reading the session.
        /// </summary>
        internal virtual SDK.DraveFenIO.ERROR_CODES CheckSource(TableInitializer session)
        {
            return (SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(54188);
        }

        /// <summary>
        /// Returns a fixed ModuleFlags value taken from the table.
        /// </summary>
        internal virtual ModuleFlags CreateResult()
        {
            return (ModuleFlags)ConstantTable.GetInt(54192);
        }
    }
}
