/*
 * Keeps the Ecod table in line with reference files through NHibernate sessions and transactions
 * from SessionManager. UpdateReference reads a received file as UTF-8 text and parses it with
 * XmlParser.ParseEcod. It then passes the rows to InsertNewData, which swaps the whole table in
 * one transaction, and afterwards records the file's version for the workstation. ClearReference
 * empties the table, and IsElementByTitleExists counts rows by title. Each database method closes
 * its session in a finally block, so every call opens a fresh one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NHibernate;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.util.xml.PojoClasses;
using JalvaTor.Grain.util.xml;
using JalvaTor.Grain.models;

namespace JalvaTor.Grain.manager
{
    /// <summary>
    /// Manager for the package-kind book (Ecod): replaced whole from a reference file, or added to
    /// one title at a time.
    /// </summary>
    public class CodEManager : OrmModelManager<Ecod>, ICodEManager
    {
        /// <summary>
        /// The one shared instance, held in Nested's static field, which the runtime initialises
        /// once.
        /// </summary>
        public static CodEManager Instance
        {
            get { return Nested.CodEManager; }
        }

        class Nested
        {
            internal static readonly CodEManager CodEManager = new CodEManager();
        }

        public override Type getModelClass()
        {
            return typeof(Ecod);
        }

        /// <summary>
        /// The delete and every row commit together, or all roll back.
        /// </summary>
        public void InsertNewData(IList<Ecod> list)
        {
            try
            {
                ISession session = SessionManager.GetSession();
                if (session == null)
                {
                    // This is caught by the catch below and rethrown as error_system, with this
                    // exception as the inner one.
                    throw new AppException("error_database_connection");
                }
                SessionManager.BeginTransaction();
                session.Delete("FROM Ecod ec");
                // Flush sends the deletes now, because NHibernate would otherwise run queued
                // deletes after the inserts queued below.
                session.Flush();
                foreach (Ecod ecod in list)
                {
                    createModelInTransaction(session, ecod);
                }
                SessionManager.CommitTransaction();
            }
            catch (Exception ex)
            {
                // A failure on any single row also undoes the delete, so the old rows stay.
                SessionManager.RollbackTransaction();
                throw new AppException("error_system", ex);
            }
            finally
            {
                SessionManager.CloseSession();
            }
        }

        /// <summary>
        /// A file with no rows leaves the book and its stored version as they are.
        /// </summary>
        public void UpdateReference(Arm arm, InternetSyncEventArgs.ReferenceFileRecieveEventArgs e)
        {
            string content;
            using (StreamReader reader = new StreamReader(e.Content, Encoding.UTF8))
            {
                content = reader.ReadToEnd();
            }
            // An empty file returns here before any database work.
            if (string.IsNullOrEmpty(content))
            {
                return;
            }
            try
            {
                IList<Ecod> ecodList = XmlParser.ParseEcod(content, "ecod.xsd");
                // Nothing parsed means no delete and no version change.
                if (ecodList == null || ecodList.Count == 0)
                {
                    return;
                }
                InsertNewData(ecodList);
                // The version is written only after the new rows are committed, and only if this
                // workstation already has a version record for the file name.
                ArmFileVersion armFileVersion = ArmFileVersionManager.Instance.GetArmFileVersion(arm, e.FileVersion.name);
                if (armFileVersion != null)
                {
                    // A version that is not a number throws here, after the rows are committed,
                    // and the catch below wraps it.
                    armFileVersion.Version = int.Parse(e.FileVersion.version);
                    ArmFileVersionManager.Instance.updateModel(armFileVersion);
                }
            }
            catch (AppException)
            {
                // AppExceptions from InsertNewData pass on with their own key instead of being
                // rewrapped.
                throw;
            }
            catch (Exception ex)
            {
                throw new AppException("error_update_reference_ecod", ex);
            }
        }

        public void ClearReference()
        {
            try
            {
                ISession session = SessionManager.GetSession();
                // Unlike InsertNewData, this does not check for a null session first.
                SessionManager.BeginTransaction();
                session.Delete("FROM Ecod ecod");
                session.Flush();
                SessionManager.CommitTransaction();
            }
            catch (Exception ex)
            {
                SessionManager.RollbackTransaction();
                throw new AppException("system_error", ex);
            }
            finally
            {
                SessionManager.CloseSession();
            }
        }

        public bool IsElementByTitleExists(string title)
        {
            try
            {
                // Returns true when at least one row has exactly this title. The count is read
                // before the finally block closes the session.
                return SessionManager.GetSession()
                    .CreateQuery("select count(o) from Ecod o where o.Title=:title")
                    .SetParameter("title", title)
                    .UniqueResult<long>() > 0;
            }
            catch (Exception ex)
            {
                throw new AppException("system_error", ex);
            }
            finally
            {
                SessionManager.CloseSession();
            }
        }
    }
}
