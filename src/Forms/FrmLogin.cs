/*
 * Runs the login screen: it fills the Arm list and the login list for the current Arm, then passes
 * the entered credentials to the shared Authenticator. Only after authentication returns without
 * throwing does it optionally archive, open the main form and close itself. The isHaveUsers flag
 * sets the mode: choosing an existing login from a fixed list, or typing a new login when there
 * are no users yet. The current Arm is read from the global context before the lists are built,
 * because the user list is queried by it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.exception;
using System.Resources;
using JalvaTor.Grain.util.helper;
using JalvaTor.Grain.Forms.messages;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.Framework.action;
using JalvaTor.Framework.security;
using JalvaTor.Framework.events;
using System.IO;
using JalvaTor.Framework.service;

namespace JalvaTor.Grain.Forms
{
    public partial class FrmLogin : Form
    {
        /// <summary>
        /// When true, the login is read from the list's SelectedValue; when false, it is read from
        /// typed text and true is passed as the last argument to Authenticate.
        /// </summary>
        bool isHaveUsers;
        private ResourceManager localRm;
        private IGlobalResourceManager globalRm;
        Arm currentArm;

        public FrmLogin(bool isHaveUsers)
        {
            InitializeComponent();
            localRm = new ResourceManager(typeof(FrmLogin));
            globalRm = GlobalContextService.GetGlobalResourseManager();
            this.isHaveUsers = isHaveUsers;
            currentArm = GlobalContextService.GetCurrentArm();
            // currentArm must be set before InitForm, since InitUserList queries users by it; a
            // null Arm only shows an error and construction continues.
            InitForm();
            if (currentArm == null)
                ErrorMessage.Show("message_error", "error_current_armundefined");
        }

        private void InitForm()
        {
            InitArmList();
            InitUserList(isHaveUsers);
            if (isHaveUsers)
                rtbInfo.Text = localRm.GetString("label_loginUserInfo");
            else
                rtbInfo.Text = localRm.GetString("label_addNewAdminUser");
        }

        private void InitUserList(bool isHaveUsers)
        {
            try
            {
                IUserProfileManager userManager = new UserProfileManager();
                IList<UserProfile> users = userManager.GetUserListByArm(currentArm);
                // DisplayMember and ValueMember are both "Login", so SelectedValue is the login
                // string that btnLogin_Click casts to string.
                cbLogin.DataSource = users;
                cbLogin.DisplayMember = "Login";
                cbLogin.ValueMember = "Login";
                // DropDownList allows only existing entries, while DropDown lets a new login be
                // typed when there are no users.
                if (isHaveUsers)
                    cbLogin.DropDownStyle = ComboBoxStyle.DropDownList;
                else
                    cbLogin.DropDownStyle = ComboBoxStyle.DropDown;
                // The handler is attached after DataSource is set, so the initial binding does not
                // trigger it.
                cbLogin.SelectedValueChanged += new EventHandler(cbLogin_SelectedValueChanged);
            }
            catch (AppException ae)
            {
                // Failures are caught, so the form still opens, possibly with an empty list.
                ErrorMessage.ShowAndLog(ae.Message, ae);
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_check_usersbyarm", ex);
            }
        }

        private void InitArmList()
        {
            try
            {
                ArmListAction action = new ArmListAction();
                IList<Arm> arms = action.List;
                cbArm.DataSource = arms;
                // Items show their Message property, and SelectedValue is their Id.
                cbArm.DisplayMember = "Message";
                cbArm.ValueMember = "Id";
                cbArm.SelectedValueChanged += new EventHandler(cbArm_SelectedValueChanged);
            }
            catch (AppException ae)
            {
                ErrorMessage.ShowAndLog(ae.Message, ae);
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_system", ex);
            }
        }

        private void cbLogin_SelectedValueChanged(object sender, EventArgs e)
        {
            // Clears the password whenever the chosen login changes, so a password typed for one
            // user is not sent with another login.
            tbPassword.Text = string.Empty;
        }

        private void cbArm_SelectedValueChanged(object sender, EventArgs e)
        {
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Ends the whole application, not just this form.
            Application.Exit();
        }

        // Login to System
        private void btnLogin_Click(object sender, EventArgs e)
        {
            try
            {
                // Authenticator is a shared instance, so each handler is removed before it is
                // added again; otherwise every repeated click would subscribe it once more and
                // show the warnings several times.
                Authenticator authenticator = Authenticator.Instance;
                authenticator.IcodBeforeExpired -=
                    new Authenticator.IcodBeforeExpiredEventHandler(OnIcodBeforeExpired);
                authenticator.IcodBeforeExpired +=
                    new Authenticator.IcodBeforeExpiredEventHandler(OnIcodBeforeExpired);
                authenticator.IcodExpiredFull -=
                    new Authenticator.IcodExpiredFullEventHandler(OnIcodExpiredFull);
                authenticator.IcodExpiredFull +=
                    new Authenticator.IcodExpiredFullEventHandler(OnIcodExpiredFull);
                // Example: with no users, typing " admin " submits "admin".
                authenticator.Authenticate((isHaveUsers ? 
                    (string)cbLogin.SelectedValue :
                    cbLogin.Text.Trim()),
                    tbPassword.Text.Trim(), currentArm,!isHaveUsers);
                // Archive errors are handled inside ArchiveBeforeStart, so the main form opens
                // even if archiving fails.
                ArchiveBeforeStart();
                // Open main menu
                FrmMainForm frm = new FrmMainForm();
                frm.Show();
                this.Close();
            }
            catch (AppLoginException ale)
            {
                // Exceptions that are not AppException are not caught here.
                ErrorMessage.ShowAndLog(ale.Message, ale);
            }
            catch (AppException ae)
            {
                ErrorMessage.ShowAndLog(ae.Message, ae);
            }
        }

        private void OnIcodBeforeExpired(object sender, AuthenticatorEventArgs e)
        {
            // The number of days from the event is inserted into the localized warning template.
            ErrorMessage.Show("message_warning", String.Format(globalRm.GetString("warning_icod_will_expire_fewdays"), e.Days));
        }

        private void OnIcodExpiredFull(object sender, EventArgs e)
        {
            ErrorMessage.Show("message_warning", "warning_icod_expired_contactadmin");
        }

        private void FrmLogin_Load(object sender, EventArgs e)
        {
            cbArm_SelectedValueChanged(this, new EventArgs());
        }

        private void tbPassword_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Pressing Enter in the password box submits the form the same way as the login
            // button.
            if(e.KeyChar=='\r') //Enter
                this.btnLogin_Click(this, new EventArgs());
        }

        private void ArchiveBeforeStart()
        {
            //Create archive before login
            Arm currentArm = GlobalContextService.GetCurrentArm();
            // Archiving stops when it is null.
            if (currentArm == null)
            {
                ErrorMessage.Show("message_error", "error_current_armundefined");
                return;
            }

            //If Archive needed, create archive
            if (ArmSettingsHelper.CreateArchWhenStart)
            {
                try
                {
                    String archiveFileName = ArmSettingsHelper.ArchiveFilePath;
                    //Directory validation
                    if (String.IsNullOrEmpty(archiveFileName))
                    {
                        // With no configured path, it uses a "backup" folder under the application
                        // base directory and creates it if missing; a configured path is used
                        // without this check.
                        archiveFileName = AppDomain.CurrentDomain.BaseDirectory + "backup";
                        DirectoryInfo di = new DirectoryInfo(archiveFileName);
                        if (!di.Exists) { di.Create(); }
                    }

                    //Create archive
                    ArchiveManager archiveManager = ArchiveManager.Instance;
                    archiveManager.CreateArchive(archiveFileName, Program.appSettings.AppType);
                }
                catch(AppException ae)
                {
                    // Archive failures are shown and logged but do not block login.
                    ErrorMessage.ShowAndLog("error_archive_beforestart", ae);
                }
                catch (Exception ex)
                {
                    ErrorMessage.ShowAndLog("error_archive_beforestart", ex);
                }
            }
        }
    }
}
