/*
 * Maps one row of ARM_SYNC_INFO through NHibernate attributes. Each row ties a workstation to the
 * moment it synchronised and the last change id it received. The synchronisation manager sends the
 * newest row's LastChangeId as lastKnownChange on the next changes step, and sends 0 when the
 * workstation has no row.
 */
using System;
using NHibernate.Mapping.Attributes;

namespace JalvaTor.Framework.model
{
    /// <summary>
    /// One synchronisation of a workstation and the last change of the central database it got.
    /// </summary>
    [Class(Table = "ARM_SYNC_INFO", NameType = typeof(ArmSyncInfo), Lazy = false)]
    public class ArmSyncInfo : AbstractModel
    {
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public virtual int Id { get; set; }

        [ManyToOne(0, Column = "ARM", ClassType = typeof(Arm), NotNull = true)]
        public virtual Arm Arm { get; set; }

        [Property(0, Column = "SYNCDATE")]
        public virtual DateTime SyncDate { get; set; }

        [Property(0, Column = "LASTCHANGEID")]
        public virtual int LastChangeId { get; set; }

        public override string getDescription()
        {
            // Gives the date and time followed by the change id in parentheses, for example
            // "...14:07(118)" for LastChangeId 118.
            return SyncDate.ToString("dd.MM.yyyy HH:mm") + "(" + LastChangeId + ")";
        }
    }
}
