namespace Fk.InsertNexo.ApiItems
{
    /// <summary>
    /// The nexo product a session is started for; sent as UruchomSfereRequest.ProductId.
    /// </summary>
    public enum NexoProducts
    {
        PelnaKsiegowosc,
        KsiegaPrzychodow,
        Sprzedaz
    }
}
