/*
 * Parses a lookup expression of the form prefix(dll|proc(args)) into a fixed set of values: a dll
 * part, a procedure name and up to three arguments. The private constructor leaves
 * FromSourceFormat as the only way to build an instance, and the fields cannot change after
 * construction. The "(" and "|" delimiters are found with DynamicLanguageHelper.FindOutsideText,
 * but argument commas are found with plain LastIndexOf.
 */
namespace Optima.Utils.DynamicLanguage.DynamicParameters;

public class DynamicParameterLookupData
{
    private readonly string _procName;
    private readonly string _parameter1;
    private readonly string _parameter2;
    private readonly string _parameter3;
    private readonly string _procDll;

    private DynamicParameterLookupData(string procName, string parameter1, string parameter2, string parameter3, string procDll)
    {
        _procName = procName;
        _parameter1 = parameter1;
        _parameter2 = parameter2;
        _parameter3 = parameter3;
        _procDll = procDll;
    }

    public string ProcName => _procName;

    public string Parameter1 => _parameter1;

    public string Parameter2 => _parameter2;

    public string Parameter3 => _parameter3;

    public string ProcDll => _procDll;

    /// <summary>
    /// Any part it cannot match stays an empty string instead of throwing. With no opening
    /// parenthesis, every part is empty. With no "|" strictly between that parenthesis and the
    /// final character, the dll, procedure name and arguments are all empty.
    /// </summary>
    public static DynamicParameterLookupData FromSourceFormat(string sourceFormat)
    {
        var lprocName = string.Empty;
        var lprocDll = string.Empty;
        var lparameter1 = string.Empty;
        var lparameter2 = string.Empty;
        var lparameter3 = string.Empty;
        var num = DynamicLanguageHelper.FindOutsideText("(", sourceFormat, 0);
        if (num >= 0)
        {
            // The final character is treated as the closing parenthesis and is always dropped. For
            // example, "L(My.dll|Get('A', B))" gives the dll "My.dll" and procName "Get('A', B)".
            var num2 = sourceFormat.Length - 1;
            var num3 = DynamicLanguageHelper.FindOutsideText("|", sourceFormat, num + 1);
            var text = string.Empty;
            if (num3 >= 0 && num3 > num && num3 < num2)
            {
                lprocDll = sourceFormat.Substring(num + 1, num3 - num - 1);
                lprocName = sourceFormat.Substring(num3 + 1, num2 - num3 - 1);
                if (lprocName.Length > 0)
                {
                    text = string.Empty;
                    // Arguments start after the first "(" in procName, and its final character is
                    // dropped again. So "Get('A', B)" gives text "'A', B" and procName "Get".
                    var num4 = DynamicLanguageHelper.FindOutsideText("(", lprocName, 0);
                    if (num4 >= 0)
                    {
                        var num5 = lprocName.Length - 1;
                        text = lprocName.Substring(num4 + 1, num5 - num4 - 1);
                        lprocName = lprocName.Substring(0, num4);
                    }
                }
            }
            var text2 = text;
            // The split works from the right on the last two commas, so any extra leading parts
            // stay in Parameter1. For example, "a,b,c,d" gives "a,b", "c" and "d".
            var num6 = text2.LastIndexOf(",");
            if (num6 >= 0)
            {
                // The num6 > 0 check stops LastIndexOf from being called with a negative start
                // index when the comma is the first character.
                var num7 = num6 > 0 ? text2.LastIndexOf(",", num6 - 1) : -1;
                if (num7 >= 0)
                {
                    lparameter1 = text2.Substring(0, num7).Trim();
                    lparameter2 = text2.Substring(num7 + 1, num6 - num7 - 1).Trim();
                    lparameter3 = text2.Substring(num6 + 1).Trim();
                }
                else
                {
                    lparameter1 = text2.Substring(0, num6).Trim();
                    lparameter2 = text2.Substring(num6 + 1).Trim();
                    lparameter3 = string.Empty;
                }
            }
            else
            {
                lparameter1 = text2.Trim();
                lparameter2 = string.Empty;
                lparameter3 = string.Empty;
            }
            // Each trimmed part, including empty ones, is passed to RemoveSurroundingStrings with
            // a single quote.
            lparameter1 = DynamicLanguageHelper.RemoveSurroundingStrings(lparameter1, "'", true);
            lparameter2 = DynamicLanguageHelper.RemoveSurroundingStrings(lparameter2, "'", true);
            lparameter3 = DynamicLanguageHelper.RemoveSurroundingStrings(lparameter3, "'", true);
        }
        return new DynamicParameterLookupData(lprocName, lparameter1, lparameter2, lparameter3, lprocDll);
    }
}
