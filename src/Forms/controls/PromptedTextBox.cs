using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTor.Grain.Forms.controls
{
    /// <summary>
    /// A text box that shows a grey prompt while it is empty and not focused. The prompt is only
    /// drawn, never put into Text, so a binding of Text never sees it.
    /// </summary>
    public class PromptedTextBox : TextBox
    {
        private const int WM_PAINT = 0x000F;
        private string promptText = string.Empty;

        /// <summary>Selects the whole text when the box is entered.</summary>
        public bool FocusSelect { get; set; }

        public Font PromptFont { get; set; }

        public Color PromptForeColor { get; set; } = SystemColors.GrayText;

        public string PromptText
        {
            get { return promptText; }
            set
            {
                promptText = value ?? string.Empty;
                Invalidate();
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (FocusSelect)
            {
                SelectAll();
            }
            Invalidate();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            Invalidate();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && TextLength == 0 && !Focused && promptText.Length > 0)
            {
                using (Graphics g = CreateGraphics())
                {
                    TextRenderer.DrawText(g, promptText, PromptFont ?? Font, ClientRectangle, PromptForeColor, BackColor,
                        TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                }
            }
        }
    }
}
