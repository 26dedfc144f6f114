// Stand-in for the accounting host's COM automation API, library CDNDeklaracje: the declaration
// object ("CDNDeklaracje.Deklaracje") as the service library's declarations calculate, lock, delete
// and prepare it, and the e-declaration object. OnLoadDoc lays out the form for the declaration's
// type and period; Policz calculates it (a form not laid out cannot be calculated) and keeps its
// values, read back through get_Wartosc.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CDNBase;

namespace CDNDeklaracje
{
    public enum DeclarationWebEditModeEnum
    {
        DeclarationWEBEditMode_Computation = 1,
    }

    public partial interface IDeklaracja2
    {
        int ID { get; }
        TypDeklarEnum TypDeklar { get; set; }
        int Wersja { get; set; }
        int Rok { get; set; }
        int Miesiac { get; set; }
        CDNPrac.Pracownik Pracownik { get; set; }
        int Zablokowana { get; set; }
        string FilledFormJson { get; set; }
        DeclarationWebEditModeEnum DeclarationWebEditMode { get; set; }
        int DeclarationWebCallOnCalculate { get; set; }
        int DeclarationWebCallAfterCalculate { get; set; }
        void executeJS(string function);
        int Policz();
        object get_Wartosc(string name);
    }

    [ProgId("CDNDeklaracje.Deklaracje")]
    public partial class Deklaracja2 : HostObject, IDeklaracja2
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private string laidOutFor;

        public TypDeklarEnum TypDeklar { get; set; }
        public int Wersja { get; set; }
        public int Rok { get; set; }
        public int Miesiac { get; set; }
        public CDNPrac.Pracownik Pracownik { get; set; }
        public int Zablokowana { get; set; }
        public string FilledFormJson { get; set; }
        public DeclarationWebEditModeEnum DeclarationWebEditMode { get; set; }
        public int DeclarationWebCallOnCalculate { get; set; }
        public int DeclarationWebCallAfterCalculate { get; set; }

        /// <summary>The stand-in runs the one script the code calls, OnLoadDoc.</summary>
        public void executeJS(string function)
        {
            if (function != "OnLoadDoc")
            {
                throw new COMException($"Unknown script function: {function}");
            }

            laidOutFor = FormKey();
        }

        /// <summary>
        /// Calculates the laid-out form (or, in the web computation mode, the form as it stands):
        /// keeps its identifier and period; the web mode also fills the form's JSON.
        /// </summary>
        public int Policz()
        {
            var web = DeclarationWebEditMode == DeclarationWebEditModeEnum.DeclarationWEBEditMode_Computation;
            if (Zablokowana == 1)
            {
                throw new COMException("A locked declaration cannot be calculated.");
            }

            if (!web && laidOutFor != FormKey())
            {
                throw new COMException("The form is not laid out for this declaration (OnLoadDoc).");
            }

            values["IdentyfikatorDra"] = $"{Miesiac:00}{Rok}";
            values["Okres"] = $"{Rok}-{Miesiac:00}";
            if (web && DeclarationWebCallAfterCalculate == 1)
            {
                FilledFormJson = $"{{\"TypDeklar\":{(int)TypDeklar},\"Rok\":{Rok},\"Miesiac\":{Miesiac}}}";
            }

            return 1;
        }

        public object get_Wartosc(string name) => values.TryGetValue(name, out var value) ? value : null;

        private string FormKey() => $"{(int)TypDeklar}/{Wersja}/{Rok}/{Miesiac}";
    }

    /// <summary>The host's e-declaration object: works for the login it is given.</summary>
    public partial class EDeklaracjaClass
    {
        public ILogin Login { get; set; }
    }
}
