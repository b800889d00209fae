/*
 * Handles two main-form actions: switching the UI theme from a menu click and preparing files for
 * emailing the active graph document. SelectTheme maps the clicked item's text to a theme name,
 * stores it in MainApp and its settings, reapplies the theme and then puts back the window size
 * saved beforehand. SendMail works on the active document window: a single document writes the
 * data exports enabled in the automation settings beside its file, while a multi-document is saved
 * first if needed. Both kinds can then produce a PDF, and finally CreateEmail runs on a separate
 * STA background thread.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DraveFen.SDK;
using Telerik.WinControls;
using DraveFen.SDK.ImportExport;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;

namespace DraveFen.DorveLia
{
    // This class represents the main form of the application.

    public partial class MainForm : RadForm
    {
		// This method is called to select a new theme.

        private void SelectTheme(object sender, EventArgs e)
        {
			// While DisableThemeChange is set, the click is ignored and neither the theme nor the
			// settings change.
			if (!DisableThemeChange)
			{	
				// Save current size of main form.

                Size Size = this.Size;

				// Set new theme.

                ResourceManager ResourceManager = new ResourceManager(typeof(Resources.Resources));
                // The cast assumes this handler is only wired to ToolStripMenuItem entries.
                ToolStripMenuItem MenuItem = (ToolStripMenuItem)sender;
                // The menu text is compared with localized resource strings, so matching follows
                // the current UI language. Any text that doesn't match falls back to "DraveFen".
                if (MenuItem.Text == ResourceManager.GetString("ThemeDraveFen"))
                {
                    MainApp.Theme = "DraveFen";
                }
                else if (MenuItem.Text == ResourceManager.GetString("ThemeDraveFenHD"))
                {
                    MainApp.Theme = "DraveFenHD";
                }
                else if (MenuItem.Text == ResourceManager.GetString("ThemeOffice"))
                {
                    MainApp.Theme = "Office2013Light";
                }
                else if (MenuItem.Text == ResourceManager.GetString("ThemeVS"))
                {
                    MainApp.Theme = "VisualStudio";
                }
                else
                {
                    MainApp.Theme = "DraveFen";

                }

                // The chosen name is written to both MainApp.Theme and the settings so that they
                // stay the same.
                MainApp.Settings.CurrentTheme = MainApp.Theme;

                // Apply new theme to all controls on main form.

                LTUtility.ApplyTheme(this);

				// Restore size of main form.

                LTUtility.RestoreWindowSize(this, Size);
			}
        }

		// This method emails the graphs.

        private void SendMail()
        {
            HostWindow DocumentHostWindow = (HostWindow)DocumentDock.ActiveWindow;

            string FileName = string.Empty;

            this.Cursor = Cursors.WaitCursor;

            // The MultiDocument flag picks the branch: single documents export their data here,
            // and multi-documents only need to exist on disk.
            if (((DocumentBase)DocumentHostWindow.Content).MultiDocument == false)
            {
                Document Document = (Document)DocumentHostWindow.Content;
                short SensorIndex = Document.SensorIndex;
                Export DraveFenFileExport = new Export();
                Options Options = new Options();
                Options.ProductInfo = Document.ProductInfo;
                Options.Language = Document.GraphOptions.Language;
                Options.Scale = Document.GraphOptions.MeasurementUnit;
                DraveFenFileExport.Options = Options;

                // Each summary is handed to the exporter only when the document has one, so a
                // missing summary leaves that exporter property unset.
                if (Document.IsoTagDaySummary != null)
                {
                    DraveFenFileExport.IsoTagDaySummary = Document.IsoTagDaySummary;
                }

                if (Document.TicDaySummary != null)
                {
                    DraveFenFileExport.TicDaySummary = Document.TicDaySummary;
                }

                if (Document.TridDaySummary != null)
                {
                    DraveFenFileExport.TridDaySummary = Document.TridDaySummary;
                }

                FileName = Document.DocumentName;
                // The stored name loses its extension, and every output adds its own extension
                // resource, so all files sit beside the document; for example, a document
                // "run1.xyz" in a folder named Data gives Data, the Slash resource and "run1" as
                // the base name.
                FileName = Path.GetDirectoryName(FileName) + Properties.Resources.Slash + Path.GetFileNameWithoutExtension(FileName);
                if (MainApp.Settings.Automation.EmailCSVFile)
                {
                    string str = FileName + Properties.Resources.FileExtensionDraveFenFileC;
                    // An export that already exists is not rewritten, so an older file with the
                    // same name is sent as it is.
                    if (!File.Exists(str))
                    {
                        Export.ExportFile(str, Document.ProductInfo, EXPORTTYPE.CSV, DraveFenFileExport, Options, SensorIndex);
                    }
                }
                if (MainApp.Settings.Automation.EmailLTFile)
                {
                    string str = FileName + Properties.Resources.FileExtensionDraveFenFileB;
                    if (!File.Exists(str))
                    {
                        Export.ExportFile(str, Document.ProductInfo, EXPORTTYPE.XML, DraveFenFileExport, Options, SensorIndex);
                    }
                }
                if (MainApp.Settings.Automation.EmailHtmlFile)
                {
                    string str = FileName + Properties.Resources.FileExtensionDraveFenFileD;
                    if (!File.Exists(str))
                    {
                        Export.ExportFile(str, Document.ProductInfo, EXPORTTYPE.HTML, DraveFenFileExport, Options, SensorIndex);
                    }
                }
                if (MainApp.Settings.Automation.EmailTextFile)
                {
                    string str = FileName + Properties.Resources.FileExtensionDraveFenFileZ;
                    if (!File.Exists(str))
                    {
                        Export.ExportFile(str, Document.ProductInfo, EXPORTTYPE.TAB, DraveFenFileExport, Options, SensorIndex);
                    }
                }
            }
            else
            {
                MultiDoc MultiDocument = (MultiDoc)DocumentHostWindow.Content;
                if (!MultiDocument.Saved)
                {
                    // Saving first means the files named after DocumentName are on disk before
                    // they are emailed.
                    SaveDocument(true); // Save the file so that it can be emailed.
                }
                FileName = MultiDocument.DocumentName;
                FileName = Path.GetDirectoryName(FileName) + Properties.Resources.Slash + Path.GetFileNameWithoutExtension(FileName);
            }
            if (MainApp.Settings.Automation.EmailPDFFile)
            {
                string str = FileName + Properties.Resources.FileExtensionPDF; // Produces the pdf filename.
                // The PDF is made only when it is not already there, through the ExportToPdf of
                // whichever document type is active.
                if (!File.Exists(str))
                {
                    if (!((DocumentBase)DocumentHostWindow.Content).MultiDocument)
                    {
                        bool PaperSizeOption = ((Document)DocumentHostWindow.Content).ExportToPdf(str);
                    }
                    else
                    {
                        bool PaperSizeOption = ((MultiDoc)DocumentHostWindow.Content).ExportToPdf(str);
                    }
                    // Wait aprox. 10 seconds for the pdf to be found
                    DateTime Beginning = DateTime.Now;
                    while (!File.Exists(str))
                    {
                        // The check runs before each 500 ms sleep, so the wait ends shortly after
                        // 10 seconds. If the PDF still has not appeared, the email is prepared
                        // anyway.
                        if (DateTime.Now.Subtract(Beginning).TotalSeconds >= 10)
                        {
                            break;
                        }
                        Thread.Sleep(500);
                    }
                }
            }

            // Produce an email using the OS. To do this, run the method in a single thread

            Thread EmailThread = new Thread(CreateEmail);
            // The apartment state must be set before Start, because it can't be changed once the
            // thread is running.
            EmailThread.SetApartmentState(ApartmentState.STA);
            // As a background thread, it does not keep the process alive after the main form
            // closes.
            EmailThread.IsBackground = true;
            EmailThread.Start();

            // The cursor goes back to normal as soon as the email thread starts, not when the
            // email is finished.
            this.Cursor = Cursors.Default;
        }
    }
}
