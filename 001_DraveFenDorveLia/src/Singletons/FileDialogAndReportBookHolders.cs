/*
 * Three holder classes each keep one static field, shared process-wide, with no locking around
 * reads or writes.
 */
namespace Singletons
{
	internal sealed class OpenFileDialogHolder {
		/// <summary>
		/// Each holder field starts as null, so callers reading before any assignment get null.
		/// </summary>
		internal static System.Windows.Forms.OpenFileDialog FileDialog;
	}
	internal sealed class ReportBookHolder {
		internal static Telerik.Reporting.ReportBook Book;
	}
	internal sealed class TypeHandleHolder {
		internal static System.Type TypeHandle;
	}
}
