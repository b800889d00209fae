/*
 * Holds eight device settings read from ConstantTable once, when the single shared instance is
 * created. Each flag is true when its stored value is nonzero, and ResellerID keeps the value cast
 * to a byte. Callers reach it through Instance, and the setters change only these in-memory
 * fields.
 */
namespace Calibration {
	internal sealed class DeviceSettings2 {
		#region PROPERTIES
		internal bool LogMessages {
			get { return logMessages; }
			set { logMessages = value; }
		}
		internal bool LogReadings {
			get { return logReadings; }
			set { logReadings = value; }
		}
		internal bool LogMemory {
			get { return logMemory; }
			set { logMemory = value; }
		}
		internal bool LogSyncRead {
			get { return logSyncRead; }
			set { logSyncRead = value; }
		}
		internal bool AllowRestricted {
			get { return allowRestricted; }
			set { allowRestricted = value; }
		}
		internal byte ResellerID {
			get { return resellerID; }
			set { resellerID = value; }
		}
		internal bool SuperUser {
			get { return superUser; }
			set { superUser = value; }
		}
		internal bool SupportLT5GEO {
			get { return supportLT5GEO; }
			set { supportLT5GEO = value; }
		}
		#endregion PROPERTIES
		#region PRIVATE FIELDS
		private bool logMessages;
		private bool logReadings;
		private bool logMemory;
		private bool logSyncRead;
		private bool allowRestricted;
		private byte resellerID;
		private bool superUser;
		private bool supportLT5GEO;
		#endregion PRIVATE FIELDS
		#region SINGLETON
		/// <summary>
		/// Private, so the static initializer below is the only place an instance is made.
		/// </summary>
		private DeviceSettings2() {
			LogMessages = ConstantTable.GetValue(
			   51012) != 0;
			LogReadings = ConstantTable.GetValue(
			   51016) != 0;
			LogMemory = ConstantTable.GetValue(
			   51020) != 0;
			LogSyncRead = ConstantTable.GetValue(
			   51024) != 0;
			AllowRestricted = ConstantTable.GetValue(
				51028) != 0;
			// The cast keeps only the low 8 bits, so a stored 300 becomes 44.
			ResellerID = (byte)ConstantTable.GetValue(
				51032);
			SuperUser = ConstantTable.GetValue(
				51036) != 0;
			SupportLT5GEO = ConstantTable.GetValue(
				51040) != 0;
		}
		/// <summary>
		/// Built during type initialization, so the settings are read before the first use of
		/// Instance and never re-read afterwards.
		/// </summary>
		private static DeviceSettings2 instance =
		   new DeviceSettings2();
		internal static DeviceSettings2 Instance {
			get { return instance; }
		}
		#endregion SINGLETON
	}
}
