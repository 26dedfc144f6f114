// Stand-in for the DevExpress WinForms suite: DateEdit, a WinForms DateTimePicker editing a date
// (EditValue a DateTime or null, shown blank) in the format of its mask.
namespace DevExpress.XtraEditors
{
    using System;
    using System.Globalization;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Repository;

    public class DateEdit : PopupBaseEdit
    {
        DateTimePicker Picker => (DateTimePicker)Inner;

        protected override Control CreateInner()
        {
            var picker = new DateTimePicker { Format = DateTimePickerFormat.Custom };
            // The picker never gives null, so the user cannot clear the date here, unlike the
            // DevExpress editor, which can be cleared.
            picker.ValueChanged += (s, e) => { if (!Updating) { SetValueFromInner(picker.Value.Date); ShowValue(); } };
            picker.CloseUp += (s, e) => RaiseCloseUp();
            return picker;
        }

        protected override RepositoryItem CreateProperties() => new RepositoryItemDateEdit();

        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;

        public DateTime DateTime
        {
            get => EditValue is DateTime d ? d : DateTime.MinValue;
            set => EditValue = value;
        }

        public override string Text
        {
            get => EditValue is DateTime d ? d.ToString(Format, CultureInfo.CurrentCulture) : string.Empty;
            set => EditValue = string.IsNullOrEmpty(value) ? (object)null : DateTime.Parse(value, CultureInfo.CurrentCulture);
        }

        string Format => Properties.DateFormat ?? CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

        protected override void ShowValue()
        {
            Updating = true;
            try
            {
                if (EditValue is DateTime d && d >= DateTimePicker.MinimumDateTime && d <= DateTimePicker.MaximumDateTime)
                {
                    Picker.CustomFormat = Format;
                    Picker.Value = d;
                }
                else Picker.CustomFormat = " ";
            }
            finally { Updating = false; }
        }

        protected override void ApplyProperties()
        {
            Picker.Enabled = !Properties.ReadOnly;
            base.ApplyProperties();
        }
    }
}
