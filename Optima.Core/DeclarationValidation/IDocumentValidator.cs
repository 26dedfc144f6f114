/*
 * Synchronously checks a declaration document against an IDeklaracja2 declaration and returns an
 * OptimaResult.
 */
using System.Xml.Serialization;
using CDNBase;
using CDNDeklaracje;
using CDNLib;
using Optima.Results;
using Optima.Results.Messages;

namespace DeclarationValidation;

internal interface IDocumentValidator
{
    OptimaResult Check(DeclarationDocument document, IDeklaracja2 declaration);
}
