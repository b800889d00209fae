/*
 * Holds a device's status fields and fills them by parsing a raw byte array whose layout depends
 * on the firmware byte in it. Both constructors first call Initialize, so every property starts
 * from a table-supplied default. The parsing constructor then checks the array length against a
 * limit picked by a marker byte and returns early, keeping the defaults, if the array is too
 * short. Otherwise it reads Firmware and the revision bytes, then runs firmware-range tests in a
 * fixed order, each copying a group of fields out of the array; later groups can overwrite fields
 * set by earlier ones.
 */
using Calibration;

namespace Calibration
{
	/// <summary>
	/// Plain mutable holder: every property is a direct get/set over its backing field with no
	/// validation, so callers can change any value after parsing.
	/// </summary>
	internal sealed class DeviceStatusRecord
	{
		private byte firmware;
		private byte majorRev;
		private byte minorRev;
		private byte distributor;
		private byte sStatus;
		private byte uStatus;
		private byte lStatus;
		private byte aStatus;
		private byte lControl;
		private ushort dStatus;
		private ushort asmDate;
		private ushort battAdc;
		private ushort tripNumber;
		private ushort battCalCount;
		private ushort battLowCount;
		private ushort productId;
		private short battVolt;
		/// <summary>
		/// The log fields are declared uint, but the parser only stores 16-bit values in them,
		/// because each one is built through a ushort cast.
		/// </summary>
		private uint logBufPtr;
		private uint logStartPos;
		private uint logBufSize;
		private uint logsRemain;
		/// <summary>
		/// rtc is signed and is filled from three bytes combined by shifts, with no narrowing cast
		/// on the result.
		/// </summary>
		private int rtc;
		private uint runtime;
		private uint lastLogTime;
		private uint startLogTime;
		/// <summary>
		/// Both serial arrays are replaced, not filled in place: Initialize assigns arrays from
		/// ByteArrayFactory and the parser assigns slices of the input.
		/// </summary>
		private byte[] pcbaSerial;
		private byte[] labelSerial;

		/// <summary>
		/// Produces a record holding only the table defaults set by Initialize.
		/// </summary>
		internal DeviceStatusRecord()
		{
			Initialize();
		}

		/// <summary>
		/// data must be non-null and long enough to hold the marker byte, because that byte is
		/// indexed before any length check runs.
		/// </summary>
		internal DeviceStatusRecord(byte[] data)
		{
			// Defaults come first so an early return below still leaves every field, including
			// both serial arrays, assigned.
			Initialize();
			// The minimum length depends on one byte of the reply: one limit applies when it
			// equals the table value, another applies otherwise.
			if (data[ConstantTable.GetInt32(10112)] == ConstantTable.GetInt32(10116))
			{
				if ((int)ArrayHelper.GetLength(data) < ConstantTable.GetInt32(10120))
				{
					// Returns with defaults only; nothing tells the caller that the reply was too
					// short.
					return;
				}
			}
			else if ((int)ArrayHelper.GetLength(data) < ConstantTable.GetInt32(10124))
			{
				return;
			}
			// Firmware must be assigned before the range tests below, because every test reads
			// this property.
			Firmware = data[ConstantTable.GetInt32(10128)];
			// One byte is split by SplitIntoBytes, and two entries of the result become the major
			// and minor revision.
			byte[] array = ByteUtilities.SplitIntoBytes(data[ConstantTable.GetInt32(10132)]);
			MajorRev = array[ConstantTable.GetInt32(10136)];
			MinorRev = array[ConstantTable.GetInt32(10140)];
			// AStatus and UStatus are read for every firmware value except one; AStatus can be
			// replaced again in the single-firmware block further down.
			if (Firmware != ConstantTable.GetInt32(10144))
			{
				AStatus = data[ConstantTable.GetInt32(10148)];
				UStatus = data[ConstantTable.GetInt32(10152)];
			}
			// Log control, status, pointer, start and size are read for firmware below one bound
			// (minus one excluded value) or at or above another; the single-firmware block can
			// overwrite them from other offsets.
			if ((Firmware < ConstantTable.GetInt32(10156) && Firmware != ConstantTable.GetInt32(10160)) || Firmware >= ConstantTable.GetInt32(10164))
			{
				LControl = data[ConstantTable.GetInt32(10168)];
				LStatus = data[ConstantTable.GetInt32(10172)];
				// Each 16-bit field shifts one byte left by a table-supplied count and adds
				// another byte; the ushort cast keeps only the low 16 bits, so a sum of 65536
				// would be stored as 0.
				LogBufPtr = (ushort)((data[ConstantTable.GetInt32(10176)] << ConstantTable.GetInt32(10180)) + data[ConstantTable.GetInt32(10184)]);
				LogStartPos = (ushort)((data[ConstantTable.GetInt32(10188)] << ConstantTable.GetInt32(10192)) + data[ConstantTable.GetInt32(10196)]);
				LogBufSize = (ushort)((data[ConstantTable.GetInt32(10200)] << ConstantTable.GetInt32(10204)) + data[ConstantTable.GetInt32(10208)]);
			}
			if ((Firmware > ConstantTable.GetInt32(10212) && Firmware < ConstantTable.GetInt32(10216)) || Firmware >= ConstantTable.GetInt32(10220))
			{
				// The short cast makes any combined value above 32767 negative; for example, 65535
				// is stored as -1.
				BattVolt = (short)((data[ConstantTable.GetInt32(10224)] << ConstantTable.GetInt32(10228)) + data[ConstantTable.GetInt32(10232)]);
			}
			if (Firmware > ConstantTable.GetInt32(10236) && Firmware < ConstantTable.GetInt32(10240))
			{
				SStatus = data[ConstantTable.GetInt32(10244)];
				DStatus = (ushort)((data[ConstantTable.GetInt32(10248)] << ConstantTable.GetInt32(10252)) + data[ConstantTable.GetInt32(10256)]);
				// RTC adds three bytes, two of them shifted by table-supplied counts, and the
				// result is stored as an int.
				RTC = (data[ConstantTable.GetInt32(10260)] << ConstantTable.GetInt32(10264)) + (data[ConstantTable.GetInt32(10268)] << ConstantTable.GetInt32(10272)) + data[ConstantTable.GetInt32(10276)];
			}
			// For one exact firmware value the extended layout is read, overwriting several fields
			// set by the blocks above.
			if (Firmware == ConstantTable.GetInt32(10280))
			{
				BattADC = (ushort)((data[ConstantTable.GetInt32(10284)] << ConstantTable.GetInt32(10288)) + data[ConstantTable.GetInt32(10292)]);
				SStatus = data[ConstantTable.GetInt32(10296)];
				LStatus = data[ConstantTable.GetInt32(10300)];
				// The slice is reversed before BytesToUInt32; without the reverse the byte order
				// of the result would be swapped.
				Runtime = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(ArrayHelper2.Slice<byte>(data, ConstantTable.GetInt32(10304), ConstantTable.GetInt32(10308))));
				LogBufPtr = (ushort)((data[ConstantTable.GetInt32(10312)] << ConstantTable.GetInt32(10316)) + data[ConstantTable.GetInt32(10320)]);
				LogsRemain = (ushort)((data[ConstantTable.GetInt32(10324)] << ConstantTable.GetInt32(10328)) + data[ConstantTable.GetInt32(10332)]);
				LastLogTime = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(ArrayHelper2.Slice<byte>(data, ConstantTable.GetInt32(10336), ConstantTable.GetInt32(10340))));
				StartLogTime = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(ArrayHelper2.Slice<byte>(data, ConstantTable.GetInt32(10344), ConstantTable.GetInt32(10348))));
				TripNumber = (ushort)((data[ConstantTable.GetInt32(10352)] << ConstantTable.GetInt32(10356)) + data[ConstantTable.GetInt32(10360)]);
				LogStartPos = (ushort)((data[ConstantTable.GetInt32(10364)] << ConstantTable.GetInt32(10368)) + data[ConstantTable.GetInt32(10372)]);
				AStatus = data[ConstantTable.GetInt32(10376)];
				ASMDate = (ushort)((data[ConstantTable.GetInt32(10380)] << ConstantTable.GetInt32(10384)) + data[ConstantTable.GetInt32(10388)]);
				BattLowCount = (ushort)((data[ConstantTable.GetInt32(10392)] << ConstantTable.GetInt32(10396)) + data[ConstantTable.GetInt32(10400)]);
				BattCalCount = (ushort)((data[ConstantTable.GetInt32(10404)] << ConstantTable.GetInt32(10408)) + data[ConstantTable.GetInt32(10412)]);
				ProductID = (ushort)((data[ConstantTable.GetInt32(10416)] << ConstantTable.GetInt32(10420)) + data[ConstantTable.GetInt32(10424)]);
				// The serials are slices of data and replace the arrays created by Initialize.
				PCBASerial = ArrayHelper2.Slice<byte>(data, ConstantTable.GetInt32(10428), ConstantTable.GetInt32(10432));
				LabelSerial = ArrayHelper2.Slice<byte>(data, ConstantTable.GetInt32(10436), ConstantTable.GetInt32(10440));
				Distributor = data[ConstantTable.GetInt32(10444)];
				LogBufSize = (ushort)((data[ConstantTable.GetInt32(10448)] << ConstantTable.GetInt32(10452)) + data[ConstantTable.GetInt32(10456)]);
				LControl = data[ConstantTable.GetInt32(10460)];
			}
			// Runs last, for firmware below a bound other than one excluded value; BattCalCount
			// and BattADC get single-byte values here, which replace any two-byte values an
			// earlier block set.
			if (Firmware < ConstantTable.GetInt32(10464) && Firmware != ConstantTable.GetInt32(10468))
			{
				BattCalCount = data[ConstantTable.GetInt32(10472)];
				BattADC = data[ConstantTable.GetInt32(10476)];
			}
		}

		internal byte Firmware
		{
			get
			{
				return firmware;
			}
			set
			{
				firmware = value;
			}
		}

		internal byte MajorRev
		{
			get
			{
				return majorRev;
			}
			set
			{
				majorRev = value;
			}
		}

		internal byte MinorRev
		{
			get
			{
				return minorRev;
			}
			set
			{
				minorRev = value;
			}
		}

		internal byte Distributor
		{
			get
			{
				return distributor;
			}
			set
			{
				distributor = value;
			}
		}

		internal byte SStatus
		{
			get
			{
				return sStatus;
			}
			set
			{
				sStatus = value;
			}
		}

		internal byte UStatus
		{
			get
			{
				return uStatus;
			}
			set
			{
				uStatus = value;
			}
		}

		internal byte LStatus
		{
			get
			{
				return lStatus;
			}
			set
			{
				lStatus = value;
			}
		}

		internal byte AStatus
		{
			get
			{
				return aStatus;
			}
			set
			{
				aStatus = value;
			}
		}

		internal byte LControl
		{
			get
			{
				return lControl;
			}
			set
			{
				lControl = value;
			}
		}

		internal ushort DStatus
		{
			get
			{
				return dStatus;
			}
			set
			{
				dStatus = value;
			}
		}

		internal ushort ASMDate
		{
			get
			{
				return asmDate;
			}
			set
			{
				asmDate = value;
			}
		}

		internal ushort BattADC
		{
			get
			{
				return battAdc;
			}
			set
			{
				battAdc = value;
			}
		}

		internal ushort TripNumber
		{
			get
			{
				return tripNumber;
			}
			set
			{
				tripNumber = value;
			}
		}

		internal ushort BattCalCount
		{
			get
			{
				return battCalCount;
			}
			set
			{
				battCalCount = value;
			}
		}

		internal ushort BattLowCount
		{
			get
			{
				return battLowCount;
			}
			set
			{
				battLowCount = value;
			}
		}

		internal ushort ProductID
		{
			get
			{
				return productId;
			}
			set
			{
				productId = value;
			}
		}

		internal short BattVolt
		{
			get
			{
				return battVolt;
			}
			set
			{
				battVolt = value;
			}
		}

		internal uint LogBufPtr
		{
			get
			{
				return logBufPtr;
			}
			set
			{
				logBufPtr = value;
			}
		}

		internal uint LogStartPos
		{
			get
			{
				return logStartPos;
			}
			set
			{
				logStartPos = value;
			}
		}

		internal uint LogBufSize
		{
			get
			{
				return logBufSize;
			}
			set
			{
				logBufSize = value;
			}
		}

		internal uint LogsRemain
		{
			get
			{
				return logsRemain;
			}
			set
			{
				logsRemain = value;
			}
		}

		internal int RTC
		{
			get
			{
				return rtc;
			}
			set
			{
				rtc = value;
			}
		}

		internal uint Runtime
		{
			get
			{
				return runtime;
			}
			set
			{
				runtime = value;
			}
		}

		internal uint LastLogTime
		{
			get
			{
				return lastLogTime;
			}
			set
			{
				lastLogTime = value;
			}
		}

		internal uint StartLogTime
		{
			get
			{
				return startLogTime;
			}
			set
			{
				startLogTime = value;
			}
		}

		internal byte[] PCBASerial
		{
			get
			{
				return pcbaSerial;
			}
			set
			{
				pcbaSerial = value;
			}
		}

		internal byte[] LabelSerial
		{
			get
			{
				return labelSerial;
			}
			set
			{
				labelSerial = value;
			}
		}

		/// <summary>
		/// Sets every property from table entries; both constructors call it before any parsing,
		/// and the serial arrays come from ByteArrayFactory.Create with table-supplied sizes.
		/// </summary>
		private void Initialize()
		{
			Firmware = (byte)ConstantTable.GetInt32(10004);
			MajorRev = (byte)ConstantTable.GetInt32(10008);
			MinorRev = (byte)ConstantTable.GetInt32(10012);
			Distributor = (byte)ConstantTable.GetInt32(10016);
			SStatus = (byte)ConstantTable.GetInt32(10020);
			UStatus = (byte)ConstantTable.GetInt32(10024);
			LStatus = (byte)ConstantTable.GetInt32(10028);
			AStatus = (byte)ConstantTable.GetInt32(10032);
			LControl = (byte)ConstantTable.GetInt32(10036);
			DStatus = (ushort)ConstantTable.GetInt32(10040);
			ASMDate = (ushort)ConstantTable.GetInt32(10044);
			BattADC = (ushort)ConstantTable.GetInt32(10048);
			TripNumber = (ushort)ConstantTable.GetInt32(10052);
			BattCalCount = (ushort)ConstantTable.GetInt32(10056);
			BattLowCount = (ushort)ConstantTable.GetInt32(10060);
			ProductID = (ushort)ConstantTable.GetInt32(10064);
			BattVolt = (short)ConstantTable.GetInt32(10068);
			LogBufPtr = (uint)ConstantTable.GetInt32(10072);
			LogStartPos = (uint)ConstantTable.GetInt32(10076);
			LogBufSize = (uint)ConstantTable.GetInt32(10080);
			LogsRemain = (uint)ConstantTable.GetInt32(10084);
			// RTC is the only field assigned without a cast, since both it and the table value are
			// int.
			RTC = ConstantTable.GetInt32(10088);
			Runtime = (uint)ConstantTable.GetInt32(10092);
			LastLogTime = (uint)ConstantTable.GetInt32(10096);
			StartLogTime = (uint)ConstantTable.GetInt32(10100);
			PCBASerial = ByteArrayFactory.Create(ConstantTable.GetInt32(10104));
			LabelSerial = ByteArrayFactory.Create(ConstantTable.GetInt32(10108));
		}
	}
}
