/*
 * Supplies the company data that declaration calculations need: tax identification number, company
 * name, filler personal data and tax office code. Most values come from Optima configuration,
 * while PIT4R tax office codes go through employee taxpayer data and a database lookup. The
 * constructor builds two dictionaries that map declaration types to handler delegates. The public
 * lookups then dispatch through these dictionaries, and any declaration type without an entry gets
 * an empty string.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CDNDeklaracje;
using Dapper;
using Optima.Core.Abstractions;
using Optima.Core.Common.Extensions;
using Optima.Core.DeclarationsService.Models.DeclarationObject;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;
using System.Globalization;

namespace Optima.Core.DeclarationsService.CalculateInputData.Helpers;

public class CompanyDataHelper : ICompanyDataHelper
{
    private readonly IOptimaDbConnectionFactory _optimaDbConnectionFactory;
    private readonly IOptimaConfiguration _optimaConfiguration;
    private readonly ITaxpayerDataHelper _taxpayerDataHelper;
    /// <summary>
    /// Only CIT8 and PIT4R are registered here, so every other type gets an empty company name.
    /// </summary>
    private readonly Dictionary<TypDeklarEnum, Func<string>> _companyNameDelegates;
    /// <summary>
    /// PIT4R resolves the office per employee, while CIT8 and CIT read the company setting; CIT has
    /// an office code entry but no company name entry.
    /// </summary>
    private readonly Dictionary<TypDeklarEnum, Func<DeclarationHeader, Task<string>>> _taxOfficeCodeDelegates;

    public CompanyDataHelper(IOptimaDbConnectionFactory optimaDbConnectionFactory,
        IOptimaConfiguration optimaConfiguration, ITaxpayerDataHelper taxpayerDataHelper)
    {
        _optimaDbConnectionFactory = optimaDbConnectionFactory;
        _optimaConfiguration = optimaConfiguration;
        _taxpayerDataHelper = taxpayerDataHelper;
        _companyNameDelegates = SetCompanyNameDelegates();
        _taxOfficeCodeDelegates = SetTaxOfficeCodeDelegates();
    }

    public string GetCompanyTaxIdentificationNumber()
    {
        return _optimaConfiguration.GetValue<string>("NIP");
    }

    public string GetCompanyName(TypDeklarEnum declarationType)
    {
        // A type with no entry yields an empty string rather than an exception.
        if (!_companyNameDelegates.TryGetValue(declarationType, out var getCompanyName))
        {
            return string.Empty;
        }

        return getCompanyName();
    }

    public string GetCompanyNameForPit4rCitDraIft()
    {
        var employerInfo = _optimaConfiguration.GetValueOrDefault<string>("FirmaNazwaPelna");
        var employerName = _optimaConfiguration.GetValueOrDefault<string>("FirmaImie");
        var employerBirthDate = _optimaConfiguration.GetValueOrDefault<string>("FirmaDataUr");
        var isLegacyEmployer = _optimaConfiguration.GetValueOrDefault<bool>("FirmaPrzedsiebWSpadku");

        if (isLegacyEmployer)
        {
            // Interpolation renders a null configuration value as empty but keeps the separating
            // spaces, so missing keys leave extra whitespace in the name.
            return $"{employerInfo} {employerName} {employerBirthDate} w spadku";
        }

        return $"{employerInfo} {employerName} {employerBirthDate}";
    }

    public FillerData GetFillerDataForPit4rCitDraIft()
    {
        var employerInfo = _optimaConfiguration.GetValueOrDefault<string>("FirmaNazwaPelna");
        var employerName = _optimaConfiguration.GetValueOrDefault<string>("FirmaImie");
        var employerBirthDate = _optimaConfiguration.GetValueOrDefault<string>("FirmaDataUr");

        var fillerData = new FillerData()
        {
            LastName = employerInfo,
            Name = employerName
        };

        // Polish culture puts the day before the month, so text like "15.03.1980" reads as 15
        // March. Missing or unparseable text makes TryParse return false, which leaves BirthDate
        // null.
        if (!DateTime.TryParse(employerBirthDate, new CultureInfo("pl-PL"),
                DateTimeStyles.None, out var df))
        {
            fillerData.BirthDate = null;
        }
        else
        {
            fillerData.BirthDate = df;
        }

        return fillerData;
    }

    private Dictionary<TypDeklarEnum, Func<string>> SetCompanyNameDelegates()
    {
        var dictionary = new Dictionary<TypDeklarEnum, Func<string>>();
        dictionary.AddRange(GetCompanyNameForPit4rCitDraIft
            , TypDeklarEnum.TypDeklar_CIT8
            , TypDeklarEnum.TypDeklar_PIT4R);

        return dictionary;
    }

    private Dictionary<TypDeklarEnum, Func<DeclarationHeader, Task<string>>> SetTaxOfficeCodeDelegates()
    {
        var dictionary = new Dictionary<TypDeklarEnum, Func<DeclarationHeader, Task<string>>>();
        // AddRange registers the same delegate under each listed type.
        dictionary.AddRange(GetTaxOfficeCodeForEmployees, TypDeklarEnum.TypDeklar_PIT4R);
        dictionary.AddRange(GetTaxOfficeCodeForCompany, TypDeklarEnum.TypDeklar_CIT8, TypDeklarEnum.TypDeklar_CIT);
        return dictionary;
    }

    public async Task<string> GetTaxOfficeCode(DeclarationHeader declarationHeader)
    {
        if (!_taxOfficeCodeDelegates.TryGetValue(declarationHeader.Type, out var getTaxOfficeCode))
        {
            return string.Empty;
        }

        return await getTaxOfficeCode(declarationHeader);
    }

    private async Task<string> GetTaxOfficeCodeForEmployees(DeclarationHeader declarationHeader)
    {
        // The employee id and period come from the header. The taxpayer data found for them
        // supplies a numeric office id, which the int overload turns into a code.
        var taxPayerData =
            await _taxpayerDataHelper.GetTaxpayerData(declarationHeader.EmployeeId, declarationHeader.YearMonth);
        return await GetTaxOfficeCodeForCompany(taxPayerData.TaxOfficeId);
    }

    private string GetStringFromConfiguration(string configurationName)
    {
        return _optimaConfiguration.GetValueOrDefault<string>(configurationName) ?? string.Empty;
    }

    private Task<string> GetTaxOfficeCodeForCompany(DeclarationHeader declarationHeader)
    {
        // The result is wrapped in a completed task so this synchronous read fits the async
        // delegate signature shared with the employee lookup.
        return Task.FromResult(GetStringFromConfiguration("FirmaUrzadSkarbowy"));
    }

    private async Task<string> GetTaxOfficeCodeForCompany(int taxOfficeId)
    {
        // Each call opens its own company connection, and the using declaration disposes it when
        // the method returns.
        using var connection = _optimaDbConnectionFactory.CreateCompanyConnection();
        connection.Open();
        // When no office row matches, the query yields null, which is returned as an empty string
        // to match the other lookups.
        return await connection.QuerySingleOrDefaultAsync<string>(
                   "SELECT TOP 1 Urz_Kod FROM CDN.Urzedy WHERE Urz_UrzId = @TaxOfficeId",
                   new { TaxOfficeId = taxOfficeId }) ??
               string.Empty;
    }
}
