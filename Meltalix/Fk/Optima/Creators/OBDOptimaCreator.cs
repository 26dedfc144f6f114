/*
 * Creates a document in a fresh host session that holds a scanned file's name and bytes,
 * optionally linked to a VAT register entry and a contractor, and reports the saved document's id
 * through the item, IdFk and ReturnObject.
 */
using CDNBase;
using CDNOBD;
using Fk.Core.Creators;
using Fk.Core.Interfaces;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using System;
using System.IO;

namespace Fk.Optima.Creators
{
    /// <summary>
    /// Attaches a scanned document's file to its VAT register entry in the host: a document of the
    /// host's document flow holding the file, linked to the entry and the contractor.
    /// </summary>
    public class OBDOptimaCreator : OBDFkCreatorCore<OptimaClass>, ICreatorItem
    {
        public OBDOptimaCreator(IProgramFKClass program, IContextApp context) : base(program, context)
        {
        }

        public override bool Create(IAddedObject add_object)
        {
            // The cast sits outside the try, so an object that is not an OBDItem throws instead of
            // returning false.
            var obj = (OBDItem)add_object;
            try
            {
                var sesja = ProgramFK.CreateAdoSession();
                var dok = (DokumentOBD)((IAdoCollection)sesja.CreateObject("CDN.DokumentyOBD", null)).AddNew(null);
                dok.Tytul = obj.Tytul;
                dok.NazwaPliku = Path.GetFileName(obj.FilePath);
                // The whole file is read into memory; a missing or unreadable file throws into the
                // catch before Save, so nothing is saved.
                dok.Plik = File.ReadAllBytes(obj.FilePath);
                // An empty RvatId or KontrahentId leaves that link unset.
                if (!string.IsNullOrEmpty(obj.RvatId))
                    dok.VaNID = ProgramFK.GetRejestrVatByID(obj.RvatId, sesja).ID;
                if (!string.IsNullOrEmpty(obj.KontrahentId))
                    dok.Podmiot = ProgramFK.GetKontrahentById<CDNHeal.Kontrahent>(obj.KontrahentId);
                sesja.Save();

                obj.ID = dok.ID;
                IdFk = dok.ID.ToString();
                ReturnObject = obj;
                return true;
            }
            catch (Exception ex)
            {
                context?.AddLogEx("OBDOptimaCreator=>Create", ex);
                Error = ErrorText(ex);
                return false;
            }
        }
    }
}
