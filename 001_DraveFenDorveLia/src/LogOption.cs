using System;

namespace DraveFen.DorveLia
{
    [Serializable()]
	public class LogOption
	{
		/// <summary>
		/// A new option starts unchecked, with ID -1 until assigned.
		/// </summary>
		public LogOption()
		{
			Checked = false;
			ID = -1;
		}
		public bool Checked { get; set; }
		public int ID { get; set;  }
		public int Precision { get; set; }
		public bool LowBattery { get; set; }
		public int Status { get; set; }
		public string Name { get; set; }
	}
}
