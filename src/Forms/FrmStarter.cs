/*
 * Runs a chain of startup checks when the form is first shown and reports each result as coloured
 * text in the read-only rich text box while the progress bar advances. The checks echo the
 * configuration, find and start the Firebird server and build the NHibernate session factory, then
 * validate the identity file under Data and load or create the workstation record into `arm`, then
 * look up that record's users. Each check stops the chain on failure. The Print helpers set
 * warning, error and critical flags, and EndCheckAppication reads them to wire the button either
 * to exit the application or to open the login dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Resources;
using System.Windows.Forms;
using log4net;
using Microsoft.Win32;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.security;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Framework.util.xml.PojoClasses;
using JalvaTor.Grain.Forms.events;
using JalvaTor.Grain.Forms.messages;
using JalvaTor.Grain.manager;
using JalvaTor.Grain.util.xml;
using JalvaTor.Grain.models;

namespace JalvaTor.Grain.Forms
{
	public class FrmStarter : Form
	{
		/// <summary>
		/// Carries the workstation record chosen at startup to subscribers of SetCurrentArm.
		/// </summary>
		public delegate void SetCurrentArmEventHandler(object sender, ChooseEventArgs<Arm> e);

		private IContainer components;

		private TableLayoutPanel tlpMain;

		private Label lbInfo;

		private ProgressBar progressBar;

		private RichTextBox rtbInfo;

		private Button btnContinue;

		/// <summary>
		/// Set by CheckUsersByArm and passed to FrmLogin when Continue runs.
		/// </summary>
		private bool isHaveUsers;

		private ResourceManager localRm;

		protected static readonly ILog log = LogManager.GetLogger(typeof(FrmStarter));

		/// <summary>
		/// Null until CheckIcod loads or creates the record; CheckUsersByArm and btnContinue_Click
		/// both read it afterwards.
		/// </summary>
		private Arm arm;

		/// <summary>
		/// This flag and the two after it are only ever set to true, by the Print helpers or
		/// InterruptChecking. EndCheckAppication ranks them critical, then error, then warning.
		/// </summary>
		private bool isHaveWarning;

		private bool isHaveError;

		private bool isHaveCriticalError;

		/// <summary>
		/// Owned by the form and disposed in Dispose.
		/// </summary>
		private readonly Font printFont = new Font("Microsoft Sans Serif", 10f);

		/// <summary>
		/// Points at DBGRAIN.FDB in the Data folder beside the executable, the same file
		/// CheckFirebird registers with SetAliasLdb.
		/// </summary>
		private string connectionString = "Server=localhost;Database=" + Path.GetDirectoryName(Application.ExecutablePath) + "\\Data\\DBGRAIN.FDB;User=SYSDBA;Password=<db-password>; charset=UTF8";

		public event SetCurrentArmEventHandler SetCurrentArm;

		/// <summary>
		/// Also releases printFont, which the designer's components container does not track.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			if (disposing)
			{
				printFont.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JalvaTor.Grain.Forms.FrmStarter));
			this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this.lbInfo = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.rtbInfo = new System.Windows.Forms.RichTextBox();
			this.btnContinue = new System.Windows.Forms.Button();
			this.tlpMain.SuspendLayout();
			this.SuspendLayout();
			resources.ApplyResources(this.tlpMain, "tlpMain");
			this.tlpMain.Controls.Add(this.lbInfo, 0, 0);
			this.tlpMain.Controls.Add(this.progressBar, 0, 1);
			this.tlpMain.Controls.Add(this.rtbInfo, 0, 2);
			this.tlpMain.Controls.Add(this.btnContinue, 0, 3);
			this.tlpMain.Name = "tlpMain";
			resources.ApplyResources(this.lbInfo, "lbInfo");
			this.lbInfo.Name = "lbInfo";
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.Name = "progressBar";
			this.rtbInfo.BackColor = System.Drawing.SystemColors.Info;
			this.rtbInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.rtbInfo, "rtbInfo");
			this.rtbInfo.Name = "rtbInfo";
			this.rtbInfo.ReadOnly = true;
			resources.ApplyResources(this.btnContinue, "btnContinue");
			this.btnContinue.Name = "btnContinue";
			this.btnContinue.UseVisualStyleBackColor = true;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this.tlpMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FrmStarter";
			this.Shown += new System.EventHandler(this.FrmStarter_Shown);
			this.tlpMain.ResumeLayout(false);
			this.tlpMain.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Raises SetCurrentArm only when at least one handler is attached.
		/// </summary>
		public virtual void OnSetCurrentArm(Arm arm)
		{
			if (SetCurrentArm != null)
			{
				SetCurrentArm(this, new ChooseEventArgs<Arm>(arm));
			}
		}

		public FrmStarter()
		{
			InitializeComponent();
			// Supplies every label and message string used by the checks, keyed by resource name.
			localRm = new ResourceManager(typeof(FrmStarter));
		}

		private void FrmStarter_Shown(object sender, EventArgs e)
		{
			// The button stays disabled while the checks run. Its Click handler is attached only
			// by EndCheckAppication at the end of the run.
			btnContinue.Enabled = false;
			CheckAppication();
			btnContinue.Enabled = true;
		}

		private void btnContinue_Click(object sender, EventArgs e)
		{
			// Hides the form rather than closing it. LoadArmSettings runs before subscribers are
			// told the current record. ShowDialog then blocks until the login dialog closes.
			base.Visible = false;
			IArmManager armMgr = ArmManager.Instance;
			armMgr.LoadArmSettings(arm);
			OnSetCurrentArm(arm);
			FrmLogin frmLogin = new FrmLogin(isHaveUsers);
			frmLogin.ShowDialog();
		}

		private void btnContinue_Click_Close(object sender, EventArgs e)
		{
			// Attached only on the critical-error path, where the button is relabelled as Close.
			Application.Exit();
		}

		/// <summary>
		/// Setting SelectionFont and SelectionColor before SelectedText gives the inserted text
		/// that style at the current caret position.
		/// </summary>
		private void PrintInfo(string value)
		{
			rtbInfo.SelectionFont = printFont;
			rtbInfo.SelectionColor = Color.Black;
			rtbInfo.SelectedText = value;
		}

		private void PrintWarning(string value)
		{
			rtbInfo.SelectionFont = printFont;
			rtbInfo.SelectionColor = Color.Blue;
			rtbInfo.SelectedText = value;
			isHaveWarning = true;
		}

		private void PrintError(string value)
		{
			rtbInfo.SelectionFont = printFont;
			rtbInfo.SelectionColor = Color.Orange;
			rtbInfo.SelectedText = value;
			isHaveError = true;
		}

		private void PrintCriticalError(string value)
		{
			rtbInfo.SelectionFont = printFont;
			rtbInfo.SelectionColor = Color.Red;
			rtbInfo.SelectedText = value;
			isHaveCriticalError = true;
		}

		/// <summary>
		/// Forces the critical path in EndCheckAppication after an exception, so the button exits
		/// the application.
		/// </summary>
		private void InterruptChecking()
		{
			isHaveCriticalError = true;
			EndCheckAppication();
		}

		/// <summary>
		/// Performs four progress steps of 25 each, moving the bar 100 of its 500.
		/// </summary>
		private void CheckAppConfig()
		{
			lbInfo.Text = localRm.GetString("label_check_app_config");
			Application.DoEvents();
			PrintInfo(localRm.GetString("label_app_config_progType") + " " + Program.appSettings.AppType + Environment.NewLine);
			progressBar.PerformStep();
			Application.DoEvents();
			PrintInfo(localRm.GetString("label_app_config_lang") + " " + Program.appSettings.Culture + Environment.NewLine);
			progressBar.PerformStep();
			Application.DoEvents();
			PrintInfo(localRm.GetString("label_app_version") + " " + Program.GetArmVersion() + Environment.NewLine);
			progressBar.PerformStep();
			Application.DoEvents();
			rtbInfo.AppendText(Environment.NewLine);
			progressBar.PerformStep();
			Application.DoEvents();
		}

		/// <summary>
		/// Returns false after printing a critical error if the registry key or its DefaultInstance
		/// value is missing. An exception while opening the key is logged and treated as a missing
		/// key.
		/// </summary>
		private bool CheckFirebird()
		{
			lbInfo.Text = localRm.GetString("label_check_app_firebird");
			progressBar.PerformStep();
			Application.DoEvents();
			RegistryKey fbRootKey = null;
			try
			{
				fbRootKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Firebird Project\\Firebird Server\\Instances");
			}
			catch (Exception ex)
			{
				log.Error("label_app_firebird_notfound", ex);
			}
			if (fbRootKey == null)
			{
				PrintCriticalError(localRm.GetString("label_app_firebird_notfound") + Environment.NewLine);
				Application.DoEvents();
				return false;
			}
			string fbInstance;
			// The key is disposed as soon as the value is read.
			using (fbRootKey)
			{
				fbInstance = (string)fbRootKey.GetValue("DefaultInstance");
			}
			if (string.IsNullOrEmpty(fbInstance))
			{
				PrintCriticalError(localRm.GetString("label_app_firebird_notfound") + Environment.NewLine);
				Application.DoEvents();
				return false;
			}
			PrintInfo(localRm.GetString("label_app_firebird_path_found") + " " + fbInstance + Environment.NewLine);
			// DefaultInstance is used as a directory prefix, so it must end with a separator. For
			// example, "C:\Firebird\" gives "C:\Firebird\bin\fbserver.exe".
			GlobalContextService.SetDBMSExePath(fbInstance + "bin\\fbserver.exe");
			bool isServerStarted = CheckStartFbProcess(fbInstance);
			if (!isServerStarted)
			{
				return false;
			}
			// Runs only once the server is running or was started, so session-factory setup is not
			// attempted without a server.
			GlobalContextService.SetAliasLdb(Path.GetDirectoryName(Application.ExecutablePath) + "\\Data\\DBGRAIN.FDB");
			AddHibernateClass();
			return true;
		}

		/// <summary>
		/// Registers each attribute-mapped entity, sets the connection string and builds the
		/// session factory before publishing the manager globally. FixFieldInDb comes last because
		/// it needs that factory, and CheckIcod relies on this order since it runs afterwards.
		/// </summary>
		private void AddHibernateClass()
		{
			NHibernateSessionManager sessionMngr = NHibernateSessionManager.Instance;
			sessionMngr.cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(Acod)));
			sessionMngr.cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(Certificate)));
			sessionMngr.cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(CertificateItem)));
			sessionMngr.cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(Ecod)));
			sessionMngr.cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(Fcod)));
			sessionMngr.cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(CertificateSearch)));
			sessionMngr.cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(Contragent)));
			sessionMngr.cfg.SetProperty("connection.connection_string", connectionString);
			sessionMngr.InitSessionFactory();
			GlobalContextService.SetNHibernateSessionManager(sessionMngr);
			CertificateManager.Instance.FixFieldInDb();
		}

		/// <summary>
		/// Compares process names exactly, so the test is case-sensitive. When no match is found it
		/// launches fbserver.exe with "-a" and returns without waiting for the server to accept
		/// connections.
		/// </summary>
		private bool CheckStartFbProcess(string firebird_path)
		{
			bool isFbServerRunning = false;
			Process[] processlist = Process.GetProcesses();
			foreach (Process theprocess in processlist)
			{
				if (theprocess.ProcessName.Equals("fbserver"))
				{
					isFbServerRunning = true;
					break;
				}
			}
			if (!isFbServerRunning)
			{
				FileInfo fbServerFileInfo = new FileInfo(firebird_path + "bin\\fbserver.exe");
				if (!fbServerFileInfo.Exists)
				{
					PrintCriticalError(localRm.GetString("label_app_firebird_exe_notfound") + Environment.NewLine);
					return false;
				}
				Process runFbServerProcess = null;
				try
				{
					runFbServerProcess = new Process
					{
						StartInfo = 
						{
							FileName = fbServerFileInfo.FullName,
							Arguments = "-a"
						}
					};
					runFbServerProcess.Start();
					// Disposing the Process object only releases the local handle. The started
					// server keeps running.
					runFbServerProcess.Dispose();
				}
				catch (Exception)
				{
					PrintCriticalError(localRm.GetString("label_app_firebird_cant_startprocess") + Environment.NewLine);
					return false;
				}
				PrintInfo(localRm.GetString("label_app_firebird_processstarted") + Environment.NewLine);
			}
			else
			{
				PrintInfo(localRm.GetString("label_app_firebird_process_alreadyrunning") + Environment.NewLine);
			}
			return true;
		}

		/// <summary>
		/// Fails with a critical error if i.cod is absent from Data or its certificate type differs
		/// from the one mapped from the configured application type. Otherwise it prints the file's
		/// fields and creates or updates the stored workstation record.
		/// </summary>
		private bool CheckIcod()
		{
			lbInfo.Text = localRm.GetString("label_check_app_icod");
			progressBar.PerformStep();
			Application.DoEvents();
			FileInfo icodFileInfo = new FileInfo(Path.GetDirectoryName(Application.ExecutablePath) + "\\Data\\i.cod");
			if (!icodFileInfo.Exists)
			{
				PrintCriticalError(localRm.GetString("label_app_icod_notexist_indatadir") + Environment.NewLine);
				Application.DoEvents();
				return false;
			}
			progressBar.PerformStep();
			PrintInfo(localRm.GetString("label_app_icod_found_indatadir") + Environment.NewLine);
			Application.DoEvents();
			PrintInfo(localRm.GetString("label_app_icod_info") + Environment.NewLine);
			Application.DoEvents();
			XmlParser.Init();
			IStarterManager starterMngr = new StarterManager();
			IcodInfo localIcod = starterMngr.LoadIcodFromDisk(icodFileInfo.FullName);
			if (!localIcod.sertType.Equals(ExtentionCertificateType.GetType4Sync(Program.appSettings.AppType)))
			{
				PrintCriticalError(localRm.GetString("label_app_icod_certtype_wrong") + Environment.NewLine);
				Application.DoEvents();
				return false;
			}
			PrintInfo("\t" + localRm.GetString("label_app_icod_belmevelNr") + " " + localIcod.belmevelNr + Environment.NewLine);
			Application.DoEvents();
			PrintInfo("\t" + localRm.GetString("label_app_icod_belmevelName") + " " + localIcod.belmevelName + Environment.NewLine);
			Application.DoEvents();
			PrintInfo("\t" + localRm.GetString("label_app_icod_armNr") + " " + localIcod.armNr + Environment.NewLine);
			Application.DoEvents();
			// Formats the date as day.month.year, e.g. 05.03.2025.
			PrintInfo("\t" + localRm.GetString("label_app_icod_keyExpiration") + " " + localIcod.keyExpiration.ToString("dd.MM.yyyy") + Environment.NewLine);
			Application.DoEvents();
			IArmManager armMngr = new ArmManager();
			arm = armMngr.GetArm();
			// A stored record whose BELMEVEL or workstation number differs from the identity file is
			// reported with a warning per field. The record is then refused as a critical error.
			bool isNotEqualsArm = false;
			// A first run has no stored record, so the comparison is skipped and a new record is
			// added below.
			if (arm != null)
			{
				if (localIcod.belmevelNr != arm.Belmevel.Idx)
				{
					isNotEqualsArm = true;
					PrintWarning(localRm.GetString("label_app_armicod_belmevelNr_notequals") + Environment.NewLine);
					Application.DoEvents();
				}
				if (localIcod.armNr != arm.Idx)
				{
					isNotEqualsArm = true;
					PrintWarning(localRm.GetString("label_app_armicod_armNr_notequals") + Environment.NewLine);
					Application.DoEvents();
				}
				if (isNotEqualsArm)
				{
					// Prints only a newline, which still sets the critical flag so
					// EndCheckAppication takes the close path.
					PrintCriticalError(Environment.NewLine);
					return false;
				}
			}
			progressBar.PerformStep();
			if (arm == null)
			{
				arm = starterMngr.AddNewArm(localIcod, Program.GetArmVersion());
				PrintInfo(localRm.GetString("label_app_armicod_newarm_added") + Environment.NewLine);
				Application.DoEvents();
			}
			else
			{
				arm = starterMngr.UpdateArm(arm, localIcod, Program.GetArmVersion());
			}
			// When AddNewIcod returns a result, its Arm replaces `arm`. The version is then set on
			// that in-memory object.
			if (arm != null)
			{
				ArmIcod icod = starterMngr.AddNewIcod(localIcod, icodFileInfo.FullName);
				if (icod != null)
				{
					arm = icod.Arm;
				}
				arm.Version = Program.GetArmVersion();
				PrintInfo(localRm.GetString("label_app_armicod_newicod_added") + Environment.NewLine);
				Application.DoEvents();
			}
			rtbInfo.AppendText(Environment.NewLine);
			progressBar.PerformStep();
			return true;
		}

		/// <summary>
		/// isHaveUsers is true only for a non-null list with at least one entry. A null list counts
		/// as no users.
		/// </summary>
		private void CheckUsersByArm()
		{
			lbInfo.Text = localRm.GetString("label_check_app_users");
			progressBar.PerformStep();
			Application.DoEvents();
			IUserProfileManager userMngr = new UserProfileManager();
			IList<UserProfile> userList = userMngr.GetUserListByArm(arm);
			isHaveUsers = (userList != null && userList.Count > 0);
			progressBar.PerformStep();
			progressBar.PerformStep();
			progressBar.PerformStep();
		}

		private void CheckAppication()
		{
			// With Maximum 500 and Step 25, each PerformStep advances the bar by one twentieth.
			progressBar.Value = 0;
			progressBar.Minimum = 0;
			progressBar.Maximum = 500;
			progressBar.Step = 25;
			if (progressBar.Value == progressBar.Maximum)
			{
				progressBar.Value = progressBar.Minimum;
			}
			CheckAppConfig();
			try
			{
				// Exceptions from session-factory setup and FixFieldInDb are caught here too,
				// because they run inside CheckFirebird.
				if (!CheckFirebird())
				{
					// A false return already printed a critical error, so the flag is set before
					// EndCheckAppication runs.
					EndCheckAppication();
					return;
				}
			}
			catch (Exception ex)
			{
				ErrorMessage.ShowAndLog("error_check_localdatabase", ex);
				InterruptChecking();
				return;
			}
			try
			{
				// AppException and every other exception take the same path: show and log, then
				// interrupt.
				if (!CheckIcod())
				{
					EndCheckAppication();
					return;
				}
			}
			catch (AppException ex)
			{
				ErrorMessage.ShowAndLog("error_check_icod", ex);
				InterruptChecking();
				return;
			}
			catch (Exception ex)
			{
				ErrorMessage.ShowAndLog("error_check_icod", ex);
				InterruptChecking();
				return;
			}
			try
			{
				CheckUsersByArm();
			}
			catch (AppException ex)
			{
				ErrorMessage.ShowAndLog("error_check_usersbyarm", ex);
				InterruptChecking();
				return;
			}
			catch (Exception ex)
			{
				ErrorMessage.ShowAndLog("error_check_usersbyarm", ex);
				InterruptChecking();
				return;
			}
			progressBar.PerformStep();
			progressBar.PerformStep();
			progressBar.PerformStep();
			progressBar.PerformStep();
			// Reached only when every check passed.
			lbInfo.Text = localRm.GetString("label_check_app_completed");
			EndCheckAppication();
			btnContinue.Select();
		}

		private void EndCheckAppication()
		{
			// The Click handler is attached here, so each outcome gives the button exactly one
			// action.
			if (isHaveCriticalError)
			{
				rtbInfo.Visible = true;
				PrintCriticalError(localRm.GetString("label_app_critical_error") + Environment.NewLine);
				btnContinue.Click += btnContinue_Click_Close;
				btnContinue.Text = localRm.GetString("label_btn_close");
			}
			else if (isHaveError)
			{
				rtbInfo.Visible = true;
				PrintError(localRm.GetString("label_app_error") + Environment.NewLine);
				btnContinue.Click += btnContinue_Click;
			}
			else if (isHaveWarning)
			{
				rtbInfo.Visible = true;
				PrintWarning(localRm.GetString("label_app_warning") + Environment.NewLine);
				btnContinue.Click += btnContinue_Click;
			}
			else
			{
				btnContinue.Click += btnContinue_Click;
				// With no warnings or errors, Continue is triggered immediately. The form hides
				// and the login dialog opens with no user click, still inside the Shown handler.
				btnContinue_Click(this, new EventArgs());
			}
		}
	}
}
