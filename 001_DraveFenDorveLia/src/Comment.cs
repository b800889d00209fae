using System;
using System.Collections.Generic;

namespace DraveFen.DorveLia
{
    [Serializable]
    public class Comment
    {
        public Comment()
        {
            Index = 0;
            Text = "";
        }

        public Comment(int Reading, string Comment)
        {
            Index = Reading;
            Text = Comment;
        }

        public int Index { get; set; }
        public string Text { get; set; }
    }
}
