/*
 * Edits or creates a UserProfile in a dialog. The constructor sets the thread culture, builds the
 * controls, and binds the login box and the first password box to the profile through bsUser. On
 * OK the inputs are checked, the bound values are written into the profile, and
 * UserProfileListAction then updates or creates it. In mode 0 a successful save also raises
 * UpdateList so a listener can refresh. An AppException keeps the dialog open.
 */
using System;

using System.Windows.Forms;

using System.Globalization;
using System.Threading;

using JalvaTor.Framework.exception;
using JalvaTor.Framework.service;
using JalvaTor.Grain.Forms.messages;
using JalvaTor.Framework.model;
using JalvaTor.Framework.action;

namespace JalvaTor.Grain.Forms.admin
{
    public partial class FrmUser : Form
    {
        private UserProfile user;
        private UserProfile currentUser;
        private uint frmMode;

        public UserProfileListAction currentAction;

        public FrmUser(UserProfile user, uint frmMode)
        {
            // This must run before InitializeComponent, because ApplyResources loads localized
            // texts for the current UI culture.
            this.SetCultureInfo(Program.appSettings.Culture);

            InitializeComponent();

            this.currentAction = new UserProfileListAction();

            this.user = user;
            this.frmMode = frmMode;

            this.InitForm();
        }

        private void SetCultureInfo(string culture)
        {
            CultureInfo cultureInfo = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }

        private void InitForm()
        {
            // A missing current user is only reported and logged. The form still opens, and the
            // self-edit check on save is skipped.
            this.currentUser = GlobalContextService.GetCurrentUser();

            if (this.currentUser == null)
            {
                ErrorMessage.ShowAndLog("message_error", "error_current_userundefined");
            }

            this.bsUser.DataSource = this.user;

            // Only Login and Password are bound. The second password box is compared on OK and
            // never stored.
            this.tbLogin.DataBindings.Add("Text", this.bsUser, "Login");
            this.tbPassword1.DataBindings.Add("Text", this.bsUser, "Password");

            //mode
            if (this.frmMode == 1)
            {
                // Mode 1 locks the login, and a save in this mode does not raise UpdateList.
                this.tbLogin.Enabled = false;
            }
        }

        #region events
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(this.tbLogin.Text))
            {
                ErrorMessage.Show("message_error", "error_login_isempty");

                return;
            }

            // A one- or two-character login, such as "ab", is rejected.
            if (this.tbLogin.Text.Length < 3)
            {
                ErrorMessage.Show("message_error", "error_login_istoosmall");

                return;
            }

            // The comparison is ordinal and case-sensitive, so two empty passwords pass.
            if (!this.tbPassword1.Text.Equals(this.tbPassword2.Text))
            {
                ErrorMessage.Show("message_error", "error_password_incorrect");

                return;
            }
            

            // The values reach the profile only after validation. Notifications are switched off
            // so the two writes raise no ListChanged events.
            this.bsUser.RaiseListChangedEvents = false;
            this.tbLogin.DataBindings["Text"].WriteValue();
            this.tbPassword1.DataBindings["Text"].WriteValue();
            this.bsUser.RaiseListChangedEvents = true;


            try
            {
                this.currentAction.setModel(this.user);

                // An Id above 0 means an existing profile; 0 or below means a new one.
                if (this.user.Id > 0)
                {
                    //update user
                    this.currentAction.updateModel();

                    if (this.currentUser != null && this.user.Id == this.currentUser.Id)
                    {
                        //if the current user was modified, update it
                        GlobalContextService.SetCurrentUser(this.user);
                    }
                }
                else
                {
                    //create user
                    this.currentAction.createModel();
                }

                if (this.frmMode == 0)
                {
                    this.OnUpdateList();
                }
                
            }
            catch (AppException ex)
            {
                // The profile already holds the edited values even though the save failed.
                MessageBox.Show(ex.Message, "message_error", MessageBoxButtons.OK);
                return;
            }

            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion events

        #region custom evenement: update a listView
        public delegate void UpdateListEventHandler(object sender, EventArgs e);
        public event UpdateListEventHandler UpdateList;
        /// <summary>
        /// The form is passed as sender, and nothing happens when no handler is attached.
        /// </summary>
        public virtual void OnUpdateList()
        {
            if (UpdateList != null)
            {
                UpdateList(this, new EventArgs());
            }
        }
        #endregion
    }


}
