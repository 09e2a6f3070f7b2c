#pragma warning disable 1591
namespace JalvaTor.Grain.Forms.reference {
    partial class FrmContragents {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmContragents));
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.btnNew = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.tlpPager = new System.Windows.Forms.TableLayoutPanel();
            this.linkNextPage = new System.Windows.Forms.LinkLabel();
            this.linkPrevPage = new System.Windows.Forms.LinkLabel();
            this.linkFirstPage = new System.Windows.Forms.LinkLabel();
            this.linkLastPage = new System.Windows.Forms.LinkLabel();
            this.lbPagesInfo = new System.Windows.Forms.Label();
            this.tlpMiddleBlock = new System.Windows.Forms.TableLayoutPanel();
            this.tlpLeftBlock = new System.Windows.Forms.TableLayoutPanel();
            this.tlpRightBlock = new System.Windows.Forms.TableLayoutPanel();
            this.tlpLeftSeparator = new System.Windows.Forms.TableLayoutPanel();
            this.tlpRightSeparator = new System.Windows.Forms.TableLayoutPanel();
            this.dgvContragents = new System.Windows.Forms.DataGridView();
            this.ColumnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bsContragents = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tlpFilter = new System.Windows.Forms.TableLayoutPanel();
            this.filterInfo = new System.Windows.Forms.RichTextBox();
            this.labelFilterInfo = new System.Windows.Forms.Label();
            this.labelTypes = new System.Windows.Forms.Label();
            this.tbFilter = new System.Windows.Forms.TextBox();
            this.tlpFilterButton = new System.Windows.Forms.TableLayoutPanel();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnChoose = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.tlpMain.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            this.tlpPager.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvContragents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsContragents)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tlpFilter.SuspendLayout();
            this.tlpFilterButton.SuspendLayout();
            this.tlpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.toolStripMain, 0, 0);
            this.tlpMain.Controls.Add(this.tlpPager, 0, 1);
            this.tlpMain.Controls.Add(this.dgvContragents, 0, 2);
            this.tlpMain.Controls.Add(this.groupBox1, 0, 3);
            this.tlpMain.Controls.Add(this.tlpButtons, 0, 4);
            this.tlpMain.Name = "tlpMain";
            // 
            // toolStripMain
            // 
            resources.ApplyResources(this.toolStripMain, "toolStripMain");
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnNew,
            this.btnEdit,
            this.btnDelete});
            this.toolStripMain.MinimumSize = new System.Drawing.Size(0, 69);
            this.toolStripMain.Name = "toolStripMain";
            // 
            // btnNew
            // 
            this.btnNew.Image = global::JalvaTor.Grain.Properties.Resources.newitem;
            resources.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.Name = "btnNew";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Image = global::JalvaTor.Grain.Properties.Resources.edititem;
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = global::JalvaTor.Grain.Properties.Resources.deleteitem;
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // tlpPager
            // 
            this.tlpPager.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.tlpPager, "tlpPager");
            this.tlpPager.Controls.Add(this.linkNextPage, 7, 0);
            this.tlpPager.Controls.Add(this.linkPrevPage, 1, 0);
            this.tlpPager.Controls.Add(this.linkFirstPage, 0, 0);
            this.tlpPager.Controls.Add(this.linkLastPage, 8, 0);
            this.tlpPager.Controls.Add(this.lbPagesInfo, 10, 0);
            this.tlpPager.Controls.Add(this.tlpMiddleBlock, 4, 0);
            this.tlpPager.Controls.Add(this.tlpLeftBlock, 2, 0);
            this.tlpPager.Controls.Add(this.tlpRightBlock, 6, 0);
            this.tlpPager.Controls.Add(this.tlpLeftSeparator, 3, 0);
            this.tlpPager.Controls.Add(this.tlpRightSeparator, 5, 0);
            this.tlpPager.Name = "tlpPager";
            // 
            // linkNextPage
            // 
            resources.ApplyResources(this.linkNextPage, "linkNextPage");
            this.linkNextPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkNextPage.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkNextPage.LinkColor = System.Drawing.Color.Black;
            this.linkNextPage.Name = "linkNextPage";
            this.linkNextPage.TabStop = true;
            this.linkNextPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkNextPage_LinkClicked);
            // 
            // linkPrevPage
            // 
            resources.ApplyResources(this.linkPrevPage, "linkPrevPage");
            this.linkPrevPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkPrevPage.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkPrevPage.LinkColor = System.Drawing.Color.Black;
            this.linkPrevPage.Name = "linkPrevPage";
            this.linkPrevPage.TabStop = true;
            this.linkPrevPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkPrevPage_LinkClicked);
            // 
            // linkFirstPage
            // 
            resources.ApplyResources(this.linkFirstPage, "linkFirstPage");
            this.linkFirstPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkFirstPage.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkFirstPage.LinkColor = System.Drawing.Color.Black;
            this.linkFirstPage.Name = "linkFirstPage";
            this.linkFirstPage.TabStop = true;
            this.linkFirstPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkFirstPage_LinkClicked);
            // 
            // linkLastPage
            // 
            resources.ApplyResources(this.linkLastPage, "linkLastPage");
            this.linkLastPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkLastPage.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLastPage.LinkColor = System.Drawing.Color.Black;
            this.linkLastPage.Name = "linkLastPage";
            this.linkLastPage.TabStop = true;
            this.linkLastPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLastPage_LinkClicked);
            // 
            // lbPagesInfo
            // 
            resources.ApplyResources(this.lbPagesInfo, "lbPagesInfo");
            this.lbPagesInfo.Name = "lbPagesInfo";
            // 
            // tlpMiddleBlock
            // 
            resources.ApplyResources(this.tlpMiddleBlock, "tlpMiddleBlock");
            this.tlpMiddleBlock.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
            this.tlpMiddleBlock.Name = "tlpMiddleBlock";
            // 
            // tlpLeftBlock
            // 
            resources.ApplyResources(this.tlpLeftBlock, "tlpLeftBlock");
            this.tlpLeftBlock.Name = "tlpLeftBlock";
            // 
            // tlpRightBlock
            // 
            resources.ApplyResources(this.tlpRightBlock, "tlpRightBlock");
            this.tlpRightBlock.Name = "tlpRightBlock";
            // 
            // tlpLeftSeparator
            // 
            resources.ApplyResources(this.tlpLeftSeparator, "tlpLeftSeparator");
            this.tlpLeftSeparator.Name = "tlpLeftSeparator";
            // 
            // tlpRightSeparator
            // 
            resources.ApplyResources(this.tlpRightSeparator, "tlpRightSeparator");
            this.tlpRightSeparator.Name = "tlpRightSeparator";
            // 
            // dgvContragents
            // 
            this.dgvContragents.AllowUserToAddRows = false;
            this.dgvContragents.AllowUserToDeleteRows = false;
            this.dgvContragents.AllowUserToOrderColumns = true;
            this.dgvContragents.AutoGenerateColumns = false;
            this.dgvContragents.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvContragents.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnId,
            this.ColumnTitle});
            this.dgvContragents.DataSource = this.bsContragents;
            resources.ApplyResources(this.dgvContragents, "dgvContragents");
            this.dgvContragents.Name = "dgvContragents";
            this.dgvContragents.ReadOnly = true;
            this.dgvContragents.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvContragents_CellDoubleClick);
            this.dgvContragents.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvContragents_ColumnHeaderMouseClick);
            this.dgvContragents.CurrentCellChanged += new System.EventHandler(this.dgvContragents_CurrentCellChanged);
            // 
            // ColumnId
            // 
            resources.ApplyResources(this.ColumnId, "ColumnId");
            this.ColumnId.Name = "ColumnId";
            this.ColumnId.ReadOnly = true;
            // 
            // ColumnTitle
            // 
            resources.ApplyResources(this.ColumnTitle, "ColumnTitle");
            this.ColumnTitle.Name = "ColumnTitle";
            this.ColumnTitle.ReadOnly = true;
            // 
            // bsContragents
            // 
            this.bsContragents.DataSourceChanged += new System.EventHandler(this.bsContragents_DataSourceChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tlpFilter);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tlpFilter
            // 
            resources.ApplyResources(this.tlpFilter, "tlpFilter");
            this.tlpFilter.Controls.Add(this.filterInfo, 0, 1);
            this.tlpFilter.Controls.Add(this.labelFilterInfo, 0, 0);
            this.tlpFilter.Controls.Add(this.labelTypes, 1, 0);
            this.tlpFilter.Controls.Add(this.tbFilter, 1, 1);
            this.tlpFilter.Controls.Add(this.tlpFilterButton, 0, 2);
            this.tlpFilter.Name = "tlpFilter";
            // 
            // filterInfo
            // 
            resources.ApplyResources(this.filterInfo, "filterInfo");
            this.filterInfo.Name = "filterInfo";
            // 
            // labelFilterInfo
            // 
            resources.ApplyResources(this.labelFilterInfo, "labelFilterInfo");
            this.labelFilterInfo.Name = "labelFilterInfo";
            // 
            // labelTypes
            // 
            resources.ApplyResources(this.labelTypes, "labelTypes");
            this.labelTypes.Name = "labelTypes";
            // 
            // tbFilter
            // 
            resources.ApplyResources(this.tbFilter, "tbFilter");
            this.tbFilter.Name = "tbFilter";
            this.tbFilter.TextChanged += new System.EventHandler(this.tbFilter_TextChanged);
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
            // tlpButtons
            // 
            resources.ApplyResources(this.tlpButtons, "tlpButtons");
            this.tlpButtons.Controls.Add(this.btnChoose, 2, 0);
            this.tlpButtons.Controls.Add(this.btnClose, 3, 0);
            this.tlpButtons.Name = "tlpButtons";
            // 
            // btnChoose
            // 
            resources.ApplyResources(this.btnChoose, "btnChoose");
            this.btnChoose.Name = "btnChoose";
            this.btnChoose.UseVisualStyleBackColor = true;
            this.btnChoose.Click += new System.EventHandler(this.btnChoose_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FrmContragents
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.Name = "FrmContragents";
            this.ShowIcon = false;
            this.Shown += new System.EventHandler(this.FrmContragents_Shown);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.tlpPager.ResumeLayout(false);
            this.tlpPager.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvContragents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsContragents)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.tlpFilter.ResumeLayout(false);
            this.tlpFilter.PerformLayout();
            this.tlpFilterButton.ResumeLayout(false);
            this.tlpButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.DataGridView dgvContragents;
        private System.Windows.Forms.BindingSource bsContragents;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tlpFilter;
        private System.Windows.Forms.RichTextBox filterInfo;
        private System.Windows.Forms.TableLayoutPanel tlpButtons;
        private System.Windows.Forms.Button btnChoose;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label labelFilterInfo;
        private System.Windows.Forms.Label labelTypes;
        private System.Windows.Forms.TextBox tbFilter;
        private System.Windows.Forms.TableLayoutPanel tlpFilterButton;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.TableLayoutPanel tlpPager;
        private System.Windows.Forms.LinkLabel linkNextPage;
        private System.Windows.Forms.LinkLabel linkPrevPage;
        private System.Windows.Forms.LinkLabel linkFirstPage;
        private System.Windows.Forms.LinkLabel linkLastPage;
        private System.Windows.Forms.Label lbPagesInfo;
        private System.Windows.Forms.TableLayoutPanel tlpMiddleBlock;
        private System.Windows.Forms.TableLayoutPanel tlpLeftBlock;
        private System.Windows.Forms.TableLayoutPanel tlpRightBlock;
        private System.Windows.Forms.TableLayoutPanel tlpLeftSeparator;
        private System.Windows.Forms.TableLayoutPanel tlpRightSeparator;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnId;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTitle;
        private System.Windows.Forms.ToolStrip toolStripMain;
        private System.Windows.Forms.ToolStripButton btnNew;
        private System.Windows.Forms.ToolStripButton btnEdit;
        private System.Windows.Forms.ToolStripButton btnDelete;
    }
}
#pragma warning restore 1591
