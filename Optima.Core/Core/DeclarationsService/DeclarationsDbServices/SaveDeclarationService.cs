/*
 * Writes a full declaration to the database as a DeklNag header with its DeklElem rows. Save
 * builds a new header from the declaration header and a new stamp, adds it to the set and saves.
 * SaveExisting reuses the given header and attaches it instead. In both, GetDeclarationElements
 * either refreshes the header's current rows in place or builds new ones, depending on whether it
 * already has any. Both return Result.Ok once saving finishes, and exceptions from saving
 * propagate to the caller.
 */
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Common.OptimaStampObject;
using Optima.Core.DeclarationsService.Models.DeclarationObject;
using Optima.Core.DeclarationsService.Models.InputDataApiModels;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;
using Optima.Results;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Optima.Core.DeclarationsService.DeclarationsDbServices
{
    public class SaveDeclarationService : ISaveDeclarationService
    {
        private readonly IDeclarationsDbContext declarationsDbContext;
        private readonly IServiceProvider serviceProvider;
        private readonly IDeclarationElementsService declarationElementsService;

        public SaveDeclarationService(
            IDeclarationsDbContext declarationsDbContext,
            IServiceProvider serviceProvider,
            IDeclarationElementsService declarationElementsService)
        {
            this.declarationsDbContext = declarationsDbContext;
            this.serviceProvider = serviceProvider;
            this.declarationElementsService = declarationElementsService;
        }

        public async Task<Result> Save<T>(FullDeclaration<T> fullDeclaration)
            where T : class, IDeclarationDetails
        {
            // A new header starts with an empty row list, so this path always builds new rows.
            var deklNag = CreateDeklNag(fullDeclaration.Header);
            deklNag.DeklElems = GetDeclarationElements(
                fullDeclaration.CalculatedData, fullDeclaration.InputData, deklNag.DeklElems);
            this.declarationsDbContext.DeklNag.Add(deklNag);
            await this.declarationsDbContext.SaveChangesAsync();

            return Result.Ok();
        }

        /// <summary>
        /// Attaches the stored header to the set before saving, so the header and its rows are
        /// updated, not inserted again, when the context saves. Nothing is attached when the
        /// DeklNag set is null.
        /// </summary>
        public async Task<Result> SaveExisting<T>(FullDeclaration<T> fullDeclaration, DeklNag deklNag)
            where T : class, IDeclarationDetails
        {
            // A header with no loaded rows gets a new collection in place of its own; otherwise
            // its rows are changed in place and the same collection comes back.
            deklNag.DeklElems = GetDeclarationElements(
                fullDeclaration.CalculatedData, fullDeclaration.InputData, deklNag.DeklElems);
            this.declarationsDbContext.DeklNag?.Attach(deklNag);
            await this.declarationsDbContext.SaveChangesAsync();

            return Result.Ok();
        }

        private DeklNag CreateDeklNag(DeclarationHeader header)
        {
            // DkN_Numer and DkN_Zablokowana start at zero; the type is narrowed to short and the
            // version to byte to fit the columns.
            return new DeklNag(GetStamp())
            {
                DkN_PraID = header.EmployeeId,
                DkN_TypDeklar = (short)header.Type,
                DkN_RokMiesiac = header.YearMonth.AsInt(),
                DkN_Wersja = (byte)header.Version,
                DkN_Numer = 0,
                DkN_Zablokowana = 0,
            };
        }

        private OptimaStamp GetStamp()
        {
            // The stamp factory is resolved from the service provider on each call, so every
            // header gets a newly created stamp.
            var stampFactory = serviceProvider.GetRequiredService<IOptimaStampFactory>();
            return stampFactory.Create();
        }

        private ICollection<DeklElem> GetDeclarationElements(
            string calculatedData, IInputData inputData, ICollection<DeklElem> deklElems)
        {
            // Null and empty both count as having no rows; for example, a header with zero rows
            // gets the three fixed rows plus one per mapped property.
            if (deklElems != null && deklElems.Count > 0)
            {
                this.declarationElementsService.SetExistingDeclarationElements(calculatedData, inputData, deklElems);
                return deklElems;
            }
            else
            {
                return this.declarationElementsService.GetNewDeclarationElements(calculatedData, inputData);
            }
        }
    }
}
