namespace Common.Core.Interfaces
{
    /// <summary>
    /// A progress dialog that a background worker drives.
    /// </summary>
    public interface ILoggerDialog
    {
        void SetMaxValue(int max);

        void EndTask();
    }
}
