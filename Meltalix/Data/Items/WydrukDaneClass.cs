namespace Meltalix.Data.Items
{
    /// <summary>
    /// A printout template of the accounting program.
    /// </summary>
    public class WydrukDaneClass
    {
        /// <summary>
        /// For a report of the program's own: the ICustomReport type that makes it.
        /// </summary>
        public System.Type WydrukInstance { get; set; }
    }
}
