/*
 * Builds the header for a declaration. A base header is filled from company data and the request.
 * For declaration types found in a lookup table built in the constructor, a type-specific builder
 * then replaces it. Those builders stack on each other: the first entry calls the filler builder,
 * which calls the default builder, then adjusts the dates and computes an information number from
 * the company database. SetDates also changes the caller's DeclarationHeader.YearMonth, so the
 * caller sees the adjusted value afterwards.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CDNDeklaracje;
using Dapper;
using Optima.Core.Abstractions;
using Optima.Core.Common.Extensions;
using Optima.Core.DeclarationsService.CalculateInputData.Helpers;
using Optima.Core.DeclarationsService.Models.DeclarationObject;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;
using HeaderModel = Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.HeaderModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Services
{
    public class HeaderService : IHeaderService
    {
        #region Fields
        private readonly IOptimaConfiguration _optimaConfiguration;
        private readonly ICompanyDataHelper _companyDataHelper;
        private readonly IOptimaDbConnectionFactory _optimaDbConnectionFactory;
        /// <summary>
        /// Maps each declaration type to the builder used for it; types missing from the map keep
        /// the default header built in GetHeader.
        /// </summary>
        private readonly Dictionary<TypDeklarEnum, Func<DeclarationHeader, Task<HeaderModel.DeclarationDataHeader>>> _methodDictionary;
        #endregion

        #region Constructors
        public HeaderService(IOptimaConfiguration optimaConfiguration,
            ICompanyDataHelper companyDataHelper,
            IOptimaDbConnectionFactory optimaDbConnectionFactory)
        {
            _optimaConfiguration = optimaConfiguration;
            _companyDataHelper = companyDataHelper;
            _optimaDbConnectionFactory = optimaDbConnectionFactory;
            _methodDictionary = new Dictionary<TypDeklarEnum, Func<DeclarationHeader, Task<HeaderModel.DeclarationDataHeader>>>()
            {
                {TypDeklarEnum.PódatekCyftowy, GetIftCitHeader},
                {TypDeklarEnum.IFTMiesięcznie, GetHeaderWithFiller},
                {TypDeklarEnum.IFTLiniowa, GetDefaultHeader}
            };
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds the default header first. If the type is mapped, that header is replaced by the
        /// mapped builder's result, which builds its own default header.
        /// </summary>
        public async Task<HeaderModel.DeclarationDataHeader> GetHeader(DeclarationHeader declarationHeader)
        {
            var result = await GetDefaultHeader(declarationHeader);

            if (_methodDictionary.TryGetValue(declarationHeader.Type, out var method))
            {
                result = await method(declarationHeader);
            }

            return result;
        }

        private async Task<HeaderModel.DeclarationDataHeader> GetIftCitHeader(DeclarationHeader e)
        {
            // Dates are set before the information number, so the query sees the YearMonth already
            // moved to December; its year is unchanged.
            var result = await GetHeaderWithFiller(e);
            SetDates(result, e);
            await SetInformationNumber(result, e);

            return result;
        }

        private async Task<HeaderModel.DeclarationDataHeader> GetHeaderWithFiller(DeclarationHeader e)
        {
            var defaultHeader = await GetDefaultHeader(e);
            SetFiller(defaultHeader);
            return defaultHeader;
        }

        private void SetDates(HeaderModel.DeclarationDataHeader header, DeclarationHeader declarationHeader)
        {
            // For year Y and month 5, YearMonth becomes December of Y and header.Year becomes Y+1.
            // For month 12 nothing changes, so header.Year stays Y.
            if (declarationHeader.YearMonth.Month != 12)
            {
                declarationHeader.YearMonth = new Common.YearMonth(declarationHeader.YearMonth.Year, 12, false);
                header.Year = declarationHeader.YearMonth.Year + 1;
            }
        }

        private async Task<HeaderModel.DeclarationDataHeader> GetDefaultHeader(DeclarationHeader e)
        {
            return new HeaderModel.DeclarationDataHeader
            {
                TaxIdentificationNumber = _companyDataHelper.GetCompanyTaxIdentificationNumber(),
                Year = e.YearMonth.Year,
                DecalrationType = e.Type,
                FormVersion = e.Version,
                CompanyName = _companyDataHelper.GetCompanyName(e.Type),
                TaxOfficeCode = await _companyDataHelper.GetTaxOfficeCode(e),
                DateFrom = e.DateFrom,
                DateTo = e.DateTo
            };
        }

        private void SetFiller(HeaderModel.DeclarationDataHeader header)
        {
            // The configuration flag decides the filler type: true gives 2 with filler data and an
            // empty company name, false gives 1 with empty filler data.
            var isPerson = _optimaConfiguration.GetValueOrDefault<bool>("FirmaOsobaFizyczna");

            header.TaxReturnFillerType = isPerson ? 2 : 1;

            if (isPerson)
            {
                header.FillerData = _companyDataHelper.GetFillerDataForPit4rCitDraIft();
                // The company name set by GetDefaultHeader is cleared only in this branch.
                header.CompanyName = string.Empty;
            }
            else
            {
                // Always assigns an object, so FillerData is not left unset for this branch.
                header.FillerData = new FillerData();
            }
        }

        private async Task SetInformationNumber(HeaderModel.DeclarationDataHeader header, DeclarationHeader declarationHeader)
        {
            header.InformationNumber = await NumberOfDeclarations(declarationHeader);
        }

        /// <summary>
        /// Corrections always get 1. Otherwise the result is the highest stored value for the
        /// matching rows plus one, so with no rows ISNULL yields 0 and the number is 1.
        /// </summary>
        private async Task<int> NumberOfDeclarations(DeclarationHeader e)
        {
            string sql;

            if (e.IsCorrection)
            {
                return 1;
            }

            // In SQL Server, SUBSTRING with start 0 and length 5 returns the first four
            // characters, so the stored year-month is compared by its year prefix with the year
            // string passed in.
            sql = @"
                    SELECT ISNULL(MAX(DkE_WartoscL), 0) AS Number 
                    FROM CDN.DeklNag 
                    JOIN CDN.DeklElem ON DkN_DkNID = DkE_DkNID 
                    WHERE DkN_TypDeklar = 5 
                    AND DkN_PraID = @employeeId
                    AND SUBSTRING(CAST(DkN_RokMiesiac AS VARCHAR), 0, 5) = @yearMonth
                    AND DkE_Numer = @elementNumber";

            // The connection is disposed once the query finishes, including when it throws.
            using (var connection = _optimaDbConnectionFactory.CreateCompanyConnection())
            {
                // MAX always returns one row, so the read value is the stored maximum or 0 before
                // one is added.
                return await connection.QuerySingleOrDefaultAsync<int>(sql, new { employeeId = e.EmployeeId, yearMonth = e.YearMonth.Year.ToString(), elementNumber = 100100 }) + 1;
            }
        }
        #endregion
    }
}
