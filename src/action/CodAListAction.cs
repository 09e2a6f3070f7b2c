/*
 * Lists Acod models through the framework list action, taking its manager from
 * CodAManager.Instance. Clear separately asks a newly constructed CodAManager to clear its
 * references.
 */
using JalvaTor.Grain.models;
using JalvaTor.Framework.manager;
using JalvaTor.Grain.manager;
using JalvaTor.Framework.action;

namespace JalvaTor.Grain.action
{
    public class CodAListAction : AbstractModelListAction<Acod>
    {
        public override Acod getNewModel() {
            return null;
        }

        protected override IModelManager<Acod> getModelManager() {
            return CodAManager.Instance;
        }

        /// <summary>
        /// ClearReference is called on a new CodAManager instance, not on the shared Instance that
        /// getModelManager returns.
        /// </summary>
        public void Clear() {
            ICodAManager mgr = new CodAManager();
            mgr.ClearReference();
        }
    }
}
