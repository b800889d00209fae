/*
 * A serializable record of one log option: its checked state, ID, precision, low-battery flag and
 * name.
 */
using System;

namespace DraveFen.DorveLia
{
    [Serializable()]
	public class LogOption
	{
		public LogOption()
		{
			// New options start unchecked, so Status reads 0 until Checked or Status is set.
			Checked = false;
			ID = -1;
		}
		public bool Checked { get; set; }
		public int ID { get; set;  }
		public int Precision { get; set; }
		public bool LowBattery { get; set; }
		/// <summary>The options' tree node CheckState (Settings.SaveLogOptions): Checked under its other name.</summary>
		public int Status { get => Checked ? (int)System.Windows.Forms.CheckState.Checked : 0; set => Checked = value == (int)System.Windows.Forms.CheckState.Checked; }
		public string Name { get; set; }
	}
}
