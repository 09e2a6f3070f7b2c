// Stand-in for the FastReport renderer, written for this project from how the program uses it.
// Not the original library.

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FastReport.Preview;

namespace FastReport
{
    /// <summary>
    /// A report as named, captioned text fields in the order given and one table; Show draws them
    /// as plain text into the Preview control, or into a window of its own when none is set.
    /// </summary>
    public class Report : IDisposable
    {
        private readonly List<string> names = new List<string>();
        private readonly Dictionary<string, string> captions = new Dictionary<string, string>();
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();
        private readonly List<string[]> rows = new List<string[]>();

        public string Title { get; set; }

        /// <summary>Captions of the table's columns.</summary>
        public string[] Columns { get; set; }

        public IList<string[]> Rows
        {
            get { return rows; }
        }

        public PreviewControl Preview { get; set; }

        /// <summary>
        /// Sets a field; a field set again keeps its place.
        /// </summary>
        public void SetValue(string name, string caption, string value)
        {
            if (!names.Contains(name))
            {
                names.Add(name);
            }
            captions[name] = caption;
            values[name] = value ?? string.Empty;
        }

        /// <summary>The field's value, or null when it was never set.</summary>
        public string GetValue(string name)
        {
            string value;
            return values.TryGetValue(name, out value) ? value : null;
        }

        public void AddRow(params string[] cells)
        {
            rows.Add(cells.Select(c => c ?? string.Empty).ToArray());
        }

        /// <summary>
        /// The report as text: the title, each field's caption with its value below it, then the
        /// table one row a line.
        /// </summary>
        public string GetText()
        {
            StringBuilder text = new StringBuilder();
            if (!string.IsNullOrEmpty(Title))
            {
                text.AppendLine(Title).AppendLine();
            }
            foreach (string name in names)
            {
                text.AppendLine(captions[name]);
                foreach (string line in values[name].Replace("\r", "").Split('\n'))
                {
                    text.AppendLine("    " + line);
                }
            }
            if (Columns != null)
            {
                text.AppendLine().AppendLine(string.Join(" | ", Columns));
            }
            foreach (string[] row in rows)
            {
                text.AppendLine(string.Join(" | ", row.Select(c => c.Replace("\r", "").Replace("\n", " "))));
            }
            return text.ToString();
        }

        public void Show()
        {
            if (Preview == null)
            {
                Form window = new Form { Text = Title, Width = 800, Height = 600 };
                Preview = new PreviewControl { Dock = DockStyle.Fill };
                window.Controls.Add(Preview);
                window.Show();
            }
            Preview.ShowPage(Title, GetText());
        }

        public void Dispose()
        {
        }
    }
}
