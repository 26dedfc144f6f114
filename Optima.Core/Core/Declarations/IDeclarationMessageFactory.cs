/*
 * Builds error, warning and information DTOs, each from a declaration object plus a title, a
 * message and a details text.
 */
using CDNBase;
using CDNDeklaracje;
using CDNLib;
using Optima.Core.Common;
using Optima.Core.Services;
using Optima.Results;
using Optima.Results.Messages;

namespace Optima.Core.Declarations;

internal interface IDeclarationMessageFactory
{
    ErrorDto CreateError(IDeklaracja2 declaration, string title, string message, string details);
    WarningDto CreateWarning(IDeklaracja2 declaration, string title, string message, string details);
    InformationDto CreateInformation(IDeklaracja2 declaration, string title, string message, string details);
}
