/*
 * Holds the contractor, application context, SOAP client and an initially empty invoice list that
 * code built on this class works with. SetIdentyfikator turns the buyer's identifier-type code and
 * person flag from incoming data into the Identyfikator value stored on an online invoice. The
 * constructor stores the three arguments as given and creates the list, so Faktury is non-null
 * from construction on.
 */
using Common.Enums;
using Fk.Core.Interfaces;
using Meltalix.Business;
using Meltalix.Business.ExternalApi;
using Meltalix.Data.Interfaces;
using Meltalix.DB;
using Meltalix.DB.Model;
using NHibernate;
using System.Collections.Generic;

namespace Common.Konektor.Creators
{
    public class FakturaOnlineCreateCore
    {
        protected Kontrahenci klient;
        protected ContextApp context;
        protected List<FakturyOnline> faktury;
        protected SOAPMeltalix soap;
        public Kontrahenci Klient { get {
                return klient;
            } set
            {
                this.klient = value;
            } }

        /// <summary>
        /// Read-only reference, but the list itself can still be filled or cleared by callers.
        /// </summary>
        public List<FakturyOnline> Faktury { get
            {
                return faktury;
            }
        }

      

        public FakturaOnlineCreateCore(Kontrahenci klient,ContextApp context,SOAPMeltalix soap)
        {
            this.klient = klient;
            this.context = context;
            this.soap = soap;
            faktury = new List<FakturyOnline>();
        }

       

        /// <summary>
        /// First maps the type code: "0" to NIP, "10" to Pesel, "20" to Zagraniczny. A person flag
        /// of "1" then overrides that mapping. For example, code "0" with flag "1" and ident "123"
        /// ends as Pesel, while flag "1" with an empty ident ends as Inny.
        /// </summary>
        protected void SetIdentyfikator(FakturyOnline f, string buyerNipType, string buyerIsPerson, string ident)
        {
            switch (buyerNipType)
            {
                case "0":
                    f.Identyfikator = Identyfikator.NIP;
                    break;
                case "10":
                    f.Identyfikator = Identyfikator.Pesel;
                    break;
                case "20":
                    f.Identyfikator = Identyfikator.Zagraniczny;
                    break;
                // An unrecognised code leaves Identyfikator as it already was, unless the person
                // check below sets it.
                default:

                    break;
            }

            if (buyerIsPerson == "1" && string.IsNullOrEmpty(ident))
            {
                f.Identyfikator = Identyfikator.Inny;
            }
            else if(buyerIsPerson == "1" && !string.IsNullOrEmpty(ident))
            {
                f.Identyfikator = Identyfikator.Pesel;
            }
        }
    }
}
