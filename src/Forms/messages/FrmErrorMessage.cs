/*
 * Shows an error dialog whose title and message are resource keys, resolved through the global
 * resource manager when the form loads. A "support info" link appears only when GetStackTrace
 * returns text. Clicking it reveals a read-only box holding the exception message and stack trace,
 * and that box resizes to its content. LogError logs whatever lbContent shows, so it logs the
 * resolved message only after Load has run.
 */
using System;
using System.Windows.Forms;
using log4net;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util;

namespace JalvaTor.Grain.Forms.messages {

	public partial class FrmErrorMessage : Form {

		private static readonly ILog _log = LogManager.GetLogger(typeof(FrmErrorMessage));

		private const string _suppurtInfo = "info_supportinfo";

		private readonly string _title;
		private readonly string _content;
		private readonly Exception _exception;

		private readonly IGlobalResourceManager _globalRm;

		private FrmErrorMessage() {
			InitializeComponent();
		}

		/// <summary>
		/// Both title and content are resource keys, not display text. The two-argument overloads
		/// either use "message_error" as the title key or pass no exception, and no exception hides
		/// the support link.
		/// </summary>
		public FrmErrorMessage(string title, string content, Exception ex)
			: this() {
			_title = title;
			_content = content;
			_exception = ex;
			_globalRm = GlobalContextService.GetGlobalResourseManager();
		}

		public FrmErrorMessage(string content, Exception ex)
			: this("message_error", content, ex) { }

		public FrmErrorMessage(string title, string content)
			: this(title, content, null) { }

		private void FrmErrorMessage_Load(object sender, EventArgs e) {
			this.Text = _globalRm.GetString(_title);
			string text = _globalRm.GetString(_content);
			// Adds a final period if missing, so a resolved "Disk full" is shown as "Disk full.".
			lbContent.Text = (!text.EndsWith(".")) ? text + "." : text;
			lbSupportInfo.Text = _globalRm.GetString(_suppurtInfo);
			linkSupportInfo.Visible = !string.IsNullOrEmpty(GetStackTrace());
			linkSupportInfo.Text = _globalRm.GetString("info_supportinfo_label");
		}

		private void btnOk_Click(object sender, EventArgs e) {
			this.Close();
		}

		private void linkSupportInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			rtbSupportInfo.Visible = true;
			lbSupportInfoTodo.Visible = true;
			lbSupportInfoTodo.Text = _globalRm.GetString("info_supportinfo_todo");
			rtbSupportInfo.Text = GetStackTrace();
		}

		private void rtbSupportInfo_ContentsResized(object sender, ContentsResizedEventArgs e) {
			// Matches the box height to the height of its laid-out text, so it grows or shrinks
			// with the stack trace.
			rtbSupportInfo.Height = e.NewRectangle.Height;
		}

		private string GetStackTrace() {
			if (_exception != null) {
				// An exception that was never thrown has no stack trace of its own. In that case
				// the innermost exception from GetBaseException is used instead. Either way the
				// result is the message, a newline and a space, then the trace.
				if (!string.IsNullOrEmpty(_exception.StackTrace)) return _exception.Message + "\n " + _exception.StackTrace;
				var ex = _exception.GetBaseException();
				return ex.Message + "\n " + ex.StackTrace;
			}
			return string.Empty;
		}

		/// <summary>
		/// Before Load has run, the label still holds its designer text rather than the resolved
		/// message.
		/// </summary>
		public void LogError() {
			if (_exception != null)
				_log.Error(lbContent.Text, _exception);
			else
				_log.Error(lbContent.Text);
		}
	}
}
