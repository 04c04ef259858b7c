/*
 * Checks the main window without a device: the parameter tree, the grid it fills, edit rules,
 * phone book groups and project files. The static helpers drive the window the way a mouse and
 * keyboard would, and DeviceTests and DialogTests use them too. Node finds a tree node, Select
 * makes it current and returns the grid, Edit types into one value cell, and Group right-clicks a
 * node and picks a context menu item. Values set through the grid are read back from the grid, the
 * tree, clsPartsInfo or the saved file.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SMS_Utility;
using Xunit;

namespace SMS_Utility.Tests
{
    public class MainTests
    {
        public static TreeNode Node(Ui ui, string name)
        {
            // Find matches the node's Name, not its Text, so "System" finds the node shown as
            // SYSTEM; it searches every level, and [0] throws when nothing matches.
            return ui.Get<TreeView>("tvwSysPars").Nodes[0].Nodes.Find(name, true)[0];
        }

        public static DataGridView Select(Ui ui, TreeNode node)
        {
            // Selecting the node is what fills dgvParsTable with its rows; the same grid object
            // comes back each time.
            ui.Get<TreeView>("tvwSysPars").SelectedNode = node;
            return ui.Get<DataGridView>("dgvParsTable");
        }

        public static string Edit(Ui ui, int row, string text)
        {
            DataGridView grid = ui.Get<DataGridView>("dgvParsTable");
            grid.CurrentCell = grid[1, row];
            // BeginEdit must succeed, so Edit cannot be used on read-only cells.
            Assert.True(grid.BeginEdit(true));
            grid.EditingControl.Text = text;
            grid.EndEdit();
            // Returns the stored value after EndEdit, which differs from the typed text when the
            // edit rules refuse or shorten it.
            return (string)grid[1, row].Value;
        }

        public static void Group(Ui ui, TreeNode node, string item)
        {
            // EnsureVisible gives the node on-screen bounds, and the right-button press inside
            // them selects the node for the menu.
            node.EnsureVisible();
            Rectangle b = node.Bounds;
            ui.Call("tvwSysPars_MouseDown", null, new MouseEventArgs(MouseButtons.Right, 1, b.X + 2, b.Y + 2, 0));
            ContextMenuStrip menu = ui.Get<ContextMenuStrip>("cmeuGroup");
            // Showing the menu lays out its items, so an item's bounds can serve as the click
            // point.
            menu.Show(ui.Main, 0, 0);
            Rectangle r = menu.Items[item].Bounds;
            ui.Call("cmeuGroup_MouseClick", menu, new MouseEventArgs(MouseButtons.Left, 1, r.X + 2, r.Y + 2, 0));
            menu.Close();
        }

        [Fact]
        public void StartShowsMenuToolbarStatusTreeAndGrid()
        {
            using (Ui ui = new Ui())
            {
                TreeNode root = ui.Get<TreeView>("tvwSysPars").Nodes[0];
                Assert.Equal("Project", root.Text);
                Assert.Equal(new[] { "SYSTEM", "COM1", "PHONE BOOK", "ALARM MESSAGE" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // 128 channel nodes, indices 0 to 127, with index 127 named Channel127.
                Assert.Equal(128, Node(ui, "AlarmSms").Nodes.Count);
                Assert.Equal("Channel127", Node(ui, "AlarmSms").Nodes[127].Text);
                Assert.True(ui.Get<MenuStrip>("menuStp").Visible && ui.Get<ToolStrip>("ToolStp").Visible && ui.Get<StatusStrip>("statusStrip1").Visible);
                Assert.True(ui.Get<DataGridView>("dgvParsTable").Visible);
                Assert.False(ui.Get<ToolStripButton>("tspDownload").Enabled);
            }
        }

        [Fact]
        public void BrowseFillsGridAndComboOffersItsList()
        {
            using (Ui ui = new Ui())
            {
                DataGridView grid = Select(ui, Node(ui, "System"));
                // Default System values, one per row, in order.
                Assert.Equal(new[] { "Modbus RTU", "1", "Disable", "Level Trigger", "0000", "Enable" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
                grid = Select(ui, Node(ui, "COM1"));
                Assert.Equal(5, grid.Rows.Count);
                // Row 3 of COM1 is a combo cell offering none, odd and even.
                grid.CurrentCell = grid[1, 3];
                Assert.Equal(new object[] { "none", "odd", "even" }, ((DataGridViewComboBoxCell)grid[1, 3]).Items.Cast<object>());
                grid = Select(ui, Node(ui, "Channel009"));
                Assert.Equal("009", grid[1, 0].Value);
            }
        }

        [Fact]
        public void ComboRowKeepsTheItemChosenInItsEditingControl()
        {
            using (Ui ui = new Ui())
            {
                DataGridView grid = Select(ui, Node(ui, "COM1"));
                grid.CurrentCell = grid[1, 4];
                Assert.True(grid.BeginEdit(true));
                ((ComboBox)grid.EditingControl).SelectedItem = "9600";
                grid.EndEdit();
                Assert.Equal(new object[] { "Baud Rate", "9600", "bps" }, grid.Rows[4].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
                // Switching to System and back rebuilds the grid, so 9600 must have been stored,
                // not just shown.
                Select(ui, Node(ui, "System"));
                Assert.Equal("9600", Select(ui, Node(ui, "COM1"))[1, 4].Value);
                // PartsInfo_To_MAddr copies the values into the static bSystem table, where this
                // choice must read 6 at index 400.
                ui.Get<clsPartsInfo>("ParsInfo").PartsInfo_To_MAddr();
                Assert.Equal(6, clsPartsInfo.bSystem[400]);
            }
        }

        [Fact]
        public void EditRulesMinimumMaximumLengthAndReadOnlyRows()
        {
            using (Ui ui = new Ui())
            {
                DataGridView grid = Select(ui, Node(ui, "System"));
                // 300 and abc are both refused, so row 1 keeps 1; 432198 is cut to its first four
                // characters.
                Assert.Equal("1", Edit(ui, 1, "300"));
                Assert.Equal("1", Edit(ui, 1, "abc"));
                Assert.Equal("4321", Edit(ui, 4, "432198"));
                Assert.True(grid[1, 0].ReadOnly);
                // A read-only row has its label cell greyed as well as its value cell locked.
                Assert.Equal(Color.Gainsboro, grid[0, 0].Style.BackColor);
                grid.CurrentCell = grid[1, 0];
                Assert.False(grid.BeginEdit(true));
            }
        }

        [Fact]
        public void GroupsAddRenameTickAllAndDeleteFollowInChannels()
        {
            using (Ui ui = new Ui())
            {
                TreeNode pbook = Node(ui, "PBook");
                // New groups are named group followed by their index: group0, group1.
                Group(ui, pbook, "tsmiAddGroup");
                Group(ui, pbook, "tsmiAddGroup");
                Assert.Equal(new[] { "group0", "group1" }, pbook.Nodes.Cast<TreeNode>().Select(n => n.Text));

                Select(ui, pbook.Nodes[1]);
                Assert.Equal("Night", Edit(ui, 0, "Night"));
                Assert.Equal("Night", pbook.Nodes[1].Text);
                // An empty name is not kept; the group falls back to a name that starts with
                // group.
                Assert.StartsWith("group", Edit(ui, 0, ""));
                Assert.Equal("Night"+"x", Edit(ui, 0, "Nightx"));
                // Row 12 of group1 gets a value so it can be followed through the delete below.
                Edit(ui, 12, "0912");

                DataGridView grid = Select(ui, Node(ui, "Channel004"));
                // From row 6 on, the channel grid lists All Groups and then one tick row per
                // group.
                Assert.Equal(new object[] { "All Groups", "group0", "Nightx" }, grid.Rows.Cast<DataGridViewRow>().Skip(6).Select(r => r.Cells[0].Value));
                grid.CurrentCell = grid[1, 6];
                grid.BeginEdit(true);
                ((IDataGridViewEditingCell)grid[1, 6]).EditingCellFormattedValue = true;
                ui.Call("dgvParsTable_CellMouseUp", null, new DataGridViewCellMouseEventArgs(1, 6, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                Assert.Equal(new object[] { true, true }, new[] { grid[1, 7].Value, grid[1, 8].Value });

                Group(ui, pbook.Nodes[0], "tsmiDelGroup");
                grid = Select(ui, Node(ui, "Channel004"));
                Assert.Equal(new object[] { "All Groups", "Nightx" }, grid.Rows.Cast<DataGridViewRow>().Skip(6).Select(r => r.Cells[0].Value));
                // Once group0 is deleted, Nightx moves to index 0 and carries its row 12 value
                // with it, leaving index 1 empty.
                Assert.Equal(new[] { "0912", "" }, new[] { 0, 1 }.Select(g => ui.Get<clsPartsInfo>("ParsInfo").GetGridData(clsPartsInfo.TreeName_PBOOK, g, 1, 12)));

                // One group is left, so 15 more make 16; after that, right-clicking PBook leaves
                // Add disabled.
                for (int i = 1; i < 16; i++) Group(ui, pbook, "tsmiAddGroup");
                pbook.EnsureVisible();
                ui.Call("tvwSysPars_MouseDown", null, new MouseEventArgs(MouseButtons.Right, 1, pbook.Bounds.X + 2, pbook.Bounds.Y + 2, 0));
                Assert.Equal(16, pbook.Nodes.Count);
                Assert.False(ui.Get<ContextMenuStrip>("cmeuGroup").Items["tsmiAddGroup"].Enabled);
            }
        }

        [Fact]
        public void ProjectNewSaveOpenSaveAsKeepValuesAndGroups()
        {
            // Only the paths are made here; the program writes the .prj files through the file
            // dialogs Ui answers.
            string first = Path.GetTempFileName() + ".prj", second = Path.GetTempFileName() + ".prj";
            using (Ui ui = new Ui())
            {
                // Before any New or Open there is no project file to save to.
                ui.Call("prjSave_Click");
                Assert.Equal("Save failed: no project file is open.", ui.Messages.Last());

                ui.FileName = first;
                ui.Call("prjNew_Click");
                Select(ui, Node(ui, "System"));
                Edit(ui, 4, "9876");
                Group(ui, Node(ui, "PBook"), "tsmiAddGroup");
                ui.Call("prjSave_Click");
                Assert.Equal("Project saved.", ui.Messages.Last());

                ui.FileName = second;
                ui.Call("prjNew_Click");
                // A new project starts with no groups and the default System value.
                Assert.Equal(0, Node(ui, "PBook").Nodes.Count);
                Assert.Equal("0000", Select(ui, Node(ui, "System"))[1, 4].Value);

                ui.FileName = first;
                ui.Call("prjOpen_Click");
                Assert.Equal("9876", Select(ui, Node(ui, "System"))[1, 4].Value);
                Assert.Equal("group0", Node(ui, "PBook").Nodes[0].Text);

                ui.FileName = second;
                ui.Call("prjSaveAs_Click");
                // Exit closes the project stream, so the second file is complete on disk before
                // the two are compared.
                ui.Call("tspExit_Click");
                Assert.Equal(File.ReadAllBytes(first), File.ReadAllBytes(second));
                Assert.Equal(766 + 8192 + 32768, new FileInfo(second).Length);
            }
        }

        [Fact]
        public void LevelTriggerShowsChannelSettingZeroReadOnly()
        {
            using (Ui ui = new Ui())
            {
                // Stores 77 for channel 3, row 5 straight into clsPartsInfo, bypassing the grid.
                ui.Get<clsPartsInfo>("ParsInfo").SetGridData(clsPartsInfo.TreeName_ALARMMSG, 3, 1, 5, "77");
                DataGridView grid = Select(ui, Node(ui, "Channel003"));
                // With the default Level Trigger setting the grid shows 0 for that row and locks
                // it, whatever is stored.
                Assert.Equal("0", grid[1, 5].Value);
                Assert.True(grid[1, 5].ReadOnly);
            }
        }

        [Fact]
        public void ExitClosesProjectFileAndWindow()
        {
            using (Ui ui = new Ui())
            {
                ui.FileName = Path.GetTempFileName() + ".prj";
                ui.Call("prjNew_Click");
                // The stream is fetched before Exit so it can still be checked once the window is
                // gone.
                FileStream project = ui.Get<FileStream>("CurrentPrjFStream");
                ui.Call("tspExit_Click");
                Assert.False(project.CanWrite);
                // Either a disposed or a hidden window passes.
                Assert.True(ui.Main.IsDisposed || !ui.Main.Visible);
            }
        }
    }
}
