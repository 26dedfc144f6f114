// Stand-in for the DevExpress WinForms suite: RepositoryItem, the settings of an editor (its
// Properties, or a grid column's ColumnEdit). An editor copies them onto its WinForms control when
// they change and at EndInit.
namespace DevExpress.XtraEditors.Repository
{
    using System;
    using System.ComponentModel;
    using DevExpress.Utils;

    public class RepositoryItem : Component, ISupportInitialize
    {
        bool readOnly;
        int initCount;

        public string Name { get; set; }
        public object Tag { get; set; }
        public bool AutoHeight { get; set; } = true;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public LookAndFeelSettings LookAndFeel { get; } = new LookAndFeelSettings();

        public bool ReadOnly
        {
            get => readOnly;
            set { readOnly = value; OnChanged(); }
        }

        /// <summary>Raised when a setting the editor shows has changed (not while initializing).</summary>
        internal event EventHandler Changed;

        protected void OnChanged()
        {
            if (initCount == 0) Changed?.Invoke(this, EventArgs.Empty);
        }

        public void BeginInit() => initCount++;

        public void EndInit()
        {
            if (initCount > 0) initCount--;
            OnChanged();
        }
    }

    public class LookAndFeelSettings
    {
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
    }
}
