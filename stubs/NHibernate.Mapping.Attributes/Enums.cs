// Stand-in for NHibernate.Mapping.Attributes, written for this project from how its models use
// the library. Not the original library.

namespace NHibernate.Mapping.Attributes
{
    /// <summary>
    /// Value of the lazy attribute of a collection mapping.
    /// </summary>
    public enum CollectionLazy
    {
        True,
        False,
        Extra
    }

    /// <summary>
    /// Value of the fetch attribute of an association mapping.
    /// </summary>
    public enum FetchMode
    {
        Select,
        Join
    }
}
