using System.Collections.Generic;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.settings;

namespace JalvaTor.Framework.model
{
    /// <summary>
    /// The workstation: its number within its chamber, the program version that last ran it, its
    /// identity file and its settings.
    /// </summary>
    [Class(Table = "ARM", NameType = typeof(Arm), Lazy = false)]
    public class Arm : AbstractModel
    {
        private ArmSettings armSettings = new ArmSettings();
        private IList<ArmSyncInfo> armSyncInfos = new List<ArmSyncInfo>();

        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public virtual int Id { get; set; }

        /// <summary>The workstation's number.</summary>
        [Property(0, Column = "IDX")]
        public virtual int Idx { get; set; }

        [ManyToOne(0, Column = "BELMEVEL", ClassType = typeof(Belmevel), NotNull = true, Fetch = FetchMode.Join)]
        public virtual Belmevel Belmevel { get; set; }

        [Property(0, Column = "VERSION", Length = 50)]
        public virtual string Version { get; set; }

        [Bag(0, Lazy = CollectionLazy.False, Inverse = true, OrderBy = "ID")]
        [Key(1, Column = "ARM")]
        [OneToMany(2, ClassType = typeof(ArmSyncInfo))]
        public virtual IList<ArmSyncInfo> ArmSyncInfos { get => armSyncInfos; set => armSyncInfos = value; }

        /// <summary>The version as the central database is told it.</summary>
        public virtual string ArmVersion
        {
            get { return Version; }
        }

        public virtual string ArmFullVersion
        {
            get { return Version; }
        }

        /// <summary>The identity file in force, set when the workstation is read.</summary>
        public virtual ArmIcod ArmIcod { get; set; }

        public virtual ArmSettings ArmSettings { get => armSettings; set => armSettings = value; }

        public override string getDescription()
        {
            return (Belmevel == null ? "" : Belmevel.Idx.ToString("000") + "-") + Idx.ToString("00");
        }
    }
}
