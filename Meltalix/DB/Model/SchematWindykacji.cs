using Common.Enums;
using System.Collections.Generic;

namespace Meltalix.DB.Model
{
    /// <summary>
    /// A debt-collection scheme and the clients it applies to, for payment calls and for debit notes.
    /// </summary>
    public class SchematWindykacji
    {
        public virtual int ID { get; set; }
        public virtual string Nazwa { get; set; }
        public virtual bool Nieaktywny { get; set; }
        public virtual TypSchematuWindyk TypSchematu { get; set; }
        public virtual IList<Kontrahenci> Kontrahenci { get; set; } = new List<Kontrahenci>();
        public virtual IList<Kontrahenci> KontrahenciNoty { get; set; } = new List<Kontrahenci>();
    }
}
