// Stand-in for the e-invoicing SDK (KSeFConnector.*), namespace KSeFConnector.Common: the results
// its Client returns, with the error of the component itself apart from the error the public
// e-invoice service answered.
namespace KSeFConnector.Common
{
    public class Error
    {
        public Error(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }

    public class Result
    {
        public bool IsSuccess => ComponentError == null && WebServiceError == null;
        public Error ComponentError { get; set; }
        public Error WebServiceError { get; set; }
        public bool WasAccessTokenRefreshed { get; set; }
    }

    public class Result<T> : Result
    {
        public T Value { get; set; }
    }
}
