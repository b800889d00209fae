/*
 * On a failed connection check, either retries logon or, if a retry is too recent, hides the menu
 * and clears the user.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class MainForm : RadForm
    {
        private async System.Threading.Tasks.Task DraveFenOnlineToolStripButton_OnClickAsync(object sender, EventArgs e)
        {
            if (!await DraveFenOnline.DoConnectionCheckAsync())
            {
                if (DateTime.UtcNow >= DraveFenOnline.NextTry)
                {
                    // NextTry is advanced before the awaited logon, so a click during that logon
                    // takes the else branch instead of starting a second logon.
                    DraveFenOnline.NextTry = DateTime.UtcNow.AddMinutes(15);

                    await ((MainForm)Application.OpenForms[0]).Logon2LTO(false);
                }
                else
                {
                    ((MainForm)Application.OpenForms[0]).LTOMainMenu.ShowLTOMenu(false);
                    DraveFenOnline.LTOUser = null;
                }
            }
        }

    }
}
