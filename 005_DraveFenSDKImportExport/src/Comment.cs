/*
 * Pairs a reading index with its note text; Options keeps a list of these objects.
 */
using System;

namespace DraveFen.SDK.ImportExport
{
    /// <summary>
    /// A comment attached to a reading.
    /// </summary>
    [Serializable]
    public class Comment
    {
        public int Index { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// Defaults to index -1 and empty, non-null text.
        /// </summary>
        public Comment()
        {
            Index = -1;
            Text = "";
        }

        public Comment(int Reading, string Comment)
        {
            Index = Reading;
            Text = Comment;
        }
    }
}
