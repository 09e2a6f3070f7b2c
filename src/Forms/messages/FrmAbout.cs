/*
 * Shows an about dialog. On load it appends the program version to a label, fills the read-only
 * boxes from the current arm when there is one, and shows the last write time of the executing
 * assembly file. The OK button closes the form.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;

namespace JalvaTor.Grain.Forms.messages {
    public partial class FrmAbout:Form {
        private Arm _currentArm;
        public FrmAbout() {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e) {
            this.Close();
        }

        private void FrmAbout_Load(object sender, EventArgs e) {
            lbVersionInfo.Text += " " + Program.GetArmVersion();
            _currentArm = GlobalContextService.GetCurrentArm();
            if (_currentArm != null) {
                // Custom format "000" zero-pads to at least three digits, so 7 shows as "007" and
                // 1234 keeps all four digits.
                tbArmNr.Text = _currentArm.Idx.ToString("000");
                tbBelmevelNr.Text = _currentArm.Belmevel.Idx.ToString("000");
                tbLicense.Text = _currentArm.ArmIcod.IcodInfo.keyExpiration.ToShortDateString();
            }
            try {
                // If reading the file time fails, the assembly date box stays empty and loading
                // goes on.
                DateTime date = File.GetLastWriteTime(Assembly.GetExecutingAssembly().Location);
                tbAssembleDate.Text = date.ToString("HH:mm dd.MM.yyyy");
            } catch (Exception) {
                //do nothing;
            }
        }
       

    }
}
