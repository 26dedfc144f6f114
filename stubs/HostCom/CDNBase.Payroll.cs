// Stand-in for the accounting host's COM automation API, library CDNBase: the operator's parameter the
// service library's payroll reads (kept on HostStore.OperatorRow).
namespace CDNBase
{
    public partial interface IOperatorParam
    {
        int ZmianyOffLine { get; }
    }
}
