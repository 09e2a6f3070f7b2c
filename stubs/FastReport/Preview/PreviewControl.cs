// Stand-in for the FastReport renderer, written for this project from how the program uses it.
// Not the original library.

using System.Drawing;
using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Preview
{
    /// <summary>
    /// Shows a prepared report as one white page of text at PageOffset in a scrolling workspace,
    /// under a toolbar naming the report.
    /// </summary>
    public class PreviewControl : UserControl
    {
        private readonly ToolStrip toolbar = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
        private readonly ToolStripLabel lbTitle = new ToolStripLabel();
        private readonly Panel workspace = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
        private readonly Label page = new Label
        {
            AutoSize = true,
            BackColor = Color.White,
            BorderStyle = BorderStyle.FixedSingle,
            Padding = new Padding(20),
            Font = new Font(FontFamily.GenericMonospace, 9f),
            // Under Mono, with SetCompatibleTextRenderingDefault(false) the label is measured
            // shorter than it paints and its last line is not drawn; GDI+ does both alike.
            UseCompatibleTextRendering = true
        };
        private bool toolbarVisible = true;
        private Point pageOffset = new Point(10, 10);

        public PreviewControl()
        {
            toolbar.Items.Add(lbTitle);
            page.Location = pageOffset;
            workspace.Controls.Add(page);
            Controls.Add(workspace);
            Controls.Add(toolbar);
        }

        public bool ToolbarVisible
        {
            get { return toolbarVisible; }
            set { toolbarVisible = value; toolbar.Visible = value; }
        }

        /// <summary>Where the page sits in the workspace.</summary>
        public Point PageOffset
        {
            get { return pageOffset; }
            set { pageOffset = value; page.Location = value; }
        }

        public UIStyle UIStyle { get; set; }

        /// <summary>The text of the page shown.</summary>
        public string PageText
        {
            get { return page.Text; }
        }

        internal void ShowPage(string title, string text)
        {
            lbTitle.Text = title;
            page.Text = text;
        }
    }
}
