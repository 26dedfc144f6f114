/*
 * Contract for converting between calculated declaration data and DeklElem records: creating new
 * records, filling an existing collection, and mapping records back into declaration details.
 */
using System.Collections.Generic;
using Optima.Core.DeclarationsService.Models.InputDataApiModels;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;

namespace Optima.Core.DeclarationsService.DeclarationsDbServices
{
    public interface IDeclarationElementsService
    {
        ICollection<DeklElem> GetNewDeclarationElements(string calculatedData, IInputData inputData);
        void SetExistingDeclarationElements(string calculatedData, IInputData inputData, ICollection<DeklElem> deklElems);
        void MapDeklElemsToDeclarationDetails<T>(ICollection<DeklElem> deklElems, T declarationDetails) where T : IDeclarationDetails;
    }

    /// <summary>
    /// Four value kinds for an element; the numbers are set explicitly, so reordering the members
    /// leaves each value unchanged.
    /// </summary>
    public enum DeklElemValueType
    {
        Text = 0,
        Decimal = 1,
        Integer = 2,
        DateTime = 3
    }
}
