/*
 * Exercises synchronisation against CentralServer Server instances that each test starts on a free
 * port. PointAt stores an i.cod whose url names one server and makes it the workstation's current
 * identity, and SynchronizationManager then reads the address from there. Certificates are written
 * through CertificateManager, and the tests check both the local rows and the lines each server
 * appends to its Log. The constructor empties the synchronisation tables and remembers the
 * workstation's identity, and Dispose stops every started server and puts that identity back. Main
 * runs in a child process for the one step that exits the program.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CentralServer;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Grain.action;
using JalvaTor.Grain.Forms.admin.synchronization;
using JalvaTor.Grain.manager;
using JalvaTor.Grain.models;
using JalvaTor.Grain.util.exception;
using JalvaTor.Grain.util.xml;
using Xunit;

namespace JalvaTor.Grain.Tests
{
    /// <summary>
    /// Synchronisation with the central database's stand-in (stubs/CentralServer), started here
    /// on a free port; the workstation learns its address from its stored i.cod.
    /// </summary>
    [Collection("db")]
    public class SyncTests : IDisposable
    {
        /// <summary>
        /// Sent as belmevelKey in every stored i.cod, and used again to decrypt the restore
        /// archive.
        /// </summary>
        private const string ArmKey = "key-123-3";
        private readonly Database db;
        /// <summary>
        /// Every server from Start is kept here so Dispose can stop it.
        /// </summary>
        private readonly List<Server> servers = new List<Server>();
        private readonly CertificateManager manager = new CertificateManager();
        private readonly ArmIcod previousIcod;

        public SyncTests(Database db)
        {
            this.db = db;
            Ui.Init();
            XmlParser.Init();
            db.Clear("CertificateSearch", "Certificate", "ArmSyncInfo", "ArmFileVersion", "ArmIcod");
            // The tables were emptied, so the workstation's in-memory list is cleared to match
            // them.
            db.Arm.ArmSyncInfos.Clear();
            previousIcod = db.Arm.ArmIcod;
        }

        public void Dispose()
        {
            servers.ForEach(s => s.Dispose());
            db.Arm.ArmIcod = previousIcod;
        }

        private Server Start(params string[] options)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            // Binding to port 0 lets the system choose a free port; the probe is stopped before
            // the server takes that port.
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The server receives the port as its first argument, followed by the test's options.
            Server server = new Server(new[] { port.ToString() }.Concat(options).ToArray());
            server.Start();
            servers.Add(server);
            return server;
        }

        /// <summary>
        /// Stores an i.cod naming the server as the workstation's, read as the starter reads it.
        /// </summary>
        private void PointAt(Server server)
        {
            // Workstation 3 of chamber 123 with a far end date; the admin change URL and the
            // ReferenceNo prefix in Cert use the same numbers.
            string xml = "<licence ARM=\"GRAIN\"><url>127.0.0.1:" + server.Port + "</url><belmevelKey>" + ArmKey + "</belmevelKey><NumLocale>3</NumLocale>"
                + "<dateEnd>31.12.2099</dateEnd><belmevelName>ТПП 123</belmevelName><belmevelNumber>123</belmevelNumber></licence>";
            ArmIcod icod = new ArmIcod { Arm = db.Arm, Icod = Encoding.UTF8.GetBytes(xml), Created = DateTime.Now };
            db.Execute(s => s.Save(icod));
            // The record is saved first and then given its parsed info, which is read from the
            // same bytes the starter reads.
            icod.IcodInfo = ArmIcodManager.Instance.ValidateNewIcod(icod.Icod);
            db.Arm.ArmIcod = icod;
        }

        private Certificate Cert(int blankNo, CertificateStatus status, uint sync = 0, string chamber = "123")
        {
            // ReferenceNo is "5", then the chamber, then the blank number padded to six digits.
            // For chamber "999" and blank 44 this gives 5999000044, which the refusal message in
            // RefusedValidationCarriesTheServersErrors names.
            Certificate c = new Certificate
            {
                Arm = db.Arm, BlankNo = blankNo, ReferenceNo = "5" + chamber + blankNo.ToString("000000"), Status = (int)status, Sync = sync,
                Created = DateTime.Now, Sender = "ООО Зерно", Recipient = "Buyer Ltd", Expert = "Иванов", SupportInfo = "", BelmevelCity = "Москва", BelmevelInfo = "ТПП"
            };
            // A single item "wheat", which FileForTheCentralDatabaseIsReadBack reads back from the
            // package.
            c.AddCertificateItem().Title = "wheat";
            return manager.SaveCertificate(c);
        }

        /// <summary>
        /// Arguments come in pairs of file name and content; calling with none gives an empty
        /// folder.
        /// </summary>
        private static string Folder(params string[] files)
        {
            // A fresh folder for each call keeps files from different tests apart.
            string dir = Path.Combine(Path.GetTempPath(), "sync-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            for (int i = 0; i < files.Length; i += 2)
            {
                File.WriteAllText(Path.Combine(dir, files[i]), files[i + 1]);
            }
            return dir;
        }

        [Fact]
        public void FullSynchronisationFromTheForm()
        {
            // The server is given a messages file and a country list served as version 2 of
            // acod.xml.
            Server server = Start("--data", Folder("messages.txt", "Плановые работы в субботу",
                "acod.2.xml", "<DATAPACKET><ROWDATA><ROW alpha=\"BY\" en=\"Belarus\"/><ROW alpha=\"KZ\" en=\"Kazakhstan\"/></ROWDATA></DATAPACKET>"));
            PointAt(server);
            // A country that is absent from the served list; the list check at the end shows that
            // it was replaced.
            CodAManager.Instance.InsertNewData(new List<Acod> { new Acod { Code = "XX", Title = "Old" } });
            // Certificate 41 is synchronised first so the server knows it and the admin call can
            // cancel it. Certificate 42 is left unsynchronised, which makes one certificate to
            // send and one change to receive.
            new SynchronizationManager(db.Arm).DoSyncCertificate(new List<Certificate> { Cert(41, CertificateStatus.ISSUED) });
            // the central database's staff cancel it
            new WebClient().DownloadString("http://127.0.0.1:" + server.Port + "/admin/change?belmevelNr=123&armNr=3&blankNo=41&status=" + (int)CertificateStatus.CANCELED);
            Cert(42, CertificateStatus.ISSUED);

            // a user who is not an administrator
            FrmSynchronization form = new FrmSynchronization(1);
            List<string> dialogs = Ui.Run(() =>
            {
                form.Show();
                ((Button)form.Controls.Find("btnStart", true)[0]).PerformClick();
            });
            string log = form.Controls.Find("rtbLog", true)[0].Text;
            // Waits for at most 100 × 50 ms for the start button to turn back on after the run.
            for (int i = 0; i < 100 && !form.Controls.Find("btnStart", true)[0].Enabled; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            // the wait window has ended, and the file and restore buttons stay off
            Assert.Equal("True/False/False", string.Join("/", new[] { "btnStart", "btnInFile", "btnFromCdb" }.Select(b => form.Controls.Find(b, true)[0].Enabled)));
            form.Close();

            // no dialog but the wait window
            Assert.All(dialogs, d => Assert.StartsWith("Подождите", d));
            Assert.Contains("Плановые работы в субботу", log);
            Assert.Contains("сертификатов в ЦБД 1, изменений 1", log);
            Assert.Equal(1u, manager.GetByBlankNr(db.Arm, 42).Sync);
            Assert.Equal((int)CertificateStatus.CANCELED, manager.GetByBlankNr(db.Arm, 41).Status);
            // The single admin change gives the last applied change id 1.
            Assert.Equal(1, new ArmSyncInfoManager().GetLastArmSyncInfo(db.Arm).LastChangeId);
            Assert.Equal(new[] { "BY", "KZ" }, new CodAListAction().List.Select(a => a.Code).OrderBy(c => c));
            // The version stored under acod.xml is the 2 of the served acod.2.xml.
            Assert.Equal(2, ArmFileVersionManager.Instance.GetArmFileVersion(db.Arm, "acod.xml").Version);
        }

        [Fact]
        public void AnAddressAnsweringHttp500IsLeftForTheNext()
        {
            Server failing = Start("--fail");
            // The workstation's server is given the failing server's address with --cdb. The logs
            // show that the save hit HTTP 500 there and then went through on the other server.
            Server server = Start("--cdb", "127.0.0.1:" + failing.Port);
            PointAt(server);
            Cert(42, CertificateStatus.ISSUED);
            new SynchronizationManager(db.Arm).DoSync();
            Assert.Contains(failing.Log, l => l.StartsWith("POST /save 500"));
            Assert.Contains(server.Log, l => l.StartsWith("POST /save 200 1 of 1"));
            Assert.Equal(1u, manager.GetByBlankNr(db.Arm, 42).Sync);
        }

        [Fact]
        public void IssueOnlineIsValidatedAndStored()
        {
            Server server = Start();
            PointAt(server);
            // Issuing online sends the draft for validation, then saves it, and leaves it issued
            // and synchronised.
            Certificate issued = manager.DoIssueOnline(Cert(43, CertificateStatus.DOCUMENT), "Петров", db.Arm, CertificateStatus.DOCUMENT);
            Certificate read = manager.getModelById(issued.Id);
            Assert.Equal(CertificateStatus.ISSUED, read.CertificateStatus);
            Assert.Equal(1u, read.Sync);
            Assert.Contains(server.Log, l => l.StartsWith("POST /validate 200 1 of 1"));
            Assert.Contains(server.Log, l => l.StartsWith("POST /save 200 1 of 1"));
        }

        [Fact]
        public void RefusedValidationCarriesTheServersErrors()
        {
            Server server = Start();
            PointAt(server);
            // Chamber 999 does not match the workstation's chamber 123, so validation fails, the
            // draft stays unsynchronised, and nothing is saved on the server.
            Certificate draft = Cert(44, CertificateStatus.DOCUMENT, chamber: "999");
            AppSyncValidateException e = Assert.Throws<AppSyncValidateException>(() => manager.DoIssueOnline(draft, "Петров", db.Arm, CertificateStatus.DOCUMENT));
            Assert.Equal("Регистрационный номер 5999000044 выдан не ТПП 123", e.GetErrorString());
            Certificate read = manager.getModelById(draft.Id);
            Assert.Equal(CertificateStatus.DOCUMENT, read.CertificateStatus);
            Assert.Equal(0u, read.Sync);
            Assert.DoesNotContain(server.Log, l => l.StartsWith("POST /save"));
        }

        [Fact]
        public void FileForTheCentralDatabaseIsReadBack()
        {
            PointAt(Start());
            Cert(45, CertificateStatus.ISSUED);
            // Already synchronised and cancelled; the package read back holds only certificate 45.
            Cert(46, CertificateStatus.CANCELED, sync: 1);
            string path = new RecoveryManager().SaveSynchronizationFile(db.Arm, Folder());
            PojoClasses.CertificatePackage package = XmlParser.ParseCertificatePackage(path, db.Arm, "certificatePackage.xsd");
            Certificate read = Assert.Single(package.certificates);
            Assert.Equal(45, read.BlankNo);
            Assert.Equal("ООО Зерно", read.Sender);
            Assert.Equal("wheat", read.Items.Single().Title);
        }

        [Fact]
        public void RestoreArchiveIsSavedEncryptedWithTheWorkstationsKey()
        {
            Server server = Start();
            PointAt(server);
            // Synchronises a certificate first so the restore archive has one to return.
            new SynchronizationManager(db.Arm).DoSyncCertificate(new List<Certificate> { Cert(47, CertificateStatus.ISSUED) });
            string path = Path.Combine(Folder(), "DataFromServer.cod");
            new SynchronizationManager(db.Arm).DoRestore(path);
            // "PK" opens a plain zip file, so other leading bytes show the archive was stored
            // encrypted.
            Assert.NotEqual("PK", Encoding.ASCII.GetString(File.ReadAllBytes(path), 0, 2));
            Assert.NotNull(JalvaTor.Framework.util.xml.XmlParser.Instance.LoadXmlFromDecrypteZipFile(path, ArmKey));
            PojoClasses.CertificatePackage package = XmlParser.ParseCertificatePackage(path, db.Arm, "certificatePackage.xsd");
            Assert.Equal(47, Assert.Single(package.certificates).BlankNo);
        }

        [Fact]
        public void VersionCheckReportsANewerProgram()
        {
            PointAt(Start("--program-version", "9.0.0.0"));
            AppSyncNewVersion e = Assert.Throws<AppSyncNewVersion>(() => new SynchronizationManager(db.Arm).CheckVersion());
            Assert.Equal("9.0.0.0", e.NewVerion);
            // A server without --program-version reports no newer program, so the check passes.
            PointAt(Start());
            new SynchronizationManager(db.Arm).CheckVersion();
        }

        /// <summary>
        /// The version step from the form, run by NewProgramIsHandedToTheUpdater as a process of its
        /// own (mono Grain.Tests.exe), since the step ends the program with Environment.Exit.
        /// </summary>
        private static void Main()
        {
            // Runs in the child process started by NewProgramIsHandedToTheUpdater, with its own
            // Database.
            SyncTests test = new SyncTests(new Database());
            test.PointAt(test.Start("--program-version", "9.9.9.9", "--data", Folder("GZCT-1-setup.exe", "new program")));
            FrmSynchronization form = new FrmSynchronization(0);
            Ui.Run(() =>
            {
                form.Show();
                ((Button)form.Controls.Find("btnStart", true)[0]).PerformClick();
            }).ForEach(Console.WriteLine);
        }

        [Fact]
        public void NewProgramIsHandedToTheUpdater()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory, log = Path.Combine(dir, "Updater.log");
            string installer = Path.Combine(Path.GetTempPath(), "GZCT-1-setup.exe");
            // Removes files left by an earlier run so the checks below see only this run's output.
            File.Delete(installer);
            File.Delete(log);
            // Runs the test assembly itself under mono, which enters Main.
            using (Process step = Process.Start(new ProcessStartInfo("mono", "Grain.Tests.exe") { WorkingDirectory = dir, UseShellExecute = false }))
            {
                // Waits up to two minutes before killing the child.
                if (!step.WaitForExit(120000))
                {
                    step.Kill();
                }
                // Removes the child's database file, which is named after its process id.
                File.Delete(Path.Combine(Path.GetTempPath(), "grain-tests-" + step.Id + ".fdb"));
                // On Unix an exit status is taken modulo 256, so -1 is reported as 255.
                Assert.Equal(255, step.ExitCode); // Environment.Exit(-1)
            }
            Assert.Equal("new program", File.ReadAllText(installer));
            // The updater can write its log after the child exits, so the test polls for up to 10
            // seconds.
            for (int i = 0; i < 100 && !File.Exists(log); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Contains("install \"" + installer + "\" for GZCT-1", File.ReadAllText(log));
        }

        [Fact]
        public void IcodRenewalRefusedKeepsTheKey()
        {
            Server server = Start();
            PointAt(server);
            ArmIcod icod = db.Arm.ArmIcod;
            SynchronizationManager sync = new SynchronizationManager(db.Arm);
            int renewed = 0;
            // Counts renewals; the server refuses renewal, so the count must stay 0 and the same
            // identity object must remain.
            sync.SaveNewIcod += (s, e) => renewed++;
            sync.DoSync();
            Assert.Contains(server.Log, l => l.StartsWith("GET /icod 200 renewal refused"));
            Assert.Equal(0, renewed);
            Assert.Same(icod, db.Arm.ArmIcod);
            // No second identity record was stored.
            Assert.Single(ArmIcodManager.Instance.getList(null, null, null).RetList);
        }

        [Fact]
        public void StoredSchemasRejectMalformedAnswers()
        {
            Assert.Equal(2, XmlParser.ParseAcod("<DATAPACKET><ROWDATA><ROW alpha=\"RU\" en=\"Russia\"/><ROW alpha=\"BY\" en=\"Belarus\"/></ROWDATA></DATAPACKET>", "acod.xsd").Count);
            // Each input below breaks its schema and must be rejected with AppParseException
            // instead of being parsed.
            Assert.Throws<AppParseException>(() => XmlParser.ParseAcod("<DATAPACKET><ROWDATA><ROW alpha=\"RU\"/></ROWDATA></DATAPACKET>", "acod.xsd"));
            Assert.Throws<AppParseException>(() => XmlParser.ParseEcod("<DATAPACKET><ROWDATA><ROW code=\"x\" en=\"Bags\"/></ROWDATA></DATAPACKET>", "ecod.xsd"));
            Assert.Throws<AppParseException>(() => XmlParser.ParseFcod("<ROWDATA><ROW code=\"1001\" en=\"Wheat\"/></ROWDATA>", "fcod.xsd"));
            Assert.Throws<AppParseException>(() => XmlParser.ParseValidateCertificate("<validateResponse><certificate blankNr=\"1\"/></validateResponse>", "validateCertificate.xsd"));
        }
    }
}
