using NHibernate.Mapping.Attributes;

namespace JalvaTor.Framework.model
{
    /// <summary>
    /// One stored setting of a workstation, or of one of its users when UserId is set.
    /// </summary>
    [Class(Table = "SETTING", NameType = typeof(Setting), Lazy = false)]
    public class Setting : AbstractModel
    {
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public virtual int Id { get; set; }

        [Property(0, Column = "ARM")]
        public virtual int ArmId { get; set; }

        [Property(0, Column = "USERPROFILE")]
        public virtual int? UserId { get; set; }

        [Property(0, Column = "NAME", Length = 100)]
        public virtual string Name { get; set; }

        [Property(0, Column = "VAL", Length = 2000)]
        public virtual string Value { get; set; }

        public override string getDescription()
        {
            return Name + "=" + Value;
        }
    }
}
