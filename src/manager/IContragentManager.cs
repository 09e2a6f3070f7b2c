/*
 * Declares the manager contract for Contragent models: insertion from a value and uint type,
 * filling and clearing the list, and a typed title check.
 */
using JalvaTor.Grain.models;
using JalvaTor.Framework.manager;

namespace JalvaTor.Grain.manager
{
    public interface IContragentManager : IModelManager<Contragent>
    {
        Contragent InsertNew(string value, uint type);
        void FillContragentList();
        void Clear();
        bool IsElementByTitleExists(string title, uint type);
    }
}
