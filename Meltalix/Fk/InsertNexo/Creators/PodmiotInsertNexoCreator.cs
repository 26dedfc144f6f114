/*
 * Turns an incoming contractor item into a saved partner record in the InsERT nexo Sfera and
 * writes the new record's id back onto the caller's objects. Create first brings the input to a
 * KontrahentInsertNexoItem, then builds a person or company from it. It fills in the signature,
 * the name and tax fields, the main address, email and phone contacts, and optional automatic
 * posting defaults before calling Zapisz. After a successful save, the id, the short name and two
 * posting parameters are copied back, and the item goes into the base list and ReturnObject. Any
 * failure is logged, stored in Error, and reported as false.
 */
using Common.Enums;
using Common.Functions;
using Fk.Core.Creators;
using Fk.Core.Interfaces;
using Fk.InsertNexo.ApiItems;
using InsERT.Moria.Klienci;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Sfera;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using System;
using System.Reflection;

namespace Fk.InsertNexo.Creators
{
    public class PodmiotInsertNexoCreator : PodmiotFkCreatorCore<InsertNexoClass>, IPodmiotCreatorItem, ICreatorItem
    {
        public PodmiotInsertNexoCreator(IProgramFKClass program, IContextApp context) : base(program, context)
        {
        }

        public override bool Create(IAddedObject add_object)
        {
            KontrahentInsertNexoItem knt;
            // The check is for the exact type, so a subclass goes to the else branch. Both casts
            // run before the try, so an object that is not a KontrahentItem throws
            // InvalidCastException straight to the caller instead of being logged.
            if (add_object.GetType() == typeof(KontrahentInsertNexoItem))
            {
                knt = (KontrahentInsertNexoItem)add_object;
            }
            else
            {
                var kng = (KontrahentItem)add_object;
                knt = kng.As<KontrahentInsertNexoItem>();
            }

            try
            {
                // The address types and contact kinds are only read for their default entries: the
                // main address type and the email and phone kinds.
                IPodmioty podmioty = base.ProgramFK.Sfera.Podmioty();
                ITypyAdresu typyAdresu = base.ProgramFK.Sfera.TypyAdresu();
                IRodzajeKontaktu rodzajeKontaktu = base.ProgramFK.Sfera.RodzajeKontaktu();
                // Any TypPodmiotu other than OsobaFizyczna creates a company. Disposing the partner at the
                // end of the block releases it whether or not saving succeeds.
                using (IPodmiot podmiot = (knt.TypPodmiotu == TypPodmiotu.OsobaFizyczna ? podmioty.UtworzOsobe() : podmioty.UtworzFirme()))
                {
                    AdresPodmiotu adres = null;
                    // Only a Firma with a non-empty Akronim gets it as its full signature. A
                    // person, any other TypPodmiotu, or an empty Akronim gets AutoSymbol.
                    if (!string.IsNullOrEmpty(knt.Akronim) && knt.TypPodmiotu == TypPodmiotu.Firma)
                    {
                        podmiot.Dane.Sygnatura.PelnaSygnatura = knt.Akronim;
                    }
                    else
                    {
                        podmiot.AutoSymbol();
                    }
                    // NIP, REGON and both company names are set only on the company branch, while
                    // PESEL is set only for a person.
                    if (knt.TypPodmiotu == TypPodmiotu.OsobaFizyczna)
                    {
                        podmiot.Dane.Osoba.Imie = knt.Imie;
                        podmiot.Dane.Osoba.Nazwisko = knt.Nazwisko;
                        podmiot.Dane.Osoba.PESEL = knt.PESEL;
                    }
                    else
                    {
                        podmiot.Dane.NazwaSkrocona = knt.NazwaSkrot;
                        podmiot.Dane.Firma.Nazwa = knt.Nazwa;
                        podmiot.Dane.Firma.REGON = knt.Regon;
                        podmiot.Dane.NIP = knt.NIP;
                    }
                    // An existing main address is reused, so its fields are overwritten rather
                    // than a second main address being added.
                    if (podmiot.Dane.AdresPodstawowy == null)
                    {
                        adres = podmiot.DodajAdres(typyAdresu.DaneDomyslne.Glowny);
                    }
                    else
                    {
                        adres = podmiot.Dane.AdresPodstawowy;
                    }
                    adres.Szczegoly.Ulica = knt.Ulica;
                    adres.Szczegoly.NrDomu = knt.NrDomu;
                    adres.Szczegoly.NrLokalu = knt.NrLokalu;
                    adres.Szczegoly.KodPocztowy = knt.KodPocztowy;
                    adres.Szczegoly.Miejscowosc = knt.Miejscowosc;
                    if (!string.IsNullOrEmpty(knt.Kraj))
                    {
                        // The country is matched on exact name. When nothing matches, the address
                        // keeps whatever country it already had.
                        var panstwo = base.ProgramFK.Sfera.Panstwa().Dane.Pierwszy(a => a.Nazwa == knt.Kraj);
                        if (panstwo != null)
                        {
                            adres.Panstwo = panstwo;
                        }
                    }
                    // An empty or null email or phone adds no contact. Each one that is given is
                    // marked as primary.
                    if (!string.IsNullOrEmpty(knt.Email))
                    {
                        Kontakt kontaktEmail = new Kontakt();
                        podmiot.Dane.Kontakty.Add(kontaktEmail);
                        kontaktEmail.Rodzaj = rodzajeKontaktu.DaneDomyslne.Email;
                        kontaktEmail.Wartosc = knt.Email;
                        kontaktEmail.Podstawowy = true;
                        podmiot.Dane.Kontakty.Add(kontaktEmail);
                    }
                    if (!string.IsNullOrEmpty(knt.Telefon))
                    {
                        Kontakt kontaktTelefon = new Kontakt();
                        podmiot.Dane.Kontakty.Add(kontaktTelefon);
                        kontaktTelefon.Rodzaj = rodzajeKontaktu.DaneDomyslne.Telefon;
                        kontaktTelefon.Wartosc = knt.Telefon;
                        kontaktTelefon.Podstawowy = true;
                    }

                    // The flag is copied either way, but the posting defaults below are filled
                    // only when it is true.
                    podmiot.Dane.KorzystajZParametrowAutomatycznejDekretacji = knt.AutomatycznaDekretacja;
                    if (knt.AutomatycznaDekretacja)
                    {
                        if (knt.KategoriaKsiegowa != null) 
                        {
                            var katKsieg = base.ProgramFK.Sfera.KategorieKsiegowe();
                            // The lookup result is assigned as is, so an id with no matching
                            // category leaves the default null.
                            podmiot.Dane.ParametrAutomatycznejDekretacji.DomyslnaKategoriaKsiegowa = katKsieg.Dane.Pierwszy(a => a.Id == (Guid)knt.KategoriaKsiegowa.Id);
                        }
                        if (knt.TransakcjaVAT != null)
                        {
                            var transVAT = base.ProgramFK.Sfera.TransakcjeVAT();
                            // The VAT transaction is matched on Wartosc, while category, lump-sum
                            // rate and purchase purpose use Id.
                            podmiot.Dane.ParametrAutomatycznejDekretacji.DomyslnaTransakcjaVAT = transVAT.Dane.Pierwszy(a => a.Id == knt.TransakcjaVAT.Wartosc);
                        }
                        if (knt.StawkaRyczaltu != null)
                        {
                            var stawkaRyczalt = base.ProgramFK.Sfera.StawkiRyczaltowe();
                            podmiot.Dane.ParametrAutomatycznejDekretacji.DomyslnaStawkaRyczaltowa = stawkaRyczalt.Dane.Pierwszy(a => a.Id == (Guid)knt.StawkaRyczaltu.Id);
                        }
                        if (knt.RodzajZakupu != null)
                        {
                            // Convert.ToByte throws OverflowException for a value outside 0 to
                            // 255, such as 300. The general handler then returns false with that
                            // message.
                            podmiot.Dane.ParametrAutomatycznejDekretacji.DomyslnyRodzajZakupu = Convert.ToByte(knt.RodzajZakupu.Wartosc);
                        }
                        if (knt.RodzajOdliczenia != null)
                        {
                            podmiot.Dane.ParametrAutomatycznejDekretacji.DomyslnyRodzajOdliczenia = Convert.ToByte(knt.RodzajOdliczenia.Wartosc);
                        }
                        if (knt.CelZakupu != null)
                        {
                            podmiot.Dane.ParametrAutomatycznejDekretacji.DomyslnyCelZakupu = Convert.ToByte(knt.CelZakupu.Id);
                        }
                        podmiot.Dane.ParametrAutomatycznejDekretacji.DomyslnyOpis = knt.OpisKsiegowy;
                    }

                    // The Zapisz errors are rethrown as the message of an Exception, so the
                    // general catch puts the WypiszBledy text into Error.
                    if (!podmiot.Zapisz())
                    {
                        throw new Exception(podmiot.WypiszBledy());
                    }
                    // The same saved id goes into three places: IdFk as a string, and ID on both
                    // the normalised item and the original input.
                    var id_added = podmiot.Dane.Id;
                    base.IdFk = id_added.ToString();
                    knt.ID = podmiot.Dane.Id;
                    add_object.ID = podmiot.Dane.Id;
                    ((IKontrahentItem)add_object).Akronim = podmiot.Dane.NazwaSkrocona;
                    if (podmiot.Dane.ParametrAutomatycznejDekretacji != null)
                    {
                        // The category key is added only when a category was resolved, so readers
                        // of Parametry must handle its absence.
                        knt.Parametry.Add("DomyslnyOpisAutoDekr", podmiot.Dane.ParametrAutomatycznejDekretacji.DomyslnyOpis);
                        if (podmiot.Dane.ParametrAutomatycznejDekretacji.DomyslnaKategoriaKsiegowa != null) 
                        {
                            knt.Parametry.Add("DomyslnyKategoriaKsiegAutoDekr", podmiot.Dane.ParametrAutomatycznejDekretacji.DomyslnaKategoriaKsiegowa.Id);
                        }
                    }
                    // The item is added to the base list and exposed as ReturnObject only after a
                    // successful save.
                    base.AddToList(knt);
                    base.ReturnObject = knt;
                }
                // The using block has disposed the partner by this point, so the return value
                // reflects the save alone.
                return true;
            }
            catch (ReflectionTypeLoadException ex)
            {
                // The message of each loader exception is appended to the existing Error text,
                // each followed by a newline.
                foreach (Exception ex_r in ex.LoaderExceptions)
                {
                    Error = Error + ex_r.Message + "\n";
                }
                context.AddLogEx("PodmiotInsertNexoCreator=>Create", ex);
                return false;
            }
            catch (Exception ex)
            {
                context.AddLogEx("PodmiotInsertNexoCreator=>Create", ex);
                // Error is replaced here, unlike in the handler above, which appends to it.
                base.Error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The explicit ICreatorItem members forward to the base class, so callers holding the
        /// interface see the state that Create set.
        /// </summary>
        string ICreatorItem.Error => base.Error;

        string ICreatorItem.ErrorSource => base.ErrorSource;

        string ICreatorItem.IdFk => base.IdFk;

        object ICreatorItem.ReturnObject => base.ReturnObject;

        /// <summary>
        /// Goes straight to the base implementation. This class adds no asynchronous logic of its
        /// own.
        /// </summary>
        bool ICreatorItem.CreateAsync(IAddedObject add_object)
        {
            return base.CreateAsync(add_object);
        }

        IProgramFKClass ICreatorItem.Program => base.Program;
    }
}
