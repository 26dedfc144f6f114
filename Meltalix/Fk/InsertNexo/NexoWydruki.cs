/*
 * Exports nexo documents to PDF files through the Sfera print API behind the IWydruk contract.
 * Print turns wydruk_id into a print template type, and PrintFvat handles the one supported type,
 * the VAT invoice. On success the PDF path is stored in FileName. Any exception thrown inside the
 * switch, including the one for an unsupported type, is caught, its message is stored in Error,
 * and false is returned.
 */
using Common.Enums;
using InsERT.Moria.API;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Sfera;
using InsERT.Moria.Wydruki.Enums;
using InsERT.Mox.ObiektyBiznesowe;
using InsERT.Mox.Validation;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.DB;
using System;
using System.IO;
using System.Linq;

namespace Fk.InsertNexo
{
    public class NexoWydruki: WydrukCore, IWydruk
    {
        InsertNexoClass Nexo { get { return (InsertNexoClass)this.Program; } }

        public NexoWydruki(IProgramFKClass program) : base(program)
        {
            
        }

        #region IWydruk Members
        string IWydruk.Error 
        { 
            get => base.Error;
            set => base.Error = value;
        }

        string IWydruk.FileName 
        {
            get => base.FileName;
            set => base.FileName = value;
        }

        IProgramFKClass IWydruk.Program
        {
            get => base.Program; 
            set => base.Program = value;
        }

        
        public bool Print(string id_dok, string wydruk_id, string dest_path, string nazwa, string filterName)
        {
            // This conversion runs before the try block, so a non-numeric wydruk_id throws to the
            // caller instead of setting Error.
            var typ = (TypWzorcaWydruku)Convert.ToInt32(wydruk_id);
            try
            {
                switch (typ)
                {                    
                    case TypWzorcaWydruku.FakturaVAT:
                        FileName = PrintFvat(Convert.ToInt32(id_dok), dest_path, nazwa);
                        break;                    
                    default:
                        throw new Exception("Nieobsługiwany typ wydruku");
                }
            }
            catch (Exception e) { Error = e.Message; return false; }
            return true;
        }

        #endregion

        string PrintFvat(int idFvat, string pathName, string nazwa)
        {
            // Loads all sales documents and filters them in memory; if no document has the given
            // id, fv is null.
            var fv = Nexo.Sfera.DokumentySprzedazy().Dane.Wszystkie().FirstOrDefault(d => d.Id == idFvat);

            using (var print = Nexo.Sfera.Wydruki().Utworz(TypWzorcaWydruku.FakturaVAT))
            {
                print.ObiektDoWydruku = fv;                

                // Picks the template by its exact name; if no available template has that name,
                // the selection is null.
                print.ParametryDrukowania.WybranyWzorzec =
                    print.ParametryDrukowania.DostepneWzorce.FirstOrDefault(w => w.Nazwa == "FS standard");

                //ustawia nazwę pliku PDF w którym wydrukowany zostanie dokument.
                print.ParametryDrukowania.NazwaDokumentuUzytkownika = string.Format("{0}_{1:ddMMyyyy}.pdf", nazwa, DateTime.Now);
                // ustawia ścieżkę do której eksportowany będzie wydruk.
                print.ParametryDrukowania.SciezkaEksportu = pathName;

                print.Eksport();

                // Export errors are joined with newline characters into one exception, which Print
                // then catches and stores in Error.
                var errors = print.PobierzListeBledow();
                string s = string.Empty;
                if (errors != null && errors.Any())
                {
                    foreach (string szKomunikat in errors)
                    {
                        s += szKomunikat + "\n";
                    }
                    throw new Exception(s);
                }
                // Builds the returned path from the export directory and the file name set above,
                // for example a folder plus name_ddMMyyyy.pdf.
                return Path.Combine(pathName, print.ParametryDrukowania.NazwaDokumentuUzytkownika);
            }
        }
    }
}
