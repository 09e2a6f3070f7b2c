namespace JalvaTor.Grain.Forms.admin
{
    partial class FrmUser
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmUser));
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbUserRole = new System.Windows.Forms.Label();
            this.cbRole = new System.Windows.Forms.ComboBox();
            this.tlpChild1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbLogin = new System.Windows.Forms.Label();
            this.tbLogin = new System.Windows.Forms.TextBox();
            this.tlpChild2 = new System.Windows.Forms.TableLayoutPanel();
            this.lbPassword1 = new System.Windows.Forms.Label();
            this.tbPassword1 = new System.Windows.Forms.MaskedTextBox();
            this.tlpChild3 = new System.Windows.Forms.TableLayoutPanel();
            this.tbPassword2 = new System.Windows.Forms.MaskedTextBox();
            this.lbPassword2 = new System.Windows.Forms.Label();
            this.tlpChild4 = new System.Windows.Forms.TableLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.bsUser = new System.Windows.Forms.BindingSource(this.components);
            this.tlpMain.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tlpChild1.SuspendLayout();
            this.tlpChild2.SuspendLayout();
            this.tlpChild3.SuspendLayout();
            this.tlpChild4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsUser)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.tableLayoutPanel1, 0, 3);
            this.tlpMain.Controls.Add(this.tlpChild1, 0, 0);
            this.tlpMain.Controls.Add(this.tlpChild2, 0, 1);
            this.tlpMain.Controls.Add(this.tlpChild3, 0, 2);
            this.tlpMain.Controls.Add(this.tlpChild4, 0, 5);
            this.tlpMain.Name = "tlpMain";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lbUserRole, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cbRole, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // lbUserRole
            // 
            resources.ApplyResources(this.lbUserRole, "lbUserRole");
            this.lbUserRole.Name = "lbUserRole";
            // 
            // cbRole
            // 
            resources.ApplyResources(this.cbRole, "cbRole");
            this.cbRole.FormattingEnabled = true;
            this.cbRole.Name = "cbRole";
            // 
            // tlpChild1
            // 
            resources.ApplyResources(this.tlpChild1, "tlpChild1");
            this.tlpChild1.Controls.Add(this.lbLogin, 0, 0);
            this.tlpChild1.Controls.Add(this.tbLogin, 1, 0);
            this.tlpChild1.Name = "tlpChild1";
            // 
            // lbLogin
            // 
            resources.ApplyResources(this.lbLogin, "lbLogin");
            this.lbLogin.Name = "lbLogin";
            // 
            // tbLogin
            // 
            resources.ApplyResources(this.tbLogin, "tbLogin");
            this.tbLogin.Name = "tbLogin";
            // 
            // tlpChild2
            // 
            resources.ApplyResources(this.tlpChild2, "tlpChild2");
            this.tlpChild2.Controls.Add(this.lbPassword1, 0, 0);
            this.tlpChild2.Controls.Add(this.tbPassword1, 1, 0);
            this.tlpChild2.Name = "tlpChild2";
            // 
            // lbPassword1
            // 
            resources.ApplyResources(this.lbPassword1, "lbPassword1");
            this.lbPassword1.Name = "lbPassword1";
            // 
            // tbPassword1
            // 
            resources.ApplyResources(this.tbPassword1, "tbPassword1");
            this.tbPassword1.Name = "tbPassword1";
            this.tbPassword1.PasswordChar = '*';
            this.tbPassword1.UseSystemPasswordChar = true;
            // 
            // tlpChild3
            // 
            resources.ApplyResources(this.tlpChild3, "tlpChild3");
            this.tlpChild3.Controls.Add(this.tbPassword2, 0, 0);
            this.tlpChild3.Controls.Add(this.lbPassword2, 1, 0);
            this.tlpChild3.Name = "tlpChild3";
            // 
            // tbPassword2
            // 
            resources.ApplyResources(this.tbPassword2, "tbPassword2");
            this.tbPassword2.Name = "tbPassword2";
            this.tbPassword2.PasswordChar = '*';
            this.tbPassword2.UseSystemPasswordChar = true;
            // 
            // lbPassword2
            // 
            resources.ApplyResources(this.lbPassword2, "lbPassword2");
            this.lbPassword2.Name = "lbPassword2";
            // 
            // tlpChild4
            // 
            resources.ApplyResources(this.tlpChild4, "tlpChild4");
            this.tlpChild4.Controls.Add(this.btnCancel, 1, 0);
            this.tlpChild4.Controls.Add(this.btnOk, 0, 0);
            this.tlpChild4.Name = "tlpChild4";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // FrmUser
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.tlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FrmUser";
            this.tlpMain.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tlpChild1.ResumeLayout(false);
            this.tlpChild1.PerformLayout();
            this.tlpChild2.ResumeLayout(false);
            this.tlpChild2.PerformLayout();
            this.tlpChild3.ResumeLayout(false);
            this.tlpChild3.PerformLayout();
            this.tlpChild4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsUser)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.TableLayoutPanel tlpChild1;
        private System.Windows.Forms.Label lbLogin;
        private System.Windows.Forms.TextBox tbLogin;
        private System.Windows.Forms.TableLayoutPanel tlpChild2;
        private System.Windows.Forms.Label lbPassword1;
        private System.Windows.Forms.MaskedTextBox tbPassword1;
        private System.Windows.Forms.TableLayoutPanel tlpChild3;
        private System.Windows.Forms.Label lbPassword2;
        private System.Windows.Forms.TableLayoutPanel tlpChild4;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.MaskedTextBox tbPassword2;
        private System.Windows.Forms.BindingSource bsUser;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lbUserRole;
        private System.Windows.Forms.ComboBox cbRole;
    }
}
