using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using Meltalix.Business;
using System;
using System.Windows.Forms;

namespace Common.UI.Dialogs
{
    /// <summary>
    /// A dialog with its fields on mainPanel and OK / Anuluj buttons. OK runs OnOkClick when
    /// IsFormValid passes; a failure there is shown and the dialog stays open. The dialog closes
    /// with OK when OnOkClick sets DialogResult.
    /// </summary>
    public class BaseOkCancelDialog : XtraForm
    {
        protected RibbonControl ribbonControl1;
        protected PanelControl mainPanel;
        protected DXErrorProvider m_ErrorProvider;
        protected SimpleButton okButton;
        protected SimpleButton cancelButton;

        public ContextApp Context { get; set; }

        public BaseOkCancelDialog()
        {
            ribbonControl1 = new RibbonControl();
            mainPanel = new PanelControl { Dock = DockStyle.Fill };
            m_ErrorProvider = new DXErrorProvider(this);
            okButton = new SimpleButton { Text = "OK", Dock = DockStyle.Right, Width = 100 };
            cancelButton = new SimpleButton { Text = "Anuluj", Dock = DockStyle.Right, Width = 100, DialogResult = DialogResult.Cancel };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 40, Padding = new Padding(6) };
            buttons.Controls.Add(okButton);
            buttons.Controls.Add(cancelButton);
            Controls.Add(mainPanel);
            Controls.Add(buttons);
            Controls.Add(ribbonControl1);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            okButton.Click += OkButton_Click;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            if (!IsFormValid())
                return;
            try
            {
                OnOkClick();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected virtual bool IsFormValid()
        {
            return true;
        }

        protected virtual void OnOkClick()
        {
        }
    }
}
