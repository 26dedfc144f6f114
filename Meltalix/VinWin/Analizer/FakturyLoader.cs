/*
 * Copies documents from the accounting program, read through IProgramFKClass, into
 * SchematWindFakturaFk records for each kontrahent of active SchematWindykacji, all inside one
 * NHibernate transaction. LoadFakturyToVinBySchematy opens a session, selects the active schemes
 * of one type and derives the DokumentTyp. It then calls LoadFakturyToVin, which loads the
 * accounting data once, matches items to kontrahenci by code, creates or updates records and
 * adjusts each kontrahent's email and block flags. Progress goes out through LogAddEvent.
 */
using Common.Enums;
using Common.Functions;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.DB.Model;
using NHibernate;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using VinWin.Analizer.Events;

namespace VinWin.Analizer
{
    public class FakturyLoader
    {
        readonly ContextApp context;
        readonly IProgramFKClass programFK;

        public event LogEventDelegate LogAddEvent;


        public FakturyLoader(ContextApp context, IProgramFKClass programFK)
        {
            this.context = context;
            this.programFK = programFK;
        }

        /// <summary>
        /// Opens and disposes its own session; the type must map through GetDokumentTyp, so values
        /// other than Wezwanie or Not throw before any data is loaded.
        /// </summary>
        public void LoadFakturyToVinBySchematy(TypSchematuWindyk typ)
        {
            using (var s = context.SessionFactory.OpenSession())
            {
                var schematy = s.Query<SchematWindykacji>()
                            .Where(q => !q.Nieaktywny && q.TypSchematu == typ)
                            .ToList();

                var docTyp = typ.GetDokumentTyp();
                LoadFakturyToVin(s, docTyp, typ, schematy);
            }
        }

        public void LoadFakturyToVin(ISession session, DokumentTyp typDokumentu, TypSchematuWindyk typ, List<SchematWindykacji> schematy)
        {
            AddLog(LogMessageType.Message, $"Pobieranie dokumentów z programu księgowego");
            // Fetched once for all schemes before the transaction starts; each kontrahent then
            // filters this list in memory.
            var preliminarzItems = programFK.LoadPrzeliminarzData(new LoadPreliminarzParams { DokumentTyp = typDokumentu });
            using (var transaction = session.BeginTransaction())
            {
                foreach (var schemat in schematy)
                {
                    // Reloads the scheme's state from the database before its kontrahent lists are
                    // read.
                    session.Refresh(schemat);
                    IList<Kontrahenci> kontrahenci = null;
                    switch (typ)
                    {
                        case TypSchematuWindyk.Wezwanie:
                            {
                                kontrahenci = schemat.Kontrahenci;
                                break;
                            }
                        case TypSchematuWindyk.Not:
                            {
                                kontrahenci = schemat.KontrahenciNoty;
                                break;
                            }
                    }

                    foreach (var kontrahent in kontrahenci)
                    {
                        // Lazy filter matching PodmiotKod to BazaBiuraKod; it is re-run on every
                        // enumeration below, including the Any and ElementAt checks.
                        var kontrahnetPreliminarzItems = preliminarzItems.Where(w => w.PodmiotKod == kontrahent.BazaBiuraKod);
                        foreach (var itemFk in kontrahnetPreliminarzItems)
                        {
                            // The lookup key is the event id as a string plus the kontrahent ID,
                            // so the same event under another kontrahent gets its own record.
                            var fakturaWind = session.Query<SchematWindFakturaFk>().FirstOrDefault(g => g.ZdarzenieIdFk == itemFk.ZdarzenieId.ToString() && g.Kontrahent.ID == kontrahent.ID);
                            if (fakturaWind == null)
                            {
                                // A new record takes its scheme from the kontrahent, not from the
                                // loop's scheme, and starts as Otwarty.
                                fakturaWind = new SchematWindFakturaFk { StatusFaktury = StatusFaktury.Otwarty, SchematWindykacji = kontrahent.SchematWindykacji, TypDokumentu = typDokumentu };
                                AddLog(LogMessageType.Message, $"Dodano do Meltalix {typDokumentu.DescriptionAttr()} {itemFk.NumerFaktury} z terminem płatności {itemFk.TerminPlatnosci:dd.MM.yyyy}");
                            }

                            fakturaWind.DataWystawienia = itemFk.DataWystawienia;
                            fakturaWind.ZdarzenieIdFk = itemFk.ZdarzenieId.ToString();
                            fakturaWind.FakturaIdFk = itemFk.DokumentId.ToString();
                            fakturaWind.Kontrahent = kontrahent;
                            fakturaWind.PozostaloKwota = itemFk.KwotaPozostalo;
                            fakturaWind.NumerFaktury = itemFk.NumerFaktury;
                            fakturaWind.TerminPlatnosci = itemFk.TerminPlatnosci;
                            // This only reopens: a record already in another status stays there
                            // when KwotaPozostalo is 0, while 12.50 sets it back to Otwarty.
                            if (itemFk.KwotaPozostalo > 0)
                            {
                                fakturaWind.StatusFaktury = StatusFaktury.Otwarty;
                            }
                            session.SaveOrUpdate(fakturaWind);
                            {
                                // Adds to the kontrahent's collection only when no entry there has
                                // the same FakturaIdFk, so repeated runs do not add it twice.
                                if( kontrahent.FakturyWindykacja.Count(q=>q.FakturaIdFk == fakturaWind.FakturaIdFk.ToString()) == 0)
                                    kontrahent.FakturyWindykacja.Add(fakturaWind);
                            }
                        }

                        // Fills a missing address from the first matching item; an existing one is
                        // never overwritten.
                        if (kontrahnetPreliminarzItems.Any() && String.IsNullOrEmpty(kontrahent.WindykacjaEmail))
                        {
                            kontrahent.WindykacjaEmail = kontrahnetPreliminarzItems.ElementAt(0).PodmiotEmail;
                        }

                        // With no matching items, DozwolonyZBlokada drops to Dozwolony and the
                        // block flag is cleared below.
                        if (!kontrahnetPreliminarzItems.Any() && kontrahent.StatusKlienta == StatusKlienta.DozwolonyZBlokada)
                        {
                            kontrahent.StatusKlienta = StatusKlienta.Dozwolony;
                        }

                        if (!kontrahnetPreliminarzItems.Any() && kontrahent.Zablokowany == true)
                        {
                            kontrahent.Zablokowany = false;
                        }

                        session.Update(kontrahent);
                    }
                }
                // One commit covers all schemes; an exception before this point leaves the
                // transaction uncommitted.
                transaction.Commit();
            }
        }

        /// <summary>
        /// Without subscribers the message is dropped.
        /// </summary>
        private void AddLog(LogMessageType t, string msg)
        {
            LogAddEvent?.Invoke(new LogEvent(t, msg));
        }
    }
}
