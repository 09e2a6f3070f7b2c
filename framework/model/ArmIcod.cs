using System;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Framework.model
{
    /// <summary>
    /// An identity file (i.cod) of a workstation as it was read, with what it holds.
    /// </summary>
    [Class(Table = "ARM_ICOD", NameType = typeof(ArmIcod), Lazy = false)]
    public class ArmIcod : AbstractModel
    {
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public virtual int Id { get; set; }

        [ManyToOne(0, Column = "ARM", ClassType = typeof(Arm), NotNull = true)]
        public virtual Arm Arm { get; set; }

        [Property(0, Column = "ICOD", Type = "BinaryBlob")]
        public virtual byte[] Icod { get; set; }

        [Property(0, Column = "CREATED")]
        public virtual DateTime Created { get; set; }

        /// <summary>The parsed content of Icod.</summary>
        public virtual IcodInfo IcodInfo { get; set; }

        public override string getDescription()
        {
            return "i.cod(" + Id + ")";
        }
    }
}
