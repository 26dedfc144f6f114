namespace Meltalix.DB.Model
{
    /// <summary>
    /// One setting of the program: its field name and its value as text.
    /// </summary>
    public class Konfiguracja
    {
        public virtual int ID { get; set; }
        public virtual string Pole { get; set; }
        public virtual string Wartosc { get; set; }
    }
}
