namespace Common.FK.Items
{
    /// <summary>
    /// A named integer value of an accounting-program list (kinds, columns, deductions).
    /// </summary>
    public class DaneClass
    {
        public string Nazwa { get; set; } = string.Empty;
        public int Wartosc { get; set; }

        public DaneClass(string nazwa, int wartosc)
        {
            Nazwa = nazwa;
            Wartosc = wartosc;
        }

        public override string ToString()
        {
            return Nazwa;
        }
    }
}
