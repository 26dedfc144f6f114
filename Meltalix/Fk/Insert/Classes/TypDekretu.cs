namespace Fk.Insert.Classes
{
    /// <summary>
    /// A decree type of InsERT GT: its symbol and the kind of register whose entries it posts
    /// (TypEwidencji, as the program numbers it).
    /// </summary>
    public class TypDekretu
    {
        public string Symbol { get; set; }
        public int? TypEwidencji { get; set; }
    }
}
