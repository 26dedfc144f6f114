using System;

namespace Fk.Core.Attributes
{
    /// <summary>
    /// Describes what a creator creates: its name (as a TypeRvatStrings number or a text), how it
    /// is compared, and the program's entity type and table.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class FkCreatorCoreAttribute : Attribute
    {
        public int NumName { get; set; }
        public string ItemName { get; set; } = string.Empty;
        public DataRWTypeAttribute.CompareType FtCompareType { get; set; }
        public Type EntityType { get; set; }
        public string Table { get; set; } = string.Empty;
    }
}
