/*
 * Document-definition holder that carries only an optional symbol.
 */
namespace Meltalix.Data.Items
{
    public class DefDokumentuFk
    {
        public string? Symbol { set; get; }

        public DefDokumentuFk()
        {

        }
    }
}
