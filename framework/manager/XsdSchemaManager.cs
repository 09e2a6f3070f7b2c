/*
 * Looks up stored XSD schemas by their file name.
 */
using NHibernate;
using JalvaTor.Framework.model;

namespace JalvaTor.Framework.manager
{
    public interface IXsdSchemaManager : IModelManager<XsdSchema>
    {
        XsdSchema GetXsdSchemaByFileName(string fileName);
    }

    public class XsdSchemaManager : OrmModelManager<XsdSchema>, IXsdSchemaManager
    {
        public override System.Type getModelClass()
        {
            return typeof(XsdSchema);
        }

        /// <summary>
        /// The stored schema of that file name, or null.
        /// </summary>
        public XsdSchema GetXsdSchemaByFileName(string fileName)
        {
            // Take(1) keeps SingleOrDefault from throwing when several schemas share a file name;
            // no match gives null.
            return Read(session => session.QueryOver<XsdSchema>().Where(x => x.FileName == fileName).Take(1).SingleOrDefault());
        }
    }
}
