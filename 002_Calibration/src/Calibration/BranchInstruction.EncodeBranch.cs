using System;
using System.Collections.Generic;

namespace Calibration {
	internal abstract partial class BranchInstruction : AbstractDeviceSession {
		/// <summary>
		/// Rebuilds ByteTable from scratch on every call, so nothing from a previous step survives;
		/// the bool result only says whether enough bytes arrived, not which read fell short.
		/// </summary>
		internal virtual bool EncodeBranch(PortDriver port, TableInitializer table, bool extended = false) {
			ByteTable.Clear();
			// Pads the buffer up to the first region's table address, so read data lands at
			// offsets matching device addresses.
			for (int i = ConstantTable.Lookup(58824); i < table.AddressTable[ConstantTable.Lookup(58836)]; i += ConstantTable.Lookup(58832)) {
				ByteTable.Add((byte)ConstantTable.Lookup(58828));
			}
			if (!extended) {
				// The read length is computed in int and then cast to ushort, so any result
				// outside the ushort range wraps rather than failing.
				ByteTable.AddRange(port.ReadData(table.AddressTable[ConstantTable.Lookup(58840)], (ushort)(table.SizeTable[ConstantTable.Lookup(58844)] + table.SizeTable[ConstantTable.Lookup(58848)] - table.AddressTable[ConstantTable.Lookup(58852)]), (StepCode)ConstantTable.Lookup(58856), (byte)ConstantTable.Lookup(58860), (ushort)ConstantTable.Lookup(58864)));
				// The threshold counts the leading padding as well as the read data.
				if (ByteTable.Count < table.SizeTable[ConstantTable.Lookup(58868)] + table.SizeTable[ConstantTable.Lookup(58872)]) {
					return ConstantTable.Lookup(58876) != 0;
				}
			} else {
				ByteTable.AddRange(port.ReadData(table.AddressTable[ConstantTable.Lookup(58880)], (uint)ConstantTable.Lookup(58884), (StepCode)ConstantTable.Lookup(58888), (byte)ConstantTable.Lookup(58892), (ushort)ConstantTable.Lookup(58896)));
				// Padding between reads keeps each later region at its fixed offset; a short
				// earlier read shifts everything after it.
				for (int j = ConstantTable.Lookup(58900); j < table.ExtendedTable[ConstantTable.Lookup(58912)]; j += ConstantTable.Lookup(58908)) {
					ByteTable.Add((byte)ConstantTable.Lookup(58904));
				}
				ByteTable.AddRange(port.ReadData(table.ExtendedTable[ConstantTable.Lookup(58916)], (uint)ConstantTable.Lookup(58920), (StepCode)ConstantTable.Lookup(58924), (byte)ConstantTable.Lookup(58928), (ushort)ConstantTable.Lookup(58932)));
				for (int k = ConstantTable.Lookup(58936); k < ConstantTable.Lookup(58948); k += ConstantTable.Lookup(58944)) {
					ByteTable.Add((byte)ConstantTable.Lookup(58940));
				}
				ByteTable.AddRange(port.ReadData((uint)ConstantTable.Lookup(58952), (uint)ConstantTable.Lookup(58956), (StepCode)ConstantTable.Lookup(58960), (byte)ConstantTable.Lookup(58964), (ushort)ConstantTable.Lookup(58968)));
				for (int m = ConstantTable.Lookup(58972); m < ConstantTable.Lookup(58984); m += ConstantTable.Lookup(58980)) {
					ByteTable.Add((byte)ConstantTable.Lookup(58976));
				}
				ByteTable.AddRange(port.ReadData((uint)ConstantTable.Lookup(58988), (uint)ConstantTable.Lookup(58992), (StepCode)ConstantTable.Lookup(58996), (byte)ConstantTable.Lookup(59000), (ushort)ConstantTable.Lookup(59004)));
				// Only the total length is checked, so a shortfall in any one region is caught
				// only if it brings the total below this value.
				if (ByteTable.Count < ConstantTable.Lookup(59008)) {
					return ConstantTable.Lookup(59012) != 0;
				}
			}
			return ConstantTable.Lookup(59016) != 0;
		}
	}
}
