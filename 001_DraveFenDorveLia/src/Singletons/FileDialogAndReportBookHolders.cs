namespace Singletons
{
	internal sealed class InstanceHolder0873 {
		/// <summary>
		/// Static, so shared app-wide and null until first assigned.
		/// </summary>
		internal static System.Windows.Forms.OpenFileDialog FileDialog;
	}
	internal sealed class InstanceHolder1123 {
		internal static Telerik.Reporting.ReportBook Book;
	}
	internal sealed class InstanceHolder1273 {
		internal static System.Type TypeHandle;
	}
}
