/*
 * Sets which menu items are enabled for the selected document tab, fills the shared
 * InternalConstants with per-brand product values, and handles the auto-download toggle and its
 * tooltip. DocumentTabChanged takes the tab kind and a real-time flag and switches the
 * context-strip and main-menu items to match. ApplyBranding writes static values that other code
 * reads later, such as ProductName in the tooltip handler. For one brand it then downloads a text
 * document and may replace three link constants with values parsed from it. The toggle handler
 * passes events on to an overload only while no dialog window is visible.
 */
using System;
using System.Management;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Text;
using Telerik.WinControls.UI;
using Newtonsoft.Json;

namespace DraveFen.DorveLia
{
    public partial class MainForm : RadForm
    {
        /// <summary>
        /// Sets menu item states from the tab kind and whether the document is in real-time mode.
        /// For example, with an FFT tab the zoom and chart items are first switched off in the
        /// non-chart branch, and then the last block switches zoom-out back on.
        /// </summary>
        internal void DocumentTabChanged(SELECTEDTAB Tab, bool RealTime)
        {
            // On a chart tab only the strip's real-time and elapsed-time items follow the flag.
            // The main-menu copies keep their current state, and the zoom items are left for
            // CheckMenuUserProfile and the last block to set.
            if (Tab == SELECTEDTAB.CHART)
            {
                CheckMenuUserProfile(this, DocumentDock.SelectedDocument);

                CheckMenuUserLogon(this, (MenuStripUserLogon == null ? false : true), (MenuStripUserLogon.CheckState > 0 ? true : false));
                
                MenuStripRealTime.Enabled = (RealTime ? true : false);
                MenuStripElapsedTime.Enabled = RealTime;
            }
            else
            {
                // Each non-chart tab loses the chart-only zoom, layout and average commands, in
                // both the strip and the main menu.
                MenuStripMultiChart.Enabled = false;
                MenuStripSingleChart.Enabled = false;
                MenuStripZoomMarks.Enabled = false;
                MenuStripZoomNext.Enabled = false;
                MenuStripZoomOut.Enabled = false;
                MenuStripZoomPrevious.Enabled = false;
                MenuStripAverage.Enabled = false;
                MainMenuZoomOut.Enabled = false;
                MainMenuZoomMarks.Enabled = false;
                MainMenuNextMarks.Enabled = false;
                MainMenuPreviousMarks.Enabled = false;

                // A live-view tab keeps the real-time and elapsed-time choices in both menus,
                // governed by the flag. Every other non-chart tab has them switched off.
                if (Tab == SELECTEDTAB.LIVEVIEWDOCUMENT)
                {
                    MenuStripRealTime.Enabled = (RealTime ? true : false);
                    MenuStripElapsedTime.Enabled = RealTime;
                    MainMenuElapsedTime.Enabled = RealTime;
                    MainMenuRealTime.Enabled = (RealTime ? true : false);

                }
                else
                {
                    MenuStripElapsedTime.Enabled = false;
                    MenuStripRealTime.Enabled = false;
                    MainMenuElapsedTime.Enabled = false;
                    MainMenuRealTime.Enabled = false;
                }
            }

            // Copy is offered only on the data tab.
            MenuStripCopy.Enabled = (Tab == SELECTEDTAB.DATA ? true : false);
            MainMenuCopy.Enabled = (Tab == SELECTEDTAB.DATA ? true : false);

            // This block runs after the branches above, so its result for zoom-out wins over the
            // disable there. Moving it earlier would leave zoom-out off on FFT tabs.
            if (Tab == SELECTEDTAB.CHART || Tab == SELECTEDTAB.FFTDOCUMENT)
            {
                MenuStripZoomOut.Enabled = true;
            }
            else
            {
                MenuStripZoomOut.Enabled = false;
            }
        }

        /// <summary>
        /// Sets per-brand product constants. A brand matching neither check keeps whatever values
        /// InternalConstants already holds. Only the DraveFen brand then tries to replace three
        /// links from an online document.
        /// </summary>
        private void ApplyBranding()
        {

            // Customisation based on Brand
            if (InternalConstants.Branding == BRANDING.ADL_TAG)
            {
                // The first brand sets no AppIcon, FAQHelpQuery, PrivacyPolicyURL or ProductName,
                // so those keep the values InternalConstants already holds.
                InternalConstants.Analyzer3SoftwareURL = "http://www.vendor.example/analyzer30.html";
                InternalConstants.CompanyName = "Fabrikam Instruments Ltd";
                InternalConstants.DiagSMTPSettingsURL = "<smtp-user>:<smtp-password>";
                InternalConstants.ExecutableName = "ADLTagAnalyzer30.exe";
                InternalConstants.ProgID = "Fabrikam Instruments Ltd Analyzer";
                InternalConstants.ProgIDNoSpaces = "ADLAnalyzer30";
                InternalConstants.PrimaryUpdateURL = "http://www.vendor.example/ADLTagAnalyzerUpdate.xml";
                InternalConstants.SupportEmail = "sales@vendor.example";
                InternalConstants.SupportSubject = "Analyzer Support Request";
                InternalConstants.UserGuideFile = "ADLTagAnalyzer30.pdf";
            }

            if (InternalConstants.Branding == BRANDING.DRAVEFEN_ANALYSER)
            {
                InternalConstants.AppIcon = Properties.Resources.La_base_icon1;
                InternalConstants.Analyzer3SoftwareURL = "http://www.dravefen.example/software/software_free_dravefen_analyser_software/";
                InternalConstants.CompanyName = "DraveFen Recorders";
                InternalConstants.DiagSMTPSettingsURL = "<smtp-user>:<smtp-password>";
                InternalConstants.ExecutableName = "DorveLia30.exe";
                InternalConstants.FAQHelpQuery = "http://www.dravefen.example/software/software_free_dravefen_analyser_software/q-and-A-index-for-the-dravefen-analyser-software/";
                InternalConstants.PrivacyPolicyURL = "http://www.dravefen.example/legal/privacy_policy/";
                InternalConstants.ProductName = "DraveFen Recorders";
                InternalConstants.ProgID = "DraveFen Analyzer";
                InternalConstants.ProgIDNoSpaces = "DorveLia30";
                InternalConstants.SupportEmail = "support@helpdesk.example";
                InternalConstants.SupportSubject = "Analyser Support Request";
                InternalConstants.UserGuideFile = "DorveLia30.pdf";

                // querystring holds the downloaded text. showWindow records whether that text is
                // long enough to parse. Both start empty or false so that a failed download skips
                // the parsing step.
                string querystring = "";
                string url = "https://docs.google.com/document/d/<document-id>/edit?usp=sharing";
                bool showWindow = false;

                // Read from a Google document the links to the private policy URL. All text before the first < will be returned
                try
                {

                    using (WebClient wc = new WebClient())
                    {
                        // Reads the whole response as one string. The marker text is searched for
                        // in it as it comes, with no HTML parsing.
                        querystring = new StreamReader(wc.OpenRead(url)).ReadToEnd();
                    }

                    // A response of 100 characters or fewer is treated as unusable. The hard-coded
                    // links set above then stay in place.
                    if (querystring.Length > 100)
                    {
                        showWindow = true;
                    }
                }
                #pragma warning disable CA1031 // Do not catch general exception types
                catch (Exception error)
                #pragma warning restore CA1031 // Do not catch general exception types
                {
                    // A failed download is only logged. The method goes on, and the brand values
                    // set above remain in use.
                    DebugHelper.AnalyticsService.TrackException(string.Concat(new[] { "Error in updating urls", url, "<", DateTime.Now.ToString(), "<", error.Message, "<" }));
                }

                // A separate try block logs parsing failures together with the downloaded text
                // rather than the URL.
                try
                {
                    if (showWindow)
                    {
                        // Analyzer Download URL
                        int next = 0;
                        string returnvalue = "";
                        // IndexOf returns -1 when the marker is absent, which fails the check
                        // below and leaves the constant unchanged. A marker found within the first
                        // 101 characters is also ignored.
                        next = querystring.IndexOf("$ADLAnalyzerURL=");

                        if (next > 100)
                        {
                            // The value starts just after the marker's '='. For example, if
                            // "$ADLPrivacyPolicyURL=" starts at index 150, its '=' is at 170
                            // because the marker is 21 characters long, so next is 171. The text
                            // from there up to the next '<' becomes the value.
                            next = querystring.IndexOf("=", next) + 1;
                            int end = querystring.IndexOf("<", next);
                            if (end == -1)
                            {
                                end = querystring.IndexOf("<br>", next);
                            }
                            if (end == -1)
                            {
                                // With no closing '<' the value runs to the end of the text.
                                end = querystring.Length;
                            }
                            if (end > next)
                            {
                                returnvalue = querystring.Substring(next, end - next);
                            }

                            // An empty value, where '<' follows the '=' at once, keeps the
                            // existing link.
                            if (returnvalue.Length > 0)
                            {
                                InternalConstants.Analyzer3SoftwareURL = returnvalue;
                            }
                        }

                        // Privacy policy
                        next = 0;
                        returnvalue = "";
                        // Same extraction as the download link, using the privacy-policy marker.
                        next = querystring.IndexOf("$ADLPrivacyPolicyURL=");

                        if (next > 100)
                        {
                            next = querystring.IndexOf("=", next) + 1;
                            int end = querystring.IndexOf("<", next);
                            if (end == -1)
                            {
                                end = querystring.IndexOf("<br>", next);
                            }
                            if (end == -1)
                            {
                                end = querystring.Length;
                            }
                            if (end > next)
                            {
                                returnvalue = querystring.Substring(next, end - next);
                            }

                            if (returnvalue.Length > 0)
                            {
                                InternalConstants.PrivacyPolicyURL = returnvalue;
                            }
                        }

                        // FAQ
                        next = 0;
                        returnvalue = "";
                        // Same extraction again, using the FAQ marker.
                        next = querystring.IndexOf("$ADLFAQHelpQuery=");

                        if (next > 100)
                        {

                            next = querystring.IndexOf("=", next) + 1;
                            int end = querystring.IndexOf("<", next);
                            if (end == -1)
                            {
                                end = querystring.IndexOf("<br>", next);
                            }
                            if (end == -1)
                            {
                                end = querystring.Length;
                            }
                            if (end > next)
                            {
                                returnvalue = querystring.Substring(next, end - next);
                            }

                            if (returnvalue.Length > 0)
                            {
                                InternalConstants.FAQHelpQuery = returnvalue;
                            }
                        }

                    }
                }
                #pragma warning disable CA1031 // Do not catch general exception types
                catch (Exception error)
                #pragma warning restore CA1031 // Do not catch general exception types
                {
                    // The log entry includes the whole downloaded text, so a malformed document
                    // can be seen in the analytics record.
                    DebugHelper.AnalyticsService.TrackException(string.Concat(new[] { "Error in updating urls", querystring, "<", DateTime.Now.ToString(), "<", error.Message, "<" }));
                }
            }
        }

        /// <summary>
        /// Toggle changes made while any of the five dialog windows is visible are dropped. The
        /// toggle's visual state can then differ from what the overload last applied.
        /// </summary>
        private void AutoDownloadToggle_ToggleStateChanged(object Sender, StateChangedEventArgs args)
        {

            // These cause instant crashes no idea why but need to ignore when the window pops up
            if (wizardwindow != null && wizardwindow.Visible ||
                quickconfigwindow != null && quickconfigwindow.Visible ||
                configwindow != null && configwindow.Visible ||
                hibernatewindow != null && hibernatewindow.Visible ||
                profilewindow != null && profilewindow.Visible)
            {
                // Don't crash with toggling the buttons while the window is in the foreground
            }
            else
            {
                // Forwards to the overload that also takes this form as its first argument.
                AutoDownloadToggle_ToggleStateChanged(this, Sender, args);
            }
        }

        private void AutoDownloadToggle_ToolTipTextNeeded(object Sender, ToolTipTextNeededEventArgs e)
        {
            // The resource format string gets a newline as {0} and the product name as {1}.
            // ProductName is only whatever ApplyBranding or InternalConstants left in it.
            e.ToolTipText = string.Format(InternalConstants.ResM.GetString("Support_UI_Toggle_Auto_Download_Description"), Environment.NewLine, InternalConstants.ProductName);
        }

    }
}
