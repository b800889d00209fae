/*
 * Configures one device type for calibration by reading its model, IDs, buffer and memory sizes,
 * temperature limits, start method and flag masks from ConstantTable. RevisionMajor, which
 * ApplyReadingsConfig assigns, drives both revision checks.
 */
using System;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal class DeviceConfig : AlertConfigWriter
    {
        /// <summary>First revision with the one-wire interface; its value is not in the project.</summary>
        private const int OWI_ENABLE_VER = 0;

        internal DeviceConfig() 
        {
            // The two initialization calls run before any field is set here, so the table values
            // are the last written in this constructor.
            PreInitialize();
            InitializeDevice();
            
            MinLogInterval = (uint)ConstantTable.GetInt32(33760);
            DeviceModel = (DEVICE_TYPE)ConstantTable.GetInt32(33764);
            DeviceID = (DEVICE_TYPE)ConstantTable.GetInt32(33768);
            ProductName = "LT30";

            MaxBuffer = (uint)ConstantTable.GetInt32(33772);
            MemorySize = (uint)ConstantTable.GetInt32(33776);
            LowerTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(33780);
            UpperTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(33784);
        }
        
        protected override bool SupportsExtendedRead()
        {
            return RevisionMajor >= (ushort)OWI_ENABLE_VER;
        }

        internal override START_METHOD GetStartMethod()
        {
            return (START_METHOD)ConstantTable.GetInt32(33696);
        }

        internal override bool IsAckByte(byte MsgID)
        {
            // The comparison becomes 1 or 0 and is matched against a table value, so that value
            // chooses whether acknowledgement means above the threshold or not.
            return (MsgID > ConstantTable.GetInt32(33700) ? 1 : 0) == ConstantTable.GetInt32(33704);
        }

        protected override void ApplyReadingsConfig(ref ProductInfo pi)
        {
            RevisionMajor = (ushort)ConstantTable.GetInt32(33708);
            pi.Version = "1.0";
            pi.NumReadingsConfig = (uint)ConstantTable.GetInt32(33712);
            // The flags are masked before the OR steps, so bits set afterwards are not cleared.
            pi.DeviceFlags = (DEVICE_FLAGS)((int)pi.DeviceFlags & ConstantTable.GetInt32(33716));
            pi.DeviceFlags = (DEVICE_FLAGS)((int)pi.DeviceFlags | ConstantTable.GetInt32(33720));
            pi.ExtraFlags = (EXTRA_FLAGS)((int)pi.ExtraFlags | ConstantTable.GetInt32(33724));
            pi.ExtraFlags = (EXTRA_FLAGS)((int)pi.ExtraFlags | ConstantTable.GetInt32(33728));
        }
                        
        protected override bool CanHandleMessage(TableInitializer pi)
        {
            // True only for revisions after 0x100.0x0002.0x000A; for example, build 0x000B passes
            // and build 0x000A returns false.
            if ((RevisionMajor > 0x100) ||
                ((RevisionMajor == 0x100) && (RevisionMinor > 0x0002)) ||
                ((RevisionMajor == 0x100) && (RevisionMinor > 0x0002)) ||
                ((RevisionMajor == 0x100) && (RevisionMinor == 0x0002) && (RevisionBuild > 0x000A)))
                return true;

            return false;
        }
    }
}
