// Stand-in for the DevExpress WinForms suite: an editor's mask (MaskType, EditMask) and its newer
// key/value MaskSettings ("mask", "MaskManagerType", ...). The stand-in editors format and read
// numbers and dates with the mask string as a .NET format string.
namespace DevExpress.XtraEditors.Mask
{
    using System.Collections.Generic;

    public enum MaskType { None, Numeric }

    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }
    }

    public class MaskSettings
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void Set(string key, object value) => values[key] = value;

        public object Get(string key) => values.TryGetValue(key, out var v) ? v : null;
    }
}
