/*
 * Parameter object cast from ImportDocs' obj argument. It carries the import settings and the
 * invoices, and both start as empty instances rather than null.
 */
using Common.Core.Interfaces;
using Meltalix.Data;
using Meltalix.Data.Items;
using Meltalix.DB;
using Meltalix.DB.Model;
using System.Collections.Generic;

namespace Common.Konektor.ParamItems
{
    public class ImportDocsParams : IProgressOption
    {
        public ImportParams ImportParams { get; set; } = new ImportParams();

        public List<FakturyOnline> Items { get; set; } = new List<FakturyOnline>();
    }
}
