using System;
using System.Linq;
using System.Xml;
using CDNDeklaracje;
using EdeclarationCommands;
using Optima.Results;
using Optima.Results.Messages;

namespace DeclarationValidation;

/// <summary>
/// Checks the XML a document sends against the schema it names (the e-declaration XML validator):
/// each error line of the validator, or why the XML could not be checked, becomes an error. A
/// document that sends no XML passes.
/// </summary>
internal class DocumentValidator : IDocumentValidator
{
    public OptimaResult Check(DeclarationDocument document, IDeklaracja2 declaration)
    {
        if (document is not SendDeclarationCommand send)
        {
            return OptimaResult.Ok();
        }

        string errors;
        try
        {
            errors = new Optima.Utils.EDeclarationsXMLValidator.EDeclarationsXMLValidator().Validate(send.Xml, declaration);
        }
        catch (Exception e) when (e is ApplicationException || e is XmlException)
        {
            return OptimaResult.Fail(new ErrorDto(e.Message));
        }

        return string.IsNullOrEmpty(errors)
            ? OptimaResult.Ok()
            : OptimaResult.Fail(errors.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Select(e => new ErrorDto(e.Trim())).ToArray());
    }
}
