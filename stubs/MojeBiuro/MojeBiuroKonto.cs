// Stand-in for the MojeBiuro accounting service as the connector uses it: accounts with their
// password and companies, each company with its contractors, kept in memory. What is added to a
// company stays there for later sign-ins.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MojeBiuroApi
{
    public class MojeBiuroKonto
    {
        private static readonly List<MojeBiuroKonto> konta = new List<MojeBiuroKonto>();
        private string haslo;

        public string Login { get; private set; }
        public List<MojeBiuroFirma> Firmy { get; } = new List<MojeBiuroFirma>();

        /// <summary>A new account with no companies.</summary>
        public static MojeBiuroKonto Zaloz(string login, string haslo)
        {
            var konto = new MojeBiuroKonto { Login = login, haslo = haslo };
            lock (konta) konta.Add(konto);
            return konto;
        }

        /// <summary>The account of the login and password; wrong ones throw.</summary>
        public static MojeBiuroKonto Zaloguj(string login, string haslo)
        {
            lock (konta)
                return konta.FirstOrDefault(k => k.Login == login && k.haslo == haslo) ?? throw new Exception("Nieprawidłowy login lub hasło");
        }
    }

    public class MojeBiuroFirma
    {
        public string Nazwa { get; set; }
        public string NIP { get; set; }
        public List<MojeBiuroKontrahent> Kontrahenci { get; } = new List<MojeBiuroKontrahent>();

        /// <summary>Adds the contractor under a new ID.</summary>
        public void Dodaj(MojeBiuroKontrahent kontrahent)
        {
            lock (Kontrahenci)
            {
                kontrahent.ID = Kontrahenci.Count == 0 ? 1 : Kontrahenci.Max(k => k.ID) + 1;
                Kontrahenci.Add(kontrahent);
            }
        }
    }

    public class MojeBiuroKontrahent
    {
        public int ID { get; set; }
        public string Kod { get; set; }
        public string Nazwa { get; set; }
        public string NIP { get; set; }
        public string PESEL { get; set; }
        public string Ulica { get; set; }
        public string NrDomu { get; set; }
        public string NrLokalu { get; set; }
        public string KodPocztowy { get; set; }
        public string Miejscowosc { get; set; }
    }
}
