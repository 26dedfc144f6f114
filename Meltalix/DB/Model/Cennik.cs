namespace Meltalix.DB.Model
{
    /// <summary>
    /// A price-list entry of the office's extra services, linked to the accounting program's
    /// product (CennikFkId, CennikFkKod); JednMiary 0 bills per entry, otherwise per hour.
    /// </summary>
    public class Cennik
    {
        public virtual int ID { get; set; }
        public virtual string Nazwa { get; set; }
        public virtual int? CennikFkId { get; set; }
        public virtual string CennikFkKod { get; set; }
        public virtual int JednMiary { get; set; }
        public virtual decimal Wartosc { get; set; }
    }
}
