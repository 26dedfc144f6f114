/*
 * Maps one row of CDN.DeklElem: a numbered value linked to its DeklNag header through DkE_DkNID,
 * with two decimal columns and a text column.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Optima.Core.DeclarationsService.DeclarationsDbServices
{
    [Table("DeklElem", Schema = "CDN")]
    public class DeklElem
    {
        [Key]
        public int DkE_DkEID { get; set; }

        public int DkE_DkNID { get; set; }

        public int DkE_Numer { get; set; }

        public decimal DkE_WartoscL { get; set; }

        public decimal DkE_WartoscM { get; set; }

        public string DkE_WartoscTekst { get; set; }

        public string DkE_Opis { get; set; }

        [ForeignKey("DkE_DkNID")]
        public virtual DeklNag DeklNag { get; set; }

        public DeklElem()
        {
            // Both strings start empty, so rows that set only numbers never carry null text.
            this.DkE_WartoscTekst = string.Empty;
            this.DkE_Opis = string.Empty;
        }
    }
}
