// Stand-in for the InsERT nexo SDK (InsERT.Moria.Ksiegowosc): the business-operation descriptions
// of the company database and the business object that creates one.
using InsERT.Moria.API;
using InsERT.Moria.ModelDanych;
using InsERT.Mox.ObiektyBiznesowe;

namespace InsERT.Moria.Ksiegowosc
{
    public class OpisyOperacjiGospodarczych : Kolekcja<OpisOperacjiGospodarczej>
    {
        public OpisyOperacjiGospodarczych(BazaNexo baza) : base(baza)
        {
        }

        public OpisOperacjiBO Utworz() => new OpisOperacjiBO(Baza, new OpisOperacjiGospodarczej());
    }

    public class OpisOperacjiBO : ObiektBiznesowy<OpisOperacjiGospodarczej>
    {
        public OpisOperacjiBO(BazaNexo baza, OpisOperacjiGospodarczej dane) : base(baza, dane)
        {
        }
    }
}
