/*
 * Extension methods that flatten the validation errors of nexo business objects into readable
 * text. The IObiektBiznesowy overload gathers the object's own errors first, then those of every
 * other business object in its unit of work, and joins them with newlines. The IBusinessObject
 * overload lists entity-level and field-level errors, each tagged with the entity type name.
 */
using InsERT.Moria.Dokumenty.Logistyka.Internal;
using InsERT.Moria.ModelDanych.Encje;
using InsERT.Mox.BusinessObjects;
using InsERT.Mox.ObiektyBiznesowe;
using InsERT.Mox.Validation;
using System.Collections.Generic;
using System.Linq;

namespace Fk.InsertNexo
{
    public static class Rozszerzenia
    {
        internal static string WypiszBledy(this IObiektBiznesowy obiektBiznesowy)
        {
            List<string> bledy = new List<string>();
            // The cast selects the IBusinessObject overload; without it the call would resolve
            // back to this same method.
            bledy.AddRange(WypiszBledy((IBusinessObject)obiektBiznesowy));

            // The object itself is skipped by reference so its errors are not listed twice.
            foreach (var bo in ((IGetUnitOfWork)obiektBiznesowy).UnitOfWork.Participants.OfType<IBusinessObject>().Where(bo => bo != obiektBiznesowy))
                bledy.AddRange(WypiszBledy(bo));

            return string.Join("\n", bledy);
        }      

        internal static List<string> WypiszBledy(this IBusinessObject obiektBiznesowy)
        {
            List<string> bledy = new List<string>();

            foreach (ITypedDataErrorInfo encjaZBledami in obiektBiznesowy.InvalidData)
            {
                foreach (IDataError blad in encjaZBledami.Errors)
                {
                    bledy.Add(string.Format("{0} na encjach {1}", blad, encjaZBledami.GetType().Name));
                }

                foreach (IGrouping<IDataError, string> maBlad in encjaZBledami.MemberErrors)
                {
                    // Each group has one error as its key and the affected member names as its
                    // elements. An error on fields A and B of type T gives "… na polach: T.A,
                    // T.B".
                    bledy.Add(string.Format("{0} na polach: {1}", maBlad.Key,
                        string.Join(", ", maBlad.Select(b => encjaZBledami.GetType().Name + "." + b))));

                }
            }

            return bledy;
        }
    }

}
