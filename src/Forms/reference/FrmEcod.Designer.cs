namespace JalvaTor.Grain.Forms.reference {
	partial class FrmEcod {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmEcod));
			this.bsEcod = new System.Windows.Forms.BindingSource(this.components);
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.btnAdd = new System.Windows.Forms.ToolStripButton();
			this.btnEdit = new System.Windows.Forms.ToolStripButton();
			this.btnDelete = new System.Windows.Forms.ToolStripButton();
			this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this.dgvEcod = new System.Windows.Forms.DataGridView();
			this.ColumnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.lbDescription = new System.Windows.Forms.RichTextBox();
			this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
			this.btnChoose = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gbSearch = new System.Windows.Forms.GroupBox();
			this.tlpFilter = new System.Windows.Forms.TableLayoutPanel();
			this.tbFilter = new System.Windows.Forms.TextBox();
			this.lbSearch = new System.Windows.Forms.Label();
			this.lbFilter = new System.Windows.Forms.Label();
			this.tbSearch = new System.Windows.Forms.RichTextBox();
			this.tlpFilterButton = new System.Windows.Forms.TableLayoutPanel();
			this.btnSearch = new System.Windows.Forms.Button();
			this.btnClear = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.bsEcod)).BeginInit();
			this.toolStrip1.SuspendLayout();
			this.tlpMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvEcod)).BeginInit();
			this.tlpButtons.SuspendLayout();
			this.gbSearch.SuspendLayout();
			this.tlpFilter.SuspendLayout();
			this.tlpFilterButton.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.btnAdd,
			this.btnEdit,
			this.btnDelete});
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Name = "toolStrip1";
			// 
			// btnAdd
			// 
			resources.ApplyResources(this.btnAdd, "btnAdd");
			this.btnAdd.Name = "btnAdd";
			// 
			// btnEdit
			// 
			resources.ApplyResources(this.btnEdit, "btnEdit");
			this.btnEdit.Name = "btnEdit";
			// 
			// btnDelete
			// 
			resources.ApplyResources(this.btnDelete, "btnDelete");
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// tlpMain
			// 
			resources.ApplyResources(this.tlpMain, "tlpMain");
			this.tlpMain.Controls.Add(this.dgvEcod, 0, 0);
			this.tlpMain.Controls.Add(this.lbDescription, 0, 1);
			this.tlpMain.Controls.Add(this.tlpButtons, 0, 3);
			this.tlpMain.Controls.Add(this.gbSearch, 0, 2);
			this.tlpMain.Name = "tlpMain";
			// 
			// dgvEcod
			// 
			this.dgvEcod.AllowUserToAddRows = false;
			this.dgvEcod.AllowUserToDeleteRows = false;
			this.dgvEcod.AllowUserToOrderColumns = true;
			this.dgvEcod.AutoGenerateColumns = false;
			this.dgvEcod.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvEcod.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.ColumnId,
			this.ColumnType,
			this.ColumnCode,
			this.ColumnTitle});
			this.dgvEcod.DataSource = this.bsEcod;
			resources.ApplyResources(this.dgvEcod, "dgvEcod");
			this.dgvEcod.Name = "dgvEcod";
			this.dgvEcod.ReadOnly = true;
			this.dgvEcod.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvEcod_CellDoubleClick);
			this.dgvEcod.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvEcod_ColumnHeaderMouseClick);
			this.dgvEcod.CurrentCellChanged += new System.EventHandler(this.dgvEcod_CurrentCellChanged);
			// 
			// ColumnId
			// 
			resources.ApplyResources(this.ColumnId, "ColumnId");
			this.ColumnId.Name = "ColumnId";
			this.ColumnId.ReadOnly = true;
			// 
			// ColumnType
			// 
			resources.ApplyResources(this.ColumnType, "ColumnType");
			this.ColumnType.Name = "ColumnType";
			this.ColumnType.ReadOnly = true;
			// 
			// ColumnCode
			// 
			resources.ApplyResources(this.ColumnCode, "ColumnCode");
			this.ColumnCode.Name = "ColumnCode";
			this.ColumnCode.ReadOnly = true;
			// 
			// ColumnTitle
			// 
			resources.ApplyResources(this.ColumnTitle, "ColumnTitle");
			this.ColumnTitle.Name = "ColumnTitle";
			this.ColumnTitle.ReadOnly = true;
			// 
			// lbDescription
			// 
			this.lbDescription.BackColor = System.Drawing.SystemColors.Info;
			this.lbDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.lbDescription, "lbDescription");
			this.lbDescription.Name = "lbDescription";
			// 
			// tlpButtons
			// 
			resources.ApplyResources(this.tlpButtons, "tlpButtons");
			this.tlpButtons.Controls.Add(this.btnChoose, 2, 0);
			this.tlpButtons.Controls.Add(this.btnCancel, 3, 0);
			this.tlpButtons.Name = "tlpButtons";
			// 
			// btnChoose
			// 
			resources.ApplyResources(this.btnChoose, "btnChoose");
			this.btnChoose.Name = "btnChoose";
			this.btnChoose.UseVisualStyleBackColor = true;
			this.btnChoose.Click += new System.EventHandler(this.btnChoose_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// gbSearch
			// 
			this.gbSearch.Controls.Add(this.tlpFilter);
			resources.ApplyResources(this.gbSearch, "gbSearch");
			this.gbSearch.Name = "gbSearch";
			this.gbSearch.TabStop = false;
			// 
			// tlpFilter
			// 
			resources.ApplyResources(this.tlpFilter, "tlpFilter");
			this.tlpFilter.Controls.Add(this.tbFilter, 1, 1);
			this.tlpFilter.Controls.Add(this.lbSearch, 0, 0);
			this.tlpFilter.Controls.Add(this.lbFilter, 1, 0);
			this.tlpFilter.Controls.Add(this.tbSearch, 0, 1);
			this.tlpFilter.Controls.Add(this.tlpFilterButton, 0, 2);
			this.tlpFilter.Name = "tlpFilter";
			// 
			// tbFilter
			// 
			resources.ApplyResources(this.tbFilter, "tbFilter");
			this.tbFilter.Name = "tbFilter";
			this.tbFilter.TextChanged += new System.EventHandler(this.tbFilter_TextChanged);
			// 
			// lbSearch
			// 
			resources.ApplyResources(this.lbSearch, "lbSearch");
			this.lbSearch.Name = "lbSearch";
			// 
			// lbFilter
			// 
			resources.ApplyResources(this.lbFilter, "lbFilter");
			this.lbFilter.Name = "lbFilter";
			// 
			// tbSearch
			// 
			resources.ApplyResources(this.tbSearch, "tbSearch");
			this.tbSearch.Name = "tbSearch";
			// 
			// tlpFilterButton
			// 
			resources.ApplyResources(this.tlpFilterButton, "tlpFilterButton");
			this.tlpFilter.SetColumnSpan(this.tlpFilterButton, 2);
			this.tlpFilterButton.Controls.Add(this.btnSearch, 0, 0);
			this.tlpFilterButton.Controls.Add(this.btnClear, 1, 0);
			this.tlpFilterButton.Name = "tlpFilterButton";
			// 
			// btnSearch
			// 
			resources.ApplyResources(this.btnSearch, "btnSearch");
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.UseVisualStyleBackColor = true;
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// btnClear
			// 
			resources.ApplyResources(this.btnClear, "btnClear");
			this.btnClear.Name = "btnClear";
			this.btnClear.UseVisualStyleBackColor = true;
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// FrmEcod
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.tlpMain);
			this.Controls.Add(this.toolStrip1);
			this.Name = "FrmEcod";
			this.Shown += new System.EventHandler(this.FrmEcod_Shown);
			((System.ComponentModel.ISupportInitialize)(this.bsEcod)).EndInit();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.tlpMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvEcod)).EndInit();
			this.tlpButtons.ResumeLayout(false);
			this.gbSearch.ResumeLayout(false);
			this.tlpFilter.ResumeLayout(false);
			this.tlpFilter.PerformLayout();
			this.tlpFilterButton.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.BindingSource bsEcod;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.TableLayoutPanel tlpMain;
		private System.Windows.Forms.DataGridView dgvEcod;
		private System.Windows.Forms.RichTextBox lbDescription;
		private System.Windows.Forms.TableLayoutPanel tlpButtons;
		private System.Windows.Forms.Button btnChoose;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnId;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnType;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCode;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTitle;
		private System.Windows.Forms.ToolStripButton btnAdd;
		private System.Windows.Forms.ToolStripButton btnEdit;
		private System.Windows.Forms.ToolStripButton btnDelete;
		private System.Windows.Forms.GroupBox gbSearch;
		private System.Windows.Forms.TableLayoutPanel tlpFilter;
		private System.Windows.Forms.Label lbSearch;
		private System.Windows.Forms.Label lbFilter;
		private System.Windows.Forms.TextBox tbFilter;
		private System.Windows.Forms.RichTextBox tbSearch;
		private System.Windows.Forms.TableLayoutPanel tlpFilterButton;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.Button btnClear;
	}
}
