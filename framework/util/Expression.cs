using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Framework.util
{
    /// <summary>
    /// One search filter: a condition on a model field and the value it is compared with. A null
    /// value leaves the filter out.
    /// </summary>
    public class Expression
    {
        public Expression(Condition condition, string name, bool negative, bool ignoreCase, string fieldName, object expValue)
        {
            Condition = condition;
            Name = name;
            Negative = negative;
            IgnoreCase = ignoreCase;
            FieldName = fieldName;
            ExpValue = expValue;
        }

        public Condition Condition { get; set; }
        public string Name { get; set; }
        public bool Negative { get; set; }
        public bool IgnoreCase { get; set; }
        /// <summary>The mapped property path; the name when not given.</summary>
        public string FieldName { get; set; }
        public object ExpValue { get; set; }

        public string Field
        {
            get { return string.IsNullOrEmpty(FieldName) ? Name : FieldName; }
        }

        /// <summary>
        /// A null value or blank text means "not set".
        /// </summary>
        public bool IsSet
        {
            get { return ExpValue != null && !(ExpValue is string && ((string)ExpValue).Trim().Length == 0); }
        }
    }
}
