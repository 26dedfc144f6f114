// Stand-in for the DevExpress WinForms suite: the mask manager types an editor's MaskSettings names
// ("MaskManagerType"); the stand-in editors read the type to know a date or a number is edited.
namespace DevExpress.Data.Mask
{
    public class DateTimeMaskManager
    {
    }

    public class NumericMaskManager
    {
    }
}
