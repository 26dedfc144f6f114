/*
 * Plain request and parameter carriers for logging in, describing an SQL connection and starting a
 * session for a company. Their string properties default to empty rather than null.
 */
namespace Fk.InsertNexo.ApiItems.Items
{
    public class LoginRequest
    {
        public string Login { get; set; } = string.Empty;

        public string Haslo { get; set; } = string.Empty;
    }

    public class SqlParams
    {
        public string Server { get; set; } = string.Empty;
        public string User { get; set; } = string.Empty;
        public string DbName { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        /// <summary>
        /// When WinAuth is false, the connection presumably relies on User and Password instead.
        /// </summary>
        public bool WinAuth { get; set; }
    }

    public class UruchomSfereRequest
    {
        public string Firma { get; set; } = string.Empty;
        public int ProductId { get; set; }
    }
}
