// Stand-in for the accounting host's COM automation API, library CDNDeklaracje: the declaration type
// (the DkN_TypDeklar column). The members are the names the code uses; the values are the stand-in's
// own, except CitPd7aInd = 5: the PIT-11 flow dispatches on it and stores it in DkN_TypDeklar, where
// its own SQL finds PIT-11s (DkN_TypDeklar = 5). 120 (DRA) is only cast, never named. From 10 on: the
// types the declaration calculators name.
namespace CDNDeklaracje
{
    public enum TypDeklarEnum
    {
        TypDeklar_CIT = 1,
        TypDeklar_CIT8 = 2,
        TypDeklar_PIT4R = 3,
        PódatekCyftowy = 4,
        CitPd7aInd = 5,
        IFTMiesięcznie = 6,
        IFTLiniowa = 7,
        dPIT36_PIT36L = 8,
        dUPL_PIT36_PIT36L = 9,
        TypDeklar_VATUE = 10,
        TypDeklar_VAT27 = 11,
        TypDeklar_VAT9M = 12,
        TypDeklar_VAT8 = 13,
        TypDeklar_PIT28 = 14,
        TypDeklar_PIT8AR = 15,
        TypDeklar_JPKV7 = 16,
        TypDeklar_ZaliczkaPIT4R = 17,
        TypDeklar_ZaliczkaPIT8AR = 18,
        TypDeklar_ZaliczkaPIT36 = 19,
        TypDeklar_ZaliczkaPIT36L = 20,
        TypDeklar_ZaliczkaPIT28 = 21,
    }
}
