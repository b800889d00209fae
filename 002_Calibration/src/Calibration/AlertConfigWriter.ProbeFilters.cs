/*
 * Writes smart probe filter settings into RawData at positions taken from the table initializer.
 * When the flag and filter-count checks pass, it overwrites a region with a fill byte at a fixed
 * stride. It then writes an enable byte plus MAC prefix and suffix for up to two filter entries
 * whose probe event matches.
 */
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
	internal partial class AlertConfigWriter : BranchInstruction
	{
		protected void WriteSmartProbeFilters(TableInitializer tables, ref ProductInfo productInfo)
		{
			if (productInfo.ExtraFlags.HasFlag((EXTRA_FLAGS)ConstantTable.GetInt(27372)))
			{
				// Returns before any write when the list is too short, so RawData keeps its
				// earlier contents.
				if (productInfo.SmartProbeFilters.Count <= ConstantTable.GetInt(27376))
				{
					return;
				}
				try
				{
					byte fillValue = (byte)ConstantTable.GetInt(27380);
					int offset = ConstantTable.GetInt(27384);
					// Stops at the end of RawData or at a limit of two table lengths minus a table
					// offset, whichever comes first.
					while (offset < RawData.Count && offset < tables.Lengths[ConstantTable.GetInt(27396)] + tables.Lengths[ConstantTable.GetInt(27400)] - tables.Offsets[ConstantTable.GetInt(27404)])
					{
						SetByte(tables.Offsets[ConstantTable.GetInt(27388)] + (uint)offset, fillValue);
						offset += ConstantTable.GetInt(27392);
					}
					if ((int)productInfo.SmartProbeFilters[ConstantTable.GetInt(27408)].ProbeEvent == ConstantTable.GetInt(27412))
					{
						SetByte(tables.EnableOffsets[ConstantTable.GetInt(27416)], (byte)ConstantTable.GetInt(27420));
						WriteBytes(tables.PrefixOffsets[ConstantTable.GetInt(27424)], productInfo.SmartProbeFilters[ConstantTable.GetInt(27428)].MacPrefix);
						WriteBytes(tables.SuffixOffsets[ConstantTable.GetInt(27432)], productInfo.SmartProbeFilters[ConstantTable.GetInt(27436)].MacSuffix);
					}
					// The count is tested before this entry is read; its bytes go to the Second*
					// offset tables.
					if (productInfo.SmartProbeFilters.Count > ConstantTable.GetInt(27440) && (int)productInfo.SmartProbeFilters[ConstantTable.GetInt(27444)].ProbeEvent == ConstantTable.GetInt(27448))
					{
						SetByte(tables.SecondEnableOffsets[ConstantTable.GetInt(27452)], (byte)ConstantTable.GetInt(27456));
						WriteBytes(tables.SecondPrefixOffsets[ConstantTable.GetInt(27460)], productInfo.SmartProbeFilters[ConstantTable.GetInt(27464)].MacPrefix);
						WriteBytes(tables.SecondSuffixOffsets[ConstantTable.GetInt(27468)], productInfo.SmartProbeFilters[ConstantTable.GetInt(27472)].MacSuffix);
					}
				}
				catch
				{
				}
			}
		}
	}
}
