/*
 * Lists contragents of one reference type in a paged, sortable grid, either as a stand-alone
 * editor or as a picker for a caller. Every query, sort and page move goes through the
 * ContragentListAction in currentAction. Each handler then assigns the action's List to
 * bsContragents, and that assignment fires bsContragents_DataSourceChanged, which repaints the
 * grid and rebuilds the row-range label and the page links. Only the public two-argument
 * constructor stores the reference type, sets up buttons and columns and runs the first search. In
 * IndependentMode rows are created, edited and deleted here; in any other mode a double-click or
 * Choose raises ChooseModel and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using NHibernate;
using System.Resources;
using JalvaTor.Grain;
using JalvaTor.Grain.Forms.events;
using JalvaTor.Grain.Forms.messages;
using JalvaTor.Framework.util;
using JalvaTor.Grain.util.reference;
using JalvaTor.Grain.action;
using JalvaTor.Grain.models;

namespace JalvaTor.Grain.Forms.reference {
	public partial class FrmContragents : Form {

		/// <summary>
		/// Holds the filter expressions, sort fields, page size and current page; the grid only
		/// shows its List.
		/// </summary>
		protected ContragentListAction currentAction;

		public ContragentListAction CurrentAction {
			get {
				return currentAction;
			}
		}

		/// <summary>
		/// Compared only with FormMode.IndependentMode: equal means a stand-alone editor, any other
		/// value means a picker.
		/// </summary>
		private uint formMode;

		public delegate void ChooseModelEventHandler(object sender, ChooseEventArgs<Contragent> e);
        /// <summary>
        /// Raised with the picked row when the form works as a picker; the form closes right after.
        /// </summary>
        public event ChooseModelEventHandler ChooseModel;

		/// <summary>
		/// With no subscriber nothing is raised, so a picker without a handler just closes.
		/// </summary>
		public virtual void OnChooseModel(Contragent model) {
			if(this.ChooseModel != null)
				this.ChooseModel(this, new ChooseEventArgs<Contragent>(model));
		}

		/// <summary>
		/// Created in InitForm for this form's resources.
		/// </summary>
		private System.Resources.ResourceManager localRm;

        /// <summary>
        /// currentAction has to exist before DataSource is assigned, because that assignment fires
        /// bsContragents_DataSourceChanged, which reads currentAction and its scroller.
        /// </summary>
        private FrmContragents(uint formMode) : this() {	
            this.currentAction = new ContragentListAction();
			this.formMode = formMode;
            this.bsContragents.DataSource = currentAction.List;
		}

        /// <summary>
        /// refType is kept boxed in Tag as a uint; the new and edit handlers unbox it with (uint),
        /// and btnSearch_Click passes it as the Type filter. InitForm runs before the search so the
        /// page size is set before the first find.
        /// </summary>
        public FrmContragents(uint formMode, uint refType) : this(formMode){
            this.Tag = refType;
            this.InitForm();
            this.InitGrid();            
            this.btnSearch_Click(null, null);
        }

        /// <summary>
        /// Last current cell, recorded by dgvContragents_CurrentCellChanged; tbFilter_TextChanged
        /// searches the column named by selectedColumn and lands on columnIdx.
        /// </summary>
        private int columnIdx = 0;
        private int rowIdx = 0;
        private string selectedColumn = String.Empty;
        public FrmContragents() {
            // Culture is set before InitializeComponent, because ApplyResources reads the thread's
            // UI culture to pick localized texts and sizes.
            this.SetCultureInfo(Program.appSettings.Culture);
			this.InitializeComponent();
            // A resx gives Mono no LayoutSettings, so the pager gets a style per column here for
            // UpdatePageLayer to size.
            while (this.tlpPager.ColumnStyles.Count < this.tlpPager.ColumnCount)
                this.tlpPager.ColumnStyles.Add(new ColumnStyle());
		}

        private void SetCultureInfo(String culture) {
            System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo(culture);
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
            System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }

        /// <summary>
        /// Binds the two columns to the Id and Title properties; Id stays hidden but its cell is
        /// still read by the edit, delete and choose handlers. Column 1, Title, is then sized to
        /// its widest cell.
        /// </summary>
        public void InitGrid() {
			this.dgvContragents.RowHeadersWidth = 25;
            this.ColumnId.DataPropertyName = "Id";
            this.ColumnId.Visible = false;
            this.ColumnTitle.DataPropertyName = "Title";
			this.dgvContragents.AutoResizeColumn(1, DataGridViewAutoSizeColumnMode.AllCells);
		}

        private void InitForm() {
            this.localRm = new System.Resources.ResourceManager(typeof(FrmContragents));
            // A picker shows Choose and locks New, Edit and Delete; the independent mode does the
            // reverse.
            this.btnChoose.Visible = formMode != (uint)FormMode.IndependentMode;
			this.btnNew.Enabled = this.formMode == (uint)FormMode.IndependentMode;
			this.btnEdit.Enabled = this.formMode == (uint)FormMode.IndependentMode;
			this.btnDelete.Enabled = this.formMode == (uint)FormMode.IndependentMode;
            // Rows per page, used by the scroller and by the page-count arithmetic below and in
            // linkLastPage_LinkClicked.
            this.currentAction.RowCount = 1000;
            // Assigning the wrapped list fires DataSourceChanged, so the pager is built here once.
            this.bsContragents.DataSource = new BindingList<Contragent>(this.currentAction.List);
            var scroller = this.currentAction.getScroller();
            // Without a scroller pagerStrategy stays null here.
            if (scroller == null)
                return;
            scroller.SelectPos = 1;

            // Page count is rounded to the nearest whole number: 2600 rows at 1000 per page gives
            // 3. UpdatePageLayer replaces this strategy on every rebind.
            this.pagerStrategy = new PagerStrategy(scroller.SelectPos, (int)Math.Round((Single)scroller.AllRowCount / (Single)scroller.RowCount), 3, 3, 3);
        }

		/// <summary>
		/// Clears the quick-jump box first, then searches by the title text (all rows when blank).
		/// </summary>
		public void btnSearch_Click(object sender, EventArgs e) {
            // Clearing tbFilter fires tbFilter_TextChanged, which returns at once on empty text.
            this.tbFilter.Text = "";
            // Title filter is the trimmed text of filterInfo; blank text sets the expression to
            // null.
            if(!String.IsNullOrEmpty(this.filterInfo.Text.Trim())) {
                this.currentAction.getExpression("Title").ExpValue = this.filterInfo.Text.Trim();
            }
            else {
				this.currentAction.getExpression("Title").ExpValue = null;
            }
            // Type filter is always the form's reference type from Tag.
            this.currentAction.getExpression("Type").ExpValue = this.Tag;

            this.currentAction.find();

            // Mono's grid fails when the new list is shorter than the old position, so each new
            // list starts at the first row.
            this.bsContragents.Position = 0;
			this.bsContragents.DataSource = this.currentAction.List;
            // Forces the grid to reread the items, since the List may be the same object that was
            // bound before.
            this.bsContragents.ResetBindings(false);
        }

		private void btnClose_Click(object sender, EventArgs e) {
			Close();
		}

		private void btnNew_Click(object sender, EventArgs e) {
			// A new record is created with this form's reference type. The editor's UpdateList
			// calls OnUpdateList, which clears both filters and searches again.
			FrmContragent frmContragent = new FrmContragent(new Contragent((uint)this.Tag), (uint)this.Tag);
			frmContragent.Owner = this;
			frmContragent.UpdateList += new FrmContragent.UpdateListEventHandler(OnUpdateList);
			frmContragent.ShowDialog();
			// A form shown with ShowDialog is not disposed when it closes, hence the explicit
			// Dispose.
			frmContragent.Dispose();
		}

		private void btnEdit_Click(object sender, EventArgs e) {
			// No current row, a negative index or an empty Id cell all mean there is nothing to
			// edit, and the click is ignored.
			if (dgvContragents.CurrentRow == null)
				return;

            if (dgvContragents.CurrentRow.Index < 0)
                return;

            if (dgvContragents.CurrentRow.Cells[ColumnId.Name].Value == null)
                return;

            // DataBoundItem is the Contragent behind the row; setModel makes it the action's
            // current model, which the editor receives through getModel().
            Contragent foundModel = (Contragent)dgvContragents.CurrentRow.DataBoundItem;
			if (foundModel == null) {
				ErrorMessage.Show("message_error", "error_edit_contragent_modelnotfound");
				return;
			}
			this.currentAction.setModel(foundModel);

            FrmContragent frmContragent = new FrmContragent(this.currentAction.getModel(), (uint)this.Tag);
			frmContragent.Owner = this;
			frmContragent.UpdateList += new FrmContragent.UpdateListEventHandler(OnUpdateList);
			frmContragent.ShowDialog();
			frmContragent.Dispose();
		}

		/// <summary>
		/// Same row checks as btnEdit_Click; then the action's current model is erased and the list
		/// reloaded.
		/// </summary>
		private void btnDelete_Click(object sender, EventArgs e) {
			if (dgvContragents.CurrentRow == null)
				return;

            if (dgvContragents.CurrentRow.Index < 0)
                return;

            if (dgvContragents.CurrentRow.Cells[ColumnId.Name].Value == null)
                return;

            Contragent foundModel = (Contragent)dgvContragents.CurrentRow.DataBoundItem;
			if (foundModel == null) {
				ErrorMessage.Show("message_error", "error_delete_contragent_modelnotfound");
				return;
			}
			this.currentAction.setModel(foundModel);

			this.currentAction.eraseModel();
            // OnUpdateList clears both filter boxes and searches again, so the list is reread
            // after the erase.
            OnUpdateList(this, new EventArgs());
		}

		private void dgvContragents_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
			// A double-click on a column header (row -1) sorts; it chooses nothing. Choose passes
			// no arguments.
			if (e != null && e.RowIndex < 0)
				return;

			if (dgvContragents.CurrentRow == null)
				return;

            if (dgvContragents.CurrentRow.Index < 0)
                return;

            if (dgvContragents.CurrentRow.Cells[ColumnId.Name].Value == null)
                return;
            
            // Unlike edit and delete, the model is looked up by the Id cell value rather than
            // taken from DataBoundItem; a failed lookup leaves getModel() null and ends the
            // handler.
            currentAction.setModelById(dgvContragents.CurrentRow.Cells[ColumnId.Name].Value);

			if (currentAction.getModel() == null)
				return;

			// In the independent mode a double-click opens the editor; in a picker it hands the
			// model to ChooseModel subscribers and closes.
			if (this.formMode == (uint)FormMode.IndependentMode) {
				this.btnEdit_Click(this, new EventArgs());
				return;
			}
			this.OnChooseModel(currentAction.getModel());
			this.Close();
		}

		private void btnChoose_Click(object sender, EventArgs e) {
			// The arguments are null; the handler then works only from CurrentRow.
			this.dgvContragents_CellDoubleClick(null, null);
		}

		private void dgvContragents_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
			// Sorting is done by currentAction on the column's DataPropertyName; a column without
			// one is ignored.
			DataGridViewColumn column = this.dgvContragents.Columns[e.ColumnIndex];
			String fieldName = column.DataPropertyName;

            if (String.IsNullOrEmpty(fieldName))
                return;
            
            this.currentAction.sort(fieldName);
		   	this.bsContragents.DataSource = currentAction.List;
            this.bsContragents.ResetBindings(false);

            // Glyph shows ascending when the field has no sort entry or its entry is ascending,
            // descending otherwise.
            column.HeaderCell.SortGlyphDirection = this.currentAction.getSortField(fieldName) == null || this.currentAction.getSortField(fieldName).isAsc() ? SortOrder.Ascending : SortOrder.Descending;
            this.dgvContragents.Refresh();            
		}

		private void tbFilter_TextChanged(object sender, EventArgs e) {
            // Quick jump: empty text, or no cell selected yet, does nothing.
            if(this.tbFilter.Text.Trim().Length == 0 || String.IsNullOrEmpty(this.selectedColumn))
                return;

            // Finds the first row whose value in the selected column starts with the text, both
            // lowered, so typing "ab" matches "Abc". The current cell moves to that row in the
            // last used column; no rows are hidden.
            DataGridViewRow dgvRow = (from DataGridViewRow r in this.dgvContragents.Rows
                                            where ((String)r.Cells[this.selectedColumn].Value).
                                                        ToLower().StartsWith(this.tbFilter.Text.Trim().ToLower())
                                            select r).FirstOrDefault();

            if (dgvRow != null)
                this.dgvContragents.CurrentCell = this.dgvContragents[columnIdx, dgvRow.Index];
		}

		private void dgvContragents_CurrentCellChanged(object sender, EventArgs e) {
			// A null cell leaves the last recorded position in place.
			if (this.dgvContragents.CurrentCell == null)
				return;

            this.selectedColumn = this.dgvContragents.CurrentCell.OwningColumn.Name;
			this.columnIdx = this.dgvContragents.CurrentCell.ColumnIndex;
			this.rowIdx = this.dgvContragents.CurrentCell.RowIndex;
		}

		private void btnClear_Click(object sender, EventArgs e) {
            // Both boxes are emptied before the search, so it returns every row of this reference
            // type.
            this.filterInfo.Text = String.Empty;
            this.tbFilter.Text = String.Empty;
            this.btnSearch_Click(this, new EventArgs());
		}

		/// <summary>
		/// Refresh hook given to FrmContragent.UpdateList and called after a delete.
		/// </summary>
		public void OnUpdateList(object sender, EventArgs e) {
			this.btnClear_Click(this, new EventArgs());
		}


		private void FrmContragents_Shown(object sender, EventArgs e) {
			// A picker always opens in the normal window state.
			if (this.formMode != (uint)FormMode.IndependentMode)
				this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Runs on every DataSource assignment: rebinds and repaints the grid, then rebuilds the
        /// row-range label and the page links from the action's current page.
        /// </summary>
        private void bsContragents_DataSourceChanged(object sender, EventArgs e) {
            this.bsContragents.ResetBindings(false);
		 	this.dgvContragents.DataSource = this.bsContragents;
            this.dgvContragents.Invalidate();
			this.dgvContragents.Update();
            this.UpdateScrollerLayer();
            this.UpdatePageLayer(this.currentAction.getScroller());
        }

        #region pagingLayersControl

        private PagerStrategy pagerStrategy = null;

        /// <summary>
        /// Rebuilds tlpPager columns 2 to 6: left block, left separator, middle block, right
        /// separator, right block. Each link gets a 50 px column, and each pager column is widened
        /// to 50 px plus 1 px per control it holds, so three links give 153 px and an empty
        /// separator 0.
        /// </summary>
        private void UpdatePageLayer(Scroller<Contragent> scroller) {
            if (scroller == null || scroller.RowCount == 0)
                return;

            // Built from the action's current page and page count; PagerStrategy decides how many
            // links each block holds and whether the separators show.
            this.pagerStrategy = new PagerStrategy(this.currentAction.getPage(), this.currentAction.getPageAmount(), 3, 3, 3);
            // First and previous follow hasPrev, next and last follow hasNext, so the arrows grey
            // out at either end.
            this.linkFirstPage.Enabled = scroller.hasPrev();
            this.linkPrevPage.Enabled = scroller.hasPrev();
            this.linkNextPage.Enabled = scroller.hasNext();
            this.linkLastPage.Enabled = scroller.hasNext();
            int colIdx = 0;
            tlpLeftBlock.ColumnStyles.Clear();
            tlpLeftBlock.Controls.Clear();
            tlpLeftBlock.ColumnCount = this.pagerStrategy.getLeftSize();
            // Loop indexes are zero-based page numbers; the link whose idx + 1 equals getPage() is
            // the current page and is made inactive.
            for (int idx = 0; idx < this.pagerStrategy.getLeftSize(); idx++) {
                tlpLeftBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
                LinkLabel lbPage = null;
                int currentPage = this.currentAction.getPage();
                if (currentPage == idx + 1)
                    lbPage = this.CreateLinkPageNumber(idx, false);
                else
                    lbPage = this.CreateLinkPageNumber(idx, true);

                tlpLeftBlock.Controls.Add(lbPage, colIdx, 0);
                colIdx++;
            }
            tlpPager.ColumnStyles[2].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[2].Width = 50 * tlpLeftBlock.Controls.Count + tlpLeftBlock.Controls.Count;
            tlpLeftSeparator.ColumnStyles.Clear();
            tlpLeftSeparator.Controls.Clear();
            if (this.pagerStrategy.hasLeftSeparator()) {
                tlpLeftSeparator.ColumnCount = 1;
                tlpLeftSeparator.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
                tlpLeftSeparator.Controls.Add(this.CreatePageNumberSeparator(), 0, 0);
            }
            tlpPager.ColumnStyles[3].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[3].Width = 50 * tlpLeftSeparator.Controls.Count + tlpLeftSeparator.Controls.Count;
            tlpMiddleBlock.ColumnStyles.Clear();
            tlpMiddleBlock.Controls.Clear();
            tlpMiddleBlock.ColumnCount = this.pagerStrategy.getMiddleSize();
            colIdx = 0;
            // Middle block covers getMiddleSize() pages starting at the zero-based
            // getFirstNumberPageInMiddle().
            for (int idx = this.pagerStrategy.getFirstNumberPageInMiddle(); idx < this.pagerStrategy.getMiddleSize() + this.pagerStrategy.getFirstNumberPageInMiddle(); idx++) {
                tlpMiddleBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));

                LinkLabel lbPage = null;
                if (this.currentAction.getPage() == idx + 1)
                    lbPage = this.CreateLinkPageNumber(idx, false);
                else
                    lbPage = this.CreateLinkPageNumber(idx, true);

                tlpMiddleBlock.Controls.Add(lbPage, colIdx, 0);
                colIdx++;
            }
            tlpPager.ColumnStyles[4].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[4].Width = 50 * tlpMiddleBlock.Controls.Count + tlpMiddleBlock.Controls.Count;
            tlpRightSeparator.ColumnStyles.Clear();
            tlpRightSeparator.Controls.Clear();
            if (this.pagerStrategy.hasRightSeparator()) {
                tlpRightSeparator.ColumnCount = 1;
                tlpRightSeparator.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
                tlpRightSeparator.Controls.Add(this.CreatePageNumberSeparator(), 0, 0);
            }
            tlpPager.ColumnStyles[5].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[5].Width = 50 * tlpRightSeparator.Controls.Count + tlpRightSeparator.Controls.Count;
            tlpRightBlock.ColumnStyles.Clear();
            tlpRightBlock.Controls.Clear();
            tlpRightBlock.ColumnCount = this.pagerStrategy.getRightSize();
            colIdx = 0;
            // Right block runs from getFirstNumberPageInRight() up to index getPageTotal() - 1,
            // the last page.
            for (int idx = this.pagerStrategy.getFirstNumberPageInRight(); idx < this.pagerStrategy.getPageTotal(); idx++) {
                tlpRightBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
                LinkLabel lbPage = null;
                int currentPage = this.currentAction.getPage();
                if (currentPage == idx + 1)
                    lbPage = this.CreateLinkPageNumber(idx, false);
                else
                    lbPage = this.CreateLinkPageNumber(idx, true);

                tlpRightBlock.Controls.Add(lbPage, colIdx, 0);
                colIdx++;
            }
            tlpPager.ColumnStyles[6].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[6].Width = 50 * tlpRightBlock.Controls.Count + tlpRightBlock.Controls.Count;
        }

        private Control CreatePageNumberSeparator()
        {
            // A disabled "..." label standing between blocks; it has no Tag or click handler.
            LinkLabel lbPage = new LinkLabel();
            lbPage.Text = "...";
            lbPage.Dock = DockStyle.Fill;
            lbPage.Font = new Font(lbPage.Font.FontFamily, 10, System.Drawing.FontStyle.Bold);
            lbPage.LinkColor = Color.Black;
            lbPage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lbPage.LinkBehavior = LinkBehavior.NeverUnderline;
            lbPage.Enabled = false;
            return lbPage;
        }

        private LinkLabel CreateLinkPageNumber(int pageNumber, bool active)
        {
            LinkLabel lbPage = new LinkLabel();
            // Shows the one-based number padded to three digits, so index 6 gives "007", and
            // stores it in Tag as an int that linkPageNumber_LinkClicked unboxes. The current
            // page's link is disabled with a sunken border.
            lbPage.Text = (pageNumber + 1).ToString("000");
            lbPage.Dock = DockStyle.Fill;
            lbPage.Font = new Font(lbPage.Font.FontFamily, 10, System.Drawing.FontStyle.Bold);
            lbPage.LinkColor = Color.Black;
            lbPage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lbPage.LinkBehavior = LinkBehavior.NeverUnderline;
            lbPage.Tag = pageNumber + 1;
            lbPage.LinkClicked += new LinkLabelLinkClickedEventHandler(linkPageNumber_LinkClicked);
            lbPage.Enabled = active;
            if (!active)
                lbPage.BorderStyle = BorderStyle.Fixed3D;
            else
                lbPage.BorderStyle = BorderStyle.FixedSingle;

            return lbPage;
        }

        private void linkPageNumber_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // setPage takes the one-based number from Tag; rebinding the new page's list fires
            // DataSourceChanged, which rebuilds the pager around it.
            if (((LinkLabel)sender).Tag == null)
                return;

            int pageNumber = (int)((LinkLabel)sender).Tag;
            this.currentAction.setPage(pageNumber);
            this.bsContragents.Position = 0;
            this.bsContragents.DataSource = new BindingList<Contragent>(this.currentAction.List);
        }

        private void UpdateScrollerLayer()
        {
            // Shows a one-based first row, the last row and the total: getFirst() of 1000 and
            // getLast() of 2000 read as 1001 .. 2000 followed by the total.
            this.lbPagesInfo.Text = String.Concat(currentAction.getFirst()+1, " .. ", currentAction.getLast(), " из ", currentAction.getAllRowCount());  
        }

        private void linkFirstPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Each arrow moves the action, keeps the scroller's SelectPos in step by hand, resets
            // Position as in btnSearch_Click and rebinds the page list, which rebuilds the pager.
            this.currentAction.first();
            this.currentAction.getScroller().SelectPos = 1;
            this.bsContragents.Position = 0;
            this.bsContragents.DataSource = new BindingList<Contragent>(this.currentAction.List);
        }

        private void linkPrevPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.currentAction.prev();
            this.currentAction.getScroller().SelectPos -= 1;
            this.bsContragents.Position = 0;
            this.bsContragents.DataSource = new BindingList<Contragent>(this.currentAction.List);
        }

        private void linkNextPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.currentAction.next();
            this.currentAction.getScroller().SelectPos += 1;
            this.bsContragents.Position = 0;
            this.bsContragents.DataSource = new BindingList<Contragent>(this.currentAction.List);
        }

        private void linkLastPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.currentAction.last();
            // Last page number is rounded up: 2500 rows at 1000 per page gives SelectPos 3.
            this.currentAction.getScroller().SelectPos = (int)Math.Ceiling((Single)this.currentAction.getScroller().AllRowCount / (Single)this.currentAction.getScroller().RowCount);
            this.bsContragents.Position = 0;
            this.bsContragents.DataSource = new BindingList<Contragent>(this.currentAction.List);
        }

        #endregion
	}
}
