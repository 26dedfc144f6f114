using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using System;
using System.IO;

namespace Fk.Optima
{
    /// <summary>
    /// Prints a document of the host with one of its printouts to a PDF file.
    /// </summary>
    public class OptimaWydruki : WydrukCore, IWydruk
    {
        OptimaClass Optima { get { return (OptimaClass)Program; } }

        public OptimaWydruki(IProgramFKClass program) : base(program)
        {
        }

        /// <summary>
        /// Prints the document whose key column filterName holds id_dok with printout wydruk_id
        /// (a number) to dest_path\nazwa.pdf; false with Error set on any failure.
        /// </summary>
        public bool Print(string id_dok, string wydruk_id, string dest_path, string nazwa, string filterName)
        {
            try
            {
                var plik = Path.Combine(dest_path, nazwa + ".pdf");
                var wydruk = (CDNLib.IWydruk)Optima.CreateAdoSession().CreateObject("CDN.Wydruki", null);
                wydruk.Drukuj(Convert.ToInt32(wydruk_id), filterName + "=" + Convert.ToInt32(id_dok), plik);
                FileName = plik;
                return true;
            }
            catch (Exception e)
            {
                Error = e.Message;
                return false;
            }
        }
    }
}
