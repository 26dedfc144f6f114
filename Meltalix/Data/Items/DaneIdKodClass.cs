/*
 * Generic ID, code, name and value item. Its constructors accept the ID as an int, as a boxed
 * number, or as a Guid from which an int ID is derived.
 */
using Meltalix.Data.Interfaces;
using System;

namespace Meltalix.Data.Items
{
    public class DaneIdKodClass : IAddedObject
    {
        public int ID { get; set; }
        /// <summary>
        /// new Guid() is Guid.Empty. Only the Guid constructor sets a real value.
        /// </summary>
        public Guid Guid { get; set; } = new Guid();
        public string Kod { get; set; } = string.Empty;
        public string Nazwa { get; set; } = string.Empty;
        public Object? Wartosc { get; set; }

        public DaneIdKodClass(int id, string kod, string nazwa, Object? wartosc)
        {
            this.ID = id;
            this.Kod = kod;
            this.Nazwa = nazwa;
            this.Wartosc = wartosc;
        }

        /// <summary>
        /// An id given as a boxed number (as the programs' lists hand it over) is read as int.
        /// </summary>
        public DaneIdKodClass(Object id, string kod, string nazwa, Object? wartosc) : this(Convert.ToInt32(id), kod, nazwa, wartosc)
        {
        }


        /// <summary>
        /// ID comes from GuidToInt, an MD5-based hash, so two different Guids can end up with the
        /// same ID while their Guid values still differ.
        /// </summary>
        public DaneIdKodClass(Guid guid, string kod, string nazwa, Object? wartosc)
        {
            this.Guid = guid;
            this.ID = guid.GuidToInt();
            this.Kod = kod;
            this.Nazwa = nazwa;
            this.Wartosc = wartosc;
        }

        /// <summary>
        /// Leaves ID at 0, Guid empty, Kod and Nazwa empty, and Wartosc null.
        /// </summary>
        public DaneIdKodClass()
        {
            
        }

        /// <summary>
        /// Formats as ID, code in brackets, then name, for example "12 [ABC] Name".
        /// </summary>
        public override string ToString()
        {
            return $"{ID} [{Kod}] {Nazwa}";
        }
    }
}
