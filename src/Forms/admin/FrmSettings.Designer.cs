namespace JalvaTor.Grain.Forms.admin
{
    partial class FrmSettings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSettings));
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.gbBelmevelInfo = new System.Windows.Forms.GroupBox();
            this.tlpChild1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbAddress = new System.Windows.Forms.Label();
            this.rtbAddress = new System.Windows.Forms.RichTextBox();
            this.lbExpert = new System.Windows.Forms.Label();
            this.tbExpert = new System.Windows.Forms.TextBox();
            this.gbReferenceNrRange = new System.Windows.Forms.GroupBox();
            this.tlpChild2 = new System.Windows.Forms.TableLayoutPanel();
            this.tbReferenceStart = new System.Windows.Forms.MaskedTextBox();
            this.tbReferenceEnds = new System.Windows.Forms.MaskedTextBox();
            this.gbArchive = new System.Windows.Forms.GroupBox();
            this.tlpChild3 = new System.Windows.Forms.TableLayoutPanel();
            this.lbPath = new System.Windows.Forms.Label();
            this.tbPath = new System.Windows.Forms.TextBox();
            this.btnChoosePath = new System.Windows.Forms.Button();
            this.cbCreateArchWhenStart = new System.Windows.Forms.CheckBox();
            this.cbCreateArchWhenFinished = new System.Windows.Forms.CheckBox();
            this.gbMoreOptions = new System.Windows.Forms.GroupBox();
            this.tlpChild5 = new System.Windows.Forms.TableLayoutPanel();
            this.tlpChild7 = new System.Windows.Forms.TableLayoutPanel();
            this.lbGridFontSize = new System.Windows.Forms.Label();
            this.cbGridFontSize = new System.Windows.Forms.ComboBox();
            this.cbReferBlankNr = new System.Windows.Forms.CheckBox();
            this.tlpChild6 = new System.Windows.Forms.TableLayoutPanel();
            this.lbItemCountOnPage = new System.Windows.Forms.Label();
            this.cbItemCount = new System.Windows.Forms.ComboBox();
            this.tlpChild4 = new System.Windows.Forms.TableLayoutPanel();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.bsSettings = new System.Windows.Forms.BindingSource(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.ttArchivePath = new System.Windows.Forms.ToolTip(this.components);
            this.tlpMain.SuspendLayout();
            this.gbBelmevelInfo.SuspendLayout();
            this.tlpChild1.SuspendLayout();
            this.gbReferenceNrRange.SuspendLayout();
            this.tlpChild2.SuspendLayout();
            this.gbArchive.SuspendLayout();
            this.tlpChild3.SuspendLayout();
            this.gbMoreOptions.SuspendLayout();
            this.tlpChild5.SuspendLayout();
            this.tlpChild7.SuspendLayout();
            this.tlpChild6.SuspendLayout();
            this.tlpChild4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsSettings)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.gbBelmevelInfo, 0, 0);
            this.tlpMain.Controls.Add(this.gbReferenceNrRange, 0, 1);
            this.tlpMain.Controls.Add(this.gbArchive, 0, 2);
            this.tlpMain.Controls.Add(this.gbMoreOptions, 0, 3);
            this.tlpMain.Controls.Add(this.tlpChild4, 0, 5);
            this.tlpMain.Name = "tlpMain";
            // 
            // gbBelmevelInfo
            // 
            this.gbBelmevelInfo.Controls.Add(this.tlpChild1);
            resources.ApplyResources(this.gbBelmevelInfo, "gbBelmevelInfo");
            this.gbBelmevelInfo.Name = "gbBelmevelInfo";
            this.gbBelmevelInfo.TabStop = false;
            // 
            // tlpChild1
            // 
            resources.ApplyResources(this.tlpChild1, "tlpChild1");
            this.tlpChild1.Controls.Add(this.lbAddress, 0, 0);
            this.tlpChild1.Controls.Add(this.rtbAddress, 0, 1);
            this.tlpChild1.Controls.Add(this.lbExpert, 0, 2);
            this.tlpChild1.Controls.Add(this.tbExpert, 0, 3);
            this.tlpChild1.Name = "tlpChild1";
            // 
            // lbAddress
            // 
            resources.ApplyResources(this.lbAddress, "lbAddress");
            this.lbAddress.Name = "lbAddress";
            // 
            // rtbAddress
            // 
            this.rtbAddress.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.rtbAddress, "rtbAddress");
            this.rtbAddress.Name = "rtbAddress";
            // 
            // lbExpert
            // 
            resources.ApplyResources(this.lbExpert, "lbExpert");
            this.lbExpert.Name = "lbExpert";
            // 
            // tbExpert
            // 
            this.tbExpert.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbExpert, "tbExpert");
            this.tbExpert.Name = "tbExpert";
            // 
            // gbReferenceNrRange
            // 
            this.gbReferenceNrRange.Controls.Add(this.tlpChild2);
            resources.ApplyResources(this.gbReferenceNrRange, "gbReferenceNrRange");
            this.gbReferenceNrRange.Name = "gbReferenceNrRange";
            this.gbReferenceNrRange.TabStop = false;
            // 
            // tlpChild2
            // 
            resources.ApplyResources(this.tlpChild2, "tlpChild2");
            this.tlpChild2.Controls.Add(this.tbReferenceStart, 0, 0);
            this.tlpChild2.Controls.Add(this.tbReferenceEnds, 1, 0);
            this.tlpChild2.Name = "tlpChild2";
            // 
            // tbReferenceStart
            // 
            this.tbReferenceStart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbReferenceStart, "tbReferenceStart");
            this.tbReferenceStart.Name = "tbReferenceStart";
            this.tbReferenceStart.ValidatingType = typeof(int);
            // 
            // tbReferenceEnds
            // 
            this.tbReferenceEnds.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbReferenceEnds, "tbReferenceEnds");
            this.tbReferenceEnds.Name = "tbReferenceEnds";
            this.tbReferenceEnds.ValidatingType = typeof(int);
            // 
            // gbArchive
            // 
            this.gbArchive.Controls.Add(this.tlpChild3);
            resources.ApplyResources(this.gbArchive, "gbArchive");
            this.gbArchive.Name = "gbArchive";
            this.gbArchive.TabStop = false;
            // 
            // tlpChild3
            // 
            resources.ApplyResources(this.tlpChild3, "tlpChild3");
            this.tlpChild3.Controls.Add(this.lbPath, 0, 0);
            this.tlpChild3.Controls.Add(this.tbPath, 0, 1);
            this.tlpChild3.Controls.Add(this.btnChoosePath, 1, 1);
            this.tlpChild3.Controls.Add(this.cbCreateArchWhenStart, 0, 2);
            this.tlpChild3.Controls.Add(this.cbCreateArchWhenFinished, 0, 3);
            this.tlpChild3.Name = "tlpChild3";
            // 
            // lbPath
            // 
            resources.ApplyResources(this.lbPath, "lbPath");
            this.lbPath.Name = "lbPath";
            // 
            // tbPath
            // 
            this.tbPath.BackColor = System.Drawing.SystemColors.Info;
            this.tbPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbPath, "tbPath");
            this.tbPath.Name = "tbPath";
            this.tbPath.ReadOnly = true;
            // 
            // btnChoosePath
            // 
            resources.ApplyResources(this.btnChoosePath, "btnChoosePath");
            this.btnChoosePath.Name = "btnChoosePath";
            this.btnChoosePath.UseVisualStyleBackColor = true;
            this.btnChoosePath.Click += new System.EventHandler(this.btnChoosePath_Click);
            // 
            // cbCreateArchWhenStart
            // 
            resources.ApplyResources(this.cbCreateArchWhenStart, "cbCreateArchWhenStart");
            this.cbCreateArchWhenStart.Name = "cbCreateArchWhenStart";
            this.cbCreateArchWhenStart.UseVisualStyleBackColor = true;
            // 
            // cbCreateArchWhenFinished
            // 
            resources.ApplyResources(this.cbCreateArchWhenFinished, "cbCreateArchWhenFinished");
            this.cbCreateArchWhenFinished.Name = "cbCreateArchWhenFinished";
            this.cbCreateArchWhenFinished.UseVisualStyleBackColor = true;
            // 
            // gbMoreOptions
            // 
            this.gbMoreOptions.Controls.Add(this.tlpChild5);
            resources.ApplyResources(this.gbMoreOptions, "gbMoreOptions");
            this.gbMoreOptions.Name = "gbMoreOptions";
            this.gbMoreOptions.TabStop = false;
            // 
            // tlpChild5
            // 
            resources.ApplyResources(this.tlpChild5, "tlpChild5");
            this.tlpChild5.Controls.Add(this.tlpChild7, 0, 2);
            this.tlpChild5.Controls.Add(this.cbReferBlankNr, 0, 0);
            this.tlpChild5.Controls.Add(this.tlpChild6, 0, 1);
            this.tlpChild5.Name = "tlpChild5";
            // 
            // tlpChild7
            // 
            resources.ApplyResources(this.tlpChild7, "tlpChild7");
            this.tlpChild7.Controls.Add(this.lbGridFontSize, 0, 0);
            this.tlpChild7.Controls.Add(this.cbGridFontSize, 0, 0);
            this.tlpChild7.Name = "tlpChild7";
            // 
            // lbGridFontSize
            // 
            resources.ApplyResources(this.lbGridFontSize, "lbGridFontSize");
            this.lbGridFontSize.Name = "lbGridFontSize";
            // 
            // cbGridFontSize
            // 
            resources.ApplyResources(this.cbGridFontSize, "cbGridFontSize");
            this.cbGridFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGridFontSize.FormattingEnabled = true;
            this.cbGridFontSize.Name = "cbGridFontSize";
            // 
            // cbReferBlankNr
            // 
            resources.ApplyResources(this.cbReferBlankNr, "cbReferBlankNr");
            this.cbReferBlankNr.Name = "cbReferBlankNr";
            this.cbReferBlankNr.UseVisualStyleBackColor = true;
            // 
            // tlpChild6
            // 
            resources.ApplyResources(this.tlpChild6, "tlpChild6");
            this.tlpChild6.Controls.Add(this.lbItemCountOnPage, 1, 0);
            this.tlpChild6.Controls.Add(this.cbItemCount, 0, 0);
            this.tlpChild6.Name = "tlpChild6";
            // 
            // lbItemCountOnPage
            // 
            resources.ApplyResources(this.lbItemCountOnPage, "lbItemCountOnPage");
            this.lbItemCountOnPage.Name = "lbItemCountOnPage";
            // 
            // cbItemCount
            // 
            resources.ApplyResources(this.cbItemCount, "cbItemCount");
            this.cbItemCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbItemCount.FormattingEnabled = true;
            this.cbItemCount.Name = "cbItemCount";
            // 
            // tlpChild4
            // 
            resources.ApplyResources(this.tlpChild4, "tlpChild4");
            this.tlpChild4.Controls.Add(this.btnSave, 0, 0);
            this.tlpChild4.Controls.Add(this.btnCancel, 1, 0);
            this.tlpChild4.Name = "tlpChild4";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBox1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // comboBox1
            // 
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Name = "comboBox1";
            // 
            // comboBox2
            // 
            this.comboBox2.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox2, "comboBox2");
            this.comboBox2.Name = "comboBox2";
            // 
            // ttArchivePath
            // 
            this.ttArchivePath.Active = false;
            this.ttArchivePath.AutoPopDelay = 5000;
            this.ttArchivePath.InitialDelay = 0;
            this.ttArchivePath.ReshowDelay = 100;
            this.ttArchivePath.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
            // 
            // FrmSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.Name = "FrmSettings";
            this.Load += new System.EventHandler(this.FrmSettings_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmSettings_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmSettings_FormClosing);
            this.tlpMain.ResumeLayout(false);
            this.gbBelmevelInfo.ResumeLayout(false);
            this.tlpChild1.ResumeLayout(false);
            this.tlpChild1.PerformLayout();
            this.gbReferenceNrRange.ResumeLayout(false);
            this.tlpChild2.ResumeLayout(false);
            this.tlpChild2.PerformLayout();
            this.gbArchive.ResumeLayout(false);
            this.tlpChild3.ResumeLayout(false);
            this.tlpChild3.PerformLayout();
            this.gbMoreOptions.ResumeLayout(false);
            this.tlpChild5.ResumeLayout(false);
            this.tlpChild5.PerformLayout();
            this.tlpChild7.ResumeLayout(false);
            this.tlpChild7.PerformLayout();
            this.tlpChild6.ResumeLayout(false);
            this.tlpChild6.PerformLayout();
            this.tlpChild4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsSettings)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.GroupBox gbBelmevelInfo;
        private System.Windows.Forms.GroupBox gbReferenceNrRange;
        private System.Windows.Forms.GroupBox gbArchive;
        private System.Windows.Forms.GroupBox gbMoreOptions;
        private System.Windows.Forms.TableLayoutPanel tlpChild1;
        private System.Windows.Forms.Label lbAddress;
        private System.Windows.Forms.RichTextBox rtbAddress;
        private System.Windows.Forms.Label lbExpert;
        private System.Windows.Forms.TextBox tbExpert;
        private System.Windows.Forms.TableLayoutPanel tlpChild2;
        private System.Windows.Forms.MaskedTextBox tbReferenceStart;
        private System.Windows.Forms.MaskedTextBox tbReferenceEnds;
        private System.Windows.Forms.TableLayoutPanel tlpChild3;
        private System.Windows.Forms.Label lbPath;
        private System.Windows.Forms.TextBox tbPath;
        private System.Windows.Forms.Button btnChoosePath;
        private System.Windows.Forms.CheckBox cbCreateArchWhenStart;
        private System.Windows.Forms.CheckBox cbCreateArchWhenFinished;
        private System.Windows.Forms.TableLayoutPanel tlpChild4;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.BindingSource bsSettings;
        private System.Windows.Forms.TableLayoutPanel tlpChild5;
        private System.Windows.Forms.CheckBox cbReferBlankNr;
        private System.Windows.Forms.TableLayoutPanel tlpChild6;
        private System.Windows.Forms.Label lbItemCountOnPage;
        private System.Windows.Forms.ComboBox cbItemCount;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.TableLayoutPanel tlpChild7;
        private System.Windows.Forms.Label lbGridFontSize;
        private System.Windows.Forms.ComboBox cbGridFontSize;
        private System.Windows.Forms.ToolTip ttArchivePath;
    }
}
