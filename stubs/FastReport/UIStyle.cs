// Stand-in for the FastReport renderer, written for this project from how the program uses it.
// Not the original library.

namespace FastReport.Utils
{
    /// <summary>
    /// The look of the preview's toolbar.
    /// </summary>
    public enum UIStyle
    {
        VisualStudio2005
    }
}
