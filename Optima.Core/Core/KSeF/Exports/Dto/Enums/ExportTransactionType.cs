namespace Optima.Core.KSeF.Exports.Dto.Enums
{
    /// <summary>
    /// P_18 — Rodzaj transakcji transgranicznej.
    /// Mapped from <see cref="CDNHlmn.DokumentHaMag.Vatt_KodEksportuStatsEksportu"/>.
    /// </summary>
    public enum ExportTransactionType
    {
        /// <summary>1 — Transakcja krajowa</summary>
        National = 0,

        /// <summary>2 — Transakcja INNA niż z RŚSNR</summary>
        NonEU = 1,

        /// <summary>3 — Transakcja INNA niż z RŚSNR z zastosowaniem alternatywnego zwrotu VAT</summary>
        NonEUVatRefund = 2,

        /// <summary>4 — Transakcja z RŚSNR</summary>
        IntraCommunity = 3,

        /// <summary>5 — Transakcja trójstronna WNT z RŚSNR</summary>
        ThreeSidedIntraCommunity = 4,

        /// <summary>6 — Transakcja na rzecz nabywcy będącego czynnym podatnikiem otrzymującym WDT</summary>
        PurchaserIsTaxPayer = 5,

        /// <summary>7 — Sprzedaż poza terytorium kraju,RŚSNR lub obszarami poza UE do oznaczania stawką NP</summary>
        OutsideCountryTerritory = 6,

        /// <summary>8 — Sprzedaż poza terytorium kraju, RŚSNR lub obszarami poza UE do oznaczania stawką NP z VAT</summary>
        OutsideCountryTerritoryNPRate = 7,

        /// <summary>9 — Wewnątrzwspólnotowa dostawa towarów na rzecz nabywcy innego niż podatnik VAT czynny</summary>
        IntraCommunityCustomerIsTaxpayer = 8,

        /// <summary>10 — Inna niż wewnątrzwspólnotowa dostawa towarów na rzecz nabywcy innego niż podatnik VAT czynny</summary>
        NonEUCustomerIsTaxpayer = 9,

        /// <summary>11 — Dostawa w procedurze OSS</summary>
        OSSProcedure = 10,

        /// <summary>12 — Dostawa w procedurze MŚP</summary>
        SMEProcedure = 11
    }
}
