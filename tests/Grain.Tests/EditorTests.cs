/*
 * Drives the certificate editor end to end against the shared test database, opening it in several
 * modes and pressing its buttons, menu items and dialogs as a user would. Controls and fields are
 * reached by reflection through Field, so each helper names a control by its field name on the
 * form or row. Clicks that can raise dialogs go through Ui.Run, whose returned list of texts the
 * tests assert on, with an optional callback that acts on the dialog that opens. Before each test
 * the constructor empties the certificate tables and sets two workstation settings, and Dispose
 * closes the forms, stops any local server and restores the shared Arm's ArmIcod. Online tests
 * call PointAtServer first, so the program talks to a Server on a loopback port.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using CentralServer;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Grain.action;
using JalvaTor.Grain.Forms.certificate;
using JalvaTor.Grain.Forms.controls;
using JalvaTor.Grain.Forms.editor;
using JalvaTor.Grain.manager;
using JalvaTor.Grain.models;
using JalvaTor.Grain.util.xml;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;
using ErrorProvider = JalvaTor.Grain.Forms.controls.ErrorProvider;

namespace JalvaTor.Grain.Tests
{
    /// <summary>
    /// The certificate editor opened as the journal opens it, in each of its modes.
    /// </summary>
    [Collection("db")]
    public class EditorTests : IDisposable
    {
        /// <summary>
        /// Shared by every test in the "db" collection; its Arm and settings persist between tests,
        /// so anything a test changes on them must be cleared or put back.
        /// </summary>
        private readonly Database db;
        private readonly CertificateManager manager = CertificateManager.Instance;
        /// <summary>
        /// The shared Arm's ArmIcod as found at construction; Dispose restores it because
        /// PointAtServer replaces it.
        /// </summary>
        private readonly ArmIcod previousIcod;
        /// <summary>
        /// Owner of every editor opened here and the source of the Онлайн commands.
        /// </summary>
        private readonly FrmCertificates journal = new FrmCertificates();
        /// <summary>
        /// Set by Open, or by Online when the journal opens an editor; stays null in a test that
        /// does neither.
        /// </summary>
        private FrmEditor editor;
        /// <summary>
        /// Only PointAtServer sets this, so offline tests leave it null and Dispose uses the
        /// null-conditional call.
        /// </summary>
        private Server server;

        /// <summary>
        /// xUnit builds a new instance for each test, so this setup runs before every test.
        /// </summary>
        public EditorTests(Database db)
        {
            this.db = db;
            previousIcod = db.Arm.ArmIcod;
            Ui.Init();
            XmlParser.Init();
            // Empties these entities so blank number lookups and reference books in each test see
            // only what that test saves.
            db.Clear("CertificateSearch", "Certificate", "Contragent", "Ecod", "Fcod");
            // Writes 60 and 69 into the shared Arm's settings before each test; nothing resets
            // them afterwards.
            db.Arm.ArmSettings.SetInt("ReferenceNrStart", 60);
            db.Arm.ArmSettings.SetInt("ReferenceNrEnd", 69);
        }

        /// <summary>
        /// The editor goes before the journal that owns it; restoring ArmIcod last lets later tests
        /// start from the fixture's state.
        /// </summary>
        public void Dispose()
        {
            editor?.Dispose();
            journal.Dispose();
            server?.Dispose();
            db.Arm.ArmIcod = previousIcod;
        }

        /// <summary>
        /// Reads an instance field of any visibility by name; private fields declared on a base
        /// class of the runtime type are not found. A missing field gives a NullReferenceException
        /// and a wrong T an InvalidCastException.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Needs editor to be set by Open or Online first.
        /// </summary>
        private T Field<T>(string name)
        {
            return Field<T>(editor, name);
        }

        /// <summary>
        /// A fresh copy of the editor's rows on each read, so after adding, inserting or deleting a
        /// row it must be read again rather than kept.
        /// </summary>
        private List<CertificateItemString> Rows
        {
            get { return Field<IList<CertificateItemString>>("itemStrings").ToList(); }
        }

        /// <summary>
        /// For example Cell(1, "tbTitle") is the title box of the second row.
        /// </summary>
        private TextBoxBase Cell(int row, string box)
        {
            return Field<TextBoxBase>(Rows[row], box);
        }

        /// <summary>
        /// Setting Text alone may not reach the model yet; WriteValue pushes it into the bound
        /// property at once, so a save or menu action that follows reads it. A box with no Text
        /// binding throws here.
        /// </summary>
        private static void Type(TextBoxBase box, string text)
        {
            box.Text = text;
            box.DataBindings["Text"].WriteValue();
        }

        /// <summary>A certificate as the journal starts one: its blank and reference number.</summary>
        private static Certificate New(int blankNo)
        {
            // The year's last digit, "123", then 40 plus the blank number in six digits: blank 7
            // with last digit d gives d123000047.
            return new Certificate
            {
                BlankNo = blankNo, ReferenceNo = (DateTime.Now.Year % 10) + "123" + (40 + blankNo).ToString("000000"),
                Issued = DateTime.Today, BelmevelInfo = "ТПП 123", BelmevelCity = "Москва"
            };
        }

        /// <summary>
        /// Saves through the same action the editor uses, then reloads by Id so the test holds the
        /// stored state with one goods item.
        /// </summary>
        private Certificate Saved(int blankNo, string sender = "ООО Зерно", string goods = "wheat")
        {
            Certificate c = New(blankNo);
            c.Sender = sender;
            c.Recipient = "Buyer Ltd";
            c.AddCertificateItem().Title = goods;
            new CertificateListAction().SaveCertificateFromEditor(c);
            return manager.getModelById(c.Id);
        }

        /// <summary>
        /// The mode goes straight to FrmEditor; these tests use 0 for new certificates, 1 for saved
        /// ones, 3 for a duplicate and 4 in ViewModeChangesNothing. The action is given the
        /// certificate and set before Show.
        /// </summary>
        private FrmEditor Open(uint mode, Certificate certificate)
        {
            CertificateListAction action = new CertificateListAction();
            action.setModel(certificate);
            editor = new FrmEditor(mode, certificate, journal) { currentAction = action };
            editor.Show();
            return editor;
        }

        /// <summary>Runs the journal's Онлайн command on the certificate; the editor it opens, if any, is the one tested.</summary>
        private List<string> Online(string item, Certificate certificate)
        {
            journal.Show();
            // Certificates the test saved directly only appear in the grid after a refresh.
            journal.RefreshList();
            DataGridView grid = (DataGridView)journal.Controls.Find("dgvCertificates", true).Single();
            // Single throws unless the grid lists the certificate exactly once.
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => ((Certificate)r.DataBoundItem).Id == certificate.Id).Cells[0];
            ToolStripDropDownButton online = (ToolStripDropDownButton)((ToolStrip)journal.Controls.Find("tsMain", true).Single()).Items["ddOnline"];
            List<string> texts = Ui.Run(online.DropDownItems[item].PerformClick);
            // An editor opened by the command becomes the tested one; if none opened, the previous
            // editor is kept, and more than one open FrmEditor makes SingleOrDefault throw.
            editor = Application.OpenForms.OfType<FrmEditor>().SingleOrDefault() ?? editor;
            return texts;
        }

        /// <summary>
        /// The button is a ToolStripButton field of the editor; onDialog acts on a dialog the click
        /// opens.
        /// </summary>
        private List<string> Press(string button, Action<Form> onDialog = null)
        {
            return Ui.Run(() => Field<ToolStripButton>(button).PerformClick(), onDialog);
        }

        /// <summary>Opens the box's menu, which must offer the item, then clicks it.</summary>
        private List<string> Menu(string box, string item, Action<Form> onDialog = null)
        {
            // Every box passed here uses this one menu, so which items show depends on the source
            // control set below.
            ContextMenuStrip menu = Field<ContextMenuStrip>("cmsContragent");
            // the source as a right click sets it (Mono's Show does not)
            typeof(ContextMenuStrip).GetMethod("SetSourceControl", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { Field<Control>(box) });
            menu.Show(Field<Control>(box), Point.Empty);
            // The item is looked up as a field of the editor, not inside the menu's item list.
            ToolStripMenuItem mi = Field<ToolStripMenuItem>(item);
            Assert.True(mi.Visible);
            menu.Close();
            return Ui.Run(() => mi.PerformClick(), onDialog);
        }

        private static void RowMenu(CertificateItemString row, string item, Action<Form> onDialog = null)
        {
            // Row menu items are fields of the row control, so the row is the reflection owner.
            Ui.Run(() => Field<ToolStripMenuItem>(row, item).PerformClick(), onDialog);
        }

        /// <summary>Chooses the row showing the text in a reference book.</summary>
        private static Action<Form> Choose(string grid, string column, string text)
        {
            // The returned callback runs on the reference book dialog the click opens.
            return d =>
            {
                DataGridView g = Field<DataGridView>(d, grid);
                // Matching uses text.Equals on the cell value, so a non-string value never
                // matches; Single throws on zero or several matching rows.
                g.CurrentCell = g.Rows.Cast<DataGridViewRow>().Single(r => text.Equals(r.Cells[column].Value)).Cells[column];
                Field<Button>(d, "btnChoose").PerformClick();
            };
        }

        /// <summary>Types the path into the open file dialog and opens it.</summary>
        private static Action<Form> PickFile(string path)
        {
            return d =>
            {
                // The first combo box that is not a drop-down list is taken as the file name box;
                // if there is none the dialog is left as it is.
                ComboBox fileName = d.Controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle != ComboBoxStyle.DropDownList);
                if (fileName != null)
                {
                    fileName.Text = path;
                    // The dialog must have an AcceptButton, or this throws.
                    d.AcceptButton.PerformClick();
                }
            };
        }

        private void PointAtServer()
        {
            // Port 0 lets the system pick a free port; the listener stops at once so Server can
            // bind the same number, though another process could take it in between.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new Server(port.ToString());
            server.Start();
            // Licence XML whose url is the loopback address and chosen port, stored as UTF-8
            // bytes.
            string xml = "<licence ARM=\"GRAIN\"><url>127.0.0.1:" + port + "</url><belmevelKey>key-123-3</belmevelKey><NumLocale>3</NumLocale>"
                + "<dateEnd>31.12.2099</dateEnd><belmevelName>ТПП 123</belmevelName><belmevelNumber>123</belmevelNumber></licence>";
            ArmIcod armIcod = new ArmIcod { Arm = db.Arm, Icod = Encoding.UTF8.GetBytes(xml), Created = DateTime.Now };
            // Removes earlier ArmIcod rows so the one saved next is the only one.
            db.Clear("ArmIcod");
            db.Execute(s => s.Save(armIcod));
            // The stored bytes are validated by ArmIcodManager and the result attached before the
            // record becomes the Arm's current one.
            armIcod.IcodInfo = ArmIcodManager.Instance.ValidateNewIcod(armIcod.Icod);
            db.Arm.ArmIcod = armIcod;
        }

        [Fact]
        public void NewCertificateFilledFromTheBooksAndSaved()
        {
            // Entries the editor's choose dialogs will list and the test then picks.
            db.Execute(s =>
            {
                s.Save(new Contragent(0) { Title = "ООО Зерно" });
                s.Save(new Ecod("мешок") { Code = 12 });
                s.Save(new Fcod { Type = 2, Code = "A", Description = "по договору 5" });
            });
            Open(0, New(7));
            Assert.EndsWith(". Новый сертификат.", editor.Text);
            Menu("tbSender", "mi_choose_sender", Choose("dgvContragents", "ColumnTitle", "ООО Зерно"));
            Type(Field<TextBoxBase>("tbRecipient"), "Buyer Ltd");
            // The add command must give exactly one text, holding the confirmation.
            Assert.Contains("Элемент добавлен в справочник", Menu("tbRecipient", "mi_add_recipient").Single());
            Menu("tbServiceMark", "mi_choose_servicemark", Choose("dgvFcod", "ColumnCode", "A"));
            // typed, with the focus left in the box
            Field<TextBoxBase>("tbRefNoNr").Text = "000077";
            Field<TextBoxBase>("tbExpert").Focus();
            Field<TextBoxBase>("tbExpert").Text = "Иванов";

            Type(Cell(0, "tbTitle"), "wheat");
            Type(Cell(0, "tbPackageCount"), "10");
            RowMenu(Rows[0], "mi_choose_packageType", Choose("dgvEcod", "ColumnTitle", "мешок"));
            // Rows go [wheat, empty], then barley in row 1, insert at row 1 gives [wheat, new,
            // barley], oats typed into row 1, and deleting row 2 leaves [wheat, oats], as the
            // saved items assert.
            RowMenu(Rows[0], "mi_ms_add");
            Type(Cell(1, "tbTitle"), "barley");
            RowMenu(Rows[1], "mi_ms_insert");
            Type(Cell(1, "tbTitle"), "oats");
            RowMenu(Rows[2], "mi_ms_delete");
            // Copies row 0's count down; with the package type chosen above every saved item reads
            // "10 мешок".
            RowMenu(Rows[0], "mi_filldown_packageCount");
            RowMenu(Rows[1], "mi_font_size_12");
            // One row's font command changes the weight box of every row.
            Assert.All(Rows, r => Assert.Equal(12f, Field<TextBoxBase>(r, "tbWeight").Font.Size));
            // the notes box is bound to nothing
            Field<TextBoxBase>("tbNotes").Text = "примечание";
            Field<TextBoxBase>("tbNotes").SelectAll();
            Menu("tbNotes", "mi_contragent_cut");
            Menu("tbNotes", "mi_contragent_font12");
            Assert.Equal(12f, Field<TextBoxBase>("tbNotes").Font.Size);
            // No texts means the save went through without messages.
            Assert.Empty(Press("btnSave"));

            Certificate saved = manager.GetByBlankNr(db.Arm, 7);
            Assert.Equal(new[] { "ООО Зерно", "Buyer Ltd", "по договору 5", "Иванов", "12", "000077" },
                new[] { saved.Sender, saved.Recipient, saved.SupportInfo, saved.Expert, saved.FSize6, saved.GetRefNoNr() });
            Assert.Equal(new[] { "wheat", "oats" }, saved.Items.Select(i => i.Title));
            Assert.All(saved.Items, i => Assert.Equal("10 мешок", i.PackageCount));
            Assert.True(ContragentManager.Instance.IsElementByTitleExists("Buyer Ltd", 1));
            // A save records its blank number in the Arm's LastBlankNr setting.
            Assert.Equal(7, db.Arm.ArmSettings.GetInt("LastBlankNr"));
            // A successful save closes the editor.
            Assert.True(editor.IsDisposed);
        }

        [Fact]
        public void EmptyRequiredFieldsAreMarkedAndTheSaveRefused()
        {
            Open(0, New(8));
            Assert.Contains("Не все данные заполнены правильно", Press("btnSave").Single());
            Assert.True(Field<ErrorProvider>("m_ErrorProvider").IsErrorControl(Field<Control>("tbSender")));
            // The empty required title cell is tinted this pink.
            Assert.Equal(Color.FromArgb(255, 192, 192), Cell(0, "tbTitle").BackColor);
            // A refused save stores nothing and keeps the editor open.
            Assert.Null(manager.GetByBlankNr(db.Arm, 8));
            Assert.True(editor.Visible);
        }

        private const string Wheat = "пшеница продовольственная третьего класса урожая прошлого года, насыпью в вагонах";

        [Fact]
        public void ExcelFileImportedIntoTheEditor()
        {
            string path = Path.Combine(Path.GetTempPath(), "editor-" + Guid.NewGuid() + ".xlsx");
            XSSFWorkbook book = new XSSFWorkbook();
            ISheet sheet = book.CreateSheet("1");
            // Sender in row index 1, recipient in row 5 and a goods row in row 10 across columns A
            // to E.
            sheet.CreateRow(1).CreateCell(0).SetCellValue("ООО Зерно");
            sheet.CreateRow(5).CreateCell(0).SetCellValue("Buyer Ltd");
            IRow row = sheet.CreateRow(10);
            string[] goods = { "1", "M1", "10 мешков", Wheat, "1000" };
            for (int col = 0; col < 5; col++)
            {
                row.CreateCell(col).SetCellValue(goods[col]);
            }
            // a title alone in column D, then a row with no cells
            sheet.CreateRow(11).CreateCell(3).SetCellValue("урожай 2024 года");
            // This row must not become goods, since only two titles are expected after the import.
            sheet.CreateRow(13).CreateCell(0).SetCellValue("12. Certification");
            using (FileStream file = File.Create(path))
            {
                book.Write(file);
            }
            Open(0, New(9));
            // The import gives exactly one text.
            Assert.Single(Press("btnExcel", PickFile(path)));
            Assert.Equal("ООО Зерно", Field<TextBoxBase>("tbSender").Text);
            Assert.Equal(new[] { Wheat, "урожай 2024 года" }, Rows.Select(r => Field<TextBoxBase>(r, "tbTitle").Text));
            // as tall as the title's three lines at the row's width
            Assert.Equal(MacroStringUtils.GetRichTextBoxHeight((RichTextBox)Cell(0, "tbTitle")), Rows[0].Height);
            Assert.Equal("10 мешков", Cell(0, "tbPackageCount").Text);
            // Importing keeps the editor's blank number.
            Assert.Equal(9, editor.currentCertificate.BlankNo);
        }

        [Fact]
        public void FileAttachedAndRemoved()
        {
            string path = Path.Combine(Path.GetTempPath(), "скан-" + Guid.NewGuid() + ".txt");
            File.WriteAllText(path, "скан акта");
            Certificate c = Saved(10);
            Open(1, c);
            // The upload's texts are not checked; PickFile answers the file dialog.
            Ui.Run(() => Field<Button>("btnUploadFile1").PerformClick(), PickFile(path));
            Type(Field<TextBoxBase>("rtbFileComment"), "акт экспертизы");
            Assert.Empty(Press("btnSave"));
            Certificate saved = manager.getModelById(c.Id);
            Assert.Equal(new[] { Path.GetFileName(path), "акт экспертизы" }, new[] { saved.FileName, saved.FileComment });
            // The chosen file is copied to the certificate's document path.
            Assert.Equal("скан акта", File.ReadAllText(CertificateManager.GetDocumentPath(saved)));

            Open(1, saved);
            Field<Button>("btnDeleteFile").PerformClick();
            Assert.Empty(Press("btnSave"));
            saved = manager.getModelById(c.Id);
            Assert.True(string.IsNullOrEmpty(saved.FileName) && string.IsNullOrEmpty(saved.FileComment));
            Assert.False(File.Exists(CertificateManager.GetDocumentPath(saved)));
            // The documents folder next to the executable is removed only if this test left it
            // empty.
            string documents = Path.GetDirectoryName(Application.ExecutablePath) + "\\documents";
            if (!Directory.EnumerateFileSystemEntries(documents).Any())
            {
                Directory.Delete(documents);
            }
        }

        [Fact]
        public void PreviewTabShowsTheReport()
        {
            Certificate c = New(11);
            c.Sender = "ООО Зерно";
            Open(0, c);
            Type(Cell(0, "tbTitle"), "wheat");
            // The second tab holds the preview, filled from the unsaved editor state.
            Field<TabControl>("tabControl1").SelectedIndex = 1;
            FastReport.Preview.PreviewControl preview = Field<FastReport.Preview.PreviewControl>("previewControl1");
            Assert.Contains("ООО Зерно", preview.PageText);
            Assert.Contains("wheat", preview.PageText);
            // the painted area holds every line
            Label page = Field<Label>(preview, "page");
            // The label's height less its padding must fit the measured text.
            Assert.True(page.ClientSize.Height - page.Padding.Vertical >= TextRenderer.MeasureText(page.Text, page.Font).Height);
        }

        [Fact]
        public void SimProjectImportedFromTheCentralDatabase()
        {
            // The server must run before the sync below so the project reaches it.
            PointAtServer();
            Certificate project = Saved(12, "ООО Проект", "ячмень");
            project.Status = (int)CertificateStatus.ISSUED;
            // The issued project is saved, then sent to the central database.
            new SynchronizationManager(db.Arm).DoSyncCertificate(new List<Certificate> { manager.SaveCertificate(project) });
            Certificate c = New(13);
            Open(0, c);
            Assert.Single(Press("btnSim", d =>
            {
                // The project is looked up by its reference number.
                Field<TextBox>(d, "tbProjectId").Text = project.ReferenceNo;
                Field<Button>(d, "btnOk").PerformClick();
            }));
            Assert.Equal("ООО Проект", Field<TextBoxBase>("tbSender").Text);
            Assert.Equal("ячмень", Cell(0, "tbTitle").Text);
            // The import keeps the new certificate's own blank and reference numbers.
            Assert.Equal(new object[] { 13, c.ReferenceNo }, new object[] { editor.currentCertificate.BlankNo, editor.currentCertificate.ReferenceNo });
        }

        [Fact]
        public void ViewModeChangesNothing()
        {
            // Three copies of the long title make one cell of several lines, whose row height is
            // then checked.
            Certificate c = Saved(14, goods: string.Join(" ", Enumerable.Repeat(Wheat, 3)));
            Open(4, c);
            Assert.Equal(MacroStringUtils.GetRichTextBoxHeight((RichTextBox)Cell(0, "tbTitle")), Rows[0].Height);
            Assert.False(Field<Control>("tbSender").Enabled || Field<Control>("tbBlankNr").Enabled || Cell(0, "tbTitle").Enabled);
            Assert.False(Field<ToolStripButton>("btnExcel").Available || Field<ToolStripButton>("btnSim").Available);
            Assert.Single(Rows);
            int changed = 0;
            editor.CertificateChanged += (s, e) => changed++;
            Assert.Empty(Press("btnSave"));
            // A save in view mode raises CertificateChanged once yet leaves the stored Modified
            // unchanged.
            Assert.Equal(1, changed);
            Assert.Equal(c.Modified, manager.getModelById(c.Id).Modified);
        }

        [Fact]
        public void DuplicateKeepsTheGoodsAndIsCreatedOnline()
        {
            PointAtServer();
            // The certificate is issued before its duplicate is requested.
            Certificate original = manager.DoIssue(Saved(15), "Петров", db.Arm);
            Certificate duplicate = manager.GetDuplicateCertificate(original.Id);
            Open(3, duplicate);
            // The box shows the number without the spaces Trim removes.
            Assert.Equal(duplicate.GetRefNoNr().Trim(), Field<TextBoxBase>("tbRefNoNr").Text);
            Assert.False(Field<Control>("tbSender").Enabled || Cell(0, "tbTitle").Enabled);
            Assert.True(Field<Control>("tbBlankNr").Enabled);
            Assert.False(Field<ToolStripButton>("btnExcel").Available || Field<ToolStripButton>("btnSim").Available);
            Assert.Empty(Press("btnSave"));
            Certificate duplicated = manager.getModelById(original.Id);
            Certificate saved = manager.GetByBlankNr(db.Arm, duplicate.BlankNo);
            Assert.NotEqual(original.ReferenceNo, saved.ReferenceNo);
            // The original becomes DUPLICATE and records the new reference number in HasDuplicate.
            Assert.Equal(new object[] { CertificateStatus.DUPLICATE, saved.ReferenceNo }, new object[] { duplicated.CertificateStatus, duplicated.HasDuplicate });
            // Sync is 1 after the duplicate is created online.
            Assert.Equal(new object[] { original.ReferenceNo, "wheat", 1u }, new object[] { saved.DuplicateFor, saved.Items.Single().Title, saved.Sync });
        }

        [Fact]
        public void OnlineEditSavesTheActButNoFile()
        {
            PointAtServer();
            Certificate c = Saved(16);
            // Editing online opens the editor with no texts shown.
            Assert.Empty(Online("miEditOnline", c));
            Assert.False(Field<Control>("btnUploadFile1").Enabled || Field<Control>("rtbFileComment").Enabled);
            Assert.True(Field<ToolStripButton>("btnExcel").Available);
            Field<CheckBox>("cbActNotPresent").Checked = false;
            Type(Field<TextBoxBase>("tbActNumber"), "А-17");
            Assert.Empty(Press("btnSave"));
            Certificate saved = manager.getModelById(c.Id);
            // ActDate is compared by date only, so its time of day does not matter.
            Assert.Equal(new object[] { 1u, "А-17", DateTime.Today }, new object[] { saved.ActPresent, saved.ActNumber, saved.ActDate.Value.Date });
            // and in the central database
            Assert.Equal(1u, saved.Sync);
            // The server logged one accepted save out of one.
            Assert.Contains(server.Log, l => l.StartsWith("POST /save 200 1 of 1"));
        }

        [Fact]
        public void OnlineRefusalsShowTheServersReasons()
        {
            PointAtServer();
            Certificate c = Saved(17);
            // A changed reference number, saved locally; the server's refusal is expected to name
            // it.
            c.ReferenceNo = "5999000017";
            new CertificateListAction().SaveCertificateFromEditor(c);
            string reason = "Регистрационный номер 5999000017 выдан не ТПП 123";
            Assert.Contains(reason, Online("miIssueOnline", c).Single());
            Online("miEditOnline", c);
            // The edit's save is refused with the same reason, keeping the editor open and Sync at
            // 0.
            Assert.Contains(reason, Press("btnSave").Single());
            Assert.True(editor.Visible);
            Assert.Equal(0u, manager.getModelById(c.Id).Sync);
        }

        [Fact]
        public void FileAttachedToANewCertificateKeepsItsId()
        {
            string path = Path.Combine(Path.GetTempPath(), "акт-" + Guid.NewGuid() + ".txt");
            File.WriteAllText(path, "акт");
            Certificate c = New(18);
            c.Arm = db.Arm;
            c.Sender = "ООО Зерно";
            c.Recipient = "Buyer Ltd";
            c.AddCertificateItem().Title = "wheat";
            Open(0, c);
            Press("btnUploadFile", d =>
            {
                Field<Label>(d, "lbChoosePath").Text = Path.GetFileName(path);
                // The private filePath is set directly, so no file dialog opens.
                d.GetType().GetField("filePath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(d, path);
                Field<RichTextBox>(d, "tbFileComment").Text = "Фитосанитарный сертификат, копия";
                Field<Button>(d, "btnSave").PerformClick();
            });
            // The upload itself has already stored the certificate under blank 18.
            Certificate saved = manager.GetByBlankNr(db.Arm, 18);
            Assert.Equal("акт", File.ReadAllText(CertificateManager.GetDocumentPath(saved)));
            // and kept by the editor's save
            Assert.Empty(Press("btnSave"));
            saved = manager.GetByBlankNr(db.Arm, 18);
            Assert.Equal(new[] { Path.GetFileName(path), "Фитосанитарный сертификат, копия" }, new[] { saved.FileName, saved.FileComment });
            // Removes the copied document so the documents folder is left as before.
            File.Delete(CertificateManager.GetDocumentPath(saved));
        }
    }
}
