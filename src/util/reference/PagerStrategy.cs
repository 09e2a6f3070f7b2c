using System;

namespace JalvaTor.Grain.util.reference
{
    /// <summary>
    /// Which page numbers a pager shows: a left block from the first page, a middle block around
    /// the current page and a right block up to the last page, with gaps between them. Page
    /// indexes are 0-based; when all pages fit in the three blocks, the left block holds them all.
    /// </summary>
    public class PagerStrategy
    {
        private readonly int pageTotal;
        private readonly int leftSize;
        private readonly int middleSize;
        private readonly int firstInMiddle;
        private readonly int rightSize;

        /// <param name="currentPage">the current page, 1-based</param>
        public PagerStrategy(int currentPage, int pageTotal, int leftSize, int middleSize, int rightSize)
        {
            this.pageTotal = Math.Max(0, pageTotal);
            if (this.pageTotal <= leftSize + middleSize + rightSize)
            {
                this.leftSize = this.pageTotal;
                firstInMiddle = this.pageTotal;
                return;
            }
            this.leftSize = leftSize;
            this.middleSize = middleSize;
            this.rightSize = rightSize;
            // The middle block is centred on the current page but never overlaps the other two.
            firstInMiddle = Math.Min(Math.Max(currentPage - 1 - middleSize / 2, leftSize), this.pageTotal - rightSize - middleSize);
        }

        public int getPageTotal() { return pageTotal; }
        public int getLeftSize() { return leftSize; }
        public int getMiddleSize() { return middleSize; }
        public int getFirstNumberPageInMiddle() { return firstInMiddle; }
        public int getRightSize() { return rightSize; }
        public int getFirstNumberPageInRight() { return pageTotal - rightSize; }
        public bool hasLeftSeparator() { return middleSize > 0 && firstInMiddle > leftSize; }
        public bool hasRightSeparator() { return middleSize > 0 && firstInMiddle + middleSize < getFirstNumberPageInRight(); }
    }
}
