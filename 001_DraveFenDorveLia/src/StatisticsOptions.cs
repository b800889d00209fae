using System;
using System.Drawing;
#if SYSTEM_WEB
using System.Web;
#pragma warning disable 1591
#endif

namespace DraveFen.DorveLia
{
	[Serializable()]
	public partial class StatisticsOptions
	{
		internal StatisticsOptions()
		{
			LoadDefaults(true);
		}

		public bool IgnorePaused { get; set; }
		public bool IgnoreNonValidated { get; set; }
		public bool IgnorePreStart { get; set; }
		public StatisticsSelections SummarySelections { get; set; }
		public StatisticsSelections ChartSelections { get; set; }
		public int Transparency { get; set; }
		public string DefaultFont { get; set; }
		public int DefaultFontSize { get; set; }
		public int DefaultFontStyle { get; set; }
		public int DefaultFontColor { get; set; }
		public bool AutoInsertChartStats { get; set; }
		public int HaxoSelectedStatistics { get; set; }

		/// <summary>
		///  Gets or sets if LoggerMKT should be used.
		/// </summary>
		/// <value>
		///  <c>true</c> if LoggerMKT should be used.
		/// </value>
		public bool UseLoggerMKT { get; set; }

		/// <summary>
		/// Gets or sets the LoggerMKT constant.
		/// </summary>
		/// <value>
		/// The MKT constant.
		/// </value>
		public double MKTConstant { get; set; }
		/// <summary>
		/// Gets or sets number of decimal places to round numbers to.
		/// </summary>
		/// <value>
		/// The decimal places.
		/// </value>
		public byte NumberDPs { get; set; }

		public STANDARD_DEVIATION StandardDeviation { get; set; }

		internal void LoadDefaults(bool NewFile = false)
		{
			if (MKTConstant == 0)
			{
				MKTConstant = InternalConstants.StatisticsOptionsNewFileMKTConstant;
			}
			if (NewFile)
			{
				IgnorePaused = InternalConstants.StatisticsOptionsNewFileIgnorePaused;
				IgnoreNonValidated = InternalConstants.StatisticsOptionsNewFileIgnoreNonValidated;
				IgnorePreStart = InternalConstants.StatisticsOptionsNewFileIgnorePreStart;
				AutoInsertChartStats = InternalConstants.StatisticsOptionsNewFileAutoInsertChartStats;
				NumberDPs = (byte)InternalConstants.StatisticsOptionsNewFileDPsValue;
				HaxoSelectedStatistics = InternalConstants.StatisticsOptionsNewFileHaxoSelectedStatistics;
				UseLoggerMKT = InternalConstants.StatisticsOptionsNewFileUseLoggerMKT;
			}
			if (DefaultFont == null)
			{
				DefaultFont = InternalConstants.StatisticsOptionsDefaultFont;
			}
			if (DefaultFontSize == 0)
			{
				DefaultFontSize = InternalConstants.StatisticsOptionsDefaultFontSize;
			}
			if (DefaultFontColor == 0)
			{
				DefaultFontColor = System.Drawing.Color.Black.ToArgb();
			}
			if (ChartSelections == null)
			{
				ChartSelections = new StatisticsSelections();
			}
			if (SummarySelections == null)
			{
				SummarySelections = new StatisticsSelections();
			}

		}

	}
}
