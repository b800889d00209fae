using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.Themes;
using Telerik.WinControls;
using DraveFen.SDK.DraveFenIO;
using System.Security.Policy;

namespace DraveFen.DorveLia
{
    public partial class ConfigForm
    {
        private System.ComponentModel.IContainer components = null;


        private void PreserveDescriptionCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            nopasswordchange = PreserveDescriptionCheck.Checked;
            // 'adjust size of panels
            if (MainScrollPanel.PanelContainer.Size.Width <= 512 + 7744) { }
            else
            {
                if (PreserveDescriptionCheck.Checked)
                    MainScrollPanel.PanelContainer.ScrollBarControl.VerticalScroll.Value = MainScrollPanel.PanelContainer.ScrollBarControl.VerticalScroll.LargeChange;
                else
                    MainScrollPanel.PanelContainer.ScrollBarControl.VerticalScroll.Value = 0;
            }
        }

        private void RecoverButton_Click(object sender, System.EventArgs e)
        {
            ConfigUtil.InitCompanyDefaults(this);

            SelectedButton = ButtonPressed.RECOVER_SETTINGS;
        }

        private void SaveProfileButton_Click(object sender, EventArgs e)
        {
            string errmsg = "";
            bool cancelled = SelectedButton == ButtonPressed.CANCEL;
            ConfigUtil.UpdateLoggerProfile(this, ref loggers[selectedlogger].ProductInfo, MainScrollPanel, cancelled, ref errmsg);
            loggers[selectedlogger].WarningText = errmsg;
            if (loggers[selectedlogger].ProductInfo.LTVersion == DraveFen_LTVersion.L30 || loggers[selectedlogger].ProductInfo.LTVersion == DraveFen_LTVersion.L50 || loggers[selectedlogger].ProductInfo.LTVersion == DraveFen_LTVersion.L60 || loggers[selectedlogger].ProductInfo.LTVersion == DraveFen_LTVersion.L70 ||
                loggers[selectedlogger].ProductInfo.LTVersion == DraveFen_LTVersion.L90 || loggers[selectedlogger].ProductInfo.LTVersion == DraveFen_LTVersion.L100 || loggers[selectedlogger].ProductInfo.LTVersion == DraveFen_LTVersion.L120 || loggers[selectedlogger].ProductInfo.LTVersion == DraveFen_LTVersion.L200)
            {
                LoggerProfile oldConfig = SDRegistry.GetDefaultProfileFromCraft30Registry();
                Utils.ConvertToL30CfgIfNecessary(oldConfig, loggers[selectedlogger].ProductInfo);
                oldConfig.Save();
                loggers[selectedlogger].ProductInfo = oldConfig.CloneProduct();
            }
            if (loggers[selectedlogger].ProductInfo.PDFInfo != null)
            {
                if (loggers[selectedlogger].ProductInfo.LTVersion == DraveFen_LTVersion.SN1 || loggers[selectedlogger].ProductInfo.LTVersion == DraveFen_LTVersion.SN2)
                {
                    loggers[selectedlogger].ProductInfo.PDFInfo.ChartYAxisScaling = PDF_CHART_SCALING.AUTOMATIC;
                    loggers[selectedlogger].ProductInfo.PDFInfo.ChartOptions = PDF_CHART_OPTIONS.NONE;
                    loggers[selectedlogger].ProductInfo.PDFInfo.FileControl = USB_FILE_CONTROL.OnMapping;
                    loggers[selectedlogger].ProductInfo.PDFInfo.PDFExtraFlags = PDF_EXTRA_FLAGS.NONE;
                    loggers[selectedlogger].ProductInfo.PDFInfo.PDFOptions = PDF_OPTIONS.NONE;
                }
                InitUtils.EnableDisableChartType(this, loggers[selectedlogger].ProductInfo, connected);
            }
            else
            {
                DialogBox dlg = new DialogBox(res_man.MsgboxString(520), res_man.MsgboxString(509), false, res_man.MsgboxString(462),
                    System.Windows.Forms.MessageBoxButtons.OKCancel, RadMessageIcon.Question, 0, false, false, HELP_TOPICS.USER_INTERFACE);
                try
                {
                    DialogResult result = dlg.ShowDialog(this);
                }
                finally
                {
                    if (dlg != null) dlg.Dispose();
                }
            }
        }

        #region " Windows Form Designer generated code "

        // Form overrides dispose to clean up the Component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
