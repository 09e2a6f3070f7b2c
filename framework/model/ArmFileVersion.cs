using NHibernate.Mapping.Attributes;

namespace JalvaTor.Framework.model
{
    /// <summary>
    /// The version of a reference file a workstation holds, and the model class it fills.
    /// </summary>
    [Class(Table = "ARM_FILE_VERSION", NameType = typeof(ArmFileVersion), Lazy = false)]
    public class ArmFileVersion : AbstractModel
    {
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public virtual int Id { get; set; }

        [ManyToOne(0, Column = "ARM", ClassType = typeof(Arm), NotNull = true)]
        public virtual Arm Arm { get; set; }

        /// <summary>The file's name, e.g. acod.xml.</summary>
        [Property(0, Column = "FILENAME", Length = 100)]
        public virtual string FileName { get; set; }

        /// <summary>The simple name of the model class in JalvaTor.Grain.models.</summary>
        [Property(0, Column = "CLAZZ", Length = 100)]
        public virtual string Clazz { get; set; }

        [Property(0, Column = "VERSION")]
        public virtual int Version { get; set; }

        public override string getDescription()
        {
            return FileName + "(" + Version + ")";
        }
    }
}
