namespace Meltalix.Data.Interfaces
{
    /// <summary>
    /// A printout of a document of the accounting program into a file.
    /// </summary>
    public interface IWydruk
    {
        string Error { get; set; }
        string FileName { get; set; }
        IProgramFKClass Program { get; set; }

        /// <summary>
        /// Prints document id_dok with template wydruk_id into dest_path; false with Error set on
        /// failure, FileName set on success.
        /// </summary>
        bool Print(string id_dok, string wydruk_id, string dest_path, string nazwa, string filterName);
    }
}
