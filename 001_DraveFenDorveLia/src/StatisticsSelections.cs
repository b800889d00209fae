using System;
#if SYSTEM_WEB
using System.Web;
#pragma warning disable 1591
#endif

namespace DraveFen.DorveLia
{
	[Serializable()]
	public partial class StatisticsSelections

	{
		internal StatisticsSelections()
		{
			LoadDefaults(true);
		}

		public bool ShowElapsed { get; set; }
		public bool ShowRange { get; set; }
		public bool ShowAverage { get; set; }
		public bool ShowDeviation { get; set; }
		public bool ShowDMBelowAlert { get; set; }
		public bool ShowDMAboveAlert { get; set; }
		public bool ShowMKT { get; set; }
		public bool ShowTimeBelow { get; set; }
		public bool ShowTimeAbove { get; set; }
		public bool ShowTimeNot { get; set; }

		internal void LoadDefaults(bool NewFile = false)
		{
			if (NewFile)
			{
				ShowElapsed = InternalConstants.StatisticsSelectionsNewFileShowElapsed;
				ShowRange = InternalConstants.StatisticsSelectionsNewFileShowRange;
				ShowAverage = InternalConstants.StatisticsSelectionsNewFileShowAverage;
				ShowDeviation = InternalConstants.StatisticsSelectionsNewFileShowDeviation;
				ShowDMBelowAlert = InternalConstants.StatisticsSelectionsNewFileShowDMBelowAlert;
				ShowDMAboveAlert = InternalConstants.StatisticsSelectionsNewFileShowDMAboveAlert;
				ShowMKT = InternalConstants.StatisticsSelectionsNewFileShowMKT;
				ShowTimeBelow = InternalConstants.StatisticsSelectionsNewFileShowTimeBelow;
				ShowTimeAbove = InternalConstants.StatisticsSelectionsNewFileShowTimeAbove;
				ShowTimeNot = InternalConstants.StatisticsSelectionsNewFileShowTimeNot;
			}
		}
	}
}
