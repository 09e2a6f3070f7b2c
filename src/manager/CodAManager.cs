using System;
using System.Collections.Generic;
using System.Text;
using JalvaTor.Framework.manager;
using JalvaTor.Grain.models;
using System.IO;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using NHibernate;
using JalvaTor.Framework.util.xml.PojoClasses;
using JalvaTor.Grain.util.xml;
using JalvaTor.Framework.events;

namespace JalvaTor.Grain.manager
{
    /// <summary>
    /// Manager for the country directory (code A): full replacement from XML plus lookups by title
    /// or code.
    /// </summary>
    public class CodAManager : OrmModelManager<Acod>, ICodAManager
    {
        #region Singelton
        /// <summary>
        /// Статичный доступ к синглетону
        /// </summary>
        public static CodAManager Instance { get { return Nested.CodAManager; } }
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
            internal static readonly CodAManager CodAManager = new CodAManager();
        }

        /// <summary>
        /// Ленивый конструктор
        /// </summary>
        public CodAManager() { }

        /// <summary>
        /// Возвращает Type класса для котрого создан менеджер
        /// </summary>
        /// <returns>Type класса для котрого создан менеджер</returns>
        public override Type getModelClass()
        {
            return typeof(Acod);
        }
        /// <summary>
        /// Метод удаления всех записей справочника АСОД.
        /// </summary>
        /// <param name="session">Сессия, в рамках которой осуществляется удаление записей</param>
        private void DeleteAllRows(ISession session)
        {
            // A closed or missing session is refused before any delete is attempted.
            if (session == null || !session.IsOpen)
            {
                throw new AppException("error_acod_deleteallrows");
            }
            session.Delete("FROM Acod ac");
            session.Flush();
        }

        /// <summary>
        /// Метод вставки данных загруженного файла справочника АСОД.
        /// </summary>
        /// <param name="list">Список объектов загруженного справочника АСОД</param>
        public void InsertNewData(IList<Acod> list)
        {
            try
            {
                ISession session = SessionManager.GetSession();
                if (session == null)
                {
                    throw new AppException("error_database_connection");
                }
                SessionManager.BeginTransaction();

                // The delete and every record commit together: if an insert fails, the rollback in
                // the catch brings the old rows back.
                DeleteAllRows(session);

                foreach (Acod acod in list)
                {
                    createModelInTransaction(session, acod);
                }

                SessionManager.CommitTransaction();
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
        /// If several rows share a title, the code of the first one returned is used. Null means
        /// there is no match.
        /// </summary>
        public string GetCodeByTitle(string title)
        {
            ICollection<Expression> filter = new List<Expression>();
            filter.Add(new Expression(Condition.EQUALS, "Title", false, false, null, title));
            IList<Acod> matches = getList(null, filter, null).RetList;
            if (matches != null && matches.Count > 0)
                return matches[0].Code;
            else return null;
        }

        /// <summary>
        /// Substring match on the title; the result may be empty.
        /// </summary>
        public IList<Acod> GetAcodByTitleMask(string title)
        {
            ICollection<Expression> filter = new List<Expression>();
            filter.Add(new Expression(Condition.CONTAINS, "Title", false, false, null, title));
            return getList(null, filter, null).RetList;
        }
        /// <summary>
        /// Returns the first match, or null when the code is not found.
        /// </summary>
        public Acod GetAcodByCode(string code)
        {
            ICollection<Expression> filter = new List<Expression>();
            filter.Add(new Expression(Condition.EQUALS, "Code", false, false, null, code));
            IList<Acod> matches = getList(null, filter, null).RetList;
            if (matches != null && matches.Count > 0)
                return matches[0];
            else return null;
        }

        #region Реализация процесса обновления справочника АСОД
        /// <summary>
        /// Метод  обновления справочника АСОД
        /// </summary>
        public void UpdateReference(Arm arm, InternetSyncEventArgs.ReferenceFileRecieveEventArgs e)
        {
            // The content is read as UTF-8. An empty file leaves the directory and the saved
            // version untouched.
            string content;
            using (StreamReader sr = new StreamReader(e.Content, Encoding.UTF8))
            {
                content = sr.ReadToEnd();
            }
            if (string.IsNullOrEmpty(content))
                return;
            try
            {
                // Parsing checks the XML against acod.xsd. A list that parses empty also returns
                // before anything is deleted, so an empty download cannot wipe the directory.
                IList<Acod> acodList = XmlParser.ParseAcod(content, "acod.xsd");
                if (acodList == null || acodList.Count == 0)
                    return;
                // The records are replaced in one transaction, so a record that fails to insert
                // leaves the directory and its saved version as they were.
                InsertNewData(acodList);

                SaveReferenceFileVersion(arm, e.FileVersion);
            }
            catch (AppParseException ae)
            {
                // AppParseException is caught before AppException so that it passes through
                // unchanged and is not wrapped as a general error.
                throw ae;
            }
            catch (AppException ae)
            {
                throw ae;
            }
            catch (Exception ex)
            {
                throw new AppException("error_update_reference_acod", ex);
            }
        }

        /// <summary>
        /// Метод удаления записей справочника АСОД
        /// </summary>
        public void ClearReference()
        {
            try
            {
                ISession session = SessionManager.GetSession();
                SessionManager.BeginTransaction();
                session.Delete("FROM Acod acod");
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
        /// Метод сохранений версии справочника
        /// </summary>
        /// <param name="arm"></param>
        /// <param name="fileVersion"></param>
        private void SaveReferenceFileVersion(Arm arm, FileVersion fileVersion)
        {
            // With no stored version row for this arm and file name, nothing is saved and no error
            // is raised.
            IArmFileVersionManager armFileVersionManager = ArmFileVersionManager.Instance;
            ArmFileVersion armFileVersion = armFileVersionManager.GetArmFileVersion(arm, fileVersion.name);
            if (armFileVersion == null)
                return;
            try
            {
                // The version must be an integer string: for example "12" saves 12, while "1.2" or
                // an empty string throws. That error is reported under a key ending in the file
                // name.
                armFileVersion.Version = int.Parse(fileVersion.version);
                armFileVersionManager.updateModel(armFileVersion);
            }
            catch (AppException ae)
            {
                throw ae;
            }
            catch (Exception e)
            {
                throw new AppException("error_save_fileversion_reference_" + fileVersion.name, e);
            }
        }
        #endregion
    }
}
