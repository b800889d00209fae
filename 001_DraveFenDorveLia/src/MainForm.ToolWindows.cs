/*
 * Opens or brings back the tool windows owned by the main form: quick configuration, profiles,
 * recovery, wizard and settings. The four non-modal helpers share one pattern. Each proceeds only
 * if IsFormOpen returns true for its FORMTYPE and sets its own opening flag to block reentry. It
 * then either builds a new form centred on this one (when the field is null, disposed, or has the
 * Name "IsDisposed") or restores and raises the existing instance. Keeping one instance per field
 * means repeated calls reuse it instead of stacking copies, while Settings is rebuilt each time it
 * opens and is shown modally.
 */
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class MainForm : RadForm
    {
        /// <summary>
        /// Shows the quick configuration window, creating it only when quickconfigwindow holds no
        /// live instance.
        /// </summary>
        private void GetQuickReconfigure()
        {
			// The window is handled only when IsFormOpen returns true for this type; otherwise the
			// call does nothing.
			if (!this.IsFormOpen(FORMTYPE.QuickConfigForm))
			{
                return;
            }

            // quickopening blocks a second entry while the window is being set up; a call that
            // arrives while it is true is ignored, and it is reset to false at the end.
            if (!this.quickopening)
			{
				this.quickopening = true;

				// The wait cursor covers construction of the form and is set back to Default once
				// the window is up.
				this.Cursor = Cursors.WaitCursor;

				if (this.quickconfigwindow == null)
				{
					this.quickconfigwindow = new QuickConfigForm();
					this.quickconfigwindow.Owner = this;
					this.quickconfigwindow.StartPosition = FormStartPosition.Manual;
					// Centres the child over this form with integer division: with this form at X
					// 100 and 800 wide and a child 400 wide, X = 100 + 400 - 200 = 300, and Y is
					// worked out the same way from the heights.
					this.quickconfigwindow.Location = new Point(this.Location.X + this.Width / 2 - this.quickconfigwindow.Width / 2, this.Location.Y + this.Height / 2 - this.quickconfigwindow.Height / 2);
					this.quickconfigwindow.Show();
					this.quickconfigwindow.BringToFront();
				}
				else if (this.quickconfigwindow.Name == "IsDisposed" || this.quickconfigwindow.IsDisposed)
				{
					// A closed non-modal form is disposed and can't be shown again, so a disposed
					// instance, or one whose Name is "IsDisposed", is replaced by a new one set up
					// exactly as in the null case.
					this.quickconfigwindow = new QuickConfigForm();
					this.quickconfigwindow.Owner = this;
					this.quickconfigwindow.StartPosition = FormStartPosition.Manual;
					this.quickconfigwindow.Location = new Point(this.Location.X + this.Width / 2 - this.quickconfigwindow.Width / 2, this.Location.Y + this.Height / 2 - this.quickconfigwindow.Height / 2);
					this.quickconfigwindow.Show();
					this.quickconfigwindow.BringToFront();
				}
				else
				{
					// A live instance is reused: setting Normal undoes a minimize, then Show,
					// Activate and BringToFront raise the window and give it focus.
					this.quickconfigwindow.WindowState = FormWindowState.Normal;
					this.quickconfigwindow.Show();
					this.quickconfigwindow.Activate();
					this.quickconfigwindow.BringToFront();
				}

				this.Cursor = Cursors.Default;

				this.quickopening = false;
			}
        }
        /// <summary>
        /// Same pattern as GetQuickReconfigure for the Profiles window, using profilesopening and
        /// profilewindow.
        /// </summary>
        private void GetProfiles()
        {
			if (!this.IsFormOpen(FORMTYPE.Profiles))
			{
                return;
            }

            if (!this.profilesopening)
			{
				this.profilesopening = true;

				this.Cursor = Cursors.WaitCursor;

				if (this.profilewindow == null)
				{
					this.profilewindow = new Profiles();
					this.profilewindow.Owner = this;
					this.profilewindow.StartPosition = FormStartPosition.Manual;
					this.profilewindow.Location = new Point(this.Location.X + this.Width / 2 - this.profilewindow.Width / 2, this.Location.Y + this.Height / 2 - this.profilewindow.Height / 2);
					this.profilewindow.Show();
					this.profilewindow.BringToFront();
				}
				else if (this.profilewindow.Name == "IsDisposed" || this.profilewindow.IsDisposed)
				{
					this.profilewindow = new Profiles();
					this.profilewindow.Owner = this;
					this.profilewindow.StartPosition = FormStartPosition.Manual;
					this.profilewindow.Location = new Point(this.Location.X + this.Width / 2 - this.profilewindow.Width / 2, this.Location.Y + this.Height / 2 - this.profilewindow.Height / 2);
					this.profilewindow.Show();
					this.profilewindow.BringToFront();
				}
				else
				{
					// When this window is reused, only Activate and BringToFront are called after
					// the state is restored, with no Show.
					this.profilewindow.WindowState = FormWindowState.Normal;
					this.profilewindow.Activate();
					this.profilewindow.BringToFront(); 
				}

				this.Cursor = Cursors.Default;

				this.profilesopening = false;
			}
        }
        /// <summary>
        /// Same pattern for RecoverForm, guarded by recoveropening; unlike the others, it leaves
        /// the cursor unchanged.
        /// </summary>
        private void GetRecoverWindow()
        {
			if (!this.IsFormOpen(FORMTYPE.RecoverForm))
			{
                return;
            }

            if (!this.recoveropening)
			{
				this.recoveropening = true;

				if (this.recoverwindow == null)
				{
					this.recoverwindow = new RecoverForm();
					this.recoverwindow.Owner = this;
					this.recoverwindow.StartPosition = FormStartPosition.Manual;
					this.recoverwindow.Location = new Point(this.Location.X + this.Width / 2 - this.recoverwindow.Width / 2, this.Location.Y + this.Height / 2 - this.recoverwindow.Height / 2);
					this.recoverwindow.Show();
					this.recoverwindow.BringToFront();
				}
				else if (this.recoverwindow.Name == "IsDisposed" || this.recoverwindow.IsDisposed)
				{
					this.recoverwindow = new RecoverForm();
					this.recoverwindow.Owner = this;
					this.recoverwindow.StartPosition = FormStartPosition.Manual;
					this.recoverwindow.Location = new Point(this.Location.X + this.Width / 2 - this.recoverwindow.Width / 2, this.Location.Y + this.Height / 2 - this.recoverwindow.Height / 2);
					this.recoverwindow.Show();
					this.recoverwindow.BringToFront();
				}
				else
				{
					this.recoverwindow.WindowState = FormWindowState.Normal;
					this.recoverwindow.Show();
					this.recoverwindow.BringToFront();
					this.recoverwindow.Activate();
				}

				this.recoveropening = false;
			}
        }


		/// <summary>
		/// Download goes to the WizardForm constructor whenever a new wizard is built.
		/// </summary>
		private void GetWizardForm(bool Download)
        {
			if (!this.IsFormOpen(FORMTYPE.WizardForm))
			{
                return;
            }

            if (!this.wizardopening)
			{
				this.wizardopening = true;

				this.Cursor = Cursors.WaitCursor;

				if (this.wizardwindow == null)
				{
					this.wizardwindow = new WizardForm(Download);
					this.wizardwindow.Owner = this;
					this.wizardwindow.StartPosition = FormStartPosition.Manual;
					this.wizardwindow.Location = new Point(this.Location.X + this.Width / 2 - this.wizardwindow.Width / 2, this.Location.Y + this.Height / 2 - this.wizardwindow.Height / 2);
					this.wizardwindow.Show();
					this.wizardwindow.BringToFront();
				}
				else if (this.wizardwindow.Name == "IsDisposed" || this.wizardwindow.IsDisposed)
				{
					this.wizardwindow = new WizardForm(Download);
					this.wizardwindow.Owner = this;
					this.wizardwindow.StartPosition = FormStartPosition.Manual;
					this.wizardwindow.Location = new Point(this.Location.X + this.Width / 2 - this.wizardwindow.Width / 2, this.Location.Y + this.Height / 2 - this.wizardwindow.Height / 2);
					this.wizardwindow.Show();
					this.wizardwindow.BringToFront();
				}
				else
				{
					this.wizardwindow.WindowState = FormWindowState.Normal;
					this.wizardwindow.Show();
					// An existing wizard was built with an earlier Download value, so StartWizard
					// hands it the value from this call.
					this.wizardwindow.StartWizard(Download);
					this.wizardwindow.BringToFront();
				}

				this.Cursor = Cursors.Default;

				this.wizardopening = false;
			}
        }
        /// <summary>
        /// Opens Settings modally; SelectedTab, which defaults to -1, is passed unchanged to the
        /// Settings constructor.
        /// </summary>
        private void GetOptionsWindow(int SelectedTab = -1)
        {
            if (!this.settingsopening)
            {
                this.settingsopening = true;
				// Unlike the other windows, a new Settings is built on every call with no
				// IsFormOpen check, and any earlier reference in optionswindow is overwritten.
				this.optionswindow = new Settings(SelectedTab);
                this.optionswindow.Owner = this;
                this.optionswindow.StartPosition = FormStartPosition.Manual;
                this.optionswindow.Location = new Point(this.Location.X + this.Width / 2 - this.optionswindow.Width / 2, this.Location.Y + this.Height / 2 - this.optionswindow.Height / 2);
                // ShowDialog blocks until the dialog closes, so settingsopening stays true the
                // whole time the dialog is up, and the lines after it run only once the dialog is
                // dismissed.
                this.optionswindow.ShowDialog();
                this.optionswindow.BringToFront();
                this.settingsopening = false;
            }
        }
    }
}
