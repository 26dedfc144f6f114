namespace Optima.Core.Abstractions
{
    /// <summary>
    /// The host's configuration values, read by key (and by date where a value changes over time).
    /// </summary>
    public interface IOptimaConfiguration
    {
        T GetValue<T>(string key);
        T GetValue<T>(string key, DateTime date);
        T GetDefaultValue<T>(string key, DateTime date);
        T GetValueOrDefault<T>(string key);
        T GetValueOrDefault<T>(string key, DateTime date);
        void SetValue(string key, string value);
        void SetValue(string key, int value);
        void SetValue(string key, bool value);
        void Refresh();
    }
}
