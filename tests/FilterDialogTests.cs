/*
 * Drives the filter settings dialog the way a user would, through actions the tests script ahead
 * of time. Each test hands Host.OnDialog a handler that receives the opened dialog. It then opens
 * the dialog with a context-menu click or HandleDoubleClick, and afterwards checks what the
 * handler recorded and what landed in the monitoring filters. Inside a handler, Name types the
 * filter name, Drag drops a tree node onto the grid by invoking the grid's protected drag methods,
 * and Set fills a row's cells. Rows and Conditions flatten the grid and the saved filter to
 * strings, so assertions compare plain arrays.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Internal;
using Xunit;

namespace torneTec.BusNavigator.BusContextMenuProvider.Tests
{
    /// <summary>The CAN/LIN filter dialog: adding and editing monitoring filters at configuration, hardware and controller level.</summary>
    public class FilterDialogTests
    {
        static DataGridView Grid(Form form) => Host.Find<DataGridView>(form, "dgvFilterSettings");

        /// <summary>Drags the tree node holding tag (or named text) onto the grid's blank row (or the empty area below it), as the user does.</summary>
        static void Drag(Form form, object tag, string text = null, bool belowRows = false)
        {
            // Searches nodes at every depth through All. With text given it matches the node's
            // caption, otherwise tag.Equals(n.Tag), so a string tag such as "Range" picks the node
            // whose Tag is that string. First throws if nothing matches.
            TreeNode node = All(Host.Find<TreeView>(form, "treeFilterView").Nodes).First(n => text != null ? n.Text == text : tag.Equals(n.Tag));
            DataGridView grid = Grid(form);
            // Aims at the blank new row: 30 pixels in from its left edge and at its vertical
            // middle. With belowRows it aims one full row height below its bottom edge, in empty
            // grid area; for Y=40 and Height=22 that gives 51 or 40+22+22=84.
            Rectangle row = grid.GetRowDisplayRectangle(grid.NewRowIndex, false);
            // DragEventArgs carries screen coordinates, so the client point is converted before it
            // is handed to the grid.
            Point p = grid.PointToScreen(new Point(row.X + 30, belowRows ? row.Bottom + row.Height : row.Y + row.Height / 2));
            // The data object wraps the node's Tag, so the dialog receives the very object the
            // tree node carries.
            DragEventArgs e = new DragEventArgs(new DataObject(node.Tag), 0, p.X, p.Y, DragDropEffects.All, DragDropEffects.None);
            // The two protected Control methods are reached by reflection and called in a real
            // drag's order, on one shared args object, so any Effect set while entering is seen by
            // the drop. Invoke dispatches virtually, so the grid's own overrides and event
            // handlers run.
            foreach (string handler in new[] { "OnDragEnter", "OnDragDrop" })
                typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { e });
        }

        /// <summary>
        /// Flattens the tree in pre-order: each node comes first, followed by all of its
        /// descendants.
        /// </summary>
        static TreeNode[] All(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes))).ToArray();

        /// <summary>Sets a row's direction, Pass/Block and (for a Range row) its identifiers, as the user picks and types them.</summary>
        static void Set(Form form, int row, string direction, string mode, string ids = null)
        {
            // Cells are addressed by column name. Direction text "RX/TX" is saved as RXTX in the
            // condition, as the add test shows.
            DataGridViewCellCollection cells = Grid(form).Rows[row].Cells;
            cells["ColDirection"].Value = direction;
            cells["ColFiltertype"].Value = mode;
            // Identifiers are typed only for Range rows; left null, the cell keeps whatever the
            // drop filled in.
            if (ids != null)
                cells["ColIdentifier"].Value = ids;
        }

        /// <summary>
        /// Skips the blank new row and joins each row's first five cell values with spaces: name,
        /// identifier, type, direction and mode, such as "CanRx 256 Message RX Pass".
        /// </summary>
        static string[] Rows(Form form) => Grid(form).Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
            .Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Take(5).Select(c => c.Value))).ToArray();

        /// <summary>The filter's conditions as text: type, what, direction, behaviour.</summary>
        static string[] Conditions(IBnMonitoringFilter filter) => ((IEnumerable)filter.FilterConditions).Cast<object>().Select(c =>
            c is MessageFilterCondition m ? $"Message {m.Message.Name} {m.Direction} {m.Behavior}"
            : c is NetworkNodeFilterCondition n ? $"Node {n.NetworkNode.Name} {n.Direction} {n.Behavior}"
            : c is RangeFilterCondition r ? $"Range {r.MinId}-{r.MaxId} {r.Direction} {r.Behavior}" : "?").ToArray();

        static void Name(Form form, string name) => Host.Find<TextBox>(form, "txtFilterName").Text = name;

        /// <summary>The configuration object of a level and its protocol, and the menu item that adds a filter to it.</summary>
        static object Level(Host host, string level, out string menuItem, out bool lin)
        {
            // A level label starts with CAN or LIN, which picks the protocol, and ends with
            // Config, Hw or Ctrl, which picks the object.
            lin = level.StartsWith("LIN");
            // Only the configuration level has protocol-specific add items. "LINConfig" gives
            // toolStripAddLINFilter, while "CANHw" and "LINCtrl" share toolStripAddFilter.
            menuItem = level.EndsWith("Config") ? (lin ? "toolStripAddLINFilter" : "toolStripAddCANFilter") : "toolStripAddFilter";
            return level.EndsWith("Config") ? host.Config : level.EndsWith("Hw") ? (object)(lin ? host.LinHw : host.CanHw) : lin ? host.LinCtrl : host.CanCtrl;
        }

        /// <summary>
        /// Each object kind exposes MonitoringFilters through its own interface. Anything that is
        /// neither configuration nor hardware is cast to IBnController and throws if it is not one.
        /// </summary>
        static IBnMonitoringFilters Filters(object item) =>
            item is IBnBusConfiguration c ? c.MonitoringFilters : item is IBnHardware h ? h.MonitoringFilters : ((IBnController)item).MonitoringFilters;

        /// <summary>
        /// Six cases: CAN and LIN at the configuration, hardware and controller levels.
        /// </summary>
        [Theory]
        [InlineData("CANConfig")]
        [InlineData("LINConfig")]
        [InlineData("CANHw")]
        [InlineData("LINHw")]
        [InlineData("CANCtrl")]
        [InlineData("LINCtrl")]
        public void AddFromTheMenuWritesNameAndOneConditionPerRow(string level)
        {
            using (Host host = new Host())
            {
                object item = Level(host, level, out string menuItem, out bool lin);
                IBnMonitoringFilters filters = Filters(item);
                // The message matches the level's protocol, and its parent network node is dropped
                // as the second row.
                IBnMessage message = lin ? host.LinRx : host.CanRx;
                IBnNetworkNode ecu = ConfigurationHelper.GetParent<IBnNetworkNode>(message);
                string title = null;
                // before is counted before the dialog opens, and created is counted inside it.
                // Their difference of one shows the dialog adds an empty filter as soon as it
                // opens, not only on OK.
                int before = filters.Count, created = -1;
                bool closed = false;
                // The three drops create rows 0, 1 and 2 in drop order, so the Set indices address
                // the message, node and range rows.
                Host.OnDialog<FilterSettingDialog>(f =>
                {
                    title = f.Text;
                    created = filters.Count;
                    Name(f, "F1");
                    Drag(f, message);
                    Drag(f, ecu);
                    Drag(f, "Range");
                    Set(f, 0, "RX", "Block");
                    Set(f, 1, "RX/TX", "Pass");
                    Set(f, 2, "TX", "Pass", "10-20");
                    Host.Press(f, "btnOk");
                    // Visibility is read right after OK, while the handler still runs, to show OK
                    // closed the dialog.
                    closed = !f.Visible;
                });
                // The add item must be enabled before it is clicked.
                Assert.True(Host.Item(host.Menu(item), menuItem).Enabled);
                host.Click(item, menuItem);

                // The title begins with "Config" at the configuration level and with the object's
                // name elsewhere, followed by " : Add".
                Assert.StartsWith((item is IBnBusConfiguration ? "Config" : ((BnObject)item).Name) + " : Add", title);
                Assert.Equal(before + 1, created);
                Assert.True(closed);
                // The new filter is appended after the filters that existed, at index before.
                IBnMonitoringFilter filter = filters.Item(before);
                Assert.Equal("F1", filter.Name);
                // Conditions come out in row order, with "RX/TX" saved as RXTX and the range text
                // "10-20" as MinId 10 and MaxId 20.
                Assert.Equal(new[] { $"Message {message.Name} RX Block", $"Node {ecu.Name} RXTX Pass", "Range 10-20 TX Pass" }, Conditions(filter));
                // No prompt or error message was raised along the way.
                Assert.Empty(host.Messages);
            }
        }

        [Fact]
        public void UpDownAndDeleteReorderAndRemoveRows()
        {
            using (Host host = new Host())
            {
                // Each array snapshots the grid after one step, so every move is checked against
                // the starting order.
                string[] before = null, up = null, down = null, deleted = null;
                Host.OnDialog<FilterSettingDialog>(f =>
                {
                    Name(f, "F1");
                    Drag(f, host.CanRx);
                    Drag(f, host.CanTx);
                    Drag(f, "Range");
                    Set(f, 0, "RX", "Pass");
                    Set(f, 1, "TX", "Block");
                    Set(f, 2, "RX/TX", "Pass", "1-2");
                    before = Rows(f);
                    DataGridView grid = Grid(f);
                    grid.ClearSelection();
                    // Order trace: [Rx, Tx, Range]. Up on the selected Tx row gives [Tx, Rx,
                    // Range]. Two downs move Tx to the end: [Rx, Range, Tx]. Deleting selected row
                    // 0 leaves [Range, Tx].
                    grid.Rows[1].Selected = true;
                    Host.Press(f, "btnUp");
                    up = Rows(f);
                    Host.Press(f, "btnDown");
                    Host.Press(f, "btnDown");
                    down = Rows(f);
                    grid.ClearSelection();
                    grid.Rows[0].Selected = true;
                    Host.Press(f, "btnDelete");
                    deleted = Rows(f);
                    Host.Press(f, "btnOk");
                });
                host.Click(host.CanCtrl, "toolStripAddFilter");

                // A Range row shows "Range" in the name column and the typed "1-2" in the
                // identifier column.
                Assert.Equal(new[] { "CanRx 256 Message RX Pass", "CanTx 512 Message TX Block", "Range 1-2 Range RX/TX Pass" }, before);
                Assert.Equal(new[] { before[1], before[0], before[2] }, up);
                Assert.Equal(new[] { before[0], before[2], before[1] }, down);
                Assert.Equal(new[] { before[2], before[1] }, deleted);
                // The saved conditions follow the final row order, not the drop order.
                Assert.Equal(new[] { "Range 1-2 RXTX Pass", "Message CanTx TX Block" }, Conditions(host.CanCtrl.MonitoringFilters.Item(0)));
            }
        }

        [Fact]
        public void DropBelowTheRowsAddsNoRowAndDropWithNoRowSelectedAddsIt()
        {
            using (Host host = new Host())
            {
                string[] rows = null;
                Host.OnDialog<FilterSettingDialog>(f =>
                {
                    // A drop below the rows must add nothing; only drops onto the new row count.
                    Drag(f, "Range", belowRows: true);
                    Drag(f, host.CanRx);
                    Grid(f).ClearSelection(); // as a cell edit does
                    Drag(f, host.CanTx);
                    rows = Rows(f);
                    Host.Press(f, "btnCancel");
                });
                host.Click(host.CanCtrl, "toolStripAddFilter");
                // Only the first 17 characters are compared. They cover name, identifier and type
                // and leave out the unset direction and mode cells.
                Assert.Equal(new[] { "CanRx 256 Message", "CanTx 512 Message" }, rows.Select(r => r.Substring(0, 17)));
            }
        }

        [Fact]
        public void CancelRemovesTheFilterTheDialogCreated()
        {
            using (Host host = new Host())
            {
                Host.OnDialog<FilterSettingDialog>(f =>
                {
                    Name(f, "F1");
                    Drag(f, host.CanRx);
                    Host.Press(f, "btnCancel");
                });
                // A count of zero after Cancel shows the filter the dialog created on opening was
                // removed again.
                host.Click(host.CanHw, "toolStripAddFilter");
                Assert.Equal(0, host.CanHw.MonitoringFilters.Count);
            }
        }

        /// <summary>A filter at the level with one message condition (RX, Pass).</summary>
        static IBnMonitoringFilter Existing(Host host, string level)
        {
            // Always adds a CAN filter. It is named "Old" and holds one message condition, cast
            // from what FilterConditions.Add returns.
            IBnMonitoringFilter filter = Filters(Level(host, level, out _, out _)).Add(ProtocolType.CAN);
            filter.Name = "Old";
            MessageFilterCondition condition = (MessageFilterCondition)filter.FilterConditions.Add(FilterConditionType.Message);
            condition.Message = host.CanRx;
            condition.Direction = Direction.RX;
            condition.Behavior = FilterConditionBehavior.Pass;
            return filter;
        }

        /// <summary>
        /// Three CAN levels, each opened both from the filter's menu and by double-click.
        /// </summary>
        [Theory]
        [InlineData("CANConfig", false)]
        [InlineData("CANConfig", true)]
        [InlineData("CANHw", false)]
        [InlineData("CANHw", true)]
        [InlineData("CANCtrl", false)]
        [InlineData("CANCtrl", true)]
        public void EditShowsTheFilterAndWritesChangesOnApply(string level, bool fromMenu)
        {
            using (Host host = new Host())
            {
                IBnMonitoringFilter filter = Existing(host, level);
                string title = null, name = null;
                string[] rows = null, applied = null;
                bool closed = false;
                Host.OnDialog<FilterSettingDialog>(f =>
                {
                    title = f.Text;
                    name = Host.Find<TextBox>(f, "txtFilterName").Text;
                    rows = Rows(f);
                    Name(f, "New");
                    Set(f, 0, "RX/TX", "Block");
                    Drag(f, "Range");
                    Set(f, 1, "RX", "Pass", "3-7");
                    // Apply writes the changes while the dialog stays open. applied is captured
                    // here, and the later equality check shows OK then changed nothing further.
                    Host.Press(f, "btnApply");
                    applied = Conditions(filter);
                    Host.Press(f, "btnOk");
                    closed = !f.Visible;
                });
                // HandleDoubleClick must report the double-click as handled, and the menu route
                // must show the same dialog.
                if (fromMenu)
                    host.Click(filter, "toolStripEditFilter");
                else
                    Assert.True(host.Provider.HandleDoubleClick(filter));

                // An edit title uses the filter's own name rather than the level's.
                Assert.Equal("Old : Edit Filter", title);
                Assert.Equal("Old", name);
                Assert.Equal(new[] { "CanRx 256 Message RX Pass" }, rows);
                Assert.Equal(new[] { "Message CanRx RXTX Block", "Range 3-7 RX Pass" }, applied);
                Assert.True(closed);
                Assert.Equal("New", filter.Name);
                Assert.Equal(applied, Conditions(filter));
                Assert.Empty(host.Messages);
            }
        }

        [Theory]
        [InlineData(DialogResultCode.Yes)]
        [InlineData(DialogResultCode.No)]
        public void CancelWithUnappliedChangesAsksToApplyThem(DialogResultCode answer)
        {
            using (Host host = new Host())
            {
                IBnMonitoringFilter filter = Existing(host, "CANHw");
                host.Answer = answer;
                Host.OnDialog<FilterSettingDialog>(f =>
                {
                    Drag(f, host.CanTx);
                    // Row 0 holds the existing condition, so the dropped message lands in row 1.
                    Set(f, 1, "TX", "Block");
                    Host.Press(f, "btnCancel");
                });
                host.Provider.HandleDoubleClick(filter);

                // Cancel with unapplied changes raises exactly one message, the apply-changes
                // warning.
                Assert.Equal((int)CommonError.WARN_APPLY_CHANGES, host.Messages.Single().Code);
                // Yes keeps the new row's condition; No discards it and leaves only the original
                // one.
                Assert.Equal(answer == DialogResultCode.Yes ? new[] { "Message CanRx RX Pass", "Message CanTx TX Block" } : new[] { "Message CanRx RX Pass" },
                    Conditions(filter));
            }
        }

        [Fact]
        public void CancelStaysOpenWhenThePromptIsCancelledOrTheChangesCannotBeApplied()
        {
            using (Host host = new Host())
            {
                IBnMonitoringFilter filter = Existing(host, "CANCtrl");
                bool[] open = new bool[2];
                Host.OnDialog<FilterSettingDialog>(f =>
                {
                    Drag(f, host.CanTx);
                    Set(f, 1, "TX", "Block");
                    // Answering the prompt with Cancel must keep the dialog open with its edits.
                    host.Answer = DialogResultCode.Cancel;
                    Host.Press(f, "btnCancel");
                    open[0] = f.Visible;
                    // With the name emptied, a Yes cannot be applied, so the dialog must stay open
                    // again. The final No then closes it, discarding everything.
                    Name(f, "");
                    host.Answer = DialogResultCode.Yes;
                    Host.Press(f, "btnCancel");
                    open[1] = f.Visible;
                    host.Answer = DialogResultCode.No;
                    Host.Press(f, "btnCancel");
                });
                host.Provider.HandleDoubleClick(filter);

                Assert.Equal(new[] { true, true }, open);
                // 1128 is the same code the name-refusal test expects.
                Assert.Contains(1128, host.Messages.Select(m => m.Code));
                Assert.Equal(new[] { "Message CanRx RX Pass" }, Conditions(filter));
                Assert.Equal("Old", filter.Name);
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData("Other")]
        public void EmptyOrDuplicateNameIsRefused(string name)
        {
            using (Host host = new Host())
            {
                // A filter named "Other" already sits at index 0, so the dialog's own filter is at
                // index 1.
                host.CanCtrl.MonitoringFilters.Add(ProtocolType.CAN).Name = "Other";
                bool open = false;
                Host.OnDialog<FilterSettingDialog>(f =>
                {
                    Name(f, name);
                    Drag(f, host.CanRx);
                    Set(f, 0, "RX", "Pass");
                    Host.Press(f, "btnOk");
                    open = f.Visible;
                    // OK was refused and left the dialog open, so the handler closes it itself.
                    // The dialog's filter is still read at index 1, with no name and no
                    // conditions.
                    f.Close();
                });
                host.Click(host.CanCtrl, "toolStripAddFilter");

                Assert.True(open);
                Assert.Equal(1128, host.Messages.Single().Code);
                IBnMonitoringFilter added = host.CanCtrl.MonitoringFilters.Item(1);
                Assert.Equal("", added.Name);
                Assert.Empty(Conditions(added));
            }
        }

        /// <summary>
        /// Each bad range sets a row error text. "10" has no dash, "a-5" is not numeric, "20-10"
        /// runs backwards, and 4294967296 is 2^32, one more than the largest 32-bit unsigned value.
        /// </summary>
        [Theory]
        [InlineData("10", "Not a Valid Identifier range")]
        [InlineData("a-5", "Not a Valid Identifier range")]
        [InlineData("20-10", "From Range should be less than To Range")]
        [InlineData("1-4294967296", "Range value too long")]
        public void BadRangeRowIsRefusedWithTheRowsErrorText(string ids, string error)
        {
            using (Host host = new Host())
            {
                bool open = false;
                string errorText = null;
                Host.OnDialog<FilterSettingDialog>(f =>
                {
                    Name(f, "F1");
                    Drag(f, "Range");
                    Set(f, 0, "RX", "Pass", ids);
                    Host.Press(f, "btnOk");
                    open = f.Visible;
                    errorText = Grid(f).Rows[0].ErrorText;
                    f.Close();
                });
                // On the configuration, the dialog's filter is read at index 1.
                host.Click(host.Config, "toolStripAddCANFilter");

                Assert.True(open);
                Assert.Equal(error, errorText);
                IBnMonitoringFilter added = host.Config.MonitoringFilters.Item(1);
                Assert.Equal("", added.Name);
                Assert.Empty(Conditions(added));
            }
        }

        [Fact]
        public void DroppingANodeThatIsNoMessageNetworkNodeOrRangeIsRefused()
        {
            using (Host host = new Host())
            {
                string[] rows = null;
                Host.OnDialog<FilterSettingDialog>(f =>
                {
                    // The node is found by its caption "CAN_1". Its tag is no message, network
                    // node or range, so the drop is refused with an error and adds no row.
                    Drag(f, null, "CAN_1");
                    rows = Rows(f);
                    Host.Press(f, "btnCancel");
                });
                host.Click(host.CanHw, "toolStripAddFilter");

                Assert.Equal((int)CommonError.ERR_MSG_INVALID_OPERATION, host.Messages.Single().Code);
                Assert.Empty(rows);
            }
        }

        [Fact]
        public void CopyToCarriesTheSettingsAndEveryItemsFields()
        {
            DSFilterItemData item = new DSFilterItemData
            {
                FilterItemName = "CanRx", IdentifierRangeFrom = 3, IdentifierRangeTo = 7, FilterType = FilterConditionType.Message,
                FilterDirection = Direction.RXTX, FilterMode = FilterConditionBehavior.Block, FilterPriority = 2,
                IsFilterItemDirty = true, CANUniqueID = 9, ControllerName = "CAN_1",
            };
            DsFilterSettingsData source = new DsFilterSettingsData
            {
                FilterName = "F1", FilterID = 4, ControllerName = "CAN_1", FilterActive = false, DialogActor = DialogMode.Edit,
                IsFilterSettingChanged = true, FilterItemData = new[] { item },
            };
            DsFilterSettingsData copy = new DsFilterSettingsData();
            // CopyTo fills the instance passed by reference.
            source.CopyTo(ref copy);

            // FilterID is compared as 4u because boxed elements are compared with Equals, and an
            // int 4 would not equal a uint 4.
            Assert.Equal(new object[] { "F1", 4u, "CAN_1", false, DialogMode.Edit, true },
                new object[] { copy.FilterName, copy.FilterID, copy.ControllerName, copy.FilterActive, copy.DialogActor, copy.IsFilterSettingChanged });
            DSFilterItemData copied = copy.FilterItemData.Single();
            // The item must be a new instance, not the shared one.
            Assert.NotSame(item, copied);
            // Every public property is compared by reflection, so a property added later is
            // covered without changing the test.
            foreach (PropertyInfo property in typeof(DSFilterItemData).GetProperties())
                Assert.Equal(property.GetValue(item), property.GetValue(copied));
        }
    }
}
