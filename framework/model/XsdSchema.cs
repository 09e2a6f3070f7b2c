/*
 * Maps one XSD_SCHEMA row that holds a schema's file name and its text, with the text stored as a
 * StringClob column.
 */
using NHibernate.Mapping.Attributes;

namespace JalvaTor.Framework.model
{
    /// <summary>
    /// A schema that received XML is checked against, by file name.
    /// </summary>
    [Class(Table = "XSD_SCHEMA", NameType = typeof(XsdSchema), Lazy = false)]
    public class XsdSchema : AbstractModel
    {
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public virtual int Id { get; set; }

        [Property(0, Column = "FILENAME", Length = 100)]
        public virtual string FileName { get; set; }

        [Property(0, Column = "CONTENT", Type = "StringClob")]
        public virtual string Content { get; set; }

        /// <summary>The schema's text.</summary>
        public virtual string DecryptedContent
        {
            // Returns Content exactly as stored, with no conversion, so it is null when Content is
            // null.
            get { return Content; }
        }

        public override string getDescription()
        {
            return FileName;
        }
    }
}
