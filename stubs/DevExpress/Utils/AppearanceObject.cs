// Stand-in for the DevExpress WinForms suite: appearance settings (font, colours, text options) kept
// as values; the stand-in controls read them when they lay out or paint.
namespace DevExpress.Utils
{
    using System.Drawing;
    using System.Windows.Forms;

    public class AppearanceObject
    {
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();

        /// <summary>Applies the settings that are set (and switched on) to a WinForms cell style.</summary>
        internal void ApplyTo(DataGridViewCellStyle style)
        {
            if (Font != null) style.Font = Font;
            if (!ForeColor.IsEmpty) style.ForeColor = ForeColor;
            if (!BackColor.IsEmpty) style.BackColor = BackColor;
            if (Options.UseTextOptions && TextOptions.HAlignment != HorzAlignment.Default)
                style.Alignment = TextOptions.HAlignment == HorzAlignment.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleRight;
            if (Options.UseTextOptions && TextOptions.WordWrap == WordWrap.NoWrap) style.WrapMode = DataGridViewTriState.False;
        }

        /// <summary>Applies the font and colours that are set to a control.</summary>
        internal void ApplyTo(Control control)
        {
            if (Font != null) control.Font = Font;
            if (!ForeColor.IsEmpty) control.ForeColor = ForeColor;
            if (!BackColor.IsEmpty) control.BackColor = BackColor;
        }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
    }
}
