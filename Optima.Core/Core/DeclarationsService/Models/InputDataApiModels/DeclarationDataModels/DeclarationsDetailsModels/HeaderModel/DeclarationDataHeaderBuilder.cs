/*
 * Fluent builder that fills a DeclarationDataHeader one field at a time. The constructor creates
 * the instance, each With method assigns one property and returns the builder for chaining, and
 * Build hands back that same instance. Fields that are never set keep the header's defaults, such
 * as empty strings and a filler type of 1.
 */
namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.HeaderModel;

public class DeclarationDataHeaderBuilder
{
    /// <summary>
    /// The single header being built. It is created once, so every chained call on one builder
    /// writes to the same object.
    /// </summary>
    private readonly DeclarationDataHeader declarationDataHeader;

    public DeclarationDataHeaderBuilder()
        => declarationDataHeader =
            new DeclarationDataHeader();

    public DeclarationDataHeaderBuilder WithTaxIdentificationNumber(string taxIdentificationNumber)
    {
        declarationDataHeader.TaxIdentificationNumber = taxIdentificationNumber;
        return this;
    }

    public DeclarationDataHeaderBuilder WithYear(int year)
    {
        declarationDataHeader.Year = year;
        return this;

    }

    public DeclarationDataHeaderBuilder WithPurposeOfFilling(int purposeOfFilling)
    {
        declarationDataHeader.PurposeOfFilling = purposeOfFilling;
        return this;
    }

    public DeclarationDataHeaderBuilder WithTaxOfficeCode(string taxOfficeCode)
    {
        declarationDataHeader.TaxOfficeCode = taxOfficeCode;
        return this;
    }

    public DeclarationDataHeaderBuilder WithPesel(string pesel)
    {
        declarationDataHeader.Pesel = pesel;
        return this;
    }

    public DeclarationDataHeaderBuilder WithDecalrationType(CDNDeklaracje.TypDeklarEnum decalrationType)
    {
        declarationDataHeader.DecalrationType = decalrationType;
        return this;
    }

    public DeclarationDataHeaderBuilder WithFormVersion(int formVersion)
    {
        declarationDataHeader.FormVersion = formVersion;
        return this;
    }

    public DeclarationDataHeaderBuilder WithInformationNumber(int informationNumber)
    {
        declarationDataHeader.InformationNumber = informationNumber;
        return this;
    }

    public DeclarationDataHeaderBuilder WithTaxReturnFillerType(int taxReturnFillerType)
    {
        declarationDataHeader.TaxReturnFillerType = taxReturnFillerType;
        return this;
    }

    public DeclarationDataHeaderBuilder WithFillerData(FillerData fillerData)
    {
        declarationDataHeader.FillerData = fillerData;
        return this;
    }

    public DeclarationDataHeaderBuilder WithCompanyName(string companyName)
    {
        declarationDataHeader.CompanyName = companyName;
        return this;
    }

    /// <summary>
    /// Returns the held instance itself, not a copy. Calling Build twice gives the same object, and
    /// With calls made after Build still change the header that was already returned.
    /// </summary>
    public DeclarationDataHeader Build()
        => declarationDataHeader;
}
