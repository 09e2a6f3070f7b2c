/*
 * Builds the program's main window as an MDI container whose menu opens the certificate journal as
 * one maximized child and every other screen as a modal dialog. The journal is kept in one field
 * so that later actions can reach it: a synchronization re-reads its page, and the settings dialog
 * is wired to its page-size handler. When the window is first shown, a workstation with no archive
 * path is sent to settings before the journal opens. On close, an archive may be written before
 * the whole application exits.
 */
using System;
using System.Windows.Forms;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Grain.Forms.admin;
using JalvaTor.Grain.Forms.admin.synchronization;
using JalvaTor.Grain.Forms.certificate;
using JalvaTor.Grain.Forms.events;
using JalvaTor.Grain.Forms.messages;
using JalvaTor.Grain.Forms.reference;
using JalvaTor.Grain.util.helper;

namespace JalvaTor.Grain.Forms
{
    /// <summary>
    /// The main window: a menu that opens each screen of the program. Closing it ends the
    /// program, after the archive when the settings ask for one.
    /// </summary>
    public class FrmMainForm : Form
    {
        private readonly MenuStrip menu = new MenuStrip();
        private FrmCertificates journal;

        public FrmMainForm()
        {
            Text = "Зерно: сертификаты происхождения";
            ClientSize = new System.Drawing.Size(900, 600);
            StartPosition = FormStartPosition.CenterScreen;
            // Needed because the journal is opened with this form as its MdiParent.
            IsMdiContainer = true;
            MainMenuStrip = menu;
            Controls.Add(menu);
            AddMenu("Сертификаты", Item("Журнал сертификатов", (s, e) => OpenJournal()));
            // The same contragent screen serves both lists, with 0 for the senders item and 1 for
            // the recipients item.
            AddMenu("Справочники",
                Item("Страны", (s, e) => new FrmAcod().ShowDialog(this)),
                Item("Виды упаковки", (s, e) => new FrmEcod((uint)FormMode.IndependentMode).ShowDialog(this)),
                Item("Отправители", (s, e) => new FrmContragents((uint)FormMode.IndependentMode, 0).ShowDialog(this)),
                Item("Получатели", (s, e) => new FrmContragents((uint)FormMode.IndependentMode, 1).ShowDialog(this)));
            // Both user items open FrmUser: mode 0u with a new profile bound to the current
            // workstation, and mode 1u with the current user's own profile.
            AddMenu("Сервис",
                Item("Синхронизация с ЦБД", OpenSynchronization),
                Item("Настройки", OpenSettings),
                Item("Новый пользователь", (s, e) => new FrmUser(new UserProfile { Arm = GlobalContextService.GetCurrentArm() }, 0u).ShowDialog(this)),
                Item("Сменить пароль", (s, e) => new FrmUser(GlobalContextService.GetCurrentUser(), 1u).ShowDialog(this)),
                Item("О программе", (s, e) => new FrmAbout().ShowDialog(this)),
                Item("Выход", (s, e) => Close()));
            Shown += FrmMainForm_Shown;
            FormClosed += FrmMainForm_FormClosed;
        }

        private ToolStripMenuItem AddMenu(string text, params ToolStripItem[] items)
        {
            ToolStripMenuItem menuItem = new ToolStripMenuItem(text);
            menuItem.DropDownItems.AddRange(items);
            menu.Items.Add(menuItem);
            return menuItem;
        }

        private static ToolStripMenuItem Item(string text, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            item.Click += click;
            return item;
        }

        /// <summary>
        /// A closed MDI child is disposed but the field still points to it, so both checks are
        /// needed before the journal is reused or touched.
        /// </summary>
        private bool JournalOpen
        {
            get { return journal != null && !journal.IsDisposed; }
        }

        private void OpenJournal()
        {
            // Only one journal exists at a time; a second click brings the existing one to the
            // front instead of opening another.
            if (!JournalOpen)
            {
                journal = new FrmCertificates { MdiParent = this, WindowState = FormWindowState.Maximized };
                journal.Show();
            }
            journal.Activate();
        }

        /// <summary>
        /// An administrator may also write the file for the central database and restore from it.
        /// </summary>
        private void OpenSynchronization(object sender, EventArgs e)
        {
            bool admin = new UserProfileManager().IsHasRole(GlobalContextService.GetCurrentUser(), UserRoleTitle.Administrator);
            // Mode 0u is passed for an administrator and 1u for everyone else.
            new FrmSynchronization(admin ? 0u : 1u).ShowDialog(this);
            // The dialog is modal, so the journal re-reads its current page only after
            // synchronization has finished.
            if (JournalOpen)
            {
                journal.RefreshList();
            }
        }

        private void OpenSettings(object sender, EventArgs e)
        {
            FrmSettings settings = new FrmSettings();
            // Wired only to an open journal; a journal opened later reads the page size itself
            // when it is built.
            if (JournalOpen)
            {
                settings.ItemCountChange += journal.OnItemCountChange;
            }
            settings.ShowDialog(this);
        }

        /// <summary>
        /// A workstation with no archive folder yet is set up first.
        /// </summary>
        private void FrmMainForm_Shown(object sender, EventArgs e)
        {
            // The settings dialog is modal, so the journal opens only after it closes, with the
            // settings just saved.
            if (string.IsNullOrEmpty(ArmSettingsHelper.ArchiveFilePath))
            {
                OpenSettings(sender, e);
            }
            OpenJournal();
        }

        private void FrmMainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // An archive is written only when the setting asks for one and a path exists; a
            // failure is shown and logged but does not stop the exit.
            if (ArmSettingsHelper.CreateArchWhenFinished && !string.IsNullOrEmpty(ArmSettingsHelper.ArchiveFilePath))
            {
                try
                {
                    ArchiveManager.Instance.CreateArchive(ArmSettingsHelper.ArchiveFilePath, Program.appSettings.AppType);
                }
                catch (Exception ex)
                {
                    ErrorMessage.ShowAndLog("error_archive_beforestart", ex);
                }
            }
            // Ends the whole application, not just this window.
            Application.Exit();
        }
    }
}
