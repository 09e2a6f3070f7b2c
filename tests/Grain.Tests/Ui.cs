using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using JalvaTor.Framework.service;
using JalvaTor.Grain.util;

namespace JalvaTor.Grain.Tests
{
    /// <summary>
    /// Runs form code as a user would meet it: the program's texts registered, and each modal
    /// dialog the code opens read and closed.
    /// </summary>
    public static class Ui
    {
        public static void Init()
        {
            // as Program.Main sets it
            Application.SetCompatibleTextRenderingDefault(false);
            GlobalContextService.SetGlobalResourseManager(new GlobalResourceManager(new CultureInfo("ru-RU")));
        }

        /// <summary>
        /// Runs the action; every modal form it shows is closed, after the handler given (if any)
        /// has worked on it. Returns the title and label texts of each such form.
        /// </summary>
        public static List<string> Run(Action action, Action<Form> onDialog = null)
        {
            Init();
            List<string> texts = new List<string>();
            HashSet<Form> seen = new HashSet<Form>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && seen.Add(f)).ToList())
                {
                    texts.Add(form.Text + ": " + string.Join(" ", Texts(form)));
                    if (onDialog != null)
                    {
                        onDialog(form);
                    }
                    if (!form.IsDisposed)
                    {
                        form.Close();
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return texts;
        }

        private static IEnumerable<string> Texts(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (child is Label && !string.IsNullOrEmpty(child.Text))
                {
                    yield return child.Text;
                }
                foreach (string text in Texts(child))
                {
                    yield return text;
                }
            }
        }
    }
}
