/*
 * Counts the attached USB devices whose vendor ID is "1231" by querying WMI. When that count
 * changes, it raises the interface event flag and stores the new count in BaseForm.interfacecount.
 * A separate method passes the current Wi-Fi SSIDs to the alarm tabs control, which sits second in
 * the scroll panel, reading the panel's control count on the UI thread first.
 */
using System;
using System.Drawing;
using System.Management;
using System.Windows.Forms;
using DraveFen.DorveLia;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using System.Net.NetworkInformation;

namespace DraveFen.DorveLia
{
    #region WIZARDFORM
    public partial class WizardForm : BaseForm
    {
        #region  HIDDevice methods

        void TimerTickUSB(object source, EventArgs e)
        {
            try
            {
                // The enumeration options give the query a five-second timeout.
                ManagementObjectCollection q = new ManagementObjectSearcher(null, new SelectQuery("SELECT * FROM Win32_USBControllerDevice"), 
                    new EnumerationOptions(null, new TimeSpan(0, 0, 5), 1, true, false, false, false, true, false, false)).Get();

                int temp = 0;
                foreach (ManagementObject mo in q)
                {
                    // If the string does not start with "VID_", element 1 holds the text after the
                    // first "VID_" marker.
                    string[] parts = mo["Dependent"].ToString().Split(new string[] { "VID_" }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length > 1 && parts[1].Length >= 4 && parts[1].Substring(0, 4) == "1231")
                    {
                        temp += 1;

                    }
                }

                // The flag is only raised on a change: a count going from 1 to 2 sets it, while
                // the same count twice in a row does nothing.
                if (temp != BaseForm.interfacecount)
                {
                    InterfaceController.InterfaceEvent = (true);
                    BaseForm.interfacecount = (temp);
                  
                }
            }
            catch(Exception ex)
            {
                // Any WMI or parsing failure is reported, and the stored count is left unchanged.
                Singletons.ErrorReporter.ReportError(ex.Message);
            }
        }

        internal void UpdateSSIDList()
        {
            int controls = 0;

            // Invoke runs the delegate on the UI thread and waits for it, so controls is set
            // before the check below.
            object Invoked = MainScrollPanel.Invoke(new MethodInvoker(delegate
            {
                controls = MainScrollPanel.PanelContainer.Controls.Count;
            }));

            // A count above one means index 1 exists; the cast throws if that control is not
            // AlarmTabsData.
            if (controls > 1)
            {
                ((DraveFen.CustomControls.AlarmTabsData)MainScrollPanel.PanelContainer.Controls[1]).UpdateWifiDropDown(InterfaceController.Instance.wifissids);
            }
        }


        #endregion HIDDevice methods
    }

    #endregion //WIZARDFORM
}
