namespace Fk.Insert
{
    /// <summary>
    /// Special VAT case of an InsERT GT purchase entry (vehicles and their equipment).
    /// </summary>
    public enum PrzypadekSzczegolny
    {
        NieDotyczy,
        MaleTransportowe,
        OsobowoJadalne,
        Wyposazone100_Z_OPodatkowanie,
        Wyposazone60_Z_OPodatkowanie
    }
}
