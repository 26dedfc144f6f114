/*
 * Groups every income, contribution and exempt-revenue section of the taxpayer into one object
 * that serializes under the record's income key. Each property maps to its own JSON key, but
 * several categories share one nested type, so their JSON shapes match. The constructor builds all
 * sections up front, so the whole tree exists before any value is set.
 */
using Newtonsoft.Json;

namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel
{
    public class TaxpayerIncome
    {
        /// <summary>
        /// These three categories share Kup50WithBaseAndExemptIncome, so they carry identical
        /// substructures under different keys.
        /// </summary>
        [JsonProperty("Naleznosci_stosunek_pracy")]
        public Kup50WithBaseAndExemptIncome EmploymentIncome { get; set; }

        [JsonProperty("Naleznosci_stosunek_pracy_26lat")]
        public Kup50WithBaseAndExemptIncome EmploymentIncome26Under { get; set; }

        [JsonProperty("Naleznosci_wiek_emerytalny")]
        public Kup50WithBaseAndExemptIncome RetirementIncome { get; set; }

        [JsonProperty("Emeryt_renty_zagr")]
        public ExemptIncomeWithoutCosts ForeignPensionIncome { get; set; }

        /// <summary>
        /// These four categories share CostsWithBase, so a change to that type alters all four JSON
        /// sections at once.
        /// </summary>
        [JsonProperty("Dzialalnosc_wykonywana_osob")]
        public CostsWithBase PersonalActivityIncome { get; set; }

        [JsonProperty("Naleznosci_umowy_zlecenia")]
        public CostsWithBase ContractIncome { get; set; }

        [JsonProperty("Naleznosci_umowy_zlecenia_26lat")]
        public CostsWithBase ContractIncome26Under { get; set; }

        [JsonProperty("Naleznosci_umowy_zlecenia_wiek_emeryt")]
        public CostsWithBase ContractIncomeRetirementAge { get; set; }
        
        [JsonProperty("Prawa_autorskie")]
        public Kup50BaseWithoutCost CopyrightIncome { get; set; }

        /// <summary>
        /// These five categories share RevenueIncomeTax; the rest each have their own type.
        /// </summary>
        [JsonProperty("Naleznosci_praktyki_staze")]
        public RevenueIncomeTax InternshipIncome { get; set; }

        [JsonProperty("Naleznosci_praktyki_staze_26lat")]
        public RevenueIncomeTax InternshipIncome26Under { get; set; }

        [JsonProperty("Zasilki_macierzynskie")]
        public RevenueIncomeTax MaternityBenefitIncome { get; set; }

        [JsonProperty("Zasilki_macierzynskie_26lat")]
        public RevenueIncomeTax MaternityBenefitIncome26Under { get; set; }

        [JsonProperty("Zasilki_macierzynskie_wiek_emeryt")]
        public RevenueIncomeTax MaternityBenefitIncomeRetirementAge { get; set; }

        [JsonProperty("Inne_zrodla")]
        public ExemptIncomeWithBase OtherSourcesIncome { get; set; }

        [JsonProperty("Skladki")]
        public Contributions Contributions { get; set; }

        [JsonProperty("Przychody_zwolnione")]
        public ExemptRevenue ExemptRevenue { get; set; }

        [JsonProperty("Przychody_art20ust1")]
        public Article20Revenue Article20Revenue { get; set; }

        /// <summary>
        /// Creating all 18 sections means a new instance serializes with every key present as an
        /// object rather than null, and callers can set nested values without null checks. On
        /// deserialization, Newtonsoft's default reuse fills these existing objects, but a JSON
        /// null still replaces one with null.
        /// </summary>
        public TaxpayerIncome()
        {
            EmploymentIncome = new Kup50WithBaseAndExemptIncome();
            EmploymentIncome26Under = new Kup50WithBaseAndExemptIncome();
            RetirementIncome = new Kup50WithBaseAndExemptIncome();
            ForeignPensionIncome = new ExemptIncomeWithoutCosts();
            PersonalActivityIncome = new CostsWithBase();
            ContractIncome = new CostsWithBase();
            ContractIncome26Under = new CostsWithBase();
            ContractIncomeRetirementAge = new CostsWithBase();
            CopyrightIncome = new Kup50BaseWithoutCost();
            InternshipIncome = new RevenueIncomeTax();
            InternshipIncome26Under = new RevenueIncomeTax();
            MaternityBenefitIncome = new RevenueIncomeTax();
            MaternityBenefitIncome26Under = new RevenueIncomeTax();
            MaternityBenefitIncomeRetirementAge = new RevenueIncomeTax();
            OtherSourcesIncome = new ExemptIncomeWithBase();
            Contributions = new Contributions();
            ExemptRevenue = new ExemptRevenue();
            Article20Revenue = new Article20Revenue();
        }
    }
}
