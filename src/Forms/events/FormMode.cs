namespace JalvaTor.Grain.Forms.events
{
    /// <summary>
    /// How a reference book is opened: on its own to maintain it, or from another form to
    /// choose a row.
    /// </summary>
    public enum FormMode
    {
        IndependentMode = 0,
        ListMode = 1
    }
}
