using System;
using System.Linq;
using CDNDeklaracje;
using Optima.Core.Common;
using Optima.Results.Messages;
using SmartFormat;

namespace Optima.Core.Declarations;

/// <summary>
/// Picks the text for the declaration: the owner's text for an owner's declaration, the employee's
/// text for another declaration of a person, the default text for the company's; each text gets the
/// group name, the period and the person's name, in that order.
/// </summary>
internal class DeclarationMessageFactory : IDeclarationMessageFactory
{
    /// <summary>The declarations an owner files for themselves (DRA: the owner's own insurance).</summary>
    private static readonly TypDeklarEnum[] OwnerDeclarationTypes =
    {
        TypDeklarEnum.dPIT36_PIT36L, TypDeklarEnum.dUPL_PIT36_PIT36L, TypDeklarEnum.TypDeklar_PIT28,
        TypDeklarEnum.TypDeklar_ZaliczkaPIT36, TypDeklarEnum.TypDeklar_ZaliczkaPIT36L, TypDeklarEnum.TypDeklar_ZaliczkaPIT28,
        (TypDeklarEnum)120
    };

    private readonly SmartFormatter _smartFormatter;

    public DeclarationMessageFactory(SmartFormatter smartFormatter)
    {
        _smartFormatter = smartFormatter;
    }

    public ErrorDto CreateError(IDeklaracja2 declaration, string defaultText, string employeeText, string ownerText) =>
        new(Format(declaration, defaultText, employeeText, ownerText));

    public WarningDto CreateWarning(IDeklaracja2 declaration, string defaultText, string employeeText, string ownerText) =>
        new(Format(declaration, defaultText, employeeText, ownerText));

    public InformationDto CreateInformation(IDeklaracja2 declaration, string defaultText, string employeeText, string ownerText) =>
        new(Format(declaration, defaultText, employeeText, ownerText));

    private string Format(IDeklaracja2 declaration, string defaultText, string employeeText, string ownerText)
    {
        var person = PersonName(declaration);
        var text = person == null ? defaultText : OwnerDeclarationTypes.Contains(declaration.TypDeklar) ? ownerText : employeeText;
        return _smartFormatter.Format(text, declaration.GetDeclarationGroupName(), new YearMonth(declaration.Rok, declaration.Miesiac).ToString(), person);
    }

    /// <summary>The person's name as of the first day of the declaration's month; null for the company's.</summary>
    private static string PersonName(IDeklaracja2 declaration)
    {
        var history = declaration.Pracownik?.GetHistoriaAktualna(new DateTime(declaration.Rok, declaration.Miesiac, 1), 0) as CDNPrac.Historia;
        return history == null ? null : $"{history.Imie1} {history.Nazwisko}";
    }
}
