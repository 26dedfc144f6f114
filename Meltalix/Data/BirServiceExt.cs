/*
 * Maps a company record from the BIR service, of type DanePodmiotu, onto the program's contractor
 * item. It reads the address and contact fields from the nested Dane object and the administrative
 * units and tax numbers from the record itself. There is one extension method and it holds no
 * state.
 */
using BIRService.Models;
using Common.Enums;
using Common.FK.Items;
using MeltalixOCR;
using MeltalixOCR.DaneFaktury;
using Meltalix.Data.Events;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.Data.Properties;
using Meltalix.DB.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Meltalix.Data
{
    public static class BirServiceExt
    {
        /// <summary>
        /// The NIP is copied into both NIP and Akronim, so the contractor's short code starts out
        /// as its tax number. IsoCode is always "PL", whatever the record contains.
        /// </summary>
        public static IKontrahentItem ToKontrahentItem(this DanePodmiotu p)
        {
            return new Meltalix.Data.Items.KontrahentItem()
            {
                Gmina = p.Gmina,
                KodPocztowy = p.Dane.KodPocztowyKreska,
                NrDomu = p.Dane.NrDomu,
                Miejscowosc = p.Miejscowosc,
                Powiat = p.Powiat,
                Ulica = p.Dane.Ulica,
                Wojewodztwo = p.Wojewodztwo,
                NIP = p.Nip,
                Akronim = p.Nip,
                Email = p.Dane.Email,
                NrLokalu = p.Dane.NrLokalu,
                Regon = p.Regon,
                StronaWWW = p.Dane.StronaWWW,
                Poczta = p.Dane.Poczta,
                Telefon = p.Dane.Telefon,
                IsoCode = $"PL"
            };
        }
    }
}
