// Stand-in for the InsERT GT program: one company database, with the lists the program keeps and
// the contractors, VAT register entries and their decrees posted to it.
using System;
using System.Collections.Generic;
using System.Linq;
using Fk.Insert.DB.V180;

namespace InsertGT
{
    public class GtBaza
    {
        public string Nazwa { get; set; }
        public string NIP { get; set; } = string.Empty;
        /// <summary>Operators and their passwords.</summary>
        public Dictionary<string, string> Operatorzy { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public List<GtStawkaVat> StawkiVat { get; } = new List<GtStawkaVat>();
        public List<GtEwidencja> Ewidencje { get; } = new List<GtEwidencja>();
        public List<string> FormyPlatnosci { get; } = new List<string>();
        public List<GtKontrahent> Kontrahenci { get; } = new List<GtKontrahent>();
        public List<GtPracownik> Pracownicy { get; } = new List<GtPracownik>();
        public List<GtDeklaracja> Deklaracje { get; } = new List<GtDeklaracja>();
        /// <summary>The VAT register entries (table vat__EwidVAT).</summary>
        public List<vat__EwidVAT> EwidVAT { get; } = new List<vat__EwidVAT>();
        /// <summary>Links between register entries: (entry id, linked entry id).</summary>
        public List<Tuple<int, int>> Powiazania { get; } = new List<Tuple<int, int>>();
        public List<GtTypDekretu> TypyDekretow { get; } = new List<GtTypDekretu>();
        /// <summary>The decrees of register entries.</summary>
        public List<GtDekret> Dekrety { get; } = new List<GtDekret>();

        /// <summary>Stores a new contractor under the next id; a symbol already used is refused.</summary>
        public GtKontrahent Zapisz(GtKontrahent k)
        {
            lock (Kontrahenci)
            {
                if (Kontrahenci.Any(a => string.Equals(a.Symbol, k.Symbol, StringComparison.OrdinalIgnoreCase)))
                    throw new Exception("Symbol kontrahenta " + k.Symbol + " jest już zajęty");
                k.Id = Kontrahenci.Count == 0 ? 1 : Kontrahenci.Max(a => a.Id) + 1;
                Kontrahenci.Add(k);
                return k;
            }
        }

        /// <summary>Stores a new register entry under the next id; an entry without a number gets the next number of its register ("n/yyyy").</summary>
        public vat__EwidVAT Zapisz(vat__EwidVAT e)
        {
            lock (EwidVAT)
            {
                if (Ewidencje.All(a => a.Id != e.ev_EwidencjaId))
                    throw new Exception("Brak ewidencji " + e.ev_EwidencjaId);
                if (Kontrahenci.All(a => a.Id != e.ev_KontrahentId))
                    throw new Exception("Brak kontrahenta " + e.ev_KontrahentId);
                if (string.IsNullOrEmpty(e.ev_NrDokumentu))
                    e.ev_NrDokumentu = (EwidVAT.Count(a => a.ev_EwidencjaId == e.ev_EwidencjaId && a.ev_DataWystawienia.Year == e.ev_DataWystawienia.Year) + 1) + "/" + e.ev_DataWystawienia.Year;
                e.ev_Id = EwidVAT.Count == 0 ? 1 : EwidVAT.Max(a => a.ev_Id) + 1;
                EwidVAT.Add(e);
                return e;
            }
        }

        /// <summary>Stores a new decree of an existing register entry, of a known type, under the next id.</summary>
        public GtDekret Zapisz(GtDekret d)
        {
            lock (Dekrety)
            {
                if (EwidVAT.All(a => a.ev_Id != d.EwidVatId))
                    throw new Exception("Brak zapisu ewidencji " + d.EwidVatId);
                if (TypyDekretow.All(t => t.Symbol != d.Typ))
                    throw new Exception("Brak typu dekretu " + d.Typ);
                d.Id = Dekrety.Count == 0 ? 1 : Dekrety.Max(a => a.Id) + 1;
                Dekrety.Add(d);
                return d;
            }
        }
    }
}
