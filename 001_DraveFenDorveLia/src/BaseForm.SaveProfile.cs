/*
 * Presents a centered save-as dialog and, when it returns OK, rejects USB loggers whose
 * first-configuration time lies more than a minute ahead of local time, loads profiles on first
 * use, validates ProfileName and shows the error dialog for each validation code. Marks configure
 * controls that report zero usage or centsec/buffer-allocation errors when no download is under
 * way. Fetches broadcast SSIDs on a background worker, with the gettingssids flag letting only one
 * fetch run at a time.
 */
using DraveFen.SDK.DraveFenIO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class BaseForm : Telerik.WinControls.UI.RadForm
    {
        protected void SaveProfile(ProductInfo Info, bool PromptPassword = false)
        {
            SaveProfileAs profilesaveas = new(PromptPassword)
            {
                Owner = this,
                StartPosition = FormStartPosition.Manual
            };
            // Centers the dialog over this form, e.g. form X=100, Width=800, dialog Width=400
            // gives 100 + (400 - 200) = 300.
            profilesaveas.Location = new Point(Location.X + ((Width / 2) - (profilesaveas.Width / 2)), Location.Y + ((Height / 2) - (profilesaveas.Height / 2)));
            profilesaveas.PromptPassword = PromptPassword;
            DialogResult dialogResult = profilesaveas.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                // Uses UTC only for an LT30Programmer that is not USB, so a USB device is always
                // compared against local time.
                DateTime created = (Info.ProductType == PRODUCT_TYPE.LT30Programmer && Info.DeviceType != DEVICE_TYPE.USB) ? DateTime.UtcNow : DateTime.Now;
                if (Info.DeviceType == DEVICE_TYPE.USB)
                {
                    // With local time 10:00, a FirstConfig of 10:02 is refused while 10:00:30
                    // passes; this early return also skips the ProfileName reset at the end.
                    if (Info.FirstConfig > created.Add(TimeSpan.FromMinutes(1)))
                    {
                        using (DialogBox dialog = new(InternalConstants.ResM.GetString(Strings.LoggerChanged), InternalConstants.ProductName, MessageBoxButtons.OK, RadMessageIcon.Exclamation))
                        {
                            dialog.ShowDialog(this);
                        }
                        return;
                    }
                }
                // Loads profiles lazily so that name validation below has a profile list to check
                // against.
                if (Profiles.LTProfiles == null)
                {
                    Profiles.CheckProfileFile();
                    Methods.ServiceProfiles(ref Profiles.LTProfiles, Directory.Exists(InternalConstants.ProfilesPath), this, offline: false);
                }
                // Codes 1, 2 and 3 each select their own message; any other result shows no dialog
                // here.
                int num = Methods.ValidateProfileName(Info, ProfileName);
                if (num == 1)
                {
                    using (DialogBox dialog = new(InternalConstants.ResM.GetString(Strings.NoProfileName), InternalConstants.ResM.GetString(Strings.ProfileError1), MessageBoxButtons.OK, RadMessageIcon.Exclamation))
                    {
                        dialog.ShowDialog(this);
                    }
                }
                if (num == 2)
                {
                    using (DialogBox dialog = new(InternalConstants.ResM.GetString(Strings.NoForwardSlash) + " /" + InternalConstants.ResM.GetString(Strings.NoBackSlash), InternalConstants.ResM.GetString(Strings.ProfileError1), MessageBoxButtons.OK, RadMessageIcon.Exclamation))
                    {
                        dialog.ShowDialog(this);
                    }
                }
                if (num == 3)
                {
                    using (DialogBox dialog = new(InternalConstants.ResM.GetString(Strings.NoBackQuote), InternalConstants.ResM.GetString(Strings.ProfileError1), MessageBoxButtons.OK, RadMessageIcon.Exclamation))
                    {
                        dialog.ShowDialog(this);
                    }
                }
            }
            // Reached after a cancel as well as after validation, so the name never carries over
            // to the next save.
            ProfileName = string.Empty;
        }

        protected void SetLoggerErrors(RadScrollablePanel Panel)
        {
            // Every child of the panel container must be a ConfigureControl, or the cast throws.
            foreach (object item in Panel.PanelContainer.Controls)
            {
                ConfigureControl control = (ConfigureControl)item;
                if (control.DeviceModel != DEVICE_TYPE.UNKNOWN)
                {
                    // Zero usage is checked first and also resets ProgramAllowed to LiteMode;
                    // neither branch runs while download is set.
                    if (control.HasZeroUsage && !download)
                    {
                        control.ProgramAllowed = Methods.LiteMode;
                        control.Refresh();
                        control.DownloadDescriptionLabel.Text = InternalConstants.ResM.GetString(Strings.NoDataDownloadError);
                    }
                    else if (control.ZeroCentsecOrBufAllocErrors && !download)
                    {
                        control.Refresh();
                        control.DownloadDescriptionLabel.Text = InternalConstants.ResM.GetString(Strings.NoDataDownloadError);
                    }
                }
            }
        }

        /// <summary>
        /// Runs as DoWork on a worker thread; gettingssids stays true until the call returns.
        /// </summary>
        protected void SSIDs(object sender, DoWorkEventArgs e)
        {
            gettingssids = true;
            // The value passed to UpdateSSIDs is used as an index into InterfaceController.Instance.Interfaces.
            int device_index = (int)e.Argument;
            List<string> ssids = new();

            if(DraveFenIO.LT_GetBroadcastSSIDs(InterfaceController.Instance.Interfaces[device_index].Handle, ref ssids) == ERROR_CODES.SUCCESS)
            {
                // The cached list is replaced only on SUCCESS, so a failed fetch leaves the
                // previous SSIDs in place.
                InterfaceController.Instance.wifissids = ssids;
            }
            gettingssids = false;
        }

        protected void Step1Finish()
        {
            SetQuickmodeFont();
        }

        protected void Step2Finish()
        {
            Values.SetUnitForm(this);
        }

        protected void UpdateProduct(ref ConfigureControl control)
        {
        }

        protected void UpdateSSIDs(int Handle)
        {
            // A request made while a fetch is running is dropped, not queued.
            if (!gettingssids)
            {
                BackgroundWorker backgroundWorker = new();
                backgroundWorker.DoWork += new DoWorkEventHandler(SSIDs);
                backgroundWorker.RunWorkerAsync(Handle);
            }
        }

        /// <summary>
        /// Empty virtual hook that derived forms may override to fetch wizard data.
        /// </summary>
        protected virtual void WizardGetData(object sender, DoWorkEventArgs e)
        {
        }
    }
}
