/*
 * Tests the workstation's start-up path against the shared test database. The tests read an
 * identity file written by IcodXml from disk, update the stored workstation from it and attach a
 * new identity record. They also run the starter form without an identity file, check that a
 * renewed identity for another chamber or workstation number is refused, and check the order in
 * which global text keys are looked up. Each test starts from an emptied ArmIcod table.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.xml.PojoClasses;
using JalvaTor.Grain.Forms;
using JalvaTor.Grain.manager;
using JalvaTor.Grain.util;
using JalvaTor.Grain.util.xml;
using Xunit;

namespace JalvaTor.Grain.Tests
{
    [Collection("db")]
    public class StarterTests
    {
        /// <summary>
        /// Shared fixture of the "db" collection; it holds the workstation row (db.Arm) that the
        /// managers under test read and write.
        /// </summary>
        private readonly Database db;

        public StarterTests(Database db)
        {
            this.db = db;
            // xUnit builds a new instance for every test, so each test begins with no stored
            // identity records.
            db.Clear("ArmIcod");
            XmlParser.Init();
        }

        /// <summary>
        /// The identity file's XML as the central database issues it.
        /// </summary>
        public static string IcodXml(int belmevelNr, int armNr, DateTime expiration, string host = "127.0.0.1:1")
        {
            // Built by concatenation, with armNr filling both the key suffix and NumLocale. For
            // example, IcodXml(123, 3, date) gives belmevelKey "key-3", NumLocale 3 and
            // belmevelName "ТПП 123", with the date written as dd.MM.yyyy.
            return "<icod ARM=\"GRAIN\"><url>" + host + "</url><belmevelKey>key-" + armNr + "</belmevelKey><NumLocale>" + armNr +
                "</NumLocale><dateEnd>" + expiration.ToString("dd.MM.yyyy") + "</dateEnd><belmevelName>ТПП " + belmevelNr +
                "</belmevelName><belmevelNumber>" + belmevelNr + "</belmevelNumber></icod>";
        }

        [Fact]
        public void StoredArmIsFoundUpdatedAndGetsNewIcod()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, IcodXml(123, 3, DateTime.Today.AddYears(1)));
            IStarterManager starter = new StarterManager();
            // armNr comes from NumLocale, so the file written above yields 3.
            IcodInfo info = starter.LoadIcodFromDisk(path);
            Assert.Equal(3, info.armNr);

            Arm arm = new ArmManager().GetArm();
            Assert.Equal(db.Arm.Id, arm.Id);
            // Copies the chamber name and the version "2.0" onto the stored workstation; a fresh
            // ArmManager read confirms the change reached the database.
            starter.UpdateArm(arm, info, "2.0");
            Assert.Equal("ТПП 123", new ArmManager().GetArm().Belmevel.Title);
            // The new record becomes the stored workstation's current identity, and its parsed
            // info carries the key from the file.
            ArmIcod icod = starter.AddNewIcod(info, path);
            Arm stored = new ArmManager().GetArm();
            Assert.Equal(icod.Id, stored.ArmIcod.Id);
            Assert.Equal("key-3", stored.ArmIcod.IcodInfo.armKey);
            Assert.Equal("2.0", stored.Version);

            // A second workstation with the same chamber number 123 reuses the existing chamber
            // row instead of creating one.
            Arm added = starter.AddNewArm(new IcodInfo { armNr = 4, belmevelNr = 123, belmevelName = "ТПП 123" }, "2.0");
            Assert.Equal(arm.Belmevel.Id, added.Belmevel.Id);
        }

        [Fact]
        public void StarterEndsCriticallyWithoutIcod()
        {
            // Links the program's expected database path to the test database file so the starter
            // finds a database but no i.cod.
            string backslashDbPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\Data\\DBGRAIN.FDB";
            Database.Run("ln", "-sfn " + db.FilePath + " '" + backslashDbPath + "'");
            FrmStarter starter = new FrmStarter();
            try
            {
                // Pumps messages 20 times so the starter's steps run; Ui.Run closes any modal
                // dialog they open.
                Ui.Run(() =>
                {
                    starter.Show();
                    for (int i = 0; i < 20; i++)
                    {
                        Application.DoEvents();
                    }
                });
                string info = starter.Controls.Find("rtbInfo", true)[0].Text;
                Assert.Contains("Сервер Firebird уже запущен", info);
                Assert.Contains("i.cod не найден", info);
                Assert.Contains("Критическая ошибка", info);
                // Without an identity file, the continue button is relabelled so that it only
                // closes the form.
                Assert.Equal("Закрыть", starter.Controls.Find("btnContinue", true)[0].Text);
            }
            finally
            {
                // Removes the link and reapplies the fixture's configuration so later tests see
                // the usual database.
                starter.Dispose();
                File.Delete(backslashDbPath);
                db.Configure();
            }
        }

        [Fact]
        public void RenewedIcodOfAnotherWorkstationIsRefused()
        {
            // Stored identity is for chamber 123, workstation 3. Renewals dated today are accepted
            // only when both numbers match.
            db.Arm.ArmIcod = new ArmIcod { IcodInfo = new IcodInfo { belmevelNr = 123, armNr = 3, sertType = "GRAIN" } };
            SynchronizationManager sync = new SynchronizationManager(db.Arm);
            Assert.Equal(3, sync.ValidateNewIcod(Encoding.UTF8.GetBytes(IcodXml(123, 3, DateTime.Today))).armNr);
            Assert.Equal("error_sync_##_icod_tppnr", Assert.Throws<AppSyncException>(() => sync.ValidateNewIcod(Encoding.UTF8.GetBytes(IcodXml(124, 3, DateTime.Today)))).Message);
            Assert.Equal("error_sync_##_icod_armnr", Assert.Throws<AppSyncException>(() => sync.ValidateNewIcod(Encoding.UTF8.GetBytes(IcodXml(123, 4, DateTime.Today)))).Message);
        }

        [Fact]
        public void GlobalKeysComeFromTheFrameworkThenTheProgramThenTheKeyItself()
        {
            GlobalResourceManager rm = new GlobalResourceManager(new CultureInfo("ru-RU"));
            Assert.Equal("Ошибка", rm.GetString("MESSAGE_ERROR"));
            Assert.Equal("Ошибка проверки файла идентификации", rm.GetString("error_check_icod"));
            // An unknown key falls back to the key text itself.
            Assert.Equal("no_such_key", rm.GetString("no_such_key"));
        }
    }
}
