using Dapper;
using Optima.Core.Abstractions;
using Optima.Core.Declarations.Edeclaration.Resources;
using Optima.Results;
using Optima.Results.Messages;

namespace Optima.Core.Declarations.Edeclaration.Checkers
{
    /// <summary>
    /// The operator may send and receive e-declarations unless the configuration database refuses
    /// them the e-declarations' permission (CDN.OpeZakazy), as it refuses the calculation of a
    /// declaration.
    /// </summary>
    public class EdeclarationAccessChecker : IEdeclarationAccessChecker
    {
        /// <summary>The e-declarations' permission id in the operators' refused permissions.</summary>
        private const int EdeclarationsPermission = 100;

        private readonly IOptimaApplication _optimaApplication;
        private readonly IOptimaDbConnectionFactory _optimaDbConnectionFactory;

        public EdeclarationAccessChecker(IOptimaApplication optimaApplication, IOptimaDbConnectionFactory optimaDbConnectionFactory)
        {
            _optimaApplication = optimaApplication;
            _optimaDbConnectionFactory = optimaDbConnectionFactory;
        }

        public OptimaResult CheckAccess()
        {
            const string sql = "SELECT COUNT(*) FROM CDN.OpeZakazy WHERE OpZ_OpeID = @OperatorId AND OpZ_Uprawnienie = @PermissionId";
            using var connection = _optimaDbConnectionFactory.CreateConfigConnection();
            var refused = connection.ExecuteScalar<int>(sql, new { OperatorId = _optimaApplication.GetOperatorId(), PermissionId = EdeclarationsPermission });
            return refused > 0
                ? OptimaResult.Fail(new ErrorDto(string.Format(EdeclarationResources.OperatorHasNoEdeclarationPermission, EdeclarationsPermission)))
                : OptimaResult.Ok();
        }
    }
}
