using System;
#if SYSTEM_WEB
using System.Web;
#pragma warning disable 1591
#endif

namespace DraveFen.DorveLia
{
	[Serializable()]
	public partial class Customisation
	{
		public string[] AboutText;

		public string SupportContact { get; set; }

		public string WebSiteAddress { get; set;  }

		public string WebSiteMenuText { get; set;  }

		public string MainExtensionText
		{
			get;
			set;
		}
		
		internal Customisation()
		{
			Load();
		}

	}
}
