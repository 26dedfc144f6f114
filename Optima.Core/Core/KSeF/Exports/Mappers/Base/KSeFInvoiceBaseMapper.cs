/*
 * Base class for KSeF invoice mappers, providing two static helpers: one builds the fixed document
 * header and the other builds the footer. The header's form code, schema version and variant are
 * constants, and its creation time is taken from the clock on each call. The footer copies
 * registry numbers only when the company values are non-empty, and it adds one information entry
 * only when custom footer text exists.
 */
using KSeFConnector.Entity.Faktura.Base;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models;
using System;

namespace Optima.Core.KSeF.Exports.Mappers.Base
{
    public abstract class KSeFInvoiceBaseMapper
    {
        protected static Naglowek MapHeader()
        {
            return new Naglowek()
            {
                KodFormularza = new NaglowekKodFormularza
                {
                    KodSystemowy = "FA (3)", WersjaSchemy = "1-0E"
                },
                WariantFormularza = 3,
                DataWytworzeniaFa = DateTime.Now,
                NazwaSystemuERP = "Dalnerix ERP Optima"
            };
        }

        protected static Stopka MapFooter(CompanyDataModel companyData = null)
        {         
            var stopka = new Stopka();

            // Without company data the footer gets only an empty information array, and Rejestry
            // is left unset.
            if (companyData == null)
            {
                stopka.Informacje = Array.Empty<StopkaInformacje>();
                return stopka;
            }

            var rejestry = new StopkaRejestry();

            if (!String.IsNullOrEmpty(companyData.BDO))
            {
                rejestry.StopkaBDO = companyData.BDO;
            }

            if (!String.IsNullOrEmpty(companyData.REGON))
            {
                rejestry.StopkaREGON = companyData.REGON;
            }

            if (!String.IsNullOrEmpty(companyData.KRSNumber))
            {
                rejestry.StopkaKRS = companyData.KRSNumber;
            }

            // Once company data is present, exactly one registry entry is always added, even when
            // BDO, REGON and KRS are all empty and the entry carries no values.
            stopka.Rejestry = new[] { rejestry };

            if (!String.IsNullOrEmpty(companyData.CustomFooter))
            {
                stopka.Informacje = new[]
                {
                    new StopkaInformacje
                    {
                        StopkaFaktury = companyData.CustomFooter
                    }
                };
            }
            else
            {
                // An empty array rather than null, matching the no-company branch above.
                stopka.Informacje = Array.Empty<StopkaInformacje>();
            }

            return stopka;
        }
    }
}
