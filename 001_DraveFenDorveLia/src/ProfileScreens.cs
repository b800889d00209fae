using System.Globalization;
using System.Windows.Forms;

namespace DraveFen.DorveLia
{
    // Profile screen pieces the profile files call that no file declares (written from their callers).

    /// <summary>Edits a profile: the configuration window opened from the profile list.</summary>
    internal class EditProfile : ConfigForm
    {
        /// <summary>Description of the profile being edited (empty for a new one).</summary>
        internal string GetProdDescription { get; set; } = "";

        /// <summary>The profile list that opened this window.</summary>
        internal Profiles ProfileConfigWindow { get; set; }
    }

    public partial class Profiles
    {
        /// <summary>Brings the profile list back after a configuration window closes.</summary>
        internal void Restore()
        {
            if (WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
            Show();
            BringToFront();
        }
    }

    internal static class LoggerProfileDescriptions
    {
        /// <summary>Gives a profile with no description its model's name.</summary>
        internal static void SetDescriptions(this LoggerProfile Profile, CultureInfo Culture)
        {
            if (string.IsNullOrEmpty(Profile.Description)) Profile.Description = Profile.Model.ToString();
        }
    }
}
