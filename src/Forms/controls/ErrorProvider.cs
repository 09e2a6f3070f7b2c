/*
 * Three dictionaries keyed by control work together. errors holds each marked control's text and
 * answers HasErrors and IsErrorControl, errorBackColors holds per-control error colours, and
 * ownBackColors holds the colour a control had before its first mark so it can be restored.
 * SetError is the one path that marks and unmarks, and ClearErrors runs it with null for every
 * marked control.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace JalvaTor.Grain.Forms.controls
{
    /// <summary>
    /// Marks the controls that hold an error: such a control takes its error back colour (light
    /// red unless set) and shows the error text as its tooltip; clearing the error gives back its
    /// own colour.
    /// </summary>
    public class ErrorProvider : Component, ISupportInitialize
    {
        private static readonly Color DefaultErrorBackColor = Color.FromArgb(255, 192, 192);
        private readonly Dictionary<Control, string> errors = new Dictionary<Control, string>();
        private readonly Dictionary<Control, Color> errorBackColors = new Dictionary<Control, Color>();
        private readonly Dictionary<Control, Color> ownBackColors = new Dictionary<Control, Color>();
        private readonly ToolTip toolTip = new ToolTip();

        public ErrorProvider(IContainer container)
        {
            // Joining the container lets the form's components dispose this object, and its
            // tooltip with it; a null container throws here.
            container.Add(this);
        }

        public ContainerControl ContainerControl { get; set; }

        public bool HasErrors
        {
            get { return errors.Count > 0; }
        }

        public void SetErrorBackColor(Control control, Color color)
        {
            // This is read only by the next SetError, so a control that is already marked keeps
            // its current colour until it is marked again.
            errorBackColors[control] = color;
        }

        /// <summary>
        /// Marks the control with the text; an empty text clears its mark.
        /// </summary>
        public void SetError(Control control, string text)
        {
            Color own;
            if (string.IsNullOrEmpty(text))
            {
                errors.Remove(control);
                if (ownBackColors.TryGetValue(control, out own))
                {
                    control.BackColor = own;
                    ownBackColors.Remove(control);
                }
                toolTip.SetToolTip(control, null);
                return;
            }
            // Saved only on the first mark, since a later mark would save the error colour as the
            // own one; a white box marked "a" then "b" still returns to white when cleared.
            if (!ownBackColors.ContainsKey(control))
            {
                ownBackColors[control] = control.BackColor;
            }
            errors[control] = text;
            control.BackColor = errorBackColors.TryGetValue(control, out own) ? own : DefaultErrorBackColor;
            toolTip.SetToolTip(control, text);
        }

        public bool IsErrorControl(Control control)
        {
            return errors.ContainsKey(control);
        }

        public void ClearErrors()
        {
            // The keys are copied first because SetError removes entries from errors, and changing
            // a Dictionary while enumerating it throws.
            foreach (Control control in errors.Keys.ToList())
            {
                SetError(control, null);
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
