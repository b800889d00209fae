/*
 * Holds a day summary: per-day statistics, alarm settings, two flag sets, run time, trip
 * temperature extremes, trigger times and the first day. The constructor gives every member a
 * starting value, so a new instance begins with empty, non-null lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Calibration;

namespace DraveFen.SDK.DraveFenIO
{
	[Serializable, ComVisible(true)]
	public partial class IsoTagDaySummary
	{
		public List<TicDayStats> DayStats;

		public List<TicAlarmSettings> AlarmSettings;

		/// <summary>
		/// Set on its own; nothing here keeps it equal to DayStats.Count.
		/// </summary>
		public ushort NumberDayStats
		{
			get;
			set;
		}

		public TIC_DA_FLAGS1 DAFlags1
		{
			get;
			set;
		}

		public TIC_DA_FLAGS2 DAFlags2
		{
			get;
			set;
		}

		public uint RunTime
		{
			get;
			set;
		}

		public double TripMinTemp
		{
			get;
			set;
		}

		public double TripMaxTemp
		{
			get;
			set;
		}

		public uint LowerTriggerTime
		{
			get;
			set;
		}

		public uint UpperTriggerTime
		{
			get;
			set;
		}

		public DateTime FirstDay
		{
			get;
			set;
		}

		public IsoTagDaySummary()
		{
			this.NumberDayStats = (ushort)ConstantTable.GetInt32(36164);
			this.DAFlags1 = (TIC_DA_FLAGS1)ConstantTable.GetInt32(36168);
			this.DAFlags2 = (TIC_DA_FLAGS2)ConstantTable.GetInt32(36172);
			this.RunTime = (uint)ConstantTable.GetInt32(36176);
			this.TripMinTemp = ConstantTable.GetDouble(36180);
			this.TripMaxTemp = ConstantTable.GetDouble(36188);
			this.LowerTriggerTime = (uint)ConstantTable.GetInt32(36196);
			this.UpperTriggerTime = (uint)ConstantTable.GetInt32(36200);
			// DateTime.MinValue remains until a caller assigns a real day.
			this.FirstDay = DateTime.MinValue;
			this.DayStats = new List<TicDayStats>();
			// The table entry sets only the initial capacity; the list still starts with zero
			// items.
			this.AlarmSettings = new List<TicAlarmSettings>(ConstantTable.GetInt32(36204));
		}
	}
}
