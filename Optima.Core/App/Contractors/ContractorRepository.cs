/*
 * Looks up one active contractor in the company database by tax identifier and returns its id,
 * entity type, payment form, due term, and sale and purchase categories. The public lookup
 * normalizes the input, asks the validator whether it is a PESEL, and then queries either the
 * PESEL or the NIP column through one shared parameterized query.
 */
using Optima.Core.Abstractions;
using System;
using System.Linq;
using Dapper;
using System.Threading.Tasks;
using Optima.Core.KSeF.Imports.Abstractions;
using Optima.Core.KSeF.Imports.Dto;

namespace App.Contractors
{
    class ContractorRepository : IContractorRepository
    {
        private readonly IOptimaDbConnectionFactory _connectionFactory;
        public ContractorRepository(IOptimaDbConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }
        public async Task<ContractorDto?> GetByContractorTaxIdentity(string taxIdentity)
        {

            // Null, empty or whitespace-only input returns null without opening a connection.
            if (string.IsNullOrWhiteSpace(taxIdentity))
                return null;

            // Strips every whitespace character and hyphen, so "123-456 78 90" becomes
            // "1234567890"; the one-second timeout limits how long the regex may run.
            string normalized = System.Text.RegularExpressions.Regex.Replace(taxIdentity, @"\s|-", "", System.Text.RegularExpressions.RegexOptions.None, TimeSpan.FromSeconds(1));

            if (TaxIds.TaxIdValidator.IsPesel(normalized))
                return await GetByPesel(normalized);
            else
                return await GetByNip(normalized);
        }

        private async Task<ContractorDto> GetByPesel(string value)
        {
            return await GetByContractorColumnName("knt_pesel", value);
        }

        private async Task<ContractorDto> GetByNip(string value)
        {
            return await GetByContractorColumnName("knt_nippelny", value);
        }

        private async Task<ContractorDto> GetByContractorColumnName(string columnName, string value)
        {
            // The column name is interpolated into the SQL text rather than bound as a parameter,
            // so only these two literal names are accepted and anything else throws before a query
            // is built.
            if (columnName != "knt_pesel" && columnName != "knt_nippelny")
                throw new ArgumentException("Invalid column name", nameof(columnName));

            // TerminPlatnosci takes the contractor's own Knt_Termin when Knt_TerminPlat is nonzero
            // and otherwise the payment form's term. Inactive payment forms and bank accounts are
            // filtered in the join conditions, so they yield nulls instead of dropping the
            // contractor.
            var sql = $@"
            select top 1 
 	            Knt_KntId as KntId,
	            Knt_PodmiotTyp as PodmiotTyp,
                Fpl_FplID as FPlId,
                CASE 
                    WHEN Knt_TerminPlat <> 0 THEN Knt_Termin
                    ELSE FPl_Termin 
                END AS TerminPlatnosci,
                KatS.Kat_KatID as KatIDS, KatS.Kat_KodOgolny as KodOgolnyS, 
                KatS.Kat_KodSzczegol as KodSzczegolS, KatS.Kat_Opis as OpisS,
                KatZ.Kat_KatID as KatIDZ, KatZ.Kat_KodOgolny as KodOgolnyZ, 
                KatZ.Kat_KodSzczegol as KodSzczegolZ, KatZ.Kat_Opis as OpisZ
            from cdn.Kontrahenci
            left join cdn.Kategorie KatS on KatS.Kat_KatID = Knt_KatId
            left join cdn.Kategorie KatZ on KatZ.Kat_KatID = Knt_KatZakID
            left join cdn.FormyPlatnosci 
                ON Knt_FplID = FPl_FPlId 
                AND FPl_NieAktywny = 0
            left join cdn.BnkRachunki 
                ON BRa_BRaID = FPl_BRaId 
                AND BRa_Nieaktywny = 0
            where Knt_Nieaktywny = 0 and {columnName} = @Value";

            using var connection = _connectionFactory.CreateCompanyConnection();

            // Returns null when no active contractor matches.
            return await connection.QueryFirstOrDefaultAsync<ContractorDto>(sql, new { Value = value });
        }
    }
}
