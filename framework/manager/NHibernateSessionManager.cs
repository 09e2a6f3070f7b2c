using System;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;

namespace JalvaTor.Framework.manager
{
    /// <summary>
    /// Holds the NHibernate configuration and session factory, and one session with its
    /// transaction per thread, which the managers begin, commit, roll back and close.
    /// </summary>
    public class NHibernateSessionManager
    {
        private static readonly NHibernateSessionManager instance = new NHibernateSessionManager();

        [ThreadStatic]
        private static ISession session;
        [ThreadStatic]
        private static ITransaction transaction;

        private ISessionFactory sessionFactory;

        /// <summary>
        /// The configuration of the next session factory: Firebird dialect and driver and the
        /// framework's own classes. The program adds its classes and the connection string before
        /// InitSessionFactory.
        /// </summary>
        public Configuration cfg;

        public static NHibernateSessionManager Instance
        {
            get { return instance; }
        }

        private NHibernateSessionManager()
        {
            cfg = NewConfiguration();
        }

        private static Configuration NewConfiguration()
        {
            Configuration cfg = new Configuration();
            cfg.SetProperty(NHibernate.Cfg.Environment.Dialect, typeof(NHibernate.Dialect.FirebirdDialect).AssemblyQualifiedName);
            cfg.SetProperty(NHibernate.Cfg.Environment.ConnectionDriver, typeof(NHibernate.Driver.FirebirdClientDriver).AssemblyQualifiedName);
            cfg.SetProperty(NHibernate.Cfg.Environment.Hbm2ddlKeyWords, "none");
            foreach (Type type in new[] { typeof(Belmevel), typeof(Arm), typeof(ArmIcod), typeof(ArmFileVersion), typeof(ArmSyncInfo), typeof(UserProfile), typeof(Setting), typeof(XsdSchema) })
            {
                cfg.AddInputStream(HbmSerializer.Default.Serialize(type));
            }
            return cfg;
        }

        /// <summary>
        /// Builds the session factory from cfg, which then starts afresh for a later start.
        /// </summary>
        public void InitSessionFactory()
        {
            CloseSession();
            sessionFactory = cfg.BuildSessionFactory();
            cfg = NewConfiguration();
        }

        /// <summary>
        /// The thread's session, opened again when it was closed; null before InitSessionFactory.
        /// </summary>
        public ISession GetSession()
        {
            if (sessionFactory == null)
            {
                return null;
            }
            if (session == null || !session.IsOpen)
            {
                session = sessionFactory.OpenSession();
                transaction = null;
            }
            return session;
        }

        public void BeginTransaction()
        {
            if (transaction == null || !transaction.IsActive)
            {
                transaction = GetSession().BeginTransaction();
            }
        }

        public void CommitTransaction()
        {
            ITransaction tx = transaction;
            transaction = null;
            if (tx != null && tx.IsActive)
            {
                tx.Commit();
            }
        }

        /// <summary>
        /// Does nothing when no transaction is active. The session is closed after a rollback,
        /// since its state no longer matches the database.
        /// </summary>
        public void RollbackTransaction()
        {
            ITransaction tx = transaction;
            transaction = null;
            if (tx != null && tx.IsActive)
            {
                tx.Rollback();
                CloseSession();
            }
        }

        /// <summary>
        /// Runs the work in a transaction of the thread's session, rolled back on any error, and
        /// closes the session.
        /// </summary>
        public void InTransaction(Action<ISession> work)
        {
            try
            {
                ISession session = GetSession();
                if (session == null)
                {
                    throw new AppException("error_database_connection");
                }
                BeginTransaction();
                work(session);
                CommitTransaction();
            }
            catch (Exception)
            {
                RollbackTransaction();
                throw;
            }
            finally
            {
                CloseSession();
            }
        }

        public void CloseSession()
        {
            transaction = null;
            if (session != null && session.IsOpen)
            {
                session.Close();
            }
            session = null;
        }
    }
}
