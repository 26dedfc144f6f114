// Stand-in for the InsERT nexo SDK (InsERT.Moria.API): a collection of the SDK's objects and the
// read access to what the company database holds of them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace InsERT.Moria.API
{
    /// <summary>The objects of one kind in the company database, as the session gives them.</summary>
    public class Kolekcja<T>
    {
        protected readonly BazaNexo Baza;

        public Kolekcja(BazaNexo baza)
        {
            Baza = baza;
        }

        public DaneKolekcji<T> Dane => new DaneKolekcji<T>(Baza);
    }

    /// <summary>Reads of the stored objects.</summary>
    public class DaneKolekcji<T>
    {
        private readonly BazaNexo baza;

        public DaneKolekcji(BazaNexo baza)
        {
            this.baza = baza;
        }

        public IEnumerable<T> Wszystkie() => baza.Tabela<T>();

        public IEnumerable<T> Wszystkie(Func<T, bool> warunek) => baza.Tabela<T>().Where(warunek);

        /// <summary>The first object meeting the condition, or null.</summary>
        public T Pierwszy(Func<T, bool> warunek) => baza.Tabela<T>().FirstOrDefault(warunek);
    }
}
