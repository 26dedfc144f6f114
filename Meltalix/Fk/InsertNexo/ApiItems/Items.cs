/*
 * Data carriers for inserting VAT register documents into Nexo. These include contractor defaults,
 * accounting ids, register headers and VAT lines. Each PozycjaVatInsertNexo carries one
 * DaneSzczegolowePozycjiNexo, which holds the program object and register type. When the register
 * or transaction changes, it looks up the matching lookup list on that object to fill in defaults.
 * A register change can set the transaction, and a transaction change can set the purchase kind.
 * Neither step triggers the other, so callers chain them themselves.
 */
using Common.Enums;
using Common.FK.Items;
using Meltalix.Data;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fk.InsertNexo.ApiItems
{
    public class NexoError
    {
        public string Error { get; set; }
    }

    /// <summary>
    /// Extends a contractor with default accounting choices held as whole lookup items.
    /// KsiegowoscNexoItem, by contrast, holds only their ids.
    /// </summary>
    public class KontrahentInsertNexoItem : KontrahentItem
    {
        /// <summary>
        /// Czy określamy zapis automatyczny
        /// </summary>
        public bool AutomatycznaDekretacja { get; set; }

        public string OpisKsiegowy { get; set; } = string.Empty;

        /// <summary>
        /// Kategoria księgowa
        /// </summary>
        public ValueItem KategoriaKsiegowa { get; set; }

        /// <summary>
        /// Transakcja VAT
        /// </summary>
        public DaneClass TransakcjaVAT { get; set; }

        /// <summary>
        /// Stawka ryczałtu
        /// </summary>
        public ValueItem StawkaRyczaltu { get; set; }

        /// <summary>
        /// Rodzaj zakupu
        /// </summary>
        public DaneClass RodzajZakupu { get; set; }

        /// <summary>
        /// Rodzaj odliczenia
        /// </summary>
        public DaneClass RodzajOdliczenia { get; set; }

        /// <summary>
        /// Cel zakupu
        /// </summary>
        public ValueItem CelZakupu { get; set; }
    }

    public class CreatorResult
    {
        public string Id { get; set; }
    }

    public class FakturaCreateResponseItem
    {
        public string Id { get; set; }

        public string NumerFvat { get; set; }
    }

    /// <summary>
    /// Holds accounting selections as bare ids, where null means nothing chosen. The category and
    /// flat-rate ids are typed object, so they can hold whatever id type the lookup lists use.
    /// </summary>
    public class KsiegowoscNexoItem
    {
        public object KategoriaKsiegowaId { get; set; }

        public int? StatusKsiegowyId { get; set; }

        public int? TransakcjaVatId { get; set; }

        public object StawkaRyczaltuId { get; set; }

        public int? RodzajZakupuId { get; set; }

        public int? RodzajOdliczeniaId { get; set; }
        public int? CelZakupuId { get; set; }

        public string OpisKsiegowy { get; set; } = string.Empty;
    }

    /// <summary>
    /// A VAT line whose detail record sits in Szczegoly. Szczegoly must contain at least one item
    /// before DaneSzczegolowe or InitSzczegoly is used. After the parameterless constructor it is
    /// empty, and indexing [0] throws ArgumentOutOfRangeException.
    /// </summary>
    public class PozycjaVatInsertNexo : PozycjaVatBase
    {
        public string KategoriaOpis { get; set; } = string.Empty;
        public List<DaneSzczegolowePozycjiNexo> Szczegoly { get; set; } = new List<DaneSzczegolowePozycjiNexo>();

        public PozycjaVatInsertNexo()
        {
        }

        /// <summary>
        /// Passes the rates to the base, selects a default rate, and adds exactly one detail record
        /// bound to the program object and register type. For example, with rates named "8" and
        /// "23", IDStawkaVat becomes the ID of the "23" entry.
        /// </summary>
        public PozycjaVatInsertNexo(
          IProgramFKClass nexo,
          TypRejestru typRej,
          List<StawkaVat> stawki_vat)
          : base(stawki_vat)
        {
            this.TypRejestru = typRej;
            // If no rate is named "23", the null-conditional leaves IDStawkaVat null instead of
            // throwing.
            this.IDStawkaVat = stawki_vat.FirstOrDefault<StawkaVat>(a => a.Nazwa == "23")?.ID;
            this.Szczegoly.Add(new DaneSzczegolowePozycjiNexo(nexo, typRej));
        }

        public object KategoriaId { get; set; }

        public object StawkaRyczaltu { get; set; }

        public DaneSzczegolowePozycjiNexo DaneSzczegolowe
        {
            // Only the first detail record is exposed; any further items in Szczegoly are ignored
            // here.
            get { return this.Szczegoly[0]; }
        }

        /// <summary>
        /// The register and transaction are always overwritten. Each nullable argument is applied
        /// only when it has a value, so a null argument keeps the detail's existing value. Byte ids
        /// are widened and stored as boxed int; for example, rodzajZakId 2 yields RodzajZakupuId
        /// holding int 2, not byte 2.
        /// </summary>
        public void InitSzczegoly(
          int rejestrId,
          int transId,
          byte? rodzajZakId,
          byte? odliczeniaId,
          int? celZakupuId,
          bool? pb)
        {
            // These are plain assignments, so OnRejestrVatChange and OnTransakcjaVatChange are not
            // run and no defaults are derived from these ids.
            this.Szczegoly[0].RejestrVat = rejestrId;
            this.Szczegoly[0].TransackajaVat = transId;
            if (rodzajZakId.HasValue)
            {
                DaneSzczegolowePozycjiNexo szczegolowe = this.Szczegoly[0];
                int num = Convert.ToInt32(rodzajZakId.Value);
                szczegolowe.RodzajZakupuId = num;
            }
            if (odliczeniaId.HasValue)
            {
                DaneSzczegolowePozycjiNexo szczegolowe = this.Szczegoly[0];
                int num = Convert.ToInt32(odliczeniaId.Value);
                szczegolowe.OdliczenieId = num;
            }
            if (celZakupuId.HasValue)
            {
                DaneSzczegolowePozycjiNexo szczegolowe = this.Szczegoly[0];
                int num = Convert.ToInt32(celZakupuId.Value);
                szczegolowe.CelZakupuId = num;
            }
            // A null pb leaves ProporcjaBazowa at its current value, which starts as true.
            if (!pb.HasValue)
                return;
            this.Szczegoly[0].ProporcjaBazowa = pb.Value;
        }
    }

    /// <summary>
    /// Detail record for one VAT line. The two On*Change methods dereference nexo, so they need the
    /// constructor that supplies the program object. With the parameterless constructor nexo stays
    /// null and those calls throw NullReferenceException.
    /// </summary>
    public class DaneSzczegolowePozycjiNexo
    {
        private readonly IProgramFKClass nexo;
        private readonly TypRejestru typRejestru;
        private int transakcjaVatId;

        public string Opis { get; set; } = string.Empty;

        public bool ProporcjaBazowa { get; set; } = true;

        public DaneSzczegolowePozycjiNexo()
        {
        }

        public DaneSzczegolowePozycjiNexo(IProgramFKClass nexo, TypRejestru typRejestru)
        {
            this.nexo = nexo;
            this.typRejestru = typRejestru;
        }

        public int RejestrVat { get; set; }

        /// <summary>
        /// A plain wrapper over the field; setting it does not call OnTransakcjaVatChange.
        /// </summary>
        public int TransackajaVat
        {
            get { return this.transakcjaVatId; }
            set { this.transakcjaVatId = value; }
        }

        public DateTime MiesiacOdliczenia { get; set; }

        public object RodzajZakupuId { get; set; }

        public object OdliczenieId { get; set; }

        public object CelZakupuId { get; set; }

        /// <summary>
        /// Searches the purchase transactions when the register type is Zakupu and the sales
        /// transactions otherwise, matching on ID as int. An unknown id leaves everything
        /// unchanged. A match copies that transaction's RodzajZakupu into RodzajZakupuId as a boxed
        /// int.
        /// </summary>
        public void OnTransakcjaVatChange(int transakcjaVatId)
        {
            TransakcjaVatNexoItem transakcjaVatNexoItem = this.typRejestru != TypRejestru.Zakupu ? this.nexo.GetPropertyValue<List<TransakcjaVatNexoItem>>("TransakcjeSprzedazy").FirstOrDefault<TransakcjaVatNexoItem>((Func<TransakcjaVatNexoItem, bool>)(a => (int)a.ID == transakcjaVatId)) : this.nexo.GetPropertyValue<List<TransakcjaVatNexoItem>>("TransakcjeZakupu").FirstOrDefault<TransakcjaVatNexoItem>((Func<TransakcjaVatNexoItem, bool>)(a => (int)a.ID == transakcjaVatId));
            if (transakcjaVatNexoItem == null)
                return;
            this.RodzajZakupuId = transakcjaVatNexoItem.RodzajZakupu;
        }

        /// <summary>
        /// Uses the same purchase-or-sales choice to find the register. The register's default
        /// transaction, if any, is copied into TransackajaVat. For example, register 5 with
        /// Transakcja 3 sets TransackajaVat to 3. A missing register or a null Transakcja leaves it
        /// unchanged. RodzajZakupuId is not updated here; OnTransakcjaVatChange must be called for
        /// that.
        /// </summary>
        public void OnRejestrVatChange(int rejestrId)
        {
            RejestrVatNexoItem rejestrVatNexoItem = this.typRejestru != TypRejestru.Zakupu ? this.nexo.GetPropertyValue<List<RejestrVatNexoItem>>("RejestryVatSprzedazy").FirstOrDefault<RejestrVatNexoItem>((Func<RejestrVatNexoItem, bool>)(a => (int)a.ID == rejestrId)) : this.nexo.GetPropertyValue<List<RejestrVatNexoItem>>("RejestryVatZakupu").FirstOrDefault<RejestrVatNexoItem>((Func<RejestrVatNexoItem, bool>)(a => (int)a.ID == rejestrId));
            if (rejestrVatNexoItem == null)
                return;
            int? transakcja = rejestrVatNexoItem.Transakcja;
            if (!transakcja.HasValue)
                return;
            this.TransackajaVat = transakcja.Value;
        }
    }

    /// <summary>
    /// Register document built on RejestrVatBase with Nexo VAT lines. By default it is a simple
    /// entry that affects the VAT settlement, and it starts with an empty JPK group list and an
    /// empty accounting record.
    /// </summary>
    public class RejestrVatInsertNexoItem : RejestrVatBase<PozycjaVatInsertNexo>, IRejestrVat, IAddedObject
    {
        public DateTime? DataZakDost { get; set; }

        public DateTime? DataOtrzymania { get; set; }

        public bool CzyZapisProsty { get; set; } = true;

        public DateTime? MiesiacOdliczenia { get; set; }

        public bool WplywNaRozliczenieVat { get; set; } = true;

        public bool OdliczajVatPoZaplacie { get; set; }

        public DaneClass RodzajZakupu { get; set; }

        public DaneClass RodzajOdliczenia { get; set; }

        public TransakcjaVatNexoItem Transakcja { get; set; }

        public RejestrVatNexoItem Rejestr { get; set; }

        public DaneClass EkspoatacjaPojazdu { get; set; }

        public decimal KursWaluty { get; set; }

        public DateTime? DataKursu { get; set; }

        public ValueItem CelZakupu { get; set; }

        public ValueItem TypDokumentuJpk { get; set; }

        /// <summary>
        /// Stored as object, with a default of boxed int 0.
        /// </summary>
        public object RodzajIdentyfikatoraPodatkowegoPodmiotu { get; set; } = 0;

        public bool ProporcjaBazowa { get; set; }

        public bool NieDotyczyPaliwa { get; set; }

        public int? UjecieWKosztach { get; set; }

        public List<KodJPKVatItem> GrupyAsortymentuJpk { get; set; } = new List<KodJPKVatItem>();

        public int? RozrachunekId { get; set; }

        public KsiegowoscNexoItem Ksiegowosc { get; set; } = new KsiegowoscNexoItem();
    }

    /// <summary>
    /// Flat register form that does not derive from RejestrVatBase and so carries its own header,
    /// contractor, lines and totals. It starts with ID -1 and register type Zakupu.
    /// </summary>
    public class RejestrVatInsertNexoApiItem : IAddedObject
    {
        public int ID { get; set; } = -1;

        public TypRejestru TypRejestru { get; set; } = TypRejestru.Zakupu;

        public string NumerDokumentu { get; set; } = string.Empty;

        public string IdKsiegowe { get; set; } = string.Empty;

        public DateTime? DataZakDost { get; set; }

        public DateTime? DataOtrzymania { get; set; }

        public bool CzyZapisProsty { get; set; } = true;

        public DateTime? MiesiacOdliczenia { get; set; }

        public bool WplywNaRozliczenieVat { get; set; } = true;

        public bool OdliczajVatPoZaplacie { get; set; }

        public DaneClass RodzajZakupu { get; set; }

        public DaneClass RodzajOdliczenia { get; set; }

        public TransakcjaVatNexoItem Transakcja { get; set; }

        public RejestrVatNexoItem Rejestr { get; set; }

        public DaneClass EkspoatacjaPojazdu { get; set; }

        public ValueItem Waluta { get; set; }

        public decimal KursWaluty { get; set; }

        public DateTime? DataKursu { get; set; }

        public ValueItem CelZakupu { get; set; }

        public ValueItem TypDokumentuJpk { get; set; }

        public object RodzajIdentyfikatoraPodatkowegoPodmiotu { get; set; } = 0;

        public bool ProporcjaBazowa { get; set; }

        public bool NieDotyczyPaliwa { get; set; }

        public int? UjecieWKosztach { get; set; }

        public List<KodJPKVatItem> GrupyAsortymentuJpk { get; set; } = new List<KodJPKVatItem>();

        public int? RozrachunekId { get; set; }

        public bool Edit { get; set; }

        public DateTime? DataOperacji { get; set; }

        public DateTime? DataDokumentu { get; set; }

        public DateTime? DataWystawienia { get; set; }

        public int? OkresVatRokMies { get; set; }

        /// <summary>
        /// Recomputed on every read from Pozycje, and the same holds for RazemVat and RazemBrutto.
        /// A null list gives 0 through ??, and an empty list gives 0 through Sum. For example,
        /// lines with NettoRazem 100 and 50.5 give 150.5.
        /// </summary>
        public decimal RazemNetto
        {
            get { return this.Pozycje?.Sum(a => a.NettoRazem) ?? 0.0M; }
        }

        /// <inheritdoc/>
        public decimal RazemVat
        {
            get { return this.Pozycje?.Sum(a => a.VAT) ?? 0.0M; }
        }

        /// <inheritdoc/>
        public decimal RazemBrutto
        {
            get { return this.Pozycje?.Sum(a => a.Brutto) ?? 0.0M; }
        }

        public DefDokumentuFk DefDokumentu { get; set; } = new DefDokumentuFk();
        public KontrahentItem Kontrahent { get; set; }

        public List<KodJPKVatItem> KodyJpkVat { get; set; } = new List<KodJPKVatItem>();

        public string Opis { get; set; } = string.Empty;

        public List<PozycjaVatInsertNexo> Pozycje { get; set; } = new List<PozycjaVatInsertNexo>();

        public KsiegowoscNexoItem Ksiegowosc { get; set; } = new KsiegowoscNexoItem();
    }

    /// <summary>
    /// Links a VAT transaction to a purchase kind. OnTransakcjaVatChange copies that kind onto a
    /// line.
    /// </summary>
    public class TransakcjaVatNexoItem : DaneIdKodClass
    {
        public int RodzajZakupu { get; set; }

        public TransakcjaVatNexoItem()
        {
        }

        /// <summary>
        /// Passes the id boxed as object and null as the fourth base argument.
        /// </summary>
        public TransakcjaVatNexoItem(int id, string kod, string nazwa, int rodzajZakupu)
          : base((object)id, kod, nazwa, (object)null)
        {
            this.RodzajZakupu = rodzajZakupu;
        }
    }

    public class RejestrVatNexoItem : DaneIdKodClass
    {
        /// <summary>
        /// The register's default transaction, which OnRejestrVatChange copies onto a line; null
        /// means the register has none and the line keeps its current transaction.
        /// </summary>
        public int? Transakcja { get; set; }
    }

    public class UjecieWKosztachItem : DaneIdKodClass
    {
        public decimal ProcentOdliczenie { get; set; }
    }
}
