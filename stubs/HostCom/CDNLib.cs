// Stand-in for the accounting host's COM automation API, library CDNLib: the progress events a
// host object reports to the sink advised on it.
namespace CDNLib
{
    public enum ProgressMessageFlagsEnum
    {
        Information,
        Warning,
        Error,
        Progress
    }

    public partial interface _IProgressEvents
    {
        void WillActionId(int MsgId, string param);
        void ActionCompletedId(int MsgId, string param);
        void ActionFailedId(int MsgId, string param);
        void SendMessageId(ProgressMessageFlagsEnum eAction, int MsgId, string param);
        void WillAction(string wsActionName);
        void ActionCompleted(string wsActionName);
        void ActionFailed(string sWhyFailed);
        void SendMessage(ProgressMessageFlagsEnum eAction, string sMessage);
        int Progress(int iPercentage);
        void SetOption(int _lOption, string _sValue);
    }
}
