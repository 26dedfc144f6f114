// Stand-in for the accounting host's COM automation API, library CDNKONFIGLib: the host's
// configuration ("CDNKonfig.Konfiguracja"), read and written by key over HostStore.Configuration.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CDNKONFIGLib
{
    public partial interface IKonfiguracja
    {
        Konfiguracja.ValueIndexer Value { get; }
        Konfiguracja.KeyIndexer Key { get; }
    }

    public partial interface ICfgKey
    {
        IEnumerable Values { get; }
        object Default { get; }
    }

    public partial interface ICfgValue
    {
        string Name { get; }
        object Value { get; }
    }

    [ProgId("CDNKonfig.Konfiguracja")]
    public class Konfiguracja : IKonfiguracja
    {
        internal string Company { get; set; }

        public ValueIndexer Value => new ValueIndexer(this);
        public KeyIndexer Key => new KeyIndexer(this);

        private string FullKey(string key) => (Company ?? string.Empty) + "|" + key;

        public class ValueIndexer
        {
            private readonly Konfiguracja owner;
            internal ValueIndexer(Konfiguracja owner) => this.owner = owner;

            /// <summary>An unknown key reads as an empty text, as the host gives it.</summary>
            public string this[string key]
            {
                get => HostStore.Configuration.TryGetValue(owner.FullKey(key), out var value) ? value : string.Empty;
                set => HostStore.Configuration[owner.FullKey(key)] = value;
            }
        }

        public class KeyIndexer
        {
            private readonly Konfiguracja owner;
            internal KeyIndexer(Konfiguracja owner) => this.owner = owner;

            public ICfgKey this[string key, DateTime date]
            {
                get
                {
                    var values = new List<ICfgValue>();
                    if (HostStore.Configuration.TryGetValue(owner.FullKey(key), out var value))
                    {
                        values.Add(new CfgValue { Name = key, Value = value });
                    }

                    return new CfgKey { Values = values, Default = string.Empty };
                }
            }
        }

        private class CfgKey : ICfgKey
        {
            public IEnumerable Values { get; set; }
            public object Default { get; set; }
        }

        private class CfgValue : ICfgValue
        {
            public string Name { get; set; }
            public object Value { get; set; }
        }
    }
}
