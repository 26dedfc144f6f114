/*
 * Writes a batch of invoice metadata records into CDN.DokumentyKSeF in the company database, one
 * insert per record. Any record whose KSeF number and server pair is already stored is skipped.
 */
using Optima.Core.Abstractions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dapper;
using Optima.Core.KSeF.Imports.Dto;
using KSeFMetadataBatches;

namespace App.InvoiceMetadata
{
    class InvoiceMetadataWriter : IInvoiceMetadataBatchHandler
    {
        private readonly IOptimaDbConnectionFactory _connectionFactory;
        public InvoiceMetadataWriter(IOptimaDbConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }
        public async Task SaveMetadataBatch(IEnumerable<KSeFInvoiceMetadataDto> invoiceMetadatas)
        {
            // The IF NOT EXISTS guard keys on DKF_NumerKSeF plus DKF_Server, so rerunning a batch
            // leaves existing rows untouched. Every inserted row gets DKF_Zrodlo 1 and DKF_Status
            // 0. DKF_Typ is filled from RejestrTyp, and both DKF_DataWystawienia and
            // DKF_DataDostawy receive DataWystawienia.
            var sql = @"
            IF NOT EXISTS (
                SELECT 1 FROM CDN.DokumentyKSeF 
                WHERE DKF_NumerKSeF = @NumerKSeF AND DKF_Server = @Server
            )
            INSERT INTO CDN.DokumentyKSeF
            (
                DKF_Zrodlo, DKF_PodmiotMode, DKF_PodmiotTyp, DKF_PodmiotId, DKF_KodKraju, 
                DKF_Wojewodztwo, DKF_Powiat, DKF_Gmina, DKF_Ulica, DKF_NrDomu, DKF_NrLokalu, 
                DKF_Miejscowosc, DKF_KodPocztowy, DKF_Poczta, DKF_GLN, DKF_KatId, DKF_Kategoria, 
                DKF_Typ, DKF_DataWystawienia, DKF_DataPozyskania, DKF_DataDostawy, 
                DKF_NumerDokumentu, DKF_NumerKSeF, DKF_NIP, DKF_NIPKraj, DKF_PelnaNazwa, 
                DKF_Netto, DKF_VAT, DKF_Brutto, DKF_Waluta, DKF_Status, DKF_Ewidencja, DKF_Server,
                DKF_FplEId, DKF_TerminPlatnosciE, DKF_SchemaVersion, DKF_SystemCode
            )
            VALUES
            (
                1, @PodmiotMode, @PodmiotTyp, @PodmiotId, @KodKraju, 
                @Wojewodztwo, @Powiat, @Gmina, @Ulica, @NrDomu, @NrLokalu, 
                @Miejscowosc, @KodPocztowy, @Poczta, @GLN, @KatId, @Kategoria, 
                @RejestrTyp, @DataWystawienia, @DataPozyskania, @DataWystawienia, 
                @NumerDokumentu, @NumerKSeF, @NIP, @NIPKraj, @PelnaNazwa, 
                @Netto, @VAT, @Brutto, @Waluta, 0, @Ewidencja, @Server,
                @FplEId, @TerminPlatnosciE, @SchemaVersion, @SystemCode
            );";

            using var connection = _connectionFactory.CreateCompanyConnection();

            // Given an enumerable, Dapper runs the statement once per element and binds that
            // element's properties to the parameters. No transaction is opened here, so rows
            // inserted before a failing element stay in place.
            await connection.ExecuteAsync(sql, invoiceMetadatas);
        }
    }
}
