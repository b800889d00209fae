/*
 * Fills the alert settings of a DraveFen product record from this configurator's RawData buffer.
 * The table gives the RawData positions for two alert channels. Control and delay values are read
 * as single RawData elements, and thresholds are decoded from byte slices. Thresholds are then
 * converted to SelectedScale unless SelectedScale already matches the configured value.
 */
using System;

namespace Calibration
{
    internal abstract partial class AlertConfigurator : BranchInstruction
    {
        protected void CopyAlertSettings(TableInitializer table,
            ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            // Each table entry is a RawData index, so a bad entry throws IndexOutOfRangeException.
            productInfo.AlertControl[ConstantTable.GetInt32(71728)] = (DraveFen.SDK.DraveFenIO.ALERT_CONTROL) RawData[Convert.ToInt32(table.Table001[ConstantTable.GetInt32(71732)])];
            productInfo.AlertControl[ConstantTable.GetInt32(71736)] = (DraveFen.SDK.DraveFenIO.ALERT_CONTROL) RawData[Convert.ToInt32(table.Table005[ConstantTable.GetInt32(71740)])];
            // The delay is taken from the raw element with no scaling.
            productInfo.AlertDelay[ConstantTable.GetInt32(71744)] = RawData[Convert.ToInt32(table.Table002[ConstantTable.GetInt32(71748)])];
            productInfo.AlertDelay[ConstantTable.GetInt32(71752)] = RawData[Convert.ToInt32(table.Table006[ConstantTable.GetInt32(71756)])];
            // The two Table003 entries bound the slice. Convert.ToUInt16 throws OverflowException
            // if the sliced value exceeds 65535, and the decoded result is divided by a fixed
            // constant.
            productInfo.AlertThreshold[ConstantTable.GetInt32(71760)] =
                ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(
                    SliceBuffer(table.Table003[ConstantTable.GetInt32(71764)],
                        table.Table003[ConstantTable.GetInt32(71768)],
                        RawData)))) / ConstantTable.GetDouble(71772);
            productInfo.AlertThreshold[ConstantTable.GetInt32(71780)] =
                ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(
                    SliceBuffer(table.Table007[ConstantTable.GetInt32(71784)],
                        table.Table007[ConstantTable.GetInt32(71788)],
                        RawData)))) / ConstantTable.GetDouble(71792);
            // Thresholds are first decoded in a fixed scale, and this branch converts them only
            // when SelectedScale differs from it.
            if ((int) SelectedScale != ConstantTable.GetInt32(71800))
            {
                productInfo.AlertThreshold[ConstantTable.GetInt32(71804)] = ScaleConversion.ConvertScale(productInfo.AlertThreshold[ConstantTable.GetInt32(71808)],
                    (DraveFen.SDK.DraveFenIO.SENSOR_SCALE) ConstantTable.GetInt32(71812), SelectedScale, (short) ConstantTable.GetInt32(71816));
                productInfo.AlertThreshold[ConstantTable.GetInt32(71820)] = ScaleConversion.ConvertScale(productInfo.AlertThreshold[ConstantTable.GetInt32(71824)],
                    (DraveFen.SDK.DraveFenIO.SENSOR_SCALE) ConstantTable.GetInt32(71828), SelectedScale, (short) ConstantTable.GetInt32(71832));
            }
        }
    }
}
