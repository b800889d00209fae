/*
 * Sets up and drives the profile configuration form. LoadControls creates the two timers and the
 * step-finished callbacks before it starts the UI and library setup. InitialGrid fills the wizard
 * grid with three pending steps. DisplayInitialText puts a description label in the main scroll
 * panel. When a cradle is clicked, PasswordDialog either lets the click through or marks the
 * cradle ignored and restores the description, while Interface_Clicked picks the matching logger
 * into selectedlogger and sets controls in the main panel by their index.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using DraveFen;
using System.Threading;
using System.ComponentModel;

using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Export;
using Telerik.WinControls.Data;

namespace DraveFen.DorveLia
{
    public partial class ProfileConfiguration : BaseForm
    {
        /// <summary>
        /// Diplsays text if not configured
        /// </summary>
        private void DisplayInitialText()
        {
            //if blank text appears
            if (!repeatconfigure)
            {
                // A new label is created only when the panel is empty; otherwise control 0 is cast
                // to RadLabel and its text is replaced in place, which throws if control 0 is of
                // another type.
                if (MainScrollPanel.PanelContainer.Controls.Count == 0)
                {
                    RadLabel QuickConfigRadLabel1 = new RadLabel();
                    String QuickDownConfigLabelText;
                    // The blank-line pair fills placeholder {0} and the product name fills {1}
                    // before FormatParagraph lays out the text in the paragraph font.
                    QuickDownConfigLabelText = InternalConstants.FormatParagraph(String.Format(InternalConstants.ResM.GetString("ProfileConfigDes_1"), "\r\n\r\n", InternalConstants.ProductName), InternalConstants.ParagraphFont, 10);
                    QuickConfigRadLabel1.Text = QuickDownConfigLabelText;
                    QuickConfigRadLabel1.Visible = true;
                    QuickConfigRadLabel1.AutoSize = true;
                    QuickConfigRadLabel1.Size = new System.Drawing.Size(462, 50);
                    QuickConfigRadLabel1.Location = new System.Drawing.Point(6, 4);
                    MainScrollPanel.PanelContainer.Controls.Add(QuickConfigRadLabel1);
                    // Returning here keeps the label that was just added from being formatted a
                    // second time.
                    return;
                }//end of Display blank text
                ((RadLabel)MainScrollPanel.PanelContainer.Controls[0]).Text = InternalConstants.FormatParagraph(String.Format(InternalConstants.ResM.GetString("ProfileConfigDes_1"), "\r\n\r\n", InternalConstants.ProductName), InternalConstants.ParagraphFont, 10);
            }
        }
        /// <summary>
        /// Fill grid 
        /// </summary>
        private void InitialGrid()
        {

            // The grid sets widths by column index, so the image column must stay first and the
            // step text second.
            DataTable dtSample = new DataTable();
            DataColumn dcsample1 = dtSample.Columns.Add(Properties.Resources.Com_Com, typeof(Image));
            DataColumn dcsample2 = dtSample.Columns.Add(Properties.Resources.OCCTDL_Step, typeof(string));
            DataRow datarow = dtSample.NewRow();
            datarow[0] = InternalConstants.StepPendingImage;
            datarow[1] = String.Format(InternalConstants.ResM.GetString("OCCTDL_Step1"), "\r\n\r\n", InternalConstants.ProductName);
            dtSample.Rows.Add(datarow);
            datarow = dtSample.NewRow();
            datarow[0] = InternalConstants.StepPendingImage;
            datarow[1] = String.Format(InternalConstants.ResM.GetString("OCCTDL_Step2"), "\r\n\r\n", InternalConstants.ProductName);
            dtSample.Rows.Add(datarow);
            datarow = dtSample.NewRow();
            datarow[0] = InternalConstants.StepPendingImage;
            datarow[1] = String.Format(InternalConstants.ResM.GetString("OCCTDL_Step3"), "\r\n\r\n", InternalConstants.ProductName);
            dtSample.Rows.Add(datarow);
            ConfigWizardStepsGrid.DataSource = dtSample;
            ConfigWizardStepsGrid.Columns[0].Width = 24;
            ConfigWizardStepsGrid.Columns[1].Width = 400;
            ConfigWizardStepsGrid.Columns[1].ReadOnly = true;
            // Clearing CurrentRow leaves no step selected after binding.
            ConfigWizardStepsGrid.CurrentRow = null;

        }
        
        //called when every interface clicked from pasword dialog way
        protected override void Interface_Clicked(object sender,EventArgs e)
        {
             bool samelogger=true;
             ConfigureControl InterfaceCradle = (ConfigureControl)sender;
             //close other interfaces
             CloseInterfaceGroup(InterfaceScrollPanel);
             // With no loggers the method stops after closing the other interfaces, leaving
             // selectedlogger and the panel unchanged.
             if (loggers.Count == 0)
             {
                 return;
             }
             // The loop does not break, so the last matching logger wins; if none match, logger 0
             // is used.
             selectedlogger = 0;
             //find which cradle has been selected (find match)
             for (int count = 0; count < loggers.Count; count++)
             {
                 if (loggers[count].ProductMatchAllInterfaces(InterfaceCradle))
                 {
                     selectedlogger = count;
                 }
             }
             // Control 0 is enabled only for products that need the same logger.
             if (loggers[selectedlogger].ProductNoNeedSamelogger)
             {
                 samelogger = false;
             }
             else
             {
                 samelogger = true;
             }
             // Once any control exists, the code assumes that indexes 0, 1 and 6 are present, and
             // that indexes 2 to 5 and 7 are present under IXMERIA branding; control 6 must be a
             // RadLabel.
             if (MainScrollPanel.PanelContainer.Controls.Count > 0)
             {
                 MainScrollPanel.PanelContainer.Controls[0].Enabled = samelogger;
                 MainScrollPanel.PanelContainer.Controls[1].Enabled = true;
                 // IXMERIA branding shows no names, so controls 2 and 4 are disabled and 3 and 5
                 // are hidden.
                 if (InternalConstants.Branding == BrandingType.IXMERIA)//only for IXMERIA no names
                 {
                     MainScrollPanel.PanelContainer.Controls[2].Enabled = false;
                     MainScrollPanel.PanelContainer.Controls[3].Visible = false;
                     MainScrollPanel.PanelContainer.Controls[4].Enabled = false;
                     MainScrollPanel.PanelContainer.Controls[5].Visible = false;
                 }
                 // The trimmed serial number fills {0} and an empty string fills {1} in the
                 // warning text.
                 String UnconfiguredText = String.Format(InternalConstants.ResM.GetString("Dialog_Closeconfigure"), loggers[selectedlogger].ProductInfo.SerialNumber.Trim(), String.Empty);
                 ((RadLabel)MainScrollPanel.PanelContainer.Controls[6]).Text = InternalConstants.FormatWarning(UnconfiguredText, Properties.Resources.Com_UnConfigTitle, false);
                 if (InternalConstants.Branding == BrandingType.IXMERIA)//only for IXMERIA no names
                 {
                     MainScrollPanel.PanelContainer.Controls[7].Visible = false;
                 }
             }
        }
        /// <summary>
        /// Load all the global operations like timers
        /// Load transform class to provide Config Functionality
        /// </summary>
        private void LoadControls()
        {
            //preconfigure objects
            stepcomplete = new System.Windows.Forms.Timer();
            // Both timers are created without an interval and are not started here.
            stepcomplete.Tick += new EventHandler(TimerTick);
            monitorusb = new System.Windows.Forms.Timer();
            monitorusb.Tick += new EventHandler(TimerTickUSB);
            // These callbacks discard their arguments, and stopprogress reads selectedlogger when
            // it runs, not when it is created, so it stops the progress bar of the logger selected
            // at that moment.
            task1finished = (id, response) => Step1Finish();
            task2finished = (value, colindex) => Step2Finish();
            stopprogress = () => StopProgressBar(selectedlogger);
            // The title is Interface_Str followed by the formatted description in brackets, with
            // an empty string in {0}.
            this.Text = String.Format(Properties.Resources.Interface_Str + " - [{0}]", String.Format(InternalConstants.ResM.GetString("ProfileConfigDes_3"), String.Empty, InternalConstants.ProductName));
            // 20000 ms keeps a tooltip up for 20 seconds.
            ConfigTTControl.AutoPopDelay = 20000;

            //	Show ToolTips
            ConfigTTControl.ShowAlways = true;
            ConfigTTControl.IsBalloon = true;

            // The UI and the library are initialized only after the timers and callbacks exist.
            InitializeUIComponents();
            InitializeLibraryAccess();
        }
        /// <summary>
        /// For most products password is needed to display 
        /// the dialog, this method is for this test and processing
        /// </summary>
        /// <param name="Cradle"></param>
        private void PasswordDialog(ConfigureControl Cradle)
        {
            // Every logger that matches the cradle gets its own dialog, so a cradle matched by
            // several products can prompt more than once.
            foreach (InterfaceProduct logger in loggers)
            {
                if (logger.ProductMatchAllInterfaces(Cradle))
                {
                    // The flag is reset before each dialog so an earlier success does not carry
                    // over, and the outcome is read from it rather than from the returned
                    // DialogResult.
                    PasswordVerified = false;
                    Password pwf = new Password(logger.ProductInfo, this, false, false);
                    pwf.SetParentId(this);
                    DialogResult dr=pwf.ShowDialog(this);
                    if (PasswordVerified)
                    {
                        // IgnoreCradle is cleared before ClickCradle runs, so the cradle is no
                        // longer ignored during that click.
                        Cradle.IgnoreCradle = false;
                        Cradle.ClickCradle();
                    }//end of successful
                    else
                    {
                        // On failure the cradle shows an unknown product with a wrong-password
                        // tooltip and is ignored, and the panel goes back to the description text.
                        Cradle.Refresh();
                        Cradle.ProductName = Properties.Resources.Com_UnknownProduct;
                        Cradle.LoggerToolTipText = InternalConstants.ResM.GetString("ProfileWrongPwd");
                        Cradle.IgnoreCradle = true;
                    
                        DisplayInitialText();
                    }//end of invalid
                }
            }//end of multiple products for one cradle
        }
        private void QuickConfigForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing this form goes through Global.CloseApp.
            Global.CloseApp(this);
        }

        private void QuickConfigForm_Move(object sender, EventArgs e)
        {
            // Each move of the form reapplies the display system settings to it.
            AnalyzerTranslations.SetFromDisplaySystemSettings(this);
        }
    }
}
