/*
 * Finds a workstation's most recent synchronisation record, taken as the one with the highest Id,
 * or null when it has none.
 */
using NHibernate;
using JalvaTor.Framework.model;

namespace JalvaTor.Framework.manager
{
    public interface IArmSyncInfoManager : IModelManager<ArmSyncInfo>
    {
        /// <summary>The workstation's latest synchronisation, or null.</summary>
        ArmSyncInfo GetLastArmSyncInfo(Arm arm);
    }

    /// <summary>
    /// Unlike ArmManager it has no shared instance, so each caller constructs its own.
    /// </summary>
    public class ArmSyncInfoManager : OrmModelManager<ArmSyncInfo>, IArmSyncInfoManager
    {
        public override System.Type getModelClass()
        {
            return typeof(ArmSyncInfo);
        }

        public ArmSyncInfo GetLastArmSyncInfo(Arm arm)
        {
            return Read(session => session.QueryOver<ArmSyncInfo>().Where(i => i.Arm == arm).OrderBy(i => i.Id).Desc.Take(1).SingleOrDefault());
        }
    }
}
