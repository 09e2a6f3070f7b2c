/*
 * Declares the manager contract for Acod entries: bulk insertion, code lookup by exact title or
 * title mask, and updating from a received reference file or clearing the reference.
 */
using System.Collections.Generic;
using JalvaTor.Framework.model;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.events.InternetSyncEventArgs;
using JalvaTor.Grain.models;

namespace JalvaTor.Grain.manager
{
    public interface ICodAManager : IModelManager<Acod>
    {
        void InsertNewData(IList<Acod> list);
        string GetCodeByTitle(string title);
        IList<Acod> GetAcodByTitleMask(string title);
        Acod GetAcodByCode(string code);
        void UpdateReference(Arm arm, ReferenceFileRecieveEventArgs e);
        void ClearReference();
    }
}
