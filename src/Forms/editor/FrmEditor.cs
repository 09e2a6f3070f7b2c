/*
 * Edits one certificate in a Windows Forms window. The numeric mode stored in Tag decides which
 * fields can be edited, which import buttons are shown and what saving does. On load the form
 * raises EditorOpen, builds one CertificateItemString row per certificate item, and binds the
 * header boxes and their fonts to the Certificate through bsCertificate, with font sizes stored as
 * strings. The code keeps the rows in itemStrings in the same order as the certificate's Items,
 * and every add, insert or delete changes both lists and then redraws the table. Saving validates,
 * writes the act fields and hands the certificate to currentAction, or to currentManager for a
 * duplicate in mode 3, then records arm settings, closes and raises CertificateChanged.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using JalvaTor.Grain.action;
using JalvaTor.Grain.Forms.certificate;
using JalvaTor.Grain.Forms.controls;
using JalvaTor.Grain.Forms.events;
using JalvaTor.Grain.Forms.messages;
using JalvaTor.Grain.Forms.reference;
using JalvaTor.Grain.manager;
using JalvaTor.Grain.models;
using JalvaTor.Grain.util.exception;
using JalvaTor.Grain.util.helper;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using CertificateManager = JalvaTor.Grain.manager.CertificateManager;
using JalvaTor.Framework.settings;
using JalvaTor.Grain.command;
using System.Collections;
using System.Globalization;
using System.Threading;
using log4net;

#endregion

namespace JalvaTor.Grain.Forms.editor
{
    /// <summary>
    /// The mode passed to each constructor is stored in Tag as a boxed uint, and every handler
    /// reads it back with a (uint) cast. Tag must therefore stay a uint for the whole life of the
    /// form, or those casts throw InvalidCastException.
    /// </summary>
    public class FrmEditor : Form
    {
        /// <summary>
        /// The maximum number of goods rows. OnAddCertificateItemString and
        /// OnInsertCertificateItemString compare it with itemStrings.Count, and it is also the
        /// list's starting capacity. InitPages builds one row per existing item without looking at
        /// it.
        /// </summary>
        private const int ITEM_LIMIT = 300;

        /// <summary>
        /// Used when a stored font size string is empty (FontFormat) and when a font menu item has
        /// no Tag (mi_font_size_Click).
        /// </summary>
        private const float DEFAULT_FONT_SIZE = 10;
        /// <summary>
        /// A static logger shared by every instance. In this class it is used only when saving the
        /// arm settings fails during a save in modes 0 and 1.
        /// </summary>
        public static readonly ILog log = LogManager.GetLogger(typeof(FrmEditor));
        /// <summary>
        /// The row controls in display order. Position i must match Items[i] of the certificate,
        /// because DeleteCertificateItemString and InsertCertificateItem pass a row's list index
        /// straight to the certificate's remove and insert methods.
        /// </summary>
        private IList<CertificateItemString> itemStrings = new List<CertificateItemString>(ITEM_LIMIT);
        /// <summary>
        /// Each constructor creates a fresh CertificateManager. The form uses it only for the
        /// online duplicate in mode 3.
        /// </summary>
        public ICertificateManager currentManager;
        /// <summary>
        /// Assigned by the code that opens the form. Save in modes 0 to 2, the Excel import, the
        /// SIM import and the LastBlankNr update after save all call it.
        /// </summary>
        public CertificateListAction currentAction;
        /// <summary>
        /// The certificate being edited. The Excel and SIM imports replace it with the object they
        /// return, and the preview tab re-reads it from bsCertificate before printing.
        /// </summary>
        public Certificate currentCertificate;
        private IContainer components;
        private ResourceManager localRm;
        /// <summary>
        /// These five menu items are created in DataBinding rather than in InitializeComponent.
        /// cmsContragent_Opening shows only the ones that belong to the box the menu was opened on.
        /// </summary>
        private ToolStripMenuItem mi_choose_recipient;
        private ToolStripMenuItem mi_add_recipient;
        private ToolStripMenuItem mi_choose_sender;
        private ToolStripMenuItem mi_add_sender;
        private ToolStripMenuItem mi_choose_servicemark;
        /// <summary>
        /// Set only by the public constructor. tabControl1_Selecting calls it to build the print
        /// preview report.
        /// </summary>
        private FrmCertificates frmCertificates;
        /// <summary>
        /// The full path picked in btnUploadFile1_Click. It goes to SaveCertificateFromEditor
        /// together with the file name when fileChange is set, and btnDeleteFile_Click empties it.
        /// </summary>
        private string filePath;
        /// <summary>
        /// Set when a file is chosen or removed. In modes 0 and 1 it selects the save overload that
        /// carries the file name and path, and it is cleared only after that save returns without
        /// an exception.
        /// </summary>
        private bool fileChange;

        #region Constructors and destructors

        /// <summary>
        /// The shared base constructor for both public paths. It sets the culture, builds the
        /// designer controls, and hides the FastReport preview toolbar so only the rendered
        /// certificate is visible on the preview tab.
        /// </summary>
        private FrmEditor()
        {
            // The culture has to be set before InitializeComponent. ApplyResources there looks up
            // localized texts using the thread's UI culture, and the float and int parsing done
            // later in this form uses the thread's culture.
            SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();
            this.localRm = new ResourceManager(typeof(FrmEditor));
            this.previewControl1.ToolbarVisible = false;
        }

        /// <summary>
        /// Does the same setup as the public constructor but leaves frmCertificates null, so
        /// nothing is available for the preview tab to build its report from.
        /// </summary>
        private FrmEditor(uint formMode, Certificate certificate)
            : this()
        {
            // Tag is set before InitForm and before Load, because both read the mode from it.
            this.Tag = formMode;
            this.currentManager = new CertificateManager();
            this.currentCertificate = certificate;
            InitForm(formMode);
        }

        public FrmEditor(uint formMode, Certificate certificate, FrmCertificates frmCertificates)
            : this()
        {
            this.frmCertificates = frmCertificates;
            this.Tag = formMode;
            this.currentManager = new CertificateManager();
            this.currentCertificate = certificate;
            // InitForm may add an empty item to the certificate, so it must run before Load builds
            // one row per item.
            InitForm(formMode);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Replaces both the formatting culture and the UI culture of the current thread. This
        /// affects every float.Parse of font sizes, the int.Parse of the blank number and all
        /// resource lookups that follow on that thread. An unknown culture name makes the
        /// CultureInfo constructor throw, and then the form is never built.
        /// </summary>
        private void SetCultureInfo(string culture)
        {
            CultureInfo cultureInfo = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }

        /// <summary>
        /// Only modes 0 and 1 change the title. Every mode except 4 gets at least one empty item so
        /// the table has a row to edit. Excel and SIM import are offered only in modes 0 to 2.
        /// </summary>
        private void InitForm(uint formMode)
        {
            switch (formMode)
            {
                case 0:
                    // Text already holds the localized title applied by InitializeComponent, so
                    // these branches append a mode-specific suffix instead of replacing the title.
                    Text += ". Новый сертификат.";
                    break;
                case 1:
                    Text += ". Редактирование сертификата.";
                    break;
            }
            if (formMode != 4 && currentCertificate.Items.Count == 0)
            {
                currentCertificate.AddCertificateItem();
            }
            this.btnExcel.Visible = formMode <= 2;
            this.btnSim.Visible = formMode <= 2;
        }

        /// <summary>
        /// Builds every row first without redrawing and then lays out the table once, which avoids
        /// one full rebuild per item. Mode limits: below 3 the sender, recipient and service-mark
        /// boxes are editable, below 4 the blank number, last reference part, expert, issue date
        /// and city are editable, and at 1 or below the file controls are editable. For example,
        /// mode 3 leaves only the second group enabled, and mode 4 disables everything.
        /// </summary>
        private void InitPages(uint formMode)
        {
            int index = 0;
            foreach (CertificateItem item in this.currentCertificate.Items)
            {
                // itemStrings must be empty on entry, because index counts from 0 and has to point
                // at the row just appended. Load calls this on a new form, and
                // RefreshFormAfterImport clears the list first.
                AddCertificateItemWithoutRender(item);
                // Every row gets the FSize6 size. float.Parse uses the thread culture and throws
                // if FSize6 is empty or is not a number in that culture.
                this.itemStrings[index].FontChange(float.Parse(this.currentCertificate.FSize6));
                index++;
            }
            RenderedItemsTable();
            this.tbSender.Enabled = formMode < 3;
            this.tbRecipient.Enabled = formMode < 3;
            this.tbServiceMark.Enabled = formMode < 3;
            this.tbBlankNr.Enabled = formMode < 4;
            // The first two reference parts are never editable. DataBinding fills them from the
            // certificate, and panel1_Validating joins them with the third part.
            this.tbRefNoYNr.Enabled = false;
            this.tbRefNoBelmevelNr.Enabled = false;
            this.tbRefNoNr.Enabled = formMode < 4;
            this.tbExpert.Enabled = formMode < 4;
            this.dtIssued.Enabled = formMode < 4;
            this.tbBelmevelCity.Enabled = formMode < 4;
            this.rtbFileComment.Enabled = formMode <= 1;
            this.btnUploadFile1.Enabled = formMode <= 1;
            this.btnDeleteFile.Enabled = formMode <= 1;
        }

        /// <summary>
        /// Text bindings use OnValidation, so an edit reaches the certificate only when its box
        /// validates: on focus loss, on Validate, or on the ValidateChildren call in btnSave_Click.
        /// Font bindings store a size string in the certificate, and FontFormat and FontSizeParse
        /// convert it to and from a Font. This must run only once per form, because adding a second
        /// binding for the same control property throws; after an import, RefreshFormAfterImport
        /// calls ResetBindings instead.
        /// </summary>
        private void DataBinding()
        {
            // The first point where bsCertificate has a data source. Row callbacks and
            // ValidateForm cast DataSource to Certificate, so they depend on Load having reached
            // this line.
            this.bsCertificate.DataSource = this.currentCertificate;
            Binding bindingSender = new Binding("Font", this.bsCertificate, "FSize1", false, DataSourceUpdateMode.OnValidation);
            bindingSender.Format += FontFormat;
            bindingSender.Parse += FontSizeParse;
            this.tbSender.DataBindings.Add(bindingSender);
            this.tbSender.DataBindings.Add("Text", this.bsCertificate, "Sender", false, DataSourceUpdateMode.OnValidation);
            // Turning the wheel over one of these boxes passes focus to panel1 through
            // OnRichTextBox_MouseWheel.
            this.tbSender.MouseWheel += OnRichTextBox_MouseWheel;

            this.tbRecipient.DataBindings.Add("Text", this.bsCertificate, "Recipient", false, DataSourceUpdateMode.OnValidation);
            Binding bindingRecipient = new Binding("Font", this.bsCertificate, "FSize2", false, DataSourceUpdateMode.OnValidation);
            bindingRecipient.Format += FontFormat;
            bindingRecipient.Parse += FontSizeParse;
            this.tbRecipient.DataBindings.Add(bindingRecipient);
            this.tbRecipient.MouseWheel += OnRichTextBox_MouseWheel;

            Binding bindingSupportInfo = new Binding("Text", this.bsCertificate, "SupportInfo", false, DataSourceUpdateMode.OnValidation);
            this.tbServiceMark.DataBindings.Add(bindingSupportInfo);
            Binding bindingFSize5 = new Binding("Font", this.bsCertificate, "FSize5", false, DataSourceUpdateMode.OnValidation);
            bindingFSize5.Format += FontFormat;
            bindingFSize5.Parse += FontSizeParse;
            this.tbServiceMark.DataBindings.Add(bindingFSize5);
            this.tbServiceMark.MouseWheel += OnRichTextBox_MouseWheel;

            // This is the only binding with formatting enabled and OnPropertyChanged updates.
            // Every change of the text is parsed to an int by BlankNoToInt, and the stored number
            // is shown zero-padded by BlankNoToString.
            Binding bindingBlankNr = new Binding("Text", this.bsCertificate, "BlankNo", true, DataSourceUpdateMode.OnPropertyChanged);
            bindingBlankNr.Format += this.BlankNoToString;
            bindingBlankNr.Parse += this.BlankNoToInt;
            this.tbBlankNr.DataBindings.Add(bindingBlankNr);
            // The three reference parts are copied once as plain text instead of being bound.
            // Their edits return to the certificate only through panel1_Validating, which rebuilds
            // ReferenceNo from them.
            this.tbRefNoYNr.Text = ((Certificate)this.bsCertificate.DataSource).GetRefNoYNr();
            this.tbRefNoBelmevelNr.Text = ((Certificate)this.bsCertificate.DataSource).GetRefNoBelmevelNr();
            // Only this last part is trimmed on display, and it is the only one of the three that
            // can be enabled.
            this.tbRefNoNr.Text = ((Certificate)this.bsCertificate.DataSource).GetRefNoNr().Trim();

            this.tbBelmevelInfo.DataBindings.Add("Text", this.bsCertificate, "BelmevelInfo", false, DataSourceUpdateMode.OnValidation);
            Binding bindingBelmevelInfo = new Binding("Font", this.bsCertificate, "FSize3", false, DataSourceUpdateMode.OnValidation);
            bindingBelmevelInfo.Format += FontFormat;
            bindingBelmevelInfo.Parse += FontSizeParse;
            this.tbBelmevelInfo.DataBindings.Add(bindingBelmevelInfo);
            // The issue date is bound through the picker's Text string rather than through its
            // Value.
            this.dtIssued.DataBindings.Add("Text", this.bsCertificate, "Issued", false, DataSourceUpdateMode.OnValidation);
            this.tbExpert.DataBindings.Add("Text", this.bsCertificate, "Expert", false, DataSourceUpdateMode.OnValidation);

            this.tbBelmevelCity.DataBindings.Add("Text", this.bsCertificate, "BelmevelCity", false, DataSourceUpdateMode.OnValidation);
            // Never means validation does not write this box's font back to FSize8; the font is
            // only read from the certificate for display.
            Binding bindingBelmevelCity = new Binding("Font", this.bsCertificate, "FSize8", false, DataSourceUpdateMode.Never);
            bindingBelmevelCity.Format += FontFormat;
            bindingBelmevelCity.Parse += FontSizeParse;
            this.tbBelmevelCity.DataBindings.Add(bindingBelmevelCity);

            this.rtbFileComment.DataBindings.Add("Text", this.bsCertificate, "FileComment", false, DataSourceUpdateMode.OnValidation);
            // Shown as plain text, not bound. btnUploadFile1_Click, btnDeleteFile_Click and
            // btnUploadFile_Click set it directly, and in modes 0 and 1 save reads it from here.
            this.tbFileName.Text = currentCertificate.FileName;

            this.tbActNumber.DataBindings.Add("Text", this.bsCertificate, "ActNumber", false, DataSourceUpdateMode.OnValidation);
            // An ActPresent of 0 means there is no act, so the box starts checked. A null ActDate
            // shows today's date in the picker; BeforeSave decides what is actually stored.
            this.cbActNotPresent.Checked = currentCertificate.ActPresent == 0;
            this.dtActDate.Value = currentCertificate.ActDate == null ? DateTime.Now : (DateTime)currentCertificate.ActDate;

            // The three choose items share the Name "mi_choose", and the two add items share the
            // Name "mi_add". A lookup by name cannot tell them apart, so the code reaches them
            // only through their fields.
            this.mi_choose_sender = new ToolStripMenuItem();
            this.mi_choose_sender.Click += new EventHandler(mi_choose_sender_Click);
            ComponentResourceManager rm = new ComponentResourceManager(typeof(FrmEditor));
            this.mi_choose_sender.Name = "mi_choose";
            rm.ApplyResources(this.mi_choose_sender, "mi_choose");

            this.mi_choose_recipient = new ToolStripMenuItem();
            this.mi_choose_recipient.Click += new EventHandler(mi_choose_recipient_Click);
            this.mi_choose_recipient.Name = "mi_choose";
            rm.ApplyResources(this.mi_choose_recipient, "mi_choose");

            this.mi_choose_servicemark = new ToolStripMenuItem();
            this.mi_choose_servicemark.Click += new EventHandler(mi_choose_servicemark_Click);
            this.mi_choose_servicemark.Name = "mi_choose";
            rm.ApplyResources(this.mi_choose_servicemark, "mi_choose");

            this.mi_add_recipient = new ToolStripMenuItem();
            this.mi_add_recipient.Click += new EventHandler(mi_add_recipient_Click);
            this.mi_add_recipient.Name = "mi_add";
            rm.ApplyResources(this.mi_add_recipient, "mi_add");

            this.mi_add_sender = new ToolStripMenuItem();
            this.mi_add_sender.Click += new EventHandler(mi_add_sender_Click);
            this.mi_add_sender.Name = "mi_add";
            rm.ApplyResources(this.mi_add_sender, "mi_add");

            // Inserting at positions 0 to 4 places these items ahead of toolStripSeparator3, which
            // the designer put first. The menu order becomes the three choose items, the two add
            // items, the separator, the font sizes, another separator and the edit commands.
            this.cmsContragent.Items.Insert(0, this.mi_choose_sender);
            this.cmsContragent.Items.Insert(1, this.mi_choose_recipient);
            this.cmsContragent.Items.Insert(2, this.mi_choose_servicemark);
            this.cmsContragent.Items.Insert(3, this.mi_add_sender);
            this.cmsContragent.Items.Insert(4, this.mi_add_recipient);
        }

        /// <summary>
        /// Left-pads the stored number with zeros to seven characters when it is shown. For
        /// example, 42 becomes "0000042"; values that are already seven or more digits, such as
        /// 12345678, are left unchanged. The value is assumed to be non-null, because ToString is
        /// called on it.
        /// </summary>
        private void BlankNoToString(object sender, ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(string))
            {
                return;
            }
            var stringBuilder = new StringBuilder(cevent.Value.ToString());
            while (stringBuilder.Length < 7)
            {
                stringBuilder.Insert(0, "0");
            }
            cevent.Value = stringBuilder.ToString();
        }

        /// <summary>
        /// Converts the box text back to the int BlankNo. NumberStyles.Integer accepts surrounding
        /// white space and a leading sign, and the null provider means the current thread culture
        /// is used; for example, "0000042" gives 42. Empty or non-numeric text makes int.Parse
        /// throw FormatException.
        /// </summary>
        private void BlankNoToInt(object sender, ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(int))
            {
                return;
            }
            cevent.Value = int.Parse(cevent.Value.ToString(), NumberStyles.Integer, null);
        }


        #endregion

        #region Event Handling

        /// <summary>
        /// ValidateChildren runs validation even when AutoValidate is off, so the focused
        /// control's OnValidation bindings write to the certificate and panel1_Validating rebuilds
        /// ReferenceNo before anything below reads them.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Mono leaves Validate(false) out (it only prints a message); ValidateChildren raises
            // the same Validating events.
            this.ValidateChildren();
            // The arm is read once and used by every branch below. It is loaded, changed and saved
            // through the same ArmManager instance.
            Arm currentArm = GlobalContextService.GetCurrentArm();
            IArmManager armManager = ArmManager.Instance;
            armManager.LoadArmSettings(currentArm);
            // Mode 0 or 1 saves and may set the default city, mode 2 only saves, and mode 3
            // creates a duplicate online. Any other mode, such as 4, skips straight to saving arm
            // settings and closing.
            if ((uint)Tag == 0 || (uint)Tag == 1)
            {
                try
                {

                    try
                    {
                        // The indexer returns the error text for a property, the same text
                        // ValidateForm passes to SetError. An empty result means BelmevelCity is valid,
                        // so it becomes the arm's default city. A failure here is only logged and
                        // does not stop the save.
                        if (string.IsNullOrEmpty(currentCertificate["BelmevelCity"]))
                        {
                            ArmSettingsHelper.BelmevelCity = currentCertificate.BelmevelCity;
                        }
                        armManager.SaveArmSettings(currentArm);
                        GlobalContextService.SetCurrentArm(currentArm);
                    }
                    catch (Exception ex)
                    {
                        FrmEditor.log.Error(ex);
                    }
                    // BeforeSave writes or clears the act fields from the controls before
                    // ValidateForm reads them through the certificate indexer, so validation sees
                    // what is on screen.
                    this.BeforeSave();
                    ValidateForm();
                   
                    // After btnDeleteFile_Click, this overload receives an empty name and an empty
                    // path. After a pick, it receives the short name and the full path.
                    if (this.fileChange)
                    {
                        this.currentAction.SaveCertificateFromEditor(this.currentCertificate, this.tbFileName.Text, this.filePath);
                    }
                    else
                    {
                        this.currentAction.SaveCertificateFromEditor(this.currentCertificate);
                    }
                    this.fileChange = false;
                }
                catch (AppValidateException ex)
                {
                    // Every catch returns before the arm settings block and before Close, so the
                    // form stays open with the user's data for correction.
                    ErrorMessage.ShowAndLog(ex.Message, ex);
                    return;
                }
                catch (AppException ex)
                {
                    ErrorMessage.ShowAndLog(ex.Message, ex);
                    return;
                }
                catch (Exception ex)
                {
                    ErrorMessage.ShowAndLog("error_certificate_save_newcertificate", ex);
                    return;
                }
            }
            else if ((uint)Tag == 2)
            {
                try
                {
                    // Same order as modes 0 and 1, but the arm's default city is not updated and
                    // the plain overload is always used; the file controls are disabled in this
                    // mode anyway.
                    this.BeforeSave();
                    ValidateForm();
                    this.currentAction.SaveCertificateFromEditor(this.currentCertificate);
                }
                catch (AppValidateException ex)
                {
                    ErrorMessage.ShowAndLog(ex.Message, ex);
                    return;
                }
                catch (AppSyncException ex)
                {
                    ErrorMessage.ShowAndLog(ex.Message, ex);
                    return;
                }
                catch (AppException ex)
                {
                    ErrorMessage.ShowAndLog(ex.Message, ex);
                    return;
                }
                catch (Exception ex)
                {
                    ErrorMessage.ShowAndLog("error_certificate_save_certificate", ex);
                    return;
                }
            }
            else if ((uint)Tag == 3)
            {
                try
                {
                    // A duplicate checks only the reference number. ReferenceNo has already been
                    // rebuilt by the ValidateChildren call at the top of this method.
                    this.ValidateFormDuplicate();
                    this.currentManager.CreateDuplicateCertificateOnline(currentCertificate, currentArm);
                }
                catch (AppValidateException ex)
                {
                    ErrorMessage.ShowAndLog(ex.Message, ex);
                    return;
                }
                catch (AppException ex)
                {
                    ErrorMessage.ShowAndLog(ex.Message, ex);
                    return;
                }
                catch (Exception ex)
                {
                    ErrorMessage.ShowAndLog("error_certificate_save_newcertificate", ex);
                    return;
                }
            }

            // A null arm skips the settings update, but the form still closes and reports the
            // change.
            if (currentArm != null)
            {
                // Editing an existing certificate (mode 1) does not overwrite LastBlankNr. The
                // number comes from the action's model, not from currentCertificate.
                if ((uint)Tag != 1)
                {
                    //Запоминаем последний использованный бланк
                    currentArm.ArmSettings.SetInt("LastBlankNr", this.currentAction.getModel().BlankNo);
                }
                armManager.SaveArmSettings(currentArm);
                GlobalContextService.SetCurrentArm(currentArm);
            }
            // CertificateChanged is raised only on paths that reach this point, that is, after a
            // save step that did not throw, or in modes that do no save at all.
            this.Close();
            OnCertificateChanged();
        }

        /// <summary>
        /// Order matters: listeners hear EditorOpen first, rows are built from currentCertificate,
        /// and only then is bsCertificate given its data source and are the header bindings
        /// attached.
        /// </summary>
        private void FrmEditor_Load(object sender, EventArgs e)
        {

            OnEditorOpen();
            InitPages((uint)Tag);
            DataBinding();
            // Centres the fixed 797-pixel-wide tlpMain inside panel1 using integer division. For
            // example, a panel 1000 pixels wide gives x = (1000 - 797) / 2 = 101. Adding
            // AutoScrollPosition.Y, which is zero or negative, converts the top padding into the
            // panel's scrolled coordinates.
            this.tlpMain.Location = new Point((this.panel1.Width - this.tlpMain.MinimumSize.Width) / 2, this.panel1.Padding.Top + this.panel1.AutoScrollPosition.Y);
            // Starts the view at the top of the certificate.
            this.panel1.VerticalScroll.Value = 0;
        }

        /// <summary>
        /// Closes without saving. Edits that bindings have already written to the certificate
        /// object remain in it.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Called by a row to remove itself. If the sender is not a CertificateItemString, nothing
        /// is removed, but the table is still checked for emptiness and redrawn.
        /// </summary>
        public void OnDeleteCertificateItemString(object sender, EventArgs e)
        {
            DeleteCertificateItemString(sender as CertificateItemString);
        }

        /// <summary>
        /// The index is taken before the row is removed, so the same position is removed from the
        /// certificate's Items. For example, deleting the middle row of three removes index 1 from
        /// both lists.
        /// </summary>
        private void DeleteCertificateItemString(CertificateItemString currentItemString)
        {
            if (itemStrings.Contains(currentItemString))
            {
                int index = itemStrings.IndexOf(currentItemString);
                itemStrings.Remove(currentItemString);
                ((Certificate)bsCertificate.DataSource).RemoveCertificateItem(index);
            }
            // The table is never left empty. Deleting the last row adds a fresh item and row
            // through AddCertificateItem, which appends to both lists.
            if ((bsCertificate.DataSource as Certificate).Items.Count == 0)
            {
                AddCertificateItem();
            }

            RenderedItemsTable();
        }

        /// <summary>
        /// Raised at the start of Load, before any row or binding exists.
        /// </summary>
        public event EditorOpenEventHandler EditorOpen;

        /// <summary>
        /// Raises EditorOpen with empty EventArgs; with no subscriber nothing happens. The same
        /// pattern is used by the other On... raisers below.
        /// </summary>
        public virtual void OnEditorOpen()
        {
            if (EditorOpen != null)
            {
                EditorOpen(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raised from FormClosed, so every way of closing the form raises it: Save, Cancel or the
        /// window's close button.
        /// </summary>
        public event EditorCloseEventHandler EditorClose;

        public virtual void OnEditorClose()
        {
            if (EditorClose != null)
            {
                EditorClose(this, new EventArgs());
            }
        }

        private void FrmEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            OnEditorClose();
        }

        /// <summary>
        /// Raised after Close in btnSave_Click, and only if no branch returned early with an error.
        /// </summary>
        public event CertificateChangedEventHandler CertificateChanged;

        public virtual void OnCertificateChanged()
        {
            if (CertificateChanged != null)
            {
                CertificateChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Makes a rich text box exactly as tall as its contents, so it grows and shrinks with the
        /// text instead of scrolling inside itself.
        /// </summary>
        public void richTextBox_ContentsResized(object sender, ContentsResizedEventArgs e)
        {
            ((RichTextBox)sender).Height = e.NewRectangle.Height;
        }

        /// <summary>
        /// Moves focus from the rich text box that received the wheel event to the scrolling panel.
        /// </summary>
        public void OnRichTextBox_MouseWheel(object sender, MouseEventArgs e)
        {
            this.panel1.Focus();
        }

        /// <summary>
        /// Unlike the overload below, this adds only a row and leaves the certificate's Items
        /// untouched. The item must already sit at the matching position in Items for the indexes
        /// to stay aligned.
        /// </summary>
        private void AddCertificateItem(CertificateItem item)
        {
            var itemString = new CertificateItemString(this, item, currentCertificate);
            itemStrings.Add(itemString);
            RenderedItemsTable();
        }

        /// <summary>
        /// Appends a new item to the certificate and a row to the end of itemStrings, so both lists
        /// grow at the same position.
        /// </summary>
        private void AddCertificateItem()
        {
            CertificateItem item = ((Certificate)bsCertificate.DataSource).AddCertificateItem();
            var itemString = new CertificateItemString(this, item, currentCertificate);
            itemStrings.Add(itemString);
            RenderedItemsTable();
        }

        /// <summary>
        /// Rebuilds the whole goods table from itemStrings on every change, re-adding up to 300
        /// rows. Layout is suspended on both tables so that the panels are laid out once at the end
        /// rather than after every row.
        /// </summary>
        private void RenderedItemsTable()
        {
            tlpMain.SuspendLayout();
            tlpTable_1.SuspendLayout();
            this.tlpTable_1.Controls.Clear();
            // One auto-sized row style per row, cleared first so styles from a previous, longer
            // list do not remain.
            this.tlpTable_1.RowCount = this.itemStrings.Count;
            this.tlpTable_1.RowStyles.Clear();
            for (int index = 0; index < this.itemStrings.Count; ++index)
            {
                this.tlpTable_1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                tlpTable_1.Controls.Add(itemStrings[index], 0, index);
                itemStrings[index].Dock = DockStyle.Top;
                itemStrings[index].Width = this.tlpTable_1.Width;
                // Each row takes its column widths from the header table tlpTable, so its cells
                // line up under the column labels.
                itemStrings[index].AttachStyleColumn(tlpTable.ColumnStyles);
            }

            tlpTable_1.ResumeLayout();
            tlpMain.ResumeLayout();
        }

        /// <summary>
        /// Shows each field's error text from the certificate indexer on its control, checks the
        /// act fields only when an act is present, and asks every row to validate itself. It throws
        /// AppValidateException if any row fails or the provider holds any error. A null data
        /// source returns without checking anything.
        /// </summary>
        private void ValidateForm()
        {
            bool result = true;
            Certificate certificate = bsCertificate.DataSource as Certificate;
            if (certificate == null)
            {
                return;
            }
            // Clears the form's errors and every row's errors first, so marks from an earlier
            // failed save do not remain.
            ResetValidationErrors();
            m_ErrorProvider.SetError(tbRefNoNr, certificate["ReferenceNo"]);
            m_ErrorProvider.SetError(tbSender, certificate["Sender"]);
            m_ErrorProvider.SetError(tbRecipient, certificate["Recipient"]);
            m_ErrorProvider.SetError(tbServiceMark, certificate["SupportInfo"]);
            m_ErrorProvider.SetError(tbBelmevelCity, certificate["BelmevelCity"]);
            if (!this.cbActNotPresent.Checked)
            {
                m_ErrorProvider.SetError(tbActNumber, certificate["ActNumber"]);
                m_ErrorProvider.SetError(dtActDate, certificate["ActDate"]);
            }
            // Every row is checked without stopping at the first failure, so all bad rows are
            // marked in one pass.
            foreach (CertificateItemString item in itemStrings)
            {
                if (!item.ValidateStringError())
                {
                    result = false;
                }
            }

            if (!result || m_ErrorProvider.HasErrors)
            {
                throw new AppValidateException("Не все данные заполнены правильно");
            }
        }
        #endregion      

        /// <summary>
        /// Prepares the shared context menu for the box it was opened on. Validate writes pending
        /// OnValidation edits before a menu command changes the text. The font item whose Tag
        /// equals the box's font size is checked; for example, an 11-point box checks
        /// mi_contragent_font11.
        /// </summary>
        private void cmsContragent_Opening(object sender, CancelEventArgs e)
        {
            this.Validate();

            float sourceFontSize = ((ContextMenuStrip)sender).SourceControl.Font.Size;
            // Separators are skipped. Items without a Tag (the choose, add and edit commands)
            // always end up unchecked.
            foreach (ToolStripItem item in ((ContextMenuStrip)sender).Items)
            {
                if (item is ToolStripSeparator)
                {
                    continue;
                }
                if (item.Tag != null && float.Parse((string)(item.Tag)) == sourceFontSize)
                {
                    (item as ToolStripMenuItem).Checked = true;
                }
                else
                {
                    (item as ToolStripMenuItem).Checked = false;
                }
            }
            ((ContextMenuStrip)sender).SourceControl.Focus();
            Object sourceControl = ((ContextMenuStrip)sender).SourceControl;
            if (sourceControl != null)
            {
                // Cut, copy and delete are enabled only when text is selected. Paste and
                // select-all stay enabled.
                if (sourceControl is TextBoxBase)
                {
                    if ((sourceControl as TextBoxBase).SelectedText.Length == 0)
                    {
                        this.cmsContragent.Items["mi_contragent_cut"].Enabled = false;
                        this.cmsContragent.Items["mi_contragent_copy"].Enabled = false;
                        this.cmsContragent.Items["mi_contragent_delete"].Enabled = false;
                    }
                    else
                    {
                        this.cmsContragent.Items["mi_contragent_cut"].Enabled = true;
                        this.cmsContragent.Items["mi_contragent_copy"].Enabled = true;
                        this.cmsContragent.Items["mi_contragent_delete"].Enabled = true;
                    }
                }
                // Choose and add items, and their separator, appear only for the sender, recipient
                // and service-mark boxes. Other boxes that use this menu, such as tbBelmevelInfo,
                // tbNotes and rtbFileComment, see only the font and edit items.
                if (((ContextMenuStrip)sender).SourceControl.Equals(this.tbSender))
                {
                    mi_choose_sender.Visible = true;
                    mi_add_sender.Visible = true;
                    mi_choose_recipient.Visible = false;
                    mi_add_recipient.Visible = false;
                    mi_choose_servicemark.Visible = false;
                    toolStripSeparator3.Visible = true;
                }
                else if (((ContextMenuStrip)sender).SourceControl.Equals(this.tbRecipient))
                {
                    mi_choose_sender.Visible = false;
                    mi_add_sender.Visible = false;
                    mi_choose_recipient.Visible = true;
                    mi_add_recipient.Visible = true;
                    mi_choose_servicemark.Visible = false;
                    toolStripSeparator3.Visible = true;
                }
                else if (((ContextMenuStrip)sender).SourceControl.Equals(this.tbServiceMark))
                {
                    mi_choose_sender.Visible = false;
                    mi_add_sender.Visible = false;
                    mi_choose_recipient.Visible = false;
                    mi_add_recipient.Visible = false;
                    mi_choose_servicemark.Visible = true;
                    toolStripSeparator3.Visible = true;
                }
                else
                {
                    mi_choose_sender.Visible = false;
                    mi_add_sender.Visible = false;
                    mi_choose_recipient.Visible = false;
                    mi_add_recipient.Visible = false;
                    mi_choose_servicemark.Visible = false;
                    toolStripSeparator3.Visible = false;
                }
            }
        }

        /// <summary>
        /// The list opens modally with 0 as its second argument. The same 0 is passed to
        /// InsertNewContragentCommand from the sender box, and the recipient path uses 1 in both
        /// places.
        /// </summary>
        private void mi_choose_sender_Click(object sender, EventArgs e)
        {
            FrmContragents f = new FrmContragents((uint)FormMode.ListMode, 0);
            f.Owner = this;
            f.ChooseModel += OnChooseSender;
            f.ShowDialog();
        }

        /// <summary>
        /// WriteValue pushes the chosen title into the certificate immediately, instead of waiting
        /// for the box to validate.
        /// </summary>
        private void OnChooseSender(object sender, JalvaTor.Grain.Forms.events.ChooseEventArgs<Contragent> e)
        {
            this.tbSender.Text = e.ChoosenModel.Title;
            tbSender.DataBindings["Text"].WriteValue();
        }

        /// <summary>
        /// Stores the trimmed sender text as a new contragent. AppAddNewReferenceElement is shown
        /// as a warning without being logged, other AppException types are shown and logged, and
        /// any other exception is not caught here.
        /// </summary>
        private void mi_add_sender_Click(object sender, EventArgs e)
        {
            try
            {
                InsertNewContragentCommand command = new InsertNewContragentCommand(tbSender.Text.Trim(), 0);
                command.Execute();
            }
            catch (AppAddNewReferenceElement ex)
            {
                ErrorMessage.Show("message_warning", ex.Message);
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog(ex.Message, ex);
            }
        }

        private void mi_choose_recipient_Click(object sender, EventArgs e)
        {
            FrmContragents f = new FrmContragents((uint)FormMode.ListMode, 1);
            f.Owner = this;
            f.ChooseModel += OnChooseRecipient;
            f.ShowDialog();
        }

        private void OnChooseRecipient(object sender, JalvaTor.Grain.Forms.events.ChooseEventArgs<Contragent> e)
        {
            tbRecipient.Text = e.ChoosenModel.Title;
            tbRecipient.DataBindings["Text"].WriteValue();
        }

        private void mi_add_recipient_Click(object sender, EventArgs e)
        {
            try
            {
                InsertNewContragentCommand command = new InsertNewContragentCommand(tbRecipient.Text.Trim(), 1);
                command.Execute();
            }
            catch (AppAddNewReferenceElement ex)
            {
                ErrorMessage.Show("message_warning", ex.Message);
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog(ex.Message, ex);
            }
        }

        /// <summary>
        /// The menu handlers find their target through the menu's SourceControl. That is why one
        /// handler serves both cmsContragent and cmsGrafa12.
        /// </summary>
        private void mi_contragent_selectall_Click(object sender, EventArgs e)
        {
            ContextMenuStrip menu = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
            object sourceControl = menu.SourceControl;
            if (sourceControl is TextBoxBase)
            {
                (sourceControl as TextBoxBase).SelectAll();
            }
        }

        /// <summary>
        /// Removes the selection by rebuilding Text and puts the caret where the selection began.
        /// For example, "abcdef" with start 2 and length 3 becomes "abf" with the caret at 2.
        /// Read-only boxes such as tbNotes are left untouched.
        /// </summary>
        private void mi_contragent_delete_Click(object sender, EventArgs e)
        {
            ContextMenuStrip menu = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
            object sourceControl = menu.SourceControl;
            if (sourceControl is TextBoxBase && !(sourceControl as TextBoxBase).ReadOnly)
            {
                TextBoxBase textBox = sourceControl as TextBoxBase;
                int selectionStart = textBox.SelectionStart;
                int selectionLength = textBox.SelectionLength;
                textBox.Text = textBox.Text.Remove(selectionStart, selectionLength);
                textBox.SelectionStart = selectionStart;
                // The null-conditional operator lets boxes that have no Text binding skip the
                // write-back.
                textBox.DataBindings["Text"]?.WriteValue();
            }
        }

        /// <summary>
        /// Does nothing unless the clipboard holds text. Rich text boxes paste it as Unicode text
        /// only, so any formatting on the clipboard is dropped.
        /// </summary>
        private void mi_contragent_paste_Click(object sender, EventArgs e)
        {
            IDataObject iData = Clipboard.GetDataObject();
            if (iData.GetDataPresent(DataFormats.Text))
            {
                ContextMenuStrip menu = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
                object sourceControl = menu.SourceControl;
                if (sourceControl is TextBoxBase)
                {
                    if (sourceControl is RichTextBox)
                    {
                        (sourceControl as RichTextBox).Paste(DataFormats.GetFormat(DataFormats.UnicodeText));
                    }
                    else
                    {
                        (sourceControl as TextBoxBase).Paste();
                    }
                    (sourceControl as TextBoxBase).DataBindings["Text"]?.WriteValue();
                }
            }
        }

        /// <summary>
        /// The text does not change, so no binding write is needed.
        /// </summary>
        private void mi_contragent_copy_Click(object sender, EventArgs e)
        {

            ContextMenuStrip menu = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
            object sourceControl = menu.SourceControl;
            if (sourceControl is TextBoxBase)
            {
                (sourceControl as TextBoxBase).Copy();
            }
        }

        /// <summary>
        /// A cut changes the text, so the Text binding is written immediately.
        /// </summary>
        private void mi_contragent_cut_Click(object sender, EventArgs e)
        {
            ContextMenuStrip menu = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
            object sourceControl = menu.SourceControl;
            if (sourceControl is TextBoxBase)
            {
                (sourceControl as TextBoxBase).Cut();
                (sourceControl as TextBoxBase).DataBindings["Text"]?.WriteValue();
            }
        }

        /// <summary>
        /// A missing Tag falls back to 10 points. The new font keeps the family but not the style,
        /// and WriteValue stores the size through FontSizeParse where the box has a Font binding.
        /// </summary>
        private void mi_font_size_Click(object sender, EventArgs e)
        {
            float fontSize = ((ToolStripMenuItem)sender).Tag == null ? DEFAULT_FONT_SIZE : float.Parse((string)((ToolStripMenuItem)sender).Tag);
            ContextMenuStrip menu = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
            object sourceControl = menu.SourceControl;
            if (sourceControl is TextBoxBase)
            {
                (sourceControl as TextBoxBase).Font = new Font((sourceControl as TextBoxBase).Font.FontFamily, fontSize);
                (sourceControl as TextBoxBase).DataBindings["Font"]?.WriteValue();
            }
        }

        #region Validating

        /// <summary>
        /// ReferenceNo is the three parts trimmed and joined with no separator; for example, "12",
        /// "34" and "567" give "1234567". It runs on every validation of the panel, including
        /// ValidateChildren in btnSave_Click.
        /// </summary>
        private void panel1_Validating(object sender, CancelEventArgs e)
        {
            ((Certificate)bsCertificate.DataSource).ReferenceNo = tbRefNoYNr.Text.Trim() + tbRefNoBelmevelNr.Text.Trim() + tbRefNoNr.Text.Trim();
        }

        #endregion

        #region CertificateItemString callback

        /// <summary>
        /// Appends only while the count is below 300. For example, at 299 rows one more is allowed;
        /// at 300 the warning is shown and nothing changes.
        /// </summary>
        public void OnAddCertificateItemString(object sender, EventArgs e)
        {
            if (this.itemStrings.Count < ITEM_LIMIT)
            {
                AddCertificateItem();
                this.tlpMain.Refresh();
            }
            else
                ErrorMessage.Show("message_warning", "Количество товаров в сертификате ограниченно 300 записями. Добавление товара невозможно");
        }

        /// <summary>
        /// Uses the same limit as appending, but places the new item at the row that asked for it.
        /// </summary>
        public void OnInsertCertificateItemString(object sender, EventArgs e)
        {
            if (this.itemStrings.Count < ITEM_LIMIT)
            {
                InsertCertificateItem(sender as CertificateItemString);
            }
            else
                ErrorMessage.Show("message_warning", "Количество товаров в сертификате ограниченно 300 записями. Добавление товара невозможно");
        }

        /// <summary>
        /// Inserts at the sender's index in both lists, so the new row appears above the clicked
        /// row. For example, rows A, B, C with an insert from B become A, new, B, C. A sender that
        /// is not in the list is ignored.
        /// </summary>
        private void InsertCertificateItem(CertificateItemString currentItemString)
        {
            if (itemStrings.Contains(currentItemString))
            {
                int index = itemStrings.IndexOf(currentItemString);
                CertificateItem item = ((Certificate)bsCertificate.DataSource).InsertCertificateItem(index);
                var itemString = new CertificateItemString(this, item, currentCertificate);
                itemStrings.Insert(index, itemString);
                RenderedItemsTable();
            }
        }

        /// <summary>
        /// A font change from any row is applied to every row. Senders that are not controls are
        /// ignored.
        /// </summary>
        public void OnCertificateItemFontChange(object sender, MacroStringFontChangeEventArgs e)
        {
            if (sender == null || !(sender is Control))
            {
                return;
            }
            foreach (CertificateItemString itemString in itemStrings)
            {
                itemString.FontChange(e.NewFontSize);
            }
        }
        #endregion

        /// <summary>
        /// Turns the stored size string into a Font in the form's font family, with no style. An
        /// empty string gives 10 points. A non-numeric string, or a decimal that uses the other
        /// culture's separator, makes float.Parse throw.
        /// </summary>
        private void FontFormat(object sender, ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(Font))
            {
                return;
            }
            if (string.IsNullOrEmpty((string)cevent.Value))
            {
                cevent.Value = new Font(this.Font.FontFamily, FrmEditor.DEFAULT_FONT_SIZE);
            }
            else
            {
                cevent.Value = new Font(this.Font.FontFamily, float.Parse((string)cevent.Value));
            }
        }
        /// <summary>
        /// Turns the control's Font back into its Size as a string in the current culture. For
        /// example, 9.5 becomes "9.5" or "9,5"; FontFormat parses it with the same thread culture,
        /// so the round trip matches.
        /// </summary>
        private void FontSizeParse(object sender, ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(string))
            {
                return;
            }
            cevent.Value = ((Font)cevent.Value).Size.ToString();
        }

        /// <summary>
        /// Builds the report only when the second tab (index 1) is being selected, and shows it
        /// inside previewControl1 rather than in a separate window. Any failure cancels the tab
        /// switch, so the editor tab stays open.
        /// </summary>
        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (e.TabPageIndex == 1)
            {

                try
                {
                    this.currentCertificate = this.bsCertificate.DataSource as Certificate;
                    FastReport.Report report =
                        this.frmCertificates.PrepareCertificatePrint(this.currentCertificate);
                    report.Preview = this.previewControl1;
                    report.Show();
                }
                catch (Exception ex)
                {
                    ErrorMessage.ShowAndLog("Ошибка при просмотре сертификата", ex);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Handles paste, select-all, cut and copy keys for the sender, recipient and service-mark
        /// boxes, writing Text bindings right away and marking the key as handled. Modifiers must
        /// match exactly, so, for example, Ctrl+Shift+V is not treated as paste.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control
                             && e.KeyCode == Keys.V ||
                e.Modifiers == Keys.Shift
                             && e.KeyCode == Keys.Insert)
            {
                if (sender is TextBoxBase)
                {
                    if (sender is RichTextBox)
                    {
                        int lengthBefore = (sender as TextBoxBase).TextLength;
                        int selectionStart = (sender as TextBoxBase).SelectionStart;
                        (sender as RichTextBox).Paste(DataFormats.GetFormat(DataFormats.UnicodeText));
                        (sender as TextBoxBase).DataBindings["Text"].WriteValue();
                        int lengthAfter = (sender as TextBoxBase).TextLength;
                        // Moves the caret by the growth in length. For example, with 10
                        // characters, the caret at 4 and 5 characters pasted, the length becomes
                        // 15 and the caret 4 + 15 - 10 = 9. A negative result is clamped to 0.
                        var newSelectionStart = selectionStart + lengthAfter - lengthBefore;
                        (sender as TextBoxBase).SelectionStart = newSelectionStart < 0 ? 0 : newSelectionStart;
                    }
                    else
                    {
                        (sender as TextBoxBase).Paste();
                        (sender as TextBoxBase).DataBindings["Text"].WriteValue();
                    }
                }
                e.Handled = true;
            }

            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                if (sender is TextBoxBase)
                {
                    (sender as TextBoxBase).SelectAll();
                }
                e.Handled = true;
            }

            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.X ||
                e.Modifiers == Keys.Shift && e.KeyCode == Keys.Delete)
            {
                // Cut runs only when something is selected, and the caret is put back at the start
                // of the removed text; the key is marked as handled either way.
                if (sender is TextBoxBase && (sender as TextBoxBase).SelectedText.Length > 0)
                {
                    int selectionStart = (sender as TextBoxBase).SelectionStart;
                    (sender as TextBoxBase).Cut();
                    (sender as TextBoxBase).DataBindings["Text"].WriteValue();
                    (sender as TextBoxBase).SelectionStart = selectionStart;
                }
                e.Handled = true;
            }

            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                if (sender is TextBoxBase && (sender as TextBoxBase).SelectedText.Length > 0)
                {
                    (sender as TextBoxBase).Copy();
                }
                e.Handled = true;
            }

        }

        /// <summary>
        /// Opens the code chooser modally with argument 2. The chosen code's description becomes
        /// the service-mark text.
        /// </summary>
        private void mi_choose_servicemark_Click(object sender, EventArgs e)
        {
            FrmChooseFcod f = new FrmChooseFcod(2);
            f.Owner = this;
            f.ChooseModel += this.OnChooseServiceMark;
            f.ShowDialog();
        }

        /// <summary>
        /// Written to the certificate immediately, as in the sender and recipient choosers.
        /// </summary>
        private void OnChooseServiceMark(object sender, JalvaTor.Grain.Forms.events.ChooseEventArgs<Fcod> e)
        {
            this.tbServiceMark.Text = e.ChoosenModel.Description;
            this.tbServiceMark.DataBindings["Text"].WriteValue();
        }

        private void grafa12FontSize_Click(object sender, EventArgs e)
        {

        }

        private void cmsGrafa12_Opening(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// Copies a package count from the sender row up to the first row. For example, a sender at
        /// index 2 updates rows 2, 1 and 0. A sender not in the list gives index -1, and the loop
        /// does not run.
        /// </summary>
        public void OnFillupPackageCount(object sender, ChooseEventArgs<string> e)
        {
            if (sender != null && sender is CertificateItemString)
            {
                for (int i = this.itemStrings.IndexOf(sender as CertificateItemString); i >= 0; i--)
                {
                    itemStrings[i].SetPackageCount(e.ChoosenModel);
                }
            }
        }

        /// <summary>
        /// Copies the package count from the sender row down to the last row. For example, a sender
        /// at index 2 of 5 updates rows 2, 3 and 4.
        /// </summary>
        public void OnFilldownPackageCount(object sender, ChooseEventArgs<string> e)
        {
            if (sender != null && sender is CertificateItemString)
            {
                for (int i = this.itemStrings.IndexOf(sender as CertificateItemString); i < this.itemStrings.Count; i++)
                {
                    itemStrings[i].SetPackageCount(e.ChoosenModel);
                }
            }
        }

        /// <summary>
        /// Clears both the header error marks and every row's own marks.
        /// </summary>
        private void ResetValidationErrors()
        {
            this.m_ErrorProvider.ClearErrors();
            foreach (CertificateItemString itemString in itemStrings)
            {
                itemString.ResetValidationErrors();
            }
        }

        /// <summary>
        /// Lets the user pick an .xls or .xlsx file, and a cancelled dialog returns without
        /// changes. The import returns a certificate that replaces the current one only if it
        /// succeeds, so after an exception the form still shows the old data.
        /// </summary>
        private void btnExcel_Click(object sender, EventArgs e)
        {
            string excelPath;

            OpenFileDialog f = new OpenFileDialog();

            f.Filter = "XLS|*.xls|XLSX|*.xlsx";
            f.Title = @"Выбирите Excel-файл";
            f.RestoreDirectory = true;
            if (f.ShowDialog() == DialogResult.OK)
            {
                excelPath = f.FileName;
            }
            else
            {
                excelPath = string.Empty;
            }

            if (string.IsNullOrEmpty(excelPath))
            {
                return;
            }

            try
            {
                currentCertificate = currentAction.ImportCertificateFromExcel(excelPath, this.currentCertificate);
                RefreshFormAfterImport();
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog(ex.Message, ex);
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_import_document", ex);
            }
        }

        /// <summary>
        /// Rebuilds the form around the new currentCertificate. The rows are cleared because
        /// InitPages indexes from zero, an empty import still gets one item, and the binding source
        /// is repointed and told to re-read every value.
        /// </summary>
        private void RefreshFormAfterImport()
        {
            itemStrings.Clear();
            if (currentCertificate.Items.Count == 0)
            {
                currentCertificate.AddCertificateItem();
            }
            bsCertificate.DataSource = currentCertificate;
            // Passing false re-reads the values only; the property list of the certificate is
            // treated as unchanged.
            bsCertificate.ResetBindings(false);
            InitPages((uint)Tag);
        }

        /// <summary>
        /// Used by InitPages so that many rows can be added before one RenderedItemsTable call.
        /// </summary>
        private void AddCertificateItemWithoutRender(CertificateItem item)
        {
            var itemString = new CertificateItemString(this, item, currentCertificate);
            itemStrings.Add(itemString);
        }

        /// <summary>
        /// The check used for a duplicate: it clears earlier marks and tests only ReferenceNo,
        /// throwing AppValidateException when it has an error.
        /// </summary>
        private void ValidateFormDuplicate()
        {
            Certificate certificate = bsCertificate.DataSource as Certificate;
            if (certificate == null)
            {
                return;
            }
            ResetValidationErrors();
            m_ErrorProvider.SetError(tbRefNoNr, certificate["ReferenceNo"]);

            if (m_ErrorProvider.HasErrors)
            {
                throw new AppValidateException("Не все данные заполнены правильно");
            }
        }

        /// <summary>
        /// A public event raised only through OnSyncDuplicate.
        /// </summary>
        public event SyncDuplicateEventHandler SyncDuplicate;

        public virtual void OnSyncDuplicate()
        {
            if (SyncDuplicate != null)
            {
                SyncDuplicate(this, new EventArgs());
            }
        }

        /// <summary>
        /// The handler is subscribed before the modal dialog opens, so a document downloaded while
        /// the dialog is open is applied to this form.
        /// </summary>
        private void btnSim_Click(object sender, EventArgs e)
        {
            FrmSimConnection f = new FrmSimConnection();
            f.Owner = this;
            f.SimDownloadDocument += OnSimDownloadDocument;
            f.ShowDialog();
        }

        private void OnSimDownloadDocument(object sender, SimDownloadDocumentEventArgs e)
        {
            try
            {
                // The current blank number and reference number are passed with the downloaded
                // document and the program's app type, and the prepared certificate replaces the
                // edited one.
                currentCertificate = currentAction.SimDocumentPrepare(e.Document, currentCertificate.BlankNo, currentCertificate.ReferenceNo, Program.appSettings.AppType);
                RefreshFormAfterImport();
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog(ex.Message, ex);
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("message_error", ex);
            }
        }

        private void cmsGrafa13_Opening(object sender, CancelEventArgs e)
        {

        }

        private void mi_grafa13_font_Click(object sender, EventArgs e)
        {

        }

        private void btnUploadFile_Click(object sender, EventArgs e)
        {
            // The dialog receives the edited certificate itself, and the lines below run only
            // after it closes.
            FrmUploadFile frm = new FrmUploadFile(currentCertificate);
            frm.ShowDialog();
            // The boxes show what the dialog stored, so the next save keeps it.
            tbFileName.Text = currentCertificate.FileName;
            rtbFileComment.Text = currentCertificate.FileComment;
        }

        /// <summary>
        /// Makes sure a documents folder exists next to the executable, turning an IOException
        /// during creation into an AppException. A chosen file is only noted here: the box shows
        /// the short name, filePath keeps the full path, and both go to SaveCertificateFromEditor
        /// on the next save in modes 0 and 1. Cancelling the dialog changes nothing.
        /// </summary>
        private void btnUploadFile1_Click(object sender, EventArgs e)
        {
            // The folder path is built with a backslash separator.
            DirectoryInfo curDir = new DirectoryInfo(Path.GetDirectoryName(Application.ExecutablePath) + "\\documents");
            if (!curDir.Exists)
            {
                try
                {
                    curDir.Create();
                }
                catch (IOException ex)
                {
                    throw new AppException("Невозможно создать папку для хранения документов на диске. Обратитесь в службу технической поддержки.", ex);
                }
            }

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "Выбирите файл";
            dialog.InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                tbFileName.Text = dialog.SafeFileName;
                filePath = dialog.FileName;
                fileChange = true;
            }
        }

        /// <summary>
        /// Clears the name, comment and path, and sets fileChange. The next save in modes 0 and 1
        /// then passes an empty name and an empty path.
        /// </summary>
        private void btnDeleteFile_Click(object sender, EventArgs e)
        {
            tbFileName.Text = string.Empty;
            rtbFileComment.Text = string.Empty;
            filePath = string.Empty;
            fileChange = true;


        }

        /// <summary>
        /// Copies the act state from the controls into the certificate just before validation and
        /// saving. A checked box stores ActPresent 0 and nulls ActDate and ActNumber; an unchecked
        /// box stores 1 with the picker date and the typed number. Mode 3 saves without calling
        /// this.
        /// </summary>
        private void BeforeSave()
        {
            currentCertificate.ActPresent = (uint)(this.cbActNotPresent.Checked ? 0 : 1);
            if (currentCertificate.ActPresent == 0)
            {
                currentCertificate.ActDate = null;
                currentCertificate.ActNumber = null;
            }
            else
            {
                currentCertificate.ActDate = this.dtActDate.Value;
                currentCertificate.ActNumber = this.tbActNumber.Text;
            }
        }

        /// <summary>
        /// Checking the box hides the act number and date together with their labels; ValidateForm
        /// also skips those two fields while it is checked.
        /// </summary>
        private void cbActNotPresent_CheckedChanged(object sender, EventArgs e)
        {
            this.tbActNumber.Visible = !this.cbActNotPresent.Checked;
            this.lbActNumber.Visible = !this.cbActNotPresent.Checked;
            this.dtActDate.Visible = !this.cbActNotPresent.Checked;
            this.lbActDate.Visible = !this.cbActNotPresent.Checked;
        }

        #region Methods

        /// <summary>
        /// Disposes the components created with this.components (context menus, binding source and
        /// error provider) before the base class disposes the form and its controls.
        /// </summary>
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
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmEditor));
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.btnCancel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSim = new System.Windows.Forms.ToolStripButton();
            this.btnExcel = new System.Windows.Forms.ToolStripButton();
            this.btnUploadFile = new System.Windows.Forms.ToolStripButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel1 = new JalvaTor.Grain.Forms.controls.ScrollablePanel();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.dtActDate = new System.Windows.Forms.DateTimePicker();
            this.lbActDate = new System.Windows.Forms.Label();
            this.cbActNotPresent = new System.Windows.Forms.CheckBox();
            this.lbActNumber = new System.Windows.Forms.Label();
            this.tbActNumber = new System.Windows.Forms.TextBox();
            this.tlpGrafa12 = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa12 = new System.Windows.Forms.Label();
            this.tlpGrafa13 = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa13_2 = new System.Windows.Forms.Label();
            this.rtbFileComment = new System.Windows.Forms.RichTextBox();
            this.cmsContragent = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_contragent_font8 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_contragent_font9 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_contragent_font10 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_contragent_font11 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_contragent_font12 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_contragent_cut = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_contragent_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_contragent_paste = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_contragent_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_contragent_selectall = new System.Windows.Forms.ToolStripMenuItem();
            this.lbGrafa13_1 = new System.Windows.Forms.Label();
            this.tlpGrafa13_1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnDeleteFile = new System.Windows.Forms.Button();
            this.tbFileName = new System.Windows.Forms.TextBox();
            this.btnUploadFile1 = new System.Windows.Forms.Button();
            this.tlpGrafa3 = new System.Windows.Forms.TableLayoutPanel();
            this.tlpGrafa4_2 = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa4_IssuedIn = new System.Windows.Forms.Label();
            this.tbIssuedCountry = new System.Windows.Forms.MaskedTextBox();
            this.lbGrafa3 = new System.Windows.Forms.Label();
            this.tbBelmevelInfo = new System.Windows.Forms.RichTextBox();
            this.tlpGrafa4 = new System.Windows.Forms.TableLayoutPanel();
            this.tlpGrafa4_1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbTitle2 = new System.Windows.Forms.Label();
            this.tlpGrafa4_1_1 = new System.Windows.Forms.TableLayoutPanel();
            this.tbRefNoNr = new System.Windows.Forms.MaskedTextBox();
            this.cmsEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tbRefNoBelmevelNr = new System.Windows.Forms.MaskedTextBox();
            this.lbTitle3 = new System.Windows.Forms.Label();
            this.tbRefNoYNr = new System.Windows.Forms.MaskedTextBox();
            this.tbBlankNr = new System.Windows.Forms.MaskedTextBox();
            this.lbTitle1 = new System.Windows.Forms.Label();
            this.tlpTable = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa9 = new System.Windows.Forms.Label();
            this.lbGrafa10 = new System.Windows.Forms.Label();
            this.lbGrafa8 = new System.Windows.Forms.Label();
            this.lbGrafa6 = new System.Windows.Forms.Label();
            this.lbGrafa7 = new System.Windows.Forms.Label();
            this.tlpTable_1 = new System.Windows.Forms.TableLayoutPanel();
            this.tlpGrafa1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa1 = new System.Windows.Forms.Label();
            this.tbSender = new System.Windows.Forms.RichTextBox();
            this.tlpGrafa2 = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa2 = new System.Windows.Forms.Label();
            this.tbRecipient = new System.Windows.Forms.RichTextBox();
            this.tlpNotes = new System.Windows.Forms.TableLayoutPanel();
            this.tbNotes = new System.Windows.Forms.RichTextBox();
            this.tlpGrafa5 = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa5 = new System.Windows.Forms.Label();
            this.tbServiceMark = new System.Windows.Forms.RichTextBox();
            this.tlpGrafa11 = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa11 = new System.Windows.Forms.Label();
            this.tbExpert = new JalvaTor.Grain.Forms.controls.PromptedTextBox();
            this.cmsGrafa12 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mi_grafa12_font8 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa12_font9 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa12_font10 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa12_font11 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa12_font12 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_grafa12_cut = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa12_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa12_paste = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa12_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa12_selectall = new System.Windows.Forms.ToolStripMenuItem();
            this.tlpGrafa11_1 = new System.Windows.Forms.TableLayoutPanel();
            this.tbBelmevelCity = new JalvaTor.Grain.Forms.controls.PromptedTextBox();
            this.dtIssued = new System.Windows.Forms.DateTimePicker();
            this.tlpGrafa11_2 = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa11_date = new System.Windows.Forms.Label();
            this.lbGrafa11_place = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.previewControl1 = new FastReport.Preview.PreviewControl();
            this.cmsMadeIn = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mi_choose_madein = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsGrafa13 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mi_grafa13_font8 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa13_font9 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa13_font10 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa13_font11 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa13_font12 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_grafa13_cut = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa13_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa13_paste = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa13_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa13_selectall = new System.Windows.Forms.ToolStripMenuItem();
            this.bsCertificate = new System.Windows.Forms.BindingSource(this.components);
            this.m_ErrorProvider = new JalvaTor.Grain.Forms.controls.ErrorProvider(this.components);
            this.tsMain.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tlpMain.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tlpGrafa12.SuspendLayout();
            this.tlpGrafa13.SuspendLayout();
            this.cmsContragent.SuspendLayout();
            this.tlpGrafa13_1.SuspendLayout();
            this.tlpGrafa3.SuspendLayout();
            this.tlpGrafa4_2.SuspendLayout();
            this.tlpGrafa4.SuspendLayout();
            this.tlpGrafa4_1.SuspendLayout();
            this.tlpGrafa4_1_1.SuspendLayout();
            this.tlpTable.SuspendLayout();
            this.tlpGrafa1.SuspendLayout();
            this.tlpGrafa2.SuspendLayout();
            this.tlpNotes.SuspendLayout();
            this.tlpGrafa5.SuspendLayout();
            this.tlpGrafa11.SuspendLayout();
            this.cmsGrafa12.SuspendLayout();
            this.tlpGrafa11_1.SuspendLayout();
            this.tlpGrafa11_2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.cmsMadeIn.SuspendLayout();
            this.cmsGrafa13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // tsMain
            // 
            resources.ApplyResources(this.tsMain, "tsMain");
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave,
            this.btnCancel,
            this.toolStripSeparator1,
            this.btnSim,
            this.btnExcel,
            this.btnUploadFile});
            this.tsMain.Name = "tsMain";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Margin = new System.Windows.Forms.Padding(0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // btnSim
            // 
            resources.ApplyResources(this.btnSim, "btnSim");
            this.btnSim.Name = "btnSim";
            this.btnSim.Click += new System.EventHandler(this.btnSim_Click);
            // 
            // btnExcel
            // 
            resources.ApplyResources(this.btnExcel, "btnExcel");
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // btnUploadFile
            // 
            resources.ApplyResources(this.btnUploadFile, "btnUploadFile");
            this.btnUploadFile.Image = global::JalvaTor.Grain.Properties.Resources.upload_file;
            this.btnUploadFile.Name = "btnUploadFile";
            this.btnUploadFile.Click += new System.EventHandler(this.btnUploadFile_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Window;
            this.tabPage1.Controls.Add(this.panel1);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.AutoScrollHorizontalMaximum = 100;
            this.panel1.AutoScrollHorizontalMinimum = 0;
            this.panel1.AutoScrollHPos = 0;
            this.panel1.AutoScrollVerticalMaximum = 100;
            this.panel1.AutoScrollVerticalMinimum = 0;
            this.panel1.AutoScrollVPos = 0;
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.tlpMain);
            this.panel1.EnableAutoScrollHorizontal = true;
            this.panel1.EnableAutoScrollVertical = true;
            this.panel1.Name = "panel1";
            this.panel1.VisibleAutoScrollHorizontal = true;
            this.panel1.VisibleAutoScrollVertical = true;
            this.panel1.Validating += new System.ComponentModel.CancelEventHandler(this.panel1_Validating);
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.BackColor = System.Drawing.SystemColors.Window;
            this.tlpMain.Controls.Add(this.tableLayoutPanel1, 0, 6);
            this.tlpMain.Controls.Add(this.tlpGrafa12, 0, 5);
            this.tlpMain.Controls.Add(this.tlpGrafa3, 1, 1);
            this.tlpMain.Controls.Add(this.tlpGrafa4, 1, 0);
            this.tlpMain.Controls.Add(this.tlpTable, 0, 3);
            this.tlpMain.Controls.Add(this.tlpGrafa1, 0, 0);
            this.tlpMain.Controls.Add(this.tlpGrafa2, 0, 1);
            this.tlpMain.Controls.Add(this.tlpNotes, 0, 2);
            this.tlpMain.Controls.Add(this.tlpGrafa5, 1, 2);
            this.tlpMain.Controls.Add(this.tlpGrafa11, 0, 4);
            this.tlpMain.MaximumSize = new System.Drawing.Size(797, 0);
            this.tlpMain.MinimumSize = new System.Drawing.Size(797, 1125);
            this.tlpMain.Name = "tlpMain";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tlpMain.SetColumnSpan(this.tableLayoutPanel1, 2);
            this.tableLayoutPanel1.Controls.Add(this.dtActDate, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbActDate, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.cbActNotPresent, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbActNumber, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbActNumber, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // dtActDate
            // 
            resources.ApplyResources(this.dtActDate, "dtActDate");
            this.dtActDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtActDate.Name = "dtActDate";
            // 
            // lbActDate
            // 
            resources.ApplyResources(this.lbActDate, "lbActDate");
            this.lbActDate.Name = "lbActDate";
            // 
            // cbActNotPresent
            // 
            resources.ApplyResources(this.cbActNotPresent, "cbActNotPresent");
            this.cbActNotPresent.Name = "cbActNotPresent";
            this.cbActNotPresent.UseVisualStyleBackColor = true;
            this.cbActNotPresent.CheckedChanged += new System.EventHandler(this.cbActNotPresent_CheckedChanged);
            // 
            // lbActNumber
            // 
            resources.ApplyResources(this.lbActNumber, "lbActNumber");
            this.lbActNumber.Name = "lbActNumber";
            // 
            // tbActNumber
            // 
            this.tbActNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbActNumber, "tbActNumber");
            this.tbActNumber.Name = "tbActNumber";
            // 
            // tlpGrafa12
            // 
            resources.ApplyResources(this.tlpGrafa12, "tlpGrafa12");
            this.tlpMain.SetColumnSpan(this.tlpGrafa12, 2);
            this.tlpGrafa12.Controls.Add(this.lbGrafa12, 0, 0);
            this.tlpGrafa12.Controls.Add(this.tlpGrafa13, 0, 2);
            this.tlpGrafa12.Name = "tlpGrafa12";
            // 
            // lbGrafa12
            // 
            resources.ApplyResources(this.lbGrafa12, "lbGrafa12");
            this.lbGrafa12.Name = "lbGrafa12";
            // 
            // tlpGrafa13
            // 
            resources.ApplyResources(this.tlpGrafa13, "tlpGrafa13");
            this.tlpGrafa13.Controls.Add(this.lbGrafa13_2, 0, 2);
            this.tlpGrafa13.Controls.Add(this.rtbFileComment, 1, 2);
            this.tlpGrafa13.Controls.Add(this.lbGrafa13_1, 0, 0);
            this.tlpGrafa13.Controls.Add(this.tlpGrafa13_1, 0, 1);
            this.tlpGrafa13.Name = "tlpGrafa13";
            // 
            // lbGrafa13_2
            // 
            resources.ApplyResources(this.lbGrafa13_2, "lbGrafa13_2");
            this.lbGrafa13_2.Name = "lbGrafa13_2";
            // 
            // rtbFileComment
            // 
            this.rtbFileComment.BackColor = System.Drawing.SystemColors.Info;
            this.rtbFileComment.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbFileComment.ContextMenuStrip = this.cmsContragent;
            resources.ApplyResources(this.rtbFileComment, "rtbFileComment");
            this.rtbFileComment.Name = "rtbFileComment";
            // 
            // cmsContragent
            // 
            resources.ApplyResources(this.cmsContragent, "cmsContragent");
            this.cmsContragent.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator3,
            this.mi_contragent_font8,
            this.mi_contragent_font9,
            this.mi_contragent_font10,
            this.mi_contragent_font11,
            this.mi_contragent_font12,
            this.toolStripSeparator4,
            this.mi_contragent_cut,
            this.mi_contragent_copy,
            this.mi_contragent_paste,
            this.mi_contragent_delete,
            this.mi_contragent_selectall});
            this.cmsContragent.Name = "cmsContragent";
            this.cmsContragent.Opening += new System.ComponentModel.CancelEventHandler(this.cmsContragent_Opening);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // mi_contragent_font8
            // 
            this.mi_contragent_font8.Name = "mi_contragent_font8";
            resources.ApplyResources(this.mi_contragent_font8, "mi_contragent_font8");
            this.mi_contragent_font8.Tag = "8";
            this.mi_contragent_font8.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_contragent_font9
            // 
            this.mi_contragent_font9.Name = "mi_contragent_font9";
            resources.ApplyResources(this.mi_contragent_font9, "mi_contragent_font9");
            this.mi_contragent_font9.Tag = "9";
            this.mi_contragent_font9.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_contragent_font10
            // 
            this.mi_contragent_font10.Name = "mi_contragent_font10";
            resources.ApplyResources(this.mi_contragent_font10, "mi_contragent_font10");
            this.mi_contragent_font10.Tag = "10";
            this.mi_contragent_font10.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_contragent_font11
            // 
            this.mi_contragent_font11.Name = "mi_contragent_font11";
            resources.ApplyResources(this.mi_contragent_font11, "mi_contragent_font11");
            this.mi_contragent_font11.Tag = "11";
            this.mi_contragent_font11.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_contragent_font12
            // 
            this.mi_contragent_font12.Name = "mi_contragent_font12";
            resources.ApplyResources(this.mi_contragent_font12, "mi_contragent_font12");
            this.mi_contragent_font12.Tag = "12";
            this.mi_contragent_font12.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // mi_contragent_cut
            // 
            this.mi_contragent_cut.Name = "mi_contragent_cut";
            resources.ApplyResources(this.mi_contragent_cut, "mi_contragent_cut");
            this.mi_contragent_cut.Click += new System.EventHandler(this.mi_contragent_cut_Click);
            // 
            // mi_contragent_copy
            // 
            this.mi_contragent_copy.Name = "mi_contragent_copy";
            resources.ApplyResources(this.mi_contragent_copy, "mi_contragent_copy");
            this.mi_contragent_copy.Click += new System.EventHandler(this.mi_contragent_copy_Click);
            // 
            // mi_contragent_paste
            // 
            this.mi_contragent_paste.Name = "mi_contragent_paste";
            resources.ApplyResources(this.mi_contragent_paste, "mi_contragent_paste");
            this.mi_contragent_paste.Click += new System.EventHandler(this.mi_contragent_paste_Click);
            // 
            // mi_contragent_delete
            // 
            this.mi_contragent_delete.Name = "mi_contragent_delete";
            resources.ApplyResources(this.mi_contragent_delete, "mi_contragent_delete");
            this.mi_contragent_delete.Click += new System.EventHandler(this.mi_contragent_delete_Click);
            // 
            // mi_contragent_selectall
            // 
            this.mi_contragent_selectall.Name = "mi_contragent_selectall";
            resources.ApplyResources(this.mi_contragent_selectall, "mi_contragent_selectall");
            this.mi_contragent_selectall.Click += new System.EventHandler(this.mi_contragent_selectall_Click);
            // 
            // lbGrafa13_1
            // 
            resources.ApplyResources(this.lbGrafa13_1, "lbGrafa13_1");
            this.lbGrafa13_1.Name = "lbGrafa13_1";
            // 
            // tlpGrafa13_1
            // 
            resources.ApplyResources(this.tlpGrafa13_1, "tlpGrafa13_1");
            this.tlpGrafa13.SetColumnSpan(this.tlpGrafa13_1, 2);
            this.tlpGrafa13_1.Controls.Add(this.btnDeleteFile, 2, 0);
            this.tlpGrafa13_1.Controls.Add(this.tbFileName, 0, 0);
            this.tlpGrafa13_1.Controls.Add(this.btnUploadFile1, 1, 0);
            this.tlpGrafa13_1.MinimumSize = new System.Drawing.Size(0, 30);
            this.tlpGrafa13_1.Name = "tlpGrafa13_1";
            // 
            // btnDeleteFile
            // 
            this.btnDeleteFile.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnDeleteFile, "btnDeleteFile");
            this.btnDeleteFile.Name = "btnDeleteFile";
            this.btnDeleteFile.UseVisualStyleBackColor = false;
            this.btnDeleteFile.Click += new System.EventHandler(this.btnDeleteFile_Click);
            // 
            // tbFileName
            // 
            this.tbFileName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbFileName, "tbFileName");
            this.tbFileName.Name = "tbFileName";
            this.tbFileName.ReadOnly = true;
            // 
            // btnUploadFile1
            // 
            this.btnUploadFile1.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnUploadFile1, "btnUploadFile1");
            this.btnUploadFile1.Name = "btnUploadFile1";
            this.btnUploadFile1.UseVisualStyleBackColor = false;
            this.btnUploadFile1.Click += new System.EventHandler(this.btnUploadFile1_Click);
            // 
            // tlpGrafa3
            // 
            resources.ApplyResources(this.tlpGrafa3, "tlpGrafa3");
            this.tlpGrafa3.Controls.Add(this.tlpGrafa4_2, 0, 2);
            this.tlpGrafa3.Controls.Add(this.lbGrafa3, 0, 0);
            this.tlpGrafa3.Controls.Add(this.tbBelmevelInfo, 0, 1);
            this.tlpGrafa3.Name = "tlpGrafa3";
            // 
            // tlpGrafa4_2
            // 
            resources.ApplyResources(this.tlpGrafa4_2, "tlpGrafa4_2");
            this.tlpGrafa4_2.Controls.Add(this.lbGrafa4_IssuedIn, 0, 0);
            this.tlpGrafa4_2.Controls.Add(this.tbIssuedCountry, 1, 0);
            this.tlpGrafa4_2.Name = "tlpGrafa4_2";
            // 
            // lbGrafa4_IssuedIn
            // 
            resources.ApplyResources(this.lbGrafa4_IssuedIn, "lbGrafa4_IssuedIn");
            this.lbGrafa4_IssuedIn.Name = "lbGrafa4_IssuedIn";
            // 
            // tbIssuedCountry
            // 
            this.tbIssuedCountry.BackColor = System.Drawing.SystemColors.Info;
            this.tbIssuedCountry.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.tbIssuedCountry, "tbIssuedCountry");
            this.tbIssuedCountry.Name = "tbIssuedCountry";
            this.tbIssuedCountry.ReadOnly = true;
            // 
            // lbGrafa3
            // 
            resources.ApplyResources(this.lbGrafa3, "lbGrafa3");
            this.lbGrafa3.Name = "lbGrafa3";
            // 
            // tbBelmevelInfo
            // 
            this.tbBelmevelInfo.BackColor = System.Drawing.SystemColors.Info;
            this.tbBelmevelInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbBelmevelInfo.ContextMenuStrip = this.cmsContragent;
            resources.ApplyResources(this.tbBelmevelInfo, "tbBelmevelInfo");
            this.tbBelmevelInfo.Name = "tbBelmevelInfo";
            // 
            // tlpGrafa4
            // 
            resources.ApplyResources(this.tlpGrafa4, "tlpGrafa4");
            this.tlpGrafa4.Controls.Add(this.tlpGrafa4_1, 0, 0);
            this.tlpGrafa4.Name = "tlpGrafa4";
            // 
            // tlpGrafa4_1
            // 
            resources.ApplyResources(this.tlpGrafa4_1, "tlpGrafa4_1");
            this.tlpGrafa4_1.Controls.Add(this.lbTitle2, 0, 1);
            this.tlpGrafa4_1.Controls.Add(this.tlpGrafa4_1_1, 0, 3);
            this.tlpGrafa4_1.Controls.Add(this.tbBlankNr, 0, 2);
            this.tlpGrafa4_1.Controls.Add(this.lbTitle1, 0, 0);
            this.tlpGrafa4_1.Name = "tlpGrafa4_1";
            // 
            // lbTitle2
            // 
            resources.ApplyResources(this.lbTitle2, "lbTitle2");
            this.lbTitle2.Name = "lbTitle2";
            // 
            // tlpGrafa4_1_1
            // 
            resources.ApplyResources(this.tlpGrafa4_1_1, "tlpGrafa4_1_1");
            this.tlpGrafa4_1_1.Controls.Add(this.tbRefNoNr, 3, 0);
            this.tlpGrafa4_1_1.Controls.Add(this.tbRefNoBelmevelNr, 2, 0);
            this.tlpGrafa4_1_1.Controls.Add(this.lbTitle3, 0, 0);
            this.tlpGrafa4_1_1.Controls.Add(this.tbRefNoYNr, 1, 0);
            this.tlpGrafa4_1_1.Name = "tlpGrafa4_1_1";
            // 
            // tbRefNoNr
            // 
            this.tbRefNoNr.BackColor = System.Drawing.SystemColors.Info;
            this.tbRefNoNr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbRefNoNr.ContextMenuStrip = this.cmsEmpty;
            resources.ApplyResources(this.tbRefNoNr, "tbRefNoNr");
            this.tbRefNoNr.Name = "tbRefNoNr";
            // 
            // cmsEmpty
            // 
            this.cmsEmpty.Name = "cmsEmpty";
            resources.ApplyResources(this.cmsEmpty, "cmsEmpty");
            // 
            // tbRefNoBelmevelNr
            // 
            this.tbRefNoBelmevelNr.BackColor = System.Drawing.SystemColors.Info;
            this.tbRefNoBelmevelNr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbRefNoBelmevelNr, "tbRefNoBelmevelNr");
            this.tbRefNoBelmevelNr.Name = "tbRefNoBelmevelNr";
            // 
            // lbTitle3
            // 
            resources.ApplyResources(this.lbTitle3, "lbTitle3");
            this.lbTitle3.Name = "lbTitle3";
            // 
            // tbRefNoYNr
            // 
            this.tbRefNoYNr.BackColor = System.Drawing.SystemColors.Info;
            this.tbRefNoYNr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbRefNoYNr, "tbRefNoYNr");
            this.tbRefNoYNr.Name = "tbRefNoYNr";
            // 
            // tbBlankNr
            // 
            resources.ApplyResources(this.tbBlankNr, "tbBlankNr");
            this.tbBlankNr.BackColor = System.Drawing.SystemColors.Info;
            this.tbBlankNr.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbBlankNr.ContextMenuStrip = this.cmsEmpty;
            this.tbBlankNr.Name = "tbBlankNr";
            // 
            // lbTitle1
            // 
            resources.ApplyResources(this.lbTitle1, "lbTitle1");
            this.lbTitle1.Name = "lbTitle1";
            // 
            // tlpTable
            // 
            resources.ApplyResources(this.tlpTable, "tlpTable");
            this.tlpMain.SetColumnSpan(this.tlpTable, 2);
            this.tlpTable.Controls.Add(this.lbGrafa9, 3, 0);
            this.tlpTable.Controls.Add(this.lbGrafa10, 4, 0);
            this.tlpTable.Controls.Add(this.lbGrafa8, 2, 0);
            this.tlpTable.Controls.Add(this.lbGrafa6, 0, 0);
            this.tlpTable.Controls.Add(this.lbGrafa7, 1, 0);
            this.tlpTable.Controls.Add(this.tlpTable_1, 0, 1);
            this.tlpTable.MinimumSize = new System.Drawing.Size(0, 84);
            this.tlpTable.Name = "tlpTable";
            // 
            // lbGrafa9
            // 
            resources.ApplyResources(this.lbGrafa9, "lbGrafa9");
            this.lbGrafa9.Name = "lbGrafa9";
            // 
            // lbGrafa10
            // 
            resources.ApplyResources(this.lbGrafa10, "lbGrafa10");
            this.lbGrafa10.Name = "lbGrafa10";
            // 
            // lbGrafa8
            // 
            resources.ApplyResources(this.lbGrafa8, "lbGrafa8");
            this.lbGrafa8.Name = "lbGrafa8";
            // 
            // lbGrafa6
            // 
            resources.ApplyResources(this.lbGrafa6, "lbGrafa6");
            this.lbGrafa6.Name = "lbGrafa6";
            // 
            // lbGrafa7
            // 
            resources.ApplyResources(this.lbGrafa7, "lbGrafa7");
            this.lbGrafa7.Name = "lbGrafa7";
            // 
            // tlpTable_1
            // 
            resources.ApplyResources(this.tlpTable_1, "tlpTable_1");
            this.tlpTable.SetColumnSpan(this.tlpTable_1, 5);
            this.tlpTable_1.MinimumSize = new System.Drawing.Size(0, 480);
            this.tlpTable_1.Name = "tlpTable_1";
            // 
            // tlpGrafa1
            // 
            resources.ApplyResources(this.tlpGrafa1, "tlpGrafa1");
            this.tlpGrafa1.Controls.Add(this.lbGrafa1, 0, 0);
            this.tlpGrafa1.Controls.Add(this.tbSender, 0, 1);
            this.tlpGrafa1.Name = "tlpGrafa1";
            // 
            // lbGrafa1
            // 
            resources.ApplyResources(this.lbGrafa1, "lbGrafa1");
            this.lbGrafa1.Name = "lbGrafa1";
            // 
            // tbSender
            // 
            this.tbSender.BackColor = System.Drawing.SystemColors.Info;
            this.tbSender.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbSender.ContextMenuStrip = this.cmsContragent;
            resources.ApplyResources(this.tbSender, "tbSender");
            this.tbSender.Name = "tbSender";
            this.tbSender.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            // 
            // tlpGrafa2
            // 
            resources.ApplyResources(this.tlpGrafa2, "tlpGrafa2");
            this.tlpGrafa2.Controls.Add(this.lbGrafa2, 0, 0);
            this.tlpGrafa2.Controls.Add(this.tbRecipient, 0, 1);
            this.tlpGrafa2.Name = "tlpGrafa2";
            // 
            // lbGrafa2
            // 
            resources.ApplyResources(this.lbGrafa2, "lbGrafa2");
            this.lbGrafa2.Name = "lbGrafa2";
            // 
            // tbRecipient
            // 
            this.tbRecipient.BackColor = System.Drawing.SystemColors.Info;
            this.tbRecipient.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbRecipient.ContextMenuStrip = this.cmsContragent;
            resources.ApplyResources(this.tbRecipient, "tbRecipient");
            this.tbRecipient.Name = "tbRecipient";
            this.tbRecipient.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            // 
            // tlpNotes
            // 
            resources.ApplyResources(this.tlpNotes, "tlpNotes");
            this.tlpNotes.Controls.Add(this.tbNotes, 0, 0);
            this.tlpNotes.Name = "tlpNotes";
            // 
            // tbNotes
            // 
            this.tbNotes.BackColor = System.Drawing.SystemColors.Info;
            this.tbNotes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbNotes.ContextMenuStrip = this.cmsContragent;
            resources.ApplyResources(this.tbNotes, "tbNotes");
            this.tbNotes.Name = "tbNotes";
            this.tbNotes.ReadOnly = true;
            // 
            // tlpGrafa5
            // 
            resources.ApplyResources(this.tlpGrafa5, "tlpGrafa5");
            this.tlpGrafa5.Controls.Add(this.lbGrafa5, 0, 0);
            this.tlpGrafa5.Controls.Add(this.tbServiceMark, 0, 1);
            this.tlpGrafa5.Name = "tlpGrafa5";
            // 
            // lbGrafa5
            // 
            resources.ApplyResources(this.lbGrafa5, "lbGrafa5");
            this.lbGrafa5.Name = "lbGrafa5";
            // 
            // tbServiceMark
            // 
            this.tbServiceMark.BackColor = System.Drawing.SystemColors.Info;
            this.tbServiceMark.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbServiceMark.ContextMenuStrip = this.cmsContragent;
            resources.ApplyResources(this.tbServiceMark, "tbServiceMark");
            this.tbServiceMark.Name = "tbServiceMark";
            this.tbServiceMark.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            // 
            // tlpGrafa11
            // 
            resources.ApplyResources(this.tlpGrafa11, "tlpGrafa11");
            this.tlpMain.SetColumnSpan(this.tlpGrafa11, 2);
            this.tlpGrafa11.Controls.Add(this.lbGrafa11, 0, 0);
            this.tlpGrafa11.Controls.Add(this.tbExpert, 0, 2);
            this.tlpGrafa11.Controls.Add(this.tlpGrafa11_1, 0, 3);
            this.tlpGrafa11.Controls.Add(this.tlpGrafa11_2, 0, 4);
            this.tlpGrafa11.Name = "tlpGrafa11";
            // 
            // lbGrafa11
            // 
            resources.ApplyResources(this.lbGrafa11, "lbGrafa11");
            this.lbGrafa11.Name = "lbGrafa11";
            // 
            // tbExpert
            // 
            this.tbExpert.BackColor = System.Drawing.SystemColors.Info;
            this.tbExpert.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbExpert.ContextMenuStrip = this.cmsGrafa12;
            resources.ApplyResources(this.tbExpert, "tbExpert");
            this.tbExpert.FocusSelect = true;
            this.tbExpert.Name = "tbExpert";
            this.tbExpert.PromptFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbExpert.PromptForeColor = System.Drawing.SystemColors.GrayText;
            this.tbExpert.PromptText = "ФИО эксперта";
            // 
            // cmsGrafa12
            // 
            this.cmsGrafa12.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_grafa12_font8,
            this.mi_grafa12_font9,
            this.mi_grafa12_font10,
            this.mi_grafa12_font11,
            this.mi_grafa12_font12,
            this.toolStripSeparator10,
            this.mi_grafa12_cut,
            this.mi_grafa12_copy,
            this.mi_grafa12_paste,
            this.mi_grafa12_delete,
            this.mi_grafa12_selectall});
            this.cmsGrafa12.Name = "cmsGrafa12";
            resources.ApplyResources(this.cmsGrafa12, "cmsGrafa12");
            this.cmsGrafa12.Opening += new System.ComponentModel.CancelEventHandler(this.cmsGrafa12_Opening);
            // 
            // mi_grafa12_font8
            // 
            this.mi_grafa12_font8.Name = "mi_grafa12_font8";
            resources.ApplyResources(this.mi_grafa12_font8, "mi_grafa12_font8");
            this.mi_grafa12_font8.Tag = "8";
            this.mi_grafa12_font8.Click += new System.EventHandler(this.grafa12FontSize_Click);
            // 
            // mi_grafa12_font9
            // 
            this.mi_grafa12_font9.Name = "mi_grafa12_font9";
            resources.ApplyResources(this.mi_grafa12_font9, "mi_grafa12_font9");
            this.mi_grafa12_font9.Tag = "9";
            this.mi_grafa12_font9.Click += new System.EventHandler(this.grafa12FontSize_Click);
            // 
            // mi_grafa12_font10
            // 
            this.mi_grafa12_font10.Name = "mi_grafa12_font10";
            resources.ApplyResources(this.mi_grafa12_font10, "mi_grafa12_font10");
            this.mi_grafa12_font10.Tag = "10";
            this.mi_grafa12_font10.Click += new System.EventHandler(this.grafa12FontSize_Click);
            // 
            // mi_grafa12_font11
            // 
            this.mi_grafa12_font11.Name = "mi_grafa12_font11";
            resources.ApplyResources(this.mi_grafa12_font11, "mi_grafa12_font11");
            this.mi_grafa12_font11.Tag = "11";
            this.mi_grafa12_font11.Click += new System.EventHandler(this.grafa12FontSize_Click);
            // 
            // mi_grafa12_font12
            // 
            this.mi_grafa12_font12.Name = "mi_grafa12_font12";
            resources.ApplyResources(this.mi_grafa12_font12, "mi_grafa12_font12");
            this.mi_grafa12_font12.Tag = "12";
            this.mi_grafa12_font12.Click += new System.EventHandler(this.grafa12FontSize_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // mi_grafa12_cut
            // 
            this.mi_grafa12_cut.Name = "mi_grafa12_cut";
            resources.ApplyResources(this.mi_grafa12_cut, "mi_grafa12_cut");
            this.mi_grafa12_cut.Click += new System.EventHandler(this.mi_contragent_cut_Click);
            // 
            // mi_grafa12_copy
            // 
            this.mi_grafa12_copy.Name = "mi_grafa12_copy";
            resources.ApplyResources(this.mi_grafa12_copy, "mi_grafa12_copy");
            this.mi_grafa12_copy.Click += new System.EventHandler(this.mi_contragent_copy_Click);
            // 
            // mi_grafa12_paste
            // 
            this.mi_grafa12_paste.Name = "mi_grafa12_paste";
            resources.ApplyResources(this.mi_grafa12_paste, "mi_grafa12_paste");
            this.mi_grafa12_paste.Click += new System.EventHandler(this.mi_contragent_paste_Click);
            // 
            // mi_grafa12_delete
            // 
            this.mi_grafa12_delete.Name = "mi_grafa12_delete";
            resources.ApplyResources(this.mi_grafa12_delete, "mi_grafa12_delete");
            this.mi_grafa12_delete.Click += new System.EventHandler(this.mi_contragent_delete_Click);
            // 
            // mi_grafa12_selectall
            // 
            this.mi_grafa12_selectall.Name = "mi_grafa12_selectall";
            resources.ApplyResources(this.mi_grafa12_selectall, "mi_grafa12_selectall");
            this.mi_grafa12_selectall.Click += new System.EventHandler(this.mi_contragent_selectall_Click);
            // 
            // tlpGrafa11_1
            // 
            resources.ApplyResources(this.tlpGrafa11_1, "tlpGrafa11_1");
            this.tlpGrafa11_1.Controls.Add(this.tbBelmevelCity, 0, 0);
            this.tlpGrafa11_1.Controls.Add(this.dtIssued, 1, 0);
            this.tlpGrafa11_1.Name = "tlpGrafa11_1";
            // 
            // tbBelmevelCity
            // 
            this.tbBelmevelCity.BackColor = System.Drawing.SystemColors.Info;
            this.tbBelmevelCity.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbBelmevelCity.ContextMenuStrip = this.cmsGrafa12;
            resources.ApplyResources(this.tbBelmevelCity, "tbBelmevelCity");
            this.tbBelmevelCity.FocusSelect = true;
            this.tbBelmevelCity.Name = "tbBelmevelCity";
            this.tbBelmevelCity.PromptFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbBelmevelCity.PromptForeColor = System.Drawing.SystemColors.GrayText;
            this.tbBelmevelCity.PromptText = "Место выдачи";
            // 
            // dtIssued
            // 
            resources.ApplyResources(this.dtIssued, "dtIssued");
            this.dtIssued.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtIssued.Name = "dtIssued";
            // 
            // tlpGrafa11_2
            // 
            resources.ApplyResources(this.tlpGrafa11_2, "tlpGrafa11_2");
            this.tlpGrafa11_2.Controls.Add(this.lbGrafa11_date, 1, 0);
            this.tlpGrafa11_2.Controls.Add(this.lbGrafa11_place, 0, 0);
            this.tlpGrafa11_2.Name = "tlpGrafa11_2";
            // 
            // lbGrafa11_date
            // 
            resources.ApplyResources(this.lbGrafa11_date, "lbGrafa11_date");
            this.lbGrafa11_date.Name = "lbGrafa11_date";
            // 
            // lbGrafa11_place
            // 
            resources.ApplyResources(this.lbGrafa11_place, "lbGrafa11_place");
            this.lbGrafa11_place.Name = "lbGrafa11_place";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.previewControl1);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // previewControl1
            // 
            this.previewControl1.BackColor = System.Drawing.SystemColors.AppWorkspace;
            resources.ApplyResources(this.previewControl1, "previewControl1");
            this.previewControl1.Name = "previewControl1";
            this.previewControl1.PageOffset = new System.Drawing.Point(10, 10);
            this.previewControl1.UIStyle = FastReport.Utils.UIStyle.VisualStudio2005;
            // 
            // cmsMadeIn
            // 
            this.cmsMadeIn.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_choose_madein});
            this.cmsMadeIn.Name = "cmsMadeIn";
            resources.ApplyResources(this.cmsMadeIn, "cmsMadeIn");
            // 
            // mi_choose_madein
            // 
            this.mi_choose_madein.Name = "mi_choose_madein";
            resources.ApplyResources(this.mi_choose_madein, "mi_choose_madein");
            // 
            // cmsGrafa13
            // 
            this.cmsGrafa13.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_grafa13_font8,
            this.mi_grafa13_font9,
            this.mi_grafa13_font10,
            this.mi_grafa13_font11,
            this.mi_grafa13_font12,
            this.toolStripSeparator9,
            this.mi_grafa13_cut,
            this.mi_grafa13_copy,
            this.mi_grafa13_paste,
            this.mi_grafa13_delete,
            this.mi_grafa13_selectall});
            this.cmsGrafa13.Name = "cmsGrafa13";
            resources.ApplyResources(this.cmsGrafa13, "cmsGrafa13");
            this.cmsGrafa13.Opening += new System.ComponentModel.CancelEventHandler(this.cmsGrafa13_Opening);
            // 
            // mi_grafa13_font8
            // 
            this.mi_grafa13_font8.Name = "mi_grafa13_font8";
            resources.ApplyResources(this.mi_grafa13_font8, "mi_grafa13_font8");
            this.mi_grafa13_font8.Tag = "8";
            this.mi_grafa13_font8.Click += new System.EventHandler(this.mi_grafa13_font_Click);
            // 
            // mi_grafa13_font9
            // 
            this.mi_grafa13_font9.Name = "mi_grafa13_font9";
            resources.ApplyResources(this.mi_grafa13_font9, "mi_grafa13_font9");
            this.mi_grafa13_font9.Tag = "9";
            this.mi_grafa13_font9.Click += new System.EventHandler(this.mi_grafa13_font_Click);
            // 
            // mi_grafa13_font10
            // 
            this.mi_grafa13_font10.Name = "mi_grafa13_font10";
            resources.ApplyResources(this.mi_grafa13_font10, "mi_grafa13_font10");
            this.mi_grafa13_font10.Tag = "10";
            this.mi_grafa13_font10.Click += new System.EventHandler(this.mi_grafa13_font_Click);
            // 
            // mi_grafa13_font11
            // 
            this.mi_grafa13_font11.Name = "mi_grafa13_font11";
            resources.ApplyResources(this.mi_grafa13_font11, "mi_grafa13_font11");
            this.mi_grafa13_font11.Tag = "11";
            this.mi_grafa13_font11.Click += new System.EventHandler(this.mi_grafa13_font_Click);
            // 
            // mi_grafa13_font12
            // 
            this.mi_grafa13_font12.Name = "mi_grafa13_font12";
            resources.ApplyResources(this.mi_grafa13_font12, "mi_grafa13_font12");
            this.mi_grafa13_font12.Tag = "12";
            this.mi_grafa13_font12.Click += new System.EventHandler(this.mi_grafa13_font_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // mi_grafa13_cut
            // 
            this.mi_grafa13_cut.Name = "mi_grafa13_cut";
            resources.ApplyResources(this.mi_grafa13_cut, "mi_grafa13_cut");
            // 
            // mi_grafa13_copy
            // 
            this.mi_grafa13_copy.Name = "mi_grafa13_copy";
            resources.ApplyResources(this.mi_grafa13_copy, "mi_grafa13_copy");
            // 
            // mi_grafa13_paste
            // 
            this.mi_grafa13_paste.Name = "mi_grafa13_paste";
            resources.ApplyResources(this.mi_grafa13_paste, "mi_grafa13_paste");
            // 
            // mi_grafa13_delete
            // 
            this.mi_grafa13_delete.Name = "mi_grafa13_delete";
            resources.ApplyResources(this.mi_grafa13_delete, "mi_grafa13_delete");
            // 
            // mi_grafa13_selectall
            // 
            this.mi_grafa13_selectall.Name = "mi_grafa13_selectall";
            resources.ApplyResources(this.mi_grafa13_selectall, "mi_grafa13_selectall");
            // 
            // m_ErrorProvider
            // 
            this.m_ErrorProvider.ContainerControl = this;
            // 
            // FrmEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.tsMain);
            this.Name = "FrmEditor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmEditor_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmEditor_FormClosed);
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tlpGrafa12.ResumeLayout(false);
            this.tlpGrafa12.PerformLayout();
            this.tlpGrafa13.ResumeLayout(false);
            this.tlpGrafa13.PerformLayout();
            this.cmsContragent.ResumeLayout(false);
            this.tlpGrafa13_1.ResumeLayout(false);
            this.tlpGrafa13_1.PerformLayout();
            this.tlpGrafa3.ResumeLayout(false);
            this.tlpGrafa3.PerformLayout();
            this.tlpGrafa4_2.ResumeLayout(false);
            this.tlpGrafa4_2.PerformLayout();
            this.tlpGrafa4.ResumeLayout(false);
            this.tlpGrafa4_1.ResumeLayout(false);
            this.tlpGrafa4_1.PerformLayout();
            this.tlpGrafa4_1_1.ResumeLayout(false);
            this.tlpGrafa4_1_1.PerformLayout();
            this.tlpTable.ResumeLayout(false);
            this.tlpTable.PerformLayout();
            this.tlpGrafa1.ResumeLayout(false);
            this.tlpGrafa1.PerformLayout();
            this.tlpGrafa2.ResumeLayout(false);
            this.tlpGrafa2.PerformLayout();
            this.tlpNotes.ResumeLayout(false);
            this.tlpGrafa5.ResumeLayout(false);
            this.tlpGrafa5.PerformLayout();
            this.tlpGrafa11.ResumeLayout(false);
            this.tlpGrafa11.PerformLayout();
            this.cmsGrafa12.ResumeLayout(false);
            this.tlpGrafa11_1.ResumeLayout(false);
            this.tlpGrafa11_1.PerformLayout();
            this.tlpGrafa11_2.ResumeLayout(false);
            this.tlpGrafa11_2.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.cmsMadeIn.ResumeLayout(false);
            this.cmsGrafa13.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripButton btnSave;
        private System.Windows.Forms.ToolStripButton btnCancel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// The single source for all header bindings. DataBinding and RefreshFormAfterImport set
        /// its DataSource, and many methods cast that back to Certificate.
        /// </summary>
        private System.Windows.Forms.BindingSource bsCertificate;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private JalvaTor.Grain.Forms.controls.ScrollablePanel panel1;
        private System.Windows.Forms.TabPage tabPage2;
        /// <summary>
        /// Collects field errors for the header controls. ValidateForm and ValidateFormDuplicate
        /// decide whether to throw from its HasErrors.
        /// </summary>
        private JalvaTor.Grain.Forms.controls.ErrorProvider m_ErrorProvider;
        /// <summary>
        /// Shared by the sender, recipient, service-mark, notes, Belmevel info and file comment
        /// boxes. Its contents are adjusted in cmsContragent_Opening according to which box opened
        /// it.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip cmsContragent;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mi_contragent_font8;
        private System.Windows.Forms.ToolStripMenuItem mi_contragent_font9;
        private System.Windows.Forms.ToolStripMenuItem mi_contragent_font10;
        private System.Windows.Forms.ToolStripMenuItem mi_contragent_font11;
        private System.Windows.Forms.ToolStripMenuItem mi_contragent_font12;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mi_contragent_cut;
        private System.Windows.Forms.ToolStripMenuItem mi_contragent_copy;
        private System.Windows.Forms.ToolStripMenuItem mi_contragent_paste;
        private System.Windows.Forms.ToolStripMenuItem mi_contragent_delete;
        private System.Windows.Forms.ToolStripMenuItem mi_contragent_selectall;
        /// <summary>
        /// Shows the report built on the preview tab. The constructor hides its toolbar.
        /// </summary>
        private FastReport.Preview.PreviewControl previewControl1;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa4;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa4_1;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa4_1_1;
        /// <summary>
        /// The only editable part of the reference number, and the one ValidateForm and
        /// ValidateFormDuplicate mark when ReferenceNo has an error.
        /// </summary>
        private System.Windows.Forms.MaskedTextBox tbRefNoNr;
        private System.Windows.Forms.MaskedTextBox tbRefNoBelmevelNr;
        private System.Windows.Forms.Label lbTitle3;
        private System.Windows.Forms.MaskedTextBox tbRefNoYNr;
        /// <summary>
        /// Bound to BlankNo with OnPropertyChanged updates and shown zero-padded to seven digits.
        /// </summary>
        private System.Windows.Forms.MaskedTextBox tbBlankNr;
        private System.Windows.Forms.Label lbTitle1;
        private System.Windows.Forms.TableLayoutPanel tlpTable;
        private System.Windows.Forms.Label lbGrafa10;
        private System.Windows.Forms.Label lbGrafa8;
        private System.Windows.Forms.Label lbGrafa6;
        private System.Windows.Forms.Label lbGrafa7;
        /// <summary>
        /// Holds the goods rows. RenderedItemsTable clears and refills it on every change.
        /// </summary>
        protected System.Windows.Forms.TableLayoutPanel tlpTable_1;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa1;
        private System.Windows.Forms.Label lbGrafa1;
        public System.Windows.Forms.RichTextBox tbSender;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa2;
        private System.Windows.Forms.Label lbGrafa2;
        private System.Windows.Forms.RichTextBox tbRecipient;
        private System.Windows.Forms.TableLayoutPanel tlpNotes;
        private System.Windows.Forms.RichTextBox tbNotes;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa5;
        private System.Windows.Forms.Label lbGrafa5;
        private System.Windows.Forms.RichTextBox tbServiceMark;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa11;
        private JalvaTor.Grain.Forms.controls.PromptedTextBox tbExpert;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa11_1;
        private System.Windows.Forms.DateTimePicker dtIssued;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa11_2;
        private System.Windows.Forms.Label lbGrafa11_date;
        private System.Windows.Forms.Label lbGrafa11_place;
        private System.Windows.Forms.ContextMenuStrip cmsMadeIn;
        private System.Windows.Forms.ToolStripMenuItem mi_choose_madein;
        private System.Windows.Forms.ContextMenuStrip cmsEmpty;
        /// <summary>
        /// Used by the expert and city boxes. Its edit items reuse the mi_contragent handlers,
        /// which find the target through SourceControl.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip cmsGrafa12;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa12_font11;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa12_font12;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa12_font8;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa12_font9;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa12_font10;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa12_cut;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa12_copy;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa12_paste;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa12_delete;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa12_selectall;
        private System.Windows.Forms.ContextMenuStrip cmsGrafa13;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa13_font8;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa13_font9;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa13_font10;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa13_font11;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa13_font12;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa13_cut;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa13_copy;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa13_paste;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa13_delete;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa13_selectall;
        private System.Windows.Forms.ToolStripButton btnExcel;
        private System.Windows.Forms.ToolStripButton btnSim;
        private System.Windows.Forms.Label lbGrafa9;
        private JalvaTor.Grain.Forms.controls.PromptedTextBox tbBelmevelCity;
        private System.Windows.Forms.Label lbTitle2;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa3;
        private System.Windows.Forms.Label lbGrafa3;
        private System.Windows.Forms.RichTextBox tbBelmevelInfo;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa4_2;
        private System.Windows.Forms.Label lbGrafa4_IssuedIn;
        private System.Windows.Forms.MaskedTextBox tbIssuedCountry;
        private System.Windows.Forms.Label lbGrafa11;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa12;
        private System.Windows.Forms.Label lbGrafa12;
        private System.Windows.Forms.ToolStripButton btnUploadFile;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa13;
        private System.Windows.Forms.Label lbGrafa13_1;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa13_1;
        /// <summary>
        /// Read-only. Only the file buttons and the upload dialog change its text.
        /// </summary>
        private System.Windows.Forms.TextBox tbFileName;
        private System.Windows.Forms.Button btnUploadFile1;
        private System.Windows.Forms.Button btnDeleteFile;
        private System.Windows.Forms.RichTextBox rtbFileComment;
        private System.Windows.Forms.Label lbGrafa13_2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.DateTimePicker dtActDate;
        private System.Windows.Forms.Label lbActDate;
        /// <summary>
        /// Checked means there is no act. It controls both the visibility of the act fields and
        /// what BeforeSave stores.
        /// </summary>
        private System.Windows.Forms.CheckBox cbActNotPresent;
        private System.Windows.Forms.Label lbActNumber;
        private System.Windows.Forms.TextBox tbActNumber;

        #endregion


        #region Delegates

        /// <summary>
        /// Each of these four delegates has the standard sender and EventArgs signature and backs
        /// one public event declared above.
        /// </summary>
        public delegate void CertificateChangedEventHandler(object sender, EventArgs e);

        public delegate void EditorCloseEventHandler(object sender, EventArgs e);

        public delegate void EditorOpenEventHandler(object sender, EventArgs e);

        public delegate void SyncDuplicateEventHandler(object sender, EventArgs e);

        #endregion
    }
}
