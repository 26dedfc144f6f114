// Stand-in for the InsERT nexo SDK (InsERT.Moria.Waluty): the currencies of the company database.
using InsERT.Moria.API;
using InsERT.Moria.ModelDanych;

namespace InsERT.Moria.Waluty
{
    public interface IWaluty
    {
        DaneKolekcji<Waluta> Dane { get; }
    }

    public class Waluty : Kolekcja<Waluta>, IWaluty
    {
        public Waluty(BazaNexo baza) : base(baza)
        {
        }
    }
}
