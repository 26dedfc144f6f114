/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace VinWin.Analizer
{
    public class IWindykacjaItem
    {
        public IWindykacjaItem()
        {
        }
    }
}
