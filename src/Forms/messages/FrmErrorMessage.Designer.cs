namespace JalvaTor.Grain.Forms.messages {
	partial class FrmErrorMessage {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmErrorMessage));
			this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this.lbContent = new System.Windows.Forms.Label();
			this.tlpFooter = new System.Windows.Forms.TableLayoutPanel();
			this.btnOk = new System.Windows.Forms.Button();
			this.linkSupportInfo = new System.Windows.Forms.LinkLabel();
			this.lbSupportInfo = new System.Windows.Forms.Label();
			this.rtbSupportInfo = new System.Windows.Forms.RichTextBox();
			this.lbSupportInfoTodo = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.tlpMain.SuspendLayout();
			this.tlpFooter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// tlpMain
			// 
			resources.ApplyResources(this.tlpMain, "tlpMain");
			this.tlpMain.Controls.Add(this.lbContent, 1, 1);
			this.tlpMain.Controls.Add(this.tlpFooter, 1, 5);
			this.tlpMain.Controls.Add(this.lbSupportInfo, 1, 3);
			this.tlpMain.Controls.Add(this.rtbSupportInfo, 1, 7);
			this.tlpMain.Controls.Add(this.lbSupportInfoTodo, 1, 6);
			this.tlpMain.Controls.Add(this.pictureBox1, 0, 0);
			this.tlpMain.Name = "tlpMain";
			// 
			// lbContent
			// 
			resources.ApplyResources(this.lbContent, "lbContent");
			this.lbContent.MaximumSize = new System.Drawing.Size(410, 0);
			this.lbContent.Name = "lbContent";
			// 
			// tlpFooter
			// 
			resources.ApplyResources(this.tlpFooter, "tlpFooter");
			this.tlpFooter.Controls.Add(this.btnOk, 1, 0);
			this.tlpFooter.Controls.Add(this.linkSupportInfo, 0, 0);
			this.tlpFooter.Name = "tlpFooter";
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// linkSupportInfo
			// 
			resources.ApplyResources(this.linkSupportInfo, "linkSupportInfo");
			this.linkSupportInfo.Name = "linkSupportInfo";
			this.linkSupportInfo.TabStop = true;
			this.linkSupportInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSupportInfo_LinkClicked);
			// 
			// lbSupportInfo
			// 
			resources.ApplyResources(this.lbSupportInfo, "lbSupportInfo");
			this.lbSupportInfo.MaximumSize = new System.Drawing.Size(410, 0);
			this.lbSupportInfo.Name = "lbSupportInfo";
			// 
			// rtbSupportInfo
			// 
			this.rtbSupportInfo.BackColor = System.Drawing.SystemColors.Info;
			this.rtbSupportInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.rtbSupportInfo, "rtbSupportInfo");
			this.rtbSupportInfo.MaximumSize = new System.Drawing.Size(410, 0);
			this.rtbSupportInfo.Name = "rtbSupportInfo";
			this.rtbSupportInfo.ReadOnly = true;
			this.rtbSupportInfo.ContentsResized += new System.Windows.Forms.ContentsResizedEventHandler(this.rtbSupportInfo_ContentsResized);
			// 
			// lbSupportInfoTodo
			// 
			resources.ApplyResources(this.lbSupportInfoTodo, "lbSupportInfoTodo");
			this.lbSupportInfoTodo.MaximumSize = new System.Drawing.Size(410, 0);
			this.lbSupportInfoTodo.Name = "lbSupportInfoTodo";
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.tlpMain.SetRowSpan(this.pictureBox1, 3);
			this.pictureBox1.TabStop = false;
			// 
			// FrmErrorMessage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tlpMain);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmErrorMessage";
			this.Load += new System.EventHandler(this.FrmErrorMessage_Load);
			this.tlpMain.ResumeLayout(false);
			this.tlpMain.PerformLayout();
			this.tlpFooter.ResumeLayout(false);
			this.tlpFooter.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.TableLayoutPanel tlpMain;
		private System.Windows.Forms.Label lbContent;
		private System.Windows.Forms.TableLayoutPanel tlpFooter;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label lbSupportInfo;
		private System.Windows.Forms.LinkLabel linkSupportInfo;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lbSupportInfoTodo;
		private System.Windows.Forms.RichTextBox rtbSupportInfo;
	}
}
