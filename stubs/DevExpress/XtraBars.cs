// Stand-in for DevExpress.XtraBars (DevExpress is not served here): only the members that the project calls,
// handing on to Windows Forms. A bar is a ToolStrip in its dock control, a popup menu a ContextMenuStrip;
// each bar item shows its caption, hint, image, enabled state, visibility and check state on every link.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { Top, Bottom, Left, Right }

    public enum BarButtonStyle { Default, Check }

    public enum BarItemVisibility { Always, Never }

    public enum BarLinkUserDefines { None, PaintStyle }

    public enum BarItemPaintStyle { Standard, Caption, CaptionGlyph }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public readonly BarItem Item;

        public ItemClickEventArgs(BarItem item) { Item = item; }
    }

    /// <summary>One place where an item stands on a bar or a menu.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }

        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }

        /// <summary>
        /// This stub ignores the user define and the paint style, so the link draws like any other,
        /// with image and text. In DevExpress, a PaintStyle user define sets how that one link is
        /// painted.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, BarItemPaintStyle paintStyle) : this(item, false) { }

        /// <summary>
        /// Here only the item and the group start are kept. The caption, visibility, width, key
        /// tip, recently-used flag and paint style are dropped, whereas DevExpress applies the
        /// per-link settings that the user define names.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool mostRecentlyUsed,
                               bool visible, int width, string keyTip, BarItemPaintStyle paintStyle) : this(item, beginGroup) { }

        public readonly BarItem Item;
        public readonly bool BeginGroup;

        internal static void Fill(ToolStrip strip, IEnumerable<LinkPersistInfo> links, bool menu)
        {
            foreach (var link in links)
            {
                if (link.BeginGroup && strip.Items.Count > 0)
                    strip.Items.Add(new ToolStripSeparator());
                strip.Items.Add(link.Item.CreateLink(menu));
            }
        }
    }

    public class BarItem : Component
    {
        private readonly List<ToolStripItem> m_links = new List<ToolStripItem>();
        private string m_caption, m_hint;
        private int m_imageIndex = -1;
        private bool m_enabled = true;
        private BarItemVisibility m_visibility;

        public event ItemClickEventHandler ItemClick;

        public int Id;
        public string Name;
        public string Caption { get { return m_caption; } set { m_caption = value; UpdateLinks(); } }
        public string Hint { get { return m_hint; } set { m_hint = value; UpdateLinks(); } }
        public int ImageIndex { get { return m_imageIndex; } set { m_imageIndex = value; UpdateLinks(); } }
        public bool Enabled { get { return m_enabled; } set { m_enabled = value; UpdateLinks(); } }
        public BarItemVisibility Visibility { get { return m_visibility; } set { m_visibility = value; UpdateLinks(); } }

        /// <summary>Clicks the item as a user does on one of its links.</summary>
        public virtual void PerformClick()
        {
            if (ItemClick != null)
                ItemClick(this, new ItemClickEventArgs(this));
        }

        internal ToolStripItem CreateLink(bool menu)
        {
            ToolStripItem link = menu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            link.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            link.Click += delegate { PerformClick(); };
            m_links.Add(link);
            UpdateLinks();
            return link;
        }

        protected void UpdateLinks()
        {
            foreach (var link in m_links)
            {
                link.Text = m_caption;
                link.ToolTipText = m_hint;
                link.ImageIndex = m_imageIndex;
                link.Enabled = m_enabled;
                link.Visible = m_visibility == BarItemVisibility.Always;
                if (link is ToolStripButton)
                    ((ToolStripButton)link).Checked = IsChecked;
                else
                    ((ToolStripMenuItem)link).Checked = IsChecked;
            }
        }

        protected virtual bool IsChecked { get { return false; } }
    }

    public class BarButtonItem : BarItem
    {
        private bool m_down;

        /// <summary>Occurs when a check button goes down or up.</summary>
        public event ItemClickEventHandler DownChanged;

        public BarButtonStyle ButtonStyle;

        public bool Down
        {
            get { return m_down; }
            set
            {
                if (m_down == value)
                    return;
                m_down = value;
                UpdateLinks();
                if (DownChanged != null)
                    DownChanged(this, new ItemClickEventArgs(this));
            }
        }

        protected override bool IsChecked { get { return m_down; } }

        /// <summary>Clicks the button: a check button toggles Down first.</summary>
        public override void PerformClick()
        {
            if (ButtonStyle == BarButtonStyle.Check)
                Down = !Down;
            base.PerformClick();
        }
    }

    public class BarOptions
    {
        /// <summary>
        /// In this stub these options are only stored and change nothing on the strips. In
        /// DevExpress they govern closing, customizing, vertical rotation and whole-row width of
        /// the bar.
        /// </summary>
        public bool DisableClose, DisableCustomization, RotateWhenVertical, UseWholeRow;
    }

    public class Bar
    {
        public string BarName, Text;
        public int DockCol, DockRow;
        public BarDockStyle DockStyle;
        public readonly List<LinkPersistInfo> LinksPersistInfo = new List<LinkPersistInfo>();
        public readonly BarOptions OptionsBar = new BarOptions();
    }

    /// <summary>The edge of the form where bars dock.</summary>
    public class BarDockControl : Panel
    {
    }

    public class BarManager : Component, ISupportInitialize
    {
        private static readonly DockStyle[] m_docks = { DockStyle.Top, DockStyle.Bottom, DockStyle.Left, DockStyle.Right };
        private readonly List<ToolStrip> m_strips = new List<ToolStrip>();
        private ImageList m_images;

        public BarManager(IContainer container)
        {
            container.Add(this);
        }

        public readonly List<Bar> Bars = new List<Bar>();
        public readonly List<BarDockControl> DockControls = new List<BarDockControl>();
        public readonly List<BarItem> Items = new List<BarItem>();
        public readonly List<RepositoryItem> RepositoryItems = new List<RepositoryItem>();
        public Control Form;
        public int MaxItemId;
        public ToolTipController ToolTipController;

        public ImageList Images
        {
            get { return m_images; }
            set
            {
                m_images = value;
                foreach (var strip in m_strips)
                    strip.ImageList = value;
            }
        }

        /// <summary>Nothing is built before the designer's settings are in: EndInit builds the bars.</summary>
        public void BeginInit()
        {
        }

        /// <summary>Docks the dock controls at the form's edges and puts each bar into its dock control.</summary>
        public void EndInit()
        {
            for (var x = 0; x < DockControls.Count && x < m_docks.Length; x++)
            {
                DockControls[x].Dock = m_docks[x];
                DockControls[x].Size = System.Drawing.Size.Empty;
            }
            foreach (var bar in Bars)
            {
                var strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, Text = bar.Text };
                LinkPersistInfo.Fill(strip, bar.LinksPersistInfo, false);
                var dock = DockControls.Find(control => control.Dock.ToString() == bar.DockStyle.ToString());
                dock.Controls.Add(strip);
                dock.Height = strip.PreferredSize.Height;
                AddStrip(strip);
            }
        }

        internal void AddStrip(ToolStrip strip)
        {
            strip.ImageList = m_images;
            m_strips.Add(strip);
        }

        public void SetPopupContextMenu(Control control, PopupMenu popupMenu)
        {
            control.ContextMenuStrip = popupMenu.Strip;
        }

        public void BeginUpdate()
        {
            foreach (var strip in m_strips)
                strip.SuspendLayout();
        }

        public void EndUpdate()
        {
            foreach (var strip in m_strips)
                strip.ResumeLayout();
        }
    }

    public class PopupMenu : Component, ISupportInitialize
    {
        public PopupMenu(IContainer container)
        {
            container.Add(this);
        }

        public readonly List<LinkPersistInfo> LinksPersistInfo = new List<LinkPersistInfo>();
        public BarManager Manager;
        public string Name;

        /// <summary>The context menu that shows the popup menu.</summary>
        public readonly ContextMenuStrip Strip = new ContextMenuStrip();

        public void BeginInit()
        {
            Strip.SuspendLayout();
        }

        public void EndInit()
        {
            LinkPersistInfo.Fill(Strip, LinksPersistInfo, true);
            Manager.AddStrip(Strip);
            Strip.ResumeLayout();
        }
    }
}
