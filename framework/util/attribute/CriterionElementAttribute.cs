using System;
using System.Linq;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Framework.util.attribute
{
    /// <summary>
    /// Marks a property as a search criterion. The list action makes one Expression per attribute,
    /// named expressionName or the property name, on the field fieldName or the property name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class CriterionElementAttribute : Attribute
    {
        private Condition? condition;
        private readonly Condition[] conditions = new Condition[0];

        public string expressionName;
        public string fieldName;

        public CriterionElementAttribute() { }

        /// <summary>
        /// The conditions allowed for the field; a set value is matched with Like when the set
        /// allows it, else for equality.
        /// </summary>
        public CriterionElementAttribute(params Condition[] conditions)
        {
            this.conditions = conditions;
        }

        public Condition value
        {
            get
            {
                if (condition.HasValue) return condition.Value;
                return conditions.Contains(Condition.Like) ? Condition.Like : Condition.Eq;
            }
            set { condition = value; }
        }
    }
}
