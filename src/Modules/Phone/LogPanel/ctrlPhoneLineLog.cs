/*
 * Shows a filterable list of phone calls and voicemails in a tree list and lets the user open,
 * copy, delete, comment on, mark read or unread, and link the selected items. Three toggle buttons
 * (call or voicemail, incoming or outgoing, known or unknown) decide both which rows IsArgsVisible
 * accepts and which columns SetDataFilter shows. Loading starts on the first full paint, when the
 * control hands itself to the tree list as host; its ITreeListHost members supply the table
 * schema, the row conversion, the column setup and the visibility rule. Framework events
 * subscribed in RegisterHandlers add, update and remove rows and reload the list after a
 * reconnect, and Dispose removes the same subscriptions. Menu clicks and list keys all funnel into
 * workers or framework actions through menu_ItemClick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;

using log4net;

using PELDEBEX.Client.Access.Cache.Shared;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Config;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Attributes;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.Client.Framework.Default.EventArgs;
using PELDEBEX.Client.Framework.Default.Types;
using PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs;
using PELDEBEX.Client.Framework.Main.NewItemPanel;
using PELDEBEX.Client.Framework.Main.PreviewPanel.EventArgs;
using PELDEBEX.Client.Framework.Phone.Action.EventArgs;
using PELDEBEX.Client.Global;
using PELDEBEX.Client.Icon;
using PELDEBEX.Client.Language;
using PELDEBEX.Library.BaseTreeList;
using PELDEBEX.Library.BaseWorker;
using PELDEBEX.Library.CommonLibrary;
using PELDEBEX.Library.FormLibrary;
using PELDEBEX.ServerCluster.Common;
using PELDEBEX.ServerCluster.License;
using PELDEBEX.ServerCluster.Phone;
using PELDEBEX.ServerCluster.Recording;

using CallState=PELDEBEX.ServerCluster.Phone.CallState;
using Format=PELDEBEX.Library.CommonLibrary.Format;
using TabPage=PELDEBEX.Client.Framework.Main.NewItemPanel.TabPage;

namespace PELDEBEX.Client.Phone.LogPanel
{
    /// <summary>
    /// Populate passes this same module name as the source module in its AssociateEventArgs.
    /// </summary>
    [Module("Phone.LogPanel.Modules.ctrlPhoneLineLog")]
    public sealed class ctrlPhoneLineLog:BaseUserControl,ITreeListHost<NewPhoneEventArgs>
    {
        /// <summary>
        /// The logger is keyed to the declaring type, so every message from this control carries
        /// its class name.
        /// </summary>
        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The server proxy is read once at construction; Find uses it to look up item relations.
        /// </summary>
        private readonly IClientImpl m_server = ServerProvider.Server;
        /// <summary>
        /// Created only in AfterInit. OnConnectionStatus calls ResetCount on it, so it must be set
        /// before a completed reconnect arrives.
        /// </summary>
        private CountWorker<NewPhoneEventArgs> m_countWorker;
        /// <summary>
        /// Holds the worker from the initial load in InitArgs; a reload after reconnect uses its
        /// own local worker instead.
        /// </summary>
        private LoadWorker m_loadWorker;

        #region Constructors

        /// <summary>
        /// The order matters: InitializeComponent creates the bar items and list before
        /// InitControls assigns their images. InitEvents then wires UI handlers, and
        /// RegisterHandlers subscribes to framework events.
        /// </summary>
        public ctrlPhoneLineLog() {
            InitializeComponent();
            InitControls();
            InitEvents();
            RegisterHandlers();
        }

        /// <summary>
        /// Removes each framework subscription that RegisterHandlers adds, plus the language hook
        /// from InitEvents, so no event is delivered to a disposed control.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                Language.LanguageService.OnLanguageChanged -= LanguageService_OnLanguageChanged;
                Framework.Events.RemoveSupportedEvent("Main.PreviewPanel.Modules.ctrlPreview",
                    "Main.PreviewPanel.EventKeys.PreviewPanelCreated", OnPanelCreated);
                Framework.Events.RemoveSupportedEvent("Phone.LineManager.Modules.LineManager",
                    "Phone.Action.EventKeys.CallUpdated", OnUpdatedCallItem);
                ModuleInfoCollection.DefaultModule.RemoveSupportedEvent("Phone.Action.EventKeys.CallRegister",
                    OnNewCallItem);
                ModuleInfoCollection.DefaultModule.RemoveSupportedEvent("Default.EventKeys.ConnectionStatus",
                    OnConnectionStatus);
                ModuleInfoCollection.DefaultModule.RemoveSupportedEvent("Default.EventKeys.ItemUpdated", OnItemUpdated);
                ModuleInfoCollection.DefaultModule.RemoveSupportedEvent(
                    "Phone.Action.EventKeys.RemoveCall",
                    OnRemoveCallItem);
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.BarManager m_barManager;
        private DevExpress.XtraBars.Bar m_barMain;
        /// <summary>
        /// A check button: while it is Down, the RecordingType property reports Voicemail,
        /// otherwise PhoneCall.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem m_mnuPhoneVoicemail;
        /// <summary>
        /// A check button whose Down state means unknown callers; IsKnown inverts it.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem m_mnuKnownUnknown;
        /// <summary>
        /// A check button whose Down state means Outgoing; it is hidden in voicemail mode by
        /// SetButtons.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem m_mnuIncomingOutgoing;
        private DevExpress.XtraBars.BarButtonItem m_mnuRemove;
        private DevExpress.XtraBars.BarButtonItem m_mnuView;
        private DevExpress.XtraBars.BarButtonItem m_mnuCopy;
        private DevExpress.XtraBars.BarButtonItem m_mnuFind;
        private DevExpress.XtraBars.BarButtonItem m_mnuComment;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        /// <summary>
        /// The tree list typed on NewPhoneEventArgs; this control is its host and supplies the
        /// schema, rows and filter.
        /// </summary>
        private PELDEBEX.Library.BaseTreeList.ctrlBaseTreeList<NewPhoneEventArgs> m_lvwList;
        private DevExpress.XtraBars.BarButtonItem m_mnuPopulate;
        private DevExpress.XtraBars.BarButtonItem m_mnuMarkRead;
        private DevExpress.XtraBars.BarButtonItem m_mnuMarkUnread;
        private DevExpress.XtraBars.BarButtonItem m_mnuPhoneCenter;
        /// <summary>
        /// Registered with the bar manager's repository items.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar m_progressBar;
        /// <summary>
        /// Set as the bar manager's tooltip controller so button hints show through it.
        /// </summary>
        private DevExpress.Utils.ToolTipController m_toolTipController;
        /// <summary>
        /// Attached to the list as its right-click menu in InitControls; it reuses the toolbar's
        /// button items, so enabling a button also enables its menu entry.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu m_ppuMain;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            m_barManager = new DevExpress.XtraBars.BarManager(this.components);
            m_barMain = new DevExpress.XtraBars.Bar();
            m_mnuPhoneVoicemail = new DevExpress.XtraBars.BarButtonItem();
            m_mnuKnownUnknown = new DevExpress.XtraBars.BarButtonItem();
            m_mnuIncomingOutgoing = new DevExpress.XtraBars.BarButtonItem();
            m_mnuRemove = new DevExpress.XtraBars.BarButtonItem();
            m_mnuView = new DevExpress.XtraBars.BarButtonItem();
            m_mnuCopy = new DevExpress.XtraBars.BarButtonItem();
            m_mnuFind = new DevExpress.XtraBars.BarButtonItem();
            m_mnuComment = new DevExpress.XtraBars.BarButtonItem();
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            m_mnuPopulate = new DevExpress.XtraBars.BarButtonItem();
            m_mnuMarkRead = new DevExpress.XtraBars.BarButtonItem();
            m_mnuMarkUnread = new DevExpress.XtraBars.BarButtonItem();
            m_mnuPhoneCenter = new DevExpress.XtraBars.BarButtonItem();
            m_progressBar = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            m_toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            m_lvwList = new PELDEBEX.Library.BaseTreeList.ctrlBaseTreeList<NewPhoneEventArgs>();
            m_ppuMain = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_progressBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lvwList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ppuMain)).BeginInit();
            this.SuspendLayout();
            // 
            // m_barManager
            // 
            this.m_barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.m_barMain});
            this.m_barManager.DockControls.Add(this.barDockControlTop);
            this.m_barManager.DockControls.Add(this.barDockControlBottom);
            this.m_barManager.DockControls.Add(this.barDockControlLeft);
            this.m_barManager.DockControls.Add(this.barDockControlRight);
            this.m_barManager.Form = this;
            this.m_barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_mnuPhoneVoicemail,
            this.m_mnuKnownUnknown,
            this.m_mnuIncomingOutgoing,
            this.m_mnuView,
            this.m_mnuFind,
            this.m_mnuPopulate,
            this.m_mnuCopy,
            this.m_mnuRemove,
            this.m_mnuMarkRead,
            this.m_mnuMarkUnread,
            this.m_mnuPhoneCenter,
            this.m_mnuComment});
            this.m_barManager.MaxItemId = 15;
            this.m_barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_progressBar});
            this.m_barManager.ToolTipController = this.m_toolTipController;
            // 
            // m_barMain
            // 
            this.m_barMain.BarName = "Main";
            this.m_barMain.DockCol = 0;
            this.m_barMain.DockRow = 0;
            this.m_barMain.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.m_barMain.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_mnuPhoneVoicemail, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_mnuKnownUnknown, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_mnuIncomingOutgoing, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_mnuRemove, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_mnuView, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_mnuCopy, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_mnuFind, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_mnuPopulate, DevExpress.XtraBars.BarItemPaintStyle.Standard),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_mnuComment, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard)});
            this.m_barMain.OptionsBar.DisableClose = true;
            this.m_barMain.OptionsBar.DisableCustomization = true;
            this.m_barMain.OptionsBar.RotateWhenVertical = false;
            this.m_barMain.OptionsBar.UseWholeRow = true;
            this.m_barMain.Text = "Main";
            // 
            // m_mnuPhoneVoicemail
            // 
            this.m_mnuPhoneVoicemail.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.m_mnuPhoneVoicemail.Caption = "&Call";
            this.m_mnuPhoneVoicemail.Id = 13;
            this.m_mnuPhoneVoicemail.Name = "m_mnuPhoneVoicemail";
            // 
            // m_mnuKnownUnknown
            // 
            this.m_mnuKnownUnknown.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.m_mnuKnownUnknown.Caption = "&Known";
            this.m_mnuKnownUnknown.Id = 0;
            this.m_mnuKnownUnknown.Name = "m_mnuKnownUnknown";
            // 
            // m_mnuIncomingOutgoing
            // 
            this.m_mnuIncomingOutgoing.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.m_mnuIncomingOutgoing.Caption = "&Incoming";
            this.m_mnuIncomingOutgoing.Hint = "Switch view between incoming and outgoing";
            this.m_mnuIncomingOutgoing.Id = 1;
            this.m_mnuIncomingOutgoing.Name = "m_mnuIncomingOutgoing";
            // 
            // m_mnuRemove
            // 
            this.m_mnuRemove.Caption = "&Delete";
            this.m_mnuRemove.Hint = "Delete";
            this.m_mnuRemove.Id = 3;
            this.m_mnuRemove.Name = "m_mnuRemove";
            // 
            // m_mnuView
            // 
            this.m_mnuView.Caption = "&View";
            this.m_mnuView.Id = 11;
            this.m_mnuView.Name = "m_mnuView";
            // 
            // m_mnuCopy
            // 
            this.m_mnuCopy.Caption = "&Copy";
            this.m_mnuCopy.Id = 10;
            this.m_mnuCopy.Name = "m_mnuCopy";
            // 
            // m_mnuFind
            // 
            this.m_mnuFind.Caption = "&Find";
            this.m_mnuFind.Hint = "Find associated entity";
            this.m_mnuFind.Id = 9;
            this.m_mnuFind.Name = "m_mnuFind";
            // 
            // m_mnuComment
            // 
            this.m_mnuComment.Caption = "Co&mment";
            this.m_mnuComment.Id = 14;
            this.m_mnuComment.Name = "m_mnuComment";
            // 
            // m_mnuPopulate
            // 
            this.m_mnuPopulate.Caption = "&Populate";
            this.m_mnuPopulate.Hint = "Populate a new entity";
            this.m_mnuPopulate.Id = 12;
            this.m_mnuPopulate.Name = "m_mnuPopulate";
            // 
            // m_mnuMarkRead
            // 
            this.m_mnuMarkRead.Caption = "Mark as &Read";
            this.m_mnuMarkRead.Id = 4;
            this.m_mnuMarkRead.Name = "m_mnuMarkRead";
            // 
            // m_mnuMarkUnread
            // 
            this.m_mnuMarkUnread.Caption = "Mark as &Unread";
            this.m_mnuMarkUnread.Id = 5;
            this.m_mnuMarkUnread.Name = "m_mnuMarkUnread";
            // 
            // m_mnuPhoneCenter
            // 
            this.m_mnuPhoneCenter.Caption = "&Dialer";
            this.m_mnuPhoneCenter.Id = 8;
            this.m_mnuPhoneCenter.Name = "m_mnuPhoneCenter";
            // 
            // m_progressBar
            // 
            this.m_progressBar.Name = "m_progressBar";
            // 
            // m_lvwList
            // 
            this.m_lvwList.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(246)))), ((int)(((byte)(255)))));
            this.m_lvwList.Appearance.Empty.Options.UseBackColor = true;
            this.m_lvwList.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(246)))), ((int)(((byte)(255)))));
            this.m_lvwList.Appearance.EvenRow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(246)))), ((int)(((byte)(255)))));
            this.m_lvwList.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
            this.m_lvwList.Appearance.EvenRow.Options.UseBackColor = true;
            this.m_lvwList.Appearance.EvenRow.Options.UseBorderColor = true;
            this.m_lvwList.Appearance.EvenRow.Options.UseForeColor = true;
            this.m_lvwList.Appearance.FocusedCell.BackColor = System.Drawing.Color.White;
            this.m_lvwList.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.m_lvwList.Appearance.FocusedCell.Options.UseBackColor = true;
            this.m_lvwList.Appearance.FocusedCell.Options.UseForeColor = true;
            this.m_lvwList.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(109)))), ((int)(((byte)(189)))));
            this.m_lvwList.Appearance.FocusedRow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(139)))), ((int)(((byte)(206)))));
            this.m_lvwList.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.m_lvwList.Appearance.FocusedRow.Options.UseBackColor = true;
            this.m_lvwList.Appearance.FocusedRow.Options.UseBorderColor = true;
            this.m_lvwList.Appearance.FocusedRow.Options.UseForeColor = true;
            this.m_lvwList.Appearance.FooterPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(184)))), ((int)(((byte)(251)))));
            this.m_lvwList.Appearance.FooterPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(184)))), ((int)(((byte)(251)))));
            this.m_lvwList.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
            this.m_lvwList.Appearance.FooterPanel.Options.UseBackColor = true;
            this.m_lvwList.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.m_lvwList.Appearance.FooterPanel.Options.UseForeColor = true;
            this.m_lvwList.Appearance.GroupButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(184)))), ((int)(((byte)(251)))));
            this.m_lvwList.Appearance.GroupButton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(184)))), ((int)(((byte)(251)))));
            this.m_lvwList.Appearance.GroupButton.Options.UseBackColor = true;
            this.m_lvwList.Appearance.GroupButton.Options.UseBorderColor = true;
            this.m_lvwList.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(216)))), ((int)(((byte)(254)))));
            this.m_lvwList.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(216)))), ((int)(((byte)(254)))));
            this.m_lvwList.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
            this.m_lvwList.Appearance.GroupFooter.Options.UseBackColor = true;
            this.m_lvwList.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.m_lvwList.Appearance.GroupFooter.Options.UseForeColor = true;
            this.m_lvwList.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(170)))), ((int)(((byte)(225)))));
            this.m_lvwList.Appearance.HideSelectionRow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(155)))), ((int)(((byte)(215)))));
            this.m_lvwList.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(246)))), ((int)(((byte)(255)))));
            this.m_lvwList.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.m_lvwList.Appearance.HideSelectionRow.Options.UseBorderColor = true;
            this.m_lvwList.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.m_lvwList.Appearance.HorzLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(184)))), ((int)(((byte)(251)))));
            this.m_lvwList.Appearance.HorzLine.Options.UseBackColor = true;
            this.m_lvwList.Appearance.OddRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(251)))), ((int)(((byte)(255)))));
            this.m_lvwList.Appearance.OddRow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(251)))), ((int)(((byte)(255)))));
            this.m_lvwList.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
            this.m_lvwList.Appearance.OddRow.Options.UseBackColor = true;
            this.m_lvwList.Appearance.OddRow.Options.UseBorderColor = true;
            this.m_lvwList.Appearance.OddRow.Options.UseForeColor = true;
            this.m_lvwList.Appearance.Preview.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(155)))), ((int)(((byte)(215)))));
            this.m_lvwList.Appearance.Preview.Options.UseForeColor = true;
            this.m_lvwList.Appearance.Row.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(251)))), ((int)(((byte)(255)))));
            this.m_lvwList.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.m_lvwList.Appearance.Row.Options.UseBackColor = true;
            this.m_lvwList.Appearance.Row.Options.UseForeColor = true;
            this.m_lvwList.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(155)))), ((int)(((byte)(215)))));
            this.m_lvwList.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.m_lvwList.Appearance.SelectedRow.Options.UseBackColor = true;
            this.m_lvwList.Appearance.SelectedRow.Options.UseForeColor = true;
            this.m_lvwList.Appearance.TreeLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(133)))), ((int)(((byte)(195)))));
            this.m_lvwList.Appearance.TreeLine.Options.UseBackColor = true;
            this.m_lvwList.Appearance.VertLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(184)))), ((int)(((byte)(251)))));
            this.m_lvwList.Appearance.VertLine.Options.UseBackColor = true;
            this.m_lvwList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_lvwList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lvwList.EnableKeyEvents = false;
            this.m_lvwList.EnableHighlight=false;
            this.m_lvwList.IfLoading=false;
            this.m_lvwList.Location = new System.Drawing.Point(0, 24);
            this.m_lvwList.Name = "m_lvwList";
            this.m_lvwList.OptionsBehavior.AutoMoveRowFocus = true;
            this.m_lvwList.OptionsBehavior.Editable = false;
            this.m_lvwList.OptionsBehavior.MoveOnEdit = false;
            this.m_lvwList.OptionsBehavior.ResizeNodes = false;
            this.m_lvwList.OptionsMenu.EnableColumnMenu = false;
            this.m_lvwList.OptionsMenu.EnableFooterMenu = false;
            this.m_lvwList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_lvwList.OptionsSelection.MultiSelect = true;
            this.m_lvwList.OptionsView.AutoCalcPreviewLineCount = true;
            this.m_lvwList.OptionsView.EnableAppearanceEvenRow = true;
            this.m_lvwList.OptionsView.EnableAppearanceOddRow = true;
            this.m_lvwList.OptionsView.ShowButtons = false;
            this.m_lvwList.OptionsView.ShowFocusedFrame = false;
            this.m_lvwList.OptionsView.ShowIndicator = false;
            this.m_lvwList.OptionsView.ShowPreview = true;
            this.m_lvwList.OptionsView.ShowRoot = false;
            this.m_lvwList.OptionsView.ShowVertLines = false;
            this.m_lvwList.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowForFocusedCell;
            this.m_lvwList.Size = new System.Drawing.Size(488, 232);
            this.m_lvwList.TabIndex = 5;
            // 
            // m_ppuMain
            // 
            this.m_ppuMain.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_mnuView),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_mnuCopy),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_mnuRemove),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_mnuFind, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_mnuPopulate),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_mnuMarkRead, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_mnuMarkUnread),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_mnuComment)});
            this.m_ppuMain.Manager = this.m_barManager;
            this.m_ppuMain.Name = "m_ppuMain";
            // 
            // ctrlPhoneLineLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_lvwList);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ctrlPhoneLineLog";
            this.Size = new System.Drawing.Size(488, 256);
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_progressBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lvwList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ppuMain)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Menu options

        /// <summary>
        /// Image indexes into ControlIconList.ImageList, filled in InitControls. GetDataRow picks
        /// row icons from the CallIncoming, CallOutgoing and voicemail entries; the Switch methods
        /// swap button images using the others.
        /// </summary>
        private int m_indexPhoneCall;
        private int m_indexVoicemail;
        private int m_indexIncoming;
        private int m_indexOutgoing;
        private int m_indexKnown;
        private int m_indexUnknown;
        private int m_indexCallIncoming;
        private int m_indexCallIncomingComment;
        private int m_indexCallIncomingRecording;
        private int m_indexCallIncomingRecordingComment;
        private int m_indexCallOutgoing;
        private int m_indexCallOutgoingComment;
        private int m_indexCallOutgoingRecording;
        private int m_indexCallOutgoingRecordingComment;
        /// <summary>
        /// Drawn into the "Call" column header by CustomDrawColumnHeader when that column is
        /// sorted.
        /// </summary>
        private int m_indexCallHeader;
        private int m_indexVoicemailWithComment;

        /// <summary>
        /// Voicemail while the call or voicemail toggle is pressed, PhoneCall otherwise.
        /// </summary>
        private RecordingType RecordingType {
            get { return m_mnuPhoneVoicemail.Down ? RecordingType.Voicemail : RecordingType.PhoneCall; }
        }

        /// <summary>
        /// Outgoing while the direction toggle is pressed, Incoming otherwise.
        /// </summary>
        private ItemDirection Direction {
            get { return m_mnuIncomingOutgoing.Down ? ItemDirection.Outgoing : ItemDirection.Incoming; }
        }

        /// <summary>
        /// Inverted because the pressed state of this toggle stands for unknown callers.
        /// </summary>
        private bool IsKnown {
            get { return !m_mnuKnownUnknown.Down; }
        }

        #endregion

        #region Init

        /// <summary>
        /// Sets the bar images and caches the icon indexes. The ImageList must be assigned first,
        /// or the ImageIndex values set below point at nothing.
        /// </summary>
        private void InitControls() {
            SuspendLayout();
            m_barManager.Images = ControlIconList.ImageList;

            m_mnuRemove.ImageIndex = ControlIconList.Remove;
            m_indexPhoneCall = ControlIconList.PhoneCallList;
            m_mnuPhoneVoicemail.ImageIndex = m_indexPhoneCall;
            m_indexVoicemail = ControlIconList.VoicemailList;
            m_indexIncoming = ControlIconList.Incoming;
            m_mnuIncomingOutgoing.ImageIndex = ControlIconList.Incoming;
            m_indexOutgoing = ControlIconList.Outgoing;
            m_mnuKnownUnknown.ImageIndex = ControlIconList.Known;
            m_indexKnown = ControlIconList.Known;
            m_indexUnknown = ControlIconList.Unknown;
            m_indexCallIncoming = ControlIconList.CallIncoming;
            m_indexCallOutgoing = ControlIconList.CallOutgoing;
            m_indexCallHeader = ControlIconList.PhoneCall;
            m_mnuPhoneCenter.ImageIndex = ControlIconList.PhoneCall;
            m_indexCallIncomingComment = ControlIconList.CallIncomingComment;
            m_indexCallOutgoingComment = ControlIconList.CallOutgoingComment;
            m_indexCallIncomingRecording = ControlIconList.CallIncomingRecording;
            m_indexCallOutgoingRecording = ControlIconList.CallOutgoingRecording;
            m_indexCallIncomingRecordingComment = ControlIconList.CallIncomingRecordingComment;
            m_indexCallOutgoingRecordingComment = ControlIconList.CallOutgoingRecordingComment;
            m_indexVoicemailWithComment = ControlIconList.VoicemailComment;

            m_mnuFind.ImageIndex = ControlIconList.Find;
            m_mnuCopy.ImageIndex = ControlIconList.Copy;
            m_mnuView.ImageIndex = ControlIconList.Open;
            m_mnuComment.ImageIndex = ControlIconList.Comment;
            m_mnuPopulate.ImageIndex = ControlIconList.Star;

            // Overrides the designer's false values, so highlighting and the key events (open,
            // delete, highlight) are raised by the list.
            m_lvwList.EnableHighlight=true;
            m_lvwList.EnableKeyEvents=true;
            // Shows m_ppuMain when the list is right-clicked.
            m_barManager.SetPopupContextMenu(m_lvwList, m_ppuMain);
            // Nodes can be dragged out of the list, but nothing can be dropped onto it.
            m_lvwList.OptionsBehavior.DragNodes = true;
            m_lvwList.AllowDrop = false;
            // SetMenuCaption and SetMenuHint choose the toggle captions by comparing each button's
            // ImageIndex, so they must run after the images are assigned above.
            SetMenuCaption();
            SetMenuHint();
            ResumeLayout(false);
        }

        /// <summary>
        /// Wires list and menu events. The three toggles react on DownChanged rather than
        /// ItemClick, so any change of their pressed state, not only a click, switches the view.
        /// </summary>
        private void InitEvents() {
            FullyPainted += ctrlPhoneLineLog_FullyPainted;
            m_lvwList.AsyncFocusedNodeChanged += m_lvwList_AsyncFocusedArgsChanged;
            m_lvwList.AsyncSelectionChanged += m_lvwList_SelectionChanged;
            m_lvwList.CustomDrawColumnHeader += m_lvwList_CustomDrawColumnHeader;
            m_lvwList.KeyOpen += m_lvwList_KeyOpen;
            m_lvwList.KeyDelete += m_lvwList_KeyDelete;
            m_lvwList.NodesHighlighted += m_lvwList_NodesHighlighted;

            // DownChanged shares menu_ItemClick with the plain buttons; the handler dispatches on
            // e.Item.
            m_mnuPhoneVoicemail.DownChanged += menu_ItemClick;
            m_mnuIncomingOutgoing.DownChanged += menu_ItemClick;
            m_mnuKnownUnknown.DownChanged += menu_ItemClick;
            m_mnuRemove.ItemClick += menu_ItemClick;
            m_mnuMarkRead.ItemClick += menu_ItemClick;
            m_mnuMarkUnread.ItemClick += menu_ItemClick;
            m_mnuPhoneCenter.ItemClick += menu_ItemClick;
            m_mnuFind.ItemClick += menu_ItemClick;
            m_mnuCopy.ItemClick += menu_ItemClick;
            m_mnuView.ItemClick += menu_ItemClick;
            m_mnuPopulate.ItemClick += menu_ItemClick;
            m_mnuComment.ItemClick += menu_ItemClick;

            // The subscription is removed in Dispose.
            LanguageService.OnLanguageChanged += LanguageService_OnLanguageChanged;
        }

        /// <summary>
        /// Loading waits for the first full paint and passes this control to LoadData as the host
        /// that supplies rows and columns.
        /// </summary>
        private void ctrlPhoneLineLog_FullyPainted(object sender, EventArgs e) {
            m_lvwList.LoadData(this);
        }

        /// <summary>
        /// Subscribes two events that are scoped to specific source modules (preview panel created,
        /// line manager call updated) and four on the default module. Dispose must remove each one
        /// with the same keys.
        /// </summary>
        public override void RegisterHandlers() {
            base.RegisterHandlers();
            Framework.Events.AddSupportedEvent("Main.PreviewPanel.Modules.ctrlPreview",
                "Main.PreviewPanel.EventKeys.PreviewPanelCreated", OnPanelCreated);
            Framework.Events.AddSupportedEvent("Phone.LineManager.Modules.LineManager",
                "Phone.Action.EventKeys.CallUpdated", OnUpdatedCallItem);
            ModuleInfoCollection.DefaultModule.AddSupportedEvent("Phone.Action.EventKeys.CallRegister",
                OnNewCallItem);
            ModuleInfoCollection.DefaultModule.AddSupportedEvent("Default.EventKeys.ConnectionStatus",
                OnConnectionStatus);
            ModuleInfoCollection.DefaultModule.AddSupportedEvent("Default.EventKeys.ItemUpdated", OnItemUpdated);
            ModuleInfoCollection.DefaultModule.AddSupportedEvent(
                "Phone.Action.EventKeys.RemoveCall",
                OnRemoveCallItem);
        }

        #endregion

        #region ITreeListHost<NewPhoneEventArgs> Members

        /// <summary>
        /// Exposes the list so host-driven code can reach it through the interface.
        /// </summary>
        public ctrlBaseTreeList<NewPhoneEventArgs> TreeList {
            get { return m_lvwList; }
        }

        /// <summary>
        /// Runs the initial load through a LoadWorker owned by the main form. A failure is logged
        /// and shown rather than thrown, and the message names the item type lowercased, for
        /// example "Failed to load 'call' list!".
        /// </summary>
        public void InitArgs() {
            try {
                m_loadWorker = new LoadWorker(this);
                m_loadWorker.Run(true, true, false, Global.Global.FrmMain);
            } catch(Exception ex) {
                m_logger.Error("Failed to load '" + ItemType.Call.ToString().ToLower() + "' list!", ex);
                PELDEBEXMessageBox.Show("Failed to load '" + ItemType.Call.ToString().ToLower() + "' list!\r\n" + ex);
            }
        }

        /// <summary>
        /// Runs after loading. It applies the column layout for the current toggle states,
        /// localizes captions, creates and resets the count worker, and focuses the top row. Errors
        /// are reported the same way as in InitArgs.
        /// </summary>
        public void AfterInit() {
            try {
                SetDataFilter();
                SetColName();
                m_countWorker = new CountWorker<NewPhoneEventArgs>(ItemType.Call, m_lvwList);
                m_countWorker.ResetCount();
                m_lvwList.MoveFocusToTop();
            } catch(Exception ex) {
                m_logger.Error("Failed to load '" + ItemType.Call.ToString().ToLower() + "' list!", ex);
                PELDEBEXMessageBox.Show("Failed to load '" + ItemType.Call.ToString().ToLower() + "' list!\r\n" + ex);
            }
        }

        /// <summary>
        /// Fills one table row from a call. Missing names and numbers become "&lt;unknown&gt;", and
        /// the method always returns true. The "Call" cell holds the Image itself, while
        /// "ImageIndex" copies the item's own index unchanged.
        /// </summary>
        public bool GetDataRow(NewPhoneEventArgs log, DataRow row) {
            row["UID"] = log.UID;
            row["ParentID"] = log.ParentID;
            row["ImageIndex"] = log.ImageIndex;
            row["From"] = log.Phone.CallerName ?? "<unknown>";
            row["FromNumber"] = log.Phone.CallerNumber ?? "<unknown>";
            row["To"] = log.Phone.DialName ?? "<unknown>";
            row["ToNumber"] = log.Phone.DialNumber ?? "<unknown>";
            // The start time is converted to local time for display.
            row["StartTime"] = log.Phone.StartTime.ToLocalTime();
            // Duration is treated as whole seconds. For example, 125 becomes a TimeSpan of 0:02:05
            // before formatDuration renders it.
            row["Duration"] =
                Format.formatDuration(new TimeSpan(0, 0, Convert.ToInt32(log.Phone.Duration)));
            row["Status"] = Format.getDescription(log.Phone.CallState);
            int imageIndex;
            // Voicemail icons depend only on whether a comment exists. Calls choose from eight
            // icons by direction, comment and recording; for example, an incoming call with a
            // comment and no recording gets m_indexCallIncomingComment.
            if(log.Phone.CallState == CallState.Voicemail) {
                imageIndex = log.CommentId != Guid.Empty ? m_indexVoicemailWithComment : m_indexVoicemail;
            } else {
                if(log.ItemDirection == ItemDirection.Incoming) {
                    if(log.CommentId != Guid.Empty)
                        imageIndex = log.IfRecord ? m_indexCallIncomingRecordingComment : m_indexCallIncomingComment;
                    else
                        imageIndex = log.IfRecord ? m_indexCallIncomingRecording : m_indexCallIncoming;
                } else {
                    if(log.CommentId != Guid.Empty)
                        imageIndex = log.IfRecord ? m_indexCallOutgoingRecordingComment : m_indexCallOutgoingComment;
                    else
                        imageIndex = log.IfRecord ? m_indexCallOutgoingRecording : m_indexCallOutgoing;
                }
            }
            // The Image is fetched from the shared ImageList at row-build time, so the cell keeps
            // that Image.
            row["Call"] = ControlIconList.ImageList.Images[imageIndex];
            return true;
        }

        /// <summary>
        /// Defines the schema the list binds to. UID is the primary key, so rows are looked up and
        /// replaced by UID. The column names here must match those used in GetDataRow,
        /// CustomizeColumns, SetDataFilter and SetColName.
        /// </summary>
        public DataTable GetDataTable() {
            var table = new DataTable("PhoneLog");
            table.PrimaryKey = new[] {table.Columns.Add("UID", typeof(string))};
            table.Columns.Add("ParentID", typeof(string));
            table.Columns.Add("ImageIndex", typeof(int));
            table.Columns.Add("Call", typeof(Image));
            table.Columns.Add("From", typeof(string));
            table.Columns.Add("FromNumber", typeof(string));
            table.Columns.Add("To", typeof(string));
            table.Columns.Add("ToNumber", typeof(string));
            table.Columns.Add("StartTime", typeof(DateTime));
            table.Columns.Add("Duration", typeof(string));
            table.Columns.Add("Status", typeof(string));
            return table;
        }

        /// <summary>
        /// Turns the "Call" column into a fixed 20-pixel picture cell that cannot be edited,
        /// focused, moved, resized or sorted by the user, and sets the number, time and duration
        /// columns. StartTime uses the "g" pattern, a short date with a short time.
        /// </summary>
        public void CustomizeColumns() {
            var picPhoneLine = new RepositoryItemPictureEdit
                               {
                                   BorderStyle = BorderStyles.NoBorder,
                                   SizeMode = PictureSizeMode.Clip,
                                   Name = "picPhoneLine"
                               };

            m_lvwList.Columns["Call"].ColumnEdit = picPhoneLine;
            m_lvwList.Columns["Call"].Caption = " ";
            m_lvwList.Columns["Call"].Width = 20;
            m_lvwList.Columns["Call"].OptionsColumn.AllowEdit = false;
            m_lvwList.Columns["Call"].OptionsColumn.AllowFocus = false;
            m_lvwList.Columns["Call"].OptionsColumn.AllowMove = false;
            m_lvwList.Columns["Call"].OptionsColumn.AllowMoveToCustomizationForm = false;
            m_lvwList.Columns["Call"].OptionsColumn.AllowSize = false;
            m_lvwList.Columns["Call"].OptionsColumn.AllowSort = false;
            m_lvwList.Columns["Call"].OptionsColumn.FixedWidth = true;
            m_lvwList.Columns["Call"].OptionsColumn.ReadOnly = true;
            m_lvwList.Columns["Call"].OptionsColumn.ShowInCustomizationForm = false;

            m_lvwList.Columns["FromNumber"].Caption = "Number";
            m_lvwList.Columns["ToNumber"].Caption = "Number";
            m_lvwList.Columns["StartTime"].Caption = "Call Time";
            m_lvwList.Columns["StartTime"].Format.FormatType = FormatType.DateTime;
            m_lvwList.Columns["StartTime"].Format.FormatString = "g";
            m_lvwList.Columns["Duration"].Width = 20;

            // A default newest-first sort is applied only when no column is sorted yet, so an
            // existing sort order is kept.
            if(m_lvwList.SortedColumnCount == 0)
                m_lvwList.Columns["StartTime"].SortOrder = SortOrder.Descending;
        }

        /// <summary>
        /// The row filter. In voicemail mode a row needs state Voicemail and a matching known flag,
        /// and direction is ignored. In call mode it needs a non-voicemail state, a matching known
        /// flag and a matching direction. For example, in Call, Incoming, Known mode a known
        /// outgoing call is hidden.
        /// </summary>
        public bool IsArgsVisible(NewPhoneEventArgs args) {
            return RecordingType == RecordingType.Voicemail ? args.Phone.CallState == CallState.Voicemail
                && args.IsKnown == IsKnown : args.Phone.CallState != CallState.Voicemail
                    && args.IsKnown == IsKnown && args.ItemDirection == Direction;
        }

        /// <summary>
        /// Always false for this list.
        /// </summary>
        public bool IsFilteringAllowed()
        {
            return false;
        }

        #endregion

        /// <summary>
        /// OnNewCallItem - add incoming phone call item
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private EventArgs OnNewCallItem(string key, object sender, EventArgs e) {
            // The cast assumes the CallRegister event always carries NewPhoneEventArgs; any other
            // type throws here. The null return means no reply to the framework.
            var args = (NewPhoneEventArgs)e;
            m_lvwList.AddArgs(args);
            return null;
        }

        /// <summary>
        /// OnUpdatedCallItem - update phone call item
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private EventArgs OnUpdatedCallItem(string key, object sender, EventArgs e) {
            // Receives updates only from the line manager module, as set in RegisterHandlers.
            var args = (NewPhoneEventArgs)e;
            m_lvwList.UpdateArgs(args, false, true);
            return null;
        }

        /// <summary>
        /// OnConnectionStatus - connection status event received
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private EventArgs OnConnectionStatus(string key, object sender, EventArgs e) {
            // Reloads only when the connection reports Complete; every other status is ignored.
            var status = (ConnectionStatusEventArgs)e;
            //if connection not complete, just return
            if(status.Connected != ConnectionStatus.Complete)
                return null;

            // When a progress form is supplied, one step is reported with "call" formatted into
            // the localized text.
            m_logger.Debug("Reloading call list...");
            //if progress available, call it
            if(status.FrmProgress != null)
                status.FrmProgress.step(string.Format(
                    LanguageService.GetString("Progress.Relogin.4"), "call"));

            //reload items
            m_lvwList.IfLoading = true;
            // IfLoading is set during the reload, and the finally block clears it even if the
            // worker throws; the exception still propagates past it.
            try {
                var worker = new LoadWorker(this);
                worker.Run(false, false, false, null);
            } finally {
                m_lvwList.IfLoading = false;
            }
            // Recounts after the reload, so the count matches the new rows.
            m_countWorker.ResetCount();
            return null;
        }

        /// <summary>
        /// OnItemUpdated - bulk item updated received
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private EventArgs OnItemUpdated(string key, object sender, EventArgs e) {
            //skip if sender is this control
            if(sender == m_lvwList)
                return null;

            //if event not handled, return
            if(e.GetType() != typeof(ItemUpdatedEventArgs<NewPhoneEventArgs>))
                return null;

            // Only the exact generic type is handled, and the check above rejects other types.
            // Updates from the list itself are skipped to avoid applying its own changes twice.
            var args = (ItemUpdatedEventArgs<NewPhoneEventArgs>)e;
            for(var x = 0; x < args.Args.Count; x++) {
                var newArgs = args.Args[x];
                // Updates touch only rows already in the list; UIDs that are not found are
                // skipped, never added.
                var existingArgs = m_lvwList.FindArgs(newArgs.UID);
                if(existingArgs == null)
                    continue;

                // Each update type copies only its own field onto the existing args before
                // refreshing the row. Update types not listed here change nothing.
                switch(args.Type) {
                    case ItemUpdatedType.Comment:
                        existingArgs.CommentId = newArgs.CommentId;
                        m_lvwList.UpdateArgs(existingArgs, false, true);
                        break;
                    case ItemUpdatedType.File:
                        existingArgs.BinaryFilePath = newArgs.BinaryFilePath;

                        // A new file marks the item read if it was unread; both branches then
                        // refresh the row the same way.
                        if(!existingArgs.IsRead) {
                            existingArgs.IsRead = true;
                            m_lvwList.UpdateArgs(existingArgs, false, false);
                        } else
                            m_lvwList.UpdateArgs(existingArgs, false, false);
                        break;
                    // The known flag feeds IsArgsVisible, so this change can move a row in or out
                    // of the current view. It is the only case that passes true as the first
                    // UpdateArgs argument.
                    case ItemUpdatedType.IsKnown:
                        existingArgs.IsKnown = newArgs.IsKnown;
                        m_lvwList.UpdateArgs(existingArgs, true, false);
                        break;
                    case ItemUpdatedType.IsRead:
                        existingArgs.IsRead = newArgs.IsRead;
                        m_lvwList.UpdateArgs(existingArgs, false, false);
                        break;
                    case ItemUpdatedType.Call:
                        existingArgs.Phone = newArgs.Phone;
                        m_lvwList.UpdateArgs(existingArgs, false, false);
                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// OnPanelCreated - preview panel just created event received
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private EventArgs OnPanelCreated(string key, object sender, EventArgs e) {
            // Reacts only when the new preview panel is the call items tab.
            var args = (ShowTabPageEventArgs)e;
            if(args.Type != TabPage.CallItems)
                return null;

            // Re-runs the focus and selection handlers so the new panel gets the current preview
            // and the buttons match the selection. Both handlers ignore their event arguments, so
            // null is accepted.
            m_lvwList_AsyncFocusedArgsChanged(this, null);
            m_lvwList_SelectionChanged(this, null);

            return null;
        }

        /// <summary>
        /// Refreshes the row filter and then lays out the columns for the current mode;
        /// VisibleIndex -1 hides a column. Incoming shows the caller columns, outgoing shows the
        /// dialed columns, and voicemail shows the caller columns and also hides Status.
        /// </summary>
        private void SetDataFilter() {
            m_lvwList.RefreshFilter();
            if(RecordingType == RecordingType.PhoneCall) {
                if(Direction == ItemDirection.Incoming) {
                    m_lvwList.Columns["To"].VisibleIndex = -1;
                    m_lvwList.Columns["ToNumber"].VisibleIndex = -1;
                    m_lvwList.Columns["Call"].VisibleIndex = 0;
                    m_lvwList.Columns["From"].VisibleIndex = 1;
                    m_lvwList.Columns["FromNumber"].VisibleIndex = 2;
                    m_lvwList.Columns["StartTime"].VisibleIndex = 3;
                    m_lvwList.Columns["Duration"].VisibleIndex = 4;
                    m_lvwList.Columns["Status"].VisibleIndex = 5;
                } else {
                    m_lvwList.Columns["From"].VisibleIndex = -1;
                    m_lvwList.Columns["FromNumber"].VisibleIndex = -1;
                    m_lvwList.Columns["Call"].VisibleIndex = 0;
                    m_lvwList.Columns["To"].VisibleIndex = 1;
                    m_lvwList.Columns["ToNumber"].VisibleIndex = 2;
                    m_lvwList.Columns["StartTime"].VisibleIndex = 3;
                    m_lvwList.Columns["Duration"].VisibleIndex = 4;
                    m_lvwList.Columns["Status"].VisibleIndex = 5;
                }
            } else {
                m_lvwList.Columns["To"].VisibleIndex = -1;
                m_lvwList.Columns["ToNumber"].VisibleIndex = -1;
                m_lvwList.Columns["Status"].VisibleIndex = -1;
                m_lvwList.Columns["Call"].VisibleIndex = 0;
                m_lvwList.Columns["From"].VisibleIndex = 1;
                m_lvwList.Columns["FromNumber"].VisibleIndex = 2;
                m_lvwList.Columns["StartTime"].VisibleIndex = 3;
                m_lvwList.Columns["Duration"].VisibleIndex = 4;
            }
        }

        /// <summary>
        /// Besides the caption, the ImageIndex set here records the mode; SetMenuCaption and
        /// SetMenuHint read it back after a language change. Leaving voicemail re-enables the
        /// direction toggle, and SetButtons controls its visibility.
        /// </summary>
        private void SwitchPhoneVoicemail() {
            if(m_mnuPhoneVoicemail.Down) {
                m_mnuPhoneVoicemail.Caption = LanguageService.GetString("Common.Menu.Voicemail");
                m_mnuPhoneVoicemail.ImageIndex = m_indexVoicemail;
            } else {
                m_mnuPhoneVoicemail.Caption = LanguageService.GetString("Common.Menu.Call");
                m_mnuIncomingOutgoing.Enabled = true;
                m_mnuPhoneVoicemail.ImageIndex = m_indexPhoneCall;
            }

            RefreshSwitch();
        }

        /// <summary>
        /// Swaps the caption and image to match the pressed state; the image also serves as the
        /// state that SetMenuCaption reads back.
        /// </summary>
        private void SwitchIncomingOutgoing() {
            if(m_mnuIncomingOutgoing.Down) {
                m_mnuIncomingOutgoing.Caption = LanguageService.GetString("Common.Menu.Outgoing");
                m_mnuIncomingOutgoing.ImageIndex = m_indexOutgoing;
            } else {
                m_mnuIncomingOutgoing.Caption = LanguageService.GetString("Common.Menu.Incoming");
                m_mnuIncomingOutgoing.ImageIndex = m_indexIncoming;
            }
            RefreshSwitch();
        }

        /// <summary>
        /// Pressed means unknown. The image records the state for SetMenuCaption, and RefreshSwitch
        /// reapplies the filter and buttons.
        /// </summary>
        private void SwitchKnownUnknown() {
            if(m_mnuKnownUnknown.Down) {
                m_mnuKnownUnknown.Caption = LanguageService.GetString("Common.Menu.Unknown");
                m_mnuKnownUnknown.ImageIndex = m_indexUnknown;
            } else {
                m_mnuKnownUnknown.Caption = LanguageService.GetString("Common.Menu.Known");
                m_mnuKnownUnknown.ImageIndex = m_indexKnown;
            }
            RefreshSwitch();
        }

        /// <summary>
        /// Shared by all three toggles. It reapplies the filter and columns, recomputes the buttons
        /// (Find and Populate depend on IsKnown), and returns focus to the list.
        /// </summary>
        private void RefreshSwitch() {
            SetDataFilter();
            SetButtons();
            m_lvwList.Focus();
        }

        /// <summary>
        /// Asks the line manager module to load the dialer.
        /// </summary>
        public void PhoneCenter() {
            Framework.Actions.PerformAction("Phone.LineManager.Modules.LineManager",
                "Phone.LineManager.SupportedKeys.DialerLoad", this, null);
        }

        /// <summary>
        /// SetButtons - Set Buttons by selection
        /// </summary>
        private void SetButtons() {
            // Batches all bar changes between BeginUpdate and EndUpdate; the finally block ends
            // the update even if a step throws.
            m_barManager.BeginUpdate();
            try {
                // Comment, and also Find and Populate below, need exactly one selected item.
                m_mnuComment.Enabled = m_lvwList.Selection.Count == 1;
                if(m_lvwList.Selection.Count == 0) {
                    m_mnuView.Enabled = m_mnuCopy.Enabled = m_mnuRemove.Enabled = m_mnuMarkRead.Enabled
                        = m_mnuMarkUnread.Enabled = false;
                } else {
                    m_mnuView.Enabled = m_mnuCopy.Enabled = m_mnuRemove.Enabled = true;

                    // Each flag stays true only if every selected item is in that state, and each
                    // menu item is disabled only then. For example, with two read items and one
                    // unread, both are enabled; with all read, only Mark as Unread is enabled.
                    var ifMarkRead = true;
                    var ifMarkUnread = true;
                    for(var x = 0; x < m_lvwList.Selection.Count; x++) {
                        var args = m_lvwList.FindArgs(m_lvwList.Selection[x]);
                        if(args.IsRead)
                            ifMarkUnread = false;
                        else
                            ifMarkRead = false;
                    }
                    m_mnuMarkRead.Enabled = !ifMarkRead;
                    m_mnuMarkUnread.Enabled = !ifMarkUnread;
                }

                // Find is shown only for known callers and Populate works only for unknown ones,
                // so the two depend on the same toggle.
                m_mnuFind.Visibility = IsKnown ? BarItemVisibility.Always : BarItemVisibility.Never;
                m_mnuFind.Enabled = m_lvwList.Selection.Count == 1;
                m_mnuPopulate.Enabled = !IsKnown && m_lvwList.Selection.Count == 1;
                // Direction does not apply to voicemail, so the direction toggle is hidden in that
                // mode.
                m_mnuIncomingOutgoing.Visibility = (RecordingType == RecordingType.Voicemail)
                    ? BarItemVisibility.Never : BarItemVisibility.Always;
                
                //hide comments if necessary
                if (!Global.Global.IsEnabled(ClientFeatureType.Comments))
                    m_mnuComment.Visibility = BarItemVisibility.Never;

                // Delete is shown only with the delete permission; the Delete key handler checks
                // the same permission.
                if(Administration.IsAllowed(Permission.AllowDeleteItems))
                    m_mnuRemove.Visibility = BarItemVisibility.Always;
                else
                    m_mnuRemove.Visibility = BarItemVisibility.Never;
            } finally {
                m_barManager.EndUpdate();
            }
        }

        /// <summary>
        /// Sends the focused call to the phone viewer as a new NewPhoneEventArgs built from its
        /// fields. With no focused row it sends the reset key instead.
        /// </summary>
        private void Preview() {
            var args = m_lvwList.FocusedArgs;
            if(args != null) {
                m_logger.Debug("onComplete: preview phone");
                Framework.Actions.PerformAction("Phone.Viewer.Modules.ctrlPhoneLineViewer",
                    "Phone.Viewer.SupportedKeys.Load", this,
                    new NewPhoneEventArgs(args.Phone, args.ItemDirection, args.IsKnown,
                    args.IsRead, args.IfRecord));
            } else {
                m_logger.Debug("onComplete: reset email...");
                Framework.Actions.PerformAction("Phone.Viewer.Modules.ctrlPhoneLineViewer",
                    "Phone.Viewer.SupportedKeys.Rset", this, null);
            }
        }

        /// <summary>
        /// Remove
        /// </summary>
        private void Remove() {
            // Asks for confirmation only when the count reaches the configured threshold. For
            // example, with a threshold of 5, deleting 3 items does not prompt, and deleting 5
            // does. Any answer but Yes cancels.
            var selections = m_lvwList.SelectionArgs;
            if(selections.Count >= Config.ClientPrompt.Prompt.LogItemsConfirmDelete) {
                if(
                    PELDEBEXMessageBox.Show(this,
                    String.Format(LanguageService.GetString("Message.Phone.07"), selections.Count),
                    LanguageService.GetString("Message.Phone.08"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) != DialogResult.Yes) {
                    return;
                }
            }

            // Worker failures are logged and shown in a message box, not rethrown.
            try {
                var worker = new RemoveWorker(m_lvwList);
                worker.Run(selections);
            } catch(Exception ex) {
                m_logger.Error("Failed to copy items!", ex);
                var msg = LanguageService.GetString("Common.Message.CopyFailed.Caption");
                PELDEBEXMessageBox.Show(this, ex.Message, msg,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// MarkReadUnread
        /// </summary>
        private void MarkReadUnread(bool ifRead) {
            // Does not call the worker directly. It highlights the selection, one item or a range,
            // with the inverse of ifRead; the worker overload below is reached from the
            // NodesHighlighted handler.
            var selections = m_lvwList.SelectionArgs;
            if(selections.Count == 1)
                m_lvwList.HighlightArgs(selections[0], !ifRead);
            else
                m_lvwList.HighlightArgsRange(selections, !ifRead);
        }

        /// <summary>
        /// Runs the mark-read worker on the given items, and reports failures in a message box.
        /// </summary>
        private void MarkReadUnread(IList<NewPhoneEventArgs> args) {
            try {
                var worker = new MarkReadWorker(m_lvwList);
                worker.Run(args);
            } catch(Exception ex) {
                m_logger.Error("Failed to mark read items!", ex);
                var msg = LanguageService.GetString("Common.Message.MarkReadUnreadFailed.Caption");
                PELDEBEXMessageBox.Show(this, ex.Message, msg,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Find
        /// </summary>
        private void Find() {
            // Uses only the first selected item; SetButtons enables Find only when exactly one is
            // selected.
            var selections = m_lvwList.SelectionArgs;
            var args = selections[0];

            // Looks up the call's relations, and the left side of the first relation is taken as
            // the linked entity. No relations means nothing happens.
            var itemRelations = m_server.ItemRelationDB.ListAll(ItemType.Call, args.Phone.Id);
            if(itemRelations != null && itemRelations.Count > 0) {
                var entity = new EntityBase(itemRelations[0].LeftType, itemRelations[0].LeftId);
                LinkClient(entity);
            }
        }

        /// <summary>
        /// LinkClient
        /// </summary>
        /// <param name="entity"></param>
        private void LinkClient(EntityBase entity) {
            // The entity item is fetched before its type is checked. Only client, contact,
            // employee and phone company entities are linked; any other type returns silently.
            var client = CommonDB.GetEntityItem(entity);

            EntityType entityToLink;
            if(entity.EntityType == EntityType.Client) {
                entityToLink = EntityType.Client;
            } else if(entity.EntityType == EntityType.Contact) {
                entityToLink = EntityType.Contact;
            } else if(entity.EntityType == EntityType.Employee) {
                entityToLink = EntityType.Employee;
            } else if(entity.EntityType == EntityType.PhoneCompany) {
                entityToLink = EntityType.PhoneCompany;
            } else
                return;

            // Asks the business panel to select the fetched item under its entity type.
            var infoArgs = new SelectItemsArgs(entityToLink, new[] {client});
            Framework.Actions.PerformAction("Main.BusinessPanel.Modules.ctrlBusinessPanel",
                "Main.BusinessPanel.SupportedKeys.SelectItems", this, infoArgs);
        }

        /// <summary>
        /// Populate
        /// </summary>
        private void Populate() {
            // Sends the whole selection to the phone action module to be associated, naming this
            // module as the source and the current user.
            Framework.Actions.PerformAction("Phone.Action.Modules.PhoneAction",
                "Phone.Action.SupportedKeys.Associate", this,
                new AssociateEventArgs("Phone.LogPanel.Modules.ctrlPhoneLineLog",
                     m_lvwList.SelectionArgs, EntityType.Phone, null,
                     EntityType.Phone, UserDB.CurrentUser()));
        }

        /// <summary>
        /// Copy
        /// </summary>
        private void Copy() {
            // The second argument keeps the data on the clipboard after the application exits.
            var selections = m_lvwList.SelectionArgs;
            var dataObject = DragItems(selections);
            Clipboard.SetDataObject(dataObject, true);
        }

        /// <summary>
        /// Open
        /// </summary>
        private void Open() {
            // Opens a separate viewer form for each selected item, centered on the main form, so
            // five selected calls open five windows.
            var selections = m_lvwList.SelectionArgs;
            foreach(var args in selections) {
                var module = ModuleInfoCollection.InstanceOf()["Phone.Viewer.Modules.frmPhoneLineViewer"].CreateModule(this);
                module.PerformAction("Phone.Viewer.SupportedKeys.Load", this, args);
                PELDEBEX.Library.FormLibrary.Common.centerFormStartPosition((Form)module, Global.Global.FrmMain);
                module.ShowUI(false, null);
            }
        }

        /// <summary>
        /// DragItems
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        private DataObject DragItems(IList<NewPhoneEventArgs> args) {
            // Copies the list into an array and wraps it with this module's name. The data is
            // stored under the PhoneDragItem type, so a receiver must request it by that type.
            var datas = new NewPhoneEventArgs[args.Count];
            for(var x = 0; x < args.Count; x++)
                datas[x] = args[x];

            var dragArgs = new Framework.Phone.Action.DragItems.PhoneDragItem(ModuleInfo.Name, datas);
            var dataObject = new DataObject();
            dataObject.SetData(typeof(Framework.Phone.Action.DragItems.PhoneDragItem), dragArgs);
            return dataObject;
        }

        /// <summary>
        /// Shared by every button and toggle. It dispatches on the clicked item's identity and
        /// shows a wait cursor, which the finally block restores even if an action throws.
        /// </summary>
        private void menu_ItemClick(object sender, ItemClickEventArgs e) {
            var cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try {
                if(e.Item == m_mnuMarkRead)
                    MarkReadUnread(true);
                else if(e.Item == m_mnuMarkUnread)
                    MarkReadUnread(false);
                else if(e.Item == m_mnuPhoneVoicemail)
                    SwitchPhoneVoicemail();
                else if(e.Item == m_mnuIncomingOutgoing)
                    SwitchIncomingOutgoing();
                else if(e.Item == m_mnuKnownUnknown)
                    SwitchKnownUnknown();
                else if(e.Item == m_mnuRemove)
                    Remove();
                else if(e.Item == m_mnuPhoneCenter)
                    PhoneCenter();
                else if(e.Item == m_mnuFind)
                    Find();
                else if(e.Item == m_mnuCopy)
                    Copy();
                else if(e.Item == m_mnuView)
                    Open();
                else if(e.Item == m_mnuPopulate)
                    Populate();
                else if(e.Item == m_mnuComment)
                    ShowComment();
            } finally {
                Cursor.Current = cursor;
            }
        }

        /// <summary>
        /// ShowComment
        /// </summary>
        private void ShowComment() {
            // Runs the comment worker on the selection with the main form as owner; failures are
            // shown, not rethrown.
            var args = m_lvwList.SelectionArgs;
            var worker = new CommentWorker(m_lvwList);
            try {
                worker.Run(args, true, true, Global.Global.FrmMain);
            } catch(Exception ex) {
                m_logger.Error("Failed to show comment!", ex);
                var msg = LanguageService.GetString("Common.Message.ShowCommentFailed.Caption");
                PELDEBEXMessageBox.Show(this, ex.Message, msg,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Ignores focus changes until the application has finished loading, so no preview is sent
        /// during startup. After that it logs the call id and updates the preview.
        /// </summary>
        private void m_lvwList_AsyncFocusedArgsChanged(object sender, FocusedNodeChangedEventArgs e) {
            if(!Global.Global.IsFinishedLoading)
                return;

            var args = m_lvwList.FocusedArgs;
            if(args == null)
                m_logger.Debug("FocusedNodeChanged: null");
            else
                m_logger.DebugFormat("FocusedNodeChanged: '{0}'", args.Phone.Id);

            Preview();
        }

        /// <summary>
        /// Selection changes only recompute the button states.
        /// </summary>
        private void m_lvwList_SelectionChanged(object sender, EventArgs e) {
            SetButtons();
        }

        /// <summary>
        /// Opens only while the View button is enabled, so the keyboard follows the same rule as
        /// the menu.
        /// </summary>
        private void m_lvwList_KeyOpen(object sender, IList<NewPhoneEventArgs> objects, KeyEventArgs e) {
            var cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try {
                if(m_mnuView.Enabled)
                    Open();
            } finally {
                Cursor.Current = cursor;
            }
        }

        /// <summary>
        /// Checks the delete permission first, then requires the Delete button to be enabled, so
        /// with nothing selected the key does nothing.
        /// </summary>
        private void m_lvwList_KeyDelete(object sender, IList<NewPhoneEventArgs> objects, KeyEventArgs e) {
            if(!Administration.IsAllowed(Permission.AllowDeleteItems))
                return;

            var cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try {
                if(m_mnuRemove.Enabled)
                    Remove();
            } finally {
                Cursor.Current = cursor;
            }
        }

        /// <summary>
        /// Copies the highlighted items into a new list before passing them to the mark-read
        /// worker.
        /// </summary>
        private void m_lvwList_NodesHighlighted(object sender, IList<NewPhoneEventArgs> objects, KeyEventArgs e) {
            var args = new List<NewPhoneEventArgs>();
            for(var x = 0; x < objects.Count; x++) {
                args.Add(objects[x]);
            }
            MarkReadUnread(args);
        }

        /// <summary>
        /// Custom-draws only the "Call" header while it is sorted: it paints the default header,
        /// then the call icon at the caption position, and marks the event handled. Unsorted, it
        /// keeps default painting with its blank caption. Errors are logged so painting goes on.
        /// </summary>
        private void m_lvwList_CustomDrawColumnHeader(object sender, CustomDrawColumnHeaderEventArgs e) {
            try {
                if(e.Column == null) return;
                if(e.Column.FieldName != "Call") return;
                if(e.Column.SortOrder == SortOrder.None) return;
                e.Painter.DrawObject(e.ObjectArgs);
                e.Graphics.DrawImageUnscaled(ControlIconList.ImageList.Images[m_indexCallHeader],
                    e.CaptionRect.Location);
                e.Handled = true;
            } catch(Exception ex) {
                m_logger.Error(ex);
            }
        }

        #region OnLanguageChanged

        /// <summary>
        /// Used to marshal the language change onto the UI thread.
        /// </summary>
        private delegate void ChangeUILanguageDlg();

        /// <summary>
        /// The event can arrive on another thread. BeginInvoke queues the update on the control's
        /// thread without waiting; otherwise the update runs directly.
        /// </summary>
        private void LanguageService_OnLanguageChanged(object sender, string newLanguage) {
            if(InvokeRequired) {
                BeginInvoke(new ChangeUILanguageDlg(ChangeUILanguage));
                return;
            }
            ChangeUILanguage();
        }

        /// <summary>
        /// Reapplies captions, hints and column names in the new language.
        /// </summary>
        private void ChangeUILanguage() {
            SetMenuCaption();
            SetMenuHint();
            SetColName();
        }

        /// <summary>
        /// The toggle captions are chosen from each button's current ImageIndex, which the Switch
        /// methods keep in step with its pressed state, so the current mode survives a language
        /// change.
        /// </summary>
        private void SetMenuCaption() {
            if(m_mnuPhoneVoicemail.ImageIndex == m_indexVoicemail)
                m_mnuPhoneVoicemail.Caption = LanguageService.GetString("Common.Menu.Voicemail");
            else
                m_mnuPhoneVoicemail.Caption = LanguageService.GetString("Common.Menu.Call");

            if(m_mnuKnownUnknown.ImageIndex == m_indexUnknown)
                m_mnuKnownUnknown.Caption = LanguageService.GetString("Common.Menu.Unknown");
            else
                m_mnuKnownUnknown.Caption = LanguageService.GetString("Common.Menu.Known");

            if(m_mnuIncomingOutgoing.ImageIndex == m_indexOutgoing)
                m_mnuIncomingOutgoing.Caption = LanguageService.GetString("Common.Menu.Outgoing");
            else
                m_mnuIncomingOutgoing.Caption = LanguageService.GetString("Common.Menu.Incoming");

            m_mnuFind.Caption = LanguageService.GetString("Common.Menu.Find");
            m_mnuRemove.Caption = LanguageService.GetString("Common.Menu.Delete");
            m_mnuCopy.Caption = LanguageService.GetString("Common.Menu.Copy");
            m_mnuView.Caption = LanguageService.GetString("Common.Menu.View");
            m_mnuMarkRead.Caption = LanguageService.GetString("Common.Menu.MarkAsRead");
            m_mnuMarkUnread.Caption = LanguageService.GetString("Common.Menu.MarkAsUnread");
            m_mnuPopulate.Caption = LanguageService.GetString("Common.Menu.Populate");
            m_mnuPhoneCenter.Caption = LanguageService.GetString("Menu.Phone.PhoneCenter");
        }

        /// <summary>
        /// In voicemail mode the toggle's hint is the call hint, and in call mode it is the
        /// voicemail hint.
        /// </summary>
        private void SetMenuHint() {
            if(m_mnuPhoneVoicemail.ImageIndex == m_indexVoicemail)
                m_mnuPhoneVoicemail.Hint = LanguageService.GetString("Common.Menu.Call.Hint");
            else
                m_mnuPhoneVoicemail.Hint = LanguageService.GetString("Common.Menu.Voicemail.Hint");
            m_mnuKnownUnknown.Hint = LanguageService.GetString("Common.Menu.KnownUnknown.Hint");
            m_mnuIncomingOutgoing.Hint = LanguageService.GetString("Common.Menu.IncomingOutgoing.Hint");
            m_mnuFind.Hint = LanguageService.GetString("Common.Menu.Find.Hint");
            m_mnuIncomingOutgoing.Hint = LanguageService.GetString("Common.Menu.IncomingOutgoing.Hint");
            m_mnuView.Hint = LanguageService.GetString("Common.Menu.View.Hint");
            m_mnuRemove.Hint = LanguageService.GetString("Common.Menu.Delete.Hint");
            m_mnuFind.Hint = LanguageService.GetString("Common.Menu.Find.Hint");
            m_mnuPopulate.Hint = LanguageService.GetString("Common.Menu.Populate.Hint");
            m_mnuPhoneCenter.Hint = LanguageService.GetString("Menu.Phone.PhoneCenter.Hint");
        }

        /// <summary>
        /// Sets localized captions for the caller, number, time, duration and status columns; both
        /// number columns share one caption.
        /// </summary>
        private void SetColName() {
            m_lvwList.Columns["From"].Caption = LanguageService.GetString("Common.Column.From");
            m_lvwList.Columns["StartTime"].Caption = LanguageService.GetString("Common.Entity.StartTime");
            m_lvwList.Columns["FromNumber"].Caption = LanguageService.GetString("Common.Column.PhoneNumber");
            m_lvwList.Columns["ToNumber"].Caption = LanguageService.GetString("Common.Column.PhoneNumber");
            m_lvwList.Columns["Duration"].Caption = LanguageService.GetString("Common.Entity.Duration");
            m_lvwList.Columns["Status"].Caption = LanguageService.GetString("Common.Column.Status");
        }
        #endregion

        /// <summary>
        /// OnRemoveCallItem - remove phone call item
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private EventArgs OnRemoveCallItem(string key, object sender, EventArgs e)
        {
            // Wraps the single removed call in a list for the same RemoveWorker used by Remove.
            // Failures are only logged, with no message box.
            try {
                var args = (NewPhoneEventArgs)e;
                var selections = new List<NewPhoneEventArgs>();
                selections.Add(args);

                var worker = new RemoveWorker(m_lvwList);
                worker.Run(selections);
            } catch (Exception ex)
            {
                m_logger.Error("Failed to copy items!", ex);
            }
            return null;
        }
    }
}
