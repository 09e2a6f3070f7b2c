/*
 * Lists Ecod records bound through bsEcod to a CodEListAction, which holds the list, the Title
 * search expression, sort state and selected model. The mode constructor sets the thread culture,
 * builds the controls, runs an initial search, then applies mode-dependent settings and grid
 * columns. In list mode a row is picked by button or double-click: the model is looked up by Id,
 * ChooseModel is raised, and the form closes. In independent mode the toolbar is enabled and
 * double-click picks nothing. Search queries the action and rebinds; the filter box only moves the
 * current cell.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using log4net;
using JalvaTor.Framework.util;
using JalvaTor.Framework.service;
using System.Threading;
using System.Globalization;
using System.Resources;
using System.Collections.Generic;
using JalvaTor.Grain.Forms.events;
using JalvaTor.Grain.models;

namespace JalvaTor.Grain.Forms.reference {
	public partial class FrmEcod : Form {

		/// <summary>
		/// Name of the current cell's column, used by the filter box. It stays empty until a row
		/// with an Id becomes current, so typing in the filter does nothing before then.
		/// </summary>
		string selectedColumn = string.Empty;

		private action.CodEListAction currentAction;
		private ResourceManager localRm;
		/// <summary>
		/// The filter jumps to this column index on the matched row.
		/// </summary>
		private int columnIdx;
		private int rowIdx;
		/// <summary>
		/// Compared against FormMode values cast to uint. Only the mode constructor sets it.
		/// </summary>
		private uint formMode;

		public FrmEcod() {
			// The culture must be set before InitializeComponent, because ApplyResources reads the
			// current UI culture to pick localized resources.
			SetCultureInfo(Program.appSettings.Culture);
			InitializeComponent();
		}

		private void SetCultureInfo(string culture) {
			var cultureInfo = new CultureInfo(culture);

			System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
			System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
		}

		public FrmEcod(uint formMode)
			: this() {
			this.formMode = formMode;
			currentAction = new action.CodEListAction();
			bsEcod.DataSource = currentAction.List;
			// This relies on currentAction being set on the lines above. The search box is empty
			// here, so the Title condition is null.
			btnSearch_Click(this, new EventArgs());
			InitForm();
			InitGrid();
		}


		private void InitForm() {
			localRm = new ResourceManager(typeof(FrmEcod));
			btnChoose.Visible = formMode == (uint)FormMode.ListMode;
			toolStrip1.Enabled = formMode == (uint)FormMode.IndependentMode;
		}

		protected void InitGrid() {
			dgvEcod.RowHeadersWidth = 25;
			// Column headers sort only when their column has a DataPropertyName. ColumnType gets
			// none, so a click on its header is ignored.
			this.ColumnId.DataPropertyName = "Id";
			this.ColumnCode.DataPropertyName = "Code";
			this.ColumnTitle.DataPropertyName = "Title";
			this.ColumnTitle.Width = 300;
			// Ecod has no type, so that column stays hidden.
			this.ColumnType.Visible = false;
		}

		#region handlers
		private void dgvEcod_CurrentCellChanged(object sender, EventArgs e) {
			lbDescription.Text = string.Empty;
			if (dgvEcod.CurrentRow == null) return;
			if (dgvEcod.CurrentRow.Index < 0) return;
			if (dgvEcod.CurrentRow.Cells[ColumnId.Name].Value == null) return;
			lbDescription.Text = (string)dgvEcod.CurrentRow.Cells[ColumnTitle.Name].Value;

			selectedColumn = ((DataGridViewTextBoxColumn)dgvEcod.CurrentCell.OwningColumn).Name;
			columnIdx = dgvEcod.CurrentCell.ColumnIndex;
			rowIdx = dgvEcod.CurrentCell.RowIndex;
		}
		private void tbFilter_TextChanged(object sender, EventArgs e) {
			if (tbFilter.Text.Trim().Length == 0) return;
			if (string.IsNullOrEmpty(selectedColumn)) return;
			// This is a case-insensitive prefix match on the trimmed text, and only the first
			// match is used. For example, with the Code column selected, typing " ab" moves to the
			// first row whose Code starts with "AB".
			DataGridViewRow row = dgvEcod.Rows.Cast<DataGridViewRow>()
						.Where(r => r.Cells[selectedColumn].Value != null && r.Cells[selectedColumn].Value.ToString().ToLower().StartsWith(tbFilter.Text.Trim().ToLower()))
						.FirstOrDefault();
			if (row != null)
				dgvEcod.CurrentCell = dgvEcod[columnIdx, row.Index];
		}
		private void btnChoose_Click(object sender, EventArgs e) {
			if (dgvEcod.CurrentRow == null) return;
			if (dgvEcod.CurrentRow.Index < 0) return;
			if (dgvEcod.CurrentRow.Cells[ColumnId.Name].Value == null) return;
			if (Owner == null) return;
			// The model comes from the action by Id rather than from the bound row, and a failed
			// lookup leaves the form open.
			currentAction.setModelById(dgvEcod.CurrentRow.Cells[ColumnId.Name].Value);
			if (currentAction.getModel() == null) return;
			OnChooseModel(currentAction.getModel());
			Close();
		}
		private void dgvEcod_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
			var column = dgvEcod.Columns[e.ColumnIndex];
			string propertyName = column.DataPropertyName;
			if (string.IsNullOrEmpty(propertyName)) {
				return;
			}
			currentAction.sort(propertyName);
			bsEcod.DataSource = currentAction.List;
			bsEcod.ResetBindings(false);
			// The arrow shows ascending when the action has no sort field for this property or
			// that field is ascending; otherwise it shows descending.
			column.HeaderCell.SortGlyphDirection = (currentAction.getSortField(propertyName) == null || currentAction.getSortField(propertyName).isAsc()) ?
				SortOrder.Ascending : SortOrder.Descending;
			dgvEcod.Refresh();
		}

		private void btnCancel_Click(object sender, EventArgs e) {
			Close();
		}
		private void dgvEcod_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
			// A double-click on a column header (row -1) sorts; it chooses nothing.
			if (e.RowIndex < 0) return;
			if (dgvEcod.CurrentRow == null) return;
			if (dgvEcod.CurrentRow.Index < 0) return;
			if (dgvEcod.CurrentRow.Cells[ColumnId.Name].Value == null) return;
			currentAction.setModelById(dgvEcod.CurrentRow.Cells[ColumnId.Name].Value);
			if (currentAction.getModel() == null) return;
			if (formMode == (uint)FormMode.IndependentMode) return;
			OnChooseModel(currentAction.getModel());
			Close();
		}

		private void btnDelete_Click(object sender, EventArgs e) {
			if (dgvEcod.CurrentRow == null) return;
			if (dgvEcod.CurrentRow.Index < 0) return;
			if (dgvEcod.CurrentRow.Cells[ColumnId.Name].Value == null) return;
			// Deletion works on the bound object. OnUpdateList then clears search and filter and
			// searches again, so the grid drops the erased row.
			Ecod ecod = (Ecod)dgvEcod.CurrentRow.DataBoundItem;
			if (ecod == null) {
				MessageBox.Show(localRm.GetString("error.delete.package.modelnotfound"), localRm.GetString("message.error"), MessageBoxButtons.OK);
				return;
			}
			currentAction.setModel(ecod);
			currentAction.eraseModel();
			OnUpdateList(this, new EventArgs());
		}
		private void btnSearch_Click(object sender, EventArgs e) {
			// Blank or whitespace-only search text is stored as null, not as an empty string.
			currentAction.getExpression("Title").ExpValue = (string.IsNullOrEmpty(tbSearch.Text.Trim())) ? null : tbSearch.Text.Trim();
			currentAction.find();
			// Mono's grid fails when the new list is shorter than the old position.
			bsEcod.Position = 0;
			bsEcod.DataSource = currentAction.List;
			bsEcod.ResetBindings(false);
		}
		

		private void btnClear_Click(object sender, EventArgs e) {
			tbSearch.Text = string.Empty;
			tbFilter.Text = string.Empty;
			this.btnSearch_Click(this, new EventArgs());
		}

		public void OnUpdateList(object sender, EventArgs e) {
			btnClear_Click(this, new EventArgs());
		}
		#endregion

		#region ChooseModel
		public delegate void ChooseModelEventHandler(object sender, ChooseEventArgs<Ecod> e);
		public event ChooseModelEventHandler ChooseModel;
		public virtual void OnChooseModel(Ecod model) {
			if (ChooseModel != null)
				ChooseModel(this, new ChooseEventArgs<Ecod>(model));
		}
		#endregion

		private void FrmEcod_Shown(object sender, EventArgs e) {
			// Shown fires once per form, so this forces a normal window state only on first
			// display, and not in independent mode.
			if (formMode != (uint)FormMode.IndependentMode) {
				WindowState = FormWindowState.Normal;
			}
		}
	}
}
