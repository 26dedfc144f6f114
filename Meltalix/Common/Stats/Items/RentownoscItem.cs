/*
 * Holds a client's profitability figures for one statistics run. InitParams stores the
 * per-document cost rates and the flag that chooses the cost formula. Init refreshes the client
 * and reads its tax descriptions. The caller assigns the counts, times and costs; the cost,
 * profit, efficiency and revenue-per-hour properties are computed from them on every read. Reset
 * clears the time and cost inputs and their explanation texts so the object can be filled again.
 */
using Common.Enums;
using Common.Functions;
using Meltalix.DB.Model;
using NHibernate;
using System;
using System.Linq;

namespace Common.Stats.Items
{
    public class RentownoscItem
    {
        public decimal KosztPoprawianiaSzt { get; private set; }

        public decimal KosztSkanowaniaSzt { get; private set; }

        public bool WithRcp { get; private set; } = true;

        public bool KosztyPrac { get; private set; }

        /// <summary>
        /// Should be called before the computed properties are read, because KosztSkanowania,
        /// KosztPoprawiania and KosztPracy multiply by or branch on these values.
        /// </summary>
        public void InitParams(decimal kosztPoprawiania, decimal kosztSkanowania, bool withRcp, bool kosztyPrac)
        {
            KosztPoprawianiaSzt = kosztPoprawiania;
            KosztSkanowaniaSzt = kosztSkanowania;
            WithRcp = withRcp;
            KosztyPrac = kosztyPrac;
        }

        public void Init(Kontrahenci knt, ISession session)
        {
            Klient = knt;
            // odświeżam obiekt bo mogą być zmiany
            session.Refresh(knt);

            var podatnik = knt.PodatnikParametry.FirstOrDefault(x => x.StatusHistoryczny == 1);
            // With no tax record whose StatusHistoryczny is 1, PodatekZasadaStr stays null and
            // PodatekDochodowyRodzaj keeps its "------" default.
            if (podatnik == null)
            {
                return;
            }

            if (podatnik.StatusPodatnika != null)
            {
                PodatekZasadaStr = podatnik.StatusPodatnika.DescriptionAttr();
                switch (podatnik.StatusPodatnika.Value)
                {
                    case RodzajDzialalnosci.Jednoosobowa:
                    case RodzajDzialalnosci.NaPodstawieUmowy:
                        SetPodatekDochodowyRodzaj(podatnik.PodatekZasada);
                        break;
                    case RodzajDzialalnosci.Wspolka:
                        // Only the first partner's income-tax rule is shown; with no partners the
                        // default "------" remains.
                        var wspolnik = podatnik.PodatnikWspolnicy.FirstOrDefault();
                        if(wspolnik != null)
                        {
                            SetPodatekDochodowyRodzaj(wspolnik.PodatekDochodowyZasada);
                        }                        
                        break;
                }
            }
        }

        /// <summary>
        /// Stores the enum's description text, or "------" when no rule is set.
        /// </summary>
        private void SetPodatekDochodowyRodzaj(PodatekDochodowy? pd)
        {
            if (pd == null)
            {
                PodatekDochodowyRodzaj = "------";
                return;
            }
            PodatekDochodowyRodzaj = pd.Value.DescriptionAttr();
        }

        public Kontrahenci Klient { get; protected set; }
        public string PodatekDochodowyRodzaj { get; set; } = "------";
        public string PodatekZasadaStr { get; private set; }



        public decimal KwotaZafakturowania { get; set; }

        /// <summary>
        /// Faktury zakup i sprzedaż (FS, FZ) 
        /// </summary>
        public int DokumentyFkZakup { get; set; }

        /// <summary>
        /// Faktury zakup i sprzedaż (FS, FZ)
        /// </summary>
        public int DokumentyFkSprzedaz { get; set; }
        public int DokumentyFk
        {
            get
            {
                return DokumentyFkZakup + DokumentyFkSprzedaz;
            }
        }

        public int DokumentySkanowaneIlosc { get; set; }
        public decimal KosztSkanowania { get => DokumentySkanowaneIlosc * KosztSkanowaniaSzt; }

        public int DokumentyEva { get; set; } = 0;

        public int DokumentyPoprawioneZakup { get; set; } = 0;
        public int DokumentyPoprawioneSprzedaz { get; set; } = 0;
        public int DokumentyPoprawione { get => DokumentyPoprawioneSprzedaz + DokumentyPoprawioneZakup + DokumentyEva; }
        public decimal KosztPoprawiania { get => DokumentyPoprawione * KosztPoprawianiaSzt; }

        public decimal CzasPracyKsiegowanie { get; set; }
        public decimal CzasPracyPoprawianie { get; set; }
        public decimal KosztRejestracji { get; set; }
        public int CzasRCPMinut { get; set; }
        public decimal KosztPracyRCP { get; set; }
        public decimal KosztKsiegowania { get; set; }        


        /// <summary>
        /// KosztyPrac picks the formula: true uses KosztKsiegowania, false uses KosztRejestracji
        /// plus KosztPracyRCP. For example, 10 scanned documents at 0.50 cost 5, and 4 corrected
        /// documents at 2 cost 8; with KosztRejestracji 20 and KosztPracyRCP 7 the false branch
        /// gives 40.00.
        /// </summary>
        public decimal KosztPracy { get => KosztyPrac? Math.Round(KosztSkanowania + KosztPoprawiania + KosztKsiegowania, 2) : Math.Round(KosztSkanowania + KosztPoprawiania + KosztRejestracji + KosztPracyRCP, 2); }


        public decimal Przychod { get => PoliczPrzychod(); }


        /// <summary>
        /// Zyskowność
        /// </summary>
        public decimal Zyskownosc { get => Math.Round(KwotaZafakturowania - KosztPracy, 2); }

        /// <summary>
        /// Efektywność
        /// </summary>
        public decimal Efektywnosc
        {
            get
            {
                if (KwotaZafakturowania == 0) return 0;
                // Profit as a share of the invoiced amount, for example invoiced 200 with cost 40
                // gives 160 / 200 = 0.80. The zero check avoids a division by zero.
                return Math.Round(Zyskownosc / KwotaZafakturowania, 2);
            }
        }

        public string KosztRejestracjiCalcTxt { get; set; } = string.Empty;
        public string KosztPracyRCPCalcTxt { get; set; } = string.Empty;

        /// <summary>
        /// Liczenie przychodu
        /// </summary>
        private decimal PoliczPrzychod()
        {
            // Total minutes are converted to hours through TimeSpan, for example 90 minutes is 1.5
            // hours, so an invoiced amount of 300 gives 200.00 per hour. With no recorded time the
            // result is 0.
            decimal czasPracyLacznieMinut = CzasPracyKsiegowanie + CzasPracyPoprawianie + CzasRCPMinut;
            if (czasPracyLacznieMinut == 0) return 0;

            var czasPracy = TimeSpan.FromMinutes(Convert.ToDouble(czasPracyLacznieMinut));
            return Math.Round(KwotaZafakturowania / Convert.ToDecimal(czasPracy.TotalHours), 2);
        }

        public void Reset()
        {
            // Document counts, KwotaZafakturowania, CzasRCPMinut and the values set by InitParams
            // are not cleared here.
            CzasPracyKsiegowanie = 0;
            KosztRejestracji = 0;
            CzasPracyPoprawianie = 0;
            KosztPracyRCP = 0;
            KosztKsiegowania = 0;
            KosztRejestracjiCalcTxt = string.Empty; // wynik informacji na temat kalkulacji
            KosztPracyRCPCalcTxt = string.Empty; // wynik informacji na temat kalkulacji
        }
    }
}
