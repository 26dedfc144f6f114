/*
 * Imports online invoices still flagged NO_IMPORT into the accounting program behind
 * IProgramFKClass. ImportDocs filters the batch, gets a VAT-register creator and a contractor
 * creator, opens one database session, fetches one SOAP session key and calls AddOne for each
 * invoice. AddOne finds the invoice's contractor by its identifier type or, failing that, has
 * CreateKntItem build one, which may reuse an existing contractor or call CreateKnt to create it.
 * AddOne then creates the register entry, marks the local record IMPORTED and reports the status
 * to the SOAP service. Every step reports through an optional IProgress, so a null progress is
 * allowed throughout.
 */
using Common.Core.Items;
using Common.Enums;
using Common.FK.Core;
using Common.FK.Items;
using Common.Konektor.Langs;
using Common.Konektor.ParamItems;
using Fk.Core.Interfaces;
using Meltalix.Business;
using Meltalix.Business.ExternalApi;
using Meltalix.Data;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.DB;
using Meltalix.DB.Model;
using Meltalix.Lang;
using NHibernate;
using System;
using System.IO;
using System.Linq;
using System.Resources;


namespace Common.Konektor
{
    public class InvoiceFkImporter
    {
        #region Constructors...

        readonly IContextApp context = null;
        readonly IProgramFKClass programFK = null;
        readonly SOAPMeltalix soap = null;

        public InvoiceFkImporter(IContextApp context, IProgramFKClass programFK, SOAPMeltalix soap)
        {
            this.context = context;
            this.programFK = programFK;
            this.soap = soap;
        }

        #endregion

        #region ImportDocs

        /// <summary>
        /// obj must be an ImportDocsParams; any other type throws on the cast before any progress
        /// is reported. Items already imported are dropped here, so rerunning a batch skips them.
        /// </summary>
        public void ImportDocs(IProgress<ProgressItem> progress, object obj)
        {
            var param = (ImportDocsParams)obj;

            var items = param.Items;
            items = items.Where(q => q.FakturyOnlineFlag == FakturyOnlineFlag.NO_IMPORT).ToList();

            // An empty filtered batch sends a single end message and returns before any creator,
            // session or SOAP call is made.
            if (items.Count == 0)
            {
                if (progress != null)
                    progress.Report(new ProgressItem { Value = items.Count, Message = MainLang.doc_no_import, IsEnd = true });
                return;
            }

            // Sets the progress maximum to the number of invoices that will actually be attempted.
            if (progress != null)
                progress.Report(new ProgressItem
                {
                    MaxValue = items.Count,
                });

            var creator_rvat = Common.FK.Core.MainRejestrVatCreator.GetRvatCreator(programFK, context);
            var creator_knt = Common.FK.Core.MainPodmiotCreator.GetPodmiotCreator(programFK, context);
            using (ISession session = DbCore.GetCurrentSession())
            {
                int i = 0;
                // Fetched once and shared by every status call in the loop.
                var sessionKey = soap.GetSessionKey();
                foreach (var item in items)
                {
                    // A failure on one invoice is logged and reported, and the loop then moves on
                    // to the next invoice instead of abandoning the batch.
                    try
                    {
                        AddOne(i++, param.ImportParams, item, creator_rvat, creator_knt, session, sessionKey, progress);
                    }
                    catch (Exception err)
                    {
                        context.AddLogEx("InvoiceFkImporter=>ImportDocs", err);
                        progress?.Report(new ProgressItem { Value = i++, Message = Langs.Konektor.BladDodawaniaFaktury+" "+item.Numer + " [" + err.Message + "]", IsEnd = true });
                    }
                }

                // The final end marker is sent after all items, whether each of them succeeded or
                // failed.
                if (progress != null)
                    progress.Report(new ProgressItem
                    {
                        IsEnd = true
                    });
            }
        }

        

        /// <summary>
        /// Processes one invoice. The index i is used only for progress values. The session must be
        /// open, because the invoice row is reloaded and updated in it after the register entry is
        /// created.
        /// </summary>
        public void AddOne(int i, ImportParams importParams, FakturyOnline f, ICreatorItem creator_rvat, ICreatorItem creator_knt, ISession session, string sessionKey, IProgress<ProgressItem> progress)
        {

            SposobDodaniaKnt sposob_dodania = SposobDodaniaKnt.Nip;

            IKontrahentItem knt = null;
            // Normalises the identifier before it is compared, e.g. "123-456-78 90" becomes
            // "1234567890".
            string idenfyfikator = f.NIPKnt.Replace("-", "").Replace(" ", "");
            // The chosen case sets both the lookup used and the creation mode passed to
            // CreateKntItem. An Identyfikator value outside these cases leaves knt null and the
            // mode at Nip.
            switch (f.Identyfikator)
            {

                case Identyfikator.NIP:
                    knt = programFK.KontrahenciList.FirstOrDefault(a => a.NIP == idenfyfikator);
                    sposob_dodania = SposobDodaniaKnt.Nip;
                    break;
                case Identyfikator.Pesel:
                    knt = programFK.KontrahenciList.FirstOrDefault(a => a.PESEL == idenfyfikator);
                    sposob_dodania = SposobDodaniaKnt.Pesel;
                    break;
                case Identyfikator.Zagraniczny:
                    // A foreign buyer with no number is looked up by the Nazwa1 that UstawNazwe
                    // derives from the invoice name, and becomes the NipPusty mode.
                    if (string.IsNullOrEmpty(idenfyfikator))
                    {
                        var knt2 = new KontrahentItem();
                        knt2.UstawNazwe(f.NazwaKnt);
                        knt = programFK.GetKontrahentItemByAkronim(knt2.Nazwa1);
                        sposob_dodania = SposobDodaniaKnt.NipPusty;
                    }
                    else
                    {
                        knt = programFK.KontrahenciList.FirstOrDefault(a => a.NIP == idenfyfikator);
                        sposob_dodania = SposobDodaniaKnt.NipZagr;
                    }

                    break;
                case Identyfikator.Inny:
                    var knt3 = new KontrahentItem();
                    knt3.UstawNazwe(f.NazwaKnt);
                    // Uses the identifier as the akronim when one is present, otherwise the
                    // name-derived Nazwa, which here is not Nazwa1.
                    var skey = !string.IsNullOrEmpty(idenfyfikator) ? idenfyfikator : knt3.Nazwa;
                    knt = programFK.GetKontrahentItemByAkronim(skey);
                    sposob_dodania = SposobDodaniaKnt.PeselPusty;
                    break;

            }

            if (knt==null)
            {
                knt = CreateKntItem(importParams,f, sposob_dodania, creator_knt, progress,i);
            }

            // Still null only when creation failed. The invoice is then skipped with an end report
            // and its flag stays NO_IMPORT.
            if(knt == null)
            {
                progress?.Report(new ProgressItem { Value = i + 1, Message = "Błąd utworzenia kontraneta " + f.NazwaKnt, IsEnd = true });
                return;
            }

            var rvatItem = programFK.FakturyOnlineToRvatItem(f, knt, importParams);
            if (creator_rvat.Create(rvatItem) == true)
            {
                // Reloads the record by ID inside this session so that the flag, the importing
                // user and the new register ID are written in one commit.
                using (ITransaction tx = session.BeginTransaction())
                {
                    var fNet = session.Get<FakturyOnline>(f.ID);
                    fNet.FakturyOnlineFlag = FakturyOnlineFlag.IMPORTED;
                    fNet.UserImport = context.LoginUser.Name;
                    fNet.IdFk = rvatItem.ID.ToString();
                    session.Update(fNet);
                    tx.Commit();

                    // Status "1" goes to the service only after the local commit has succeeded.
                    soap.Service.setInvoiceStatusAsync(sessionKey, ContextApp.API_KEY, f.Id_mob, Convert.ToString(1));
                }

                if (progress != null)
                    progress.Report(new ProgressItem
                    {
                        Value = i + 1,
                        Message = Langs.Konektor.DodanoFakture + " " + f.Numer
                    });
            }
            else
            if (progress != null)
                progress.Report(new ProgressItem
                {
                    Value = i,
                    Message = Langs.Konektor.BladDodawaniaFaktury + " " + f.Numer + "\n" + creator_rvat.Error,
                    IsError = true
                });
        }

        /// <summary>
        /// Builds a contractor from the invoice's address fields, turning null values into "".
        /// Akronim starts as the raw NIPKnt and Kraj is filled only when KntIso matches an ISO
        /// table entry. Before creating anything it checks for an existing contractor: by NIP for
        /// CZEK_NIP modes, otherwise by akronim and then by PESEL. Returns null only when creation
        /// fails.
        /// </summary>
        private KontrahentItem CreateKntItem(ImportParams importParams, FakturyOnline f, SposobDodaniaKnt sposobDodaniaKnt, ICreatorItem creator_knt, IProgress<ProgressItem> progress, int i)
        {
            KontrahentItem knt = new KontrahentItem()
            {
                Akronim = f.NIPKnt,
                Ulica = f.UlicaKnt ?? "",
                Miejscowosc = f.MiejscowoscKnt ?? "",
                KodPocztowy = f.KodPocztowyKnt ?? "",
                NrDomu = f.NrDomuKnt ?? "",
                NrLokalu = f.NrLokaluKnt ?? "",
                Poczta = f.PocztaKnt ?? "",
                IsoCode = f.KntIso ?? "",
            };
            IsoItem iso = KodysISO.KodyIso.FirstOrDefault(a => a.Iso2 == f.KntIso);
            if (iso != null)
            {
                knt.Kraj= iso.Panstwo;
            }
            switch (sposobDodaniaKnt)
            {

                case SposobDodaniaKnt.Nip:
                    knt.TypPodmiotu = Common.Enums.TypPodmiotu.Firma;
                    knt.NIP = f.NIPKnt;
                    knt.AddByType = AddByType.CZEK_NIP;
                   
                    break;
                case SposobDodaniaKnt.Pesel:
                    knt.TypPodmiotu = Common.Enums.TypPodmiotu.OsobaFizyczna;
                    knt.AddByType = AddByType.CZEK_IMIE_NAZWISKO;
                    knt.PESEL = f.NIPKnt;
                    knt.UstawImieNazwisko(f.NazwaKnt);
                    break;
                case SposobDodaniaKnt.NipZagr:
                    knt.TypPodmiotu = Common.Enums.TypPodmiotu.Firma;
                    knt.SetNIPZagraniczny(f.KntIso+ f.NIPKnt);

                    // An EU country code gives 3 and any other code gives 1, e.g. an entry whose
                    // IsUE is true yields DaneClass("", 3).
                    int tran = KodysISO.KodyIso.FirstOrDefault(a => a.Iso2 == knt.IsoCode)?.IsUE == true ? 3 : 1;
                    knt.Status = new DaneClass("", tran);
                    knt.AddByType = AddByType.CZEK_NIP;
                    break;
                case SposobDodaniaKnt.PeselPusty:
                    knt.TypPodmiotu = Common.Enums.TypPodmiotu.OsobaFizyczna;
                    knt.AddByType = AddByType.CZEK_AKRONIM;
                    // Replaces the NIPKnt akronim with the configured akronim for private persons.
                    knt.Akronim = importParams.AkronimOsFizyczna;
                    knt.UstawImieNazwisko(f.NazwaKnt);
                    break;
                case SposobDodaniaKnt.NipPusty:
                    knt.TypPodmiotu = Common.Enums.TypPodmiotu.Firma;
                    knt.AddByType = AddByType.CZEK_AKRONIM;
                    knt.Status = new DaneClass("", 1);
                    knt.NIP_PL = false;

                    break;

            }


            // Runs for every mode. When the akronim is still empty, as with NipPusty and an empty
            // NIPKnt, it falls back to Nazwa1.
            knt.UstawNazwe(f.NazwaKnt);
            if (string.IsNullOrEmpty(knt.Akronim))
            {
                knt.Akronim = knt.Nazwa1;
            }
            

            // Applies to both the Nip and NipZagr modes. A NIP match returns this new item
            // carrying the existing ID, with no creation.
            if (knt.AddByType==AddByType.CZEK_NIP)
            {
                var exist = programFK.KontrahentExistByNip(knt.NIP);
                if (exist.Exist)
                {
                    knt.ID = Convert.ToInt32(exist.ItemId);
                    return knt;
                }
            }
            else
            {
                // The akronim comparison is case-insensitive. If KontrahenciList holds no such
                // entry even though the program reports one, execution falls through to creation.
                if(programFK.KontrahentKodExist(knt.Akronim))
                {
                    var old = (KontrahentItem)programFK.KontrahenciList.FirstOrDefault(a => a.Akronim.ToUpper() == knt.Akronim.ToUpper());
                    if (old != null) return old;

                } else if(knt.AddByType ==AddByType.CZEK_IMIE_NAZWISKO && programFK.KontrahentExistByPESEL(knt.PESEL))
                {
                    var old = (KontrahentItem)programFK.KontrahenciList.FirstOrDefault(a => a.PESEL == knt.PESEL);
                    if (old != null) return old;
                }
               
            }

            if (!CreateKnt(creator_knt, knt, progress, i))
            {
                return null;
            }
            return knt;
        }

        /// <summary>
        /// Returns the creator's result. On success it copies the new ID from ReturnObject onto
        /// knt, so callers hold an item with a valid ID.
        /// </summary>
        private bool CreateKnt(ICreatorItem c, KontrahentItem knt, IProgress<ProgressItem> progress, int i)
        {

            var test = c.Create(knt);

            if (test == true)
            {
                IKontrahentItem o = (IKontrahentItem)c.ReturnObject;
                if (progress != null)
                    progress.Report(new ProgressItem
                    {
                        Value = i,
                        Message = Langs.Konektor.UtworzonoKontrahenta+", Akronim: " + knt.Akronim
                    });

                knt.ID = o.ID;
            }
            else
            if (progress != null)
                progress.Report(new ProgressItem
                {
                    Value = i,
                    Message = Langs.Konektor.BladDodawaniaKontrahenta + " " + knt.Nazwa + "\n" + c.Error,
                    IsError = true
                });
            return test;
        }
        #endregion

        #region Enums
#pragma warning disable IDE1006 // Style formatowania nazewnictwa
        /// <summary>
        /// Picked in AddOne from the invoice's identifier type and read only by the switch in
        /// CreateKntItem, which sets the contractor type, the AddByType mode and the identity
        /// fields from it.
        /// </summary>
        enum SposobDodaniaKnt
        {
            Nip = 0,
            Pesel = 10,
            NipZagr = 20,
            PeselPusty = 30,
            NipPusty = 40,

        }
#pragma warning restore IDE1006 // Style formatowania nazewnictwa
        #endregion
    }
}
