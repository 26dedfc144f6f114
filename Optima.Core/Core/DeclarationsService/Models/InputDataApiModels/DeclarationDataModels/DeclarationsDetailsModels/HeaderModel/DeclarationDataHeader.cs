/*
 * One mutable header model that implements seven header interfaces at once, so the same instance
 * can be passed to code that expects any of those views. Its string fields start empty rather than
 * null.
 */
using System;

using CDNDeklaracje;
using Optima.Core.Common;

namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.HeaderModel;

public class DeclarationDataHeader : IPit11DeclarationDataHeader,
                                     ICompanyDeclarationDataHeader,
                                     IDeclarationDataHeader,
                                     IFillerDeclarationDataHeader, 
                                     ITaxOfficeDeclarationDataHeader,
                                     IPersonalDeclarationDataHeader,
                                     IInformationDeclarationDataHeader
{
    public string TaxIdentificationNumber { get; set; } = string.Empty;
    public int Year { get; set; }
    public int PurposeOfFilling { get; set; }
    public string TaxOfficeCode { get; set; } = string.Empty;
    public string Pesel { get; set; } = string.Empty;
    public TypDeklarEnum DecalrationType { get; set; }
    public int FormVersion { get; set; }
    public int InformationNumber { get; set; }
    /// <summary>
    /// Defaults to 1. DeclarationDataHeaderBuilder changes it only when WithTaxReturnFillerType is
    /// called.
    /// </summary>
    public int TaxReturnFillerType { get; set; } = 1;
    public FillerData FillerData { get; set; }
    public string CompanyName { get; set; } = string.Empty;
    /// <summary>
    /// No builder method sets the two dates, so a header built through DeclarationDataHeaderBuilder
    /// keeps DateTime.MinValue here unless they are assigned afterwards.
    /// </summary>
    public DateTime DateFrom { get; set; }
    public DateTime DateTo { get; set; }
}
