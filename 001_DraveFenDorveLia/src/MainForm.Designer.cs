namespace DraveFen.DorveLia
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using Telerik.WinControls;
    using Telerik.WinControls.UI.Docking;

    public partial class MainForm
    {
        /// <summary>
        /// Opens the queued documents and multi charts, closes the windows that were replaced and updates the theme selector.
        /// </summary>
        private void CheckDocuments()
        {
            try
            {
                if (!this.checkactive)
                {
                    this.checkactive = true;
                    if (OpenDocuments.Count > this.currentdocuments.Count)
                    {
                        if (File.Exists(OpenDocuments[this.currentdocuments.Count]))
                        {
                            if (this.currentdocuments.IndexOf(OpenDocuments[this.currentdocuments.Count]) == -1)
                            {
                                Cursor.Current = Cursors.WaitCursor;

                                Document my_document = DocumentHelper.OpenDocument(OpenDocuments[this.currentdocuments.Count]);
                                if (my_document.HasData)
                                {
                                    this.NewForm(my_document);

                                    if (this.newwindow)
                                    {
                                        string docname = my_document.DocumentName;
                                        OpenDocuments[this.currentdocuments.Count] = docname;
                                        this.CloseDocumentWindow(my_document.Text, docname);
                                        this.OpenInNewWindow(docname);
                                        this.currentdocuments.Add(docname);
                                    }
                                    else
                                    {
                                        OpenDocuments.RemoveAt(this.currentdocuments.Count);
                                    }
                                }
                                else
                                {
                                    OpenDocuments.Remove(my_document.DocumentName);
                                }
                                Cursor.Current = Cursors.Default;
                            }
                            else
                            {
                                bool multi = false;

                                for (int i = this.DocumentDock.DockWindows.Count - 1; i > -1; i -= 1)
                                {
                                    Telerik.WinControls.UI.Docking.HostWindow window = this.DocumentDock.DockWindows[i] as Telerik.WinControls.UI.Docking.HostWindow;
                                    if (window != null && !multi) // Multichart
                                    {
                                        if (((DocumentBase)window.Content).MultiDocument)
                                        {
                                            if (((DocumentBase)window.Content).DocumentName == OpenDocuments[this.currentdocuments.Count])
                                            {
                                                this.DocumentDock.CloseWindow(window);
                                                multi = true;
                                            }
                                        }
                                    }
                                }
                                if (!multi)
                                {
                                    for (int i = this.DocumentDock.DocumentManager.DocumentArray.Length - 1; i > -1; i -= 1)
                                    {
                                        if (this.DocumentDock.DocumentManager.DocumentArray[i].Text == OpenDocuments[this.currentdocuments.Count])
                                        {
                                            this.DocumentDock.DocumentManager.DocumentArray[i].Select();
                                        }
                                    }
                                }
                                OpenDocuments.RemoveAt(this.currentdocuments.Count);
                            }
                        }
                        else
                        {
                            string add = OpenDocuments[this.currentdocuments.Count];
                            OpenDocuments.RemoveAt(this.currentdocuments.Count);
                            this.ShowFileNotFound(add);
                        }
                    }

                    if (this.multidocstoopen.Count > 0)
                    {
                        if (File.Exists(this.multidocstoopen[0]))
                        {
                            Cursor.Current = Cursors.WaitCursor;

                            List<string> tempmulti = new List<string>();
                            tempmulti.Add(this.multidocstoopen[0]);
                            MultiDoc temp = DocumentHelper.OpenMultiChart(tempmulti, true, this);
                            if (temp.HasData)
                            {
                                this.NewForm(temp);
                                if (this.newwindow)
                                {
                                    this.CloseDocumentWindow(temp.Text, this.multidocstoopen[0]);
                                    MultiDocuments.Add(this.multidocstoopen[0]);
                                    this.OpenInNewWindow(this.multidocstoopen[0]);
                                }
                            }
                            else
                            {
                                string caption = InternalConstants.ResM.GetString("OpenMultiChartFailedCaption");
                                DialogBox dialog = new DialogBox(
                                    FormatDialogMessage(string.Concat(InternalConstants.ResM.GetString("OpenMultiChartFailedMessage"), Environment.NewLine, this.multidocstoopen[0]), Environment.NewLine, false),
                                    caption,
                                    MessageBoxButtons.YesNo,
                                    RadMessageIcon.Error,
                                    0,
                                    false,
                                    0,
                                    false,
                                    HELP_TOPICS.DRAVEFEN_ANALYZER_OVERVIEW);
                                dialog.ShowDialog(this);
                                if (dialog.DialogResult == DialogResult.Yes)
                                {
                                    ((MainForm)Application.OpenForms[0]).RemoveRecentFile(this.multidocstoopen[0]);
                                }
                            }
                        }
                        else
                        {
                            this.ShowFileNotFound(this.multidocstoopen[0]);
                        }
                        this.multidocstoopen.RemoveAt(0);
                    }

                    if (DocumentsOpened.Count > 0)
                    {
                        for (int i = this.DocumentDock.DockWindows.Count; i > 0; i -= 1)
                        {
                            Telerik.WinControls.UI.Docking.HostWindow window = this.DocumentDock.DockWindows[i - 1] as Telerik.WinControls.UI.Docking.HostWindow;
                            if (window != null)
                            {
                                if (window.Content != null)
                                {
                                    // OpenDocumentForm is also a DockChildDocument and for OpenDocumentForm, MultiDocument is always false.
                                    if (!((DocumentBase)window.Content).MultiDocument)
                                    {
                                        if (DocumentsOpened[0].SerialNumber.Length > 0)
                                        {
                                            DraveFen.SDK.DraveFenIO.ProductInfo p = ((Document)window.Content).ProductInfo;
                                            if (p.SerialNumber == DocumentsOpened[0].SerialNumber)
                                            {
                                                if (p.DeviceType == DocumentsOpened[0].ProductType)
                                                {
                                                    if (p.RecordStart == DocumentsOpened[0].StartTime)
                                                    {
                                                        if (string.Equals(((DocumentBase)window.Content).DocumentName, DocumentsOpened[0].Open))
                                                        {
                                                            window.Close();
                                                            window.Dispose();
                                                        }
                                                    }
                                                }
                                            }
                                            OpenDocuments.Add(DocumentsOpened[0].Open);
                                        }
                                        else
                                        {
                                            window.Close();
                                            window.Dispose();
                                            OpenDocuments.Add(DocumentsOpened[0].Open);
                                        }
                                    }
                                }
                            }
                        }
                        DocumentsOpened.RemoveAt(0);
                    }

                    if (DocumentsToClose.Count > 0)
                    {
                        for (int i = this.DocumentDock.DockWindows.Count; i > 0; i -= 1)
                        {
                            Telerik.WinControls.UI.Docking.HostWindow window = this.DocumentDock.DockWindows[i - 1] as Telerik.WinControls.UI.Docking.HostWindow;
                            if (window != null)
                            {
                                if (window.Content != null)
                                {
                                    if (!((DocumentBase)window.Content).MultiDocument)
                                    {
                                        if (window.Name == "Chart One Page" + DocumentsToClose[0])
                                        {
                                            PrepareWindowClose(window);
                                            this.DocumentDock.ActivateWindow(window);
                                            while (this.DocumentDock.ActiveWindow != window)
                                            {
                                                Thread.Sleep(10);
                                            }
                                            window.Close();
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        DocumentsToClose.RemoveAt(0);
                        if (DocumentsToClose.Count == 0)
                        {
                            Telerik.WinControls.UI.Docking.HostWindow window = this.DocumentDock.DockWindows["Chart One Page" + CurrentMultiChart] as Telerik.WinControls.UI.Docking.HostWindow;
                            if (window != null)
                            {
                                window.Select();
                                window.Focus();
                            }
                        }
                    }

                    this.checkactive = false;
                }

                if (DisableThemeChange)
                {
                    if (this.ThemeSelecter.Enabled)
                    {
                        this.ThemeSelecter.Enabled = false;
                    }
                }
            }
            catch (Exception e)
            {
                string[] message = new string[5];
                message[0] = "CheckDocuments failed at ";
                message[1] = DateTime.Now.ToString();
                message[2] = ": ";
                message[3] = e.Message;
                message[4] = ".";
                WriteErrorLog(string.Concat(message));
                this.checkactive = false;
            }
        }
    }
}
