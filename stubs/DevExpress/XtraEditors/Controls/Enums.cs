// Stand-in for the DevExpress WinForms suite: editor button kinds, text-edit styles and search modes.
namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo, Glyph, Plus }

    public enum TextEditStyles { Standard, DisableTextEditor }

    public enum SearchMode { AutoSearch, AutoComplete }
}
