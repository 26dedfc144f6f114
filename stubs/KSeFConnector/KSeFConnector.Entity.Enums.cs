// Stand-in for the e-invoicing SDK (KSeFConnector.*), namespace KSeFConnector.Entity.Enums: the
// code lists of the public invoice schemas FA(2)/FA(3) that the code uses, the invoice schema of a
// session and the environment of the public service. ConnectionMode keeps the numbers the
// library stores in SQL (0 demo, 1 test, 2 production).
using System.Xml.Serialization;

namespace KSeFConnector.Entity.Enums
{
    public enum ConnectionMode
    {
        Demo = 0,
        Test = 1,
        Production = 2
    }

    public enum InvoiceSchema
    {
        FA2,
        FA3
    }

    public enum TKodKraju
    {
        AD, AE, AF, AG, AI, AL, AM, AO, AQ, AR, AS, AT, AU, AW, AX, AZ, BA, BB, BD, BE, BF, BG, BH, BI, BJ, BL, BM, BN, BO, BQ, BR, BS, BT, BV, BW, BY, BZ,
        CA, CC, CD, CF, CG, CH, CI, CK, CL, CM, CN, CO, CR, CU, CV, CW, CX, CY, CZ, DE, DJ, DK, DM, DO, DZ, EC, EE, EG, EH, ER, ES, ET, FI, FJ, FK, FM, FO, FR,
        GA, GB, GD, GE, GF, GG, GH, GI, GL, GM, GN, GP, GQ, GR, GS, GT, GU, GW, GY, HK, HM, HN, HR, HT, HU, ID, IE, IL, IM, IN, IO, IQ, IR, IS, IT, JE, JM, JO, JP,
        KE, KG, KH, KI, KM, KN, KP, KR, KW, KY, KZ, LA, LB, LC, LI, LK, LR, LS, LT, LU, LV, LY, MA, MC, MD, ME, MF, MG, MH, MK, ML, MM, MN, MO, MP, MQ, MR, MS, MT, MU, MV, MW, MX, MY, MZ,
        NA, NC, NE, NF, NG, NI, NL, NO, NP, NR, NU, NZ, OM, PA, PE, PF, PG, PH, PK, PL, PM, PN, PR, PS, PT, PW, PY, QA, RE, RO, RS, RU, RW,
        SA, SB, SC, SD, SE, SG, SH, SI, SJ, SK, SL, SM, SN, SO, SR, SS, ST, SV, SX, SY, SZ, TC, TD, TF, TG, TH, TJ, TK, TL, TM, TN, TO, TR, TT, TV, TW, TZ,
        UA, UG, UM, US, UY, UZ, VA, VC, VE, VG, VI, VN, VU, WF, WS, XI, XK, YE, YT, ZA, ZM, ZW
    }

    public enum TKodyKrajowUE
    {
        AT, BE, BG, CY, CZ, DK, EE, FI, FR, DE, EL, HR, HU, IE, IT, LV, LT, LU, MT, NL, PL, PT, RO, SK, SI, ES, SE, XI
    }

    public enum TKodWaluty
    {
        PLN, AED, AUD, BGN, BRL, CAD, CHF, CNY, CZK, DKK, EUR, GBP, HKD, HUF, IDR, ILS, INR, ISK, JPY, KRW, MXN, MYR, NOK, NZD, PHP, RON, RSD, RUB, SEK, SGD, THB, TRY, UAH, USD, ZAR
    }

    public enum TStawkaPodatku
    {
        [XmlEnum("23")] Stawka23,
        [XmlEnum("22")] Stawka22,
        [XmlEnum("8")] Stawka8,
        [XmlEnum("7")] ProceduraMarzy,
        [XmlEnum("5")] PrzepisuOStawce5,
        [XmlEnum("4")] ZK,
        [XmlEnum("3")] SW,
        [XmlEnum("0 KR")] SprzedazZwolnionaZDostawWewnatrzwspolnotowych,
        [XmlEnum("0 WDT")] WSTO_EE,
        [XmlEnum("0 EX")] WDT_ExportPoza_EU,
        [XmlEnum("zw")] Zwolniona,
        [XmlEnum("oo")] BrakStawki,
        [XmlEnum("np I")] NP,
        [XmlEnum("np II")] NP_P2
    }

    public enum TRodzajFaktury
    {
        VAT,
        KOR,
        ZAL,
        ROZ,
        UPR,
        KOR_ZAL,
        KOR_ROZ
    }

    public enum TFormaPlatnosci
    {
        [XmlEnum("1")] Gotowka = 1,
        [XmlEnum("2")] Karta = 2,
        [XmlEnum("3")] Bon = 3,
        [XmlEnum("4")] Czek = 4,
        [XmlEnum("5")] Kredyt = 5,
        [XmlEnum("6")] Przelew = 6,
        [XmlEnum("7")] Mobilna = 7
    }

    /// <summary>Role of a third party; the schema numbers them from 1, the members from 0.</summary>
    public enum TRolaPodmiotu3
    {
        [XmlEnum("1")] Item1,
        [XmlEnum("2")] Item2,
        [XmlEnum("3")] Item3,
        [XmlEnum("4")] Item4,
        [XmlEnum("5")] Item5,
        [XmlEnum("6")] Item6,
        [XmlEnum("7")] Item7,
        [XmlEnum("8")] Item8,
        [XmlEnum("9")] Item9,
        [XmlEnum("10")] Item10,
        [XmlEnum("11")] Item11
    }

    public enum TGTU
    {
        GTU_01, GTU_02, GTU_03, GTU_04, GTU_05, GTU_06, GTU_07, GTU_08, GTU_09, GTU_10, GTU_11, GTU_12, GTU_13
    }

    public enum TOznaczenieProcedury
    {
        WSTO_EE, IED, TT_D, I_42, I_63, B_SPV, B_SPV_DOSTAWA, B_MPV_PROWIZJA
    }

    public enum TOznaczenieProceduryZ
    {
        WSTO_EE, IED, TT_D, I_42, I_63, B_SPV, B_SPV_DOSTAWA, B_MPV_PROWIZJA
    }

    public enum TLadunek
    {
        [XmlEnum("1")] Bania = 1,
        [XmlEnum("2")] Beczka,
        [XmlEnum("3")] Butla,
        [XmlEnum("4")] Karton,
        [XmlEnum("5")] Kanister,
        [XmlEnum("6")] Klatka,
        [XmlEnum("7")] Kontener,
        [XmlEnum("8")] Kosz,
        [XmlEnum("9")] Krata,
        [XmlEnum("10")] Paczka,
        [XmlEnum("11")] Pakiet,
        [XmlEnum("12")] Paleta,
        [XmlEnum("13")] KontenerKontener,
        [XmlEnum("14")] Puszka,
        [XmlEnum("15")] Skrzynia,
        [XmlEnum("16")] Tank,
        [XmlEnum("17")] Worek,
        [XmlEnum("18")] WorekMasowyCiekły,
        [XmlEnum("19")] WorekMasowyStały,
        [XmlEnum("20")] OpakowanieZbiorcze
    }

    public enum TRodzajTransportu
    {
        [XmlEnum("1")] Morski = 1,
        [XmlEnum("2")] Kolejowy,
        [XmlEnum("3")] Drogowy,
        [XmlEnum("4")] Lotniczy,
        [XmlEnum("5")] PrzesyłkaPocztowa,
        [XmlEnum("7")] InstalacjeStałetransportowe = 7,
        [XmlEnum("8")] ŻeglugaŚródlądowa
    }
}
