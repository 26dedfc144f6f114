// Stand-in for the accounting host's COM automation API, library CDNWypb: the payroll list and the
// salary calculator, with the members the service library's payroll calls. A list created through
// the API is of the category Programista. Policz adds the employee's payout to the list (type 1),
// once; a closed list takes no payouts and Policz gives 0.
using System;
using System.Collections.Generic;
using System.Linq;

namespace CDNWypb
{
    public enum KategoriaEnum
    {
        Programista = 1,
        Uzytkownik = 2,
    }

    public class Okres
    {
        public DateTime Od { get; set; }
        public DateTime Do { get; set; }
    }

    public class MiesiacDeklaracji
    {
        public short Rok { get; set; }
        public short Miesiac { get; set; }
    }

    public partial interface IListaPlac
    {
        int ID { get; }
        int Zaksiegowana { get; set; }
        int Wyeksportowana { get; set; }
        DateTime Zamknieta { get; set; }
        MiesiacDeklaracji MiesiacDeklaracji { get; }
        int PosiadaWyplaty(int typ);
    }

    public partial class ListaPlac
    {
        public DateTime DataDok { get; set; }
        public Okres Okres { get; } = new Okres();
        public MiesiacDeklaracji MiesiacDeklaracji { get; } = new MiesiacDeklaracji();
        public CDNHeal.DefinicjaDokumentu DefinicjaDokumentu { get; set; }
        public KategoriaEnum Kategoria { get; set; } = KategoriaEnum.Programista;
        public int Zaksiegowana { get; set; }
        public int Wyeksportowana { get; set; }
        public DateTime Zamknieta { get; set; } = new DateTime(1899, 12, 30);

        /// <summary>The payouts on the list: employee id and payout type.</summary>
        public List<(int PracownikId, int Typ)> Wyplaty { get; } = new List<(int PracownikId, int Typ)>();

        public int PosiadaWyplaty(int typ) => Wyplaty.Count(w => w.Typ == typ);
    }

    public partial class PoliczSkladniki
    {
        public ListaPlac ListaPlac { get; set; }
        public CDNPrac.Pracownik Pracownik { get; set; }

        public int Policz()
        {
            if (ListaPlac == null || Pracownik == null || ListaPlac.Zamknieta.Year > 1900)
            {
                return 0;
            }

            if (!ListaPlac.Wyplaty.Any(w => w.PracownikId == Pracownik.ID))
            {
                ListaPlac.Wyplaty.Add((Pracownik.ID, 1));
            }

            return 1;
        }
    }
}
