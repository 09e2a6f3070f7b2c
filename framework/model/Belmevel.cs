/*
 * Maps one row of BELMEVEL through NHibernate attributes: a numbered chamber with a title and a
 * city, described by its title followed by its number.
 */
using NHibernate.Mapping.Attributes;

namespace JalvaTor.Framework.model
{
    /// <summary>
    /// The chamber a workstation belongs to.
    /// </summary>
    [Class(Table = "BELMEVEL", NameType = typeof(Belmevel), Lazy = false)]
    public class Belmevel : AbstractModel
    {
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public virtual int Id { get; set; }

        /// <summary>The chamber's number.</summary>
        [Property(0, Column = "IDX")]
        public virtual int Idx { get; set; }

        [Property(0, Column = "TITLE", Length = 500)]
        public virtual string Title { get; set; }

        [Property(0, Column = "CITY", Length = 100)]
        public virtual string City { get; set; }

        public override string getDescription()
        {
            // Title "North" with Idx 7 gives "North(7)". A null Title concatenates as empty,
            // giving "(7)".
            return Title + "(" + Idx + ")";
        }
    }
}
