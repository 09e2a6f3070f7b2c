namespace JalvaTor.Framework.util
{
    /// <summary>
    /// Texts by resource key, in the program's language.
    /// </summary>
    public interface IGlobalResourceManager
    {
        string GetString(string alias);
    }
}
