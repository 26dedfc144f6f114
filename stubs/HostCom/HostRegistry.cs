// Stand-in for the accounting host's COM automation API: creates host objects by their ProgId, as
// the host's CreateObject does, from the classes of this stand-in that carry a ProgId attribute.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CDNBase;

public static class HostRegistry
{
    private static readonly Dictionary<string, Type> classes = typeof(HostRegistry).Assembly.GetTypes()
        .Where(t => !t.IsAbstract && t.GetCustomAttributes(typeof(ProgIdAttribute), false).Any())
        .ToDictionary(t => ((ProgIdAttribute)t.GetCustomAttributes(typeof(ProgIdAttribute), false)[0]).Value, StringComparer.OrdinalIgnoreCase);

    public static object Create(string progId, ILogin login)
    {
        if (!classes.TryGetValue(progId, out var type))
        {
            throw new COMException($"Class not registered: {progId}", unchecked((int)0x80040154));
        }

        var created = Activator.CreateInstance(type);
        if (created is HostObject hostObject)
        {
            hostObject.Login = login;
        }
        else if (created is CDNKONFIGLib.Konfiguracja konfiguracja)
        {
            konfiguracja.Company = login?.Firm?.Name;
        }

        return created;
    }
}
