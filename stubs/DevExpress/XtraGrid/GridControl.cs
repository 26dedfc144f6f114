// Stand-in for the DevExpress WinForms suite: GridControl, a control hosting a WinForms DataGridView
// (and a footer for summaries) that its main view fills from DataSource; a change of a bindable data
// source refreshes the view. Its level tree (detail views by relation name) and repository are kept.
namespace DevExpress.XtraGrid
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Views.Base;

    public class GridControl : UserControl, ISupportInitialize
    {
        object dataSource;
        BaseView mainView;

        public GridControl()
        {
            Grid = NewGrid(DockStyle.Fill);
            Grid.BackgroundColor = System.Drawing.SystemColors.Window;
            Grid.KeyDown += (s, e) => ProcessGridKey?.Invoke(this, e);
            Footer = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, Visible = false };
            Controls.Add(Grid);
            Controls.Add(Footer);
        }

        internal DataGridView Grid { get; }
        internal FlowLayoutPanel Footer { get; }

        /// <summary>The grid under the main one showing the focused master row's detail rows; made when first needed.</summary>
        internal DataGridView DetailGrid
        {
            get
            {
                if (detailGrid != null) return detailGrid;
                detailGrid = NewGrid(DockStyle.Bottom);
                detailGrid.Height = Math.Max(60, Height / 3);
                Controls.Add(new Splitter { Dock = DockStyle.Bottom });
                Controls.Add(detailGrid);
                Grid.BringToFront();
                return detailGrid;
            }
        }

        DataGridView detailGrid;

        /// <summary>A DataGridView in virtual mode with row selection, whose columns a view makes; bad cell values are not thrown.</summary>
        static DataGridView NewGrid(DockStyle dock)
        {
            var grid = new DataGridView
            {
                Dock = dock,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoGenerateColumns = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                VirtualMode = true,
            };
            grid.DataError += (s, e) => e.ThrowException = false;
            return grid;
        }

        public object DataSource
        {
            get => dataSource;
            set
            {
                if (dataSource is IBindingList oldList) oldList.ListChanged -= SourceChanged;
                dataSource = value;
                if (dataSource is IBindingList newList) newList.ListChanged += SourceChanged;
                RefreshDataSource();
            }
        }

        public BaseView MainView
        {
            get => mainView;
            set
            {
                mainView = value;
                if (value != null) value.GridControl = this;
                RefreshDataSource();
            }
        }

        public BaseView FocusedView => mainView;
        public GridLevelTree LevelTree { get; } = new GridLevelTree();
        public ItemCollection<RepositoryItem> RepositoryItems { get; } = new ItemCollection<RepositoryItem>();
        public ItemCollection<BaseView> ViewCollection { get; } = new ItemCollection<BaseView>();

        public event KeyEventHandler ProcessGridKey;

        /// <summary>Re-reads the data source into the main view.</summary>
        public void RefreshDataSource() => mainView?.RefreshData();

        void SourceChanged(object sender, ListChangedEventArgs e)
        {
            if (InvokeRequired) BeginInvoke((MethodInvoker)RefreshDataSource);
            else RefreshDataSource();
        }

        public void BeginInit() { }
        public void EndInit() => RefreshDataSource();
    }

    public class GridLevelTree
    {
        public ItemCollection<GridLevelNode> Nodes { get; } = new ItemCollection<GridLevelNode>();
    }

    public class GridLevelNode
    {
        public string RelationName { get; set; }
        public BaseView LevelTemplate { get; set; }
        public ItemCollection<GridLevelNode> Nodes { get; } = new ItemCollection<GridLevelNode>();
    }
}
