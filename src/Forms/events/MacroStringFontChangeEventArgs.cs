using System;

namespace JalvaTor.Grain.Forms.events
{
    /// <summary>
    /// A new font size chosen in a goods row, for every row of the table.
    /// </summary>
    public class MacroStringFontChangeEventArgs : EventArgs
    {
        public MacroStringFontChangeEventArgs(float newFontSize, string fieldName)
        {
            NewFontSize = newFontSize;
            FieldName = fieldName;
        }

        public float NewFontSize { get; private set; }

        /// <summary>The field the size was chosen on; empty for the whole row.</summary>
        public string FieldName { get; private set; }
    }
}
