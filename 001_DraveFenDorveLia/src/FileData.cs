using System;
#if SYSTEM_WEB
using System.Windows.Forms;
using System.Web;
#pragma warning disable 1591
#endif
namespace DraveFen.DorveLia
{
	[Serializable()]
	public class FileData
	{
		internal FileData()
		{
			FileName = string.Empty;
			TimeStamp = DateTime.UtcNow;
			IsOpen = false;
		}

		internal FileData(string NewFile)
		{
			FileName = NewFile;
			TimeStamp = DateTime.UtcNow;
			IsOpen = false;
		}

		public string FileName { get; set; }

		public DateTime TimeStamp { get; set; }

		public bool IsOpen { get; set; }

	}
}
