/*
 * Holds state for the whole process in static fields, each with a getter and a setter. Each getter
 * returns null until its setter has run, and each setter replaces the value. Authenticator sets
 * the current user after a successful login.
 */
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;

namespace JalvaTor.Framework.service
{
    /// <summary>
    /// What the running program shares: the current workstation and user, the texts, the
    /// database and its session manager.
    /// </summary>
    public static class GlobalContextService
    {
        private static Arm currentArm;
        private static UserProfile currentUser;
        private static IGlobalResourceManager globalResourceManager;
        private static string dbmsExePath;
        private static string aliasLdb;
        private static NHibernateSessionManager sessionManager;

        /// <summary>
        /// When the synchronisation manager saves a new identity file, it also gives the new
        /// ArmIcod to the workstation returned here if that workstation's Id matches, so both
        /// objects stay in step.
        /// </summary>
        public static Arm GetCurrentArm() { return currentArm; }
        public static void SetCurrentArm(Arm arm) { currentArm = arm; }

        public static UserProfile GetCurrentUser() { return currentUser; }
        public static void SetCurrentUser(UserProfile user) { currentUser = user; }

        public static IGlobalResourceManager GetGlobalResourseManager() { return globalResourceManager; }
        public static void SetGlobalResourseManager(IGlobalResourceManager manager) { globalResourceManager = manager; }

        public static string GetDBMSExePath() { return dbmsExePath; }
        public static void SetDBMSExePath(string path) { dbmsExePath = path; }

        /// <summary>The local database file.</summary>
        public static string GetAliasLdb() { return aliasLdb; }
        public static void SetAliasLdb(string path) { aliasLdb = path; }

        public static NHibernateSessionManager GetNHibernateSessionManager() { return sessionManager; }
        public static void SetNHibernateSessionManager(NHibernateSessionManager manager) { sessionManager = manager; }
    }
}
