// Stand-in for NHibernate.Mapping.Attributes, written for this project from how its models use
// the library. Not the original library.

using System;
using System.Reflection;
using System.Xml;

namespace NHibernate.Mapping.Attributes
{
    /// <summary>
    /// Base of all mapping attributes. Attributes on one member are ordered by Position; an
    /// element attribute (Id, Property, ManyToOne, Bag) opens an element and the nested ones
    /// (Generator, Column, Key, OneToMany) that follow it are written inside it.
    /// </summary>
    public abstract class BaseAttribute : Attribute
    {
        protected BaseAttribute()
        {
        }

        protected BaseAttribute(int position)
        {
            Position = position;
        }

        public int Position { get; set; }

        /// <summary>
        /// Name of the hbm.xml element this attribute writes.
        /// </summary>
        internal abstract string ElementName { get; }

        /// <summary>
        /// True for attributes that start a member element; false for ones nested inside it.
        /// </summary>
        internal abstract bool IsMemberElement { get; }

        /// <summary>
        /// Writes the XML attributes of the element. The element itself is opened by the caller.
        /// </summary>
        internal abstract void WriteXmlAttributes(XmlWriter writer, MemberInfo member, BaseAttribute[] nested);

        internal static bool HasColumns(BaseAttribute[] nested)
        {
            return Array.Exists(nested, a => a is ColumnAttribute);
        }

        internal static void Write(XmlWriter writer, string name, string value)
        {
            if (value != null)
            {
                writer.WriteAttributeString(name, value);
            }
        }

        internal static void Write(XmlWriter writer, string name, bool? value)
        {
            if (value.HasValue)
            {
                writer.WriteAttributeString(name, value.Value ? "true" : "false");
            }
        }

        internal static string ClassName(Type type)
        {
            return type == null ? null : type.FullName + ", " + type.Assembly.GetName().Name;
        }

        internal static string TypeName(Type type)
        {
            if (type == null)
            {
                return null;
            }
            Type underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
            {
                type = underlying;
            }
            // NHibernate knows the basic System types by their short name (Int32, String, ...).
            if (type.Namespace == "System" && type.Assembly == typeof(object).Assembly)
            {
                return type.Name;
            }
            return ClassName(type);
        }
    }

    /// <summary>
    /// Maps a class to a table: &lt;class name=".." table=".." lazy=".."&gt;.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
    public class ClassAttribute : Attribute
    {
        private bool? lazy;

        public ClassAttribute()
        {
        }

        public ClassAttribute(int position)
        {
            Position = position;
        }

        public int Position { get; set; }

        public string Table { get; set; }

        public string Name { get; set; }

        public Type NameType { get; set; }

        public bool Lazy { get => lazy ?? true; set => lazy = value; }

        internal bool? LazyValue => lazy;
    }

    /// <summary>
    /// &lt;id name=".." column=".." type=".."&gt;; Name defaults to the member name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class IdAttribute : BaseAttribute
    {
        public IdAttribute()
        {
        }

        public IdAttribute(int position)
            : base(position)
        {
        }

        public string Name { get; set; }

        public string Column { get; set; }

        public Type TypeType { get; set; }

        internal override string ElementName => "id";

        internal override bool IsMemberElement => true;

        internal override void WriteXmlAttributes(XmlWriter writer, MemberInfo member, BaseAttribute[] nested)
        {
            Write(writer, "name", Name ?? member.Name);
            if (member is FieldInfo)
            {
                Write(writer, "access", "field");
            }
            if (!HasColumns(nested))
            {
                Write(writer, "column", Column);
            }
            Write(writer, "type", TypeName(TypeType));
        }
    }

    /// <summary>
    /// &lt;generator class=".."/&gt; inside an id.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class GeneratorAttribute : BaseAttribute
    {
        public GeneratorAttribute()
        {
        }

        public GeneratorAttribute(int position)
            : base(position)
        {
        }

        public string Class { get; set; }

        internal override string ElementName => "generator";

        internal override bool IsMemberElement => false;

        internal override void WriteXmlAttributes(XmlWriter writer, MemberInfo member, BaseAttribute[] nested)
        {
            Write(writer, "class", Class);
        }
    }

    /// <summary>
    /// &lt;property name=".." column=".." length=".." not-null=".."/&gt;. With a nested Column the
    /// column, length and not-null go on that column instead.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class PropertyAttribute : BaseAttribute
    {
        private int? length;
        private bool? notNull;

        public PropertyAttribute()
        {
        }

        public PropertyAttribute(int position)
            : base(position)
        {
        }

        public string Name { get; set; }

        public string Column { get; set; }

        public string Type { get; set; }

        public int Length { get => length ?? 0; set => length = value; }

        public bool NotNull { get => notNull ?? false; set => notNull = value; }

        internal int? LengthValue => length;

        internal bool? NotNullValue => notNull;

        internal override string ElementName => "property";

        internal override bool IsMemberElement => true;

        internal override void WriteXmlAttributes(XmlWriter writer, MemberInfo member, BaseAttribute[] nested)
        {
            Write(writer, "name", Name ?? member.Name);
            if (member is FieldInfo)
            {
                Write(writer, "access", "field");
            }
            Write(writer, "type", Type);
            if (!HasColumns(nested))
            {
                Write(writer, "column", Column);
                if (length.HasValue && length.Value > 0)
                {
                    Write(writer, "length", length.Value.ToString());
                }
                Write(writer, "not-null", notNull);
            }
        }
    }

    /// <summary>
    /// &lt;column name=".." not-null=".." default=".."/&gt; inside a property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public class ColumnAttribute : BaseAttribute
    {
        private int? length;
        private bool? notNull;

        public ColumnAttribute()
        {
        }

        public ColumnAttribute(int position)
            : base(position)
        {
        }

        public string Name { get; set; }

        public int Length { get => length ?? 0; set => length = value; }

        public bool NotNull { get => notNull ?? false; set => notNull = value; }

        public string Default { get; set; }

        internal override string ElementName => "column";

        internal override bool IsMemberElement => false;

        internal override void WriteXmlAttributes(XmlWriter writer, MemberInfo member, BaseAttribute[] nested)
        {
            // Missing values are taken from the enclosing property, if there is one.
            PropertyAttribute property = Array.Find(nested, a => a is PropertyAttribute) as PropertyAttribute;
            int? columnLength = length ?? (property == null ? null : property.LengthValue);
            Write(writer, "name", Name ?? (property == null ? null : property.Column) ?? member.Name);
            if (columnLength.HasValue && columnLength.Value > 0)
            {
                Write(writer, "length", columnLength.Value.ToString());
            }
            Write(writer, "not-null", notNull ?? (property == null ? null : property.NotNullValue));
            Write(writer, "default", Default);
        }
    }

    /// <summary>
    /// &lt;many-to-one name=".." column=".." class=".." not-null=".." fetch=".."/&gt;.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class ManyToOneAttribute : BaseAttribute
    {
        private bool? notNull;
        private FetchMode? fetch;

        public ManyToOneAttribute()
        {
        }

        public ManyToOneAttribute(int position)
            : base(position)
        {
        }

        public string Name { get; set; }

        public string Column { get; set; }

        public Type ClassType { get; set; }

        public bool NotNull { get => notNull ?? false; set => notNull = value; }

        public FetchMode Fetch { get => fetch ?? FetchMode.Select; set => fetch = value; }

        internal override string ElementName => "many-to-one";

        internal override bool IsMemberElement => true;

        internal override void WriteXmlAttributes(XmlWriter writer, MemberInfo member, BaseAttribute[] nested)
        {
            Write(writer, "name", Name ?? member.Name);
            if (member is FieldInfo)
            {
                Write(writer, "access", "field");
            }
            Write(writer, "class", ClassName(ClassType));
            if (!HasColumns(nested))
            {
                Write(writer, "column", Column);
            }
            Write(writer, "not-null", notNull);
            if (fetch.HasValue)
            {
                Write(writer, "fetch", fetch.Value == FetchMode.Join ? "join" : "select");
            }
        }
    }

    /// <summary>
    /// &lt;bag name=".." lazy=".." inverse=".." cascade=".." order-by=".."&gt; holding a Key and a
    /// OneToMany.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class BagAttribute : BaseAttribute
    {
        private CollectionLazy? lazy;
        private bool? generic;
        private bool? inverse;

        public BagAttribute()
        {
        }

        public BagAttribute(int position)
            : base(position)
        {
        }

        public string Name { get; set; }

        public CollectionLazy Lazy { get => lazy ?? CollectionLazy.True; set => lazy = value; }

        public bool Generic { get => generic ?? false; set => generic = value; }

        public bool Inverse { get => inverse ?? false; set => inverse = value; }

        public string Cascade { get; set; }

        public string OrderBy { get; set; }

        internal override string ElementName => "bag";

        internal override bool IsMemberElement => true;

        internal override void WriteXmlAttributes(XmlWriter writer, MemberInfo member, BaseAttribute[] nested)
        {
            Write(writer, "name", Name ?? member.Name);
            if (member is FieldInfo)
            {
                Write(writer, "access", "field");
            }
            if (lazy.HasValue)
            {
                Write(writer, "lazy", lazy.Value.ToString().ToLowerInvariant());
            }
            Write(writer, "inverse", inverse);
            Write(writer, "cascade", Cascade);
            Write(writer, "order-by", OrderBy);
            Write(writer, "generic", generic);
        }
    }

    /// <summary>
    /// &lt;key column=".."/&gt; inside a collection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class KeyAttribute : BaseAttribute
    {
        public KeyAttribute()
        {
        }

        public KeyAttribute(int position)
            : base(position)
        {
        }

        public string Column { get; set; }

        internal override string ElementName => "key";

        internal override bool IsMemberElement => false;

        internal override void WriteXmlAttributes(XmlWriter writer, MemberInfo member, BaseAttribute[] nested)
        {
            Write(writer, "column", Column);
        }
    }

    /// <summary>
    /// &lt;one-to-many class=".."/&gt; inside a collection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class OneToManyAttribute : BaseAttribute
    {
        public OneToManyAttribute()
        {
        }

        public OneToManyAttribute(int position)
            : base(position)
        {
        }

        public Type ClassType { get; set; }

        internal override string ElementName => "one-to-many";

        internal override bool IsMemberElement => false;

        internal override void WriteXmlAttributes(XmlWriter writer, MemberInfo member, BaseAttribute[] nested)
        {
            Write(writer, "class", ClassName(ClassType));
        }
    }
}
