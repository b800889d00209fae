/*
 * Reports document errors to the user through dialogs chosen by the error code and by how many
 * readings the document holds. It also rebuilds the document's Comments object from XML text
 * stored in a commentText node. DisplayError first asks LTHandle for its last error and caption,
 * then follows one of several dialog paths. LoadComments writes the node's inner text into a
 * stream for XmlSerializer and leaves Comments non-null afterwards.
 */
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls;
using DraveFen.SDK.DraveFenIO;
namespace DraveFen.DorveLia
{
    /// <summary>
    ///     Summary description for Document.
    /// </summary>
    public partial class Document : DocumentBase
    {
        /// <summary>
        ///     Displays an error message.
        /// </summary>
        /// <param name="Error">error code</param>
        /// <param name="Text">additional error information</param>
        protected override void DisplayError(ERROR_CODES Error, string Text)
        {
            string Caption = "";
            string Msg = "";
            ERROR_CODES LastError = ERROR_CODES.SUCCESS;

            // The handle may be null or already disposed; in either case LastError stays SUCCESS
            // and Caption stays empty.
            if (LTHandle != null)
            {
                if (!(LTHandle.Disposed))
                    LastError = LTHandle.LastError(ref Caption);
            }

            // Having more than ten reading rows overrides every error code: the save-and-quit
            // question is shown and the method returns without any other message. With exactly ten
            // rows the code falls through to the error-code checks.
            if (Readings.Rows.Count > 10)
            {
                Caption = Error.ToString() + "-" + InternalConstants.ResM.GetString("ID_CORRUPTFILE");
                Msg = InternalConstants.ResM.GetString("ID_FILECORRUPTSAVEQUIT");
                DialogBox dlgBox = new DialogBox(Caption, Msg, MessageBoxButtons.YesNo, RadMessageIcon.Question, selfcenter: false, HelpTopic: HELP_TOPICS.APP);
                dlgBox.ShowDialog(this);

                DialogResult result = dlgBox.DialogResult;
                return;
            }

            // These six codes show only the corrupt-file notice, using Text as the caption, and
            // ask the user nothing.
            if (((Error == ERROR_CODES.PRODUCTID_INVALID_OR_NOT_FOUND) || (Error == ERROR_CODES.USE_EXPIRED)
                    || (Error == ERROR_CODES.FILE_CHECKSUM_ERROR) || (Error == ERROR_CODES.CORRUPT_DATA)
                    || (Error == ERROR_CODES.INVALID_PARAMETER) || (Error == ERROR_CODES.ERROR_INVALID_STREAM)))
            {
                RadMessageBox.Show(RadMessageBox.GetTextToShow(InternalConstants.ResM.GetString("ID_FILECORRUPT")), Text);
                return;
            }
            else if (Error == ERROR_CODES.FILE_OPEN)
            {
                // For FILE_OPEN the corrupt-file notice follows only when the user answers Yes.
                Caption = InternalConstants.ResM.GetString("ID_CORRUPTFILE");
                Msg = InternalConstants.ResM.GetString("ID_FILECORRUPTSAVEQUIT");
                DialogBox dlgBox = new DialogBox(Caption, Msg, MessageBoxButtons.YesNo, RadMessageIcon.Question, selfcenter: false, HelpTopic: HELP_TOPICS.APP);
                dlgBox.ShowDialog(this);

                if (dlgBox.DialogResult == DialogResult.Yes)
                {
                    RadMessageBox.Show(RadMessageBox.GetTextToShow(InternalConstants.ResM.GetString("ID_FILECORRUPT")), Text);
                    return;
                }
            }
            else
            {
                if (Caption.Length > 3)
                    Caption = Error.ToString() + "-" + Caption;
                else
                    Caption = LastError.ToString() + "-" + InternalConstants.ResM.GetString("ID_SUCCESS");

                // Any other code asks whether to reopen the file, and a Yes answer is followed by
                // the corrupt-file notice.
                Msg = InternalConstants.ResM.GetString("ID_REOPENFILE");
                Caption = InternalConstants.ResM.GetString("ID_CORRUPTFILE");

                DialogBox dlgBox = new DialogBox(Caption, Msg, MessageBoxButtons.YesNo, RadMessageIcon.Question, selfcenter: false, HelpTopic: HELP_TOPICS.APP);
                dlgBox.ShowDialog(this);

                if (dlgBox.DialogResult == DialogResult.Yes)
                {
                    RadMessageBox.Show(RadMessageBox.GetTextToShow(InternalConstants.ResM.GetString("ID_FILECORRUPT")), Text);
                }
            }
        }

        /// <summary>
        ///     Loads comments from the specified document
        /// </summary>
        private void LoadComments(XmlDocument XMLFile)
        {
            System.Xml.Serialization.XmlSerializer commentXmlSer = new System.Xml.Serialization.XmlSerializer(typeof(DraveFen.DorveLia.Comments));

            // With the document node as context, this path selects a child element named
            // commentText, which is the root element itself.
            XmlNode commentFile = XMLFile.SelectSingleNode("commentText");
            // The node's inner text is serialized Comments XML, so it is written into a memory
            // stream and rewound to position zero. Without the Seek, the serializer would start
            // reading at the end of the stream.
            var stream = new System.IO.MemoryStream();
            var streamWriter = new System.IO.StreamWriter(stream);
            streamWriter.Write(commentFile.InnerText);
            streamWriter.Flush();
            stream.Seek(0, SeekOrigin.Begin);

            Comments = (DraveFen.DorveLia.Comments)commentXmlSer.Deserialize(stream);
            // A null result is replaced with an empty Comments, so later code can rely on Comments
            // being set.
            if (Comments == null)
            {
                Comments = new Comments();
            }
        }
    }
}
