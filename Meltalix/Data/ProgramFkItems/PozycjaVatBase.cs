/*
 * Holds one VAT line's net, VAT and gross amounts and keeps them consistent with the chosen rate.
 * Setting Netto recomputes VAT and gross from the rate, and setting Brutto works back to net.
 * Setting IDStawkaVat looks the rate up in the list given at construction and recomputes. After
 * each public setter, a virtual hook runs and then PozycjaValueEventHandler is raised. Init and
 * AddKwoty write the fields directly, with no recalculation, hook or event.
 */
using Meltalix.Data.Events;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.Properties;
using MeltalixOCR.DaneFaktury;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using Newtonsoft.Json;

namespace Meltalix.Data.ProgramFkItems
{
    public class PozycjaVatBase : IPozycjaRvatItem, ICloneable
    {
        /// <summary>
        /// Raised by the Netto, VAT, Brutto, StawkaVat and IDStawkaVat setters, after the amounts
        /// have been updated.
        /// </summary>
        public event PozycjaValueChangeDelegate? PozycjaValueEventHandler;

        decimal netto;
        decimal vat;
        decimal brutto;
        StawkaVat? stawka;
        public Boolean Podzielono { get; set; }
        /// <summary>
        /// When false, Oblicz and ObliczOdBrutto return at once, so each setter stores only its own
        /// field and leaves the other amounts as they were.
        /// </summary>
        public Boolean Policz { set; get; } = true;
        public TypRejestru TypRejestru { set; get; } = TypRejestru.Sprzedaz;
        public MeltalixOCR.DaneFaktury.HelperItems.PositionItem? PositionItem { get; set; }

        public String NazwaTowaruUslugi { set; get; } = String.Empty;
        public Decimal Ilosc { set; get; } = 1;

        /// <summary>
        /// For example, netto 100 at a rate of 23 gives VAT 23.00 and gross 123.00. The event then
        /// carries the new net value.
        /// </summary>
        public decimal Netto
        {
            get { return netto; }
            set
            {
                netto = value;
                Oblicz();
                OnNettoChanged();
                ChangeValue(value, ChangeValueType.Netto);
            }
        }
        /// <summary>
        /// Ignores both the rate and Policz. Gross becomes VAT plus the current net, without
        /// rounding, and the net is left unchanged.
        /// </summary>
        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                brutto = vat + netto;
                OnVatChanged();
                ChangeValue(value, ChangeValueType.Vat);
            }
        }

        /// <summary>
        /// Recomputes net and VAT from the gross through ObliczOdBrutto, then raises the hook and
        /// the event with the gross value.
        /// </summary>
        public decimal Brutto
        {
            get { return brutto; }
            set
            {
                brutto = value;
                ObliczOdBrutto();
                OnBruttoChanged();
                ChangeValue(value, ChangeValueType.Brutto);
            }
        }

        /// <summary>
        /// Assigns the rate object directly and leaves IDStawkaVat unchanged. The event reports the
        /// recomputed VAT, and OnStawkaVatChanged is not called.
        /// </summary>
        public StawkaVat? StawkaVat
        {
            get { return stawka; }
            set
            {
                stawka = value;
                Oblicz();
                ChangeValue(vat, ChangeValueType.Vat);
            }
        }

        /// <summary>
        /// Names "NP" and "ZW" are checked first, with case counting. A null rate maps to bezVat.
        /// Numeric values 0, 5 and 8 have their own members, and any other value, such as 7, falls
        /// to vat23.
        /// </summary>
        [JsonIgnore]
        public StawkaVatMob StawkaVatMob
        {
            get
            {
                if (stawka == null)
                {
                    return StawkaVatMob.bezVat;
                }

                if (stawka.Nazwa == "NP")
                {
                    return StawkaVatMob.NP;
                }

                if (stawka.Nazwa == "ZW")
                {
                    return StawkaVatMob.ZW;
                }

                switch (stawka.Wartosc)
                {
                    case 0:
                        return StawkaVatMob.vat00;
                    case 5:
                        return StawkaVatMob.vat05;
                    case 8:
                        return StawkaVatMob.vat08;
                    case 23:
                    default:
                        return StawkaVatMob.vat23;
                }

            }
        }


        /// <summary>
        /// Boxed int 0 at the start, so no rate is selected until a matching ID is set.
        /// </summary>
        object? id_stawka = 0;

        /// <summary>
        /// The lookup uses object.Equals, so the boxed type must match the rate IDs: a long 5 does
        /// not equal an int 5. With no match, the rate becomes null but the amounts are not
        /// recalculated until the next Oblicz.
        /// </summary>
        public Object? IDStawkaVat
        {
            get { return id_stawka; }
            set
            {
                id_stawka = value;
                ChangeStawkaVat(true);
                OnStawkaVatChanged();
                ChangeValue(vat, ChangeValueType.StawkaVat);
            }
        }

        /// <summary>
        /// Only net is multiplied by Ilosc. For example, Netto 10 with Ilosc 3 gives 30. VAT and
        /// Brutto are per line as stored.
        /// </summary>
        public decimal NettoRazem { get { return Netto * Ilosc; } }

        /// <summary>
        /// The list handed to the constructor is kept by reference and shared with clones. The
        /// parameterless constructor keeps an empty list.
        /// </summary>
        readonly List<StawkaVat> stawki_vat = new List<StawkaVat>();


        public PozycjaVatBase()
        {

        }

        public PozycjaVatBase(List<StawkaVat> stawki_vat)
        {
            this.stawki_vat = stawki_vat;
        }

        /// <summary>
        /// Loads stored amounts as they are and resolves the rate object from the ID without
        /// recalculating, so the amounts are kept even if they differ from what the rate would
        /// give. No hook or event fires.
        /// </summary>
        public void Init(decimal netto, decimal vat, decimal brutto, Object idStawkaVat)
        {
            this.netto = netto;
            this.vat = vat;
            this.brutto = brutto;
            id_stawka = idStawkaVat;
            ChangeStawkaVat(false);
        }

        /// <summary>
        /// Accumulates amounts, for example 100/23 plus 50/11.50 gives 150, 34.50 and 184.50. The
        /// rate is not used and no events are raised.
        /// </summary>
        public void AddKwoty(decimal netto, decimal vat)
        {
            this.netto += netto;
            this.vat += vat;
            this.brutto += netto + vat;
        }

        protected void ChangeStawkaVat(Boolean oblicz)
        {
            // The rate is reset to null when no ID matches, before the recalculation is skipped.
            stawka = stawki_vat.FirstOrDefault(s => s.ID.Equals(id_stawka));
            if (stawka == null)
            {
                return;
            }
            if (oblicz)
                Oblicz();
        }

        protected void Oblicz()
        {
            if (!Policz)
                return;
            if (stawka != null)
            {
                // VAT is rounded to 2 places away from zero: netto 10.50 at 5 gives 0.525, which
                // becomes 0.53. Without a rate, VAT is 0 and gross equals net.
                vat = Decimal.Round(netto * stawka.Wartosc / 100, 2, MidpointRounding.AwayFromZero);
                brutto = Decimal.Round(netto + vat, 2);
            }
            else
            {
                vat = 0;
                brutto = netto;
            }
        }

        protected void ObliczOdBrutto()
        {
            if (!Policz)
                return;
            if (stawka != null)
            {
                // Net is gross divided by one plus the rate over 100. VAT is taken as the rounded
                // difference, so the two add back to a two-decimal gross.
                netto = Decimal.Round(brutto / (1 + stawka.Wartosc / 100), 2);
                vat = Decimal.Round(brutto - netto, 2);
            }
            else
            {
                vat = 0;
                netto = brutto;
            }
        }

        /// <summary>
        /// Empty hooks for subclasses. They run after the recalculation and before the value event.
        /// </summary>
        protected virtual void OnNettoChanged() { }
        protected virtual void OnVatChanged() { }
        protected virtual void OnBruttoChanged() { }
        protected virtual void OnStawkaVatChanged() { }

        /// <summary>
        /// Shallow copy: the clone shares the rate list, the rate object and PositionItem, and it
        /// keeps the same event subscribers.
        /// </summary>
        public Object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Wraps the value, its kind and this line into PozycjaValueChange for subscribers.
        /// </summary>
        private void ChangeValue(decimal v, ChangeValueType t)
        {
            PozycjaValueChange e = new PozycjaValueChange(v, t, this);
            OnValueChange(e);
        }

        private void OnValueChange(PozycjaValueChange e)
        {
            PozycjaValueEventHandler?.Invoke(e);
        }
    }
}
