using System;
using JalvaTor.Grain.manager;
using JalvaTor.Grain.models;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.action;
using JalvaTor.Framework.manager;
using JalvaTor.Grain.util.exception;

namespace JalvaTor.Grain.action
{
    /// <summary>
    /// List action over Fcod reference codes; InsertNew adds one code and Clear empties the list.
    /// </summary>
    public class CodFListAction : AbstractModelListAction<Fcod>
    {
        /// <summary>
        /// Returns no new element
        /// </summary>
        /// <returns></returns>
        public override Fcod getNewModel()
        {
            return null;
        }

        protected override IModelManager<Fcod> getModelManager()
        {
            return CodFManager.Instance;
        }

        /// <summary>
        /// Inserts new element in fcod
        /// </summary>
        /// <param name="value"></param>
        public void InsertNew(String value, uint type)
        {
            ICodFManager codFManager = CodFManager.Instance;

            // Check existing of code
            bool isExists = codFManager.IsElementByTitleExists(value, type);
            
            // Throw exception for exsting code
            if (isExists)
            {
                // A duplicate code-type pair is rejected before anything is written.
                throw new AppAddNewReferenceElement("reference_element_exists");
            }
            
            // Try to create new model
            Fcod newFcod = new Fcod();
            newFcod.Type = type;
            newFcod.Code = value;
            newFcod.Description = value;
            // The title becomes both Code and Description, and createModel saves whatever is held
            // in model.
            model = newFcod;

            // Create model
            try
            {
                this.createModel();
            }
            catch (AppException e)
            {
                // AppException passes through as is; any other failure is wrapped below as
                // error_create_fcod.
                throw e;
            }
            catch (System.Exception e)
            {
                throw new AppException("error_create_fcod", e);
            }

            // Signal that the element was added.
            throw new AppAddNewReferenceElement("reference_element_added");
        }

        /// <summary>
        /// Clear reference list
        /// </summary>
        public void Clear()
        {
            // Clears through a fresh manager rather than the shared Instance.
            ICodFManager fcodManager = new CodFManager();
            fcodManager.ClearReference();
        }
    }
}
