/*
 * Reads staff statistics through the REST API of the program held by the base StatsFkCore, which
 * must be an InsertNexoV2Class.
 */
using System;
using Common.Enums;
using Common.Functions;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;

namespace Fk.InsertNexoV2
{
    public class InsertNexoStats : StatsFkCore, IStatsFk
    {
        public InsertNexoV2Class InsertNexo { get { return (InsertNexoV2Class)program; } }
        public InsertNexoStats(IProgramFKClass program) : base(program)
        {
        }

        public KadryIloscPracUmowItem GetKadryStat(string firma, DateTime dt, bool withZeroweEtaty = false)
        {
          // Company and formatted date are passed in the query string of a GET request.
          return InsertNexo.GetRestResponse<KadryIloscPracUmowItem>("GetKadryStat?firma=" + firma + "&dt=" + Converters.DateToString(dt), RestSharp.Method.Get);
        }
    }
}
