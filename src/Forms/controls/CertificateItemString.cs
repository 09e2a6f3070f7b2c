/*
 * Edits one certificate item as a row of five text fields, bound through bsCertificateItem, while
 * the title box's font size is bound through bsCertificate to the certificate's FSize6. The text
 * bindings write back only on validation, so SaveChanges or an explicit WriteValue pushes edits
 * into the item; the add, insert, delete and package-choice commands do that before they raise
 * their events. Row height follows the content of the four rich boxes: their TextChanged and
 * HandleCreated events drive richTextBox_ContentsResized, which grows the row through MaximizeCtrl
 * or shrinks it through MinimizeCtrl. One shared context menu offers the clipboard commands for
 * the box it was opened on, and it shows the package commands only for the package-count box. Row
 * and font events reach the owner form only when the constructor that takes an owner is used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using JalvaTor.Grain.Forms.editor;
using JalvaTor.Grain.Forms.events;
using JalvaTor.Grain.Forms.reference;
using JalvaTor.Grain.models;

namespace JalvaTor.Grain.Forms.controls
{
    public partial class CertificateItemString : UserControl
    {

        /// <summary>
        /// Set only by the constructor that takes an owner and null otherwise. SetMacroString
        /// returns early while it is null, and richTextBox_MouseWheel calls into it, which is why
        /// that handler is attached only in that constructor.
        /// </summary>
        public FrmEditor owner;

        /// <summary>
        /// These three items are built in CreateMenu rather than in the designer, so they stay null
        /// until SetupControls has run. cmsMacroString_Opening sets their Visible without a null
        /// check.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mi_choose_packageType;
        private System.Windows.Forms.ToolStripMenuItem mi_fillup_packageCount;
        private System.Windows.Forms.ToolStripMenuItem mi_filldown_packageCount;

        #region defines
        /// <summary>
        /// Not const because the constructor overwrites it with MinimumSize.Height after
        /// InitializeComponent. The designer sets that height to 44, so the value normally stays
        /// 44.
        /// </summary>
        private int DEFAULT_MIN_HEIGHT = 44;
        /// <summary>
        /// Used when FSize6 is empty and when a font menu item has no Tag.
        /// </summary>
        private const float DEFAULT_FONT_SIZE = 10f;
        #endregion

        public CertificateItemString()
        {

            // Runs before InitializeComponent so that ApplyResources picks localized resources for
            // this culture. It also fixes the culture that float.Parse and ToString use in the
            // font conversions below.
            this.SetCultureInfo(Program.appSettings.Culture);
            this.InitializeComponent();
            // Taken after InitializeComponent so that this floor matches the designer's minimum
            // height, which the resize logic never goes below.
            DEFAULT_MIN_HEIGHT = this.MinimumSize.Height;
            // Mono's RichTextBox never raises ContentsResized, so each text change drives that
            // handler with the height the box's text now takes. Text set before the handle exists
            // (rows built from items) stays wrapped at the box's first width, as Mono lays it out
            // again on a change of size or of Multiline but not on creating the handle; so once the
            // handle exists Multiline is set again and the box measured at its real width.
            foreach (RichTextBox box in new[] { tbTitle, tbPackageCount, tbWeight, tbMarking })
            {
                // Each pass of the foreach loop has its own box variable, so each closure measures
                // its own box. The measured height goes in as the rectangle height, with the
                // current width as the rectangle width.
                EventHandler measure = (sender, e) => richTextBox_ContentsResized(box, new ContentsResizedEventArgs(new Rectangle(0, 0, box.Width, MacroStringUtils.GetRichTextBoxHeight(box))));
                box.TextChanged += measure;
                box.HandleCreated += (sender, e) => { box.Multiline = true; measure(sender, e); };
            }
        }

        public CertificateItemString(CertificateItem item, Certificate certificate)
            : this()
        {
            SetupControls(item, certificate);
        }

        public CertificateItemString(FrmEditor owner, CertificateItem item, Certificate certificate)
            : this(item, certificate)
        {
            // The owner must be assigned before SetMacroString, because that method returns
            // without doing anything while owner is null.
            this.owner = owner;
           
            SetMacroString();

            // Every row event is routed to handlers on the owner form. The same handler instances
            // are shared by all rows built with this constructor.
            this.AddCertificateItemString += new AddCertificateItemStringEventHandler(owner.OnAddCertificateItemString);
            this.InsertCertificateItemString += new InsertCertificateItemStringEventHandler(owner.OnInsertCertificateItemString);
            this.CertificateItemFontChange += new CertificateItemFontChangeEventHandler(owner.OnCertificateItemFontChange);
            this.DeleteCertificateItemString += new DeleteCertificateItemStringEventHandler(owner.OnDeleteCertificateItemString);
            // The mouse wheel is wired only here, because richTextBox_MouseWheel forwards to owner
            // and would fail on a row that has no owner.
            this.tbTitle.MouseWheel += new MouseEventHandler(richTextBox_MouseWheel);
            this.tbPackageCount.MouseWheel += new MouseEventHandler(richTextBox_MouseWheel);
            this.tbWeight.MouseWheel += new MouseEventHandler(richTextBox_MouseWheel);
            this.tbMarking.MouseWheel += new MouseEventHandler(richTextBox_MouseWheel);

            this.FillupPackageCount += new FillupPackageCountEventHandler(owner.OnFillupPackageCount);
            this.FilldownPackageCount += new FilldownPackageCountEventHandler(owner.OnFilldownPackageCount);
        }

        /// <summary>
        /// Changes the culture of the whole calling thread, not just this control. An unknown
        /// culture name makes the CultureInfo constructor throw, and the control is then never
        /// built.
        /// </summary>
        private void SetCultureInfo(string culture)
        {
            CultureInfo cultureInfo = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }
        private void SetMacroString()
        {
            if (owner == null)
                return;
            if (owner.Tag == null)
                return;
            // The (uint) cast unboxes owner.Tag, so the Tag must hold a boxed uint or the cast
            // throws InvalidCastException. Values 0 to 2 enable every box and the context menu; 3
            // or more disables them all, for example Tag 3 gives a read-only row.
            tbItemOrder.Enabled = (uint)owner.Tag < 3;
            tbPackageCount.Enabled = (uint)owner.Tag < 3;
            tbTitle.Enabled = (uint)owner.Tag < 3;
            tbWeight.Enabled = (uint)owner.Tag < 3;
            tbMarking.Enabled = (uint)owner.Tag < 3;
            cmsMacroString.Enabled = (uint)owner.Tag < 3;
        }

        private void FontFormat(object sender, System.Windows.Forms.ConvertEventArgs cevent)
        {
            // The method converts only to Font type. Test this using the DesiredType.
            if (cevent.DesiredType != typeof(System.Drawing.Font)) return;

            // An empty or null FSize6 falls back to 10 pt. Otherwise the string is parsed with the
            // current culture, so "12" gives 12 pt. The row's own font family is the owner's; Mono
            // formats as soon as the binding is added, before owner is set.
            if (string.IsNullOrEmpty((string)cevent.Value))
            {
                cevent.Value = new Font(Font.FontFamily, DEFAULT_FONT_SIZE);
                return;
            }
            // float.Parse throws FormatException when FSize6 is not a number in the current
            // culture.
            cevent.Value = new Font(Font.FontFamily, float.Parse((string)cevent.Value));
        }

        private void FontSizeParse(object sender, System.Windows.Forms.ConvertEventArgs cevent)
        {
            // The method converts only to string type. Test this using the DesiredType.
            if (cevent.DesiredType != typeof(System.String)) return;

            // This is the reverse of FontFormat. A 12 pt font gives "12", and a 10.5 pt font gives
            // "10.5" or "10,5" depending on the thread culture, which is the same culture
            // FontFormat later parses with, so the value round-trips.
            cevent.Value = ((Font)cevent.Value).Size.ToString();
        }

        public void SetupControls(CertificateItem item, Certificate certificate)
        {
            // Must be called once per control. A second call would try to bind the same properties
            // again and would insert the three package menu items a second time.
            this.bsCertificate.DataSource = certificate;
            bsCertificateItem.DataSource = item;
            // OnPropertyChanged makes the font binding write back as soon as the title box's Font
            // changes. FontChange still calls WriteValue explicitly after it sets the fonts.
            Binding binding = new Binding("Font", this.bsCertificate, "FSize6", false, DataSourceUpdateMode.OnPropertyChanged);
            binding.Format += new ConvertEventHandler(FontFormat);
            binding.Parse += new ConvertEventHandler(FontSizeParse);
            // OnValidation means the item sees typed text only when the box validates or when
            // SaveChanges or WriteValue runs.
            tbItemOrder.DataBindings.Add("Text", bsCertificateItem, "itemOrder", false, DataSourceUpdateMode.OnValidation);
            tbPackageCount.DataBindings.Add("Text", bsCertificateItem, "PackageCount", false, DataSourceUpdateMode.OnValidation);
            tbTitle.DataBindings.Add("Text", bsCertificateItem, "Title", false, DataSourceUpdateMode.OnValidation);
            // Only the title box carries the font binding. The other boxes take their size from
            // FontChange, and the context menu reads the current size from tbTitle.
            tbTitle.DataBindings.Add(binding);
            tbWeight.DataBindings.Add("Text", bsCertificateItem, "Weight", false, DataSourceUpdateMode.OnValidation);
            tbMarking.DataBindings.Add("Text", bsCertificateItem, "Marking", false, DataSourceUpdateMode.OnValidation);

            CreateMenu();
        }

        //------CreateMenu mi_choose_packageType----------
        private void CreateMenu()
        {
            // Properties found under "mi_choose", "mi_fillup" and "mi_filldown" in the resources
            // are applied to the new items.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CertificateItemString));
            mi_choose_packageType = new System.Windows.Forms.ToolStripMenuItem();
            mi_choose_packageType.Click += new System.EventHandler(mi_choose_packageType_Click);
            mi_choose_packageType.Name = "mi_choose";
            resources.ApplyResources(mi_choose_packageType, "mi_choose");

            mi_fillup_packageCount = new System.Windows.Forms.ToolStripMenuItem();
            mi_fillup_packageCount.Click += new System.EventHandler(mi_fillupPackageCount_Click);
            mi_fillup_packageCount.Name = "mi_fillup";
            mi_fillup_packageCount.Text = "Установить значение вверх";
            // ApplyResources runs after the literal Text is set, so a Text entry under "mi_fillup"
            // in the resources replaces the literal; the same happens for "mi_filldown".
            resources.ApplyResources(mi_fillup_packageCount, "mi_fillup");

            mi_filldown_packageCount = new System.Windows.Forms.ToolStripMenuItem();
            mi_filldown_packageCount.Click += new System.EventHandler(mi_filldownPackageCount_Click);
            mi_filldown_packageCount.Name = "mi_filldown";
            mi_filldown_packageCount.Text = "Установить значение вниз";
            resources.ApplyResources(mi_filldown_packageCount, "mi_filldown");

            // The designer's menu starts with toolStripSeparator3 and then mi_ms_add. After the
            // three inserts the order is: choose, separator 3, fill up, fill down, add, and so on,
            // so the separator sits between the choose item and the two fill items.
            this.cmsMacroString.Items.Insert(0, mi_choose_packageType);
            this.cmsMacroString.Items.Insert(2, mi_fillup_packageCount);
            this.cmsMacroString.Items.Insert(3, mi_filldown_packageCount);



        }

        private void MinimizeCtrl(int newSize, RichTextBox sender)
        {
            // Every box's content height is floored at newSize, so the row never ends up lower
            // than newSize. For example, with newSize 44, the title box at 80 and the others at
            // 30, the row gets Height 80 and a minimum height of 80.
            int packageCountHeight = Math.Max(MacroStringUtils.GetRichTextBoxHeight(this.tbPackageCount), newSize);
            int titleHeight = Math.Max(MacroStringUtils.GetRichTextBoxHeight(this.tbTitle), newSize);
            int weightHeight = Math.Max(MacroStringUtils.GetRichTextBoxHeight(this.tbWeight), newSize);
            int markingHeight = Math.Max(MacroStringUtils.GetRichTextBoxHeight(this.tbMarking), newSize);
            // минимальная высота строки позициии, поэтому устанавливаем MinimumSize
            // вычисляем максимальную высоту реч тбх и ставим ее равной this.Height
            int max = Math.Max(
                Math.Max(packageCountHeight, titleHeight),
                Math.Max(Math.Max(weightHeight, markingHeight), DEFAULT_MIN_HEIGHT));
            // The height is set directly, and the MinimumSize below keeps the layout from
            // squeezing the row back under the tallest box.
            this.Height = max;
            this.MinimumSize = new Size(0, Math.Max(max, DEFAULT_MIN_HEIGHT));
        }

        private void MaximizeCtrl(int newSize, RichTextBox sender)
        {
            // Only raises MinimumSize. When the new minimum exceeds the current height, WinForms
            // enlarges the row to meet it.
            this.MinimumSize = new Size(0, newSize);
        }
        
        public void richTextBox_ContentsResized(object sender, ContentsResizedEventArgs e)
        {
            Control ctrl = sender as Control;
            // A zero-height rectangle is ignored.
            if (e.NewRectangle.Height == 0)
                return;
            // A box at or under the floor may free space, so all boxes are measured again and the
            // row is set to the tallest of them rather than to this one box.
            if (e.NewRectangle.Height <= DEFAULT_MIN_HEIGHT)
            {
                this.MinimizeCtrl(DEFAULT_MIN_HEIGHT, sender as RichTextBox);
                return;
            }
            // The growth and shrink checks below compare against ctrl.Height, the height of the
            // sending box, not the height of the row.
            if (e.NewRectangle.Height == this.Height || String.IsNullOrEmpty(((RichTextBox)sender).Text))
                return;
            if (e.NewRectangle.Height > ctrl.Height)
            {
                this.MaximizeCtrl(e.NewRectangle.Height, sender as RichTextBox);
            }
            else
            if (e.NewRectangle.Height < ctrl.Height)
            {
                // The row shrinks only when the box would lose at least one line height minus one
                // pixel. If one line measures 17 pixels and the box is 80 pixels tall, a new
                // height of 70 loses 10 and nothing changes, while 60 loses 20 and the row
                // shrinks. When no box has the given name the lookup returns 0, so the shrink
                // always happens.
                if (GetRichTextBoxHeightLines(ctrl.Name, 1) - 1 <= ctrl.Height - e.NewRectangle.Height)
                    this.MinimizeCtrl(e.NewRectangle.Height, sender as RichTextBox);
            }
        }

        #region ContextMenuStrip
        private void cmsMacroString_Opening(object sender, CancelEventArgs e)
        {
            // Validate writes the focused box's pending text into the item before any menu command
            // acts on it. Focus then moves to the box the menu was opened on, so that box's
            // selection is the one the clipboard commands use.
            this.Validate();
            ((ContextMenuStrip)sender).SourceControl.Focus();
            //Menu Select Item def
            mi_font_size_8.Visible = true;
            mi_font_size_9.Visible = true;
            mi_font_size_10.Visible = true;
            mi_font_size_11.Visible = true;
            mi_font_size_12.Visible = true;
            // Marks the font item whose Tag equals the title font's size, so a 10 pt title checks
            // mi_font_size_10. Items without a Tag, such as add or cut, are unchecked.
            float titleFontSize = tbTitle.Font.Size;
            foreach (ToolStripItem m in ((ContextMenuStrip)sender).Items)
            {
                if (m is ToolStripSeparator) { continue; }
                if (m.Tag != null && float.Parse((string)m.Tag) == titleFontSize)
                {
                    ((ToolStripMenuItem)m).Checked = true;
                    continue;
                }
                ((ToolStripMenuItem)m).Checked = false;
            }

            toolStripSeparator2.Visible = true;

            object srcControl = ((ContextMenuStrip)sender).SourceControl;
            // Cut, copy and delete are enabled only when there is a selection. They are updated
            // only for rich boxes, so opening the menu on tbItemOrder leaves them as they were
            // left last time.
            if (srcControl != null && srcControl is RichTextBox)
            {
                if ((srcControl as RichTextBox).SelectedText.Length == 0)
                {
                    cmsMacroString.Items["cutToolStripMenuItem"].Enabled = false;
                    cmsMacroString.Items["copyToolStripMenuItem"].Enabled = false;
                    cmsMacroString.Items["deleteToolStripMenuItem"].Enabled = false;
                }
                else
                {
                    cmsMacroString.Items["cutToolStripMenuItem"].Enabled = true;
                    cmsMacroString.Items["copyToolStripMenuItem"].Enabled = true;
                    cmsMacroString.Items["deleteToolStripMenuItem"].Enabled = true;
                }
            }

            //Add macro button
            if (((ContextMenuStrip)sender).SourceControl.Equals(tbPackageCount))
            {
                // The package commands and their separator are shown only for the package-count
                // box. Every other source hides them, including tbItemOrder through the last else.
                mi_choose_packageType.Visible = true;
                mi_fillup_packageCount.Visible = true;
                mi_filldown_packageCount.Visible = true;
                toolStripSeparator3.Visible = true;
            }
            else
            {
                if (((ContextMenuStrip)sender).SourceControl.Equals(tbTitle))
                {
                    mi_choose_packageType.Visible = false;
                    mi_fillup_packageCount.Visible = false;
                    mi_filldown_packageCount.Visible = false;
                    toolStripSeparator3.Visible = false;
                }
                else
                {
                    if (((ContextMenuStrip)sender).SourceControl.Equals(tbWeight))
                    {
                        mi_choose_packageType.Visible = false;
                        mi_fillup_packageCount.Visible = false;
                        mi_filldown_packageCount.Visible = false;
                        toolStripSeparator3.Visible = false;
                    }
                    else
                    {
                        if (((ContextMenuStrip)sender).SourceControl.Equals(tbMarking))
                        {
                            mi_choose_packageType.Visible = false;
                            mi_fillup_packageCount.Visible = false;
                            mi_filldown_packageCount.Visible = false;
                            toolStripSeparator3.Visible = false;
                        }
                        else
                        {
                            mi_choose_packageType.Visible = false;
                            mi_fillup_packageCount.Visible = false;
                            mi_filldown_packageCount.Visible = false;
                            toolStripSeparator3.Visible = false;
                        }
                    }
                }
            }

        }

        private void mi_font_size_Click(object sender, EventArgs e)
        {
            // A font item without a Tag falls back to 10 pt. Each designer item's Tag holds its
            // size as text, for example "12".
            float fontSize = ((ToolStripMenuItem)sender).Tag == null ? DEFAULT_FONT_SIZE : float.Parse((string)((ToolStripMenuItem)sender).Tag);
            FontChange(fontSize);
            OnCertificateItemFontChange(fontSize);
        }

        public void FontChange(float fontSize)
        {
            // Each box keeps its own font family and only the size changes.
            tbItemOrder.Font = new Font(tbItemOrder.Font.FontFamily, fontSize);
            tbPackageCount.Font = new Font(tbPackageCount.Font.FontFamily, fontSize);
            tbWeight.Font = new Font(tbWeight.Font.FontFamily, fontSize);
            tbMarking.Font = new Font(tbMarking.Font.FontFamily, fontSize);
            tbTitle.Font = new Font(tbTitle.Font.FontFamily, fontSize);
            // Pushes the new size through FontSizeParse into the certificate's FSize6, so that 12
            // is stored as "12".
            tbTitle.DataBindings["Font"].WriteValue();
            richTextBox_ContentsResized(tbTitle, new ContentsResizedEventArgs(new Rectangle()));
        }

        #region FontChange Event
        public delegate void CertificateItemFontChangeEventHandler(object sender, MacroStringFontChangeEventArgs e);

        public event CertificateItemFontChangeEventHandler CertificateItemFontChange;

        /// <summary>
        /// The size goes to the owner's handler through the event arguments.
        /// </summary>
        protected virtual void OnCertificateItemFontChange(float newFontSize)
        {
            if (this.CertificateItemFontChange != null)
            {
                CertificateItemFontChange(this, new MacroStringFontChangeEventArgs(newFontSize, ""));
            }
        }
        #endregion
        #region AddCertificateItemString Event
        /// <summary>
        /// Delegate for add new string in table
        /// </summary>
        public delegate void AddCertificateItemStringEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Event raised when a new string is requested
        /// </summary>
        public event AddCertificateItemStringEventHandler AddCertificateItemString;

        /// <summary>
        /// Raises the <see cref="AddCertificateItemString"/> event
        /// </summary>
        protected virtual void OnAddCertificateItemString()
        {
            if (this.AddCertificateItemString != null)
            {
                AddCertificateItemString(this, new EventArgs());
            }
        }


        private void mi_ms_add_Click(object sender, EventArgs e)
        {
            // The row's edits are saved into its item before the owner handles the event, so the
            // owner sees the current text.
            this.SaveChanges();
            OnAddCertificateItemString();
        }
        #endregion
        #region DeleteCertificateItemString Event
        private void mi_ms_delete_Click(object sender, EventArgs e)
        {
            // Same order as add: save first, then raise the event, so the item holds the latest
            // text before the owner acts on the row.
            this.SaveChanges();
            OnDeleteCertificateItemString();
        }

        /// <summary>
        /// Delegate for delete string from table
        /// </summary>
        public delegate void DeleteCertificateItemStringEventHandler(object sender, EventArgs e);

        public event DeleteCertificateItemStringEventHandler DeleteCertificateItemString;

        protected virtual void OnDeleteCertificateItemString()
        {
            if (this.DeleteCertificateItemString != null)
            {
                DeleteCertificateItemString(this, new EventArgs());
            }
        }
        #endregion
        #region InsertCertificateItemString Event

        private void mi_ms_insert_Click(object sender, EventArgs e)
        {
            // Same save-then-raise order as add and delete.
            this.SaveChanges();
            OnInsertCertificateItemString();
        }
        /// <summary>
        /// Delegate for insert new string in table
        /// </summary>
        public delegate void InsertCertificateItemStringEventHandler(object sender, EventArgs e);

        public event InsertCertificateItemStringEventHandler InsertCertificateItemString;

        protected virtual void OnInsertCertificateItemString()
        {
            if (this.InsertCertificateItemString != null)
            {
                InsertCertificateItemString(this, new EventArgs());
            }
        }
        #endregion

        internal void SaveChanges()
        {
            // Each box needs a "Text" binding, so SetupControls must have run first. A row made
            // with the parameterless constructor alone has no binding here.
            tbItemOrder.DataBindings["Text"].WriteValue();
            tbPackageCount.DataBindings["Text"].WriteValue();
            tbTitle.DataBindings["Text"].WriteValue();
            tbWeight.DataBindings["Text"].WriteValue();
            tbMarking.DataBindings["Text"].WriteValue();
        }


        public void richTextBox_MouseWheel(object sender, MouseEventArgs e)
        {
            // The caret position is remembered because the owner's wheel handling may move it.
            // Only the caret is restored afterwards; any selection length is lost.
            int caretPosition = 0;
            if (sender is RichTextBox)
            {
                caretPosition = (sender as RichTextBox).SelectionStart;
            }
            owner.OnRichTextBox_MouseWheel(sender, e);

            if (sender is RichTextBox)
            {
                (sender as RichTextBox).SelectionStart = caretPosition;
            }
        }


        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // After Cut the binding is written at once, so the item holds the shorter text without
            // waiting for validation.
            object sourceControl = (((ToolStripMenuItem)sender).Owner as ContextMenuStrip).SourceControl;
            if (sourceControl is TextBoxBase)
            {
                (sourceControl as TextBoxBase).Cut();
                (sourceControl as TextBoxBase).DataBindings["Text"].WriteValue();
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            object sourceControl = (((ToolStripMenuItem)sender).Owner as ContextMenuStrip).SourceControl;
            if (sourceControl is TextBoxBase)
            {
                (sourceControl as TextBoxBase).Copy();
            }
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Returns when the clipboard has no text.
            if (!Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
                return;
            object sourceControl = (((ToolStripMenuItem)sender).Owner as ContextMenuStrip).SourceControl;
            if (sourceControl is TextBoxBase)
            {
                // A rich box is given only the Unicode text format, so no formatting is pasted in.
                // A plain TextBox uses its normal Paste.
                if (sourceControl is RichTextBox)
                {
                    (sourceControl as RichTextBox).Paste(DataFormats.GetFormat(DataFormats.UnicodeText));
                }
                else
                {
                    (sourceControl as TextBoxBase).Paste();
                }
                (sourceControl as TextBoxBase).DataBindings["Text"].WriteValue();
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            object sourceControl = (((ToolStripMenuItem)sender).Owner as ContextMenuStrip).SourceControl;
            if (sourceControl is TextBoxBase)
            {
                TextBoxBase textBox = sourceControl as TextBoxBase;
                // Removes the selection by rebuilding Text and then puts the caret back, because
                // assigning Text resets it. For example, "abcdef" with a selection at 2 of length
                // 3 becomes "abf" with the caret at 2.
                int selection = textBox.SelectionStart;
                int strLength = textBox.SelectionLength;
                textBox.Text = textBox.Text.Remove(selection, strLength);
                textBox.SelectionStart = selection;
                textBox.DataBindings["Text"].WriteValue();
            }
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            object sourceControl = (((ToolStripMenuItem)sender).Owner as ContextMenuStrip).SourceControl;
            if (sourceControl is TextBoxBase)
            {
                (sourceControl as TextBoxBase).SelectAll();
            }
        }

        public string GetColumnNameMaximumHeightFont()
        {
            // Returns the Name of the rich box with the largest font, or an empty string when
            // there is none. The running maximum is truncated to an int, so after a 10 pt box a
            // later 10.5 pt box still wins.
            string name = string.Empty;
            int fontSize = 0;
            foreach (Control ctrl in this.tlpMain.Controls)
            {
                if (ctrl is RichTextBox && ctrl.Font.Size > fontSize)
                {
                    fontSize = (int)ctrl.Font.Size;
                    name = ctrl.Name;
                }
            }
            return name;
        }

        public int GetRichTextBoxHeightLines(string fieldName, int line_count)
        {
            // Looks up a rich box in the layout by exact Name and returns 0 when none matches.
            foreach (Control ctrl in this.tlpMain.Controls)
            {
                if (ctrl.Name.Equals(fieldName) && ctrl is RichTextBox)
                {
                    return GetRichTextBoxHeightLines((RichTextBox)ctrl, line_count);
                }
            }
            return 0;
        }

        public int GetRichTextBoxHeightLines(RichTextBox ctrl, int line_count)
        {
            Font rtbFont = ctrl.Font;

            // Border height is the outer height minus the client height. It is typically 0 for
            // boxes with BorderStyle.None, as the designer sets here.
            int borderHeight = ctrl.Bounds.Height - ctrl.ClientSize.Height;

            // The height of a single space in the box's font, times the line count, plus the
            // border. For example, a 17-pixel line and 2 lines with no border give 34.
            float height = TextRenderer.MeasureText(" ", rtbFont).Height * line_count + borderHeight;
            return (int)height;
        }

        private void mi_choose_packageType_Click(object sender, EventArgs e)
        {
            // сохранить внесенные изменения
            SaveChanges();
            // Pending edits are saved first. The dialog is modal, and its ChooseModel event
            // appends the chosen title through OnChoosePackage while the dialog is open.
            FrmEcod child = new FrmEcod((uint)FormMode.ListMode);
            child.Owner = owner;
            child.ChooseModel += new FrmEcod.ChooseModelEventHandler(OnChoosePackage);
            child.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            child.Dispose();
        }

        private void OnChoosePackage(object sender, ChooseEventArgs<Ecod> e)
        {
            // A space is added only when the box already has text, so "A" plus the title "B" gives
            // "A B", while an empty box gives "B".
            tbPackageCount.AppendText((String.IsNullOrEmpty(tbPackageCount.Text) ? "" : " ") + e.ChoosenModel.Title);
            tbPackageCount.DataBindings["Text"].WriteValue();
        }

        /// <summary>
        /// Ctrl+V or Shift+Insert, Ctrl+A, Ctrl+X or Shift+Delete, and Ctrl+C are matched only with
        /// exactly that modifier, so Ctrl+Shift+V is ignored. Each matched shortcut sets Handled,
        /// whether or not anything was done.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            //PASTE
            if (((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.V))
                || ((e.Modifiers == Keys.Shift) && (e.KeyCode == Keys.Insert)))
            {
                if (sender is TextBoxBase)
                    if (sender is RichTextBox)
                    {
                        int lengthBefore = (sender as TextBoxBase).TextLength;
                        int selectionStart = (sender as TextBoxBase).SelectionStart;
                        (sender as RichTextBox).Paste(DataFormats.GetFormat(DataFormats.UnicodeText));
                        (sender as TextBoxBase).DataBindings["Text"].WriteValue();
                        int lengthAfter = (sender as TextBoxBase).TextLength;

                        // The caret moves forward by the growth in text length. For example,
                        // length 10 and caret 4 with 5 characters pasted give length 15 and caret
                        // 9; a negative result is clamped to 0.
                        int newSelectionStart = (selectionStart + lengthAfter - lengthBefore);
                        (sender as TextBoxBase).SelectionStart = (newSelectionStart < 0 ? 0 : newSelectionStart);
                    }
                    else
                    {
                        (sender as TextBoxBase).Paste();
                        (sender as TextBoxBase).DataBindings["Text"].WriteValue();
                    }

                e.Handled = true;
            }

            //SELECT ALL
            if ((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.A))
            {
                if (sender is TextBoxBase)
                    (sender as TextBoxBase).SelectAll();

                e.Handled = true;
            }
            //CUT
            if (((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.X))
                || ((e.Modifiers == Keys.Shift) && (e.KeyCode == Keys.Delete)))
            {
                // Cut runs only when there is a selection. The caret goes back to where the
                // selection started.
                if (sender is TextBoxBase && (sender as TextBoxBase).SelectedText.Length > 0)
                {
                    int selectionStart = (sender as TextBoxBase).SelectionStart;
                    (sender as TextBoxBase).Cut();
                    (sender as TextBoxBase).DataBindings["Text"].WriteValue();
                    (sender as TextBoxBase).SelectionStart = selectionStart;
                }

                e.Handled = true;
            }
            //COPY
            if ((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.C))
            {
                if (sender is TextBoxBase && (sender as TextBoxBase).SelectedText.Length > 0)
                    (sender as TextBoxBase).Copy();

                e.Handled = true;
            }
        }


        public delegate void FillupPackageCountEventHandler(object sender, ChooseEventArgs<string> e);

        public event FillupPackageCountEventHandler FillupPackageCount;


        protected virtual void OnFillupPackageCount(ChooseEventArgs<string> e)
        {
            if (this.FillupPackageCount != null)
            {
                FillupPackageCount(this, e);
            }
        }


        private void mi_fillupPackageCount_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only text raises nothing. Otherwise the text is passed on
            // untrimmed, so " 5 " goes out as " 5 ".
            if (String.IsNullOrEmpty(tbPackageCount.Text.Trim())) return;
            OnFillupPackageCount(new ChooseEventArgs<string>(tbPackageCount.Text));
        }

        public delegate void FilldownPackageCountEventHandler(object sender, ChooseEventArgs<string> e);

        public event FilldownPackageCountEventHandler FilldownPackageCount;


        protected virtual void OnFilldownPackageCount(ChooseEventArgs<string> e)
        {
            if (this.FilldownPackageCount != null)
            {
                FilldownPackageCount(this, e);
            }
        }


        private void mi_filldownPackageCount_Click(object sender, EventArgs e)
        {

            // Same rule as fill up: whitespace-only text is ignored and the raw text is passed to
            // the owner.
            if (String.IsNullOrEmpty(tbPackageCount.Text.Trim())) return;
            OnFilldownPackageCount(new ChooseEventArgs<string>(tbPackageCount.Text));
        }

        public void SetPackageCount(string packageCount)
        {
            // Written back at once, so the item changes without waiting for validation.
            tbPackageCount.Text = packageCount;
            tbPackageCount.DataBindings["Text"].WriteValue();
        }
        #endregion

        public bool ValidateStringError()
        {

            // Without a bound CertificateItem the row counts as valid.
            CertificateItem ci = bsCertificateItem.DataSource as CertificateItem;
            if (ci == null) return true;
            // The text returned by the item's indexer for a field is set as that box's error.
            m_ErrorProvider.SetError(tbTitle, ci["Title"]);

            // The other four fields are marked only when Title has no error and IsTitleString is
            // false. Otherwise their marks are not set in this call.
            if (!m_ErrorProvider.IsErrorControl(tbTitle) && !ci.IsTitleString())
            {
                m_ErrorProvider.SetError(tbItemOrder, ci["ItemOrder"]);
                m_ErrorProvider.SetError(tbPackageCount, ci["PackageCount"]);
                m_ErrorProvider.SetError(tbWeight, ci["Weight"]);
                m_ErrorProvider.SetError(tbMarking, ci["Marking"]);
            }
            // The result is whatever the error provider reports after the marks above.
            return !m_ErrorProvider.HasErrors;
        }

        #region Event
        public void ResetValidationErrors()
        {
            // Removes every mark set by ValidateStringError on this row.
            m_ErrorProvider.ClearErrors();
        }


        public void AttachStyleColumn(TableLayoutColumnStyleCollection columnStyles)
        {
            int i = 0;
            foreach (ColumnStyle colStyle in columnStyles)
            {
                if (i <= this.tlpMain.ColumnStyles.Count) { break; }
                i++;
            }
        }

        #endregion Event

    }
}
