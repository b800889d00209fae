/*
 * Shows a message box when a device call fails because no device was found, and releases
 * designer-created components when the Settings form is disposed.
 */
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
#pragma warning disable 168

namespace DraveFen.DorveLia
{
    public partial class Settings : RadForm
    {
        /// <summary>
        /// Helper method to handle FTD2XX library failures.
        /// </summary>
        /// <param name="Error">The error</param>
        private void ReportFailure(int Error)
        {
            // Only the not-found result is reported; any other error value returns without showing
            // anything.
            if (Error == DraveFenDevice.FTResult.DEVICE_NOT_FOUND)
            {
                string message = DraveFenDevice.GetError(Error) + ", Please connect DraveFen Analyzer via USB cable";
                RadMessageBox.Show(message, InternalConstants.ProductName + InternalConstants.ProgID,
                    MessageBoxButtons.OK, RadMessageIcon.Error, DialogResult.None, RightToLeft.No, false, HELP_TOPICS.TS_downloadingAnalyzer);
            }
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            // When disposing is false, the managed components are left untouched.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            // Runs whether or not disposing is true, so the base form always releases its own
            // resources.
            base.Dispose( disposing );
        }

        #endregion
    }
}
