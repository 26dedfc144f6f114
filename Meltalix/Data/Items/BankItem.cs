/*
 * Plain holder for a bank's ID, name, acronym, clearing number and city, with empty-string
 * defaults.
 */
namespace Meltalix.Data.Items
{
    public class BankItem
    {
        public int ID { get; set; }
        public string Nazwa { set; get; } = string.Empty;
        public string Akronim { set; get; } = string.Empty;
        public string NrRozliczeniowy { set; get; } = string.Empty;
        public string Miasto { set; get; } = string.Empty;
    }
}
