namespace JalvaTor.Framework.util.enumeration
{
    /// <summary>
    /// How a search expression compares its field with its value.
    /// </summary>
    public enum Condition
    {
        NONE,
        Null,
        Blank,
        Like,
        Equal,
        ILikeCondition,
        EQ,
        Eq,
        EQUALS,
        CONTAINS,
        FieldLike,
        GeDate,
        LeDate,
        /// <summary>Built by the model's own manager, not by the generic query.</summary>
        Custom,
        /// <summary>A validation mark, not a query condition.</summary>
        Required
    }
}
