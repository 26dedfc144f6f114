namespace Meltalix.Data.Items
{
    /// <summary>
    /// A tax record of a company read for a declaration.
    /// </summary>
    public class Podatek
    {
    }
}
