/*
 * Shows the list loaded by a CodAListAction in a read-only grid where the user picks one record,
 * and hands it to subscribers of ChooseModel before closing. The constructor sets the thread
 * culture, builds the controls, loads and binds the list, then maps columns to properties. Cell
 * moves record the current column, which the filter box searches. Header clicks re-sort through
 * the action and rebind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using JalvaTor.Grain.models;
using JalvaTor.Grain.action;

namespace JalvaTor.Grain.Forms.reference
{
    public partial class FrmAcod : Form
    {
        
        CodAListAction currentAction = new CodAListAction();

        /// <summary>
        /// Stays empty until a row with a non-null first cell becomes current; until then the
        /// filter box does nothing.
        /// </summary>
        string selectedColumn = string.Empty;
        int columnIdx = 0;
        int rowIdx = 0;

        #region event
        public delegate void ChooseModelEventHandler(object sender, Forms.events.ChooseEventArgs<Acod> e);
        public event ChooseModelEventHandler ChooseModel;
        
        /// <summary>
        /// With no subscriber, choosing a record only closes the form.
        /// </summary>
        public virtual void OnChooseModel(Acod model)
        {
            if (ChooseModel != null)
                ChooseModel(this, new Forms.events.ChooseEventArgs<Acod>(model));
        }
        #endregion
        string strFormMode = string.Empty;

        public FrmAcod()
        {
            // Must run before InitializeComponent, because ApplyResources reads localized texts
            // for the thread's current UI culture.
            this.SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();

            bsAcod.DataSource = currentAction.List;
            this.Search();

            InitGrid();
        }

        void InitGrid()
        {
            dgvAcod.RowHeadersWidth = 25;

            ColumnCode.Width = 50;
            ColumnDesc.Width = 400;

            // AutoGenerateColumns is false, so these property names are the only link between grid
            // columns and the bound model fields.
            ColumnId.DataPropertyName = "Id";
            ColumnCode.DataPropertyName = "Code";
            ColumnDesc.DataPropertyName = "Title";
        }


        void SetCultureInfo(string culture)
        {
            CultureInfo ci = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        private void dgvAcod_CurrentCellChanged(object sender, EventArgs e)
        {
            lbDescription.Text = "";
            if (dgvAcod.CurrentRow == null)
                return;
            if (dgvAcod.CurrentRow.Index < 0)
                return;
            if (dgvAcod.CurrentRow.Cells[0].Value == null)
                return;

            // Cell 2 is ColumnDesc, bound to Title, so the panel below the grid shows the full
            // title of the current row.
            lbDescription.Text = (string)dgvAcod.CurrentRow.Cells[2].Value;

            selectedColumn = dgvAcod.CurrentCell.OwningColumn.Name;
            columnIdx = dgvAcod.CurrentCell.ColumnIndex;
            rowIdx = dgvAcod.CurrentCell.RowIndex;

        }

        private void dgvAcod_DoubleClick(object sender, EventArgs e)
        {
            // A double-click on a column header sorts; it chooses nothing.
            System.Drawing.Point point = dgvAcod.PointToClient(Control.MousePosition);
            // A double-click on a header falls through to the header click handler, which sorts;
            // choosing here as well would also close the form.
            if (dgvAcod.HitTest(point.X, point.Y).Type == DataGridViewHitTestType.ColumnHeader) return;
            this.btnChoose_Click(sender, null);
        }

        private void Search()
        {
            this.currentAction.find();
            bsAcod.DataSource = this.currentAction.List;
            // ResetBindings makes the grid re-read the list after find.
            this.bsAcod.ResetBindings(false);
        }

        private void tbFilter_TextChanged(object sender, EventArgs e)
        {
            if (tbFilter.Text.Trim().Length == 0) return;
            if (String.IsNullOrEmpty(this.selectedColumn)) return;

            // Takes the first row whose value in the remembered column contains the trimmed filter
            // text, ignoring case: with filter "ab" in the Code column, a code "XAB1" matches.
            DataGridViewRow row = dgvAcod.Rows.Cast<DataGridViewRow>().Where<DataGridViewRow>(r => r.Cells[this.selectedColumn].Value != null && r.Cells[this.selectedColumn].Value.ToString().ToLower().Contains(tbFilter.Text.Trim().ToLower())).FirstOrDefault();
            if (row != null)
            {
                dgvAcod.CurrentCell = dgvAcod[this.columnIdx, row.Index];
            }
        }

        private void btnChoose_Click(object sender, EventArgs e)
        {
            if (dgvAcod.CurrentRow == null)
                return;
            if (dgvAcod.CurrentRow.Index < 0)
                return;
            if (dgvAcod.CurrentRow.Cells["ColumnId"].Value == null)
                return;

            // The Id cell value goes to the action, and getModel returns the matching record; if
            // that is null, the form stays open.
            this.currentAction.setModelById(dgvAcod.CurrentRow.Cells["ColumnId"].Value);
            Acod model = this.currentAction.getModel();
            if (model == null) return;

            OnChooseModel(model);
            Close();
        }

        private void dgvAcod_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn column = this.dgvAcod.Columns[e.ColumnIndex];
            string propertyName = column.DataPropertyName;
            if (String.IsNullOrEmpty(propertyName))
                return;

            this.currentAction.sort(propertyName);
            this.bsAcod.DataSource = this.currentAction.List;
            this.bsAcod.ResetBindings(false);

            // The glyph shows ascending when the action has no sort entry for this property, and
            // descending only when its entry is not ascending.
            column.HeaderCell.SortGlyphDirection =
                    this.currentAction.getSortField(propertyName) == null ||
                    this.currentAction.getSortField(propertyName).isAsc() ?
                    SortOrder.Ascending : SortOrder.Descending;

            dgvAcod.Refresh();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
