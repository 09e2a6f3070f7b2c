/*
 * A settings dialog for the current arm and user. The constructor takes the current arm and user
 * from GlobalContextService, loads their settings, fills the page-size and font-size lists, and
 * enables the admin-only controls by role. On Load, values from ArmSettingsHelper and the user's
 * settings are copied into the controls. Save runs BeforeSave, which checks the input and writes
 * it back, then persists the arm and user through their managers and republishes them to the
 * global context. The form will not close while ArmSettingsHelper holds no archive path, and
 * ItemCountChange fires after closing if the page size changed.
 */
using log4net;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Grain.Forms.messages;
using JalvaTor.Grain.util.helper;

namespace JalvaTor.Grain.Forms.admin
{
    /// <summary>
    /// Форма настроек.
    /// </summary>
    public partial class FrmSettings : Form
    {
        protected static readonly ILog log = LogManager.GetLogger(typeof(FrmSettings));

        /// <summary>
        /// Raised from FormClosed, not at save time, so handlers run after the dialog is gone and
        /// the new page size is already stored.
        /// </summary>
        public delegate void ItemCountChangeEventHandler(object sender, EventArgs e);
        public event ItemCountChangeEventHandler ItemCountChange;

        /// <summary>
        /// The user manager is created per form, while the arm manager is the shared singleton
        /// instance.
        /// </summary>
        IUserProfileManager userProfileManager = new UserProfileManager();
        IArmManager armManager = ArmManager.Instance;

        UserProfile userProfile;
        Arm arm;
        /// <summary>
        /// isAdmin controls which fields are editable and which ones BeforeSave writes.
        /// isItemCountChange is set only by BeforeSave and read in FormClosed.
        /// </summary>
        private bool isAdmin;
        private bool isItemCountChange;
        
        /// <summary>
        /// Конструктор формы <see cref="FrmSettings"/>.
        /// </summary>
        public FrmSettings()
        {
            // InitializeComponent must run first so the controls exist before InitForm sets their
            // Enabled state and list items.
            InitializeComponent();
            InitForm();
        }

        /// <summary>
        /// Инициализация формы.
        /// </summary>
        private void InitForm()
        {
            arm = GlobalContextService.GetCurrentArm();
            // With no current arm or user, the early return skips the combo box items and the role
            // check, so controls keep their designer defaults.
            if (arm == null)
            {
                ErrorMessage.Show("message_error", "error_current_armundefined");
                return;
            }

            armManager.LoadArmSettings(arm);

            userProfile = GlobalContextService.GetCurrentUser();
            if (userProfile == null)
            {
                ErrorMessage.Show("message_error", "error_current_userundefined");
                return;
            }

            userProfileManager.LoadUserSettings(userProfile);

            // Items must be added before Load, because BindingData selects existing items by
            // value.
            InitComboBox();

            // The expert field and both combo boxes stay enabled for every role, which matches
            // BeforeSave writing them regardless of isAdmin.
            isAdmin = userProfileManager.IsHasRole(userProfile, UserRoleTitle.Administrator);

            rtbAddress.Enabled = isAdmin;
            tbReferenceStart.Enabled = isAdmin;
            tbReferenceEnds.Enabled = isAdmin;
            tbPath.Enabled = isAdmin;
            btnChoosePath.Enabled = isAdmin;
            cbCreateArchWhenStart.Enabled = isAdmin;
            cbCreateArchWhenFinished.Enabled = isAdmin;
            cbReferBlankNr.Enabled = isAdmin;
        }

        /// <summary>
        /// Инициализация комбобоксов.
        /// </summary>
        private void InitComboBox()
        {
            // Items are boxed int and float. SelectedItem in BindingData matches only an equal
            // value of the same type, and BeforeSave unboxes them with (int) and (float), so these
            // types must stay as they are.
            cbItemCount.Items.Add(50);
            cbItemCount.Items.Add(100);
            cbItemCount.Items.Add(500);
            cbItemCount.Items.Add(1000);

            cbGridFontSize.Items.Add(7f);
            cbGridFontSize.Items.Add(8f);
            cbGridFontSize.Items.Add(9f);
            cbGridFontSize.Items.Add(10f);
        }

        /// <summary>
        /// Обработчик события Load.
        /// Выполняет привязку данных к элементам управления и последующие проверки.
        /// </summary>
        private void FrmSettings_Load(object sender, EventArgs e)
        {
            BindingData();

            // Only when the dialog is shown modally does it point the user at the archive path
            // with a tooltip.
            if (Modal)
            {
                ttArchivePath.Show("Необходимо корректно заполнить путь.", tbPath);
                tbPath.Focus(); 
            }
        }

        /// <summary>
        /// Привязка данных к элементам управления.
        /// </summary>
        private void BindingData()
        {
            rtbAddress.Text = ArmSettingsHelper.BelmevelInfo;
            tbExpert.Text = ArmSettingsHelper.Expert;
            // The "000000" format pads to six digits, so 42 is shown as "000042".
            tbReferenceStart.Text = ArmSettingsHelper.ReferenceNrStart.ToString("000000");
            tbReferenceEnds.Text = ArmSettingsHelper.ReferenceNrEnd.ToString("000000");
            tbPath.Text = ArmSettingsHelper.ArchiveFilePath;
            cbCreateArchWhenStart.Checked = ArmSettingsHelper.CreateArchWhenStart;
            cbCreateArchWhenFinished.Checked = ArmSettingsHelper.CreateArchWhenFinished;
            cbReferBlankNr.Checked = ArmSettingsHelper.ReferBlankNr;
            // If the stored page size is not 50, 100, 500 or 1000, nothing is selected and
            // SelectedIndex stays -1.
            cbItemCount.SelectedItem = userProfile.UserSettings.ItemCountOnPage;
            cbGridFontSize.SelectedItem = userProfile.UserSettings.GridFontSize;
        }

        /// <summary>
        /// Обработчик события Click кнопки "Сохранить".
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try 
            {
                // BeforeSave both checks and writes values. Values it stored before a failing
                // check stay in ArmSettingsHelper and userProfile, but nothing is persisted.
                if (!BeforeSave())
                {
                    return;
                }

                // The arm is saved before the user. If the arm save throws an AppException, the
                // user settings are not saved and the form stays open.
                armManager.SaveArmSettings(arm);
                GlobalContextService.SetCurrentArm(arm);

                userProfileManager.SaveUserSettings(userProfile);
                GlobalContextService.SetCurrentUser(userProfile);

                // Close still passes through FormClosing, which cancels it if the stored archive
                // path is empty.
                Close();
            }
            catch (AppException ex)
            {
                // Only AppException is caught here, so other exceptions leave this handler.
                ErrorMessage.ShowAndLog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Проверки перед сохранением.
        /// </summary>
        /// <returns>true, если проверки пройдены.</returns>
        private bool BeforeSave()
        {
            if (isAdmin)
            {
                string lastRefNrStart;
                try
                {
                    // The old value is captured as a padded string before being overwritten, for
                    // the change check below. int.Parse throws on empty or non-numeric text, which
                    // is reported as a bad start number.
                    lastRefNrStart = ArmSettingsHelper.ReferenceNrStart.ToString("000000");
                    ArmSettingsHelper.ReferenceNrStart = int.Parse(tbReferenceStart.Text);
                }
                catch (Exception ex)
                {
                    ErrorMessage.Show("error_wrong_referencenr_start", ex);
                    return false;
                }
                string lastRefNrEnd;
                try
                {
                    lastRefNrEnd = ArmSettingsHelper.ReferenceNrEnd.ToString("000000");
                    ArmSettingsHelper.ReferenceNrEnd = int.Parse(tbReferenceEnds.Text);
                }
                catch (Exception ex)
                {
                    ErrorMessage.Show("error_wrong_referencenr_end", ex);
                    return false;
                }

                // Equal bounds are allowed. A start of 100 with an end of 50 is rejected, although
                // both numbers are already stored at this point.
                if (ArmSettingsHelper.ReferenceNrStart > ArmSettingsHelper.ReferenceNrEnd)
                {
                    ErrorMessage.Show("message_error", "error_wrong_referencenr_range");
                    return false;
                }

                // This compares padded strings. An old value of 42 and typed text "42" both give
                // "000042", so the year is not touched. Changing either bound stamps the current
                // year.
                if (!lastRefNrStart.Equals(ArmSettingsHelper.ReferenceNrStart.ToString("000000")) ||
                    !lastRefNrEnd.Equals(ArmSettingsHelper.ReferenceNrEnd.ToString("000000")))
                {
                    ArmSettingsHelper.RangeModifyYear = DateTime.Now.Year;
                }

                ArmSettingsHelper.BelmevelInfo = rtbAddress.Text.Trim();
                ArmSettingsHelper.ArchiveFilePath = tbPath.Text.Trim();
                ArmSettingsHelper.CreateArchWhenStart = cbCreateArchWhenStart.Checked;
                ArmSettingsHelper.CreateArchWhenFinished = cbCreateArchWhenFinished.Checked;
                ArmSettingsHelper.ReferBlankNr = cbReferBlankNr.Checked;
            }

            // The expert name is saved for all users, with no role check.
            ArmSettingsHelper.Expert = tbExpert.Text.Trim();

            // Both combo boxes need a selection, since Items[SelectedIndex] is read directly.
            int prevValue = userProfile.UserSettings.ItemCountOnPage;
            if (prevValue != (int)cbItemCount.Items[cbItemCount.SelectedIndex])
            {
                isItemCountChange = true;
            }
            else
            {
                isItemCountChange = false;
            }

            userProfile.UserSettings.ItemCountOnPage = (int)cbItemCount.Items[cbItemCount.SelectedIndex];
            userProfile.UserSettings.GridFontSize = (float)cbGridFontSize.Items[cbGridFontSize.SelectedIndex];
            return true;
        }

        /// <summary>
        /// Обработчик события Click кнопки "Отменить".
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                armManager.LoadArmSettings(arm);
                userProfileManager.LoadUserSettings(userProfile);

                Close();
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Обработчик события Click кнопки выбора каталога.
        /// </summary>
        private void btnChoosePath_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.Description = "Выбор каталога для хранения архива." +
                    (string.IsNullOrEmpty(tbPath.Text) ? "" : "\nТекущий путь к каталогу: " + tbPath.Text);
                // An empty path falls back to the application's base directory as the starting
                // folder.
                folderBrowserDialog.SelectedPath = string.IsNullOrEmpty(tbPath.Text) ? AppDomain.CurrentDomain.BaseDirectory : tbPath.Text;
                folderBrowserDialog.ShowNewFolderButton = true;
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // Validation runs before the text box is updated. On failure, tbPath keeps
                        // its old value and the tooltip is shown again.
                        ValidateArchivePath(tbPath.Text, folderBrowserDialog.SelectedPath);
                        ttArchivePath.RemoveAll();
                    }
                    catch (AppException ex)
                    {
                        ttArchivePath.Show("Необходимо корректно заполнить путь.", tbPath);
                        ErrorMessage.Show(ex.Message, ex);
                        return;
                    }
                    tbPath.Text = folderBrowserDialog.SelectedPath;
                }
            }
        }

        private void FrmSettings_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The flag is set only by BeforeSave, so the event fires only after Save's checks have
            // run.
            if (isItemCountChange)
            {
                this.OnItemCountChange();
            }
        }

        public virtual void OnItemCountChange()
        {
            // Listeners receive this form as sender and a fresh EventArgs.
            if (ItemCountChange != null)
            {
                ItemCountChange(this, new EventArgs());
            }
        }

        /// <summary>
        /// Проверка пути к каталогу архива.
        /// </summary>
        /// <param name="currentPath">Текущий путь к архиву.</param>
        /// <param name="newPath">Новый путь к архиву.</param>
        private void ValidateArchivePath(string currentPath, string newPath)
        {
            if (string.IsNullOrEmpty(newPath))
            {
                throw new AppException("error_archive_folder_path_isempty");
            }
            // The remaining checks run only when the current path is empty or the stored archive
            // path differs from the chosen folder, so picking the stored folder again skips them.
            if (string.IsNullOrEmpty(currentPath) || !ArmSettingsHelper.ArchiveFilePath.Equals(newPath))
            {
                DirectoryInfo dir = new DirectoryInfo(newPath);
                if (dir.Exists)
                {
                    // The archive name joins AppType, the Belmevel index padded to three digits and the
                    // arm index padded to two. For example, Belmevel.Idx 7 and arm.Idx 3 give
                    // AppType_007_03.zip.
                    FileInfo fInfo = new FileInfo(dir.FullName + "\\" + Program.appSettings.AppType + "_" +
                        arm.Belmevel.Idx.ToString("000") + "_" +
                        arm.Idx.ToString("00") + ".zip");
                    // A folder that already holds this arm's archive file is rejected.
                    if (fInfo.Exists)
                    {
                        throw new AppException("error_new_archive_folder_path_contain_archive");
                    }
                }
                else
                {
                    // A folder that does not exist is rejected.
                    throw new AppException("error_archivedir_notfound");
                }
            }
        }

        /// <summary>
        /// Обработчик события FormClosing.
        /// </summary>
        private void FrmSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This checks the stored ArmSettingsHelper path, not tbPath. Every close, including
            // Cancel, is blocked until Save has stored a path, and only admins can write it.
            if (string.IsNullOrEmpty(ArmSettingsHelper.ArchiveFilePath))
            {
                e.Cancel = true;
                ErrorMessage.Show("message_error", "Необходимо указать путь для сохранения архивной копии базы данных");
            }
        }
    }
}
