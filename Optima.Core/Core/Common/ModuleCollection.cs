/*
 * Holds a list of Module values behind ICollection and can encode them as a flag array with one
 * byte per module.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Core.Common;

public class ModuleCollection : ICollection<Module>
{
    private readonly List<Module> modules;

    public ModuleCollection()
    {
        modules = [];
    }

    /// <summary>
    /// Duplicates are kept, and they set the same flag in ToByteArray.
    /// </summary>
    public void Add(Module module)
    {
        modules.Add(module);
    }

    public bool Contains(Module module)
    {
        return modules.Contains(module);
    }

    public byte[] ToByteArray()
    {
        // One byte per enum name, with module value n stored at index n-1; for example, value 3
        // sets buffer[2] to 1. This needs values running from 1 to the name count, or the index is
        // out of range.
        byte[] buffer = new byte[Enum.GetNames(typeof(Module)).Length];
        foreach (var module in modules)
        {
            buffer[(byte)module - 1] = 1;
        }

        return buffer;
    }

    public void Clear()
    {
        modules.Clear();
    }

    public int Count => modules.Count;

    public bool IsReadOnly => false;

    public void CopyTo(Module[] array, int arrayIndex)
    {
        modules.CopyTo(array, arrayIndex);
    }

    /// <summary>
    /// Removal is reachable only through the ICollection interface.
    /// </summary>
    bool ICollection<Module>.Remove(Module item)
    {
        return modules.Remove(item);
    }

    public IEnumerator<Module> GetEnumerator()
    {
        return modules.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return modules.GetEnumerator();
    }

    public static IEnumerable<Module> GetModules()
    {
        // Every defined module except Base.
        return Enum.GetValues(typeof(Module)).Cast<Module>().Except(new[] { Module.Base });
    }
}
