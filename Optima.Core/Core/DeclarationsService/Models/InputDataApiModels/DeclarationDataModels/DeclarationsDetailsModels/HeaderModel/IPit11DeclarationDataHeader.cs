/*
 * PIT-11 data header combining the company, filler, tax office, personal and information parts
 * plus a date range; all share one Year.
 */
using System;

namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.HeaderModel
{
    public interface IPit11DeclarationDataHeader : ICompanyDeclarationDataHeader, IDeclarationDataHeader, IFillerDeclarationDataHeader, ITaxOfficeDeclarationDataHeader, IPersonalDeclarationDataHeader, IInformationDeclarationDataHeader
    {
        DateTime DateFrom { get; set; }
        DateTime DateTo { get; set; }
    }
}
