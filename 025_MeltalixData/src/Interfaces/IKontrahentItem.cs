namespace Meltalix.Data.Interfaces
{
    /// <summary>
    /// A contractor of the accounting program.
    /// </summary>
    public interface IKontrahentItem
    {
        int ID { get; set; }
        string NIP { get; set; }
        string PESEL { get; set; }
        string Akronim { get; set; }
        string Nazwa { get; set; }
    }
}
