/*
 * Extends DaneIdKodClass with an attribute format and a list of allowed values, both fixed at
 * construction.
 */
using Common.Enums;
using System;
using System.Collections.Generic;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Properties;
using Meltalix.Data.Items;

namespace Meltalix.Data.ProgramFkItems
{
    public class AttributeOptimaClass : DaneIdKodClass
    {
        readonly AtrybutOptimaFormat format;
        public AtrybutOptimaFormat Format { get => format; }

        /// <summary>
        /// Holds the list passed to the constructor, not a copy, so later changes made through
        /// either reference show up in both.
        /// </summary>
        readonly List<String> wartosci;
        public List<String> Wartosci { get => wartosci; }

        public AttributeOptimaClass(int id, string kod, string nazwa, object wartosc, AtrybutOptimaFormat format, List<String> wartosci)
            : base(id, kod, nazwa, wartosc)
        {
            this.format = format;
            this.wartosci = wartosci;
        }

    }
}
