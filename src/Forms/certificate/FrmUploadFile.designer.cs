using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using JalvaTor.Framework.action;
using JalvaTor.Framework.exception;
using JalvaTor.Grain.manager;
using JalvaTor.Grain.models;

namespace JalvaTor.Grain.Forms.certificate
{   
    partial class FrmUploadFile
    {
        private Certificate currentCertificate;
        private String filePath;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private TableLayoutPanel tlpMain;
        private TableLayoutPanel tlpFooter;
        private Button btnCancel;
        private Button btnSave;
        private Label lbChooseFile;
        private TableLayoutPanel tlpFile;
        private Button btnChooseFile;
        private Label lbChoosePath;
        private Label lbFileComment;
        private RichTextBox tbFileComment;
        private Button btnDeleteFile;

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
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.lbChooseFile = new System.Windows.Forms.Label();
            this.tlpFile = new System.Windows.Forms.TableLayoutPanel();
            this.btnChooseFile = new System.Windows.Forms.Button();
            this.lbChoosePath = new System.Windows.Forms.Label();
            this.tlpFooter = new System.Windows.Forms.TableLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.lbFileComment = new System.Windows.Forms.Label();
            this.tbFileComment = new System.Windows.Forms.RichTextBox();
            this.btnDeleteFile = new System.Windows.Forms.Button();
            this.tlpMain.SuspendLayout();
            this.tlpFile.SuspendLayout();
            this.tlpFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.lbChooseFile, 0, 0);
            this.tlpMain.Controls.Add(this.tlpFile, 0, 1);
            this.tlpMain.Controls.Add(this.tlpFooter, 0, 4);
            this.tlpMain.Controls.Add(this.lbFileComment, 0, 2);
            this.tlpMain.Controls.Add(this.tbFileComment, 0, 3);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 5;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlpMain.Size = new System.Drawing.Size(492, 272);
            this.tlpMain.TabIndex = 1;
            // 
            // lbChooseFile
            // 
            this.lbChooseFile.AutoSize = true;
            this.lbChooseFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbChooseFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.lbChooseFile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbChooseFile.Location = new System.Drawing.Point(3, 0);
            this.lbChooseFile.Name = "lbChooseFile";
            this.lbChooseFile.Size = new System.Drawing.Size(486, 90);
            this.lbChooseFile.TabIndex = 7;
            this.lbChooseFile.Text = "Выбирите файл и добавьте комментарий";
            this.lbChooseFile.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tlpFile
            // 
            this.tlpFile.ColumnCount = 3;
            this.tlpFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlpFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlpFile.Controls.Add(this.btnDeleteFile, 2, 0);
            this.tlpFile.Controls.Add(this.btnChooseFile, 1, 0);
            this.tlpFile.Controls.Add(this.lbChoosePath, 0, 0);
            this.tlpFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpFile.Location = new System.Drawing.Point(3, 93);
            this.tlpFile.Name = "tlpFile";
            this.tlpFile.RowCount = 1;
            this.tlpFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpFile.Size = new System.Drawing.Size(486, 34);
            this.tlpFile.TabIndex = 8;
            // 
            // btnChooseFile
            // 
            this.btnChooseFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnChooseFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.btnChooseFile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnChooseFile.Location = new System.Drawing.Point(409, 3);
            this.btnChooseFile.Name = "btnChooseFile";
            this.btnChooseFile.Size = new System.Drawing.Size(34, 28);
            this.btnChooseFile.TabIndex = 5;
            this.btnChooseFile.Text = "...";
            this.btnChooseFile.UseVisualStyleBackColor = true;
            this.btnChooseFile.Click += new System.EventHandler(this.btnChooseFile_Click);
            // 
            // lbChoosePath
            // 
            this.lbChoosePath.AutoSize = true;
            this.lbChoosePath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbChoosePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.lbChoosePath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbChoosePath.Location = new System.Drawing.Point(3, 0);
            this.lbChoosePath.Name = "lbChoosePath";
            this.lbChoosePath.Size = new System.Drawing.Size(400, 34);
            this.lbChoosePath.TabIndex = 4;
            this.lbChoosePath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlpFooter
            // 
            this.tlpFooter.ColumnCount = 2;
            this.tlpFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpFooter.Controls.Add(this.btnCancel, 0, 0);
            this.tlpFooter.Controls.Add(this.btnSave, 0, 0);
            this.tlpFooter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpFooter.Location = new System.Drawing.Point(3, 235);
            this.tlpFooter.Name = "tlpFooter";
            this.tlpFooter.RowCount = 1;
            this.tlpFooter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpFooter.Size = new System.Drawing.Size(486, 34);
            this.tlpFooter.TabIndex = 10;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(246, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(237, 28);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.btnSave.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSave.Location = new System.Drawing.Point(3, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(237, 28);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Сохранить";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lbFileComment
            // 
            this.lbFileComment.AutoSize = true;
            this.lbFileComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbFileComment.Location = new System.Drawing.Point(3, 130);
            this.lbFileComment.Name = "lbFileComment";
            this.lbFileComment.Size = new System.Drawing.Size(486, 36);
            this.lbFileComment.TabIndex = 11;
            this.lbFileComment.Text = "Комментарий к файлу";
            // 
            // tbFileComment
            // 
            this.tbFileComment.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbFileComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbFileComment.Location = new System.Drawing.Point(3, 169);
            this.tbFileComment.MaxLength = 1000;
            this.tbFileComment.Name = "tbFileComment";
            this.tbFileComment.Size = new System.Drawing.Size(486, 60);
            this.tbFileComment.TabIndex = 12;
            this.tbFileComment.Text = "";
            // 
            // btnDeleteFile
            // 
            this.btnDeleteFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDeleteFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.btnDeleteFile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDeleteFile.Location = new System.Drawing.Point(449, 3);
            this.btnDeleteFile.Name = "btnDeleteFile";
            this.btnDeleteFile.Size = new System.Drawing.Size(34, 28);
            this.btnDeleteFile.TabIndex = 6;
            this.btnDeleteFile.Text = "X";
            this.btnDeleteFile.UseVisualStyleBackColor = true;
            this.btnDeleteFile.Click += new System.EventHandler(this.btnDeleteFile_Click);
            // 
            // FrmUploadFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(492, 272);
            this.Controls.Add(this.tlpMain);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FrmUploadFile";
            this.Text = "Прикрепить файл к сертификату";
            this.Load += new System.EventHandler(this.FrmUploadFile_Load);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.tlpFile.ResumeLayout(false);
            this.tlpFile.PerformLayout();
            this.tlpFooter.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public FrmUploadFile()
        {
            this.InitializeComponent();
        }

        public FrmUploadFile(Certificate certificate) : this()
        {
            currentCertificate = certificate;
        }

        private void btnChooseFile_Click(Object sender, EventArgs e)
        {
            //проверка на наличие папки documents. если такой нет, то ее надо создать
            DirectoryInfo documentsDir =
                new DirectoryInfo(Path.GetDirectoryName(Application.ExecutablePath) + "\\documents");

            if (!documentsDir.Exists)
            {
                try
                {
                    documentsDir.Create();
                }
                catch (IOException ex)
                {
                    throw new AppException(
                        "Невозможно создать папку для хранения документов на диске. Обратитесь в службу технической поддержки.", ex);
                }
            }

            //выбор файла и запись в таблицу
            using (var dialog = new OpenFileDialog()
            {
                Title = "Выбирите файл",
                InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath)
            })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    lbChoosePath.Text = dialog.SafeFileName;
                    filePath = dialog.FileName;
                }
            }
        }

        private void FrmUploadFile_Load(Object sender, EventArgs e)
        {
            lbChoosePath.Text = currentCertificate.FileName;
            tbFileComment.Text = currentCertificate.FileComment;

            lbChooseFile.Text = "Выбирите файл и добавьте комментарий для сертификата № " + currentCertificate.ReferenceNo;
        }

        private void btnSave_Click(Object sender, EventArgs e)
        {
            CertificateManager manager = CertificateManager.Instance;

            if (String.IsNullOrEmpty(lbChoosePath.Text) && String.IsNullOrEmpty(filePath))
            {
                try
                {
                    manager.DetachFile(currentCertificate);
                }
                catch (AppException apex)
                {
                    throw apex;
                }
                catch (Exception ex)
                {
                    throw new AppException("Ошибка при загрузке файла", ex);                    
                }                
            }
            else
            {
                try
                {
                    manager.SetUploadFile(lbChoosePath.Text, filePath, tbFileComment.Text, currentCertificate);
                }
                catch (AppException apex)
                {
                    throw apex;
                }
                catch (Exception ex)
                {
                    throw new AppException("Ошибка при загрузке файла", ex);                    
                }
            }
            this.Close();
        }

        private void btnDeleteFile_Click(object sender, EventArgs e)
        {
            lbChoosePath.Text = String.Empty;
            tbFileComment.Text = String.Empty;

            filePath = String.Empty;
        }
    }
}
