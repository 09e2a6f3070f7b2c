using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTor.Grain.Forms.messages {
    partial class FrmAbout {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAbout));
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tlpTable1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbArmInfo = new System.Windows.Forms.Label();
            this.lbVersionInfo = new System.Windows.Forms.Label();
            this.tlpTable2 = new System.Windows.Forms.TableLayoutPanel();
            this.lbSupportInfo1 = new System.Windows.Forms.Label();
            this.lbSupportInfo2 = new System.Windows.Forms.Label();
            this.lbSupportInfo3 = new System.Windows.Forms.Label();
            this.lbSupportInfo4 = new System.Windows.Forms.Label();
            this.tlpTable3 = new System.Windows.Forms.TableLayoutPanel();
            this.btnOk = new System.Windows.Forms.Button();
            this.tlpTable4 = new System.Windows.Forms.TableLayoutPanel();
            this.tbAssembleDate = new System.Windows.Forms.TextBox();
            this.lbAssembleDate = new System.Windows.Forms.Label();
            this.tbLicense = new System.Windows.Forms.TextBox();
            this.tbBelmevelNr = new System.Windows.Forms.TextBox();
            this.lbLicense = new System.Windows.Forms.Label();
            this.lbBelmevelNr = new System.Windows.Forms.Label();
            this.lbArmNr = new System.Windows.Forms.Label();
            this.tbArmNr = new System.Windows.Forms.TextBox();
            this.tlpMain.SuspendLayout();
            this.tlpTable1.SuspendLayout();
            this.tlpTable2.SuspendLayout();
            this.tlpTable3.SuspendLayout();
            this.tlpTable4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.tlpTable1, 0, 0);
            this.tlpMain.Controls.Add(this.tlpTable2, 0, 1);
            this.tlpMain.Controls.Add(this.tlpTable3, 0, 3);
            this.tlpMain.Controls.Add(this.tlpTable4, 0, 2);
            this.tlpMain.Name = "tlpMain";
            // 
            // tlpTable1
            // 
            resources.ApplyResources(this.tlpTable1, "tlpTable1");
            this.tlpMain.SetColumnSpan(this.tlpTable1, 2);
            this.tlpTable1.Controls.Add(this.lbArmInfo, 0, 0);
            this.tlpTable1.Controls.Add(this.lbVersionInfo, 0, 1);
            this.tlpTable1.Name = "tlpTable1";
            // 
            // lbArmInfo
            // 
            resources.ApplyResources(this.lbArmInfo, "lbArmInfo");
            this.lbArmInfo.Name = "lbArmInfo";
            // 
            // lbVersionInfo
            // 
            resources.ApplyResources(this.lbVersionInfo, "lbVersionInfo");
            this.lbVersionInfo.Name = "lbVersionInfo";
            // 
            // tlpTable2
            // 
            resources.ApplyResources(this.tlpTable2, "tlpTable2");
            this.tlpMain.SetColumnSpan(this.tlpTable2, 2);
            this.tlpTable2.Controls.Add(this.lbSupportInfo1, 0, 0);
            this.tlpTable2.Controls.Add(this.lbSupportInfo2, 0, 1);
            this.tlpTable2.Controls.Add(this.lbSupportInfo3, 0, 2);
            this.tlpTable2.Controls.Add(this.lbSupportInfo4, 0, 3);
            this.tlpTable2.Name = "tlpTable2";
            // 
            // lbSupportInfo1
            // 
            resources.ApplyResources(this.lbSupportInfo1, "lbSupportInfo1");
            this.lbSupportInfo1.Name = "lbSupportInfo1";
            // 
            // lbSupportInfo2
            // 
            resources.ApplyResources(this.lbSupportInfo2, "lbSupportInfo2");
            this.lbSupportInfo2.Name = "lbSupportInfo2";
            // 
            // lbSupportInfo3
            // 
            resources.ApplyResources(this.lbSupportInfo3, "lbSupportInfo3");
            this.lbSupportInfo3.Name = "lbSupportInfo3";
            // 
            // lbSupportInfo4
            // 
            resources.ApplyResources(this.lbSupportInfo4, "lbSupportInfo4");
            this.lbSupportInfo4.Name = "lbSupportInfo4";
            // 
            // tlpTable3
            // 
            resources.ApplyResources(this.tlpTable3, "tlpTable3");
            this.tlpMain.SetColumnSpan(this.tlpTable3, 2);
            this.tlpTable3.Controls.Add(this.btnOk, 1, 0);
            this.tlpTable3.Name = "tlpTable3";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // tlpTable4
            // 
            resources.ApplyResources(this.tlpTable4, "tlpTable4");
            this.tlpMain.SetColumnSpan(this.tlpTable4, 2);
            this.tlpTable4.Controls.Add(this.tbAssembleDate, 1, 3);
            this.tlpTable4.Controls.Add(this.lbAssembleDate, 0, 3);
            this.tlpTable4.Controls.Add(this.tbLicense, 1, 2);
            this.tlpTable4.Controls.Add(this.tbBelmevelNr, 1, 1);
            this.tlpTable4.Controls.Add(this.lbLicense, 0, 2);
            this.tlpTable4.Controls.Add(this.lbBelmevelNr, 0, 1);
            this.tlpTable4.Controls.Add(this.lbArmNr, 0, 0);
            this.tlpTable4.Controls.Add(this.tbArmNr, 1, 0);
            this.tlpTable4.Name = "tlpTable4";
            // 
            // tbAssembleDate
            // 
            this.tbAssembleDate.BackColor = System.Drawing.SystemColors.Info;
            this.tbAssembleDate.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.tbAssembleDate, "tbAssembleDate");
            this.tbAssembleDate.Name = "tbAssembleDate";
            this.tbAssembleDate.ReadOnly = true;
            // 
            // lbAssembleDate
            // 
            resources.ApplyResources(this.lbAssembleDate, "lbAssembleDate");
            this.lbAssembleDate.Name = "lbAssembleDate";
            // 
            // tbLicense
            // 
            this.tbLicense.BackColor = System.Drawing.SystemColors.Info;
            this.tbLicense.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.tbLicense, "tbLicense");
            this.tbLicense.Name = "tbLicense";
            this.tbLicense.ReadOnly = true;
            // 
            // tbBelmevelNr
            // 
            this.tbBelmevelNr.BackColor = System.Drawing.SystemColors.Info;
            this.tbBelmevelNr.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.tbBelmevelNr, "tbBelmevelNr");
            this.tbBelmevelNr.Name = "tbBelmevelNr";
            this.tbBelmevelNr.ReadOnly = true;
            // 
            // lbLicense
            // 
            resources.ApplyResources(this.lbLicense, "lbLicense");
            this.lbLicense.Name = "lbLicense";
            // 
            // lbBelmevelNr
            // 
            resources.ApplyResources(this.lbBelmevelNr, "lbBelmevelNr");
            this.lbBelmevelNr.Name = "lbBelmevelNr";
            // 
            // lbArmNr
            // 
            resources.ApplyResources(this.lbArmNr, "lbArmNr");
            this.lbArmNr.Name = "lbArmNr";
            // 
            // tbArmNr
            // 
            this.tbArmNr.BackColor = System.Drawing.SystemColors.Info;
            this.tbArmNr.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.tbArmNr, "tbArmNr");
            this.tbArmNr.Name = "tbArmNr";
            this.tbArmNr.ReadOnly = true;
            // 
            // FrmAbout
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmAbout";
            this.Load += new System.EventHandler(this.FrmAbout_Load);
            this.tlpMain.ResumeLayout(false);
            this.tlpTable1.ResumeLayout(false);
            this.tlpTable1.PerformLayout();
            this.tlpTable2.ResumeLayout(false);
            this.tlpTable2.PerformLayout();
            this.tlpTable3.ResumeLayout(false);
            this.tlpTable4.ResumeLayout(false);
            this.tlpTable4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.TableLayoutPanel tlpTable1;
        private System.Windows.Forms.TableLayoutPanel tlpTable2;
        private System.Windows.Forms.TableLayoutPanel tlpTable3;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lbArmInfo;
        private System.Windows.Forms.Label lbVersionInfo;
        private System.Windows.Forms.Label lbSupportInfo1;
        private System.Windows.Forms.Label lbSupportInfo2;
        private System.Windows.Forms.Label lbSupportInfo3;
        private System.Windows.Forms.Label lbSupportInfo4;
        private System.Windows.Forms.TableLayoutPanel tlpTable4;
        private System.Windows.Forms.Label lbArmNr;
        private System.Windows.Forms.Label lbLicense;
        private System.Windows.Forms.Label lbBelmevelNr;
        private System.Windows.Forms.TextBox tbLicense;
        private System.Windows.Forms.TextBox tbBelmevelNr;
        private System.Windows.Forms.TextBox tbArmNr;
        private System.Windows.Forms.TextBox tbAssembleDate;
        private System.Windows.Forms.Label lbAssembleDate;
    }
}
