namespace Meltalix.Data.Interfaces
{
    /// <summary>
    /// An object a creator adds to the accounting program; ID is its id there once added.
    /// </summary>
    public interface IAddedObject
    {
        int ID { get; set; }
    }
}
