/*
 * Text box that swallows the Windows cut and copy messages instead of passing them to the base
 * handler, while every other message, paste included, goes through.
 */
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace DraveFen.CustomControls
{
    public class PasswordBox : RadTextBox
    {
        private const ushort WM_CutMsg = 0x300;
        private const ushort WM_CopyMsg = 0x301;

        protected override void WndProc(ref Message m)
        {

            if (!(m.Msg == WM_CopyMsg || m.Msg == WM_CutMsg))
            {
                base.WndProc(ref m);
            }
        }
    }
}
