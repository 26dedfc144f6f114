/*
 * Builds a popup with two text boxes and an add button. KategoriaKod and KategoriaOpis read and
 * write the boxes' text directly. A click on the button is passed on through KategoriaAddBtnClick.
 */
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace Common.Scan.View.Inputs
{
    /// <summary>
    /// The popup of the suggested category: the code and name the invoice suggests and a button that
    /// adds it to the program.
    /// </summary>
    public class KategoriaPopup
    {
        private readonly TextBox kodEdit = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox opisEdit = new TextBox { Dock = DockStyle.Top };

        public PopupContainerControl KategoriaContainer { get; } = new PopupContainerControl { Width = 250, Height = 80 };

        public event KntBtnClickHandler KategoriaAddBtnClick;

        public string KategoriaKod
        {
            get { return kodEdit.Text; }
            set { kodEdit.Text = value; }
        }

        public string KategoriaOpis
        {
            get { return opisEdit.Text; }
            set { opisEdit.Text = value; }
        }

        public KategoriaPopup()
        {
            var addButton = new SimpleButton { Text = "Dodaj kategorię", Dock = DockStyle.Top };
            // The popup, not the button, is passed as the sender.
            addButton.Click += (s, e) => KategoriaAddBtnClick?.Invoke(this, e);
            // Controls docked Top are laid out starting from the last one added, so the code box
            // ends up on top, the description below it and the button at the bottom.
            KategoriaContainer.Controls.Add(addButton);
            KategoriaContainer.Controls.Add(opisEdit);
            KategoriaContainer.Controls.Add(kodEdit);
        }
    }
}
