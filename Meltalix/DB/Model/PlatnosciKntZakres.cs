namespace Meltalix.DB.Model
{
    /// <summary>
    /// One tier of a fee: from ZakresOd to ZakresDo documents (no upper end when null) the fee is
    /// Kwota, kept in hundredths.
    /// </summary>
    public class PlatnosciKntZakres
    {
        public virtual int ID { get; set; }
        public virtual PlatnosciKnt Platnosc { get; set; }
        public virtual int ZakresOd { get; set; }
        public virtual int? ZakresDo { get; set; }
        public virtual long Kwota { get; set; }
    }
}
