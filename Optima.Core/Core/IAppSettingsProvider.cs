namespace Optima.Core
{
    /// <summary>
    /// Settings of the program's own configuration file.
    /// </summary>
    public interface IAppSettingsProvider
    {
        bool IsKsefTest();
    }
}
