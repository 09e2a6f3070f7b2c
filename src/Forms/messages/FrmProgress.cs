using System;
using System.ComponentModel;
using System.Windows.Forms;
using JalvaTor.Framework.service;

namespace JalvaTor.Grain.Forms.messages
{
    /// <summary>
    /// A wait window shown from a BackgroundWorker's DoWork while the work runs elsewhere; it
    /// closes itself once the worker is asked to cancel.
    /// </summary>
    public partial class FrmProgress : Form
    {
        private readonly BackgroundWorker worker;

        private FrmProgress()
        {
            InitializeComponent();
        }

        /// <param name="labelKey">resource key of the text shown</param>
        /// <param name="mode">1: the length of the work is unknown (a moving bar), the only mode used</param>
        public FrmProgress(BackgroundWorker worker, string labelKey, uint mode)
            : this()
        {
            this.worker = worker;
            lbText.Text = GlobalContextService.GetGlobalResourseManager().GetString(labelKey);
            progressBar.Style = ProgressBarStyle.Marquee;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (worker.CancellationPending)
            {
                timer.Stop();
                Close();
            }
        }
    }
}
