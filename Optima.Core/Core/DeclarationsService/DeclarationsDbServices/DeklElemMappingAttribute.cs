using System;

namespace Optima.Core.DeclarationsService.DeclarationsDbServices
{
    /// <summary>
    /// Atrybut mapujacy wlasciwosci klasy Deklaracja na numery pozycji (elementow)
    /// na deklaracji JPK_V7M (w kodzie XML i wyswietlane w konfiguratorze deklaracji)
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class DeklElemMappingAttribute : Attribute
    {
        /// <summary>
        /// Values are fixed at construction; the attribute exposes them read-only.
        /// </summary>
        private readonly int number;
        private readonly string description;
        private readonly DeklElemValueType valueType;

        /// <summary>
        /// Numer pozycji (elementu) na deklaracji
        /// </summary>
        public int Number => number;
        /// <summary>
        /// Opis pozycji (elementu) na deklaracji
        /// </summary>
        public string Description => description;
        /// <summary>
        /// Typ wartosci na deklaracji (tekst, flaga Tak/Nie, data)
        /// </summary>
        public DeklElemValueType ValueType => valueType;

        /// <summary>
        /// Tworzy obiekt atrybutu z podanymi parametrami.
        /// </summary>
        /// <param name="number">Numer elementu</param>
        /// <param name="description">Opis elementu</param>
        /// <param name="valueType">Typ wartosci</param>
        public DeklElemMappingAttribute(int number, string description, DeklElemValueType valueType = DeklElemValueType.Text)
        {
            // No validation: any number, including zero or duplicates across properties, and a
            // null description are stored as given.
            this.number = number;
            this.description = description;
            // Defaults to Text when the caller omits the value type.
            this.valueType = valueType;
        }
    }
}
