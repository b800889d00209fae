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

namespace DraveFen.DorveLia
{
    using DraveFen.CustomControls;
    using DraveFen.SDK.DraveFenIO;
    using Telerik.WinControls.UI;

    /// <summary>Asks for a logger's password; a match sets the owner's PasswordVerified.</summary>
    internal class Password : RadForm
    {
        readonly PasswordData data = new PasswordData();
        readonly string expected;
        readonly PasswordBox entry = new PasswordBox { Dock = DockStyle.Top };
        readonly RadLabel hint = new RadLabel { Dock = DockStyle.Top };
        readonly RadButton skip = new RadButton { Dock = DockStyle.Bottom, DialogResult = DialogResult.Ignore, Visible = false };

        /// <summary>The password of the logger in Info.</summary>
        internal Password(ProductInfo Info, BaseForm Parent, bool ShowHint = false, bool ReadOnly = false) : this(Info.Password ?? "", Info.SerialNumber, Parent, ShowHint, ReadOnly)
        {
            data.ProductInfo = Info;
        }

        /// <summary>The new password typed for the logger shown in Device, entered again to confirm it.</summary>
        internal Password(string Expected, string Device, BaseForm Parent, bool ShowHint, bool ReadOnly)
        {
            expected = Expected;
            data.Sender = Parent;
            Text = Device;
            hint.Text = Device;
            hint.Visible = ShowHint;
            entry.ReadOnly = ReadOnly;
            skip.Text = InternalConstants.ResM.GetString("Skip");
            var ok = new RadButton { Text = InternalConstants.ResM.GetString("OK"), Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            ok.Click += (s, e) => { if (data.Sender is BaseForm f) f.PasswordVerified = entry.Text == expected; };
            Controls.Add(skip);
            Controls.Add(ok);
            Controls.Add(entry);
            Controls.Add(hint);
            AcceptButton = ok;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>Lets the user skip the logger without a password.</summary>
        internal void CanSkip(bool Skip) => skip.Visible = Skip;

        /// <summary>Shows or hides the logger's name above the entry.</summary>
        internal void Teleop(bool Show) => hint.Visible = Show;

        internal void SetParentId(BaseForm Parent) => data.Sender = Parent;
    }
}
