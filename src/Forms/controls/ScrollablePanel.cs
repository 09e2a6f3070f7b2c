using System.Drawing;
using System.Windows.Forms;

namespace JalvaTor.Grain.Forms.controls
{
    /// <summary>
    /// A scrolling panel that can take the focus, so the mouse wheel scrolls it once a text box
    /// hands the focus over. The positions move the view; the limits and switches are kept as the
    /// designer sets them, AutoScroll working out the real ones from the content.
    /// </summary>
    public class ScrollablePanel : Panel
    {
        public ScrollablePanel()
        {
            SetStyle(ControlStyles.Selectable, true);
        }

        public int AutoScrollHorizontalMinimum { get; set; }

        public int AutoScrollHorizontalMaximum { get; set; }

        public int AutoScrollVerticalMinimum { get; set; }

        public int AutoScrollVerticalMaximum { get; set; }

        public bool EnableAutoScrollHorizontal { get; set; }

        public bool EnableAutoScrollVertical { get; set; }

        public bool VisibleAutoScrollHorizontal { get; set; }

        public bool VisibleAutoScrollVertical { get; set; }

        public int AutoScrollHPos
        {
            get { return -AutoScrollPosition.X; }
            set { AutoScrollPosition = new Point(value, AutoScrollVPos); }
        }

        public int AutoScrollVPos
        {
            get { return -AutoScrollPosition.Y; }
            set { AutoScrollPosition = new Point(AutoScrollHPos, value); }
        }
    }
}
