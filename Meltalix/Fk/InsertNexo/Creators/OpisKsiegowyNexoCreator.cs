/*
 * Creates an accounting description of a business operation from an item's code and name. The
 * item's Kod becomes the description text and its Nazwa becomes the remarks. After a successful
 * save, the new record's Id is stored in IdFk, and any failure returns false with its message in
 * Error.
 */
using Meltalix.Data;
using Meltalix.Data.Interfaces;
using System;
using NHibernate.Mapping;
using Meltalix.Data.Items;
using Fk.Core.Attributes;
using InsERT.Moria.Sfera;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Ksiegowosc;

namespace Fk.InsertNexo.Creators
{
    /// <summary>
    /// The attribute binds this creator to the OpisKsiegowy item name, the OpisOperacjiGospodarczej
    /// entity, its table and the Term compare type.
    /// </summary>
    [FkCreatorCore(ItemName = "OpisKsiegowy", FtCompareType = DataRWTypeAttribute.CompareType.Term, EntityType = typeof(OpisOperacjiGospodarczej),Table = "dbo.[OpisOperacjiGospodarczych]")]
    public class OpisKsiegowyNexoCreator : Fk.Core.Creators.FkCreatorCore<InsertNexoClass, DaneIdKodClass>, Fk.Core.Interfaces.ICreatorItem
    {
        public OpisKsiegowyNexoCreator(IProgramFKClass program, IContextApp context) : base(program, context)
        {

        }

        public override bool Create(IAddedObject add_object)
        {
            try
            {
                // Unlike the other creators, the cast is inside the try, so a wrong object type
                // returns false with its message.
                DaneIdKodClass item = (DaneIdKodClass)add_object;


                var incs = ProgramFK.Sfera.OpisyOperacjiGospodarczych();

                using (var inc = incs.Utworz())
                {
                    inc.Dane.Tekst = item.Kod;
                    inc.Dane.Uwagi = item.Nazwa;
                    // A rejected save returns false; IdFk is set only after Zapisz succeeds.
                    if (!inc.Zapisz())
                    {
                        throw new Exception(inc.WypiszBledy());
                    }
                    // IdFk holds the new record's Id as a string.
                    IdFk = inc.Dane.Id.ToString();

                }

                return true;
            }
            catch (Exception ex)
            {
                // Only the message is kept; nothing is logged here.
                this.Error = ex.Message;
                return false;
            }

        }
    }
}
