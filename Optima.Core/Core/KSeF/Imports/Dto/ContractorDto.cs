namespace Optima.Core.KSeF.Imports.Dto
{
    /// <summary>
    /// Holds contractor defaults, such as the preferred payment form, the payment term and the
    /// seller and buyer categories. The trailing comments give the matching field names.
    /// </summary>
    public class ContractorDto
    {
        public int? ContractorId { get; set; }       // Id
        public int? PodmiotTyp { get; set; }  // PodmiotTyp

        public int? PaymentFormId { get; set; }     // Id platnościa preferowana
        public int? TerminPlatnosci { get; set; }  // TerminPlatnosci

        /// <summary>
        /// The S fields hold the seller category and the Z fields hold the buyer category.
        /// </summary>
        public int? KatIDS { get; set; }      // KategoriaId dla sprzedawcy
        public string SellerGeneralCode { get; set; }  // KodOgolny
        public string SellerDetailedCode { get; set; }   // KodSzczegol
        public string OpisS { get; set; }  // OpisSzczegol

        public int? BuyerCategoryId { get; set; }      // KategoriaId dla zamawiającego
        public string BuyerGeneralCode { get; set; }  // KodOgolny
        public string BuyerDetailedCode { get; set; }   // KodSzczegol
        public string OpisZ { get; set; }  // OpisSzczegol

        /// <summary>
        /// The column names ContractorRepository's query gives the id, payment form and buyer
        /// category; Dapper fills the properties above through them.
        /// </summary>
        public int? KntId { set => ContractorId = value; }
        public int? FPlId { set => PaymentFormId = value; }
        public int? KatIDZ { set => BuyerCategoryId = value; }
    }
}
