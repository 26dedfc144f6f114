using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using Meltalix.Business;
using System;
using System.Windows.Forms;

namespace Common.UI.Dialogs
{
    /// <summary>
    /// A dialog with its fields on mainPanel and an OK button. OK runs OnOkClick when IsFormValid
    /// passes; a failure there is shown and the dialog stays open. The dialog closes with OK when
    /// OnOkClick sets DialogResult.
    /// </summary>
    public class BaseOkDialog : XtraForm
    {
        protected RibbonControl ribbonControl1;
        protected PanelControl mainPanel;
        protected DXErrorProvider m_ErrorProvider;
        protected SimpleButton okButton;
        protected Panel buttonsPanel;

        public ContextApp Context { get; set; }

        public BaseOkDialog()
        {
            ribbonControl1 = new RibbonControl();
            mainPanel = new PanelControl { Dock = DockStyle.Fill };
            m_ErrorProvider = new DXErrorProvider(this);
            okButton = new SimpleButton { Text = "OK", Dock = DockStyle.Right, Width = 100 };
            buttonsPanel = new Panel { Dock = DockStyle.Bottom, Height = 40, Padding = new Padding(6) };
            buttonsPanel.Controls.Add(okButton);
            // Docking runs from the last added control, so the ribbon docks first at the top, the
            // buttons at the bottom, and the fill panel takes what's left.
            Controls.Add(mainPanel);
            Controls.Add(buttonsPanel);
            Controls.Add(ribbonControl1);
            // Enter presses OK, so it goes through the same validation.
            AcceptButton = okButton;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            okButton.Click += OkButton_Click;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // An invalid form just returns; any message is up to IsFormValid.
            if (!IsFormValid())
                return;
            try
            {
                // The OK button has no DialogResult, so the dialog stays open unless OnOkClick
                // sets one.
                OnOkClick();
            }
            catch (Exception ex)
            {
                // Only the message is shown; the dialog stays open for another try.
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
