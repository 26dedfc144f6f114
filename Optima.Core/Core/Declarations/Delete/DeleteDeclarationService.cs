/*
 * Deletes a declaration by id through an Optima session and reports the outcome as a formatted
 * result message. It first reads the declaration's number from the company database, then deletes
 * the declaration and saves the session. Any exception is logged and turned into a failed result
 * whose message carries the number and a user-friendly COM error.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CDNDeklaracje;
using Dapper;
using Microsoft.Extensions.Logging;
using Optima.Core.Abstractions;
using Optima.Results;
using Optima.Results.Messages;
using SmartFormat;

namespace Optima.Core.Declarations.Delete
{
    public class DeleteDeclarationService : IDeleteDeclarationService
    {
        private readonly IOptimaApplication _application;
        private readonly IOptimaDbConnectionFactory _optimaDbConnectionFactory;
        private readonly ILogger<DeleteDeclarationService> _logger;
        

        public DeleteDeclarationService(IOptimaApplication optimaApplication, ILogger<DeleteDeclarationService> logger, IOptimaDbConnectionFactory optimaDbConnectionFactory)
        {
            _application = optimaApplication;
            _logger = logger;
            _optimaDbConnectionFactory = optimaDbConnectionFactory;
        }

        public async Task<OptimaResult> DeleteDeclaration(int declarationId, CancellationToken cancellationToken)
        {
            // Starts as the numeric id, so if the number lookup itself throws, the error message
            // still names the declaration; for id 42 it reads "42".
            string declarationIds = declarationId.ToString();
            try
            {
                // The number is read before the delete, while the declaration still exists.
                declarationIds = await GetDeclarationNumber(declarationId);
                using var session = _application.CreateSession();

                session.CreateCollection<IDeklaracja2>().Delete(declarationId);

                // The delete is persisted only by Save; if Save throws, the catch block returns a
                // failed result.
                session.Save();

                return OptimaResult.Ok(GetInformationMessage(declarationIds));
            }
            catch (Exception e)
            {
                _logger.LogOptimaException(e, "Delete declaration failed");
                return OptimaResult.Fail(GetErrorMessage(declarationIds, e.GetComUserFriendlyMessage()));
            }
        }

        private async Task<string> GetDeclarationNumber(int declarationId)
        {
            using var connection = _optimaDbConnectionFactory.CreateCompanyConnection();
            // QuerySingleAsync throws unless exactly one row comes back, and the caller's catch
            // block reports that as a failure.
            return await connection.QuerySingleAsync<string>(@"SELECT CDN.DeklNumer(@declarationId)", new { declarationId });
        }

        private static InformationDto GetInformationMessage(string declarationIds)
        {
            // Fills the resource template with the declaration number.
            return new InformationDto(Smart.Format(DeleteDeclarationResource.DeclarationDeleteInformation, new { UserMessage = declarationIds }));
        }

        private static ErrorDto GetErrorMessage(string declarationIds, string comMessage)
        {
            return new ErrorDto(Smart.Format(DeleteDeclarationResource.DeclarationDeleteError, new { UserMessage = declarationIds, ErrorMessage = comMessage }));
        }
    }
}
