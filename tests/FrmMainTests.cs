/*
 * Drives the ImportStream main window through its private controls, read by reflection, against
 * the servers of the shared "servers" collection. Each test gets the DataSvr that Servers.Reset
 * returns and a newly shown FrmMain, and Dispose closes both. Click presses a button while a timer
 * answers any dialog the click opens: it records and closes message boxes and fills in FrmInput
 * from input_. Tests then read back the classroom tree, the stream list box, the state grid, the
 * database and the recorded messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Xunit;

namespace ImportStream.Tests
{
    // Drives FrmMain as a user does, under Xvfb; a dialog that a click opens is answered by a timer
    [Collection("servers")]
    public class FrmMainTests : IDisposable
    {
        /// <summary>
        /// Expected message texts are read from the application's own resources, so they follow any
        /// change to the resource strings.
        /// </summary>
        private static readonly ResourceManager Res = new ResourceManager("ImportStream.Properties.Resources", typeof(FrmMain).Assembly);
        private readonly Servers servers_;
        private readonly Miredex.DataSvr.DataSvr db_;
        private readonly FrmMain form_;
        /// <summary>
        /// Texts of the message boxes that Click closed, in the order they appeared; an empty list
        /// shows that no error was reported.
        /// </summary>
        private readonly List<string> messages_ = new List<string>();
        /// <summary>
        /// What Click types into FrmInput; it stays empty unless a test sets it before the click.
        /// </summary>
        private string input_ = "";

        /// <summary>
        /// xUnit builds a new instance for every test, so every test starts from a reset database
        /// and a new form.
        /// </summary>
        public FrmMainTests(Servers servers)
        {
            servers_ = servers;
            db_ = servers.Reset();
            form_ = new FrmMain();
            form_.Show();
            // Lets the queued messages from Show run before a test touches the controls.
            Application.DoEvents();
        }

        public void Dispose()
        {
            form_.Close();
            form_.Dispose();
            db_.Close();
        }

        /// <summary>
        /// A misspelt field name gives a null FieldInfo and so a NullReferenceException, and a
        /// wrong T gives an InvalidCastException.
        /// </summary>
        private T Get<T>(string name)
        {
            return (T)typeof(FrmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form_);
        }

        // A message box is closed and its text kept; FrmInput is answered with input_
        private void Click(string button)
        {
            // A WinForms timer ticks only while a message loop runs, and the modal loop of a
            // dialog opened by PerformClick is such a loop, so Tick can close the dialog that
            // PerformClick is waiting on. A click that opens no dialog returns before any tick.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The ToList snapshot is needed because closing a form removes it from
                // Application.OpenForms while the loop runs.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != form_).ToList())
                {
                    // Any form with a private msgbox_text field is treated as a message box.
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        messages_.Add((string)text.GetValue(f));
                        f.Close();
                    }
                    else if (f is FrmInput)
                    {
                        // Single throws unless the dialog has exactly one TextBox among its direct
                        // controls.
                        f.Controls.OfType<TextBox>().Single().Text = input_;
                        ((Button)f.AcceptButton).PerformClick();
                    }
                }
            };
            timer.Start();
            Get<Button>(button).PerformClick();
            // The timer is disposed once the click returns, so it cannot answer a dialog opened by
            // a later click.
            timer.Dispose();
            Application.DoEvents();
        }

        private TreeNode Node(string text)
        {
            // Searches only top-level nodes and their direct children, each parent coming before
            // its own children; First throws when no node has that text.
            return Get<TreeView>("treeViewClass").Nodes.Cast<TreeNode>()
                .SelectMany(c => new[] { c }.Concat(c.Nodes.Cast<TreeNode>())).First(n => n.Text == text);
        }

        private void Select(string text)
        {
            Get<TreeView>("treeViewClass").SelectedNode = Node(text);
        }

        private string[] Streams(string classroom)
        {
            return Node(classroom).Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        private string[] Listed()
        {
            return Get<ListBox>("listBoxStream").Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        /// <summary>
        /// The title ends with the version suffix, and the server box starts at 127.0.0.1.
        /// </summary>
        [Fact]
        public void StartShowsVersionAndServer()
        {
            Assert.EndsWith(" - Ver 1.110913.1", form_.Text);
            Assert.Equal("127.0.0.1", Get<TextBox>("txtServer").Text);
        }

        [Fact]
        public void ConnectFillsTreeGridAndLiveList()
        {
            Get<TextBox>("txtServer").Text = "localhost";
            // Connecting also stores the server name in ImportStream.exe.config, as the next
            // assertion reads back.
            Click("btnConn");
            Assert.Empty(messages_);
            Assert.Contains("<add key=\"fmsIP\" value=\"localhost\" />", File.ReadAllText("ImportStream.exe.config"));
            Assert.Equal(new[] { "cam101", "cam101b" }, Streams("一号教学楼101"));
            Assert.Equal(new[] { 0, 0, 2, 2 }, new[] { "一号教学楼101", "cam101", "cam101b", "一号教学楼102" }.Select(n => Node(n).ImageIndex));
            DataGridView grid = Get<DataGridView>("dataGridClassState");
            // The IsNewRow filter drops the grid's placeholder row. Column 3 matches the tree: 101
            // has two streams, 102 none.
            Assert.Equal(new[] { "101|2|1", "102|0|0", "201|1|1" }, grid.Rows.Cast<DataGridViewRow>()
                .Where(r => !r.IsNewRow).Select(r => r.Cells[0].Value + "|" + r.Cells[3].Value + "|" + r.Cells[4].Value));
            // Unchecked, the list shows only live streams that are not in any classroom.
            Assert.Equal(new[] { "spare1", "spare2" }, Listed());
            grid.AllowUserToAddRows = false; // Windows shows no new-row placeholder in a read-only grid
            Click("btnFresh");
            // With the placeholder gone, index 2 is the last real row, and it still reads 201 with
            // 1 in column 4 after the refresh.
            Assert.Equal("201|1", grid.Rows[2].Cells[0].Value + "|" + grid.Rows[2].Cells[4].Value);
        }

        [Fact]
        public void ConnectReportsTheServerThatIsDown()
        {
            string config = File.ReadAllText("ImportStream.exe.config");
            // Every "1935" in the config becomes "1", so only the media connection fails on the
            // first click.
            File.WriteAllText("ImportStream.exe.config", config.Replace("\"1935\"", "\"1\"")); // no media server there
            Click("btnConn");
            File.WriteAllText("ImportStream.exe.config", config);
            // The data server is then stopped, and the finally block restarts it so that later
            // tests in the collection still find it. The two failures must be reported in this
            // order, one message each.
            servers_.DataSvr.shutdown();
            try
            {
                Click("btnConn");
            }
            finally
            {
                servers_.StartDataSvr();
            }
            Assert.Equal(new[] { Res.GetString("fmsFailed"), Res.GetString("databaseFailed") }, messages_);
        }

        [Fact]
        public void RefreshReloads()
        {
            Click("btnConn");
            // The change bypasses the form, so only btnFresh can bring it in: spare1 joins 102 and
            // leaves the unassigned list.
            db_.ExecuteNonQuery("update tClassRoom set Equipment1 = 'spare1', EquipmentCount = 1 where ClassRoomID = 102");
            Click("btnFresh");
            Assert.Equal(new[] { "spare1" }, Streams("一号教学楼102"));
            Assert.Equal(new[] { "spare2" }, Listed());
        }

        [Fact]
        public void FilterListsAssignedLiveStreamsToo()
        {
            Click("btnConn");
            // Setting Checked raises CheckedChanged at once, so the list is rebuilt without a
            // click.
            Get<CheckBox>("checkBoxStream").Checked = true;
            Assert.Equal(Servers.Live, Listed());
            Get<CheckBox>("checkBoxStream").Checked = false;
            Assert.Equal(new[] { "spare1", "spare2" }, Listed());
        }

        [Fact]
        public void TreeToListLeavesTheClassroom()
        {
            Click("btnConn");
            Select("cam101");
            // A stream moved out of the tree is appended to the end of the list.
            Click("btnToRight");
            Assert.Equal(new[] { "cam101b" }, Streams("一号教学楼101"));
            Assert.Equal(new[] { "spare1", "spare2", "cam101" }, Listed());
        }

        [Fact]
        public void ListToTreeJoinsTheClassroom()
        {
            Click("btnConn");
            input_ = "ghost";
            Click("btnInput");
            Get<ListBox>("listBoxStream").SelectedItem = "spare1";
            Select("一号教学楼102");
            Click("btnToLeft");
            Get<ListBox>("listBoxStream").SelectedItem = "ghost";
            // With the stream node spare1 selected instead of its classroom, ghost still goes into
            // 102, after spare1.
            Select("spare1");
            Click("btnToLeft");
            Assert.Equal(new[] { "spare1", "ghost" }, Streams("一号教学楼102"));
            // Like cam101b, ghost gets icon index 2, while spare1 gets 0.
            Assert.Equal(new[] { 0, 2 }, new[] { Node("spare1").ImageIndex, Node("ghost").ImageIndex });
            Assert.Equal(new[] { "spare2" }, Listed());
        }

        [Fact]
        public void ListToTreeStopsAtFive()
        {
            // Filling all five Equipment columns makes 102 full, so adding spare1 must be refused
            // with the limit text formatted with 5.
            db_.ExecuteNonQuery("update tClassRoom set Equipment1='a',Equipment2='b',Equipment3='c',Equipment4='d',Equipment5='e' where ClassRoomID = 102");
            Click("btnConn");
            Get<ListBox>("listBoxStream").SelectedItem = "spare1";
            Select("一号教学楼102");
            Click("btnToLeft");
            Assert.Equal(new[] { string.Format(Res.GetString("limit"), 5) }, messages_);
            Assert.Equal(5, Streams("一号教学楼102").Length);
        }

        [Fact]
        public void UpAndDownReorder()
        {
            Click("btnConn");
            Select("cam101b");
            Click("btnUp");
            Assert.Equal(new[] { "cam101b", "cam101" }, Streams("一号教学楼101"));
            // cam101b is already first, so this Up must leave the order unchanged and keep cam101b
            // selected; the Down then puts it back in second place.
            Click("btnUp");
            Click("btnDown");
            Assert.Equal(new[] { "cam101", "cam101b" }, Streams("一号教学楼101"));
        }

        [Fact]
        public void SaveWritesTheAssignments()
        {
            Click("btnConn");
            Select("cam101");
            Click("btnToRight");
            Get<ListBox>("listBoxStream").SelectedItem = "cam101";
            Select("一号教学楼102");
            Click("btnToLeft");
            Click("btnSave");
            // After Save, 101 keeps only cam101b, moved up into Equipment1; Equipment2 joins as an
            // empty string and the count is 1.
            Assert.Equal("cam101b||1", db_.ExeScalar("select Equipment1 || '|' || Equipment2 || '|' || EquipmentCount from tClassRoom where ClassRoomID = 101"));
            Assert.Equal("cam101||1", db_.ExeScalar("select Equipment1 || '|' || Equipment2 || '|' || EquipmentCount from tClassRoom where ClassRoomID = 102"));
            Assert.Equal(new[] { "cam101" }, Streams("一号教学楼102"));
        }

        [Fact]
        public void GridAndTreeSelectEachOther()
        {
            Click("btnConn");
            DataGridView grid = Get<DataGridView>("dataGridClassState");
            // Making a grid row current expands that classroom's tree node and leaves the others
            // collapsed.
            grid.CurrentCell = grid.Rows[2].Cells[0];
            Assert.True(Node("二号教学楼201").IsExpanded);
            Assert.False(Node("一号教学楼101").IsExpanded);
            // Selecting in the tree moves the grid's current row the other way.
            Select("一号教学楼102");
            Assert.Equal("102", grid.CurrentRow.Cells[0].Value);
            grid.AllowUserToAddRows = false;
            Select("二号教学楼201");
            Assert.Equal("201", grid.CurrentRow.Cells[0].Value);
        }

        [Fact]
        public void PlayAndStop()
        {
            Click("btnConn");
            Select("cam201");
            Click("btnPlay");
            // While cam201 plays, the button shows 停止 and the label shows the stream name.
            Assert.Equal("停止|cam201", Get<Button>("btnPlay").Text + "|" + Get<Label>("lbMsg").Text);
            Click("btnPlay");
            Assert.Equal("播放|", Get<Button>("btnPlay").Text + "|" + Get<Label>("lbMsg").Text);
            Assert.Empty(messages_);
            Select("cam101b");
            // cam101b fails to play, giving one message that names it, and the button, label and
            // hidden player return to their idle state.
            Click("btnPlay");
            Assert.Contains("cam101b", messages_.Single());
            Assert.Equal("播放||False", Get<Button>("btnPlay").Text + "|" + Get<Label>("lbMsg").Text + "|" + Get<Panel>("player").Visible);
        }

        [Fact]
        public void InputAddsANewName()
        {
            Click("btnConn");
            // newcam is appended, spare1 already exists and is refused with streamExist, and the
            // blank name is dropped without a message.
            foreach (string name in new[] { "newcam", "spare1", " " })
            {
                input_ = name;
                Click("btnInput");
            }
            Assert.Equal(new[] { "spare1", "spare2", "newcam" }, Listed());
            Assert.Equal(new[] { Res.GetString("streamExist") }, messages_);
        }
    }
}
