// Stand-in for the DevExpress WinForms suite: layout item size-constraint and text-alignment modes.
namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Default, Custom }

    public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize }
}
