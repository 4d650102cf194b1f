// Stand-in for DevExpress.XtraTreeList (DevExpress is not served here): only the members that the project
// calls. The tree list is a DataGridView bound, through a BindingSource that keeps the sort, to the DataTable;
// nodes are its rows, columns its columns (an image column for an Image field). Appearance and Options* are
// plain property bags; MultiSelect, Editable, ShowIndicator and the Empty, Row and SelectedRow colours take
// effect when the data is bound.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// Emulates the tree list on a DataGridView. Setting DataSource copies the chosen options and
    /// colours onto the grid, builds one grid column per table column and binds the table through
    /// the BindingSource, whose Sort string is what a column's SortOrder reads and writes. Column
    /// wrappers are cached per grid column, while a new node wraps the row on every lookup. Rows
    /// are flat, with no parent or child nodes, unlike the DevExpress tree list, which shows a
    /// hierarchy.
    /// </summary>
    public enum ShowButtonModeEnum { Default, ShowForFocusedCell }

    public class TreeListAppearanceCollection
    {
        public readonly AppearanceObject Empty = new AppearanceObject(), EvenRow = new AppearanceObject(), FocusedCell = new AppearanceObject(), FocusedRow = new AppearanceObject(), FooterPanel = new AppearanceObject(), GroupButton = new AppearanceObject(), GroupFooter = new AppearanceObject(), HideSelectionRow = new AppearanceObject(),
            HorzLine = new AppearanceObject(), OddRow = new AppearanceObject(), Preview = new AppearanceObject(), Row = new AppearanceObject(), SelectedRow = new AppearanceObject(), TreeLine = new AppearanceObject(), VertLine = new AppearanceObject();
    }

    public class TreeListOptionsBehavior
    {
        public bool AutoMoveRowFocus, DragNodes, Editable = true, MoveOnEdit, ResizeNodes;
    }

    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu, EnableFooterMenu;
    }

    public class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedCell, MultiSelect;
    }

    public class TreeListOptionsView
    {
        public bool AutoCalcPreviewLineCount, EnableAppearanceEvenRow, EnableAppearanceOddRow, ShowButtons, ShowFocusedFrame, ShowIndicator = true, ShowPreview, ShowRoot, ShowVertLines;
    }

    public class TreeListOptionsCustomization
    {
        public bool AllowFilter;
    }

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public readonly TreeListNode OldNode, Node;

        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) { OldNode = oldNode; Node = node; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class GetCustomNodeCellStyleEventArgs : EventArgs
    {
        public readonly TreeListNode Node;
        public readonly TreeListColumn Column;
        public readonly AppearanceObject Appearance;

        public GetCustomNodeCellStyleEventArgs(TreeListNode node, TreeListColumn column, AppearanceObject appearance)
        {
            Node = node;
            Column = column;
            Appearance = appearance;
        }
    }

    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

    public class CustomDrawColumnHeaderEventArgs : EventArgs
    {
        public readonly TreeListColumn Column;
        public readonly Graphics Graphics;
        public readonly Rectangle CaptionRect;
        public readonly ObjectInfoArgs ObjectArgs;
        public readonly ObjectPainter Painter = new ObjectPainter();
        public bool Handled;

        public CustomDrawColumnHeaderEventArgs(TreeListColumn column, DataGridViewCellPaintingEventArgs e)
        {
            Column = column;
            Graphics = e.Graphics;
            CaptionRect = e.CellBounds;
            ObjectArgs = new ObjectInfoArgs(e);
        }
    }

    public delegate void CustomDrawColumnHeaderEventHandler(object sender, CustomDrawColumnHeaderEventArgs e);

    public class TreeListMultiSelection : List<TreeListNode>
    {
        internal TreeListMultiSelection(IEnumerable<TreeListNode> nodes) : base(nodes) { }
    }

    public class TreeList : DataGridView
    {
        private readonly BindingSource m_binding = new BindingSource();
        private DataGridViewRow m_focusedRow;

        public TreeList()
        {
            Columns = new TreeListColumnCollection(this);
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
        }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
        public event CustomDrawColumnHeaderEventHandler CustomDrawColumnHeader;

        public readonly TreeListAppearanceCollection Appearance = new TreeListAppearanceCollection();
        public readonly TreeListOptionsBehavior OptionsBehavior = new TreeListOptionsBehavior();
        public readonly TreeListOptionsMenu OptionsMenu = new TreeListOptionsMenu();
        public readonly TreeListOptionsSelection OptionsSelection = new TreeListOptionsSelection();
        public readonly TreeListOptionsView OptionsView = new TreeListOptionsView();
        public readonly TreeListOptionsCustomization OptionsCustomization = new TreeListOptionsCustomization();
        public ShowButtonModeEnum ShowButtonMode;
        public new TreeListColumnCollection Columns { get; private set; }

        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; }
            set { base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        /// <summary>Binds the table and applies the options and appearance.</summary>
        public new object DataSource
        {
            get { return m_binding.DataSource; }
            set
            {
                MultiSelect = OptionsSelection.MultiSelect;
                ReadOnly = !OptionsBehavior.Editable;
                RowHeadersVisible = OptionsView.ShowIndicator;
                BackgroundColor = Appearance.Empty.BackColor.IsEmpty ? BackgroundColor : Appearance.Empty.BackColor;
                DefaultCellStyle.BackColor = Appearance.Row.BackColor;
                DefaultCellStyle.ForeColor = Appearance.Row.ForeColor;
                DefaultCellStyle.SelectionBackColor = Appearance.SelectedRow.BackColor;
                DefaultCellStyle.SelectionForeColor = Appearance.SelectedRow.ForeColor;
                AutoGenerateColumns = false;
                base.Columns.Clear();
                // Only a DataTable is accepted here, through a cast that throws on any other
                // source; the DevExpress tree list also binds lists and other data sources.
                foreach (DataColumn column in ((DataTable)value).Columns)
                {
                    var gridColumn = typeof(Image).IsAssignableFrom(column.DataType)
                        ? (DataGridViewColumn)new DataGridViewImageColumn() : new DataGridViewTextBoxColumn();
                    gridColumn.Name = gridColumn.DataPropertyName = gridColumn.HeaderText = column.ColumnName;
                    base.Columns.Add(gridColumn);
                }
                m_binding.DataSource = value;
                base.DataSource = m_binding;
            }
        }

        /// <summary>
        /// At most one sorted column is possible here, because the BindingSource holds a single
        /// field in its Sort string; the DevExpress tree list can sort by several columns at once.
        /// </summary>
        public int SortedColumnCount { get { return string.IsNullOrEmpty(m_binding.Sort) ? 0 : 1; } }

        public TreeListMultiSelection Selection
        {
            get { return new TreeListMultiSelection(SelectedRows.Cast<DataGridViewRow>().OrderBy(row => row.Index).Select(Node)); }
        }

        public TreeListNode FocusedNode
        {
            // Each read makes a new node, so two reads for the same row give different objects,
            // while the DevExpress tree list keeps one node object per row.
            get { return Node(CurrentRow); }
            set { CurrentCell = value.Row.Cells.Cast<DataGridViewCell>().First(cell => cell.Visible); }
        }

        /// <summary>Focuses the first row.</summary>
        public void MoveFirst()
        {
            if (Rows.Count > 0)
                FocusedNode = Node(Rows[0]);
        }

        /// <summary>Shares the width among the shown columns in proportion to theirs, as auto width does.</summary>
        internal void FillColumns()
        {
            var columns = base.Columns.Cast<DataGridViewColumn>().Where(column => column.Visible).ToList();
            var fixedWidth = columns.Where(column => Columns[column].OptionsColumn.FixedWidth).Sum(column => column.FillWeight);
            var weights = columns.Where(column => !Columns[column].OptionsColumn.FixedWidth).Sum(column => column.FillWeight);
            var width = ClientSize.Width - (RowHeadersVisible ? RowHeadersWidth : 0) - fixedWidth - 2;
            foreach (var column in columns)
                column.Width = (int)(Columns[column].OptionsColumn.FixedWidth ? column.FillWeight : Math.Max(20, width * column.FillWeight / Math.Max(1, weights)));
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FillColumns();
        }

        internal SortOrder GetSortOrder(string fieldName)
        {
            var sort = (m_binding.Sort ?? string.Empty).Replace("[", string.Empty).Replace("]", string.Empty).Split(' ');
            if (sort[0] != fieldName)
                return SortOrder.None;
            return sort.Length > 1 && sort[1].ToUpperInvariant() == "DESC" ? SortOrder.Descending : SortOrder.Ascending;
        }

        internal void SetSortOrder(string fieldName, SortOrder sortOrder)
        {
            m_binding.Sort = sortOrder == SortOrder.None ? null
                : fieldName + (sortOrder == SortOrder.Descending ? " DESC" : " ASC");
        }

        private static TreeListNode Node(DataGridViewRow row)
        {
            return row == null ? null : new TreeListNode(row);
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            if (CurrentRow == m_focusedRow)
                return;
            var oldNode = Node(m_focusedRow);
            m_focusedRow = CurrentRow;
            if (FocusedNodeChanged != null)
                FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(oldNode, Node(m_focusedRow)));
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            if (NodeCellStyle == null || e.RowIndex < 0)
                return;
            var args = new GetCustomNodeCellStyleEventArgs(Node(Rows[e.RowIndex]), Columns[base.Columns[e.ColumnIndex]],
                                                           new AppearanceObject { Font = e.CellStyle.Font ?? Font });
            NodeCellStyle(this, args);
            // Only the font is carried back from the handler's Appearance, so colours set there
            // are ignored, unlike DevExpress, which applies them too.
            e.CellStyle.Font = args.Appearance.Font;
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            if (CustomDrawColumnHeader == null || e.RowIndex != -1 || e.ColumnIndex < 0)
                return;
            var args = new CustomDrawColumnHeaderEventArgs(Columns[base.Columns[e.ColumnIndex]], e);
            CustomDrawColumnHeader(this, args);
            e.Handled = args.Handled;
        }

        /// <summary>Enter only raises KeyDown, as on a tree list, instead of moving to the next row.</summary>
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            return e.KeyCode == Keys.Enter || base.ProcessDataGridViewKey(e);
        }

        internal DataGridViewColumnCollection GridColumns { get { return base.Columns; } }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A node: a row of the grid.</summary>
    public class TreeListNode
    {
        internal TreeListNode(DataGridViewRow row) { Row = row; }

        internal DataGridViewRow Row { get; private set; }

        public object GetValue(string fieldName)
        {
            return ((DataRowView)Row.DataBoundItem)[fieldName];
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        public bool AllowEdit, AllowFocus, AllowMove, AllowMoveToCustomizationForm, AllowSize, AllowSort, FixedWidth, ReadOnly, ShowInCustomizationForm;
    }

    /// <summary>A column: a column of the grid, found by its field name.</summary>
    public class TreeListColumn
    {
        private readonly TreeList m_treeList;
        private readonly DataGridViewColumn m_column;

        internal TreeListColumn(TreeList treeList, DataGridViewColumn column)
        {
            m_treeList = treeList;
            m_column = column;
            Format = new FormatInfo(column.DefaultCellStyle);
        }

        public string FieldName { get { return m_column.DataPropertyName; } }
        public string Caption { get { return m_column.HeaderText; } set { m_column.HeaderText = value; } }
        /// <summary>Gets or sets the width; the columns fill the list in proportion to it, a FixedWidth one keeps it.</summary>
        public int Width { get { return m_column.Width; } set { m_column.FillWeight = value; m_treeList.FillColumns(); } }
        public FormatInfo Format { get; private set; }
        /// <summary>
        /// Never read by this stub, so cells show their values as the grid column type does; in
        /// DevExpress this editor shapes how the cell is shown and edited.
        /// </summary>
        public RepositoryItem ColumnEdit;
        public readonly TreeListOptionsColumn OptionsColumn = new TreeListOptionsColumn();

        /// <summary>Gets or sets the place among the shown columns; -1 hides the column.</summary>
        public int VisibleIndex
        {
            get { return m_column.Visible ? m_treeList.GridColumns.Cast<DataGridViewColumn>().Count(c => c.Visible && c.DisplayIndex < m_column.DisplayIndex) : -1; }
            set
            {
                m_column.Visible = value >= 0;
                if (value >= 0)
                    m_column.DisplayIndex = Math.Min(value, m_treeList.GridColumns.Count - 1);
                m_treeList.FillColumns();
            }
        }

        public SortOrder SortOrder
        {
            get { return m_treeList.GetSortOrder(FieldName); }
            set { m_treeList.SetSortOrder(FieldName, value); }
        }
    }

    public class TreeListColumnCollection
    {
        private readonly TreeList m_treeList;
        private readonly Dictionary<DataGridViewColumn, TreeListColumn> m_columns = new Dictionary<DataGridViewColumn, TreeListColumn>();

        internal TreeListColumnCollection(TreeList treeList) { m_treeList = treeList; }

        public TreeListColumn this[string fieldName]
        {
            get { return this[m_treeList.GridColumns.Cast<DataGridViewColumn>().First(column => column.DataPropertyName == fieldName)]; }
        }

        internal TreeListColumn this[DataGridViewColumn column]
        {
            get
            {
                TreeListColumn treeListColumn;
                if (!m_columns.TryGetValue(column, out treeListColumn))
                    m_columns[column] = treeListColumn = new TreeListColumn(m_treeList, column);
                return treeListColumn;
            }
        }
    }
}
