/*
 * Checks the call log panel end to end on the sample data. Each test gets a fresh Host, so the
 * main form is built, loaded and disposed per test, then driven through clicks, key presses,
 * selections and module events. Assertions read the visible rows as the last two characters of
 * each call id, along with the unread label, button states, the stub server's stored items and
 * events captured with Listen. Rows list newest first, so the row indexes below are traced against
 * c3 c2 c1 c9 unless a view switch or an added call changes them.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Default.EventArgs;
using PELDEBEX.Client.Framework.Default.Types;
using TabPage = PELDEBEX.Client.Framework.Main.NewItemPanel.TabPage;
using PELDEBEX.Client.Framework.Main.PreviewPanel.EventArgs;
using PELDEBEX.Client.Framework.Phone.Action.DragItems;
using PELDEBEX.Client.Framework.Phone.Action.EventArgs;
using PELDEBEX.Client.Icon;
using PELDEBEX.Client.Language;
using PELDEBEX.Library.CommonLibrary;
using PELDEBEX.Library.FormLibrary;
using PELDEBEX.ServerCluster;
using PELDEBEX.ServerCluster.Common;
using PELDEBEX.ServerCluster.Phone;
using Xunit;

namespace PELDEBEX.Tests
{
    /// <summary>
    /// What the call log panel does, driven in the example on the sample data. Anna's calls: incoming known
    /// c3 c2 c1 c9 (c3 and c2 unread, c3 commented), incoming unknown c4 (unread), outgoing known c5, outgoing
    /// unknown c6, voicemail known c7 (unread) and unknown c8.
    /// </summary>
    public class LogPanelTests : Host
    {
        /// <summary>
        /// Call(3) gives an id ending in c3, which Rows shows as c3; only the digits 0 to 9 keep
        /// the last group at twelve hex digits.
        /// </summary>
        private static Guid Call(int n)
        {
            return new Guid("00000000-0000-0000-0000-0000000000c" + n);
        }

        private static void Raise(string key, EventArgs e)
        {
            ModuleInfoCollection.DefaultModule.RaiseEvent(key, null, e);
            Pump();
        }

        [Fact]
        public void LoadListsIncomingKnownCallsNewestFirstWithUnreadBold()
        {
            // Only incoming known calls are listed, yet the label counts four: the unread c3 and
            // c2 here, plus c4 and c7 from other views.
            Assert.Equal("c3 c2 c1 c9", Rows);
            Assert.Equal("4 unread", Unread);
            var headers = ((DataGridView)List).Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex);
            Assert.Equal(new[] { " ", "From", "Number", "Call Time", "Duration", "Status" }, headers.Select(c => c.HeaderText));
            var bold = "";
            // One letter per styled cell: with six visible columns, the unread first row c3 gives
            // six B and the read last row c9 gives six dashes.
            List.NodeCellStyle += (sender, e) => bold += e.Appearance.Font.Bold ? "B" : "-";
            var drawn = "";
            List.CustomDrawColumnHeader += (sender, e) => drawn += e.Column.FieldName + " ";
            List.Refresh();
            Assert.StartsWith("BBBBBB", bold);
            Assert.EndsWith("------", bold);
            Assert.Contains("Call ", drawn);
        }

        [Fact]
        public void SwitchingTheViewFiltersRowsAndColumns()
        {
            // Unknown incoming calls leave only c4, and the button's caption and icon switch with
            // the view.
            Click("KnownUnknown");
            Assert.Equal("c4", Rows);
            Assert.Equal("&Unknown", Button("KnownUnknown").Caption);
            Assert.Equal(ControlIconList.Unknown, Button("KnownUnknown").ImageIndex);
            Click("IncomingOutgoing");
            Assert.Equal("c6", Rows);
            Assert.Equal("&Outgoing", Button("IncomingOutgoing").Caption);
            // Outgoing calls hide From and show To in its place at index 1.
            Assert.Equal(-1, List.Columns["From"].VisibleIndex);
            Assert.Equal(1, List.Columns["To"].VisibleIndex);
            Click("KnownUnknown");
            Assert.Equal("c5", Rows);
            Click("PhoneVoicemail");
            Assert.Equal("c7", Rows);
            Assert.Equal("&Voicemail", Button("PhoneVoicemail").Caption);
            // Voicemail has no direction, so that button is hidden and Status leaves the grid.
            Assert.Equal(BarItemVisibility.Never, Button("IncomingOutgoing").Visibility);
            Assert.Equal(-1, List.Columns["Status"].VisibleIndex);
            Click("KnownUnknown");
            Assert.Equal("c8", Rows);
            Click("PhoneVoicemail");
            // Back on phone calls the view is still unknown and outgoing, so the direction chosen
            // before voicemail survives: c6.
            Assert.Equal("c6", Rows);
            Assert.Equal(BarItemVisibility.Always, Button("IncomingOutgoing").Visibility);
        }

        [Fact]
        public void ButtonsFollowTheSelection()
        {
            Func<string, bool> enabled = name => Button(name).Enabled;
            List.ClearSelection();
            Pump();
            Assert.False(enabled("View") || enabled("Copy") || enabled("Remove") || enabled("MarkRead") || enabled("MarkUnread") || enabled("Find"));
            Select(0);
            // Row 0 is the unread c3, so it can be marked read but not unread; Populate stays off
            // in the known view.
            Assert.True(enabled("View") && enabled("Copy") && enabled("Remove") && enabled("MarkRead") && enabled("Find"));
            Assert.False(enabled("MarkUnread") || enabled("Populate"));
            Select(1, 2);
            // The unread c2 and the read c1 together enable both marks, while Find needs exactly
            // one call.
            Assert.True(enabled("MarkRead") && enabled("MarkUnread"));
            Assert.False(enabled("Find"));
            Select(2);
            Assert.False(enabled("MarkRead"));
            Assert.True(enabled("MarkUnread"));
            Assert.Equal(BarItemVisibility.Always, Button("Find").Visibility);
            // In the unknown view Find is hidden and Populate is enabled for c4, while Remove
            // stays visible.
            Click("KnownUnknown");
            Select(0);
            Assert.Equal(BarItemVisibility.Never, Button("Find").Visibility);
            Assert.True(enabled("Populate"));
            Assert.Equal(BarItemVisibility.Always, Button("Remove").Visibility);
        }

        [Fact]
        public void MarkingReadAndUnreadIsStoredAndAnnounced()
        {
            var updated = Listen("Default.EventKeys.ItemUpdated");
            var anna = Server.Data.Users[0].Id;
            Select(0, 1);
            Click("MarkRead");
            Assert.True(List.SelectionArgs.All(args => args.IsRead));
            Assert.True(Server.Read(ItemType.PHONE, Call(2), anna).IsRead);
            // One ItemUpdated event carries both calls and is raised with the grid as sender.
            Assert.Same(List, updated.Single().Item1);
            var e = (ItemUpdatedEventArgs<NewPhoneEventArgs>)updated.Single().Item2;
            Assert.Equal(ItemUpdatedType.IsRead, e.Type);
            Assert.Equal(2, e.Args.Count);
            // Row 1 is still c2 because marking does not reorder; only c2 goes back to unread, and
            // c3 stays read.
            Select(1);
            Click("MarkUnread");
            Assert.False(Server.Read(ItemType.PHONE, Call(2), anna).IsRead);
            Assert.True(Server.Read(ItemType.PHONE, Call(3), anna).IsRead);
        }

        [Fact]
        public void UnreadCountFollowsMarkingAddingAndDeleting()
        {
            Assert.Equal("4 unread", Unread);
            Select(0);
            Click("MarkRead");
            Assert.Equal("3 unread", Unread);
            var phone = new Phone { Id = Call(0), CallerNumber = "+1 555 0150", StartTime = DateTime.UtcNow, CallState = CallState.Ringing };
            // The registered call is new, incoming and unread: it lifts the count back to 4 and
            // enters at the top.
            Raise("Phone.Action.EventKeys.CallRegister", new NewPhoneEventArgs(phone, ItemDirection.Incoming, true, false, false));
            Assert.Equal("4 unread", Unread);
            // With c0 on top the rows are c0 c3 c2 c1 c9, so row 2 is the unread c2. Removing it
            // with no dialog answered leaves 3.
            Select(2);
            Click("Remove");
            Assert.Equal("3 unread", Unread);
        }

        [Fact]
        public void DeleteConfirmsFromTheSettingOnAndNeedsThePermission()
        {
            Select(0, 1);
            // Answering No cancels the removal of both selected calls.
            OnDialog(dialog => dialog.DialogResult = DialogResult.No);
            Click("Remove");
            Assert.Equal("c3 c2 c1 c9", Rows);
            OnDialog(dialog => dialog.DialogResult = DialogResult.Yes);
            // Delete removes the same selection once it is confirmed, leaving c1 c9.
            Key(Keys.Delete);
            Assert.Equal("c1 c9", Rows);
            Select(0);
            Click("Remove");
            Assert.Equal("c9", Rows);
            // Nine sample calls minus the three removed leave six stored for the first user.
            Assert.Equal(6, Server.ReadAll(Server.Data.Users[0].Id, DateTime.MinValue).Count);
            // A second host logs in the second user; its form and listeners are released at the
            // end of the using block.
            using (var ben = new Host(1))
            {
                ben.Select(0);
                // That user's Remove is hidden, and Delete leaves both rows, c5 and c1, in place.
                Assert.Equal(BarItemVisibility.Never, ben.Button("Remove").Visibility);
                ben.Key(Keys.Delete);
                Assert.Equal("c5 c1", ben.Rows);
            }
        }

        [Fact]
        public void ViewOpensAViewerPerSelectedCallCentredOnTheMainForm()
        {
            Select(0, 1);
            // Enter opens one viewer per selected call, in the order c3 then c2.
            Key(Keys.Enter);
            var viewers = ModuleInfoCollection.InstanceOf()["Phone.Viewer.Modules.frmPhoneLineViewer"].Instances.Cast<Form>().ToList();
            Assert.Equal(2, viewers.Count);
            Assert.Contains("Telco Support +1 555 0103", viewers[0].Controls[0].Controls[0].Text);
            Assert.Contains("John Smith +1 555 0102", viewers[1].Controls[0].Controls[0].Text);
            // The viewer is centred horizontally: a form at Left 100 and 800 wide, with a viewer
            // 400 wide, puts the viewer at 100 + (800 − 400) / 2 = 300.
            Assert.Equal(Form.Left + (Form.Width - viewers[0].Width) / 2, viewers[0].Left);
            viewers.ForEach(viewer => viewer.Dispose());
        }

        [Fact]
        public void PreviewShowsTheFocusedCallAndResetsWithoutOne()
        {
            var preview = ((Control)Module("Phone.Viewer.Modules.ctrlPhoneLineViewer")).Controls[0];
            Select(1);
            Assert.Contains("John Smith", preview.Text);
            // Resetting the viewer and showing the mail tab empties the preview; showing the call
            // tab again brings back the focused c2.
            Actions.PerformAction("Phone.Viewer.Modules.ctrlPhoneLineViewer", "Phone.Viewer.SupportedKeys.Rset", null, null);
            Events.RaiseEvent("Main.PreviewPanel.Modules.ctrlPreview", "Main.PreviewPanel.EventKeys.PreviewPanelCreated", null, new ShowTabPageEventArgs(TabPage.MailItems));
            Assert.Equal("", preview.Text);
            Events.RaiseEvent("Main.PreviewPanel.Modules.ctrlPreview", "Main.PreviewPanel.EventKeys.PreviewPanelCreated", null, new ShowTabPageEventArgs(TabPage.CallItems));
            Assert.Contains("John Smith", preview.Text);
            Click("KnownUnknown");
            Select(0);
            // Removing c4, the only call in the unknown view, leaves nothing focused, so the
            // preview is cleared.
            Click("Remove");
            Assert.Equal("", preview.Text);
        }

        [Fact]
        public void CopyPutsTheSelectedCallsOnTheClipboard()
        {
            // Rows 0 and 2 are c3 and c1, so c2 is skipped, and the clipboard item keeps that
            // order.
            Select(0, 2);
            Click("Copy");
            var item = (PhoneDragItem)Clipboard.GetDataObject().GetData(typeof(PhoneDragItem));
            Assert.Equal("Phone.LogPanel.Modules.ctrlPhoneLineLog", item.Module);
            Assert.Equal(new[] { Call(3), Call(1) }, item.Items.Select(args => args.Phone.Id));
        }

        [Fact]
        public void FindSendsTheRelatedEntityToTheBusinessPanel()
        {
            var businessPanel = (Control)Module("Main.BusinessPanel.Modules.ctrlBusinessPanel");
            // c1 and c9 both lead to the same client, while c3 leads to a phone company.
            Select(2);
            Click("Find");
            Assert.Equal("Business panel selects Client: Acme Ltd", businessPanel.Text);
            Select(3);
            Click("Find");
            Assert.Equal("Business panel selects Client: Acme Ltd", businessPanel.Text);
            Select(0);
            Click("Find");
            Assert.Equal("Business panel selects PhoneCompany: Telco Support", businessPanel.Text);
        }

        [Fact]
        public void PopulateAndDialerReachTheirModules()
        {
            Click("KnownUnknown");
            Select(0);
            // Populate passes the unknown caller c4's number and the logged-in user to the phone
            // action module.
            Click("Populate");
            Assert.Equal("Phone action associates +1 555 0199 for Anna Lee", ((Control)Module("Phone.Action.Modules.PhoneAction")).Text);
            // The panel holding the unread label has one button, which opens the dialer through
            // the line manager.
            Form.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single().PerformClick();
            Assert.Equal("Line manager shows the dialer", ((Control)Module("Phone.LineManager.Modules.LineManager")).Text);
        }

        [Fact]
        public void CommentIsLicensedAndStoredBehindTheCheck()
        {
            // The button is hidden, yet PerformClick below still runs its handler.
            Assert.Equal(BarItemVisibility.Never, Button("Comment").Visibility);
            var updated = Listen("Default.EventKeys.ItemUpdated");
            string shown = null;
            Select(0);
            // Cancelling after c3's existing comment is shown stores nothing and raises no event.
            OnDialog(dialog => { shown = dialog.Controls[0].Text; dialog.DialogResult = DialogResult.Cancel; });
            Click("Comment");
            Assert.Equal("Call back tomorrow", shown);
            Assert.Empty(updated);
            Select(1);
            OnDialog(dialog => { dialog.Controls[0].Text = "Send the offer"; dialog.DialogResult = DialogResult.OK; });
            Click("Comment");
            var itemNew = Server.Read(ItemType.PHONE, Call(2), Server.Data.Users[0].Id);
            Assert.Equal("Send the offer", itemNew.Comment);
            Assert.NotEqual(Guid.Empty, itemNew.CommentId);
            // The grid's args for c2 get the comment id the server assigned.
            Assert.Equal(itemNew.CommentId, List.FindArgs(Call(2).ToString()).CommentId);
            var icon = (Bitmap)((DataTable)List.DataSource).Rows.Find(Call(2).ToString())["Call"];
            var commented = (Bitmap)ControlIconList.ImageList.Images[ControlIconList.CallIncomingRecordingComment];
            // The Call cell's icon matches the commented incoming icon, compared at the single
            // pixel (8, 8).
            Assert.Equal(commented.GetPixel(8, 8), icon.GetPixel(8, 8));
            Assert.Same(List, updated.Single().Item1);
            // The earlier cancel raised nothing, so Single sees only this Comment update.
            Assert.Equal(ItemUpdatedType.Comment, ((ItemUpdatedEventArgs<NewPhoneEventArgs>)updated.Single().Item2).Type);
        }

        [Fact]
        public void HostEventsAddUpdateAndRemoveCalls()
        {
            var phone = new Phone { Id = Call(0), CallerNumber = "+1 555 0150", StartTime = DateTime.UtcNow, CallState = CallState.Ringing };
            // Starting now makes c0 the newest call, so it goes to the top.
            Raise("Phone.Action.EventKeys.CallRegister", new NewPhoneEventArgs(phone, ItemDirection.Incoming, true, false, false));
            Assert.Equal("c0 c3 c2 c1 c9", Rows);
            var connected = new NewPhoneEventArgs(new Phone(phone) { CallState = CallState.Connected }, ItemDirection.Incoming, true, false, false);
            // This update is raised by the line manager module rather than the default module, and
            // it sets c0's Status to Connected.
            ModuleInfoCollection.InstanceOf()["Phone.LineManager.Modules.LineManager"].RaiseEvent("Phone.Action.EventKeys.CallUpdated", null, connected);
            Assert.Equal("Connected", ((DataTable)List.DataSource).Rows.Find(Call(0).ToString())["Status"]);
            Raise("Phone.Action.EventKeys.RemoveCall", List.FindArgs(Call(2).ToString()));
            Assert.Equal("c0 c3 c1 c9", Rows);
            // Eight is one fewer than the nine sample calls.
            Assert.Equal(8, Server.ReadAll(Server.Data.Users[0].Id, DateTime.MinValue).Count);
        }

        [Fact]
        public void ItemUpdatedFromOthersChangesTheListedCall()
        {
            var existing = List.FindArgs(Call(1).ToString());
            // A copy of c1 with Missed state, a new comment id and a file path is sent with each
            // update type in turn.
            var call = new NewPhoneEventArgs(new Phone(existing.Phone) { CallState = CallState.Missed, CommentId = Guid.NewGuid() }, ItemDirection.Incoming, false, false, false) { BinaryFilePath = "c1.wav" };
            Action<ItemUpdatedType, object> raise = (type, sender) => ModuleInfoCollection.DefaultModule.RaiseEvent("Default.EventKeys.ItemUpdated", sender, new ItemUpdatedEventArgs<NewPhoneEventArgs>(type, new[] { call }));
            // An update raised by the grid itself is ignored, so c1 stays read.
            raise(ItemUpdatedType.IsRead, List);
            Assert.True(existing.IsRead);
            // From another sender the read flag is applied, making c1 unread: 4 + 1 = 5.
            raise(ItemUpdatedType.IsRead, null);
            Assert.False(existing.IsRead);
            Assert.Equal("5 unread", Unread);
            // The File update copies the path, and afterwards c1 reads as read again.
            raise(ItemUpdatedType.File, null);
            Assert.Equal("c1.wav", existing.BinaryFilePath);
            Assert.True(existing.IsRead);
            raise(ItemUpdatedType.Comment, null);
            Assert.Equal(call.CommentId, existing.CommentId);
            raise(ItemUpdatedType.Call, null);
            Assert.Equal("Missed", ((DataTable)List.DataSource).Rows.Find(Call(1).ToString())["Status"]);
            // The IsKnown update moves c1 out of the known view.
            raise(ItemUpdatedType.IsKnown, null);
            Assert.Equal("c3 c2 c9", Rows);
        }

        [Fact]
        public void ConnectionCompleteReloadsTheServersCalls()
        {
            using (var progress = new frmProgress())
            {
                var anna = Server.Data.Users[0].Id;
                var data = Server.Data;
                // The server now holds no item for c1, an unread c9 and a new known call c0 for
                // the first user.
                data.ItemNews.RemoveAll(itemNew => itemNew.ItemId == Call(1) && itemNew.UserId == anna);
                data.ItemNews.Single(itemNew => itemNew.ItemId == Call(9) && itemNew.UserId == anna).IsRead = false;
                data.Calls.Add(new CallData { Id = Call(0), CallerName = "New Caller", StartTime = DateTime.UtcNow, CallState = CallState.Completed });
                data.ItemNews.Add(new ItemNew { ItemType = ItemType.PHONE, ItemId = Call(0), UserId = anna, IsKnown = true, Timestamp = DateTime.UtcNow });
                // Connecting does not reload, so the rows stay as first loaded.
                Raise("Default.EventKeys.ConnectionStatus", new ConnectionStatusEventArgs(ConnectionStatus.Connecting, progress));
                Assert.Equal("c3 c2 c1 c9", Rows);
                // Complete reloads from the server: c0 is on top, c1 is gone, and the progress
                // form shows the loading message.
                Raise("Default.EventKeys.ConnectionStatus", new ConnectionStatusEventArgs(ConnectionStatus.Complete, progress));
                Assert.Equal("c0 c3 c2 c9", Rows);
                Assert.Equal("Loading call list...", progress.Controls[0].Text);
                // The first four unread calls plus c9 and c0 make six.
                Assert.Equal("6 unread", Unread);
            }
        }

        [Fact]
        public void ChangingTheLanguageRecaptionsButtonsHintsAndColumns()
        {
            // A German file with three keys: a menu caption, a hint and a column caption.
            File.WriteAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language", "de.txt"),
                new[] { "Common.Menu.Known=&Bekannt", "Common.Menu.Find.Hint=Zugehörige suchen", "Common.Column.Status=Zustand" });
            LanguageService.ChangeLanguage("de");
            try
            {
                Assert.Equal("&Bekannt", Button("KnownUnknown").Caption);
                Assert.Equal("Zugehörige suchen", Button("Find").Hint);
                Assert.Equal("Zustand", List.Columns["Status"].Caption);
            }
            finally
            {
                // English is restored even when an assertion fails, since the language setting is
                // shared with later tests.
                LanguageService.ChangeLanguage("en");
            }
        }

        [Fact]
        public void FormatShowsDurationsAndStateDescriptions()
        {
            // 125 s is 2 min 5 s; from one hour on, hours lead, so 3605 s is 1:00:05.
            Assert.Equal("2:05", Format.formatDuration(TimeSpan.FromSeconds(125)));
            Assert.Equal("1:00:05", Format.formatDuration(TimeSpan.FromSeconds(3605)));
            Assert.Equal("Voicemail", Format.getDescription(CallState.Voicemail));
        }
    }
}
