/*
 * Builds a print preview from a batch of documents and works out page dimensions from a document's
 * page setup. PrintAll uses CheckSinglechannel on the document field to choose a mode, then passes
 * each Document and MultiDoc through MakeDoc or MakedocMulti by reference. In the second mode, a
 * fresh ReportBook is started first and is wrapped for the viewer only after both loops finish.
 * GetPageSize fills the margin, width and height fields from that document's PageSetup.
 */
namespace DraveFen.DorveLia
{
    using System;
    using System.Collections.Generic;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;
    using Telerik.Reporting.Processing;
    using Telerik.WinControls;
    using Telerik.WinControls.UI;

    public partial class PrintPreview : RadForm
    {
        public void PrintAll(List<Document> Docs, List<MultiDoc> Mdocs)
        {
            try
            {
                // The same check runs again after the loops, so the branch taken here also decides
                // whether the report book is shown at the end.
                if (CheckSinglechannel(document))
                {
                    printAllFiles = true;
                }
                else
                {
                    printall = true;
                    printAllFiles = true;
                    // Replaces any book left in the field by an earlier call before the loops run.
                    this.reportbook = new Telerik.Reporting.ReportBook();
                }
                // An exception in either loop skips the remaining documents and the viewer
                // assignment, going straight to the catch.
                for (int i = 0; i < Docs.Count; i++)
                {
                    Document doc = Docs[i];
                    MakeDoc(ref doc);
                }
                for (int i = 0; i < Mdocs.Count; i++)
                {
                    MultiDoc mdoc = Mdocs[i];
                    MakedocMulti(ref mdoc);
                }
                if (!CheckSinglechannel(document))
                {
                    Telerik.Reporting.InstanceReportSource report = new InstanceReportSource();
                    report.ReportDocument = this.reportbook;
                    PrintReportView.ReportSource = report;
                }
            }
            catch (Exception ex)
            {
                // The log entry puts the timestamp and method name in brackets ahead of the full
                // exception text.
                Singletons.ErrorReporter.ReportError(string.Concat(new string[] { "[", DateTime.Now.ToString(), "][PrintPreview.PrintAll]{+\\r\\n", ex.ToString(), "\\r\\n+}" }));
                DialogBox dialog = new DialogBox(new DialogBoxMessage(string.Format(InternalConstants.ResM.GetString(Singletons.StringTable.GetString(138190)), Singletons.StringTable.GetString(20455)), "2205", true), InternalConstants.ResM.GetString(Singletons.StringTable.GetString(18069)), MessageBoxButtons.OK, RadMessageIcon.Info, 0, false, 0, false, HELP_TOPICS.Pdf_Help_Error);
                try
                {
                    string helpUrl = string.Format(InternalConstants.FAQHelpQuery, Singletons.StringTable.GetString(138215));
                    string message = InternalConstants.ResM.GetString(Singletons.StringTable.GetString(138268));
                    dialog.ShowHyperlink(message, helpUrl);
                    dialog.ShowDialog();
                }
                finally
                {
                    // Disposal sits in finally, so the dialog is released even if adding the link
                    // or showing it throws.
                    dialog?.Dispose();
                }
            }
        }

        internal void GetPageSize()
        {
            // Margins are used as centimetres as stored, whereas paper sizes below are millimetres
            // or hundredths of an inch.
            this.leftmargin = new Unit(document.PageSetup.LeftMargin, UnitType.Centimeter);
            this.rightmargin = new Unit(document.PageSetup.RightMargin, UnitType.Centimeter);
            this.topmargin = new Unit(document.PageSetup.TopMargin, UnitType.Centimeter);
            this.bottommargin = new Unit(document.PageSetup.BottomMargin, UnitType.Centimeter);
            if (document.PageSetup.Landscape)
            {
                // A positive PaperHeight means a stored size in millimetres, and landscape swaps
                // the two, so 210 by 297 gives a width of 297 mm and a height of 210 mm.
                if (document.PageSetup.PaperHeight > 0.0)
                {
                    this.height = new Unit(document.PageSetup.PaperWidth, UnitType.Mm);
                    this.width = new Unit(document.PageSetup.PaperHeight, UnitType.Mm);
                }
                else
                {
                    // Scaled by 2.54/100, a size in hundredths of an inch is in centimetres. For
                    // example, 850 gives 21.59 cm. With no paper height kept, the paper kind's
                    // height is taken.
                    this.height = new Unit((document.PageSetup.PaperWidth * 2.54) / 100.0, UnitType.Centimeter);
                    this.width = new Unit((PaperSizeHelper.GetPaperSize((PaperKind)document.PageSetup.PaperKind).Height * 2.54) / 100.0, UnitType.Centimeter);
                }
            }
            else if (document.PageSetup.PaperHeight > 0.0)
            {
                this.height = new Unit(document.PageSetup.PaperHeight, UnitType.Mm);
                this.width = new Unit(document.PageSetup.PaperWidth, UnitType.Mm);
            }
            else
            {
                // In portrait, the paper kind's height becomes the height, and PaperWidth becomes
                // the width without swapping.
                this.height = new Unit((PaperSizeHelper.GetPaperSize((PaperKind)document.PageSetup.PaperKind).Height * 2.54) / 100.0, UnitType.Centimeter);
                this.width = new Unit((document.PageSetup.PaperWidth * 2.54) / 100.0, UnitType.Centimeter);
            }
        }
    }
}
