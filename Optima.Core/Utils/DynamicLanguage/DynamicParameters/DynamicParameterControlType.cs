/*
 * Lists the control kinds a dynamic parameter can be shown with, from labels and text boxes to
 * date, dropdown, lookup and file or directory pickers.
 */
namespace Optima.Utils.DynamicLanguage.DynamicParameters
{
    public enum DynamicParameterControlType 
    {
        None
        ,Label
        ,EOL
        ,TextBox
        ,Spin
        ,Date
        ,Time
        ,DateTime
        ,CheckBox
        ,Option
        ,DropDown
        ,LookupText
        ,LookupNum
        ,FileDialog
        ,DirDialog
        ,TextBoxM
        ,IBard24SaveFileDialog
        ,IBard24ReadFileDialog
        ,IBard24DirDialog
        ,FileDialogClient
        ,DirDialogClient
    }
}
