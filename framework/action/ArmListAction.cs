/*
 * Binds the generic list screen controller to two models. Workstations use the shared ArmManager
 * instance. User profiles get a new UserProfileManager on each getModelManager call, which every
 * query and save of the base class makes.
 */
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;

namespace JalvaTor.Framework.action
{
    public class ArmListAction : AbstractModelListAction<Arm>
    {
        public override Arm getNewModel()
        {
            return new Arm();
        }

        protected override IModelManager<Arm> getModelManager()
        {
            return ArmManager.Instance;
        }
    }

    public class UserProfileListAction : AbstractModelListAction<UserProfile>
    {
        public override UserProfile getNewModel()
        {
            return new UserProfile();
        }

        protected override IModelManager<UserProfile> getModelManager()
        {
            return new UserProfileManager();
        }
    }
}
