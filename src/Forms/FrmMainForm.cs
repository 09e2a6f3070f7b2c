using System;
using System.Windows.Forms;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Grain.Forms.admin;
using JalvaTor.Grain.Forms.messages;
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

        public FrmMainForm()
        {
            Text = "Зерно: сертификаты происхождения";
            ClientSize = new System.Drawing.Size(900, 600);
            StartPosition = FormStartPosition.CenterScreen;
            IsMdiContainer = true;
            MainMenuStrip = menu;
            Controls.Add(menu);
            AddMenu("Сервис",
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

        private void OpenSettings(object sender, EventArgs e)
        {
            new FrmSettings().ShowDialog(this);
        }

        /// <summary>
        /// A workstation with no archive folder yet is set up first.
        /// </summary>
        private void FrmMainForm_Shown(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(ArmSettingsHelper.ArchiveFilePath))
            {
                OpenSettings(sender, e);
            }
        }

        private void FrmMainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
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
            Application.Exit();
        }
    }
}
