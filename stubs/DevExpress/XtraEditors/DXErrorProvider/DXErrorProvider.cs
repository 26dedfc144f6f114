// Stand-in for the DevExpress WinForms suite: DXErrorProvider, a WinForms ErrorProvider that marks an
// editor with an error inside its right end (its text shows on hover), tells which controls have an
// error and clears them all.
namespace DevExpress.XtraEditors.DXErrorProvider
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public class DXErrorProvider : ErrorProvider
    {
        readonly List<Control> withError = new List<Control>();
        readonly Dictionary<Control, string> errors = new Dictionary<Control, string>();
        readonly Dictionary<Control, PictureBox> marks = new Dictionary<Control, PictureBox>();
        readonly ToolTip tip = new ToolTip { ShowAlways = true };

        public DXErrorProvider(ContainerControl parent) : base(parent) { }

        public bool HasErrors => withError.Count > 0;

        public new void SetError(Control control, string text)
        {
            withError.Remove(control);
            errors.Remove(control);
            if (marks.TryGetValue(control, out var old)) old.Dispose();
            marks.Remove(control);
            if (string.IsNullOrEmpty(text)) return;
            withError.Add(control);
            errors[control] = text;
            // Inside the editor, at the end of its text (before a drop-down's arrow and the side
            // buttons), so a field as wide as its window keeps its mark in sight.
            var inner = (control as BaseEdit)?.InnerControl;
            var right = (inner == null ? control.ClientSize.Width : inner.Right) - ((inner ?? control) is ComboBox ? SystemInformation.VerticalScrollBarWidth : 0);
            var mark = new PictureBox
            {
                Image = Icon.ToBitmap(), SizeMode = PictureBoxSizeMode.StretchImage, Size = new Size(16, 16),
                Location = new Point(right - 18, (control.ClientSize.Height - 16) / 2), Anchor = AnchorStyles.Top | AnchorStyles.Right
            };
            tip.SetToolTip(mark, text);
            control.Controls.Add(mark);
            mark.BringToFront();
            marks[control] = mark;
        }

        public new string GetError(Control control) => errors.TryGetValue(control, out var text) ? text : string.Empty;

        public void ClearErrors()
        {
            foreach (var c in withError.ToList()) SetError(c, string.Empty);
        }

        public IList<Control> GetControlsWithError() => withError.ToList();
    }
}
