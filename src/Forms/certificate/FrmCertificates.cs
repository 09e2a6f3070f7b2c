/*
 * Shows the workstation's certificates a page at a time through one CertificateListAction, which
 * holds the search expressions, the sort, the page size and the current page, while
 * ICertificateManager carries out the workflow commands. Every change to the list goes through
 * Page: it runs one query step on the action, binds the grid to a copy of the action's List,
 * colours the rows, restores the selection and updates the pager. Commands reload the selected
 * certificate by Id before acting and re-read the page afterwards, on success and on error alike.
 * Editors opened from here get their own action and report saves back through
 * OnCertificateChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Grain.action;
using JalvaTor.Grain.Forms.editor;
using JalvaTor.Grain.Forms.messages;
using JalvaTor.Grain.manager;
using JalvaTor.Grain.models;
using JalvaTor.Grain.util.helper;

namespace JalvaTor.Grain.Forms.certificate
{
    /// <summary>
    /// The journal of the workstation's certificates: a page of them sorted by a column and
    /// coloured by status, a search, the workflow commands on the selected one (also online) and
    /// the printed form of a certificate.
    /// </summary>
    public class FrmCertificates : Form
    {
        /// <summary>
        /// Used for generating new reference numbers, and for a replacement when the certificate
        /// has no IssuedIn.
        /// </summary>
        private const string DefaultCountry = "RUSSIAN FEDERATION";
        /// <summary>
        /// Shared by replacement creation and the printed form so the wording is the same in both.
        /// </summary>
        private const string ReplacementLabel = "Выдан взамен сертификата";

        /// <summary>
        /// Parallel to StatusNames: index i of one matches index i of the other. The status combo
        /// box lists the names after a leading "Все" item, so combo index k stands for
        /// Statuses[k-1]. Changing one array requires changing the other.
        /// </summary>
        private static readonly CertificateStatus[] Statuses =
        {
            CertificateStatus.DOCUMENT, CertificateStatus.ISSUED, CertificateStatus.CANCELED,
            CertificateStatus.CORRUPTED, CertificateStatus.DUPLICATE, CertificateStatus.REPLACED
        };
        private static readonly string[] StatusNames = { "Оформляется", "Выдан", "Аннулирован", "Испорчен", "Выдан дубликат", "Заменён" };

        /// <summary>
        /// The journal's only action; search values, sort and paging live here between calls.
        /// </summary>
        private readonly CertificateListAction currentAction = new CertificateListAction();
        private readonly ICertificateManager currentManager = CertificateManager.Instance;

        private readonly ToolStrip tsMain = new ToolStrip { Name = "tsMain" };
        private readonly FlowLayoutPanel pnlSearch = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(3) };
        private readonly DateTimePicker dtCreatedFrom = Date("dtCreatedFrom");
        private readonly DateTimePicker dtCreatedTo = Date("dtCreatedTo");
        private readonly TextBox tbBlankNo = Box("tbBlankNo", 70);
        private readonly TextBox tbRefYear = Box("tbRefYear", 25);
        private readonly TextBox tbRefBelmevelNr = Box("tbRefBelmevelNr", 40);
        private readonly TextBox tbRefNr = Box("tbRefNr", 70);
        private readonly TextBox tbSender = Box("tbSender", 150);
        private readonly TextBox tbRecipient = Box("tbRecipient", 150);
        private readonly TextBox tbGoods = Box("tbGoods", 150);
        private readonly ComboBox cbStatus = new ComboBox { Name = "cbStatus", DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 };
        /// <summary>
        /// AutoGenerateColumns is off, so only the columns added in InitGrid appear even though a
        /// Certificate has more properties.
        /// </summary>
        private readonly DataGridView dgvCertificates = new DataGridView
        {
            Name = "dgvCertificates",
            Dock = DockStyle.Fill,
            AutoGenerateColumns = false,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            MultiSelect = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            ShowCellErrors = false,
            ShowRowErrors = false,
            RowHeadersWidth = 25
        };
        private readonly Label lbPage = new Label { Name = "lbPage", AutoSize = true, Margin = new Padding(6, 8, 6, 0) };
        private readonly Button btnFirst = PagerButton("btnFirst", "<<");
        private readonly Button btnPrev = PagerButton("btnPrev", "<");
        private readonly Button btnNext = PagerButton("btnNext", ">");
        private readonly Button btnLast = PagerButton("btnLast", ">>");

        public FrmCertificates()
        {
            Text = "Журнал сертификатов";
            Size = new Size(1100, 650);
            InitToolbar();
            InitSearch();
            InitGrid();
            FlowLayoutPanel pnlPager = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            pnlPager.Controls.AddRange(new Control[] { btnFirst, btnPrev, lbPage, btnNext, btnLast });
            // Each pager button hands one of the action's methods to Page as its step, so a
            // failure while paging is caught and shown there.
            btnFirst.Click += (s, e) => Page(currentAction.first);
            btnPrev.Click += (s, e) => Page(currentAction.prev);
            btnNext.Click += (s, e) => Page(currentAction.next);
            btnLast.Click += (s, e) => Page(currentAction.last);
            // Docking goes from the last added control: toolbar on top, search under it.
            Controls.Add(dgvCertificates);
            Controls.Add(pnlPager);
            Controls.Add(pnlSearch);
            Controls.Add(tsMain);
            // Makes sender and recipient matching case-insensitive once, before the first query;
            // later searches only change the values.
            foreach (string name in new[] { "Sender", "Recipient" })
            {
                currentAction.getExpression(name).IgnoreCase = true;
            }
            // The page size must be on the action before the first find, or the first page would
            // not use the user's setting.
            currentAction.RowCount = PageSize();
            Page(currentAction.find);
        }

        public CertificateListAction CurrentAction
        {
            get { return currentAction; }
        }

        /// <summary>The certificate of the current row as listed (its goods not loaded).</summary>
        public Certificate SelectedCertificate
        {
            // The bound item is the Certificate from the list Page bound; this is null when the
            // grid has no current row.
            get { return dgvCertificates.CurrentRow == null ? null : dgvCertificates.CurrentRow.DataBoundItem as Certificate; }
        }

        #region Building the form

        private static DateTimePicker Date(string name)
        {
            // With the check box shown and unchecked, the picker still holds a date, but Search
            // treats it as no bound until the user ticks it.
            return new DateTimePicker { Name = name, Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false, Width = 110 };
        }

        private static TextBox Box(string name, int width)
        {
            return new TextBox { Name = name, Width = width };
        }

        private static Button PagerButton(string name, string text)
        {
            return new Button { Name = name, Text = text, Width = 35 };
        }

        private ToolStripItem Command(string name, string text, EventHandler click)
        {
            ToolStripButton button = new ToolStripButton(text) { Name = name };
            button.Click += click;
            return button;
        }

        private void InitToolbar()
        {
            // The online commands pass the certificate's current status as their last argument;
            // editing opens the editor in mode 2, and duplicating opens it in mode 3 on the
            // duplicate the manager builds.
            ToolStripDropDownButton online = new ToolStripDropDownButton("Онлайн") { Name = "ddOnline" };
            online.DropDownItems.AddRange(new ToolStripItem[]
            {
                new ToolStripMenuItem("Выдать", null, (s, e) => Run(c => currentManager.DoIssueOnline(c, Expert(), CurrentArm(), c.CertificateStatus)), "miIssueOnline"),
                new ToolStripMenuItem("Вернуть из выданных", null, (s, e) => Run(c => currentManager.DoIssueReturnOnline(c, Expert(), CurrentArm(), c.CertificateStatus)), "miIssueReturnOnline"),
                new ToolStripMenuItem("Аннулировать", null, (s, e) => Run(c => currentManager.DoCancelOnline(c, Expert(), CurrentArm(), c.CertificateStatus)), "miCancelOnline"),
                new ToolStripMenuItem("Испорчен", null, (s, e) => Run(c => currentManager.DoCorruptOnline(c, Expert(), CurrentArm(), c.CertificateStatus)), "miCorruptOnline"),
                new ToolStripMenuItem("Изменить", null, (s, e) => Run(c => OpenEditor(2, c)), "miEditOnline"),
                new ToolStripMenuItem("Дубликат", null, (s, e) => Run(c => OpenEditor(3, currentManager.GetDuplicateCertificate(c.Id))), "miDuplicateOnline")
            });
            // Every command but Refresh and New goes through Run and needs a selected row; New
            // goes through Try because it needs none. Lambdas that have no result of their own
            // return the certificate so they fit Run's delegate type.
            tsMain.Items.AddRange(new[]
            {
                Command("btnRefresh", "Обновить", (s, e) => RefreshList()),
                new ToolStripSeparator(),
                Command("btnNew", "Новый", (s, e) => Try(() => OpenEditor(0, NewCertificate()))),
                Command("btnEdit", "Изменить", (s, e) => Run(c => OpenEditor(1, c))),
                Command("btnView", "Открыть", (s, e) => Run(c => OpenEditor(4, c))),
                new ToolStripSeparator(),
                Command("btnIssue", "Выдать", (s, e) => Run(c => currentManager.DoIssue(c, Expert(), CurrentArm()))),
                Command("btnIssueReturn", "Вернуть из выданных", (s, e) => Run(c => currentManager.DoIssueReturn(c, Expert(), CurrentArm()))),
                Command("btnCancel", "Аннулировать", (s, e) => Run(c => currentManager.DoCancel(c, Expert(), CurrentArm()))),
                Command("btnCorrupt", "Испорчен", (s, e) => Run(c => currentManager.DoCorrupt(c, Expert(), CurrentArm()))),
                new ToolStripSeparator(),
                Command("btnDuplicate", "Дубликат", (s, e) => Run(c => currentManager.CreateDuplicateCertificate(currentManager.GetDuplicateCertificate(c.Id)))),
                Command("btnReplace", "Замена", (s, e) => Run(Replace)),
                Command("btnDelete", "Удалить", (s, e) => Run(Delete)),
                new ToolStripSeparator(),
                Command("btnPreview", "Просмотр", (s, e) => Run(c => { PrepareCertificatePrint(c).Show(); return c; })),
                online
            });
        }

        private void InitSearch()
        {
            cbStatus.Items.Add("Все");
            cbStatus.Items.AddRange(StatusNames);
            // Index 0, "Все", is the no-filter choice that Search turns into null.
            cbStatus.SelectedIndex = 0;
            Button btnSearch = new Button { Name = "btnSearch", Text = "Найти", AutoSize = true };
            Button btnClear = new Button { Name = "btnClear", Text = "Сбросить", AutoSize = true };
            btnSearch.Click += (s, e) => Search();
            btnClear.Click += (s, e) => ClearSearch();
            AddSearch("Создан с", dtCreatedFrom);
            AddSearch("по", dtCreatedTo);
            AddSearch("№ бланка", tbBlankNo);
            AddSearch("Рег. номер: год", tbRefYear);
            AddSearch("ТПП", tbRefBelmevelNr);
            AddSearch("номер", tbRefNr);
            AddSearch("Грузоотправитель", tbSender);
            AddSearch("Грузополучатель", tbRecipient);
            AddSearch("Товар", tbGoods);
            AddSearch("Статус", cbStatus);
            pnlSearch.Controls.AddRange(new Control[] { btnSearch, btnClear });
            // Pressing Enter in any search field runs the search.
            AcceptButton = btnSearch;
        }

        private void AddSearch(string caption, Control control)
        {
            pnlSearch.Controls.Add(new Label { Text = caption, AutoSize = true, Margin = new Padding(6, 6, 0, 0) });
            pnlSearch.Controls.Add(control);
        }

        private void InitGrid()
        {
            AddColumn("BlankNo", "№ бланка", 70, null);
            AddColumn("ReferenceNo", "Рег. номер", 90, null);
            AddColumn("Status", "Статус", 100, null);
            AddColumn("Created", "Создан", 80, "dd.MM.yyyy");
            AddColumn("Issued", "Выдан", 80, "dd.MM.yyyy");
            AddColumn("Sender", "Грузоотправитель", 220, null);
            AddColumn("Recipient", "Грузополучатель", 220, null);
            AddColumn("Expert", "Эксперт", 120, null);
            UserProfile user = GlobalContextService.GetCurrentUser();
            // A size of zero or less keeps the grid's default font.
            if (user != null && user.UserSettings.GridFontSize > 0)
            {
                dgvCertificates.Font = new Font(dgvCertificates.Font.FontFamily, user.UserSettings.GridFontSize);
            }
            dgvCertificates.ColumnHeaderMouseClick += dgvCertificates_ColumnHeaderMouseClick;
            dgvCertificates.CellFormatting += dgvCertificates_CellFormatting;
        }

        private void AddColumn(string property, string header, int width, string format)
        {
            // Programmatic sort mode stops the grid from sorting the bound list on its own; header
            // clicks go to the action instead, and the arrow glyph is set by code.
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn
            {
                Name = property,
                DataPropertyName = property,
                HeaderText = header,
                Width = width,
                SortMode = DataGridViewColumnSortMode.Programmatic
            };
            // A null format leaves a column's values as they are; only the two date columns get
            // dd.MM.yyyy.
            column.DefaultCellStyle.Format = format;
            dgvCertificates.Columns.Add(column);
        }

        #endregion

        #region List

        /// <summary>
        /// Rows on a page as the current user set them.
        /// </summary>
        private static int PageSize()
        {
            UserProfile user = GlobalContextService.GetCurrentUser();
            // Falls back to 50 rows when there is no user or the setting is zero or negative; a
            // setting of 20 gives 20.
            return user == null || user.UserSettings.ItemCountOnPage <= 0 ? 50 : user.UserSettings.ItemCountOnPage;
        }

        /// <summary>
        /// Runs the query step, then shows its page with the row of the same certificate current
        /// again when it is still there.
        /// </summary>
        private void Page(Action load)
        {
            // Taken before the step because rebinding the grid resets its current row.
            Certificate selected = SelectedCertificate;
            try
            {
                load();
            }
            catch (Exception ex)
            {
                // On failure nothing is rebound, so the grid and pager keep showing the previous
                // page.
                ErrorMessage.ShowAndLog("error_certificate_list", ex);
                return;
            }
            // Each call binds a new list built from the action's rows, so the grid gets a fresh
            // data source even if the action returns the same list object.
            dgvCertificates.DataSource = new List<Certificate>(currentAction.List);
            foreach (DataGridViewRow row in dgvCertificates.Rows)
            {
                Certificate certificate = (Certificate)row.DataBoundItem;
                row.DefaultCellStyle.BackColor = certificate.CertificateColor;
                // The selection is matched by Id, so a reload that returns new objects still finds
                // the same certificate; if it is gone, the grid's default current row stays.
                if (selected != null && certificate.Id == selected.Id)
                {
                    dgvCertificates.CurrentCell = row.Cells[0];
                }
            }
            // First and Prev share hasPrev, and Next and Last share hasNext, so both buttons at an
            // end of the list are disabled together.
            btnFirst.Enabled = btnPrev.Enabled = currentAction.getScroller().hasPrev();
            btnNext.Enabled = btnLast.Enabled = currentAction.getScroller().hasNext();
            lbPage.Text = string.Format("Страница {0} из {1}, всего {2}", currentAction.getPage(), currentAction.getPageAmount(), currentAction.getAllRowCount());
        }

        /// <summary>
        /// Reads the current page again.
        /// </summary>
        public void RefreshList()
        {
            // Setting the page to its own number re-runs the query for that page, keeping the
            // search values and sort.
            Page(() => currentAction.setPage(currentAction.getPage()));
        }

        /// <summary>
        /// The editor's CertificateChanged: a certificate was saved.
        /// </summary>
        public void OnCertificateChanged(object sender, EventArgs e)
        {
            RefreshList();
        }

        /// <summary>
        /// FrmSettings' ItemCountChange: the user's page size changed, so the list starts again.
        /// </summary>
        public void OnItemCountChange(object sender, EventArgs e)
        {
            // Restarts with find instead of re-reading the page, because with a different page
            // size the same page number covers different rows.
            currentAction.RowCount = PageSize();
            Page(currentAction.find);
        }

        private void dgvCertificates_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn column = dgvCertificates.Columns[e.ColumnIndex];
            // The action gets the column's property name and decides the direction itself.
            Page(() => currentAction.sort(column.DataPropertyName));
            // All arrows are cleared, then the clicked column's arrow is read back from the
            // action's sort field, so the arrow shows the action's direction and does not just
            // flip locally.
            foreach (DataGridViewColumn c in dgvCertificates.Columns)
            {
                c.HeaderCell.SortGlyphDirection = SortOrder.None;
            }
            column.HeaderCell.SortGlyphDirection = currentAction.getSortField(column.DataPropertyName).isAsc() ? SortOrder.Ascending : SortOrder.Descending;
        }

        private void dgvCertificates_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            string property = dgvCertificates.Columns[e.ColumnIndex].DataPropertyName;
            // The cell holds the stored int. It is turned into a CertificateStatus, and that
            // status's position in Statuses picks the name; a status not among the six shows as
            // the number itself.
            if (property == "Status" && e.Value is int)
            {
                int index = Array.IndexOf(Statuses, ExtentionCertificateStatus.GetStatusByValue((int)e.Value));
                e.Value = index < 0 ? e.Value.ToString() : StatusNames[index];
                // Marking the value formatted stops the grid from applying the column's own
                // formatting to the name.
                e.FormattingApplied = true;
            }
            else if (property == "Issued" && e.Value is DateTime && (DateTime)e.Value == DateTime.MinValue)
            {
                // DateTime.MinValue stands for a certificate that has not been issued, so the cell
                // is shown blank instead of a date.
                e.Value = string.Empty;
                e.FormattingApplied = true;
            }
        }

        #endregion

        #region Search

        private void Search()
        {
            int blankNo;
            // An unchecked picker sets its bound to null; Date drops the time so the day is
            // compared whole.
            Set("CreatedFrom", dtCreatedFrom.Checked ? (object)dtCreatedFrom.Value.Date : null);
            Set("CreatedTo", dtCreatedTo.Checked ? (object)dtCreatedTo.Value.Date : null);
            // Text that is not a whole number, such as an empty box or "12a", clears the blank
            // filter instead of failing.
            Set("BlankNo", int.TryParse(tbBlankNo.Text.Trim(), out blankNo) ? (object)blankNo : null);
            Set("RefYear", tbRefYear.Text);
            Set("RefNoBelmevelNr", tbRefBelmevelNr.Text);
            Set("RefNoNr", tbRefNr.Text);
            Set("Sender", tbSender.Text);
            Set("Recipient", tbRecipient.Text);
            // Filters by the title of the certificate's goods through the item path.
            Set("CertificateItem.Title", tbGoods.Text);
            // Maps the combo position to the stored int; for example, index 2 gives Statuses[1],
            // ISSUED, while index 0 gives null.
            Set("Status", cbStatus.SelectedIndex > 0 ? (object)(int)Statuses[cbStatus.SelectedIndex - 1] : null);
            // find starts the query again with the new values instead of keeping the old page
            // number.
            Page(currentAction.find);
        }

        private void Set(string expression, object value)
        {
            currentAction.getExpression(expression).ExpValue = value;
        }

        private void ClearSearch()
        {
            // Resets every control and then runs Search, so the cleared values also reach the
            // expressions and the list reloads.
            dtCreatedFrom.Checked = dtCreatedTo.Checked = false;
            foreach (TextBox box in new[] { tbBlankNo, tbRefYear, tbRefBelmevelNr, tbRefNr, tbSender, tbRecipient, tbGoods })
            {
                box.Text = string.Empty;
            }
            cbStatus.SelectedIndex = 0;
            Search();
        }

        #endregion

        #region Commands

        private static string Expert()
        {
            UserProfile user = GlobalContextService.GetCurrentUser();
            // The current user's login, or null when no user is set.
            return user == null ? null : user.Login;
        }

        private static Arm CurrentArm()
        {
            return GlobalContextService.GetCurrentArm();
        }

        /// <summary>
        /// Runs the command on the stored state of the selected certificate, shows its error, if
        /// any, and reads the page again.
        /// </summary>
        private void Run(Func<Certificate, Certificate> command)
        {
            Certificate selected = SelectedCertificate;
            // With no selected row, nothing runs and the page is not re-read.
            if (selected == null)
            {
                return;
            }
            Try(() =>
            {
                // Reloaded by Id so the command works on the stored certificate and not on the row
                // the grid showed.
                Certificate certificate = currentManager.getModelById(selected.Id);
                if (certificate == null)
                {
                    // A certificate that no longer exists gets a message; Try still re-reads the
                    // page, which drops that row.
                    ErrorMessage.Show("message_error", "error_certificate_notfound");
                }
                else
                {
                    // The command's result is ignored; only its side effects and the later refresh
                    // matter.
                    command(certificate);
                }
            });
        }

        /// <summary>
        /// Runs the work, shows its error, if any, and reads the page again.
        /// </summary>
        private void Try(Action work)
        {
            try
            {
                work();
            }
            catch (AppException ex)
            {
                // An AppException's Message is passed as the message to show; any other exception
                // gets the generic certificate-action message.
                ErrorMessage.ShowAndLog(ex.Message, ex);
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_certificate_action", ex);
            }
            // Runs after success and failure alike, so the page shows whatever the work changed
            // before it stopped.
            RefreshList();
        }

        /// <summary>
        /// Opens the editor on the certificate: 0 new, 1 edit, 2 online edit, 3 duplicate, 4 view.
        /// The journal reads its page again when the editor saves.
        /// </summary>
        private Certificate OpenEditor(uint mode, Certificate certificate)
        {
            FrmEditor editor = new FrmEditor(mode, certificate, this);
            // Only mode 2 saves online. The editor gets its own action, so its state never touches
            // the journal's search or paging.
            editor.currentAction = new CertificateListAction { SaveOnline = mode == 2 };
            editor.currentAction.setModel(certificate);
            // Each save in the editor re-reads the journal's current page.
            editor.CertificateChanged += OnCertificateChanged;
            // Shown modelessly, so the refresh in Try runs as soon as the editor opens; the
            // refresh after editing comes from the event.
            editor.Show();
            return certificate;
        }

        /// <summary>
        /// A new certificate of the workstation under the next reference number and, when the
        /// settings say to offer it, the next blank, with the workstation's expert, chamber and place.
        /// </summary>
        private Certificate NewCertificate()
        {
            Arm arm = CurrentArm();
            return new Certificate
            {
                Arm = arm,
                BlankNo = ArmSettingsHelper.ReferBlankNr ? currentManager.GenerateBlankNr(arm) : 0,
                ReferenceNo = currentManager.GenerateReferenceNr(arm, DefaultCountry, ArmSettingsHelper.ReferenceNrStart, ArmSettingsHelper.ReferenceNrEnd),
                Issued = DateTime.Today,
                Expert = ArmSettingsHelper.Expert,
                BelmevelInfo = ArmSettingsHelper.BelmevelInfo,
                BelmevelCity = ArmSettingsHelper.BelmevelCity
            };
        }

        private Certificate Replace(Certificate certificate)
        {
            // An empty IssuedIn falls back to "RUSSIAN FEDERATION".
            string country = string.IsNullOrEmpty(certificate.IssuedIn) ? DefaultCountry : certificate.IssuedIn;
            // The replacement is taken from the manager by the certificate's Id, country and
            // label, then stored through CreateReplaceBy with the current workstation.
            return currentManager.CreateReplaceBy(currentManager.GetReplaceByCertificate(certificate.Id, country, ReplacementLabel), CurrentArm());
        }

        private Certificate Delete(Certificate certificate)
        {
            string question = "Удалить сертификат " + certificate.GetBlankNo() + " " + certificate.ReferenceNo + "?";
            // Deletes only on Yes; on No the certificate is left as it is, and Try still re-reads
            // the page.
            if (MessageBox.Show(this, question, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                currentManager.DeleteCertificate(certificate);
            }
            return certificate;
        }

        #endregion

        #region Print

        /// <summary>
        /// The printed form of the certificate, saved or not: its boxes by number, the goods
        /// table, the issue data and the links to the certificate it duplicates or replaces.
        /// </summary>
        public FastReport.Report PrepareCertificatePrint(Certificate certificate)
        {
            // Each box is set with a name, its numbered caption and its value; the act, duplicate
            // and replacement lines are added only when they apply.
            FastReport.Report report = new FastReport.Report { Title = "Сертификат о происхождении товара" };
            report.SetValue("Sender", "1. Грузоотправитель", certificate.Sender);
            report.SetValue("Recipient", "2. Грузополучатель", certificate.Recipient);
            report.SetValue("BelmevelInfo", "3. Орган, выдавший сертификат", certificate.BelmevelInfo);
            report.SetValue("IssuedIn", "Выдан в", certificate.IssuedIn);
            report.SetValue("BlankNo", "4. Бланк №", certificate.GetBlankNo());
            report.SetValue("ReferenceNo", "Регистрационный номер", certificate.ReferenceNo);
            report.SetValue("SupportInfo", "5. Для служебных отметок", certificate.SupportInfo);
            report.SetValue("Expert", "11. Эксперт", certificate.Expert);
            report.SetValue("BelmevelCity", "Место выдачи", certificate.BelmevelCity);
            // An unissued certificate, shown by DateTime.MinValue, prints a blank issue date.
            report.SetValue("Issued", "Дата выдачи", certificate.Issued == DateTime.MinValue ? string.Empty : certificate.IssuedCert);
            // The act line is printed only when ActPresent is nonzero and joins the act's number
            // and date.
            if (certificate.ActPresent != 0)
            {
                report.SetValue("Act", "Акт экспертизы", certificate.ActNumber + " от " + certificate.ActDateCert);
            }
            if (!string.IsNullOrEmpty(certificate.DuplicateFor))
            {
                report.SetValue("DuplicateFor", "Дубликат сертификата", certificate.DuplicateFor);
            }
            if (!string.IsNullOrEmpty(certificate.ReplacementFor))
            {
                report.SetValue("ReplacementFor", ReplacementLabel, certificate.ReplacementFor);
            }
            // The five headers follow the order of the five values each AddRow passes.
            report.Columns = new[] { "6. №", "7. Маркировка", "8. Количество и вид упаковки", "9. Описание товара", "10. Вес брутто/нетто" };
            // Preview goes through Run, so the items printed are those of the certificate reloaded
            // by Id and not of the listed row.
            foreach (CertificateItem item in certificate.Items)
            {
                report.AddRow(item.ItemOrder, item.Marking, item.PackageCount, item.Title, item.Weight);
            }
            return report;
        }

        #endregion
    }
}
