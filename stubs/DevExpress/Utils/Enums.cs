// Stand-in for the DevExpress WinForms suite: the value enums of DevExpress.Utils the screens set
// (DefaultBoolean, FormatType, HorzAlignment, VertAlignment, WordWrap, ToolTipAnchor, GroupElementLocation).
namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }

    public enum FormatType { None, Numeric }

    public enum HorzAlignment { Default, Center, Far }

    public enum VertAlignment { Default, Center }

    public enum WordWrap { Default, NoWrap }

    public enum ToolTipAnchor { Default }

    public enum GroupElementLocation { Default, AfterText }
}
