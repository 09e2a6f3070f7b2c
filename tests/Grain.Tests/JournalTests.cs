/*
 * Exercises the certificate journal window end to end against the shared database fixture. Each
 * test saves drafts through the list action, opens the journal form, and drives its buttons and
 * tool strip by control name. It then checks stored statuses through the certificate manager. The
 * constructor empties the certificate tables, sets the reference number range 40..49 and installs
 * a fresh current user. Dispose closes the form and puts the previous user back. Every command
 * first selects the grid row of a blank number, and dialogs raised by the click come back as text
 * for assertions.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Grain.action;
using JalvaTor.Grain.Forms.certificate;
using JalvaTor.Grain.Forms.editor;
using JalvaTor.Grain.manager;
using JalvaTor.Grain.models;
using Xunit;

namespace JalvaTor.Grain.Tests
{
    /// <summary>
    /// Tests in one xUnit collection share the database fixture and never run in parallel, so the
    /// tables cleared here belong to this test alone.
    /// </summary>
    [Collection("db")]
    public class JournalTests : IDisposable
    {
        private readonly CertificateManager manager = CertificateManager.Instance;
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the user in place
        /// before the constructor swaps in petrov; Dispose restores it.
        /// </summary>
        private readonly UserProfile previousUser = GlobalContextService.GetCurrentUser();
        private readonly UserProfile user;
        private readonly Database db;
        private FrmCertificates form;

        public JournalTests(Database db)
        {
            this.db = db;
            // xUnit builds a new instance for each test, so both tables are emptied before every
            // test.
            db.Clear("CertificateSearch", "Certificate");
            // With ReferBlankNr off, New offers no blank number, as the editor test checks first;
            // the 40..49 range holds the reference numbers Draft builds.
            db.Arm.ArmSettings.SetBool("ReferBlankNr", false);
            db.Arm.ArmSettings.SetInt("ReferenceNrStart", 40);
            db.Arm.ArmSettings.SetInt("ReferenceNrEnd", 49);
            user = new UserProfile { Arm = db.Arm, Login = "petrov" };
            GlobalContextService.SetCurrentUser(user);
            Ui.Init();
        }

        public void Dispose()
        {
            if (form != null)
            {
                form.Close();
                form.Dispose();
            }
            GlobalContextService.SetCurrentUser(previousUser);
        }

        /// <summary>
        /// Saves through the list action and returns the model the action holds afterwards, which
        /// carries the stored Id. The reference number is the year's last digit, then 123, then 40
        /// plus the blank number in six digits: blank 3 in a year ending in 6 gives 6123000043,
        /// inside 40..49.
        /// </summary>
        private Certificate Draft(int blankNo, string sender = "ООО Зерно", string goods = "wheat")
        {
            Certificate c = new Certificate
            {
                BlankNo = blankNo, ReferenceNo = (DateTime.Now.Year % 10) + "123" + (40 + blankNo).ToString("000000"),
                Sender = sender, Recipient = "Buyer Ltd", Expert = "Иванов", SupportInfo = "",
                BelmevelCity = "Москва", BelmevelInfo = "ТПП", Issued = DateTime.Today
            };
            // The single item line carries the goods title that the search and report tests look
            // for.
            c.AddCertificateItem().Title = goods;
            CertificateListAction action = new CertificateListAction();
            action.SaveCertificateFromEditor(c);
            return action.getModel();
        }

        private void Open()
        {
            form = new FrmCertificates();
            form.Show();
        }

        private T Find<T>(string name) where T : Control
        {
            // Searches nested controls as well; Single throws when the name is absent or repeated,
            // so a renamed control fails the test at the lookup.
            return (T)form.Controls.Find(name, true).Single();
        }

        private DataGridView Grid
        {
            get { return Find<DataGridView>("dgvCertificates"); }
        }

        /// <summary>
        /// Selects the row of the blank and runs the journal's command on it; returns the texts
        /// of the dialogs it showed.
        /// </summary>
        private string Command(string name, int blankNo, Action<Form> onDialog = null)
        {
            // Moving CurrentCell moves the current row that the journal commands act on; Single
            // fails unless exactly one listed row has this blank number.
            Grid.CurrentCell = Grid.Rows.Cast<DataGridViewRow>().Single(r => ((Certificate)r.DataBoundItem).BlankNo == blankNo).Cells[0];
            ToolStripItem item = Find<ToolStrip>("tsMain").Items.Find(name, true).Single();
            // Ui.Run performs the click and hands any dialog to onDialog. The texts it returns are
            // joined with newlines, so one Contains check covers every dialog.
            return string.Join("\n", Ui.Run(item.PerformClick, onDialog));
        }

        private CertificateStatus Status(int id)
        {
            return manager.getModelById(id).CertificateStatus;
        }

        [Fact]
        public void ListsAPageAndMovesToTheNext()
        {
            // Set before Open, so the first listing holds two of the three drafts and the second
            // page holds the remaining one.
            user.UserSettings.ItemCountOnPage = 2;
            Draft(1);
            Draft(2);
            Draft(3);
            Open();
            Assert.Equal(2, Grid.Rows.Count);
            Find<Button>("btnNext").PerformClick();
            Assert.Single(Grid.Rows.Cast<DataGridViewRow>());
            Assert.Equal("Страница 2 из 2, всего 3", Find<Label>("lbPage").Text);

            user.UserSettings.ItemCountOnPage = 50;
            // The handler is called directly to reload with the new page size; at 50 per page all
            // three drafts fit on one page.
            form.OnItemCountChange(null, EventArgs.Empty);
            Assert.Equal(3, Grid.Rows.Count);
        }

        [Fact]
        public void SearchNarrowsTheList()
        {
            Draft(1, "ООО Зерно", "wheat");
            Draft(2, "ЗАО Мука", "barley");
            Open();
            // The filter is typed in lower case against a mixed-case sender, and later in upper
            // case against lower-case goods, so both matches ignore case.
            Find<TextBox>("tbSender").Text = "мука";
            Find<Button>("btnSearch").PerformClick();
            Assert.Equal(2, ((Certificate)Grid.Rows.Cast<DataGridViewRow>().Single().DataBoundItem).BlankNo);

            // Clear resets the sender box; with мука still in it, draft 1, whose sender differs,
            // could not be the single match.
            Find<Button>("btnClear").PerformClick();
            Find<TextBox>("tbGoods").Text = "WHEAT";
            Find<Button>("btnSearch").PerformClick();
            Assert.Equal(1, ((Certificate)Grid.Rows.Cast<DataGridViewRow>().Single().DataBoundItem).BlankNo);
        }

        [Fact]
        public void IssueReturnCancelAndCorruptFromTheJournal()
        {
            Certificate first = Draft(1);
            Certificate second = Draft(2);
            Open();
            Command("btnIssue", 1);
            Certificate issued = manager.getModelById(first.Id);
            Assert.Equal(CertificateStatus.ISSUED, issued.CertificateStatus);
            Assert.Equal("petrov", issued.IssueExpert);
            // The current row is painted with the issued certificate's colour, which shows the
            // grid was refreshed with the new status.
            Assert.Equal(issued.CertificateColor, Grid.CurrentRow.DefaultCellStyle.BackColor);

            // Blank 1 is issued and returned to DOCUMENT, so the cancel is refused with a message,
            // and corrupt then marks it CORRUPTED.
            Command("btnIssueReturn", 1);
            Assert.Equal(CertificateStatus.DOCUMENT, Status(first.Id));
            Assert.Contains("Аннулировать можно только выданный сертификат", Command("btnCancel", 1));
            Command("btnCorrupt", 1);
            Assert.Equal(CertificateStatus.CORRUPTED, Status(first.Id));

            // Blank 2 is issued first, so its cancel is accepted and records the current user as
            // modifier.
            Command("btnIssue", 2);
            Command("btnCancel", 2);
            Certificate canceled = manager.getModelById(second.Id);
            Assert.Equal(CertificateStatus.CANCELED, canceled.CertificateStatus);
            Assert.Equal("petrov", canceled.ModifierExpert);
        }

        [Fact]
        public void DuplicateReplacementAndDeleteFromTheJournal()
        {
            // Issued through the manager, not the journal, because the duplicate and replace
            // commands start from issued certificates.
            Certificate first = manager.DoIssue(Draft(1), "petrov", GlobalContextService.GetCurrentArm());
            Certificate second = manager.DoIssue(Draft(2), "petrov", GlobalContextService.GetCurrentArm());
            Certificate draft = Draft(3);
            Open();
            Command("btnDuplicate", 1);
            Assert.Equal(CertificateStatus.DUPLICATE, Status(first.Id));
            // The duplicate is expected on blank 4, the one after the three saved blanks, and it
            // points back to the original by reference number.
            Assert.Equal(first.ReferenceNo, manager.GetByBlankNr(first.Arm, 4).DuplicateFor);

            Command("btnReplace", 2);
            Assert.Equal(CertificateStatus.REPLACED, Status(second.Id));
            // The original's ReplacedBy holds the replacement's reference number, which is used to
            // load the replacement.
            Certificate replacement = manager.GetCertificateByRefNo(manager.getModelById(second.Id).ReplacedBy);
            Assert.Equal("Выдан взамен сертификата " + second.ReferenceNo, replacement.SupportInfo);

            // The confirmation is answered No first, keeping the draft, then Yes, removing it.
            // Four rows remain: the two originals, the duplicate and the replacement.
            Command("btnDelete", 3, f => f.DialogResult = DialogResult.No);
            Assert.NotNull(manager.getModelById(draft.Id));
            Command("btnDelete", 3, f => f.DialogResult = DialogResult.Yes);
            Assert.Null(manager.getModelById(draft.Id));
            Assert.Equal(4, Grid.Rows.Count);
        }

        /// <summary>
        /// The editor the command opened, its mode and its certificate; the editor is closed.
        /// </summary>
        private Tuple<uint, Certificate> Editor(string command, int blankNo)
        {
            Command(command, blankNo);
            // The command leaves one FrmEditor open; Single fails if none or several are open.
            FrmEditor editor = Application.OpenForms.OfType<FrmEditor>().Single();
            // Tag holds the editor's mode as a uint: these tests expect 0 for New, 1 for Edit and
            // 4 for View.
            Tuple<uint, Certificate> opened = Tuple.Create((uint)editor.Tag, editor.currentAction.getModel());
            editor.Close();
            editor.Dispose();
            return opened;
        }

        [Fact]
        public void EditorOpensFromTheJournalInItsModes()
        {
            Certificate draft = Draft(1);
            Open();
            // the settings offer no blank number, then the next one
            Assert.Equal(0, Editor("btnNew", 1).Item2.BlankNo);
            // With ReferBlankNr on, New offers the next blank, 2 after draft 1, and the reference
            // number 40 + 2 = 42 in the year digit plus 123 form.
            db.Arm.ArmSettings.SetBool("ReferBlankNr", true);
            Tuple<uint, Certificate> created = Editor("btnNew", 1);
            Assert.Equal(0u, created.Item1);
            // An Id of 0 marks a certificate the editor has not saved.
            Assert.Equal(0, created.Item2.Id);
            Assert.Equal(2, created.Item2.BlankNo);
            Assert.Equal((DateTime.Now.Year % 10) + "123000042", created.Item2.ReferenceNo);
            Tuple<uint, Certificate> edited = Editor("btnEdit", 1);
            Assert.Equal(1u, edited.Item1);
            Assert.Equal(draft.Id, edited.Item2.Id);
            Assert.Equal(4u, Editor("btnView", 1).Item1);
        }

        [Fact]
        public void ReportCarriesTheCertificateFields()
        {
            Certificate c = Draft(7, "ООО Зерно", "пшеница");
            Open();
            // Prepares the report without showing it, so its values and rows can be read. BlankNo
            // is padded to seven digits (7 gives 0000007), and Issued uses dd.MM.yyyy.
            FastReport.Report report = form.PrepareCertificatePrint(manager.getModelById(c.Id));
            Assert.Equal("ООО Зерно", report.GetValue("Sender"));
            Assert.Equal("Buyer Ltd", report.GetValue("Recipient"));
            Assert.Equal("0000007", report.GetValue("BlankNo"));
            Assert.Equal(c.ReferenceNo, report.GetValue("ReferenceNo"));
            Assert.Equal(DateTime.Today.ToString("dd.MM.yyyy"), report.GetValue("Issued"));
            // Column 3 of the single report row holds the goods title.
            Assert.Equal("пшеница", report.Rows.Single()[3]);

            // A preview control lets Show render the pages in memory, so their text can be
            // searched.
            report.Preview = new FastReport.Preview.PreviewControl();
            report.Show();
            Assert.Contains("ООО Зерно", report.Preview.PageText);
        }
    }
}
