/*
 * Adds saving, help-key and refresh behaviour to a partial Document form. SaveMultiSensorFile
 * builds a per-sensor file path from an existing path, redirects it to a local folder when a data
 * path is configured, saves it, and reports failure in a modal error box. ProcessAutoSave acts
 * only while the network is down; it offers a local save when the save folder is on the network,
 * or otherwise saves straight under the document name. Both write the chosen path back through the
 * ref argument and clear Modified only after a successful SaveToFile. ProcessCmdKey and
 * RefreshData hook F1/Escape handling and deferred chart redraws into the same form.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        /// <summary>
        /// Returns SAVED or NOTSAVED and never CANCELED; SavedDocument is overwritten with the new
        /// path even when the save fails, so callers see where the attempt went.
        /// </summary>
        private SAVE_RESULT SaveMultiSensorFile(ref string SavedDocument, short SensorID)
        {
            // i is the index of the last backslash, so d starts as the folder part of the path
            // with no trailing separator.
            int i = SavedDocument.LastIndexOf(@"\");
            string d = SavedDocument.Substring(0, i);
            // Sensor IDs count from zero, but the file name counts from one: SensorID 0 gives
            // "_ltSensor1".
            short sensorIndex = (short)(SensorID + 1);
            // The search for an existing sensor tag runs over the folder part only, not the file
            // name.
            int x = d.IndexOf(@"_ltSensor");
            if (x >= 0)
            {
                d = d.Insert(x, "_ltSensor" + sensorIndex.ToString());
            }
            else
            {
                // Because d is exactly i characters long here, inserting at i appends a new file
                // name: separator, resource text, a millisecond timestamp, the sensor tag and the
                // ".ltd" extension.
                d = d.Insert(i, @"\" + InternalConstants.ResM.GetString("TXT_SENSORFILE")
                    + System.DateTime.Now.ToString("yyyy_MM_dd_hh_mm_ss_fff")+"_ltSensor"+sensorIndex+".ltd");
            }
            if (FileType==FILE_TYPE.ELITE_EXP)
            {
                // Inserted at the old separator position, so this Elite folder segment lands ahead
                // of the file name added above.
                d= d.Insert(i, @"\" + InternalConstants.ResM.GetString("TXT_ELSENSORFILE") + DocumentName);
            }
            // The sensor state is recorded before any save is tried, so it stays set even if the
            // save fails.
            SensorIndex = SensorID;
            MultiSensor = true;
            SavedDocument = d;
            SDK.DraveFenIO.ERROR_CODES retVal = SDK.DraveFenIO.ERROR_CODES.SUCCESS;
            // With the network down, a network destination is rejected without touching the file
            // system.
            if (!App.IsNetworkWorking() && Functions.UsingNetworkPath(d))
            {
                retVal = SDK.DraveFenIO.ERROR_CODES.LTERR_USING_NETWORK_PATH;
            }
            else
            {
                if (!string.IsNullOrEmpty(InternalConstants.DataPath))
                {
                    // Only the file name is kept; the folder is swapped for the application path,
                    // or for DataPath when that folder is missing.
                    string strFileName = Path.GetFileName(d);
                    string strTempPath = App.GetPath();
                    if (!Directory.Exists(strTempPath))
                    {
                        strTempPath = InternalConstants.DataPath;
                        if (!Directory.Exists(strTempPath))
                        {
                            retVal = SDK.DraveFenIO.ERROR_CODES.CREATE_FOLDER;
                        }
                    }
                    d = Path.Combine(strTempPath, strFileName);
                    SavedDocument = d;
                }
                // This call's result decides success or failure from here on.
                retVal = SaveToFile(d);
            }
            if (retVal != SDK.DraveFenIO.ERROR_CODES.SUCCESS)
            {
                string strErrMsg = String.Format(InternalConstants.ResM.GetString("TXT_ERRSAVINGLOG")
                    , d, retVal.ToString());
                // The handle is appended only when there is one, to help identify the failing
                // session.
                if (LTHandle != null) strErrMsg += @" Handle: " + LTHandle;
                DialogBox dlg = new DialogBox(strErrMsg, InternalConstants.ResM.GetString("ERR_ERROR")
                    , MessageBoxButtons.OK
                    , Telerik.WinControls.RadMessageIcon.Exclamation, selfcenter: false, ShowHelpbutton: false, HelpTopic: HELP_TOPICS.ERR_SAVENGTERMINAL);
                try
                {
                    dlg.Owner = this;
                    dlg.ShowDialog();
                }
                finally
                {
                    // The dialog is disposed even if ShowDialog throws.
                    if (dlg != null) ((IDisposable)dlg).Dispose();
                }
            }
            else
            {
                Modified = false;
                return SAVE_RESULT.SAVED;
            }
            return SAVE_RESULT.NOTSAVED;
        }
        /// <summary>
        /// Does nothing and returns NOTSAVED while the network works. ShowCancel both adds a Cancel
        /// button to the prompt and turns a failed save into CANCELED instead of NOTSAVED.
        /// </summary>
        private SAVE_RESULT ProcessAutoSave(ref string SavedDocument, bool ShowCancel)
        {
            DialogResult dr = DialogResult.Yes;
            if (App.IsNetworkWorking() == false)
            {
                // The prompt appears only when the save folder itself is a network path that can't
                // be reached.
                if (Functions.UsingNetworkPath(App.GetPath()))
                {
                    DraveFen.CustomControls.DecisionBox dlg = new DraveFen.CustomControls.DecisionBox(String.Format(InternalConstants.ResM.GetString("TXT_NETWORKLOSTSAVE")
                        , Functions.ProductNameFromLTD(this), App.GetPath(), InternalConstants.MY_PRODUCT_NAME)
                        , InternalConstants.ResM.GetString("MNU_SAVEAS")
                        , Telerik.WinControls.RadMessageIcon.Question, ShowCancel, false, 0);
                    try
                    {
                        dr = dlg.ShowDialog(this);
                        // No means save a local copy instead; Cancel returns CANCELED, and any
                        // other answer returns NOTSAVED without saving.
                        if (dr == DialogResult.No)
                        {
                            string strFileName = DocumentName;
                            // Elite exports drop the first seven characters of the name and get an
                            // "Elite-" prefix; Substring throws if the name is shorter than seven
                            // characters.
                            if (FileType == FILE_TYPE.ELITE_EXP) strFileName = "Elite-" + DocumentName.Substring(7);
                            // A name without a folder goes into the local data folder.
                            string doc = Path.Combine(InternalConstants.DataPath ?? string.Empty, strFileName);
                            SavedDocument = doc;
                            SDK.DraveFenIO.ERROR_CODES retVal = SaveToFile(doc);
                            if (retVal != SDK.DraveFenIO.ERROR_CODES.SUCCESS)
                            {
                                dr = DialogResult.Cancel;
                                string strErrMsg = String.Format(InternalConstants.ResM.GetString("TXT_ERRSAVINGLOG"), doc, retVal.ToString());
                                if (LTHandle != null) strErrMsg += @" Handle: " + LTHandle;
                                DialogBox dlg1 = new DialogBox(strErrMsg, InternalConstants.ResM.GetString("ERR_ERROR")
                                    , MessageBoxButtons.OK
                                    , Telerik.WinControls.RadMessageIcon.Exclamation, selfcenter: false, ShowHelpbutton: false, HelpTopic: HELP_TOPICS.ERR_SAVENGTERMINAL);
                                try
                                {
                                    dlg1.Owner = this;
                                    dlg1.ShowDialog();
                                }
                                finally
                                {
                                    if (dlg1 != null) ((IDisposable)dlg1).Dispose();
                                }
                                if (ShowCancel)
                                    return SAVE_RESULT.CANCELED;
                                return SAVE_RESULT.NOTSAVED;
                            }
                            // Modified is cleared only after SaveToFile reports SUCCESS.
                            Modified = false;
                            return SAVE_RESULT.SAVED;
                        }
                        else if (dr == DialogResult.Cancel)
                        {
                            return SAVE_RESULT.CANCELED;
                        }
                        return SAVE_RESULT.NOTSAVED;
                    }
                    finally
                    {
                        // Disposed on every return path out of the try block.
                        if (dlg != null) ((IDisposable)dlg).Dispose();
                    }
                }
                else
                {
                    string strFileName = DocumentName;
                    if (FileType == FILE_TYPE.ELITE_EXP) strFileName = "Elite-" + DocumentName.Substring(7);
                    // Here the bare document name is passed to SaveToFile with no folder joined to
                    // it.
                    string doc = strFileName;
                    SavedDocument = doc;
                    SDK.DraveFenIO.ERROR_CODES retVal = SaveToFile(doc);
                    if (retVal != SDK.DraveFenIO.ERROR_CODES.SUCCESS)
                    {
                        dr = DialogResult.Cancel;
                        string strErrMsg = String.Format(InternalConstants.ResM.GetString("TXT_ERRSAVINGLOG"), doc, retVal.ToString());
                        if (LTHandle != null) strErrMsg += @" Handle: " + LTHandle;
                        DialogBox dlg = new DialogBox(strErrMsg, InternalConstants.ResM.GetString("ERR_ERROR")
                            , MessageBoxButtons.OK
                            , Telerik.WinControls.RadMessageIcon.Exclamation, selfcenter: false, ShowHelpbutton: false, HelpTopic: HELP_TOPICS.ERR_SAVENGTERMINAL);
                        try
                        {
                            dlg.Owner = this;
                            dlg.ShowDialog();
                        }
                        finally
                        {
                            if (dlg != null) ((IDisposable)dlg).Dispose();
                        }
                        if (ShowCancel)
                            return SAVE_RESULT.CANCELED;
                        return SAVE_RESULT.NOTSAVED;
                    }
                    Modified = false;
                    return SAVE_RESULT.SAVED;
                }
            }
            return SAVE_RESULT.NOTSAVED;
        }
        /// <summary>
        /// F1 brings up help only when the window is floated. Annotation mode is checked first, so
        /// it wins over the selected tab, and any tab not listed falls back to the general
        /// introduction.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1 && Floated)
            {
                if (Annotating)
                    App.ShowHelpTopic(HELP_TOPICS.ANNOT_WINDOW);
                else if (SelectedTab == InternalConstants.QUICKVIEW_CHART)
                    App.ShowHelpTopic(HELP_TOPICS.QV_CHART);
                else if (SelectedTab == InternalConstants.SUMMARY_CHART)
                    App.ShowHelpTopic(HELP_TOPICS.CUSTOM_CHART);
                else if (SelectedTab == InternalConstants.OVERVIEW_TAB)
                    App.ShowHelpTopic(HELP_TOPICS.OVERVIEW_TAB);
                else if (SelectedTab == InternalConstants.STATS_TAB)
                    App.ShowHelpTopic(HELP_TOPICS.STATISTICS);
                else if (SelectedTab == InternalConstants.VIEW_TAB)
                    App.ShowHelpTopic(HELP_TOPICS.WND_VIEW);
                else if (SelectedTab == InternalConstants.ANALYZE_TAB)
                    App.ShowHelpTopic(HELP_TOPICS.ANALYZE_TAB);
                else if (SelectedTab == InternalConstants.REPORT_TAB)
                    App.ShowHelpTopic(HELP_TOPICS.REPORT_TAB);
                else
                    App.ShowHelpTopic(HELP_TOPICS.GEN_INTRO);
            }
            // Escape also leaves annotation mode. Neither key is swallowed, because
            // base.ProcessCmdKey still runs after both.
            if (keyData == Keys.Escape && Annotating)
            {
                Annotating = false;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// chartrefresh is a pending-redraw flag. It is cleared only after a redraw with data
        /// present, so a call made while HasData is false leaves it set and a later call retries.
        /// </summary>
        internal void RefreshData()
        {
            if (chartrefresh)
            {
                if (HasData)
                {
                    ResetChartDisplay();
                    // The report is rebuilt only when its tab is showing; other tabs need only the
                    // chart reset.
                    if (SelectedTab == InternalConstants.REPORT_TAB)
                        DisplayReport(ref LoggerReportView);
                    chartrefresh = false;
                }
            }
        }
    }
}
