/*
 * Reads and writes configuration values through a configuration object that the signed-in login
 * creates by class name. Values come back as strings, and ConvertGenericType turns them into
 * string, int, bool, double, enum, ulong, DateTime or object, throwing NotSupportedException for
 * any other type. The dated overloads look up a key as of a date and fall back to its default
 * value. Construction and Refresh both need an existing login, because Login throws otherwise.
 */
using System;
using System.Linq;
using Optima.Core.Abstractions;

namespace Optima.Core.Common;

public class OptimaConfiguration : IOptimaConfiguration
{
    private readonly IOptimaApplication _optimaApplication;
    private CDNKONFIGLib.IKonfiguracja _CfgKonfiguracja;

    public OptimaConfiguration(IOptimaApplication optimaApplication)
    {
        _optimaApplication = optimaApplication;
        // Created once here; changes made elsewhere are seen only after Refresh replaces it.
        _CfgKonfiguracja = (CDNKONFIGLib.IKonfiguracja)_optimaApplication.Login.CreateObject("CDNKonfig.Konfiguracja");
    }
    
    public T GetValue<T>(string key)
    {
        return ConvertGenericType<T>(_CfgKonfiguracja.Value[key]);
    }

    public T GetValue<T>(string key, DateTime date)
    {
        var cfgKey = _CfgKonfiguracja.Key[key, date];
        // Takes the first value whose name is not "Opis"; if there is none, the key's Default is
        // used.
        var cfgValue = cfgKey.Values.Cast<CDNKONFIGLib.ICfgValue>().FirstOrDefault(x => x.Name != "Opis");
        var value = cfgValue == null ? cfgKey.Default.ToString() : cfgValue.Value.ToString();

        return ConvertGenericType<T>(value);
    }

    public T GetDefaultValue<T>(string key, DateTime date)
    {
        var cfgKey = _CfgKonfiguracja.Key[key, date];
        var value = cfgKey.Default.ToString();

        return ConvertGenericType<T>(value);
    }

    private static T ConvertGenericType<T>(string optimaValue)
    {
        // An empty value gives "" for string and default(T) for every other type (0 for int, false
        // for bool, null for reference types) before any parse can fail on it.
        if (optimaValue == string.Empty)
        {
            if (typeof(T) == typeof(string))
            {
                return (T)(object)optimaValue;
            }

            return default!;
        }

        if (typeof(T) == typeof(string))
        {
            return (T)(object)optimaValue;
        }

        if (typeof(T) == typeof(int))
        {
            return (T)(object)int.Parse(optimaValue);
        }

        if (typeof(T) == typeof(bool))
        {
            // Booleans are stored as integers: "0" reads as false and any other number as true,
            // while text such as "true" makes int.Parse throw.
            return (T)(object)(int.Parse(optimaValue) != 0);
        }

        if (typeof(T) == typeof(double))
        {
            return (T)(object)double.Parse(optimaValue);
        }

        // String, int, bool and double are read as above; enums, ulong, DateTime and object follow.
        if (typeof(T).IsEnum)
        {
            return (T)Enum.Parse(typeof(T), optimaValue);
        }

        if (typeof(T) == typeof(ulong) || typeof(T) == typeof(DateTime) || typeof(T) == typeof(object))
        {
            // These conversions use the invariant culture, unlike the int and double parses above,
            // which use the current culture.
            return (T)Convert.ChangeType(optimaValue, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }

        throw new NotSupportedException($"Generic type {typeof(T)} not supported.");
    }

    public T GetValueOrDefault<T>(string key)
    {
        try
        {
            return GetValue<T>(key);
        }
        catch (NotSupportedException)
        {
            // Unsupported target types still surface, so a wrong T is not hidden behind a default.
            throw;
        }
        catch
        {
            // Any other failure, such as a parse error or a failing lookup, returns default(T).
            return default!;
        }
    }

    public T GetValueOrDefault<T>(string key, DateTime date)
    {
        try
        {
            return GetValue<T>(key, date);
        }
        catch (NotSupportedException)
        {
            throw;
        }
        catch
        {
            return default!;
        }
    }

    public void SetValue(string key, string value)
    {
        _CfgKonfiguracja.Value[key] = value;
    }

    public void SetValue(string key, int value)
    {
        SetValue(key, value.ToString());
    }

    public void SetValue(string key, bool value)
    {
        // Written as "1" or "0", matching the integer form that the bool read expects.
        SetValue(key, value ? "1" : "0");
    }

    public void Refresh()
    {
        _CfgKonfiguracja = (CDNKONFIGLib.IKonfiguracja)_optimaApplication.Login.CreateObject("CDNKonfig.Konfiguracja");
    }
}
