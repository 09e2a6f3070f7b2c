using System;
using System.Diagnostics;
using System.IO;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Grain.models;
using NHibernate;
using NHibernate.Mapping.Attributes;
using Xunit;

namespace JalvaTor.Grain.Tests
{
    /// <summary>
    /// A new database made by db/create-db.sh on the running Firebird server, mapped as the
    /// starter maps it, with one chamber and workstation that is the current one.
    /// </summary>
    public class Database : IDisposable
    {
        public const string Password = "<db-password>";

        public static string Root
        {
            get
            {
                DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!File.Exists(Path.Combine(dir.FullName, "Grain.sln")))
                {
                    dir = dir.Parent;
                }
                return dir.FullName;
            }
        }

        public string FilePath { get; private set; }
        public Arm Arm { get; private set; }

        public Database()
        {
            // The settings are read before anything in the run can unload the configuration.
            Assert.Equal("ru-RU", Program.appSettings.Culture);
            FilePath = Path.Combine(Path.GetTempPath(), "grain-tests-" + Process.GetCurrentProcess().Id + ".fdb");
            Run("bash", Path.Combine(Root, "db", "create-db.sh") + " " + FilePath);
            Configure();
            Arm = NewArm(123, 3);
            GlobalContextService.SetCurrentArm(Arm);
        }

        /// <summary>
        /// Maps the program's classes on this database, as the starter does.
        /// </summary>
        public void Configure()
        {
            NHibernateSessionManager sessionManager = NHibernateSessionManager.Instance;
            foreach (Type type in new[] { typeof(Acod), typeof(Certificate), typeof(CertificateItem), typeof(Ecod), typeof(Fcod), typeof(CertificateSearch), typeof(Contragent) })
            {
                sessionManager.cfg.AddInputStream(HbmSerializer.Default.Serialize(type));
            }
            sessionManager.cfg.SetProperty("connection.connection_string", ConnectionString);
            sessionManager.InitSessionFactory();
            GlobalContextService.SetNHibernateSessionManager(sessionManager);
        }

        public string ConnectionString
        {
            get { return "Server=localhost;Database=" + FilePath + ";User=SYSDBA;Password=" + Password + ";charset=UTF8"; }
        }

        public static void Run(string file, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(file + " " + arguments + ": " + output);
                }
            }
        }

        /// <summary>
        /// A chamber and workstation stored with the given numbers.
        /// </summary>
        public Arm NewArm(int belmevelNr, int armNr)
        {
            Belmevel belmevel = new Belmevel { Idx = belmevelNr, Title = "ТПП " + belmevelNr, City = "Город" };
            Arm arm = new Arm { Idx = armNr, Belmevel = belmevel, Version = "1.0" };
            Execute(session =>
            {
                session.Save(belmevel);
                session.Save(arm);
            });
            return arm;
        }

        /// <summary>
        /// Runs the work in a transaction of its own session.
        /// </summary>
        public void Execute(Action<ISession> work)
        {
            NHibernateSessionManager.Instance.InTransaction(work);
        }

        /// <summary>
        /// Empties the program's tables between tests.
        /// </summary>
        public void Clear(params string[] entities)
        {
            Execute(session =>
            {
                foreach (string entity in entities)
                {
                    session.Delete("from " + entity);
                }
            });
        }

        public void Dispose()
        {
            NHibernateSessionManager.Instance.CloseSession();
            FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
            File.Delete(FilePath);
        }
    }

    [CollectionDefinition("db")]
    public class DatabaseCollection : ICollectionFixture<Database>
    {
    }
}
