/*
 * Declaration attachments, held as a list of untyped objects.
 */
using System.Collections.Generic;

namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels
{
    public interface IDeclarationAttachments
    {
        List<object> Attachments { get; set; }
    }
}
