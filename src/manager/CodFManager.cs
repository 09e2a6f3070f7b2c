/*
 * Replaces and queries a reference table of Fcod rows through NHibernate. UpdateReference reads a
 * received file's text, has XmlParser turn it into Fcod objects and hands them to InsertNewData.
 * InsertNewData deletes the whole table and inserts the new rows in one transaction, and
 * UpdateReference then records the file's version for the Arm. ClearReference empties the table on
 * its own, and IsElementByTitleExists counts matching rows. The database methods share the session
 * held by SessionManager, and the writing ones close it when they finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using NHibernate;
using NHibernate.Criterion;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.events;
using JalvaTor.Grain.util.xml;
using JalvaTor.Framework.util.xml.PojoClasses;
using JalvaTor.Grain.models;

namespace JalvaTor.Grain.manager
{
    public class CodFManager : OrmModelManager<Fcod>, ICodFManager
    {
        #region Properties

        /// <summary>
        /// The manager is built once, the first time Instance is read, because the runtime
        /// initialises the field in Nested only when Nested is first used.
        /// </summary>
        public static CodFManager Instance
        {
            get
            {
                return Nested.CodFManager;
            }
        }

        #endregion

        #region Initialize

        class Nested
        {
            internal static readonly CodFManager CodFManager = new CodFManager();
        }

        #endregion

        #region Implement Methods

        public override Type getModelClass()
        {
            return typeof(Fcod);
        }

        /// <summary>
        /// Replaces the table's content with the list: all old rows go, then each item is saved in
        /// the same transaction, so an empty list leaves the table empty. Any failure, including
        /// the AppException for a missing session, is rethrown as error_system.
        /// </summary>
        public void InsertNewData(IList<Fcod> list)
        {
            try
            {
                ISession session = SessionManager.GetSession();
                if (session == null)
                {
                    throw new AppException("error_database_connection");
                }

                // The delete and every row commit together, so a failure while inserting rolls
                // back to the old table.
                SessionManager.BeginTransaction();
                DeleteAllRows(session);

                foreach (Fcod fcod in list)
                {
                    createModelInTransaction(session, fcod);
                }
                SessionManager.CommitTransaction();


            }
            catch (Exception ex)
            {
                // Rolls back the delete and any inserts, so the table keeps its previous rows; the
                // session is still closed in finally.
                SessionManager.RollbackTransaction();
                throw new AppException("error_system", ex);
            }
            finally
            {
                SessionManager.CloseSession();
            }


        }


        /// <summary>
        /// Works only inside the caller's open session and transaction; it never opens a session of
        /// its own, so the deletes commit or roll back with the caller's inserts.
        /// </summary>
        private void DeleteAllRows(ISession session)
        {
            if ((session == null) || (session.IsOpen == false))
            {
                throw new AppException("error_fcod_deleteallrows");
            }

            session.Delete("FROM Fcod fc");
            // Flushing now sends the deletes ahead of the inserts that follow, since within a
            // single flush NHibernate issues deletions after insertions.
            session.Flush();
        }

        #endregion

        #region Methods Override
        /// <summary>
        /// Empty text, or a parse that yields no rows, returns without touching the table or the
        /// version. Parse and app errors pass through unchanged, and anything else becomes
        /// error_update_reference_fcod.
        /// </summary>
        public void UpdateReference(Arm arm, InternetSyncEventArgs.ReferenceFileRecieveEventArgs e)
        {
            string content;
            using (StreamReader reader = new StreamReader(e.Content, Encoding.UTF8))
            {
                content = reader.ReadToEnd();
            }

            if (string.IsNullOrEmpty(content))
            {
                return;
            }

            try
            {
                IList<Fcod> fcodList = XmlParser.ParseFcod(content, "fcod.xsd");

                if (fcodList == null || fcodList.Count == 0)
                {
                    return;
                }

                // The table is replaced only after a non-empty parse, so a bad file never empties
                // it; a row that fails to save leaves the old table and the version as they were.
                InsertNewData(fcodList);

                // The version is saved only after InsertNewData has committed and is a separate
                // update, so a failure here keeps the new rows with the old version number.
                SaveReferenceFileVersion(arm, e.FileVersion);

            }
            catch (AppParseException ex)
            {
                throw ex;
            }
            catch (AppException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new AppException("error_update_reference_fcod", ex);
            }

        }

        /// <summary>
        /// When the Arm has no ArmFileVersion record for this file name, the version is not stored
        /// and no error is raised.
        /// </summary>
        private void SaveReferenceFileVersion(Arm arm, FileVersion fileVersion)
        {
            IArmFileVersionManager armFileVersionManager = ArmFileVersionManager.Instance;
            ArmFileVersion armFileVersion = armFileVersionManager.GetArmFileVersion(arm, fileVersion.name);
            if (armFileVersion == null)
            {
                return;
            }

            try
            {
                // The version text must be a plain integer: "12" stores 12, but "1.2" fails and is
                // reported as error_save_fileversion_reference_ followed by the file name.
                armFileVersion.Version = int.Parse(fileVersion.version);
                armFileVersionManager.updateModel(armFileVersion);
            }
            catch (AppException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new AppException("error_save_fileversion_reference_" + fileVersion.name, ex);
            }
        }

        /// <summary>
        /// Empties the table in its own transaction; a failure rolls back so the rows stay, and the
        /// session is closed in every case.
        /// </summary>
        public void ClearReference()
        {
            try
            {
                ISession session = SessionManager.GetSession();
                SessionManager.BeginTransaction();
                session.Delete("FROM Fcod fcod");
                SessionManager.GetSession().Flush();
                SessionManager.CommitTransaction();
            }
            catch (AppException ex)
            {
                SessionManager.RollbackTransaction();
                throw ex;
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

        /// <summary>
        /// Returns true when at least one row of the given type has title as its exact Description
        /// or its exact Code; for example, a row of type 1 with Code "X" makes ("X", 1) true.
        /// </summary>
        public bool IsElementByTitleExists(string title, uint type)
        {
            try
            {

            ISession session = SessionManager.GetSession();

            long count = session
                .CreateQuery("select count(o) from Fcod o where (o.Description=:title or o.Code=:title) and o.Type=:objtype")
                .SetParameter("title", title)
                .SetParameter("objtype", type)
                .UniqueResult<long>();
                return count > 0;

            }
            catch (AppException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new AppException("system_error", ex);
            }
        }
        #endregion
    }
}
