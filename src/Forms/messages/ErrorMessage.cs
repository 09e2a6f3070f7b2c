using System;

namespace JalvaTor.Grain.Forms.messages
{
    /// <summary>
    /// Shows an error or warning through FrmErrorMessage; title and content are resource keys or
    /// texts. The ShowAndLog forms also write it to the log.
    /// </summary>
    public static class ErrorMessage
    {
        public static void Show(string title, string content)
        {
            Display(new FrmErrorMessage(title, content), false);
        }

        public static void Show(string content, Exception ex)
        {
            Display(new FrmErrorMessage(content, ex), false);
        }

        public static void ShowAndLog(string content, Exception ex)
        {
            Display(new FrmErrorMessage(content, ex), true);
        }

        public static void ShowAndLog(string title, string content)
        {
            Display(new FrmErrorMessage(title, content), true);
        }

        private static void Display(FrmErrorMessage form, bool log)
        {
            if (log)
            {
                // After the form's own Load handler has put the resolved text in place.
                form.Load += (sender, e) => form.LogError();
            }
            form.ShowDialog();
        }
    }
}
