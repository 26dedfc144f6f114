/*
 * Saves KSeF invoice records into CDN.DokumentyKSeF as an upsert keyed on the KSeF number plus
 * server. AddOrUpdateAsync opens one company connection and passes it to a lookup, and then to
 * either a merging update or an insert that returns the new identity. The caller gets back the row
 * id either way. Most text values are cut with LEFT to fixed lengths on both write paths. The
 * update merges incoming values into the stored row column by column rather than replacing the
 * row.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using Dapper;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Imports.Abstractions;
using Optima.Core.KSeF.Imports.Dto;

namespace KSeFInvoiceStore
{
    /// <summary>
    /// Holds no state besides the connection factory, and each call opens and disposes its own
    /// connection, so no connection stays open between calls.
    /// </summary>
    internal class KSeFInvoiceRepository : IInvoiceRepository
    {
        private readonly IOptimaDbConnectionFactory connectionFactory;

        public KSeFInvoiceRepository(IOptimaDbConnectionFactory factory)
        {
            connectionFactory = factory;
        }

        /// <summary>
        /// Returns the id of the row that now holds the invoice. The lookup and the write are two
        /// separate commands on the same connection.
        /// </summary>
        public async Task<int?> AddOrUpdateAsync(KSeFInvoiceDto invoice)
        {
            // The using declaration disposes the connection when the method returns, after
            // whichever write ran.
            using var connection = connectionFactory.CreateCompanyConnection();

            // 1. Szukamy istniejącego rekordu
            var id = await FindInvoiceIdAsync(connection, invoice);

            // 2. Jeśli rekord istnieje, uzupełniamy jego wartości
            if (id.HasValue)
            {
                // The update never changes the key, so the id found by the lookup is still the
                // row's id.
                await UpdateInvoiceAsync(connection, id.Value, invoice);
                return id;
            }

            // 3. W przeciwnym razie wstawiamy nowy rekord
            var newId = await InsertInvoiceAsync(connection, invoice);
            // The insert yields a plain int, so this path never returns null.
            return newId;
        }

        /// <summary>
        /// A row matches only on both NumerKSeF and Server, so the same KSeF number under a
        /// different server counts as a separate invoice.
        /// </summary>
        private async Task<int?> FindInvoiceIdAsync(IDbConnection connection, KSeFInvoiceDto invoice)
        {
            var sql = @"
                SELECT DKF_DKFID
                FROM CDN.DokumentyKSeF
                WHERE DKF_NumerKSeF = @NumerKSeF AND DKF_Server = @Server";

            // Nullable int makes "no row" come back as null rather than 0. If several rows match,
            // the first one returned is used, and with no ORDER BY that order is not fixed.
            return await connection.QueryFirstOrDefaultAsync<int?>(sql,
                new
                {
                    NumerKSeF = invoice.NumerKSeF,
                    Server = invoice.Server
                });
        }

        private async Task<int> InsertInvoiceAsync(IDbConnection connection, KSeFInvoiceDto invoice)
        {
            // DKF_Zrodlo is always 1 and DKF_Status 0. DataWystawienia fills both
            // DKF_DataWystawienia and DKF_DataDostawy. LEFT truncates, so a Waluta of 'PLNX' is
            // stored as 'PLN'. The SELECT after the INSERT returns SCOPE_IDENTITY, the identity
            // created in this batch's scope, which is the new row's id.
            var sql = @"
                INSERT INTO CDN.DokumentyKSeF
                (
                    DKF_Zrodlo, DKF_PodmiotMode, DKF_PodmiotTyp, DKF_PodmiotId, DKF_KodKraju, 
                    DKF_Wojewodztwo, DKF_Powiat, DKF_Gmina, DKF_Ulica, DKF_NrDomu, DKF_NrLokalu, 
                    DKF_Miejscowosc, DKF_KodPocztowy, DKF_Poczta, DKF_GLN, DKF_KatId, DKF_Kategoria, 
                    DKF_Typ, DKF_DataWystawienia, DKF_DataPozyskania, DKF_DataDostawy, 
                    DKF_NumerDokumentu, DKF_NumerKSeF, DKF_NIP, DKF_NIPKraj, DKF_PelnaNazwa, 
                    DKF_Netto, DKF_VAT, DKF_Brutto, DKF_Waluta, 
                    DKF_Wartosc, DKF_WartoscXml, DKF_Html,
                    DKF_Status, DKF_Ewidencja, DKF_Server,
                    DKF_FplId, DKF_FplEID, DKF_TerminPlatnosci, DKF_TerminPlatnosciE, DKF_FormaPlatnosciKSeF,
                    DKF_Email, DKF_Telefon, 
                    DKF_SchemaVersion, DKF_SystemCode
                )
                VALUES
                (
                    1, @PodmiotMode, @PodmiotTyp, @PodmiotId, LEFT(@KodKraju, 5), 
                    LEFT(@Wojewodztwo, 40), LEFT(@Powiat, 40), LEFT(@Gmina, 40), LEFT(@Ulica, 40), LEFT(@NrDomu, 10), LEFT(@NrLokalu, 10), 
                    LEFT(@Miejscowosc, 40), LEFT(@KodPocztowy, 10), LEFT(@Poczta, 40), LEFT(@GLN, 13), @KatId, LEFT(@Kategoria, 50), 
                    @RejestrTyp, @DataWystawienia, @DataPozyskania, @DataWystawienia, 
                    LEFT(@NumerDokumentu, 256), @NumerKSeF, LEFT(@NIP, 256), LEFT(@NIPKraj, 2), @PelnaNazwa, 
                    @Netto, @VAT, @Brutto, LEFT(@Waluta, 3), 
                    CONVERT(varbinary(max), @Json), 
                    CONVERT(varbinary(max), @Xml),
                    CONVERT(varbinary(max), @Html),
                    0, @Ewidencja, @Server,
                    @FplId, @FplEID, @TerminPlatnosci, @TerminPlatnosciE, LEFT(@FormaPlatnosci, 30),
                    LEFT(@Email, 127), LEFT(@Telefon, 20),
                    @SchemaVersion, @SystemCode
                );
                
                SELECT CAST(SCOPE_IDENTITY() AS INT)";

            // QuerySingleAsync throws unless the batch yields exactly one row, and the identity
            // SELECT is that row.
            return await connection.QuerySingleAsync<int>(sql, invoice);
        }

        /// <summary>
        /// Merges with four rules. Columns such as Netto, VAT, Brutto, GLN and the Json, Xml and
        /// Html payloads are filled only while the stored value is NULL, so 100 stored with 120
        /// incoming stays 100. Address fields, NumerDokumentu, NIP, PelnaNazwa and Waluta are
        /// overwritten by any non-empty string, so 'PLN' with 'EUR' incoming becomes 'EUR', while
        /// '' or null keeps 'PLN'. The dates, FplEID and TerminPlatnosciE are overwritten by any
        /// non-null value. SchemaVersion and SystemCode are always overwritten, even with null.
        /// </summary>
        private async Task UpdateInvoiceAsync(IDbConnection connection, int invoiceId, KSeFInvoiceDto invoice)
        {
            // Zaktualizuj wartości, które mogły być przesłane w metadanych 
            // albo uzupełnij brakujące pola.
            var sql = @"
                UPDATE CDN.DokumentyKSeF
                SET 
                    DKF_PodmiotMode        = CASE WHEN DKF_PodmiotMode IS NULL        AND @PodmiotMode IS NOT NULL THEN @PodmiotMode        ELSE DKF_PodmiotMode END,
                    DKF_PodmiotTyp         = CASE WHEN DKF_PodmiotTyp IS NULL         AND @PodmiotTyp IS NOT NULL THEN @PodmiotTyp         ELSE DKF_PodmiotTyp END,
                    DKF_PodmiotId          = CASE WHEN DKF_PodmiotId IS NULL          AND @PodmiotId IS NOT NULL THEN @PodmiotId          ELSE DKF_PodmiotId END,
                    DKF_KodKraju           = CASE WHEN ISNULL(@KodKraju, '') <> '' THEN LEFT(@KodKraju, 5) ELSE DKF_KodKraju END,
                    DKF_Wojewodztwo        = CASE WHEN ISNULL(@Wojewodztwo, '') <> '' THEN LEFT(@Wojewodztwo, 40) ELSE DKF_Wojewodztwo END,
                    DKF_Powiat             = CASE WHEN ISNULL(@Powiat, '') <> '' THEN LEFT(@Powiat, 40) ELSE DKF_Powiat END,
                    DKF_Gmina              = CASE WHEN ISNULL(@Gmina, '') <> '' THEN LEFT(@Gmina, 40) ELSE DKF_Gmina END,
                    DKF_Ulica              = CASE WHEN ISNULL(@Ulica, '') <> '' THEN LEFT(@Ulica, 40) ELSE DKF_Ulica END,
                    DKF_NrDomu             = CASE WHEN ISNULL(@NrDomu, '') <> '' THEN LEFT(@NrDomu, 10) ELSE DKF_NrDomu END,
                    DKF_NrLokalu           = CASE WHEN ISNULL(@NrLokalu, '') <> '' THEN LEFT(@NrLokalu, 10) ELSE DKF_NrLokalu END,
                    DKF_Miejscowosc        = CASE WHEN ISNULL(@Miejscowosc, '') <> '' THEN LEFT(@Miejscowosc, 40) ELSE DKF_Miejscowosc END,
                    DKF_KodPocztowy        = CASE WHEN ISNULL(@KodPocztowy, '') <> '' THEN LEFT(@KodPocztowy, 10) ELSE DKF_KodPocztowy END,
                    DKF_Poczta             = CASE WHEN ISNULL(@Poczta, '') <> '' THEN LEFT(@Poczta, 40) ELSE DKF_Poczta END,
                    DKF_GLN                = CASE WHEN DKF_GLN IS NULL                AND @GLN IS NOT NULL THEN LEFT(@GLN, 13)                ELSE DKF_GLN END,
                    DKF_KatId              = CASE WHEN DKF_KatId IS NULL              AND @KatId IS NOT NULL THEN @KatId              ELSE DKF_KatId END,
                    DKF_Kategoria          = CASE WHEN DKF_Kategoria IS NULL          AND @Kategoria IS NOT NULL THEN LEFT(@Kategoria, 50)          ELSE DKF_Kategoria END,
                    DKF_Typ                = CASE WHEN DKF_Typ IS NULL                AND @RejestrTyp IS NOT NULL THEN @RejestrTyp                ELSE DKF_Typ END,
                    DKF_DataWystawienia    = CASE WHEN @DataWystawienia IS NOT NULL THEN @DataWystawienia    ELSE DKF_DataWystawienia END,
                    DKF_DataPozyskania     = CASE WHEN @DataPozyskania IS NOT NULL THEN @DataPozyskania     ELSE DKF_DataPozyskania END,
                    DKF_DataDostawy        = CASE WHEN @DataWystawienia IS NOT NULL THEN @DataWystawienia        ELSE DKF_DataDostawy END,
                    DKF_NumerDokumentu     = CASE WHEN ISNULL(@NumerDokumentu, '') <> '' THEN LEFT(@NumerDokumentu, 256) ELSE DKF_NumerDokumentu END,
                    DKF_NIP                = CASE WHEN ISNULL(@NIP, '') <> '' THEN LEFT(@NIP, 256) ELSE DKF_NIP END,
                    DKF_NIPKraj            = CASE WHEN DKF_NIPKraj IS NULL            AND @NIPKraj IS NOT NULL THEN LEFT(@NIPKraj, 2)            ELSE DKF_NIPKraj END,
                    DKF_PelnaNazwa         = CASE WHEN ISNULL(@PelnaNazwa, '') <> '' THEN @PelnaNazwa ELSE DKF_PelnaNazwa END,
                    DKF_Netto              = CASE WHEN DKF_Netto IS NULL              AND @Netto IS NOT NULL THEN @Netto              ELSE DKF_Netto END,
                    DKF_VAT                = CASE WHEN DKF_VAT IS NULL                AND @VAT IS NOT NULL THEN @VAT                ELSE DKF_VAT END,
                    DKF_Brutto             = CASE WHEN DKF_Brutto IS NULL             AND @Brutto IS NOT NULL THEN @Brutto             ELSE DKF_Brutto END,
                    DKF_Waluta             = CASE WHEN ISNULL(@Waluta, '') <> '' THEN LEFT(@Waluta, 3) ELSE DKF_Waluta END,
                    DKF_Wartosc            = CASE WHEN DKF_Wartosc IS NULL            AND @Json IS NOT NULL THEN CONVERT(varbinary(max), @Json) ELSE DKF_Wartosc END,
                    DKF_WartoscXml         = CASE WHEN DKF_WartoscXml IS NULL         AND @Xml IS NOT NULL THEN CONVERT(varbinary(max), @Xml) ELSE DKF_WartoscXml END,
                    DKF_Html               = CASE WHEN DKF_Html IS NULL               AND @Html IS NOT NULL THEN CONVERT(varbinary(max), @Html) ELSE DKF_Html END,
                    DKF_Ewidencja          = CASE WHEN DKF_Ewidencja IS NULL          AND @Ewidencja IS NOT NULL THEN @Ewidencja          ELSE DKF_Ewidencja END,
                    DKF_FplId              = CASE WHEN DKF_FplId IS NULL              AND @FplId IS NOT NULL THEN @FplId              ELSE DKF_FplId END,
                    DKF_FplEID             = IsNull(@FplEID, DKF_FplEID),
                    DKF_TerminPlatnosci    = CASE WHEN DKF_TerminPlatnosci IS NULL    AND @TerminPlatnosci IS NOT NULL THEN @TerminPlatnosci    ELSE DKF_TerminPlatnosci END,
                    DKF_TerminPlatnosciE   = IsNull(@TerminPlatnosciE, DKF_TerminPlatnosciE),
                    DKF_FormaPlatnosciKSeF = CASE WHEN DKF_FormaPlatnosciKSeF IS NULL AND @FormaPlatnosci IS NOT NULL THEN LEFT(@FormaPlatnosci, 30)   ELSE DKF_FormaPlatnosciKSeF END,
                    DKF_Email              = CASE WHEN DKF_Email IS NULL              AND @Email IS NOT NULL THEN LEFT(@Email, 127)              ELSE DKF_Email END,
                    DKF_Telefon            = CASE WHEN DKF_Telefon IS NULL            AND @Telefon IS NOT NULL THEN LEFT(@Telefon, 20)            ELSE DKF_Telefon END,
                    DKF_SchemaVersion      = @SchemaVersion, 
                    DKF_SystemCode         = @SystemCode
                WHERE DKF_DKFID = @InvoiceId;
            ";

            // DynamicParameters takes the invoice's properties as parameters. InvoiceId is not one
            // of them, so it is added here for the WHERE clause.
            var parameters = new DynamicParameters(invoice);
            parameters.Add("InvoiceId", invoiceId);

            // The affected-row count is discarded. DKF_Status and DKF_Zrodlo are not in the SET
            // list, so an update leaves them as they were.
            await connection.ExecuteAsync(sql, parameters);
        }
    }
}
