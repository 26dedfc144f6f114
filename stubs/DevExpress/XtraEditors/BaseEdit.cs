// Stand-in for the DevExpress WinForms suite: BaseEdit, the base of its editors: a control hosting a
// plain WinForms control that edits EditValue, with its settings (Properties), read-only state,
// style controller and menu manager.
namespace DevExpress.XtraEditors
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Repository;

    public abstract class BaseEdit : Control, ISupportInitialize
    {
        object editValue;
        RepositoryItem properties;

        /// <summary>Set while the editor writes to its inner control, so the change is not read back as typing.</summary>
        protected bool Updating;

        protected BaseEdit()
        {
            Inner = CreateInner();
            Inner.Dock = DockStyle.Fill;
            Controls.Add(Inner);
            Inner.KeyDown += (s, e) => OnKeyDown(e);
            Inner.KeyUp += (s, e) => OnKeyUp(e);
            Inner.Click += (s, e) => OnClick(e);
            Inner.Leave += (s, e) => OnLeave(e);
            Size = new System.Drawing.Size(100, 20);
        }

        /// <summary>The WinForms control that does the editing.</summary>
        protected Control Inner { get; }

        internal Control InnerControl => Inner;

        protected abstract Control CreateInner();

        protected virtual RepositoryItem CreateProperties() => new RepositoryItem();

        public RepositoryItem Properties
        {
            get
            {
                if (properties == null)
                {
                    properties = CreateProperties();
                    properties.Changed += (s, e) => ApplyProperties();
                }
                return properties;
            }
        }

        /// <summary>An editor for a repository item (of a bar edit item or grid column), using that item as its settings.</summary>
        internal static BaseEdit CreateFor(RepositoryItem item)
        {
            BaseEdit editor;
            if (item is RepositoryItemDateEdit) editor = new DateEdit();
            else if (item is RepositoryItemLookUpEdit) editor = new LookUpEdit();
            else if (item is RepositoryItemComboBox) editor = new ComboBoxEdit();
            else if (item is RepositoryItemPopupContainerEdit) editor = new PopupContainerEdit();
            else if (item is RepositoryItemCheckEdit) editor = new CheckEdit();
            else if (item is RepositoryItemMemoEdit) editor = new MemoEdit();
            else editor = new TextEdit();
            if (item != null && editor.CreateProperties().GetType().IsInstanceOfType(item))
            {
                editor.properties = item;
                item.Changed += (s, e) => editor.ApplyProperties();
                editor.ApplyProperties();
            }
            return editor;
        }

        public virtual object EditValue
        {
            get => editValue;
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                ShowValue();
                OnEditValueChanged();
            }
        }

        public bool ReadOnly
        {
            get => Properties.ReadOnly;
            set => Properties.ReadOnly = value;
        }

        /// <summary>The layout control (or other) whose style the editor takes; kept as set.</summary>
        public object StyleController { get; set; }

        /// <summary>The bar manager or ribbon whose menus the editor uses; kept as set.</summary>
        public object MenuManager { get; set; }

        public event EventHandler EditValueChanged;

        protected virtual void OnEditValueChanged() => EditValueChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>Sets the value from the inner control (the user's edit) and raises EditValueChanged.</summary>
        protected void SetValueFromInner(object value)
        {
            if (Equals(editValue, value)) return;
            editValue = value;
            OnEditValueChanged();
        }

        /// <summary>Shows EditValue in the inner control.</summary>
        protected abstract void ShowValue();

        /// <summary>Copies the settings onto the inner control.</summary>
        protected virtual void ApplyProperties()
        {
            if (Properties.Appearance.Font != null) Inner.Font = Properties.Appearance.Font;
            ShowValue();
        }

        public override bool Focused => Inner.Focused;

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Inner.Focus();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            Inner.BackColor = BackColor;
        }

        public void BeginInit() { }

        public void EndInit() => ApplyProperties();
    }
}
