namespace Meltalix.Data.Items
{
    /// <summary>
    /// A switch of the signed-in company: the company to offer first, and whether every company
    /// may be chosen.
    /// </summary>
    public class ZmienFirmeParam
    {
        public string Firma { get; set; }
        public bool AllFirmy { get; set; } = true;

        public ZmienFirmeParam(string firma)
        {
            this.Firma = firma;
        }
    }
}
