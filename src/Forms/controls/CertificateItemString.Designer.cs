using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTor.Grain.Forms.controls
{
    partial class CertificateItemString
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ContextMenuStrip cmsMacroString;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_11;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_12;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_8;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_9;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_10;
        private System.Windows.Forms.BindingSource bsCertificate;
        private System.Windows.Forms.ToolStripMenuItem mi_ms_add;
        private System.Windows.Forms.ToolStripMenuItem mi_ms_insert;
        private System.Windows.Forms.ToolStripMenuItem mi_ms_delete;
        public System.Windows.Forms.BindingSource bsCertificateItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private JalvaTor.Grain.Forms.controls.ErrorProvider m_ErrorProvider;
        public System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.TextBox tbItemOrder;
        private System.Windows.Forms.RichTextBox tbTitle;
        private System.Windows.Forms.RichTextBox tbPackageCount;
        private System.Windows.Forms.RichTextBox tbWeight;
        private System.Windows.Forms.RichTextBox tbMarking;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CertificateItemString));
            this.cmsMacroString = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_ms_add = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_ms_insert = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_ms_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_font_size_8 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_9 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_10 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_11 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_12 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bsCertificate = new System.Windows.Forms.BindingSource(this.components);
            this.bsCertificateItem = new System.Windows.Forms.BindingSource(this.components);
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tbMarking = new System.Windows.Forms.RichTextBox();
            this.tbWeight = new System.Windows.Forms.RichTextBox();
            this.tbItemOrder = new System.Windows.Forms.TextBox();
            this.tbTitle = new System.Windows.Forms.RichTextBox();
            this.tbPackageCount = new System.Windows.Forms.RichTextBox();
            this.m_ErrorProvider = new JalvaTor.Grain.Forms.controls.ErrorProvider(this.components);
            this.cmsMacroString.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificateItem)).BeginInit();
            this.tlpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // cmsMacroString
            // 
            this.cmsMacroString.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator3,
            this.mi_ms_add,
            this.mi_ms_insert,
            this.mi_ms_delete,
            this.toolStripSeparator2,
            this.mi_font_size_8,
            this.mi_font_size_9,
            this.mi_font_size_10,
            this.mi_font_size_11,
            this.mi_font_size_12,
            this.toolStripSeparator1,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.selectAllToolStripMenuItem});
            this.cmsMacroString.Name = "contextMenuStrip1";
            resources.ApplyResources(this.cmsMacroString, "cmsMacroString");
            this.cmsMacroString.Opening += new System.ComponentModel.CancelEventHandler(this.cmsMacroString_Opening);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // mi_ms_add
            // 
            this.mi_ms_add.Name = "mi_ms_add";
            resources.ApplyResources(this.mi_ms_add, "mi_ms_add");
            this.mi_ms_add.Click += new System.EventHandler(this.mi_ms_add_Click);
            // 
            // mi_ms_insert
            // 
            this.mi_ms_insert.Name = "mi_ms_insert";
            resources.ApplyResources(this.mi_ms_insert, "mi_ms_insert");
            this.mi_ms_insert.Click += new System.EventHandler(this.mi_ms_insert_Click);
            // 
            // mi_ms_delete
            // 
            this.mi_ms_delete.Name = "mi_ms_delete";
            resources.ApplyResources(this.mi_ms_delete, "mi_ms_delete");
            this.mi_ms_delete.Click += new System.EventHandler(this.mi_ms_delete_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // mi_font_size_8
            // 
            this.mi_font_size_8.Name = "mi_font_size_8";
            resources.ApplyResources(this.mi_font_size_8, "mi_font_size_8");
            this.mi_font_size_8.Tag = "8";
            this.mi_font_size_8.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_font_size_9
            // 
            this.mi_font_size_9.Name = "mi_font_size_9";
            resources.ApplyResources(this.mi_font_size_9, "mi_font_size_9");
            this.mi_font_size_9.Tag = "9";
            this.mi_font_size_9.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_font_size_10
            // 
            this.mi_font_size_10.Name = "mi_font_size_10";
            resources.ApplyResources(this.mi_font_size_10, "mi_font_size_10");
            this.mi_font_size_10.Tag = "10";
            this.mi_font_size_10.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_font_size_11
            // 
            this.mi_font_size_11.Name = "mi_font_size_11";
            resources.ApplyResources(this.mi_font_size_11, "mi_font_size_11");
            this.mi_font_size_11.Tag = "11";
            this.mi_font_size_11.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_font_size_12
            // 
            this.mi_font_size_12.Name = "mi_font_size_12";
            resources.ApplyResources(this.mi_font_size_12, "mi_font_size_12");
            this.mi_font_size_12.Tag = "12";
            this.mi_font_size_12.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            resources.ApplyResources(this.cutToolStripMenuItem, "cutToolStripMenuItem");
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            resources.ApplyResources(this.selectAllToolStripMenuItem, "selectAllToolStripMenuItem");
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.tbMarking, 1, 0);
            this.tlpMain.Controls.Add(this.tbWeight, 4, 0);
            this.tlpMain.Controls.Add(this.tbItemOrder, 0, 0);
            this.tlpMain.Controls.Add(this.tbTitle, 3, 0);
            this.tlpMain.Controls.Add(this.tbPackageCount, 2, 0);
            this.tlpMain.Name = "tlpMain";
            // 
            // tbMarking
            // 
            this.tbMarking.BackColor = System.Drawing.Color.LemonChiffon;
            this.tbMarking.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbMarking.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.tbMarking, "tbMarking");
            this.m_ErrorProvider.SetErrorBackColor(this.tbMarking, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192))))));
            this.tbMarking.MinimumSize = new System.Drawing.Size(0, 42);
            this.tbMarking.Name = "tbMarking";
            this.tlpMain.SetRowSpan(this.tbMarking, 2);
            this.tbMarking.Tag = "PackageCount";
            this.tbMarking.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.tbMarking.ContentsResized += new System.Windows.Forms.ContentsResizedEventHandler(this.richTextBox_ContentsResized);
            // 
            // tbWeight
            // 
            this.tbWeight.BackColor = System.Drawing.Color.LemonChiffon;
            this.tbWeight.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbWeight.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.tbWeight, "tbWeight");
            this.m_ErrorProvider.SetErrorBackColor(this.tbWeight, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192))))));
            this.tbWeight.MinimumSize = new System.Drawing.Size(0, 42);
            this.tbWeight.Name = "tbWeight";
            this.tlpMain.SetRowSpan(this.tbWeight, 2);
            this.tbWeight.Tag = "Title";
            this.tbWeight.ContentsResized += new System.Windows.Forms.ContentsResizedEventHandler(this.richTextBox_ContentsResized);
            // 
            // tbItemOrder
            // 
            this.tbItemOrder.BackColor = System.Drawing.Color.LemonChiffon;
            this.tbItemOrder.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbItemOrder.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.tbItemOrder, "tbItemOrder");
            this.m_ErrorProvider.SetErrorBackColor(this.tbItemOrder, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192))))));
            this.tbItemOrder.Name = "tbItemOrder";
            this.tbItemOrder.Tag = "ItemOrder";
            // 
            // tbTitle
            // 
            this.tbTitle.BackColor = System.Drawing.Color.LemonChiffon;
            this.tbTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbTitle.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.tbTitle, "tbTitle");
            this.m_ErrorProvider.SetErrorBackColor(this.tbTitle, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192))))));
            this.tbTitle.MinimumSize = new System.Drawing.Size(0, 42);
            this.tbTitle.Name = "tbTitle";
            this.tlpMain.SetRowSpan(this.tbTitle, 2);
            this.tbTitle.Tag = "Title";
            this.tbTitle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.tbTitle.ContentsResized += new System.Windows.Forms.ContentsResizedEventHandler(this.richTextBox_ContentsResized);
            // 
            // tbPackageCount
            // 
            this.tbPackageCount.BackColor = System.Drawing.Color.LemonChiffon;
            this.tbPackageCount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbPackageCount.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.tbPackageCount, "tbPackageCount");
            this.m_ErrorProvider.SetErrorBackColor(this.tbPackageCount, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192))))));
            this.tbPackageCount.MinimumSize = new System.Drawing.Size(0, 42);
            this.tbPackageCount.Name = "tbPackageCount";
            this.tlpMain.SetRowSpan(this.tbPackageCount, 2);
            this.tbPackageCount.Tag = "PackageCount";
            this.tbPackageCount.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.tbPackageCount.ContentsResized += new System.Windows.Forms.ContentsResizedEventHandler(this.richTextBox_ContentsResized);
            // 
            // m_ErrorProvider
            // 
            this.m_ErrorProvider.ContainerControl = this;
            // 
            // CertificateItemString
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tlpMain);
            this.MaximumSize = new System.Drawing.Size(681, 0);
            this.MinimumSize = new System.Drawing.Size(681, 44);
            this.Name = "CertificateItemString";
            this.cmsMacroString.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificateItem)).EndInit();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
