// Stand-in for the DevExpress WinForms suite: the settings of a text editor (length, display/edit
// format, mask) and the format/parse of its value they give.
namespace DevExpress.XtraEditors.Repository
{
    using System;
    using System.Globalization;
    using DevExpress.Data.Mask;
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Mask;

    public class RepositoryItemTextEdit : RepositoryItem
    {
        int maxLength;

        public int MaxLength { get => maxLength; set { maxLength = value; OnChanged(); } }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public MaskProperties Mask { get; } = new MaskProperties();
        public MaskSettings MaskSettings { get; } = new MaskSettings();
        public bool UseMaskAsDisplayFormat { get; set; }

        /// <summary>The .NET format of the mask ("f2", "N00", "dd-MM-yyyy"), or null without a mask.</summary>
        internal string MaskFormat => MaskSettings.Get("mask") as string ?? (Mask.MaskType == MaskType.Numeric ? Mask.EditMask : null);

        internal bool IsNumeric => Mask.MaskType == MaskType.Numeric || Equals(MaskSettings.Get("MaskManagerType"), typeof(NumericMaskManager))
            || (MaskSettings.Get("MaskManagerType") == null && MaskSettings.Get("mask") is string m && m.Length > 0 && "fFnN".IndexOf(m[0]) >= 0);

        /// <summary>The text shown for a value.</summary>
        internal virtual string FormatValue(object value)
        {
            if (value == null || value is DBNull) return string.Empty;
            var format = !string.IsNullOrEmpty(DisplayFormat.FormatString) ? DisplayFormat.FormatString : null;
            if (format != null) return format.Contains("{") ? string.Format(CultureInfo.CurrentCulture, format, value) : string.Format(CultureInfo.CurrentCulture, "{0:" + format + "}", value);
            if (MaskFormat != null && value is IFormattable f) return f.ToString(MaskFormat, CultureInfo.CurrentCulture);
            return value.ToString();
        }

        /// <summary>The value of a typed text: a number when the mask is numeric and the text reads as one.</summary>
        internal virtual object ParseText(string text)
        {
            if (IsNumeric)
            {
                if (string.IsNullOrWhiteSpace(text)) return null;
                if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out var d)) return d;
            }
            return text;
        }
    }

    public class FormatInfo
    {
        public string FormatString { get; set; }
        public FormatType FormatType { get; set; }
    }
}
