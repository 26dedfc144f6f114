/*
 * Converts a document's optional additional values into a KSeF transaction-conditions object for
 * invoice export. The public entry point creates one conditions object and hands it to a series of
 * private mappers. Each mapper fills only its own properties, so a missing or blank source field
 * leaves the target property unset rather than written as empty. Transports go through a nested
 * chain covering dates, sender and recipient addresses, transport type, carrier, cargo and
 * intermediate stops, and every address passes through MapAddress. Integer type codes and string
 * currency and country codes become connector enums, and an unrecognized value throws
 * ArgumentOutOfRangeException, which abandons the whole mapping. The class has no fields, so calls
 * share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.InvoiceDataMapperHelpers;

public class AdditionalValuesTransactionConditionsMapper
{
    public KSeFConnector.Entity.Faktura.Base.FAWarunkiTransakcji? MapTransactionConditions(DocumentKsefAdditionalValuesRoot? additionalValues)
    {
        // A null source yields null. Any non-null source yields a conditions object, even if no
        // mapper sets anything on it.
        if (additionalValues == null)
        {
            return null;
        }

        var transactionConditions = new KSeFConnector.Entity.Faktura.Base.FAWarunkiTransakcji();

        // Each mapper writes to separate properties, so their order does not change the result.
        // Only the mappers that can throw (exchange rate, transport and cargo types, addresses)
        // decide whether a result is returned at all.
        MapContracts(additionalValues, transactionConditions);
        MapOrders(additionalValues, transactionConditions);
        MapBatchNumbers(additionalValues, transactionConditions);
        MapDeliveryTerms(additionalValues, transactionConditions);
        MapContractualExchangeRate(additionalValues, transactionConditions);
        MapIntermediaryEntity(additionalValues, transactionConditions);
        MapTransports(additionalValues, transactionConditions);

        return transactionConditions;
    }

    private void MapContracts(DocumentKsefAdditionalValuesRoot documentValues, KSeFConnector.Entity.Faktura.Base.FAWarunkiTransakcji warunkiTransakcji)
    {
        // The null-conditional comparison is false for a null list as well as an empty one, so
        // Umowy stays unset in both cases.
        if (documentValues.Contracts?.Count > 0)
        {
            warunkiTransakcji.Umowy = documentValues.Contracts
                .Select(c =>
                {
                    // Every source contract produces an element, even when both its date and
                    // number are missing, so the array length always matches Contracts.Count.
                    var contract = new KSeFConnector.Entity.Faktura.Base.FAWarunkiTransakcjiUmowy();
                    if (c.ContractDate.HasValue)
                    {
                        contract.WarunkiTransakcjiDataUmowy = c.ContractDate;
                    }
                    if (!string.IsNullOrWhiteSpace(c.ContractNumber))
                    {
                        contract.WarunkiTransakcjiNrUmowy = c.ContractNumber;
                    }
                    return contract;
                })
                .ToArray();
        }
    }

    private void MapOrders(DocumentKsefAdditionalValuesRoot documentValues, KSeFConnector.Entity.Faktura.Base.FAWarunkiTransakcji warunkiTransakcji)
    {
        // Same pattern as contracts: a null or empty Orders list leaves Zamowienia unset, and each
        // order yields one element whether or not its fields are filled.
        if (documentValues.Orders?.Count > 0)
        {
            warunkiTransakcji.Zamowienia = documentValues.Orders
                .Select(o =>
                {
                    var order = new KSeFConnector.Entity.Faktura.Base.FAWarunkiTransakcjiZamowienia();
                    if (o.OrderDate.HasValue)
                    {
                        order.WarunkiTransakcjiDataZamowienia = o.OrderDate;
                    }
                    if (!string.IsNullOrWhiteSpace(o.OrderNumber))
                    {
                        order.WarunkiTransakcjiNrZamowienia = o.OrderNumber;
                    }
                    return order;
                })
                .ToArray();
        }
    }

    private void MapBatchNumbers(DocumentKsefAdditionalValuesRoot documentValues, KSeFConnector.Entity.Faktura.Base.FAWarunkiTransakcji warunkiTransakcji)
    {
        if (documentValues.BatchNumbers?.Count > 0)
        {
            // Blank entries are dropped before assignment. For example, ["A1", " ", ""] becomes
            // ["A1"].
            string[] validBatchNumbers = documentValues.BatchNumbers
                .Where(bn => !string.IsNullOrWhiteSpace(bn))
                .ToArray();

            // If filtering leaves nothing, for example [" "], the property stays unset instead of
            // receiving an empty array.
            if (validBatchNumbers.Length > 0)
            {
                warunkiTransakcji.WarunkiTransakcjiNrPartiiTowaru = validBatchNumbers;
            }
        }
    }

    private void MapDeliveryTerms(DocumentKsefAdditionalValuesRoot documentValues, KSeFConnector.Entity.Faktura.Base.FAWarunkiTransakcji warunkiTransakcji)
    {
        // Whitespace-only delivery terms count as absent and are not copied.
        if (!string.IsNullOrWhiteSpace(documentValues.DeliveryTerms))
        {
            warunkiTransakcji.WarunkiTransakcjiWarunkiDostawy = documentValues.DeliveryTerms;
        }
    }

    private void MapContractualExchangeRate(DocumentKsefAdditionalValuesRoot documentValues, KSeFConnector.Entity.Faktura.Base.FAWarunkiTransakcji warunkiTransakcji)
    {
        // All three conditions must hold: a rate is present, it is strictly positive, and a
        // currency string is given. A rate of 0 or a missing currency skips the contractual rate
        // entirely, so neither field is set.
        if (documentValues.ContractualExchangeRate?.ExchangeRate != null && 
            documentValues.ContractualExchangeRate.ExchangeRate > 0 &&
            !string.IsNullOrWhiteSpace(documentValues.ContractualExchangeRate.Currency))
        {
            // The rate is written before the currency is parsed. If parsing then throws, the
            // exception escapes MapTransactionConditions, so the half-filled object is never
            // returned.
            warunkiTransakcji.WarunkiTransakcjiKursUmowny = documentValues.ContractualExchangeRate.ExchangeRate.Value;
            // Parsing ignores case, so the currency string only has to match a TKodWaluty member
            // name apart from letter case.
            if (Enum.TryParse<KSeFConnector.Entity.Enums.TKodWaluty>(documentValues.ContractualExchangeRate.Currency, true, out var currency))
            {
                warunkiTransakcji.WarunkiTransakcjiWalutaUmowna = currency;
            }
            else
            {
                throw new ArgumentOutOfRangeException("additionalAdditionalValues", documentValues.ContractualExchangeRate.Currency, "Invalid value for Currency");
            }
        }
    }

    private void MapIntermediaryEntity(DocumentKsefAdditionalValuesRoot documentValues, KSeFConnector.Entity.Faktura.Base.FAWarunkiTransakcji warunkiTransakcji)
    {
        // Any positive value, such as 3, becomes the flag 1. Null, zero and negative values leave
        // the property unset.
        if (documentValues.IntermediaryEntity.HasValue && documentValues.IntermediaryEntity > 0)
        {
            warunkiTransakcji.PodmiotPosredniczacy = (sbyte?)1;
        }
    }

    private void MapTransports(DocumentKsefAdditionalValuesRoot documentValues, KSeFConnector.Entity.Faktura.Base.FAWarunkiTransakcji warunkiTransakcji)
    {
        if (documentValues.Transports?.Count > 0)
        {
            // Null transports come back as null from MapDocumentKsefValuesTransport and are
            // filtered out. If every entry is null, Transport is set to an empty array rather than
            // left unset.
            warunkiTransakcji.Transport = documentValues.Transports
                .Select(MapDocumentKsefValuesTransport)
                .Where(t => t != null)
                .ToArray();
        }
    }

    /// <summary>
    /// Returns null only for a null input. Otherwise it returns a transport object whose optional
    /// fields are copied only when present, with blank strings treated as absent.
    /// </summary>
    private KSeFConnector.Entity.Faktura.Base.FAWarunkiTransakcjiTransport? MapDocumentKsefValuesTransport(DocumentKsefValuesTransport? documentKsefValuesTransport)
    {
        if (documentKsefValuesTransport == null)
        {
            return null;
        }

        var result = new KSeFConnector.Entity.Faktura.Base.FAWarunkiTransakcjiTransport();
        if (!string.IsNullOrWhiteSpace(documentKsefValuesTransport.TransportOrderNumber))
        {
            result.WarunkiTransakcjiNrZleceniaTransportu = documentKsefValuesTransport.TransportOrderNumber;
        }
        if (documentKsefValuesTransport.TransportStartDateTime.HasValue)
        {
            result.WarunkiTransakcjiDataGodzRozpTransportu = documentKsefValuesTransport.TransportStartDateTime;
        }
        if (documentKsefValuesTransport.TransportEndDateTime.HasValue)
        {
            result.WarunkiTransakcjiDataGodzZakTransportu = documentKsefValuesTransport.TransportEndDateTime;
        }

        // MapAddress returns null when an address has no country code, no address text and no GLN,
        // so such sender or recipient addresses are omitted rather than emitted empty.
        var shippedFrom = MapAddress(documentKsefValuesTransport.ShipmentFrom);
        if (shippedFrom != null)
        {
            result.WysylkaZ = shippedFrom;
        }

        var shippedTo = MapAddress(documentKsefValuesTransport.ShipmentTo);
        if (shippedTo != null)
        {
            result.WysylkaDo = shippedTo;
        }

        // These helpers write directly onto result, not into a return value. Each one leaves its
        // properties untouched when its source is null.
        MapTransportType(documentKsefValuesTransport.TransportType, result);
        MapCarrier(documentKsefValuesTransport.Carrier, result);
        MapCargo(documentKsefValuesTransport.Cargo, result);
        MapShipmentVia(documentKsefValuesTransport.ShipmentVia, result);

        return result;
    }

    private void MapTransportType(DocumentKsefValuesTransportType transportType, KSeFConnector.Entity.Faktura.Base.FAWarunkiTransakcjiTransport results)
    {
        if (transportType.TransportType == null)
        {
            return;
        }

        // Code 0 means "other transport": the other-transport flag is set to 1 and an optional
        // free-text description is added, while the transport-kind enum stays unset.
        if (transportType.TransportType == 0)
        {
            results.WarunkiTransakcjiTransportInny = (sbyte?)1;
            if (!string.IsNullOrWhiteSpace(transportType.OtherTransportDescription))
            {
                results.WarunkiTransakcjiOpisInnegoTransportu = transportType.OtherTransportDescription;
            }
        }
        else
        {
            // Each nonzero code is compared with the integer value of a KsefTransportType member
            // and translated to the matching TRodzajTransportu member. For example, a code equal
            // to (int)KsefTransportType.Road yields Drogowy. Any other code throws.
            results.WarunkiTransakcjiRodzajTransportu = transportType.TransportType switch
            {
                (int)KsefTransportType.Sea => KSeFConnector.Entity.Enums.TRodzajTransportu.Morski,
                (int)KsefTransportType.Rail => KSeFConnector.Entity.Enums.TRodzajTransportu.Kolejowy,
                (int)KsefTransportType.Road => KSeFConnector.Entity.Enums.TRodzajTransportu.Drogowy,
                (int)KsefTransportType.Air => KSeFConnector.Entity.Enums.TRodzajTransportu.Lotniczy,
                (int)KsefTransportType.PostalShipment => KSeFConnector.Entity.Enums.TRodzajTransportu.PrzesyłkaPocztowa,
                (int)KsefTransportType.FixedTransportInstallations => KSeFConnector.Entity.Enums.TRodzajTransportu.InstalacjeStałetransportowe,
                (int)KsefTransportType.InlandWaterway => KSeFConnector.Entity.Enums.TRodzajTransportu.ŻeglugaŚródlądowa,
                _ => throw new ArgumentOutOfRangeException(nameof(transportType), transportType.TransportType,
                    "Invalid value for TransportType")
            };
        }
    }

    /// <summary>
    /// A thin wrapper: it skips a null carrier, otherwise delegates to the single-argument overload
    /// and assigns the result only when that overload decides the carrier is worth emitting.
    /// </summary>
    private void MapCarrier(DocumentKsefValuesCarrier? carrier, KSeFConnector.Entity.Faktura.Base.FAWarunkiTransakcjiTransport results)
    {
        if (carrier == null)
        {
            return;
        }

        var carrierResult = MapCarrier(carrier);
        if (carrierResult != null)
        {
            results.Przewoznik = carrierResult;
        }
    }

    private void MapCargo(DocumentKsefValuesCargo? cargo, KSeFConnector.Entity.Faktura.Base.FAWarunkiTransakcjiTransport results)
    {
        if (cargo == null)
        {
            return;
        }

        // The cargo type and the packaging unit are independent, so a packaging unit is still
        // copied when CargoType is null.
        MapCargoType(cargo, results);

        if (!string.IsNullOrWhiteSpace(cargo.PackagingUnit))
        {
            results.WarunkiTransakcjiJednostkaOpakowania = cargo.PackagingUnit;
        }
    }

    private static void MapCargoType(DocumentKsefValuesCargo cargo, KSeFConnector.Entity.Faktura.Base.FAWarunkiTransakcjiTransport results)
    {
        if (cargo.CargoType == null)
        {
            return;
        }

        // Mirrors the transport-type handling: 0 sets the other-cargo flag and an optional
        // description, and OpisLadunku stays unset.
        if (cargo.CargoType == 0)
        {
            results.WarunkiTransakcjiLadunekInny = (sbyte?)1;
            if (!string.IsNullOrWhiteSpace(cargo.OtherCargoDescription))
            {
                results.WarunkiTransakcjiOpisInnegoLadunku = cargo.OtherCargoDescription;
            }
        }
        else
        {
            // Each nonzero code is matched against a KsefCargoType member's integer value and
            // becomes the corresponding TLadunek member. Unlisted codes throw, naming the cargo
            // argument.
            results.WarunkiTransakcjiOpisLadunku = cargo.CargoType switch
            {
                (int)KsefCargoType.Drum => KSeFConnector.Entity.Enums.TLadunek.Beczka,
                (int)KsefCargoType.Barrel => KSeFConnector.Entity.Enums.TLadunek.Bania,
                (int)KsefCargoType.Cylinder => KSeFConnector.Entity.Enums.TLadunek.Butla,
                (int)KsefCargoType.Carton => KSeFConnector.Entity.Enums.TLadunek.Karton,
                (int)KsefCargoType.Canister => KSeFConnector.Entity.Enums.TLadunek.Kanister,
                (int)KsefCargoType.Cage => KSeFConnector.Entity.Enums.TLadunek.Klatka,
                (int)KsefCargoType.Container => KSeFConnector.Entity.Enums.TLadunek.Kontener,
                (int)KsefCargoType.Basket => KSeFConnector.Entity.Enums.TLadunek.Kosz,
                (int)KsefCargoType.Crate => KSeFConnector.Entity.Enums.TLadunek.Krata,
                (int)KsefCargoType.CollectivePackaging => KSeFConnector.Entity.Enums.TLadunek.OpakowanieZbiorcze,
                (int)KsefCargoType.Parcel => KSeFConnector.Entity.Enums.TLadunek.Paczka,
                (int)KsefCargoType.Package => KSeFConnector.Entity.Enums.TLadunek.Pakiet,
                (int)KsefCargoType.Pallet => KSeFConnector.Entity.Enums.TLadunek.Paleta,
                (int)KsefCargoType.Tank => KSeFConnector.Entity.Enums.TLadunek.Tank,
                (int)KsefCargoType.BulkContainerSolid => KSeFConnector.Entity.Enums.TLadunek.WorekMasowyStały,
                (int)KsefCargoType.BulkContainerLiquid => KSeFConnector.Entity.Enums.TLadunek.WorekMasowyCiekły,
                (int)KsefCargoType.Box => KSeFConnector.Entity.Enums.TLadunek.Skrzynia,
                (int)KsefCargoType.Can => KSeFConnector.Entity.Enums.TLadunek.Puszka,
                (int)KsefCargoType.Chest => KSeFConnector.Entity.Enums.TLadunek.KontenerKontener,
                (int)KsefCargoType.Sack => KSeFConnector.Entity.Enums.TLadunek.Worek,
                _ => throw new ArgumentOutOfRangeException(nameof(cargo), cargo.CargoType, "Invalid value for CargoType")
            };
        }
    }

    private void MapShipmentVia(List<DocumentKsefValuesAddress>? shipmentVia, KSeFConnector.Entity.Faktura.Base.FAWarunkiTransakcjiTransport results)
    {
        if (shipmentVia?.Count > 0)
        {
            // Via-addresses with no content are dropped. If all of them are dropped, WysylkaPrzez
            // still receives an empty array.
            results.WysylkaPrzez = shipmentVia
                .Select(MapAddress)
                .Where(a => a != null)
                .ToArray();
        }
    }

    private KSeFConnector.Entity.Faktura.Base.FAWarunkiTransakcjiTransportPrzewoznik? MapCarrier(DocumentKsefValuesCarrier carrierValues)
    {
        // The name is always copied, even when it is null or blank. Whether the carrier is kept is
        // decided further down.
        var carrier = new KSeFConnector.Entity.Faktura.Base.FAWarunkiTransakcjiTransportPrzewoznik
        {
            DaneIdentyfikacyjne = new KSeFConnector.Entity.Faktura.Base.DaneIdentyfikacyjnePrzewoznik
            {
                Nazwa = carrierValues.Name
            }
        };
        if (carrierValues.TaxIdentifierType != null)
        {
            // Only the four listed identifier types set an identity field. Any other numeric value
            // leaves the identity data holding just the name.
            switch ((KSeFTaxIdentifierType)carrierValues.TaxIdentifierType.Value)
            {
                case KSeFTaxIdentifierType.NoTaxIdentifier:
                    carrier.DaneIdentyfikacyjne.BrakId = true;
                    break;
                case KSeFTaxIdentifierType.Tin:
                    carrier.DaneIdentyfikacyjne.NIP = carrierValues.TaxIdentifier;
                    break;
                case KSeFTaxIdentifierType.TinUE:
                    carrier.DaneIdentyfikacyjne.NrVatUE = carrierValues.TaxIdentifier;
                    break;
                case KSeFTaxIdentifierType.OtherIdentifier:
                    carrier.DaneIdentyfikacyjne.NrID = carrierValues.TaxIdentifier;
                    break;
            }
        }

        // The address is mapped before the keep-or-drop decision, so an invalid country code
        // throws even for a carrier that would otherwise be discarded.
        var carrierAddress = MapAddress(carrierValues.Address);

        // Because && binds tighter than ||, this reads as "(no identifier type, or a blank name
        // marked as having no identifier) and no address". For example, type NoTaxIdentifier, name
        // "" and no address gives null, while type Tin with a blank name and no address is still
        // returned with its NIP.
        if ((carrierValues.TaxIdentifierType == null || string.IsNullOrWhiteSpace(carrier.DaneIdentyfikacyjne.Nazwa) && carrier.DaneIdentyfikacyjne.BrakId) && carrierAddress == null)
        {
            return null;
        }

        carrier.AdresPrzewoznika = carrierAddress;

        return carrier;
    }

    private KSeFConnector.Entity.Faktura.Base.Adres? MapAddress(DocumentKsefValuesAddress addressValues)
    {
        var parsedAddress = new KSeFConnector.Entity.Faktura.Base.Adres();

        if (!string.IsNullOrWhiteSpace(addressValues.CountryCode))
        {
            // The country code is parsed case-insensitively into TKodKraju. A non-blank code that
            // matches no member throws instead of being dropped.
            if (!Enum.TryParse<KSeFConnector.Entity.Enums.TKodKraju>(addressValues.CountryCode, true, out var countryCode))
            {
                throw new ArgumentOutOfRangeException("address", addressValues.CountryCode, "Invalid value for CountryCode");
            }
            parsedAddress.KodKraju = countryCode;
        }

        if (!string.IsNullOrWhiteSpace(addressValues.AddressLine1))
        {
            parsedAddress.PelnyAdres = addressValues.AddressLine1;
        }

        // The two address lines are joined with ", ". For example, "Main St 1" and "Apt 2" become
        // "Main St 1, Apt 2". If the first line is blank, the second line is used alone.
        if (!string.IsNullOrWhiteSpace(addressValues.AddressLine2))
        {
            if (!string.IsNullOrWhiteSpace(parsedAddress.PelnyAdres))
            {
                parsedAddress.PelnyAdres += $", {addressValues.AddressLine2}";
            }
            else
            {
                parsedAddress.PelnyAdres = addressValues.AddressLine2;
            }
        }

        if (!string.IsNullOrWhiteSpace(addressValues.GLN))
        {
            parsedAddress.GLN = addressValues.GLN;
        }

        // Checking the raw CountryCode is equivalent to checking the parsed value, since a
        // non-blank code has either been parsed or has already thrown. The address is discarded
        // only when it carries no country, no address text and no GLN.
        if (string.IsNullOrWhiteSpace(addressValues.CountryCode) && string.IsNullOrWhiteSpace(parsedAddress.PelnyAdres) && string.IsNullOrWhiteSpace(parsedAddress.GLN))
        {
            return null;
        }

        return parsedAddress;
    }
}
