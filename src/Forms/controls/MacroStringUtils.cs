/*
 * Static helpers that estimate a text box's text height in pixels and test a height against fixed
 * limits of 96 px per field. GetRichTextBoxHeight counts lines from the control's own text, while
 * GetRichTextBoxHeightLines takes the line count from the caller. Both multiply the height of one
 * measured space in the control's font by the line count and add the border height. Either result
 * can be passed to an IsFullTextGrafa method to see whether the text overflows.
 */
using System;
using System.Windows.Forms;

namespace JalvaTor.Grain.Forms.controls
{
    public class MacroStringUtils
    {
        // Графа 1
        private const int grafa1_text_height_px = 96; // графа 1
        private const int grafa1_width_px = 348; // графа 1
        // Графа 2
        private const int grafa2_text_height_px = 96; // графа 2
        private const int grafa2_width_px = 348; // графа 2
        // Графа 3
        private const int grafa3_text_height_px = 96; // графа 3
        // Графа 5
        private const int grafa5_text_height_px = 96; // графа 5
        
        /// <summary>
        /// Макро функция, которая проверяет, превышает ли высота текста
        /// границу основного текста графы 1 сертификата.
        /// </summary>
        /// <param name="newHeight">Высота текста графы 1</param>
        /// <returns></returns>
        public static bool IsFullTextGrafa1(int newHeight)
        {
            // The comparison is strict, so a height of exactly 96 still counts as fitting.
            return newHeight > grafa1_text_height_px;
        }

        public static bool IsFullTextGrafa2(int newHeight)
        {
            return newHeight > grafa2_text_height_px;
        }

        public static bool IsFullTextGrafa3(int newHeight)
        {
            return newHeight > grafa3_text_height_px;
        }

        public static bool IsFullTextGrafa5(int newHeight)
        {
            return newHeight > grafa5_text_height_px;
        }

        public static Int32 GetRichTextBoxHeight(RichTextBox ctrl)
        {
            System.Drawing.Font font = ctrl.Font;
            int txt_length = ctrl.Text.Length;

            // GetLineFromCharIndex at the text length gives the zero-based index of the last line,
            // so adding one gives the line count; empty text counts as one line.
            int lines_count = ctrl.GetLineFromCharIndex(txt_length) + 1;
            // Outer height minus client height is the border, e.g. 100 minus 96 gives 4.
            int borderHeight = (ctrl.Bounds.Height - ctrl.ClientSize.Height);

            // Every line is taken to be as tall as a space, e.g. 16 px times 3 lines is 48, plus a
            // 4 px border gives 52.
            float height_without_controls = System.Windows.Forms.TextRenderer.MeasureText(" ", font).Height * lines_count;
            float height = height_without_controls + borderHeight;
            return (int)height;
        }
        public static Int32 GetRichTextBoxHeightLines(TextBoxBase ctrl, int line_count)
        {
            System.Drawing.Font font = ctrl.Font;
            int borderHeight = (ctrl.Bounds.Height - ctrl.ClientSize.Height);

            float height_without_controls = System.Windows.Forms.TextRenderer.MeasureText(" ", font).Height * line_count;
            float height = height_without_controls + borderHeight;
            return (int)height;
        }
    }
}
