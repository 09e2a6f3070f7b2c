/*
 * Declares the manager contract for Fcod entries: bulk insertion, updating from a received
 * reference file for an Arm, clearing, and a title check qualified by a uint type.
 */
using System.Collections.Generic;
using JalvaTor.Grain.models;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.events.InternetSyncEventArgs;
using JalvaTor.Framework.model;

namespace JalvaTor.Grain.manager
{
    public interface ICodFManager : IModelManager<Fcod>
    {
        void InsertNewData(IList<Fcod> list);
        void UpdateReference(Arm arm, ReferenceFileRecieveEventArgs e);
        void ClearReference();
        bool IsElementByTitleExists(string title, uint type);
    }
}
