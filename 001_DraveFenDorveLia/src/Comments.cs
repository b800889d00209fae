/*
 * Holds a serializable list of Comment entries and finds a comment's text by matching its Index
 * against a reading number, returning the text through a ref parameter.
 */
using System;
using System.Collections.Generic;
using DraveFen.SDK.ImportExport;

namespace DraveFen.DorveLia
{
    [Serializable]
    public class Comments
    {
        public List<Comment> Entries;

        public Comments()
        { 
            Entries = new List<Comment>();
        }

        /// <summary>
        /// With no match, Comment is left as passed in and false is returned; if indexes repeat,
        /// the earliest entry wins because the loop breaks.
        /// </summary>
        public bool Find(int Reading, ref string Comment)
        {
            bool Result = false;

            for (int i = 0; i < Entries.Count; i++)
            {
                if (Entries[i].Index == Reading)
                {
                    Comment = Entries[i].Text;
                    Result = true;
                    break;
                }
            }

            return Result;
        }
    }
}
