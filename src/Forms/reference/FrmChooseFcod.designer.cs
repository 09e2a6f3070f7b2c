using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NHibernate.Criterion;
using JalvaTor.Grain.action;
using JalvaTor.Grain.models;

namespace JalvaTor.Grain.Forms.reference 
{   
    partial class FrmChooseFcod
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmChooseFcod));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.dgvFcod = new System.Windows.Forms.DataGridView();
            this.bsFcod = new System.Windows.Forms.BindingSource(this.components);
            this.lbDescription = new System.Windows.Forms.RichTextBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.btnChoose = new System.Windows.Forms.Button();
            this.tbFilter = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFcod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsFcod)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.dgvFcod, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbDescription, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // dgvFcod
            // 
            this.dgvFcod.AllowUserToAddRows = false;
            this.dgvFcod.AllowUserToDeleteRows = false;
            this.dgvFcod.AllowUserToOrderColumns = true;
            this.dgvFcod.AutoGenerateColumns = false;
            this.dgvFcod.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFcod.DataSource = this.bsFcod;
            resources.ApplyResources(this.dgvFcod, "dgvFcod");
            this.dgvFcod.Name = "dgvFcod";
            this.dgvFcod.ReadOnly = true;
            this.dgvFcod.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFcod_CellDoubleClick);
            this.dgvFcod.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvFcod_ColumnHeaderMouseClick);
            this.dgvFcod.CurrentCellChanged += new System.EventHandler(this.dgvFcod_CurrentCellChanged);
            // 
            // lbDescription
            // 
            this.lbDescription.BackColor = System.Drawing.SystemColors.Info;
            this.lbDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.lbDescription, "lbDescription");
            this.lbDescription.Name = "lbDescription";
            this.lbDescription.Text = "";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.btnChoose, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.tbFilter, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnCancel, 2, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // btnChoose
            // 
            resources.ApplyResources(this.btnChoose, "btnChoose");
            this.btnChoose.Name = "btnChoose";
            this.btnChoose.UseVisualStyleBackColor = true;
            this.btnChoose.Click += new System.EventHandler(this.btnChoose_Click);
            // 
            // tbFilter
            // 
            resources.ApplyResources(this.tbFilter, "tbFilter");
            this.tbFilter.Name = "tbFilter";
            this.tbFilter.TextChanged += new System.EventHandler(this.tbFilter_TextChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FrmChooseFcod
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "FrmChooseFcod";
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFcod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsFcod)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
        
        public event ChooseModelEventHandler ChooseModel;

        public delegate void ChooseModelEventHandler(object sender, events.ChooseEventArgs<Fcod> e);

        public virtual void OnChooseModel(Fcod model)
        {
            if (ChooseModel != null)
            {
                ChooseModel(this, new events.ChooseEventArgs<Fcod>(model));
            }            
        }
        
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private TextBox tbFilter;
        private Button btnChoose;
        private Button btnCancel;
        private DataGridView dgvFcod;
        private BindingSource bsFcod;
        private RichTextBox lbDescription;
        private ResourceManager localRm;
        private DataGridViewTextBoxColumn ColumnId;
        private DataGridViewTextBoxColumn ColumnType;
        private DataGridViewTextBoxColumn ColumnDesc;
        private DataGridViewTextBoxColumn ColumnCode;
        private int columnIdx;
        private int rowIdx;
        private String selectedColumn;

        private CodFListAction currentAction;
        private uint fcodType;

        private FrmChooseFcod()
        {
            SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();

            currentAction = new CodFListAction();
            fcodType = 2;
            selectedColumn = String.Empty;
        }

        public FrmChooseFcod(uint type):this()
        {
            fcodType = type;
            currentAction.getExpression("Type").ExpValue = type;
            bsFcod.DataSource = currentAction.List;
            Search();

            this.InitForm();
            this.InitGrid(type);
        }

        private void SetCultureInfo(String culture)
        {
            System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo(culture);
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
            System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }

        private void InitForm()
        {
            this.localRm = new ResourceManager(typeof(FrmChooseFcod));
            this.Text = localRm.GetString("labelForm_" + this.fcodType.ToString());
        }

        private void InitGrid(uint type)
        {            
            dgvFcod.RowHeadersWidth = 25;

            ColumnId = new DataGridViewTextBoxColumn();
            ColumnType = new DataGridViewTextBoxColumn();
            ColumnCode = new DataGridViewTextBoxColumn();
            ColumnDesc = new DataGridViewTextBoxColumn();           

            // 
            // Column Id
            // 
            ColumnId.DataPropertyName = "Id";
            ColumnId.HeaderText = "column.Id";
            ColumnId.Name = "ColumnId";
            ColumnId.ReadOnly = true;
            ColumnId.Visible = false;

            // 
            // Column Type
            // 
            ColumnType.DataPropertyName = "Type";
            ColumnType.HeaderText = "column.Type";
            ColumnType.Name = "ColumnType";
            ColumnType.ReadOnly = true;
            ColumnType.Visible = false;

            //
            // Column Code
            //
            ColumnCode.DataPropertyName = "Code";
            ColumnCode.HeaderText = localRm.GetString("columnCode");
            ColumnCode.Name = "ColumnCode";
            ColumnCode.ReadOnly = true;
            ColumnCode.Visible = true;
            ColumnCode.Width = 150;

            //
            // Column Description
            //
            ColumnDesc.DataPropertyName = "Description";
            ColumnDesc.HeaderText = localRm.GetString("columnDescription");
            ColumnDesc.Name = "ColumnDesc";
            ColumnDesc.ReadOnly = true;
            ColumnDesc.Visible = true;
            ColumnDesc.Width = 400;

            // Added once named and bound: under Mono adding a column may already bind the rows and
            // raise CurrentCellChanged, which reads the cells by these names.
            dgvFcod.Columns.AddRange(new DataGridViewColumn[]{ColumnId, ColumnType, ColumnCode, ColumnDesc});
        }

        private void FillGrid(IList<Fcod> list)
        {
            dgvFcod.Rows.Clear();
            dgvFcod.Refresh();

            if ((list == null) || (list.Count == 0))
            {
                return;
            }

            for(int i = 0; i < list.Count; i++)
            {
                dgvFcod.Rows.Add(new object[]{list[i].Id,
                                              list[i].Type,
                                              list[i].Code,
                                              list[i].Description});                
            }
        }

        private void dgvFcod_CurrentCellChanged(object sender, EventArgs e)
        {
            lbDescription.Text = "";
            if (dgvFcod.CurrentRow == null)
            {
                return;
            }
            if (dgvFcod.CurrentRow.Index < 0)
            {
                return;
            }
            if (dgvFcod.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            lbDescription.Text = (String)(dgvFcod.CurrentRow.Cells[3].Value);
            this.selectedColumn = dgvFcod.CurrentCell.OwningColumn.Name;
            this.columnIdx = dgvFcod.CurrentCell.ColumnIndex;
            this.rowIdx = dgvFcod.CurrentCell.RowIndex; 
        }

        private void btnChoose_Click(object sender, EventArgs e)
        {
            if (dgvFcod.CurrentRow == null)
            {
                return;
            }
            if (dgvFcod.CurrentRow.Index < 0)
            {
                return;
            }
            if (dgvFcod.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            this.currentAction.setModelById(dgvFcod.CurrentRow.Cells["ColumnId"].Value);
            if (this.currentAction.getModel() == null)
            {
                return;
            }

            this.OnChooseModel(this.currentAction.getModel());

            this.Close();
        }

        private void dgvFcod_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click on a column header (row -1) sorts; it chooses nothing.
            if (e.RowIndex < 0)
            {
                return;
            }
            this.btnChoose_Click(sender, null);
        }

        private void Search()
        {
            currentAction.getExpression("Description").ExpValue =
                String.IsNullOrEmpty(tbFilter.Text.Trim()) ? null : tbFilter.Text.Trim();

            currentAction.find();

            bsFcod.DataSource = currentAction.List;
            bsFcod.ResetBindings(false);
        }

        private void dgvFcod_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn column = dgvFcod.Columns[e.ColumnIndex];

            string propertyName = column.DataPropertyName;

            if (string.IsNullOrEmpty(propertyName))
            {
                return;
            }

            currentAction.sort(propertyName);

            bsFcod.DataSource = currentAction.List;
            bsFcod.ResetBindings(false); 
          
            column.HeaderCell.SortGlyphDirection = ((currentAction.getSortField(propertyName) == null) || (currentAction.getSortField(propertyName).isAsc()) ?
                                                                            SortOrder.Ascending : SortOrder.Descending);

            dgvFcod.Refresh();
        }

        private void tbFilter_TextChanged(object sender, EventArgs e)
        {
            if (tbFilter.Text.Trim().Length != 0)
            {
                if (String.IsNullOrEmpty(this.selectedColumn))
                {
                    return;
                }
                DataGridViewRow firstRow = dgvFcod.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[this.selectedColumn].Value != null && ((String)(r.Cells[this.selectedColumn].Value)).ToLower().Contains(tbFilter.Text.Trim().ToLower())).FirstOrDefault();
                if (firstRow != null)
                {
                    dgvFcod.CurrentCell = dgvFcod[this.columnIdx, firstRow.Index];                          
                }
            }
        }
    }
}
