// Stand-in for the DevExpress WinForms suite: the editor event arguments and handlers (button pressed,
// pop-up closed, pop-up filter, new value typed into a look-up).
namespace DevExpress.XtraEditors.Controls
{
    using System;
    using DevExpress.Data.Filtering;

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class CloseUpEventArgs : EventArgs
    {
        public CloseUpEventArgs(object value) { Value = value; }
        public object Value { get; }
    }

    public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);

    public class PopupFilterEventArgs : EventArgs
    {
        public PopupFilterEventArgs(string searchText) { SearchText = searchText; }
        public string SearchText { get; }
        public CriteriaOperator Criteria { get; set; }
        public bool SuppressSearchCriteria { get; set; }
    }

    public delegate void PopupFilterEventHandler(object sender, PopupFilterEventArgs e);

    public class ProcessNewValueEventArgs : EventArgs
    {
        /// <summary>
        /// This stub has no Handled flag and DisplayValue is read-only, unlike DevExpress, where a
        /// handler can set both.
        /// </summary>
        public ProcessNewValueEventArgs(object displayValue) { DisplayValue = displayValue; }
        public object DisplayValue { get; }
    }

    public delegate void ProcessNewValueEventHandler(object sender, ProcessNewValueEventArgs e);
}
