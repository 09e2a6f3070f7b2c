/*
 * The constructor sets the thread's cultures, builds the controls and fills the title box. Save
 * checks the trimmed title, writes it and the type into the model, and has ContragentListAction
 * create or update it. It then raises UpdateList and closes. A failed check or a save error shows
 * a message and keeps the form open.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using JalvaTor.Grain.action;
using JalvaTor.Grain.Forms.messages;
using JalvaTor.Grain.manager;
using JalvaTor.Grain.models;

namespace JalvaTor.Grain.Forms.reference
{
    /// <summary>
    /// Edits the title of one sender (type 0) or recipient (type 1); a model with Id 0 is new.
    /// </summary>
    public partial class FrmContragent : Form
    {
        public delegate void UpdateListEventHandler(object sender, EventArgs e);
        public event UpdateListEventHandler UpdateList;

        private readonly ContragentListAction currentAction = new ContragentListAction();
        private readonly Contragent model;
        private readonly uint type;

        public FrmContragent(Contragent model, uint type)
        {
            // The cultures are set before InitializeComponent so the resources it applies come in
            // the configured language; they stay set on the UI thread after this form closes.
            CultureInfo cultureInfo = new CultureInfo(Program.appSettings.Culture);
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
            InitializeComponent();

            this.model = model;
            this.type = type;
            // The caption key carries the type, so type 1 looks up labelForm_1.
            Text = new ResourceManager(typeof(FrmContragent)).GetString("labelForm_" + type);
            tbTitle.Text = model.Title;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string title = tbTitle.Text.Trim();
            if (title.Length == 0)
            {
                ErrorMessage.Show("message_warning", "error_contragent_title_empty");
                return;
            }
            // Another row of the same type with this title is refused.
            if (title != model.Title && ContragentManager.Instance.IsElementByTitleExists(title, type))
            {
                ErrorMessage.Show("message_warning", "reference_element_exists");
                return;
            }
            // The model is changed before the save, so it holds the new title and type even when
            // the save below fails.
            model.Title = title;
            model.Type = type;
            currentAction.setModel(model);
            try
            {
                if (model.Id == 0)
                    currentAction.createModel();
                else
                    currentAction.updateModel();
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_save_contragent", ex);
                return;
            }
            // This is raised only after a successful save, so subscribers hear only of saved
            // changes.
            if (UpdateList != null)
                UpdateList(this, EventArgs.Empty);
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
