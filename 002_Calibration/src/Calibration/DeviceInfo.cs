/*
 * Builds device profiles that fill the shared AlertConfigWriter settings (logging interval, model,
 * identifier, name, buffer and memory sizes, temperature limits) and override its capability
 * checks. Each constructor calls PreInitialize and then InitializeDevice before assigning its own
 * values, so those assignments replace anything the two calls set on the same properties. Numbers
 * and flags come from ConstantTable and text from StringTable by index, so a changed setting means
 * a changed table entry. In the dated and extended profiles, DeviceID steers later calls:
 * IsSynchronized and ApplyReadingsConfig branch on it. Their ValidateProductInfo can also lower
 * LowerTempLimit from a date read out of the product info.
 */
using System;

namespace Calibration
{
    /// <summary>
    /// Profile whose capability answers come straight from table constants and not from its own
    /// state; AlternateDeviceProfile inherits from it.
    /// </summary>
    internal class DefaunorriLiaProfile : AlertConfigWriter
    {
        /// <summary>
        /// Initialization runs first so the values below are the ones left in place; moving the two
        /// calls after the assignments would let them overwrite these properties if they touch
        /// them.
        /// </summary>
        internal DefaunorriLiaProfile()
        {
            PreInitialize();
            InitializeDevice();
            base.MinLogInterval = (uint)ConstantTable.GetInt32(35888);
            base.DeviceModel = (global::DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetInt32(35892);
            base.DeviceID = (global::DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetInt32(35896);
            base.ProductName = StringTable.GetString(5128);
            base.MaxBuffer = (uint)ConstantTable.GetInt32(35900);
            base.MemorySize = (uint)ConstantTable.GetInt32(35904);
            base.LowerTempLimit = (global::DraveFen.SDK.DraveFenIO.TEMP_LIMITS)ConstantTable.GetInt32(35908);
            base.UpperTempLimit = (global::DraveFen.SDK.DraveFenIO.TEMP_LIMITS)ConstantTable.GetInt32(35912);
        }

        protected override bool SupportsExtendedRead()
        {
            // A nonzero table entry reads as true and zero as false; the other boolean overrides
            // follow the same rule.
            return ConstantTable.GetInt32(35856) != 0;
        }

        internal override bool IsAckByte(byte value)
        {
            // The byte is turned into 1 when it exceeds the threshold entry and 0 otherwise, then
            // matched against the second entry. If that entry is 1, bytes above the threshold
            // count; if it is 0, bytes at or below it count.
            return (value > ConstantTable.GetInt32(35860) ? 1 : 0) == ConstantTable.GetInt32(35864);
        }

        protected override bool IsSynchronized()
        {
            return ConstantTable.GetInt32(35868) != 0;
        }

        protected override void ApplyReadingsConfig(ref global::DraveFen.SDK.DraveFenIO.ProductInfo info)
        {
            global::DraveFen.SDK.DraveFenIO.ProductInfo productInfo = info;
            // OR only adds bits, so flags already set on the incoming info are kept.
            productInfo.DeviceFlags = (global::DraveFen.SDK.DraveFenIO.DEVICE_FLAGS)((int)productInfo.DeviceFlags | ConstantTable.GetInt32(35872));
            // Assigned through the ref parameter, so the caller's info receives this count and
            // version.
            info.NumReadingsConfig = (uint)ConstantTable.GetInt32(35876);
            info.Version = StringTable.GetString(4873);
            global::DraveFen.SDK.DraveFenIO.ProductInfo productInfo2 = info;
            productInfo2.ExtraFlags = (global::DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)((int)productInfo2.ExtraFlags | ConstantTable.GetInt32(35880));
        }

        protected override bool UsesLegacyEncoding()
        {
            return ConstantTable.GetInt32(35884) != 0;
        }
    }

    /// <summary>
    /// C# runs the DefaunorriLiaProfile constructor first, so initialization happens twice and each
    /// property set there is replaced below. IsAckByte, IsSynchronized and UsesLegacyEncoding are
    /// inherited unchanged.
    /// </summary>
    internal sealed class AlternateDeviceProfile : DefaunorriLiaProfile
    {
        internal AlternateDeviceProfile()
        {
            PreInitialize();
            InitializeDevice();
            base.MinLogInterval = (uint)ConstantTable.GetInt32(35932);
            base.DeviceModel = (global::DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetInt32(35936);
            base.DeviceID = (global::DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetInt32(35940);
            base.ProductName = StringTable.GetString(5145);
            base.MaxBuffer = (uint)ConstantTable.GetInt32(35944);
            base.MemorySize = (uint)ConstantTable.GetInt32(35948);
            base.LowerTempLimit = (global::DraveFen.SDK.DraveFenIO.TEMP_LIMITS)ConstantTable.GetInt32(35952);
            base.UpperTempLimit = (global::DraveFen.SDK.DraveFenIO.TEMP_LIMITS)ConstantTable.GetInt32(35956);
        }

        protected override bool SupportsExtendedRead()
        {
            return ConstantTable.GetInt32(35916) != 0;
        }

        protected override void ApplyReadingsConfig(ref global::DraveFen.SDK.DraveFenIO.ProductInfo info)
        {
            global::DraveFen.SDK.DraveFenIO.ProductInfo productInfo = info;
            // AND keeps only bits present in both the incoming flags and the mask, the opposite of
            // the parent's OR, which only adds bits.
            productInfo.DeviceFlags = (global::DraveFen.SDK.DraveFenIO.DEVICE_FLAGS)((int)productInfo.DeviceFlags & ConstantTable.GetInt32(35920));
            info.NumReadingsConfig = (uint)ConstantTable.GetInt32(35924);
            global::DraveFen.SDK.DraveFenIO.ProductInfo productInfo2 = info;
            productInfo2.ExtraFlags = (global::DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)((int)productInfo2.ExtraFlags | ConstantTable.GetInt32(35928));
        }
    }

    /// <summary>
    /// Profile whose identifier, chosen at construction, decides its synchronization answer, its
    /// revision and version text, and a date check on product info.
    /// </summary>
    internal sealed class DatedDeviceProfile : AlertConfigWriter
    {
        internal DatedDeviceProfile(bool alternateId)
        {
            PreInitialize();
            InitializeDevice();
            base.MinLogInterval = (uint)ConstantTable.GetInt32(36032);
            base.DeviceModel = (global::DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetInt32(36036);
            base.DeviceID = (global::DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetInt32(36040);
            base.ProductName = StringTable.GetString(5171);
            base.MaxBuffer = (uint)ConstantTable.GetInt32(36044);
            base.MemorySize = (uint)ConstantTable.GetInt32(36048);
            base.LowerTempLimit = (global::DraveFen.SDK.DraveFenIO.TEMP_LIMITS)ConstantTable.GetInt32(36052);
            base.UpperTempLimit = (global::DraveFen.SDK.DraveFenIO.TEMP_LIMITS)ConstantTable.GetInt32(36056);
            // The alternate identifier is written after the defaults, and it later changes the
            // results of IsSynchronized and ApplyReadingsConfig.
            if (alternateId)
            {
                base.DeviceID = (global::DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetInt32(36060);
                base.ProductName = StringTable.GetString(5171);
            }
        }

        protected override bool SupportsExtendedRead()
        {
            return ConstantTable.GetInt32(35960) != 0;
        }

        internal override bool IsAckByte(byte value)
        {
            return (value > ConstantTable.GetInt32(35968) ? 1 : 0) == ConstantTable.GetInt32(35972);
        }

        protected override bool IsSynchronized()
        {
            // Unlike the fixed answer in DefaunorriLiaProfile, this depends on which identifier
            // the constructor picked.
            return this.DeviceID == (global::DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetInt32(35976);
        }

        protected override void ApplyReadingsConfig(ref global::DraveFen.SDK.DraveFenIO.ProductInfo info)
        {
            global::DraveFen.SDK.DraveFenIO.ProductInfo productInfo = info;
            productInfo.DeviceFlags = (global::DraveFen.SDK.DraveFenIO.DEVICE_FLAGS)((int)productInfo.DeviceFlags | ConstantTable.GetInt32(35980));
            info.NumReadingsConfig = (uint)ConstantTable.GetInt32(35984);
            // The two branches differ in RevisionMajor, the version string and the extra-flag
            // bits; each sets all three.
            if (this.DeviceID == (global::DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetInt32(35988))
            {
                // RevisionMajor is stored on the profile itself, not on info, so it persists for
                // later calls on this object.
                base.RevisionMajor = (ushort)ConstantTable.GetInt32(35992);
                info.Version = StringTable.GetString(4873);
                global::DraveFen.SDK.DraveFenIO.ProductInfo productInfo2 = info;
                productInfo2.ExtraFlags = (global::DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)((int)productInfo2.ExtraFlags | ConstantTable.GetInt32(35996));
                return;
            }
            base.RevisionMajor = (ushort)ConstantTable.GetInt32(36000);
            info.Version = StringTable.GetString(5162);
            global::DraveFen.SDK.DraveFenIO.ProductInfo productInfo3 = info;
            productInfo3.ExtraFlags = (global::DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)((int)productInfo3.ExtraFlags | ConstantTable.GetInt32(36004));
        }

        internal override global::DraveFen.SDK.DraveFenIO.ERROR_CODES ValidateProductInfo(ref global::DraveFen.SDK.DraveFenIO.ProductInfo info)
        {
            // The starting value is passed by ref, so ReadDate may change it, and the test below
            // uses whatever value comes back.
            bool usLocale = ConstantTable.GetInt32(36008) != 0;
            DateTime productDate = ByteUtilities.ReadDate(info, ref usLocale);
            // The reference date is built from year, month and day entries; DateTime throws
            // ArgumentOutOfRangeException if they do not form a valid date.
            DateTime referenceDate = new DateTime(ConstantTable.GetInt32(36012), ConstantTable.GetInt32(36016), ConstantTable.GetInt32(36020));
            // LowerTempLimit changes only when the flag is still true after reading and the
            // comparer accepts the product date against the reference; otherwise the constructor's
            // limit stays.
            if (usLocale && TimeComparer.Invoke(productDate, referenceDate))
            {
                this.LowerTempLimit = (global::DraveFen.SDK.DraveFenIO.TEMP_LIMITS)ConstantTable.GetInt32(36024);
            }
            // The returned code is a fixed table entry, so it is the same whether or not the limit
            // changed.
            return (global::DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(36028);
        }
    }

    /// <summary>
    /// Same pattern as DatedDeviceProfile with its own table entries, plus a legacy-format flag set
    /// at construction.
    /// </summary>
    internal sealed class ExtendedDeviceProfile2 : AlertConfigWriter
    {
        internal ExtendedDeviceProfile2(bool alternateId, bool legacyFormat = false)
        {
            PreInitialize();
            InitializeDevice();
            base.MinLogInterval = (uint)ConstantTable.GetInt32(36132);
            base.DeviceModel = (global::DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetInt32(36136);
            base.DeviceID = (global::DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetInt32(36140);
            base.ProductName = StringTable.GetString(5188);
            base.MaxBuffer = (uint)ConstantTable.GetInt32(36144);
            base.MemorySize = (uint)ConstantTable.GetInt32(36148);
            base.LowerTempLimit = (global::DraveFen.SDK.DraveFenIO.TEMP_LIMITS)ConstantTable.GetInt32(36152);
            base.UpperTempLimit = (global::DraveFen.SDK.DraveFenIO.TEMP_LIMITS)ConstantTable.GetInt32(36156);
            // Taken from the optional parameter, false unless the caller passes true, and set
            // before the identifier choice, which does not touch it.
            this.IsLegacyFormat = legacyFormat;
            if (alternateId)
            {
                base.DeviceID = (global::DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetInt32(36160);
                base.ProductName = StringTable.GetString(5188);
            }
        }

        protected override bool SupportsExtendedRead()
        {
            return ConstantTable.GetInt32(36064) != 0;
        }

        internal override bool IsAckByte(byte value)
        {
            return (value > ConstantTable.GetInt32(36072) ? 1 : 0) == ConstantTable.GetInt32(36076);
        }

        protected override bool IsSynchronized()
        {
            return this.DeviceID == (global::DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetInt32(36080);
        }

        protected override void ApplyReadingsConfig(ref global::DraveFen.SDK.DraveFenIO.ProductInfo info)
        {
            global::DraveFen.SDK.DraveFenIO.ProductInfo productInfo = info;
            productInfo.DeviceFlags = (global::DraveFen.SDK.DraveFenIO.DEVICE_FLAGS)((int)productInfo.DeviceFlags | ConstantTable.GetInt32(36084));
            // As in DatedDeviceProfile, the identifier picks the revision, version string and
            // extra-flag bits; unlike it, NumReadingsConfig is never written here.
            if (this.DeviceID == (global::DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetInt32(36088))
            {
                base.RevisionMajor = (ushort)ConstantTable.GetInt32(36092);
                info.Version = StringTable.GetString(4873);
                global::DraveFen.SDK.DraveFenIO.ProductInfo productInfo2 = info;
                productInfo2.ExtraFlags = (global::DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)((int)productInfo2.ExtraFlags | ConstantTable.GetInt32(36096));
                return;
            }
            base.RevisionMajor = (ushort)ConstantTable.GetInt32(36100);
            info.Version = StringTable.GetString(5162);
            global::DraveFen.SDK.DraveFenIO.ProductInfo productInfo3 = info;
            productInfo3.ExtraFlags = (global::DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)((int)productInfo3.ExtraFlags | ConstantTable.GetInt32(36104));
        }

        internal override global::DraveFen.SDK.DraveFenIO.ERROR_CODES ValidateProductInfo(ref global::DraveFen.SDK.DraveFenIO.ProductInfo info)
        {
            bool usLocale = ConstantTable.GetInt32(36108) != 0;
            DateTime productDate = ByteUtilities.ReadDate(info, ref usLocale);
            DateTime referenceDate = new DateTime(ConstantTable.GetInt32(36112), ConstantTable.GetInt32(36116), ConstantTable.GetInt32(36120));
            // Lowers LowerTempLimit only when both the returned flag and the date comparison hold;
            // the return value below does not depend on either.
            if (usLocale && TimeComparer.Invoke(productDate, referenceDate))
            {
                this.LowerTempLimit = (global::DraveFen.SDK.DraveFenIO.TEMP_LIMITS)ConstantTable.GetInt32(36124);
            }
            return (global::DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(36128);
        }
    }
}
