/*
 * Tells whether a file or directory dialog opens, saves, or neither.
 */
namespace Optima.Utils.DynamicLanguage.DynamicParameters
{
    public enum DynamicParameterFileDirDialogMode 
    {
        None
        ,Open
        ,Save
    }
}
