/*
 * Turns saved annotations into callouts on the logger chart, and handles deleting, pasting text
 * into, selecting and labelling chart annotations. A saved annotation's time is converted to a
 * sample index, and a copy of that point from the first series is added to the last series to
 * serve as the callout's anchor. Selection stores the clicked annotation in AnnotationSelected;
 * paste does nothing while it is null, and delete clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DraveFen;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        #region EVENT HANDLERS
        /// <summary>
        /// The sample index is the elapsed seconds since the first reading divided by loginterval,
        /// rounded; for example, 90 s with a 30 s interval gives index 3. If that index is past the
        /// end of the first series, the callout is still added but has no anchor, text or name.
        /// </summary>
        private void CreateOldAnnotation(OldAnnotation Annotation)
        {
            CalloutAnnotation Callout;
            Callout = new CalloutAnnotation();
            Callout.AllowMoving = true;
            Callout.AllowTextEditing = true;
            Callout.AllowSelecting = true;
            Callout.AllowAnchorMoving = true;
            Callout.AllowResizing = true;
            Callout.AllowPathEditing = true;
            Callout.ClipToChartArea = LoggerChartView.ChartAreas[0].Name;
            // Text of up to 40 characters is centred vertically; longer text is aligned to the
            // top.
            if (Annotation.Text.Length <= 40)
            {
                Callout.Alignment = ContentAlignment.MiddleLeft;
            }
            else
            {
                Callout.Alignment = ContentAlignment.TopLeft;
            }
            // Integer division, so 45 characters gives 2.
            Callout.AnchorY = (Annotation.Text.Length / 20) + 0;
            Callout.CalloutStyle = CalloutStyle.Rectangle;
            Callout.Font = new Font(FontFamily.GenericSansSerif, 8);
            Callout.LineColor = Color.Maroon;
            Callout.BackColor = Color.PapayaWhip;
            Callout.LineColor = Color.Maroon;
            TimeSpan ts = Annotation.XTime - (DateTime)Readings.Rows[0][0];
            int timestep = (int)Math.Round(ts.TotalSeconds / loginterval, 0);
            if (timestep < LoggerChartView.Series[0].Points.Count)
            {
                // Copies the X and Y of the first series' point at that index into the last
                // series, then anchors the callout to that newly added point, which is now the
                // last point of the last series.
                DataPoint point = new DataPoint(LoggerChartView.Series[0].Points[timestep].XValue, LoggerChartView.Series[0].Points[timestep].YValues[0]);
                LoggerChartView.Series[LoggerChartView.Series.Count - 1].Points.Add(point);
                Callout.SetAnchor(LoggerChartView.Series[LoggerChartView.Series.Count - 1].Points[LoggerChartView.Series[LoggerChartView.Series.Count - 1].Points.Count - 1]);
                Callout.Text = Annotation.Text;
                int seriesindex = LoggerChartView.Series.Count - 1;
                // Name is the series index and the sample index joined by an underscore, e.g.
                // "4_3".
                Callout.Name = String.Concat(seriesindex.ToString(), "_", timestep.ToString());
            }
            LoggerChartView.Annotations.Add(Callout);
        }
        protected override void DeleteAnnotation(object Sender, EventArgs e)
        {
            int i;
            // Walks from the end backwards so that RemoveAt does not shift annotations that have
            // not been checked yet.
            for (i = LoggerChartView.Annotations.Count; i > 0; i--)
                if (LoggerChartView.Annotations[i - 1].IsSelected)
                {
                    LoggerChartView.Annotations[i-1].Visible = false;
                    LoggerChartView.Annotations.RemoveAt(i - 1);
                }
            AnnotationSelected = null;
            if (annotatewindow != null) annotatewindow.Close();
            // Marks the document as changed and notifies the main form, assumed to be the first
            // open form.
            Modified = true;
            ((MainForm)Application.OpenForms[0]).ActiveDocument_Changed(SelectedTab, RealTime);
            ((MainForm)Application.OpenForms[0]).ActiveDocument_Changed(SelectedTab, RealTime);
        }
        /// <summary>
        /// XValue is seconds from the first reading. When not real-time, 93784 s gives "1
        /// 02:03:04", then a new line, then "Series:Y". When real-time, the offset is added to the
        /// first reading's timestamp and shown using the configured date and time formats.
        /// </summary>
        internal string GetDataPointData(double XValue, double YValue, string Series)
        {
            TimeSpan ts = TimeSpan.FromSeconds(XValue);
            if (!RealTime)
            {
                string[] str = new string[5];
                str[0] = ts.ToString(@"d\ hh\:mm\:ss");
                str[1] = "\r\n";
                str[2] = Series;
                str[3] = ":";
                str[4] = YValue.ToString();
                return String.Concat(str);
            }
            else
            {
                string format = String.Concat(Program.PC.ChartOptions.DateFormat, "\r\n", Program.PC.ChartOptions.TimeFormat);
                string[] str = new string[5];
                DateTime pointdate = (DateTime)Readings.Rows[0][0] + ts;
                str[0] = pointdate.ToString(format);
                str[1] = "\r\n";
                str[2] = Series;
                str[3] = "\r\n";
                str[4] = YValue.ToString();
                return String.Concat(str);
            }
        }
        /// <summary>
        /// Reads four bytes as a big-endian integer; for example, 0,0,1,2 gives 258. The list needs
        /// at least four entries.
        /// </summary>
        private int LengthAnnotation(List<byte> LengthBytes)
        {
            return (LengthBytes[0] << 24) + (LengthBytes[1] << 16) + (LengthBytes[2] << 8) + LengthBytes[3];
        }
        protected override void PasteAnnotation(string PasteText)
        {
            if (AnnotationSelected == null) return;
            for (int i = LoggerChartView.Annotations.Count; i > 0; i--)
                if (LoggerChartView.Annotations[i - 1].IsSelected)
                {
                    // Uses exact type matches, so only Callout and Rectangle annotations receive
                    // the pasted text.
                    if (LoggerChartView.Annotations[i - 1].GetType() == (typeof(CalloutAnnotation)))
                        ((CalloutAnnotation)LoggerChartView.Annotations[i - 1]).Text = PasteText;
                    if (LoggerChartView.Annotations[i - 1].GetType() == (typeof(RectangleAnnotation)))
                        ((RectangleAnnotation)LoggerChartView.Annotations[i - 1]).Text = PasteText;
                }
        }
        protected override void SelectAll(object Sender, EventArgs e)
        {
            for (int i = LoggerChartView.Annotations.Count; i > 0; i--)
                LoggerChartView.Annotations[i - 1].IsSelected = true;
        }
        protected override void SelectAnnotation(object Sender, EventArgs e)
        {
            AnnotationSelected = (Annotation)Sender;
            // Line annotations are only marked selected and are never synced with the annotate
            // window.
            if (AnnotationSelected.GetType() == typeof(HorizontalLineAnnotation) ||
                AnnotationSelected.GetType() == typeof(VerticalLineAnnotation))
            {
                AnnotationSelected.IsSelected = true;
                return;
            }
            // While annotating, the selection is shown in the annotate window's combo box and the
            // chart takes focus; otherwise the annotation is just marked selected.
            if (Annotating)
                annotatewindow.comboBox1.SelectedValue = AnnotationSelected;
            else
            {
                AnnotationSelected.IsSelected = true;
                return;
            }
            LoggerChartView.Focus();
        }
        #endregion
    }
}
