using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using log4net;

namespace PELDEBEX.Library.BaseTreeList
{
    /// <summary>
    /// A list of items that its host fills: all items are kept, the rows show those the host's view accepts.
    /// </summary>
    public class ctrlBaseTreeList<T>:TreeList where T : class, ITreeListArgs
    {
        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly List<T> m_args = new List<T>();
        private ITreeListHost<T> m_host;
        private DataTable m_table;

        public ctrlBaseTreeList() {
            FocusedNodeChanged += ctrlBaseTreeList_FocusedNodeChanged;
            SelectionChanged += ctrlBaseTreeList_SelectionChanged;
            KeyDown += ctrlBaseTreeList_KeyDown;
            NodeCellStyle += ctrlBaseTreeList_NodeCellStyle;
        }

        #region Properties and events

        /// <summary>
        /// Gets or sets whether Enter and Del raise KeyOpen and KeyDelete.
        /// </summary>
        public bool EnableKeyEvents { get; set; }

        /// <summary>
        /// Gets or sets whether unread items are shown bold.
        /// </summary>
        public bool EnableHighlight { get; set; }

        /// <summary>
        /// Gets or sets whether the list is being loaded: ArgsChanged is not raised then.
        /// </summary>
        public bool IfLoading { get; set; }

        /// <summary>
        /// Gets all items, shown or not.
        /// </summary>
        public IList<T> Args {
            get { return m_args.AsReadOnly(); }
        }

        public T FocusedArgs {
            get { return FocusedNode == null ? null : FindArgs(FocusedNode); }
        }

        public IList<T> SelectionArgs {
            get {
                var args = new List<T>();
                for(var x = 0; x < Selection.Count; x++)
                    args.Add(FindArgs(Selection[x]));
                return args;
            }
        }

        public event FocusedNodeChangedEventHandler AsyncFocusedNodeChanged;
        public event EventHandler AsyncSelectionChanged;

        /// <summary>
        /// Occurs when items were added, changed or removed.
        /// </summary>
        public event EventHandler ArgsChanged;

        public event TreeListArgsEventHandler<T> KeyOpen;
        public event TreeListArgsEventHandler<T> KeyDelete;
        public event TreeListArgsEventHandler<T> NodesHighlighted;

        #endregion

        #region Items

        /// <summary>
        /// Binds the host's table and columns, then has the host load its items.
        /// </summary>
        public void LoadData(ITreeListHost<T> host) {
            m_host = host;
            m_table = host.GetDataTable();
            DataSource = m_table;
            OptionsCustomization.AllowFilter = host.IsFilteringAllowed();
            Columns["UID"].VisibleIndex = -1;
            Columns["ParentID"].VisibleIndex = -1;
            Columns["ImageIndex"].VisibleIndex = -1;
            host.CustomizeColumns();
            host.InitArgs();
        }

        /// <summary>
        /// Sets the items in place of those listed, or after them and in place of those with their UID.
        /// </summary>
        public void SetArgs(IList<T> args, bool append) {
            m_args.RemoveAll(existing => !append || args.Any(item => item.UID == existing.UID));
            m_args.AddRange(args);
            RefreshFilter();
            OnArgsChanged();
        }

        /// <summary>
        /// Shows the rows of the items that the host's view accepts.
        /// </summary>
        public void RefreshFilter() {
            m_table.BeginLoadData();
            m_table.Rows.Clear();
            foreach(var args in m_args)
                AddRow(args);
            m_table.EndLoadData();
        }

        public void AddArgs(T args) {
            m_args.Add(args);
            AddRow(args);
            OnArgsChanged();
        }

        /// <summary>
        /// Puts the item in place of the one with its UID, refreshes its row and, if asked, whether
        /// the view shows it and the focused item's handlers.
        /// </summary>
        public void UpdateArgs(T args, bool ifRefreshFilter, bool ifRefreshFocused) {
            var index = m_args.FindIndex(item => item.UID == args.UID);
            if(index < 0) {
                m_logger.DebugFormat("UpdateArgs: '{0}' is not listed", args.UID);
                return;
            }
            m_args[index] = args;
            var row = m_table.Rows.Find(args.UID);
            if(ifRefreshFilter && row != null && !m_host.IsArgsVisible(args))
                m_table.Rows.Remove(row);
            else if(row != null)
                m_host.GetDataRow(args, row);
            else if(ifRefreshFilter)
                AddRow(args);
            if(ifRefreshFocused && FocusedArgs == args && AsyncFocusedNodeChanged != null)
                AsyncFocusedNodeChanged(this, new FocusedNodeChangedEventArgs(FocusedNode, FocusedNode));
            OnArgsChanged();
        }

        public void RemoveArgs(IList<T> args) {
            foreach(var item in args) {
                m_args.RemoveAll(existing => existing.UID == item.UID);
                var row = m_table.Rows.Find(item.UID);
                if(row != null)
                    m_table.Rows.Remove(row);
            }
            OnArgsChanged();
        }

        public T FindArgs(string uid) {
            return m_args.Find(args => args.UID == uid);
        }

        public T FindArgs(TreeListNode node) {
            return FindArgs((string)node.GetValue("UID"));
        }

        public void MoveFocusToTop() {
            MoveFirst();
        }

        public void HighlightArgs(T args, bool highlight) {
            HighlightArgsRange(new List<T> {args}, highlight);
        }

        /// <summary>
        /// Marks the items unread (highlighted) or read and raises NodesHighlighted.
        /// </summary>
        public void HighlightArgsRange(IList<T> args, bool highlight) {
            foreach(var item in args) {
                item.IsRead = !highlight;
                var row = m_table.Rows.Find(item.UID);
                if(row != null)
                    m_host.GetDataRow(item, row);
            }
            if(NodesHighlighted != null)
                NodesHighlighted(this, args, null);
            OnArgsChanged();
        }

        private void AddRow(T args) {
            if(!m_host.IsArgsVisible(args))
                return;
            var row = m_table.NewRow();
            if(m_host.GetDataRow(args, row))
                m_table.Rows.Add(row);
        }

        private void OnArgsChanged() {
            if(!IfLoading && ArgsChanged != null)
                ArgsChanged(this, EventArgs.Empty);
        }

        #endregion

        #region Events

        private void ctrlBaseTreeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e) {
            if(AsyncFocusedNodeChanged != null && IsHandleCreated)
                BeginInvoke(AsyncFocusedNodeChanged, this, e);
        }

        private void ctrlBaseTreeList_SelectionChanged(object sender, EventArgs e) {
            if(AsyncSelectionChanged != null && IsHandleCreated)
                BeginInvoke(AsyncSelectionChanged, this, e);
        }

        private void ctrlBaseTreeList_KeyDown(object sender, KeyEventArgs e) {
            if(!EnableKeyEvents)
                return;
            if(e.KeyCode == Keys.Enter && KeyOpen != null) {
                KeyOpen(this, SelectionArgs, e);
                e.Handled = true;
            } else if(e.KeyCode == Keys.Delete && KeyDelete != null) {
                KeyDelete(this, SelectionArgs, e);
                e.Handled = true;
            }
        }

        private void ctrlBaseTreeList_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e) {
            if(!EnableHighlight)
                return;
            var args = FindArgs(e.Node);
            if(args != null && !args.IsRead)
                e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
        }

        #endregion
    }
}
