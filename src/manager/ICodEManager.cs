/*
 * Declares the manager contract for Ecod entries: bulk insertion, updating from a received
 * reference file for an Arm, clearing, and a check for a title.
 */
using System.Collections.Generic;
using JalvaTor.Grain.models;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.events.InternetSyncEventArgs;

namespace JalvaTor.Grain.manager
{
    public interface ICodEManager : IModelManager<Ecod>
    {
        void InsertNewData(IList<Ecod> list);
        void UpdateReference(Arm arm, ReferenceFileRecieveEventArgs e);
        void ClearReference();
        bool IsElementByTitleExists(string title);
    }
}
