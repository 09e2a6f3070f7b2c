/*
 * Lets the user type a central database project number and load it. The OK button, also fired by
 * Enter through AcceptButton, trims the number, has a SynchronizationManager for the current
 * workstation fetch the project, then raises SimDownloadDocument before closing. An empty number
 * only warns. Any exception, from the download or from a subscriber, is shown and logged and
 * leaves the form open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.service;
using JalvaTor.Grain.Forms.events;
using JalvaTor.Grain.Forms.messages;
using JalvaTor.Grain.manager;

namespace JalvaTor.Grain.Forms.certificate
{
    /// <summary>
    /// Asks the central database for the SIM project of the number typed and hands it to the
    /// editor through SimDownloadDocument, then closes; on a failure it tells why and stays open.
    /// </summary>
    public class FrmSimConnection : Form
    {
        public delegate void SimDownloadDocumentEventHandler(object sender, SimDownloadDocumentEventArgs e);

        public event SimDownloadDocumentEventHandler SimDownloadDocument;

        private readonly TextBox tbProjectId = new TextBox { Name = "tbProjectId", Dock = DockStyle.Fill };
        private readonly Button btnOk = new Button { Name = "btnOk", Text = "Загрузить", Size = new Size(100, 28) };
        private readonly Button btnCancel = new Button { Name = "btnCancel", Text = "Отмена", Size = new Size(100, 28), DialogResult = DialogResult.Cancel };

        public FrmSimConnection()
        {
            Text = "Проект СИМ";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 110);
            TableLayoutPanel tlpMain = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3, Padding = new Padding(8) };
            tlpMain.Controls.Add(new Label { Text = "Номер проекта в ЦБД:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            tlpMain.Controls.Add(tbProjectId, 0, 1);
            // The text box spans both columns so it is as wide as the two buttons below it.
            tlpMain.SetColumnSpan(tbProjectId, 2);
            tlpMain.Controls.Add(btnOk, 0, 2);
            tlpMain.Controls.Add(btnCancel, 1, 2);
            Controls.Add(tlpMain);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            btnOk.Click += btnOk_Click;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string projectId = tbProjectId.Text.Trim();
            if (projectId.Length == 0)
            {
                ErrorMessage.Show("message_warning", "Введите номер проекта.");
                return;
            }
            try
            {
                // A new manager is built on each click, bound to whichever workstation is current
                // at that moment.
                SynchronizationManager sync = new SynchronizationManager(GlobalContextService.GetCurrentArm());
                sync.DoSimProject(projectId);
                // The event is raised before Close, so subscribers get sync.simProject while the
                // form is still open; if one throws, the catches below keep it open.
                OnSimDownloadDocument(new SimDownloadDocumentEventArgs(sync.simProject));
                Close();
            }
            catch (AppException ex)
            {
                // The AppException's own message is what is shown; any other exception shows the
                // generic error_system key.
                ErrorMessage.ShowAndLog(ex.Message, ex);
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_system", ex);
            }
        }

        protected virtual void OnSimDownloadDocument(SimDownloadDocumentEventArgs e)
        {
            // With no subscriber the downloaded project is dropped, yet the form still closes.
            if (SimDownloadDocument != null)
            {
                SimDownloadDocument(this, e);
            }
        }
    }
}
