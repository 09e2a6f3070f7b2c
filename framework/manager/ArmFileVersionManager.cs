/*
 * Stores which version of each reference file a workstation holds and finds the row for one
 * workstation and file name. ArmManager.FixArmFileVersion uses that lookup to decide which rows to
 * add.
 */
using NHibernate;
using JalvaTor.Framework.model;

namespace JalvaTor.Framework.manager
{
    public interface IArmFileVersionManager : IModelManager<ArmFileVersion>
    {
        /// <summary>The stored version of that reference file of the workstation, or null.</summary>
        ArmFileVersion GetArmFileVersion(Arm arm, string fileName);
    }

    public class ArmFileVersionManager : OrmModelManager<ArmFileVersion>, IArmFileVersionManager
    {
        private static readonly ArmFileVersionManager instance = new ArmFileVersionManager();

        public static ArmFileVersionManager Instance
        {
            get { return instance; }
        }

        public override System.Type getModelClass()
        {
            return typeof(ArmFileVersion);
        }

        public ArmFileVersion GetArmFileVersion(Arm arm, string fileName)
        {
            // Take(1) with SingleOrDefault gives the first match or null, so two rows for the same
            // workstation and file raise no error; the query sets no order to choose between them.
            return Read(session => session.QueryOver<ArmFileVersion>().Where(v => v.Arm == arm && v.FileName == fileName).Take(1).SingleOrDefault());
        }
    }
}
