using System.Text.RegularExpressions;

namespace Common.Functions.Validators
{
    public static class EmailValidator
    {
        private static readonly Regex EmailRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$", RegexOptions.Compiled);

        /// <summary>
        /// True for an address of the form name@domain.tld; null or blank is not valid.
        /// </summary>
        public static bool IsValidate(string email)
        {
            return !string.IsNullOrWhiteSpace(email) && EmailRegex.IsMatch(email.Trim());
        }
    }
}
