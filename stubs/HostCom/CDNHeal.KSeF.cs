// Stand-in for the accounting host's COM automation API, library CDNHeal: the address of a party on
// a document and the contractor, currency, payment form, account and bank members the e-invoice
// (KSeF) export reads. Objects keep what is set on them.
namespace CDNHeal
{
    public partial interface IAdres
    {
        string Wojewodztwo { get; set; }
        string Powiat { get; set; }
        string Gmina { get; set; }
        string Ulica { get; set; }
        string NrDomu { get; set; }
        string NrLokalu { get; set; }
        string Miasto { get; set; }
        string KodPocztowy { get; set; }
        string Poczta { get; set; }
    }

    public class Adres : IAdres
    {
        public string Wojewodztwo { get; set; }
        public string Powiat { get; set; }
        public string Gmina { get; set; }
        public string Ulica { get; set; }
        public string NrDomu { get; set; }
        public string NrLokalu { get; set; }
        public string Miasto { get; set; }
        public string KodPocztowy { get; set; }
        public string Poczta { get; set; }
    }

    public partial interface IKontrahent
    {
        int ID { get; }
        int PodmiotTyp { get; set; }
        string Nazwa1 { get; set; }
        string Nazwa2 { get; set; }
        string Nazwa3 { get; set; }
        Adres Adres { get; set; }
        string Telefon { get; set; }
        string Email { get; set; }
    }

    public partial class Kontrahent
    {
        public int PodmiotTyp { get; set; } = 1;
        public string Nazwa1 { get; set; }
        public string Nazwa2 { get; set; }
        public string Nazwa3 { get; set; }
        public Adres Adres { get; set; } = new Adres();
        public string Telefon { get; set; }
        public string Email { get; set; }
    }

    public partial interface IWaluta
    {
        string Symbol { get; set; }
    }

    public partial class Waluta
    {
        public string Symbol { get; set; }
    }

    public partial interface IFormaPlatnosci
    {
        string Nazwa { get; set; }
        IRachunek Rachunek { get; set; }
    }

    public partial class FormaPlatnosci
    {
        public string Nazwa { get; set; }
        public IRachunek Rachunek { get; set; }
    }

    public partial interface IRachunek
    {
        string RachunekNr { get; set; }
        IBank Bank { get; set; }
    }

    public partial class Rachunek
    {
        public string RachunekNr { get; set; }
        public IBank Bank { get; set; }
    }

    public partial interface IBank
    {
        string Swift { get; set; }
        string NazwaPelna { get; set; }
    }

    public partial class Bank
    {
        public string Swift { get; set; }
        public string NazwaPelna { get; set; }
    }
}
