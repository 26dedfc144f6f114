using Dapper;
using KSeFConnector.Entity.Faktura.Base;
using KSeFConnector.Entity.Enums;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Exports.Dto.Enums;
using Optima.Core.KSeF.Exports.Mappers.Common;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers;

/// <summary>
/// Mapper for Podmiot3 entities.
/// Responsible for mapping payer and recipient data and additional entities (Podmiot3) 
/// from database models to KSeF Podmiot3 objects.
/// </summary>
public class PayerRecipientMapper
{
    private readonly IOptimaDbConnectionFactory _dbConnectionFactory;

    /// <summary>
    /// Initializes a new instance of the <see cref="PayerRecipientMapper"/> class.
    /// </summary>
    /// <param name="dbConnectionFactory">Database connection factory.</param>
    public PayerRecipientMapper(IOptimaDbConnectionFactory dbConnectionFactory)
    {
        _dbConnectionFactory = dbConnectionFactory;
    }

    /// <summary>
    /// Maps data from document header model to Podmiot3 array.
    /// </summary>
    /// <param name="documentHeaderModel">Document header model.</param>
    /// <param name="documentPayments">List of document payment models (optional, used to add payers other than the document payer).</param>
    /// <param name="documentEntities3">List of document entity3 models (optional, used for mapping additional entities).</param>
    /// <returns>Array of Podmiot3 objects.</returns>
    public async Task<Podmiot3[]?> MapFromDocumentHeaderModel(
        DocumentHeaderModel? documentHeaderModel,
        List<DocumentPaymentModel>? documentPayments,
        List<DocumentEntity3Model>? documentEntities3)
    {
        var recipients = new List<Podmiot3>();

        // Process payments - create recipients from payments where EntityId != PayerEntityId
        await ProcessPayments(recipients, documentHeaderModel, documentPayments);

        // Map recipient data from document header
        MapRecipientData(recipients, documentHeaderModel);

        // Map data from document_entities3 list
        if (documentEntities3 != null)
        {
            MapAdditionalEntities(recipients, documentEntities3);
        }

        // The result is never null. When nothing qualifies, it is an empty array.
        return recipients.ToArray();
    }

    /// <summary>
    /// Processes payment data and creates recipients from payments where EntityId != PayerEntityId.
    /// </summary>
    private async Task ProcessPayments(List<Podmiot3> recipients, DocumentHeaderModel? documentHeaderModel, List<DocumentPaymentModel>? documentPayments)
    {
        // A null header disables payment processing entirely, because the skip rule needs
        // PayerEntityId.
        if (documentPayments == null || !documentPayments.Any() || documentHeaderModel == null)
            return;

        foreach (var payment in documentPayments)
        {
            // Create recipients only when EntityId != PayerEntityId (if they are different)
            if (ShouldSkipPayment(documentHeaderModel, payment, recipients))
                continue;

            // One query runs per payment that is not skipped. No row comes back when the
            // contractor is missing, so that payment adds nothing. Any returned row is added as a
            // separate entry.
            var contractorsInPayment = await GetContractorDataAsync(payment.EntityId);
            MapContractorsData(recipients, contractorsInPayment);
        }
    }

    /// <summary>
    /// Determines if a payment should be skipped.
    /// </summary>
    private static bool ShouldSkipPayment(DocumentHeaderModel documentHeaderModel, DocumentPaymentModel payment, List<Podmiot3> recipients)
    {
        // Skip if EntityId equals PayerEntityId (recipient is not needed)
        if (documentHeaderModel.PayerEntityId == payment.EntityId)
            return true;

        // Skip if entity type is not Contractor
        if (payment.EntityType != 1)
            return true;

        // Skip if recipient already exists
        return recipients.Exists(r => r.Podmiot3Numerklienta == payment.EntityId.ToString());
    }

    /// <summary>
    /// Maps contractor data and adds to recipients list.
    /// </summary>
    private static void MapContractorsData(List<Podmiot3> recipients, IEnumerable<ContractorModel> contractors)
    {
        foreach (var contractor in contractors)
        {
            var contractorFromPayment = CreateRecipientFromContractor(contractor);
            MapContractorName(contractorFromPayment, contractor);
            TaxIdentificationMapper.MapTaxIdentification(
                contractorFromPayment.DaneIdentyfikacyjne,
                contractor.TaxId,
                contractor.TaxIdCountry);
            MapContractorAddress(contractorFromPayment, contractor);
            MapEoriIfPresent(contractorFromPayment, contractor);
            recipients.Add(contractorFromPayment);
        }
    }

    /// <summary>
    /// Creates a new Podmiot3 with payer role from contractor model.
    /// </summary>
    private static Podmiot3 CreateRecipientFromContractor(ContractorModel contractor)
    {
        // Numerklienta holds the contractor id as text, and ShouldSkipPayment relies on that
        // format to detect duplicates.
        return new Podmiot3
        {
            Podmiot3Numerklienta = contractor.ContractorId.ToString(),
            Podmiot3Rola = TRolaPodmiotu3.Item6,
            DaneIdentyfikacyjne = new DaneIdentyfikacyjnePodmiot3()
        };
    }

    /// <summary>
    /// Maps contractor name from Name1, Name2, and Name3.
    /// </summary>
    private static void MapContractorName(Podmiot3 recipient, ContractorModel contractor)
    {
        var name = BuildContractorName(contractor);

        // The name is set only when the joined result is non-empty. All-empty parts therefore
        // leave Nazwa unset rather than an empty string.
        if (!string.IsNullOrEmpty(name))
        {
            recipient.DaneIdentyfikacyjne.Nazwa = name;
        }
    }

    /// <summary>
    /// Builds contractor name from name parts.
    /// </summary>
    private static string? BuildContractorName(ContractorModel contractor)
    {
        return EntityMappingHelpers.JoinNamePartsAndTruncate(contractor.Name1, contractor.Name2, contractor.Name3);
    }

    /// <summary>
    /// Maps contractor address.
    /// </summary>
    private static void MapContractorAddress(Podmiot3 recipient, ContractorModel contractor)
    {
        // A fresh Adres is assigned first so that MapContractorAddressFields can write into it
        // without null checks.
        recipient.Adres = new Adres();

        // The address country code is taken from the contractor's tax ID country, because no
        // separate address country is read by the query.
        var taxIdCountry = contractor.TaxIdCountry;
        EntityMappingHelpers.MapAddressCountryCode(recipient.Adres, taxIdCountry);
        MapContractorAddressFields(recipient, contractor);

        // If address is empty (doesn't contain AT LEAST ONE information - e.g., only KodKraju but no other address fields), set to null
        if (!InvoiceDataMapper.HasAnyAddressField(recipient.Adres))
        {
            recipient.Adres = null;
        }
    }

    /// <summary>
    /// Maps contractor address fields.
    /// </summary>
    private static void MapContractorAddressFields(Podmiot3 recipient, ContractorModel contractor)
    {
        // Each field is set only when it is non-empty, so empty database values leave the property
        // unset. This matters for HasAnyAddressField.
        if (!string.IsNullOrEmpty(contractor.Voivodeship))
        {
            recipient.Adres.Wojewodztwo = contractor.Voivodeship;
        }

        if (!string.IsNullOrEmpty(contractor.County))
        {
            recipient.Adres.Powiat = contractor.County;
        }

        if (!string.IsNullOrEmpty(contractor.Municipality))
        {
            recipient.Adres.Gmina = contractor.Municipality;
        }

        if (!string.IsNullOrEmpty(contractor.Street))
        {
            recipient.Adres.Ulica = contractor.Street;
        }

        if (!string.IsNullOrEmpty(contractor.HouseNumber))
        {
            recipient.Adres.NrDomu = contractor.HouseNumber;
        }

        if (!string.IsNullOrEmpty(contractor.ApartmentNumber))
        {
            recipient.Adres.NrLokalu = contractor.ApartmentNumber;
        }

        if (!string.IsNullOrEmpty(contractor.City))
        {
            recipient.Adres.Miejscowosc = contractor.City;
        }

        if (!string.IsNullOrEmpty(contractor.PostalCode))
        {
            recipient.Adres.KodPocztowy = contractor.PostalCode;
        }

        if (!string.IsNullOrEmpty(contractor.PostOffice))
        {
            recipient.Adres.Poczta = contractor.PostOffice;
        }

        if (!string.IsNullOrEmpty(contractor.GLN))
        {
            recipient.Adres.GLN = contractor.GLN;
        }
    }

    /// <summary>
    /// Maps EORI if present.
    /// </summary>
    private static void MapEoriIfPresent(Podmiot3 recipient, ContractorModel contractor)
    {
        if (!string.IsNullOrEmpty(contractor.EORI))
        {
            recipient.EORI = contractor.EORI;
        }
    }

    /// <summary>
    /// Maps data from document header Recipient* fields to Podmiot3 with recipient role.
    /// Creates Podmiot3 based on Recipient* fields from header (not from payments).
    /// </summary>
    private static void MapRecipientData(List<Podmiot3> recipients, DocumentHeaderModel? documentHeaderModel)
    {
        if (documentHeaderModel == null)
            return;

        // Create recipient entity only when it differs from the payer and is a contractor
        if (!ShouldCreateRecipient(documentHeaderModel))
            return;

        var recipient = CreateRecipientFromHeader();
        MapRecipientName(recipient, documentHeaderModel);

        // Check if Payer and Recipient are the same - if so, add InternalId
        if (KSeFDbInvoiceHandler.RemoveWhitespacesAndHyphens(documentHeaderModel.RecipientTaxId) == KSeFDbInvoiceHandler.RemoveWhitespacesAndHyphens(documentHeaderModel.PayerTaxId) &&
            documentHeaderModel.RecipientTaxIdCountryCode == documentHeaderModel.PayerTaxIdCountryCode &&
            !string.IsNullOrEmpty(documentHeaderModel.RecipientInternalId))
        {
            // Payer and Recipient are the same - add InternalId
            TaxIdentificationMapper.MapTaxIdentification(
                recipient.DaneIdentyfikacyjne,
                documentHeaderModel.RecipientInternalId,
                documentHeaderModel.RecipientTaxIdCountryCode,
                Entity3IdentifierType.InternalId);
        }
        else
        {
            // Payer and Recipient are different - map NIP normally
            TaxIdentificationMapper.MapTaxIdentification(
                recipient.DaneIdentyfikacyjne,
                documentHeaderModel.RecipientTaxId,
                documentHeaderModel.RecipientTaxIdCountryCode);
        }

        MapRecipientAddress(recipient, documentHeaderModel);

        recipients.Add(recipient);
    }

    /// <summary>
    /// Determines if a recipient should be created based on header fields.
    /// </summary>
    private static bool ShouldCreateRecipient(DocumentHeaderModel documentHeaderModel)
    {
        // A recipient is created only when its EntityType is 1 and it differs from the payer by id
        // or by type. If the id matches but the type differs, it still counts as a different
        // party.
        return (documentHeaderModel.PayerEntityId != documentHeaderModel.RecipientEntityId
            || documentHeaderModel.PayerEntityType != documentHeaderModel.RecipientEntityType)
            && documentHeaderModel.RecipientEntityType == 1;
    }

    /// <summary>
    /// Creates a new Podmiot3 for recipient role from header data.
    /// </summary>
    private static Podmiot3 CreateRecipientFromHeader()
    {
        return new Podmiot3
        {
            Podmiot3Rola = TRolaPodmiotu3.Item2,
            DaneIdentyfikacyjne = new DaneIdentyfikacyjnePodmiot3()
        };
    }

    /// <summary>
    /// Maps recipient name from Recipient1, Recipient2, and Recipient3.
    /// </summary>
    private static void MapRecipientName(Podmiot3 recipient, DocumentHeaderModel documentHeaderModel)
    {
        var name = BuildRecipientName(documentHeaderModel);

        // The name is set only when the joined result is non-empty. All-empty parts therefore
        // leave Nazwa unset.
        if (!string.IsNullOrEmpty(name))
        {
            recipient.DaneIdentyfikacyjne.Nazwa = name;
        }
    }


    /// <summary>
    /// Builds recipient name from name parts.
    /// </summary>
    private static string? BuildRecipientName(DocumentHeaderModel documentHeaderModel)
    {
        return EntityMappingHelpers.JoinNamePartsAndTruncate(
            documentHeaderModel.RecipientName1,
            documentHeaderModel.RecipientName2,
            documentHeaderModel.RecipientName3);
    }


    /// <summary>
    /// Maps recipient address.
    /// </summary>
    private static void MapRecipientAddress(Podmiot3 recipient, DocumentHeaderModel documentHeaderModel)
    {
        // A fresh Adres is assigned first so that MapRecipientAddressFields can write into it
        // without null checks.
        recipient.Adres = new Adres();

        // The address country comes from the recipient's tax ID country code.
        var taxIdCountry = documentHeaderModel.RecipientTaxIdCountryCode;
        EntityMappingHelpers.MapAddressCountryCode(recipient.Adres, taxIdCountry);
        MapRecipientAddressFields(recipient, documentHeaderModel);

        // If address is empty (doesn't contain AT LEAST ONE information - e.g., only KodKraju but no other address fields), set to null
        if (!InvoiceDataMapper.HasAnyAddressField(recipient.Adres))
        {
            recipient.Adres = null;
        }
    }

    /// <summary>
    /// Maps recipient address fields from document header.
    /// </summary>
    private static void MapRecipientAddressFields(Podmiot3 recipient, DocumentHeaderModel documentHeaderModel)
    {
        // Each field is set only when it is non-empty, so empty header values leave the property
        // unset. This matters for HasAnyAddressField.
        if (!string.IsNullOrEmpty(documentHeaderModel.RecipientState))
        {
            recipient.Adres.Wojewodztwo = documentHeaderModel.RecipientState;
        }

        if (!string.IsNullOrEmpty(documentHeaderModel.RecipientCounty))
        {
            recipient.Adres.Powiat = documentHeaderModel.RecipientCounty;
        }

        if (!string.IsNullOrEmpty(documentHeaderModel.RecipientMunicipality))
        {
            recipient.Adres.Gmina = documentHeaderModel.RecipientMunicipality;
        }

        if (!string.IsNullOrEmpty(documentHeaderModel.RecipientStreet))
        {
            recipient.Adres.Ulica = documentHeaderModel.RecipientStreet;
        }

        if (!string.IsNullOrEmpty(documentHeaderModel.RecipientHouseNumber))
        {
            recipient.Adres.NrDomu = documentHeaderModel.RecipientHouseNumber;
        }

        if (!string.IsNullOrEmpty(documentHeaderModel.RecipientApartmentNumber))
        {
            recipient.Adres.NrLokalu = documentHeaderModel.RecipientApartmentNumber;
        }

        if (!string.IsNullOrEmpty(documentHeaderModel.RecipientCity))
        {
            recipient.Adres.Miejscowosc = documentHeaderModel.RecipientCity;
        }

        if (!string.IsNullOrEmpty(documentHeaderModel.RecipientPostalCode))
        {
            recipient.Adres.KodPocztowy = documentHeaderModel.RecipientPostalCode;
        }

        if (!string.IsNullOrEmpty(documentHeaderModel.RecipientPostOffice))
        {
            recipient.Adres.Poczta = documentHeaderModel.RecipientPostOffice;
        }

        if (!string.IsNullOrEmpty(documentHeaderModel.RecipientGLN))
        {
            recipient.Adres.GLN = documentHeaderModel.RecipientGLN;
        }
    }

    /// <summary>
    /// Maps phone and email for recipient entity.
    /// </summary>
    private static void MapRecipientPhoneAndEmail(Podmiot3 recipient, DocumentHeaderModel documentHeaderModel)
    {
        // The phone is truncated before it is stored. Only a single phone is kept.
        if (!string.IsNullOrEmpty(documentHeaderModel.RecipientPhone))
        {
            recipient.Telefon = new[]
            {
                EntityMappingHelpers.TruncatePhoneNumber(documentHeaderModel.RecipientPhone)
            };
        }

        if (!string.IsNullOrEmpty(documentHeaderModel.RecipientEmail))
        {
            recipient.Email = documentHeaderModel.RecipientEmail;
        }
    }

    /// <summary>
    /// Maps contact data (DaneKontaktowe) for recipient entity.
    /// </summary>
    private static void MapRecipientContactData(Podmiot3 recipient)
    {
        var telefonValue = GetFirstTelefonValue(recipient.Telefon);
        var emailValue = GetEmailValue(recipient.Email);

        // DaneKontaktowe is created only when at least one value is non-empty. It always holds
        // exactly one entry.
        if (!string.IsNullOrEmpty(emailValue) || !string.IsNullOrEmpty(telefonValue))
        {
            recipient.DaneKontaktowe = new[]
            {
                new DaneKontaktowe
                {
                    Email = emailValue,
                    Telefon = telefonValue
                }
            };
        }
    }

    /// <summary>
    /// Gets first telefon value from array.
    /// </summary>
    private static string? GetFirstTelefonValue(string?[]? telefonArray)
    {
        // This returns null for a null or empty array. Only the first element is used, and it is
        // truncated again here.
        if (telefonArray == null || telefonArray.Length == 0)
            return null;

        var firstTelefon = telefonArray[0];

        var telefonWithValidLength = EntityMappingHelpers.TruncatePhoneNumber(firstTelefon);
        // An empty result after truncation is returned as null, so callers only have to test for
        // null.
        return !string.IsNullOrEmpty(telefonWithValidLength) ? telefonWithValidLength : null;
    }

    /// <summary>
    /// Gets email value.
    /// </summary>
    private static string? GetEmailValue(string? email)
    {
        // Normalises an empty email to null.
        return !string.IsNullOrEmpty(email) ? email : null;
    }

    /// <summary>
    /// Gets contractor data by ContractorId.
    /// </summary>
    private async Task<IEnumerable<ContractorModel>> GetContractorDataAsync(int contractorId)
    {
        using var cnn = _dbConnectionFactory.CreateCompanyConnection();

        var sql = @"select 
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
            from cdn.kontrahenci where knt_kntid = @contractorId";

        // The id is passed as a Dapper parameter rather than concatenated into the SQL text. The
        // connection is disposed when the method returns, after the await completes.
        var result = await cnn.QueryAsync<ContractorModel>(sql, new { contractorId });
        return result;
    }

    /// <summary>
    /// Maps data from document_entities3 list to Podmiot3 entries.
    /// </summary>
    private static void MapAdditionalEntities(List<Podmiot3> recipients, List<DocumentEntity3Model> documentEntities3)
    {
        // Every stored entity is added without filtering or checking for duplicates.
        foreach (var entity3 in documentEntities3)
        {
            var podmiot3 = CreateAdditionalPodmiot3FromEntity3(entity3);
            recipients.Add(podmiot3);
        }
    }

    /// <summary>
    /// Maps additional entity data.
    /// </summary>
    private static Podmiot3 CreateAdditionalPodmiot3FromEntity3(DocumentEntity3Model entity3)
    {
        var podmiot3 = new Podmiot3
        {
            DaneIdentyfikacyjne = new DaneIdentyfikacyjnePodmiot3()
        };

        // Role 255 is handled before the general branch: it is stored outside the one-based enum
        // range, so subtracting 1 would yield an undefined TRolaPodmiotu3 value. For other roles,
        // a stored 1 becomes enum value 0, and a stored 0 would become -1, which the cast does not
        // reject.
        if (entity3.EntityRole == 255)
        {
            // Virtual role 255 - "Inny" with description
            podmiot3.Podmiot3RolaInna = 1;
            podmiot3.Podmiot3OpisRoli = entity3.RoleDescription;
        }
        else
        {
            // Stored role values are one-based, TRolaPodmiotu3 is zero-based
            podmiot3.Podmiot3Rola = (TRolaPodmiotu3)(entity3.EntityRole - 1);
        }

        TaxIdentificationMapper.MapTaxIdentification(
            podmiot3.DaneIdentyfikacyjne,
            entity3.TaxId,
            entity3.TaxIdCountry,
            entity3.IdentifierType.HasValue ? (Entity3IdentifierType?)entity3.IdentifierType.Value : null);

        if (!string.IsNullOrEmpty(entity3.Name))
        {
            podmiot3.DaneIdentyfikacyjne.Nazwa = entity3.Name;
        }

        // Share (UdzialWPodmiocie) - only send if > 0
        if (entity3.Share > 0)
        {
            podmiot3.Podmiot3Udzial = entity3.Share;
        }

        // Numerklienta is only set when ClientNumber is non-empty. Additional entities therefore
        // carry no numeric contractor id.
        if (!string.IsNullOrEmpty(entity3.ClientNumber))
        {
            podmiot3.Podmiot3Numerklienta = entity3.ClientNumber;
        }

        if (!string.IsNullOrEmpty(entity3.EORI))
        {
            podmiot3.EORI = entity3.EORI;
        }

        // An address is built only from the full address text. Without it, neither the country
        // code nor the GLN is written, even when ContractorGLN is present.
        if (!string.IsNullOrEmpty(entity3.Address))
        {
            podmiot3.Adres = new Adres
            {
                PelnyAdres = entity3.Address
            };

            EntityMappingHelpers.MapAddressCountryCode(podmiot3.Adres, entity3.TaxIdCountry);

            // Add GLN if present
            if (!string.IsNullOrEmpty(entity3.ContractorGLN))
            {
                podmiot3.Adres.GLN = entity3.ContractorGLN;
            }
        }

        return podmiot3;
    }
}
