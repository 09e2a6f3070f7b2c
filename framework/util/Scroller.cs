using System.Collections.Generic;

namespace JalvaTor.Framework.util
{
    /// <summary>
    /// A page of a query: where it starts, its size (0 means all rows), the total count and the
    /// rows read.
    /// </summary>
    public class Scroller<T>
    {
        public Scroller() : this(0, 0) { }

        public Scroller(int first, int rowCount)
        {
            First = first;
            RowCount = rowCount;
            RetList = new List<T>();
        }

        /// <summary>0-based offset of the page's first row.</summary>
        public int First { get; set; }
        public int RowCount { get; set; }
        public long AllRowCount { get; set; }
        public IList<T> RetList { get; set; }
        /// <summary>The page the screen shows, 1-based.</summary>
        public int SelectPos { get; set; }

        public bool hasPrev()
        {
            return First > 0;
        }

        public bool hasNext()
        {
            return RowCount > 0 && First + RowCount < AllRowCount;
        }
    }
}
