/*
 * Declares the manager contract for CertificateSearch models, adding a lookup by id inside an
 * NHibernate session supplied by the caller.
 */
using NHibernate;
using NHibernate.Criterion;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.util;
using JalvaTor.Grain.models;

namespace JalvaTor.Grain.manager
{
    public interface ICertificateSearchManager : IModelManager<CertificateSearch>
    {
        CertificateSearch FindModelByIdInSession(ISession session, object id);
    }
}
