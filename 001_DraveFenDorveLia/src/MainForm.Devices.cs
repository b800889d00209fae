using System.Windows.Forms;

namespace DraveFen.DorveLia
{
    /// <summary>MainForm members the device screens (download, interfaces, profiles, updates) call.</summary>
    public partial class MainForm
    {
        /// <summary>The automatic download switch (the user's setting).</summary>
        internal bool autodownloadactive => InterfaceController.Instance.GetVolume();

        /// <summary>Set when automatic download is to start again after the interfaces were reset.</summary>
        internal bool restartautodownload;

        /// <summary>Shows a message in the status bar (from any thread).</summary>
        internal void ShowStatus(string Text)
        {
            if (InvokeRequired) BeginInvoke((MethodInvoker)(() => ShowStatus(Text)));
            else CurrentStatusToolStripLabel.Text = Text;
        }
    }
}
