/*
 * Runs a single declaration operation on a document with an integer id and yields an OptimaResult.
 */
using System.Threading.Tasks;
using CDNBase;
using Optima.Results;
using Optima.Results.Messages;

namespace DeclarationOperations;

internal interface IDeclarationOperation
{
    Task<OptimaResult> Execute(DeclarationDocument document, int id);
}
