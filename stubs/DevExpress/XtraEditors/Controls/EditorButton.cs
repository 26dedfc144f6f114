// Stand-in for the DevExpress WinForms suite: an editor's side button (kind, caption, image, tag) and
// its image options; the stand-in editors show each as a small WinForms button raising ButtonClick.
namespace DevExpress.XtraEditors.Controls
{
    using System;
    using System.Drawing;
    using DevExpress.Utils;

    public class EditorButtonImageOptions
    {
        public Image Image { get; set; }
    }

    public class EditorButton
    {
        bool enabled = true;

        public EditorButton(ButtonPredefines kind) { Kind = kind; }

        /// <summary>
        /// This stub ignores the width, left placement, shortcut, appearances and tooltips, which
        /// DevExpress applies.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            EditorButtonImageOptions imageOptions, KeyShortcut shortcut, SerializableAppearanceObject appearance,
            SerializableAppearanceObject appearanceHovered, SerializableAppearanceObject appearancePressed,
            SerializableAppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip, ToolTipAnchor toolTipAnchor)
            : this(kind)
        {
            Caption = caption;
            this.enabled = enabled;
            Visible = visible;
            Image = imageOptions?.Image;
            Tag = tag;
        }

        public ButtonPredefines Kind { get; }
        /// <summary>
        /// Unlike DevExpress, setting these does not redraw the editor; only Enabled raises
        /// Changed.
        /// </summary>
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public Image Image { get; set; }
        public object Tag { get; set; }

        public bool Enabled
        {
            get => enabled;
            set { enabled = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        internal event EventHandler Changed;
    }
}
