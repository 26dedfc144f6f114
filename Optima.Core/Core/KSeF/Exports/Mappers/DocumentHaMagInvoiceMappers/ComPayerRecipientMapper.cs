/*
 * Builds the array of additional invoice parties for a KSeF export from a warehouse/trade
 * document. The payer is added first, then the recipient, then each entry of the document's
 * KSeFPodmioty3 list, and the returned array keeps that order. Payer and recipient are each looked
 * up in cdn.kontrahenci by id, and each returned row adds one Podmiot3. Names and address come
 * mostly from the document and tax data from the contractor row or document, with each helper
 * filling one part of the entity. Every database access opens its own company connection from the
 * injected factory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using KSeFConnector.Entity.Enums;
using KSeFConnector.Entity.Faktura.Base;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Exports.Dto.Enums;
using Optima.Core.KSeF.Exports.Mappers.Common;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models;

namespace Optima.Core.KSeF.Exports.Mappers.DocumentHaMagInvoiceMappers;

/// <summary>
/// Turns the payer, recipient and third parties of one document into Podmiot3 entries; holds no
/// state besides the connection factory, so an instance can map any number of documents.
/// </summary>
public class ComPayerRecipientMapper
{
    private readonly IOptimaDbConnectionFactory _optimaDbConnectionFactory;

    public ComPayerRecipientMapper(IOptimaDbConnectionFactory optimaDbConnectionFactory)
    {
        _optimaDbConnectionFactory = optimaDbConnectionFactory;
    }

    /// <summary>
    /// Each Add* step appends to the same list and may add nothing when its guard fails. A document
    /// with no payer, no recipient and a null KSeFPodmioty3 yields an empty array, not null.
    /// </summary>
    public async Task<Podmiot3[]> MapPayersAndRecipient(CDNHlmn.DokumentHaMag inputInvoice)
    {
        List<Podmiot3> recipients = [];
        await AddInvoicePayer(recipients, inputInvoice);

        await AddInvoiceRecipient(recipients, inputInvoice);

        await AddThirdPartyEntities(recipients, inputInvoice);
        return recipients.ToArray();
    }
        
    private async Task AddInvoicePayer(List<Podmiot3> recipients, CDNHlmn.DokumentHaMag inputInvoice)
    {
        // Skips a missing payer, an id of 0, a payer whose id equals the document's PodID, and any
        // payer whose PodmiotTyp is not 1. The null-conditional first test makes the later
        // Platnik.ID reads safe.
        if (inputInvoice.Platnik?.ID == null || inputInvoice.Platnik.ID == 0 || inputInvoice.Platnik.ID == inputInvoice.PodID ||
            inputInvoice.Platnik.PodmiotTyp != 1)
        {
            return;
        }
        
        using var dbConnection = _optimaDbConnectionFactory.CreateCompanyConnection();

        const string query = """
                             select 
                                 Knt_KntId as ContractorId,
                                 Knt_Nazwa1 as Name1,
                                 Knt_Nazwa2 as Name2, 
                                 Knt_Nazwa3 as Name3,
                                 Knt_NipKraj as TaxIdCountry,
                                 Knt_NipE as TaxId,
                                 Knt_Wojewodztwo as Voivodeship,
                                 Knt_Powiat as County,
                                 Knt_Gmina as Municipality,
                                 Knt_Ulica as Street,
                                 Knt_NrDomu as HouseNumber,
                                 Knt_NrLokalu as ApartmentNumber,
                                 Knt_Miasto as City,
                                 Knt_KodPocztowy as PostalCode,
                                 Knt_Poczta as PostOffice,
                                 Knt_GLN as GLN,
                                 Knt_IdSisc as EORI,
                                 Knt_Telefon1 as Phone,
                                 Knt_Email as Email,
                                 Knt_IdWewnetrzny as InternalId
                             from cdn.kontrahenci where knt_kntid = @contractorId
                             """;

        // Each returned row becomes one entity; if no contractor row matches the id, the payer is
        // silently left out.
        var contractor = await dbConnection.QueryAsync<ContractorModel>(query, new { contractorId = inputInvoice.Platnik.ID });
        
        foreach (var contractorModel in contractor)
        {
            var entity = new Podmiot3
            {
                Podmiot3Rola = TRolaPodmiotu3.Item6,
                DaneIdentyfikacyjne = new DaneIdentyfikacyjnePodmiot3()
            };
                
            // Tax id and country come from the contractor row, while the name is read from the
            // document's Platnik object.
            MapPayerTaxId(entity, contractorModel, inputInvoice);
            MapPayerAddress(entity, inputInvoice, contractorModel);
            // Runs one more synchronous query for the same contractor id to fill EORI.
            MapPayerEori(entity, inputInvoice);

            recipients.Add(entity);
        }
    }
        
    /// <summary>
    /// An empty or whitespace-only tax id, after RemoveWhitespacesAndHyphens, marks the entity with
    /// BrakId instead of any identifier. The name is set only when the joined name parts are
    /// non-empty.
    /// </summary>
    private static void MapPayerTaxId(Podmiot3 entity, ContractorModel contractor, CDNHlmn.DokumentHaMag inputInvoice)
    {
        var taxIdCountry = contractor.TaxIdCountry;
        var taxId = KSeFDbInvoiceHandler.RemoveWhitespacesAndHyphens(contractor.TaxId);
        var payerName = GetInvoicePayerName(inputInvoice);

        if (string.IsNullOrEmpty(taxId))
        {
            entity.DaneIdentyfikacyjne.BrakId = true;
        }
        else
        {
            MapTaxIdByCountryForRecipient(entity, taxIdCountry, taxId);
        }

        if (!string.IsNullOrEmpty(payerName))
            entity.DaneIdentyfikacyjne.Nazwa = payerName;

    }

    /// <summary>
    /// Chooses exactly one identifier slot. The InternalId type writes IDWew and ignores the
    /// country code. An empty country or exactly "PL" gives NIP. Enum.TryParse without ignoreCase
    /// is case-sensitive, so "pl" skips the NIP branch and falls through to the enum checks.
    /// </summary>
    private static void MapTaxIdByCountryForRecipient(Podmiot3 entity, string countryCode, string taxId, Entity3IdentifierType? identifierType = null)
    {
        if (identifierType is Entity3IdentifierType.InternalId)
        {
            entity.DaneIdentyfikacyjne.IDWew = taxId;
            return;
        }

        if (string.IsNullOrEmpty(countryCode) || countryCode == "PL")
        {
            entity.DaneIdentyfikacyjne.NIP = taxId;
        }
        else if (Enum.TryParse(countryCode, out TKodyKrajowUE euCountryCode))
        {
            entity.DaneIdentyfikacyjne.KodUE = euCountryCode;
            entity.DaneIdentyfikacyjne.NrVatUE = taxId;
        }
        else if (Enum.TryParse(countryCode, out TKodKraju countryCodeEnum))
        {
            entity.DaneIdentyfikacyjne.KodKraju = countryCodeEnum;
            // Only the NrID branches strip dots, so "12.345.678" is stored as "12345678"; NIP and
            // NrVatUE keep the value as given.
            entity.DaneIdentyfikacyjne.NrID = taxId.Replace(".", "");
        }
        else
        {
            // An unrecognised country code still keeps the number in NrID but leaves KodKraju
            // unset.
            entity.DaneIdentyfikacyjne.NrID = taxId.Replace(".", "");
        }
    }

    private static string GetInvoicePayerName(CDNHlmn.DokumentHaMag inputInvoice)
    {
        return EntityMappingHelpers.JoinNamePartsAndTruncate(
            inputInvoice.Platnik?.Nazwa1,
            inputInvoice.Platnik?.Nazwa2,
            inputInvoice.Platnik?.Nazwa3);
    }
        
    private static void MapPayerAddress(Podmiot3 entity, CDNHlmn.DokumentHaMag inputInvoice, ContractorModel contractor)
    {
        // A fresh Adres is created first so the helpers can write into it, then dropped below if
        // nothing was filled.
        entity.Adres = new Adres();
                
        // For the payer the address country is taken from the contractor's tax-id country, not
        // from the document.
        EntityMappingHelpers.MapAddressCountryCode(entity.Adres, contractor.TaxIdCountry);
        MapContractorAddressFields(entity, inputInvoice.Platnik?.Adres, contractor.GLN);          

        // Avoids emitting an empty address element when neither the document address nor GLN
        // supplied a value.
        if (!InvoiceDataMapper.HasAnyAddressField(entity.Adres))
        {
            entity.Adres = null;
        }
    }
        
    private void MapPayerEori(Podmiot3 entity, CDNHlmn.DokumentHaMag inputInvoice)
    {
        using var dbConnection = _optimaDbConnectionFactory.CreateCompanyConnection();

        // Returns null when the contractor row is missing or its Knt_IdSisc is null, and then EORI
        // stays unset.
        var eoriData = dbConnection.QueryFirstOrDefault<string>(
            "SELECT Knt_IdSisc FROM cdn.Kontrahenci WHERE Knt_KntId = @contractorId;",
            new { contractorId = inputInvoice.Platnik.ID });

        if (!string.IsNullOrEmpty(eoriData))
        {
            entity.EORI = eoriData;
        }
    }

    private async Task AddInvoiceRecipient(List<Podmiot3> recipients, CDNHlmn.DokumentHaMag inputInvoice)
    {
        // Same guard as for the payer, applied to Odbiorca. Because of it, later recipient helpers
        // can read Odbiorca without a null check.
        if (inputInvoice.Odbiorca?.ID == null || inputInvoice.Odbiorca.ID == 0 || inputInvoice.Odbiorca.ID == inputInvoice.PodID ||
            inputInvoice.Odbiorca.PodmiotTyp != 1)
        {
            return;
        }
        
        using var dbConnection = _optimaDbConnectionFactory.CreateCompanyConnection();

        const string query = """
                             select 
                                 Knt_KntId as ContractorId,
                                 Knt_Nazwa1 as Name1,
                                 Knt_Nazwa2 as Name2, 
                                 Knt_Nazwa3 as Name3,
                                 Knt_NipKraj as TaxIdCountry,
                                 Knt_NipE as TaxId,
                                 Knt_Wojewodztwo as Voivodeship,
                                 Knt_Powiat as County,
                                 Knt_Gmina as Municipality,
                                 Knt_Ulica as Street,
                                 Knt_NrDomu as HouseNumber,
                                 Knt_NrLokalu as ApartmentNumber,
                                 Knt_Miasto as City,
                                 Knt_KodPocztowy as PostalCode,
                                 Knt_Poczta as PostOffice,
                                 Knt_GLN as GLN,
                                 Knt_IdSisc as EORI,
                                 Knt_Telefon1 as Phone,
                                 Knt_Email as Email,
                                 Knt_IdWewnetrzny as InternalId
                             from cdn.kontrahenci where knt_kntid = @contractorId
                             """;

        var contractor = await dbConnection.QueryAsync<ContractorModel>(query, new { contractorId = inputInvoice.Odbiorca.ID });
        
        foreach (var contractorModel in contractor)
        {
            var entity = new Podmiot3
            {
                Podmiot3Rola = TRolaPodmiotu3.Item2,
                DaneIdentyfikacyjne = new DaneIdentyfikacyjnePodmiot3()
            };    

            // Only the contractor's internal id is taken from the row; tax id, name and country
            // come from the document's Odb* fields.
            MapRecipientTaxId(entity, inputInvoice, contractorModel.InternalId);
            MapRecipientAddress(entity, inputInvoice, contractorModel);
            recipients.Add(entity);
        }
    }
        
    private static void MapRecipientTaxId(Podmiot3 entity, CDNHlmn.DokumentHaMag inputInvoice, string internalId)
    {
        var taxIdCountry = inputInvoice.OdbNipKraj;
        
        // Prefers OdbNipE, then OdbNumerNIP.NipE, then OdbNumerNIP.Nip, and falls back to an empty
        // string so normalisation never gets null.
        var taxId = KSeFDbInvoiceHandler.RemoveWhitespacesAndHyphens(inputInvoice.OdbNipE ?? inputInvoice.OdbNumerNIP?.NipE ?? inputInvoice.OdbNumerNIP?.Nip ?? string.Empty);
        var receiverName = GetInvoiceRecipientName(inputInvoice);
        // A null internal id on the contractor row stays null and is not used below.
        var trimmedInternalId = internalId?.Trim();
        
        // Uses the internal id when the issuer and recipient tax ids match after normalisation and
        // the countries match. For example, "123-456-78 90" and "1234567890" compare equal. Two
        // null tax ids also compare equal as empty strings, so with equal countries and a
        // non-blank internal id this branch is taken too.
        if (KSeFDbInvoiceHandler.RemoveWhitespacesAndHyphens(inputInvoice.PodNipE??string.Empty) == KSeFDbInvoiceHandler.RemoveWhitespacesAndHyphens(inputInvoice.OdbNipE??string.Empty) && inputInvoice.PodNipKraj == inputInvoice.OdbNipKraj && !string.IsNullOrEmpty(trimmedInternalId))
        {
            // The internal id is trimmed but not passed through RemoveWhitespacesAndHyphens, so
            // inner spaces or hyphens are kept.
            MapTaxIdByCountryForRecipient(entity, taxIdCountry, trimmedInternalId, Entity3IdentifierType.InternalId);
        }
        else if (string.IsNullOrEmpty(taxId))
        {
            entity.DaneIdentyfikacyjne.BrakId = true;
        }
        else
        {
            MapTaxIdByCountryForRecipient(entity, taxIdCountry, taxId);
        }
        

        if (!string.IsNullOrEmpty(receiverName))
            entity.DaneIdentyfikacyjne.Nazwa = receiverName;
    }

    /// <summary>
    /// Each name part is chosen separately: a document-level OdbNazwaN wins over the contractor's
    /// NazwaN only for that part, so the two sources can mix.
    /// </summary>
    private static string GetInvoiceRecipientName(CDNHlmn.DokumentHaMag inputInvoice)
    {
        return EntityMappingHelpers.JoinNamePartsAndTruncate(
            inputInvoice.OdbNazwa1 ?? inputInvoice.Odbiorca.Nazwa1,
            inputInvoice.OdbNazwa2 ?? inputInvoice.Odbiorca.Nazwa2,
            inputInvoice.OdbNazwa3 ?? inputInvoice.Odbiorca.Nazwa3);
    }
        
    private static void MapRecipientAddress(Podmiot3 entity, CDNHlmn.DokumentHaMag inputInvoice, ContractorModel contractor)
    {
        entity.Adres = new Adres();
                
        // Unlike the payer, the recipient address country comes from the document's OdbNipKraj.
        var recipientCountryCode = inputInvoice.OdbNipKraj;
        EntityMappingHelpers.MapAddressCountryCode(entity.Adres, recipientCountryCode);
        // The document's own recipient address is preferred; the Odbiorca address is used only
        // when OdbAdres is null.
        MapContractorAddressFields(entity, inputInvoice.OdbAdres ?? inputInvoice.Odbiorca?.Adres, contractor.GLN);

        if (!InvoiceDataMapper.HasAnyAddressField(entity.Adres))
        {
            entity.Adres = null;
        }
    }
        
    /// <summary>
    /// Copies only non-empty parts, so blank source fields leave the target property untouched. A
    /// null address returns at once, which also means GLN is not written even when the contractor
    /// has one.
    /// </summary>
    private static void MapContractorAddressFields(Podmiot3 entity, CDNHeal.Adres invoiceAddress, string contractorGln = null)
    {
        if (invoiceAddress == null)
            return;

        if (!string.IsNullOrEmpty(invoiceAddress.Wojewodztwo))
            entity.Adres.Wojewodztwo = invoiceAddress.Wojewodztwo;

        if (!string.IsNullOrEmpty(invoiceAddress.Powiat))
            entity.Adres.Powiat = invoiceAddress.Powiat;

        if (!string.IsNullOrEmpty(invoiceAddress.Gmina))
            entity.Adres.Gmina = invoiceAddress.Gmina;

        if (!string.IsNullOrEmpty(invoiceAddress.Ulica))
            entity.Adres.Ulica = invoiceAddress.Ulica;

        if (!string.IsNullOrEmpty(invoiceAddress.NrDomu))
            entity.Adres.NrDomu = invoiceAddress.NrDomu;

        if (!string.IsNullOrEmpty(invoiceAddress.NrLokalu))
            entity.Adres.NrLokalu = invoiceAddress.NrLokalu;

        // The source field Miasto maps to the target field Miejscowosc.
        if (!string.IsNullOrEmpty(invoiceAddress.Miasto))
            entity.Adres.Miejscowosc = invoiceAddress.Miasto;

        if (!string.IsNullOrEmpty(invoiceAddress.KodPocztowy))
            entity.Adres.KodPocztowy = invoiceAddress.KodPocztowy;

        if (!string.IsNullOrEmpty(invoiceAddress.Poczta))
            entity.Adres.Poczta = invoiceAddress.Poczta;
        
        if (!string.IsNullOrEmpty(contractorGln))
            entity.Adres.GLN = contractorGln;
    }
        
    private static void MapRecipientContactInfo(Podmiot3 entity, CDNHlmn.DokumentHaMag inputInvoice)
    {
        var phone = inputInvoice.OdbTelefon;
        var email = inputInvoice.OdbEmail;
        MapContactInfoFields(entity, phone, email);
    }
        
    /// <summary>
    /// Phone values pass through TruncatePhoneNumber before being stored. The same phone and email
    /// are written both to the entity's own fields and to a single DaneKontaktowe entry, which is
    /// created only if at least one of them is non-empty.
    /// </summary>
    private static void MapContactInfoFields(Podmiot3 entity, string phone, string email)
    {
        if (!string.IsNullOrEmpty(phone))
            entity.Telefon = [EntityMappingHelpers.TruncatePhoneNumber(phone)];

        if (!string.IsNullOrEmpty(email))
            entity.Email = email;

        if (!string.IsNullOrEmpty(email) || !string.IsNullOrEmpty(phone))
        {
            var daneKontaktowe = new DaneKontaktowe();
            if (!string.IsNullOrEmpty(email))
                daneKontaktowe.Email = email;
            if (!string.IsNullOrEmpty(phone))
                daneKontaktowe.Telefon = EntityMappingHelpers.TruncatePhoneNumber(phone);
            entity.DaneKontaktowe = [daneKontaktowe];
        }
    }

    /// <summary>
    /// A null KSeFPodmioty3 adds nothing. An empty collection opens a connection but runs no query.
    /// </summary>
    private async Task AddThirdPartyEntities(List<Podmiot3> thirdPartyEntities, CDNHlmn.DokumentHaMag inputInvoice)
    {
        if (inputInvoice.KSeFPodmioty3 == null)
            return;

        using var dbConnection = _optimaDbConnectionFactory.CreateCompanyConnection();
        
        // Cast throws InvalidCastException if an element does not implement IKSeFPodmiot3.
        var entities3 = inputInvoice.KSeFPodmioty3.Cast<CDNHlmn.IKSeFPodmiot3>().ToList();
        
        foreach (var entity3 in entities3)
        {
            // One GLN lookup per entry, all over the same connection. A missing contractor row
            // gives a null GLN, which is simply not written.
            var contractorGln = await dbConnection.QueryFirstOrDefaultAsync<string>(
                "SELECT Knt_GLN FROM cdn.Kontrahenci WHERE Knt_KntId = @contractorId ;",
                new { contractorId = entity3.PodmiotId });

            var thirdPartyEntity = MapThirdPartyEntity(entity3, contractorGln);
            thirdPartyEntities.Add(thirdPartyEntity);
        }
    }
    
    private static Podmiot3 MapThirdPartyEntity(CDNHlmn.IKSeFPodmiot3 thirdPartyEntity, string contractorGln)
    {
        var entity = new Podmiot3
        {
            DaneIdentyfikacyjne = new DaneIdentyfikacyjnePodmiot3()
        };

        var rolaPodmiotu = thirdPartyEntity.RolaPodmiotu;
        // The stored value 255 selects the free-text role path: Podmiot3RolaInna is set to 1 and
        // the description defaults to an empty string.
        if (rolaPodmiotu == 255)
        {
            entity.Podmiot3RolaInna = 1;
            entity.Podmiot3OpisRoli = thirdPartyEntity.OpisRoli ?? string.Empty;
        }
        else
        {
            // Any other stored value is shifted down by one before the cast. For example, 3
            // becomes the TRolaPodmiotu3 member with underlying value 2. No range check is done,
            // so an out-of-range number yields an undefined enum value.
            entity.Podmiot3Rola = (TRolaPodmiotu3)(rolaPodmiotu - 1);
        }
        

        var taxId = thirdPartyEntity.Nip ?? string.Empty;
        var taxIdCountry = thirdPartyEntity.NipKraj ?? string.Empty;
        // The stored identifier kind is cast directly to Entity3IdentifierType; choosing the
        // identifier slot is left to TaxIdentificationMapper.
        var identifierType = (Entity3IdentifierType)thirdPartyEntity.RodzajIdentyfikatora;
        TaxIdentificationMapper.MapTaxIdentification(entity.DaneIdentyfikacyjne, taxId, taxIdCountry, identifierType);

        if (!string.IsNullOrEmpty(thirdPartyEntity.Nazwa))
            entity.DaneIdentyfikacyjne.Nazwa = EntityMappingHelpers.TruncateFullName(thirdPartyEntity.Nazwa);

        // A share of zero or less is left unset rather than written as zero.
        if (thirdPartyEntity.Udzial > 0)
            entity.Podmiot3Udzial = (decimal?)thirdPartyEntity.Udzial;

        if (!string.IsNullOrEmpty(thirdPartyEntity.NrKlienta))
            entity.Podmiot3Numerklienta = thirdPartyEntity.NrKlienta;

        if (!string.IsNullOrEmpty(thirdPartyEntity.EORI))
            entity.EORI = thirdPartyEntity.EORI;

        AddThirdPartyEntityAddress(entity, thirdPartyEntity, contractorGln);
        return entity;
    }

    /// <summary>
    /// Third parties carry only a single free-text address in PelnyAdres, with no structured
    /// fields. An empty address skips the whole block, GLN included.
    /// </summary>
    private static void AddThirdPartyEntityAddress(Podmiot3 entity, CDNHlmn.IKSeFPodmiot3 thirdPartyEntity, string contractorGln)
    {
        var thirdPartyEntityAddressFull = thirdPartyEntity.Adres;
        if (string.IsNullOrEmpty(thirdPartyEntityAddressFull))
            return;

        entity.Adres = new Adres
        {
            PelnyAdres = thirdPartyEntityAddressFull
        };
        var thirdPartyEntityNipKraj = thirdPartyEntity.NipKraj ?? string.Empty;
        // The address country comes from the entry's tax-id country, with null treated as an empty
        // string.
        EntityMappingHelpers.MapAddressCountryCode(entity.Adres, thirdPartyEntityNipKraj);
        
        if (!string.IsNullOrEmpty(contractorGln))
            entity.Adres.GLN = contractorGln;
    }
}
