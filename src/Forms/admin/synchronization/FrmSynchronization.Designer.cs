#region namespaces

using System;
using System.Text;
using System.Diagnostics;

using System.Windows.Forms;
using System.Resources;
using System.Reflection;

using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Grain.util.exception;
using JalvaTor.Framework.exception;
using JalvaTor.Grain.Forms.messages;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util;

using JalvaTor.Grain.manager;


using System.IO;

using log4net;

#endregion

namespace JalvaTor.Grain.Forms.admin.synchronization
{
    public class FrmSynchronization : Form
    {
        #region log

        ///Логгер
        public static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region components

        private System.ComponentModel.IContainer components = null;

        private TableLayoutPanel tlpMain;
        private TableLayoutPanel tlpHeader;

        private Button btnStart;
        private Button btnInterrupt;
        private Button btnInFile;
        private Button btnFromCdb;
        private RichTextBox rtbLog;
        private System.ComponentModel.BackgroundWorker bgwFromCbd;
        private System.ComponentModel.BackgroundWorker bgwSync;
        private System.ComponentModel.BackgroundWorker bgwInFile;


        private ResourceManager localRm;
        private uint formMode;

        #endregion

        private SynchronizationManager synchronizationManager;
        private readonly IGlobalResourceManager globalRm;

        private Arm currentArm;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSynchronization));
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tlpHeader = new System.Windows.Forms.TableLayoutPanel();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnInterrupt = new System.Windows.Forms.Button();
            this.btnInFile = new System.Windows.Forms.Button();
            this.btnFromCdb = new System.Windows.Forms.Button();
            this.rtbLog = new System.Windows.Forms.RichTextBox();
            this.bgwFromCbd = new System.ComponentModel.BackgroundWorker();
            this.bgwSync = new System.ComponentModel.BackgroundWorker();
            this.bgwInFile = new System.ComponentModel.BackgroundWorker();
            this.tlpMain.SuspendLayout();
            this.tlpHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.tlpHeader, 0, 0);
            this.tlpMain.Controls.Add(this.rtbLog, 0, 1);
            this.tlpMain.Name = "tlpMain";
            // 
            // tlpHeader
            // 
            resources.ApplyResources(this.tlpHeader, "tlpHeader");
            this.tlpHeader.Controls.Add(this.btnStart, 0, 0);
            this.tlpHeader.Controls.Add(this.btnInterrupt, 1, 0);
            this.tlpHeader.Controls.Add(this.btnInFile, 2, 0);
            this.tlpHeader.Controls.Add(this.btnFromCdb, 3, 0);
            this.tlpHeader.Name = "tlpHeader";
            // 
            // btnStart
            // 
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.Name = "btnStart";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnInterrupt
            // 
            resources.ApplyResources(this.btnInterrupt, "btnInterrupt");
            this.btnInterrupt.Name = "btnInterrupt";
            this.btnInterrupt.UseVisualStyleBackColor = true;
            // 
            // btnInFile
            // 
            resources.ApplyResources(this.btnInFile, "btnInFile");
            this.btnInFile.Name = "btnInFile";
            this.btnInFile.UseVisualStyleBackColor = true;
            this.btnInFile.Click += new System.EventHandler(this.btnInFile_Click);
            // 
            // btnFromCdb
            // 
            resources.ApplyResources(this.btnFromCdb, "btnFromCdb");
            this.btnFromCdb.Name = "btnFromCdb";
            this.btnFromCdb.UseVisualStyleBackColor = true;
            this.btnFromCdb.Click += new System.EventHandler(this.btnFromCdb_Click);
            // 
            // rtbLog
            // 
            this.rtbLog.BackColor = System.Drawing.SystemColors.Info;
            this.rtbLog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.rtbLog, "rtbLog");
            this.rtbLog.Name = "rtbLog";
            this.rtbLog.ReadOnly = true;
            // 
            // bgwFromCbd
            // 
            this.bgwFromCbd.WorkerSupportsCancellation = true;
            this.bgwFromCbd.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DoWork);
            this.bgwFromCbd.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.RunWorkerCompleted);
            // 
            // bgwSync
            // 
            this.bgwSync.WorkerSupportsCancellation = true;
            this.bgwSync.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DoWork);
            this.bgwSync.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.RunWorkerCompleted);
            // 
            // bgwInFile
            // 
            this.bgwInFile.WorkerSupportsCancellation = true;
            this.bgwInFile.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DoWork);
            this.bgwInFile.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.RunWorkerCompleted);
            // 
            // FrmSynchronization
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.Name = "FrmSynchronization";
            this.Load += new System.EventHandler(this.FrmSynchronization_Load);
            this.tlpMain.ResumeLayout(false);
            this.tlpHeader.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region constructors

        public FrmSynchronization(uint formMode)
            : this()
        {
            this.formMode = formMode;
        }

        ///<summary>Пустой конструктор для дизайнера</summary>
        private FrmSynchronization()
        {
            InitializeComponent();

            localRm = new ResourceManager(typeof(FrmSynchronization));
            globalRm = GlobalContextService.GetGlobalResourseManager();

        }

        #endregion

        #region init

        private void InitForm()
        {
            this.btnInFile.Enabled = this.formMode == 0;
            this.btnFromCdb.Enabled = this.formMode == 0;
        }

        private void FrmSynchronization_Load(object sender, EventArgs e)
        {
            this.InitForm();

            currentArm = GlobalContextService.GetCurrentArm();
            if (currentArm == null)
            {
                ErrorMessage.Show("message_error", "error_current_armundefined");
            }

            this.synchronizationManager = new SynchronizationManager(currentArm);
            this.synchronizationManager.HelloResponse += new AbstractSynchronizationManager.HelloResponseEventHandler(this.OnHelloResponse);
            this.synchronizationManager.SaveNewIcod += new AbstractSynchronizationManager.SaveNewIcodEventHandler(OnSaveNewIcod);
        }

        #endregion

        #region event-processing

        private void OnHelloResponse(object sender, JalvaTor.Framework.events.InternetSyncEventArgs.HelloResponseEventArgs e)
        {
            foreach (string msg in e.Response.msgList)
            {
                this.rtbLog.AppendText(msg + Environment.NewLine);
            }
            this.rtbLog.AppendText(Environment.NewLine);
            Application.DoEvents();
        }

        #region button-event-processing

        private void btnStart_Click(object sender, EventArgs e)
        {
            this.rtbLog.Clear();
            this.rtbLog.AppendText(globalRm.GetString("label_start_synchronization") + Environment.NewLine + Environment.NewLine);

            try
            {
                #region main-block

                try
                {
                    Arm currentArm = GlobalContextService.GetCurrentArm();
                    if (currentArm == null)
                    {
                        ErrorMessage.Show("message_error", "error_current_armundefined");
                        return;
                    }

                    this.synchronizationManager = new SynchronizationManager(currentArm);
                    this.synchronizationManager.HelloResponse += new AbstractSynchronizationManager.HelloResponseEventHandler(this.OnHelloResponse);
                    this.synchronizationManager.SaveNewIcod += new AbstractSynchronizationManager.SaveNewIcodEventHandler(OnSaveNewIcod);

                    this.btnStart.Enabled = false;
                    this.btnFromCdb.Enabled = false;
                    this.btnInFile.Enabled = false;

                    try
                    {
                        ArmManager.Instance.FixArmFileVersion(currentArm);
                    }
                    catch (Exception ex)
                    {
                        log.Error("FixArmFileVersion error", ex);
                    }
                    this.bgwSync.RunWorkerAsync("label_synchronization");
                    this.synchronizationManager.DoSync();

                    this.rtbLog.AppendText(globalRm.GetString("label_finish_synchronization") + Environment.NewLine + Environment.NewLine);

                    this.bgwSync.CancelAsync();
                    if (
                        !string.IsNullOrEmpty(this.synchronizationManager.ProgramUpdateFilePath)
                        )
                    {
                        FileInfo f = new FileInfo(this.synchronizationManager.ProgramUpdateFilePath);
                        if (f.Exists)
                        {
                            MessageBox.Show(globalRm.GetString("label_update_arm_program"),
                                globalRm.GetString("message_warning"), MessageBoxButtons.OK);

                            ExecuteUpdateProgram(this.synchronizationManager.ProgramUpdateFilePath);
                        }
                    }
                }
                catch (AppSyncCertificateChangeException ex)
                {
                    this.rtbLog.AppendText(globalRm.GetString("error_sync_##_cantupdate_certificate") + Environment.NewLine);
                    this.rtbLog.AppendText(ex.GetErrorString().ToString());
                    ErrorMessage.ShowAndLog("error_sync_##_cantupdate_certificate", ex);
                }
                catch (AppException ex)
                {
                    ErrorMessage.ShowAndLog(ex.Message, ex);
                }
                catch (Exception ex)
                {
                    ErrorMessage.ShowAndLog("error_synchronization", ex);
                }

                #endregion
            }
            finally
            {
                this.bgwSync.CancelAsync();
            }


            Application.DoEvents();
        }

        private void ExecuteUpdateProgram(string programUpdateFilePath)
        {
            Process updater = new Process();
            updater.StartInfo.FileName = System.IO.Path.GetDirectoryName(Application.ExecutablePath)
                + "\\Updater.exe";
            updater.StartInfo.Arguments = "\"" + programUpdateFilePath + "\" "
                + Program.GetApplicationName();

            updater.Start();

            NHibernateSessionManager.Instance.CloseSession();
            Environment.Exit(-1);
        }

        private void btnInFile_Click(object sender, EventArgs e)
        {
            this.rtbLog.Clear();
            try
            {
                #region main-block

                try
                {
                    Arm currentArm = GlobalContextService.GetCurrentArm();
                    if (currentArm == null)
                    {
                        ErrorMessage.Show("message_error", "error_current_armundefined");
                        return;
                    }

                    DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "send");
                    if (!d.Exists)
                    {
                        d.Create();
                    }

                    FolderBrowserDialog fbd = new FolderBrowserDialog();
                    fbd.SelectedPath = d.FullName;
                    fbd.ShowNewFolderButton = true;
                    fbd.Description = this.localRm.GetString("select_folder_for_synchronization_file");

                    if (fbd.ShowDialog() == DialogResult.OK)
                    {
                        this.btnStart.Enabled = false;
                        this.btnFromCdb.Enabled = false;
                        this.btnInFile.Enabled = false;

                        Application.DoEvents();
                        this.bgwInFile.RunWorkerAsync("label_save_infile");

                        RecoveryManager recovery = new RecoveryManager();
                        recovery.SaveSynchronizationFile(currentArm, fbd.SelectedPath);

                        this.bgwInFile.CancelAsync();
                        this.rtbLog.AppendText(this.localRm.GetString("label_synchronization_file_created") + " " +
                            fbd.SelectedPath + Environment.NewLine + Environment.NewLine);
                        Application.DoEvents();
                    }
                }
                catch (AppException ex)
                {
                    ErrorMessage.ShowAndLog(ex.Message, ex);
                }
                catch (Exception ex)
                {
                    ErrorMessage.ShowAndLog("error_infile_savedata", ex);
                }

                #endregion
            }
            finally
            {
                this.bgwInFile.CancelAsync();
            }
        }

        private void btnFromCdb_Click(object sender, EventArgs e)
        {
            this.rtbLog.Clear();
            try
            {
                #region main-block

                try
                {
                    DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "download");
                    if (!d.Exists)
                    {
                        d.Create();
                    }

                    SaveFileDialog saveDialog = new SaveFileDialog();
                    saveDialog.Title = this.localRm.GetString("select_folder_for_archive");
                    saveDialog.InitialDirectory = d.FullName;
                    saveDialog.FileName = "DataFromServer";
                    saveDialog.Filter = this.localRm.GetString("archive_file_ext");
                    saveDialog.DefaultExt = "cod";

                    if (saveDialog.ShowDialog() == DialogResult.OK)
                    {
                        this.btnStart.Enabled = false;
                        this.btnFromCdb.Enabled = false;
                        this.btnInFile.Enabled = false;

                        Application.DoEvents();
                        this.bgwFromCbd.RunWorkerAsync("label_fromcdb_file");
                        this.synchronizationManager.DoRestore(saveDialog.FileName);

                        this.bgwFromCbd.CancelAsync();
                        this.rtbLog.AppendText(this.localRm.GetString("label_data_downloaded_file") + " " +
                            saveDialog.FileName + Environment.NewLine + Environment.NewLine);
                        Application.DoEvents();
                    }
                }
                catch (AppException ex)
                {
                    ErrorMessage.ShowAndLog(ex.Message, ex);
                }
                catch (Exception ex)
                {
                    ErrorMessage.ShowAndLog("error_getdate_fromcbd", ex);
                }

                #endregion
            }
            finally
            {
                this.bgwFromCbd.CancelAsync();
            }
        }

        #endregion

        #region saved-new-icod

        public delegate void SavedNewIcodEventHandler(object sender, EventArgs e);

        public event SavedNewIcodEventHandler SavedNewIcod;

        public void OnSaveNewIcod(object sender, EventArgs e)
        {
            this.rtbLog.AppendText(globalRm.GetString("label_trytosave_icodfile") + Environment.NewLine + Environment.NewLine);
            Application.DoEvents();
            string icodfile = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Data\\i.cod";
            FileStream fs;

            Arm currentArm = GlobalContextService.GetCurrentArm();
            if (currentArm == null)
            {
                ErrorMessage.Show("message_error", "error_current_armundefined");
            }

            fs = new FileStream(icodfile, FileMode.Create, FileAccess.Write);
            fs.Write(currentArm.ArmIcod.Icod, 0, currentArm.ArmIcod.Icod.Length);
            fs.Close();
            this.rtbLog.AppendText(globalRm.GetString("label_saved_icodfile_successfully") + " " + icodfile + Environment.NewLine + Environment.NewLine);
            Application.DoEvents();

            this.OnSavedNewIcod();
        }

        public virtual void OnSavedNewIcod()
        {
            if (this.SavedNewIcod != null)
            {
                this.SavedNewIcod(this, new EventArgs());
            }
        }

        #endregion

        #endregion

        #region background-worker-processing

        private void DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            FrmProgress f = new FrmProgress((System.ComponentModel.BackgroundWorker)sender, (string)e.Argument, 1u);
            f.ShowDialog();
        }

        private void RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this.btnStart.Enabled = true;
            // "In file" and "from CDB" only in mode 0
            this.InitForm();
        }

        #endregion
    }
}
