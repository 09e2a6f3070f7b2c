/*
 * Supplies the generic model-list controller with what it needs for contragents: an empty
 * Contragent for each new row, and the ContragentManager singleton that loads and stores them.
 */
using JalvaTor.Framework.action;
using JalvaTor.Framework.manager;
using JalvaTor.Grain.manager;
using JalvaTor.Grain.models;

namespace JalvaTor.Grain.action
{
    // --------------------------------------- //
    // ContragentList
    // Контроллер справочника отправителей и получателей
    // --------------------------------------- //
    public class ContragentListAction : AbstractModelListAction<Contragent>
    {
        public override Contragent getNewModel()
        {
            return new Contragent();
        }

        protected override IModelManager<Contragent> getModelManager()
        {
            return ContragentManager.Instance;
        }
    }
}
