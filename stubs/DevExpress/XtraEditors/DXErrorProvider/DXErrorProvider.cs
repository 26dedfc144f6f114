// Stand-in for the DevExpress WinForms suite: DXErrorProvider, a WinForms ErrorProvider that also
// tells which controls have an error and clears them all.
namespace DevExpress.XtraEditors.DXErrorProvider
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    public class DXErrorProvider : ErrorProvider
    {
        readonly List<Control> withError = new List<Control>();

        public DXErrorProvider(ContainerControl parent) : base(parent) { }

        public bool HasErrors => withError.Count > 0;

        public new void SetError(Control control, string text)
        {
            base.SetError(control, text);
            withError.Remove(control);
            if (!string.IsNullOrEmpty(text)) withError.Add(control);
        }

        public void ClearErrors()
        {
            foreach (var c in withError.ToList()) base.SetError(c, string.Empty);
            withError.Clear();
        }

        public IList<Control> GetControlsWithError() => withError.ToList();
    }
}
