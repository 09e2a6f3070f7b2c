using System;
using System.Linq;
using JalvaTor.Framework.manager;
using JalvaTor.Grain.models;
using JalvaTor.Framework.exception;
using JalvaTor.Grain.util.exception;
using NHibernate;

namespace JalvaTor.Grain.manager
{
    /// <summary>
    /// Manager for the sender/recipient reference list; the list is rebuilt from certificates, not
    /// edited directly.
    /// </summary>
    public class ContragentManager :
        OrmModelManager<Contragent>,
        IContragentManager
    {
        #region Singelton
        /// <summary>
        /// Статичный доступ к синглетону
        /// </summary>
        public static ContragentManager Instance { get { return Nested.ContragentManager; } }
        #endregion

        /// <summary>
        /// Nested-класс для синглетона
        /// </summary>
        private class Nested
        {
            // Explicit static constructor to tell C# compiler
            // not to mark type as beforefieldinit
            static Nested()
            {
            }
            //нужно для ленивого создания Экземпляра класса
            internal static readonly ContragentManager ContragentManager = new ContragentManager();
        }

        /// <summary>
        /// Ленивый конструктор
        /// </summary>
        public ContragentManager() { }

        /// <summary>
        /// Возвращает Type класса для котрого создан менеджер
        /// </summary>
        /// <returns>Type класса для котрого создан менеджер</returns>
        public override Type getModelClass()
        {
            return typeof(Contragent);
        }

        /// <summary>
        /// Stores a contragent of that type with the title and returns it; AppAddNewReferenceElement
        /// reference_element_exists when that type already has the title.
        /// </summary>
        public Contragent InsertNew(string value, uint type)
        {
            if (IsElementByTitleExists(value, type))
            {
                throw new AppAddNewReferenceElement("reference_element_exists");
            }
            Contragent contragent = new Contragent(type) { Title = value };
            createModel(contragent);
            return contragent;
        }

        /// <summary>
        /// Rebuilds the whole list in one transaction: delete and insert either both commit or both
        /// roll back, and the session is always closed afterwards.
        /// </summary>
        public void FillContragentList()
        {
            try
            {
                ISession session = SessionManager.GetSession();
                if (session == null)
                {
                    // Raised inside the try, so the rollback below runs even though no transaction
                    // was begun.
                    throw new AppException("error_database_connection");
                }
                SessionManager.BeginTransaction();

                //Очищаем таблицу с контрагентами
                IQuery query = session.CreateSQLQuery("Delete from CONTRAGENT");
                // UniqueResult is used here only to execute the statement; its result is ignored.
                query.UniqueResult();

                // Type 0 marks senders and type 1 recipients, both taken only from certificates
                // with status 7. Null or blank names are skipped, and DISTINCT within each branch
                // keeps one row per trimmed name, but UNION ALL keeps a name that is both a sender
                // and a recipient as two rows.
                query = session.CreateSQLQuery("insert into contragent " +
                 "(id, \"TYPE\", title) select next value for GEN_CONTRAGENT_ID, \"TYPE\", title " +
                    "    from (select distinct 0 as \"TYPE\", " +
                    "    trim(coalesce(sender, '')) title from certificate where char_length(trim(coalesce(sender, ''))) > 0 and certificate.status = 7"
                    + " union all " +
                    "select distinct 1 as \"TYPE\", trim(coalesce(recipient, '')) title from certificate where char_length(trim(coalesce(recipient, ''))) > 0 and certificate.status = 7"
                    + " )c");
                query.UniqueResult();

                session.Flush();
                SessionManager.CommitTransaction();
            }
            catch (AppException ae)
            {
                SessionManager.RollbackTransaction();
                // Rethrowing with "throw ae" resets the stack trace to this line.
                throw ae;
            }
            catch (Exception e)
            {
                SessionManager.RollbackTransaction();
                throw new AppException("error_system", e);
            }
            finally
            {
                SessionManager.CloseSession();
            }
        }
        /// <summary>
        /// Like FillContragentList, an error rolls the delete back, and the session is always
        /// closed afterwards.
        /// </summary>
        public void Clear()
        {
            try
            {
                ISession session = SessionManager.GetSession();
                SessionManager.BeginTransaction();
                session.Delete("from Contragent");
                SessionManager.GetSession().Flush();
                SessionManager.CommitTransaction();
            }
            catch (AppException ae)
            {
                SessionManager.RollbackTransaction();
                throw ae;
            }
            catch (Exception e)
            {
                SessionManager.RollbackTransaction();
                throw new AppException("system_error", e);
            }
            finally
            {
                SessionManager.CloseSession();
            }
        }

        /// <summary>
        /// Whether a row of that type has exactly this title.
        /// </summary>
        public bool IsElementByTitleExists(string title, uint type)
        {
            try
            {
                ISession session = SessionManager.GetSession();
                long cnt =
                    session.CreateQuery("select count(o) from Contragent o where o.Title=:title and o.Type=:type")
                        .SetParameter("title", title)
                        .SetParameter("type", type)
                        .UniqueResult<long>();
                return cnt > 0;
            }
            catch (AppException ae)
            {
                throw ae;
            }
            catch (Exception e)
            {
                throw new AppException("system_error", e);
            }
        }
    }
}
