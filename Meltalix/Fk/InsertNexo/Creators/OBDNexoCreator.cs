/*
 * Attaches a file to an existing VAT register entry. RvatId is converted to an int and the entry
 * is found by that Id. An attachment is then loaded from the item's file path, linked to the entry
 * and saved. Every failure inside the try is logged through the context, turned into text by
 * ErrorText, stored in Error, and returned as false.
 */
using Common.Enums;
using Fk.Core.Attributes;
using InsERT.Moria.Zalaczniki;
using InsERT.Moria.Sfera;
using Meltalix.Data;
using Meltalix.Data.Items;
using System;
using System.Linq;
using NHibernate.Mapping;
using InsERT.Moria.EwidencjaVAT;
using InsERT.Moria.BibliotekaZalacznikow;
using Meltalix.Data.Interfaces;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Dokumenty.Logistyka;
using Meltalix.Data.ProgramFkItems;

namespace Fk.InsertNexo.Creators
{
    [FkCreatorCore]
    public class OBDNexoCreator : Fk.Core.Creators.OBDFkCreatorCore<InsertNexoClass>, Fk.Core.Interfaces.ICreatorItem
    {
        public OBDNexoCreator(IProgramFKClass program, IContextApp context) : base(program, context)
        {
        }

        public override bool Create(IAddedObject add_object)
        {
            // The cast happens before the try, so a wrong object type is not logged or reported
            // through Error.
            OBDItem item = (OBDItem)add_object;
            try
            {
    
                var attachments = ProgramFK.Sfera.BibliotekaZalacznikow();

                var evata = ProgramFK.Sfera.ZapisyWEwidencjiVAT();



                // A conversion failure here is caught below like any other error.
                int idRvat = System.Convert.ToInt32(item.RvatId);

                // FirstOrDefault yields null when no entry has this Id.
                var evatrecord = evata.Dane.Wszystkie().FirstOrDefault(a => a.Id == idRvat);

                // With no matching entry nothing is attached and the creation fails.
                if (evatrecord == null)
                {
                    throw new Exception($"VAT register entry {idRvat} not found.");
                }
                if (evatrecord != null)
                {
                    using (var doc = attachments.Utworz())
                    {
                        // The file is loaded before the link is added and the attachment is saved.
                        doc.Wczytaj(item.FilePath);
                        doc.DodajPowiazanie(evatrecord);
                        if (!doc.Zapisz())
                        {
                            throw new Exception(doc.WypiszBledy());
                        }
                    }
                }

             
                return true;
            }
            catch (Exception ex)
            {
                // The exception is logged under this method's tag before Error is set.
                context.AddLogEx("OBDNexoCreator=>Create", ex);
                Error = ErrorText(ex);
                return false;
            }
        }
    }
}
