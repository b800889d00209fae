/*
 * Defines four sealed logger profiles. Each constructor runs PreInitialize and then
 * InitializeDevice before it assigns its own name, model, ID and temperature limits, so those
 * assignments come last. Each SupportsExtendedRead override tests one ConstantTable entry for
 * nonzero. Two profiles override ApplyReadingsConfig, which edits the caller's ProductInfo through
 * ref.
 */
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    #region TGP

    internal sealed class BasicLoggerProfile : DraveFenDeviceBase
    {
        internal BasicLoggerProfile() : base()
        {
            PreInitialize();
            InitializeDevice();

            LowerTempLimit = TEMP_LIMITS.TGP_LOWER_LIMIT;
            UpperTempLimit = TEMP_LIMITS.TGP_UPPER_LIMIT;

            ProductName = "TGPv6.4";
            DeviceID = DEVICE_TYPE.TGPID;
            DeviceModel = DEVICE_TYPE.TGP;
        }

        protected override bool SupportsExtendedRead()
        {
            return ConstantTable.GetInt32(18828) != 0;
        }
    }

    #endregion

    #region PDF

    internal sealed class AlternateLoggerProfile : DraveFenDeviceBase
    {
        internal AlternateLoggerProfile() : base()
        {
            PreInitialize();
            InitializeDevice();

            LowerTempLimit = TEMP_LIMITS.PDF_LOWER_LIMIT;
            UpperTempLimit = TEMP_LIMITS.PDF_UPPER_LIMIT;

            ProductName = "PDFv5.0";
            DeviceID = DEVICE_TYPE.PDFID;
            DeviceModel = DEVICE_TYPE.PDF;
        }

        protected override bool SupportsExtendedRead()
        {
            return ConstantTable.GetInt32(18848) != 0;
        }
    }

    #endregion 

    #region TGDA

    internal sealed class ExtendedLoggerProfile : AlertConfigurator
    {
        internal ExtendedLoggerProfile() : base()
        {
            PreInitialize();
            InitializeDevice();

            // The name depends on whether the runtime threshold equals table entry 18884; any
            // other threshold gives the alerts variant.
            if (RuntimeConfiguration.Threshold == ConstantTable.GetInt32(18884))
            {
                ProductName = "TGDAv1.2";
            }
            else
            {
                ProductName = "TGDA with Alerts v1.0";
            }

            DeviceModel = DEVICE_TYPE.TGDA;
            DeviceID = DEVICE_TYPE.TGDAID;

            MemorySize = 4;

            LowerTempLimit = TEMP_LIMITS.TGDA_LOWER_LIMIT;
            UpperTempLimit = TEMP_LIMITS.TGDA_UPPER_LIMIT;

            MaxBuffer = 4;
        }

        protected override bool SupportsExtendedRead()
        {
            return ConstantTable.GetInt32(18868) != 0;
        }

        protected override void ApplyReadingsConfig(ref ProductInfo q)
        {
            // ExtraFlags is ORed, so bits the caller already set stay; DAControl is overwritten
            // outright.
            q.ExtraFlags |= EXTRA_FLAGS.INEXACT_TIME;
            q.DAControl = DACONTROL_FLAGS.NONE;
            q.ExtraFlags |= EXTRA_FLAGS.SUPPORTS_MIN_LOG_INTERVAL;
        }
    }
        #endregion

        #region DA or LDA or TDA

        internal sealed class LogProfile : SensorProductInfoBuilder
    {
        internal LogProfile() : base()
        {
            PreInitialize();
            InitializeDevice();

            LogSize = 1984;
            // 15 * 60 = 900, the value ApplyReadingsConfig writes to q.MinLogInterval, just as
            // LogSize 1984 matches its reading counts, so these pairs must change together.
            MinLogInterval = 15 * 60;

            LowerTempLimit = TEMP_LIMITS.LDA_LOWER_LIMIT;
            UpperTempLimit = TEMP_LIMITS.LDA_UPPER_LIMIT;

            DeviceModel = DEVICE_TYPE.LDA;
            DeviceID = DEVICE_TYPE.LDAID;

            MemorySize = 2;
            MaxBuffer = 2;
            ProductName = "LDA+v2.6";

            ExtendedFlag2 = false;
        }

        protected override bool SupportsExtendedRead()
        {
            return ConstantTable.GetInt32(18912) != 0;
        }

        internal override DraveFen.SDK.DraveFenIO.START_METHOD GetStartMethod()
        {
            return START_METHOD.DATE_TIME;
        }

        internal override bool
          IsAckByte(byte data)
        {
            // The result is true when "data exceeds entry 18920" agrees with entry 18924 read as 1
            // or 0. If entry 18924 holds any other value, no byte counts as an acknowledgement.
            return (data > ConstantTable.GetInt32(18920) ? 1 : 0) == ConstantTable.GetInt32(18924);
        }

        protected override void ApplyReadingsConfig(ref ProductInfo q)
        {
            // RevisionMajor belongs to the profile, not to q, so this call also changes profile
            // state.
            RevisionMajor = 1;
            q.Version = "LDA+v2.6";
            q.NumReadingsConfig = 1984;
            q.MaxReadings = 1984;
            q.DeviceFlags |= DEVICE_FLAGS.IS_LDA;
            q.ExtraFlags |= EXTRA_FLAGS.SUPPORTS_MIN_LOG_INTERVAL;
            // The mask comes after the OR above, so any bit outside EXTRA_FLAGS_MASK is cleared,
            // even one set just before.
            q.ExtraFlags &= EXTRA_FLAGS.EXTRA_FLAGS_MASK;
            q.DAControl = DACONTROL_FLAGS.DEVICE_HAS_LED;
            q.StartMethodSupported = START_METHOD.DATE_TIME;
            q.MinLogInterval = 900;
        }

        /// <summary>
        /// p is not inspected; only table entry 18964 decides the answer.
        /// </summary>
        protected override bool CanHandleMessage(TableInitializer p)
        {
            return ConstantTable.GetInt32(18964) != 0;
        }
        }
        #endregion
    }
