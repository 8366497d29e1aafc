/*
 * Exercises the FlexRay controller's context menu and the FlexRay filter dialog. Menu tests click
 * items through the host and inspect the controller afterwards. Dialog tests go through Answer,
 * which polls with a WinForms timer for the first visible form while the opening action runs the
 * dialog's modal loop. It runs the test's handler on that form and rethrows any failure once the
 * dialog is closed. Drop simulates dropping a tree node onto the grid, and Describe turns saved
 * FlexRay conditions into sorted strings.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Internal;
using Xunit;
using ServiceError = torneTec.BusNavigator.BusNavigatorCommonTypes.Services.CommonError;

namespace torneTec.BusNavigator.BusContextMenuProvider.Tests
{
    /// <summary>The FlexRay controller's menu and the FlexRay filter dialog, reached as BusNavigator reaches them.</summary>
    public class FlexRayTests
    {
        /// <summary>
        /// These items must be available with the host's default system type and unavailable once
        /// it is Standard.
        /// </summary>
        private static readonly string[] PadacItems = { "toolStripAddUnfilteredMonitor", "toolStripAddUnfilteredLogger", "toolStripAddFilter", "toolStripDeleteAllFilters" };
        /// <summary>
        /// These items stay available under both system types.
        /// </summary>
        private static readonly string[] ShowItems = { "toolStripShowAllMsgs", "toolStripShowTXMsgs", "toolStripShowRXMsgs" };

        [Fact]
        public void FlexRayControllerGetsTheFlexRayMenuWithItsPadacItemsOnlyOnPadac()
        {
            using (Host host = new Host())
            {
                ContextMenuStrip menu = host.Menu(host.FlxCtrl);
                // A FlexRay controller gets the FlexRay menu class, while a CAN controller keeps
                // the general controller menu.
                Assert.IsType<FLXControllerContextMenu>(menu);
                Assert.All(PadacItems.Concat(ShowItems), name => Assert.True(Host.Item(menu, name).Available, name));
                Assert.IsType<ControllerContextMenu>(host.Menu(host.CanCtrl));

                // The menu is rebuilt after the change, so the fresh menu reflects the new system
                // type.
                host.Config.SystemType = SystemType.Standard;
                menu = host.Menu(host.FlxCtrl);
                // Available is checked rather than Visible because it reports the item's own
                // setting even while the menu is not shown.
                Assert.All(PadacItems, name => Assert.False(Host.Item(menu, name).Available, name));
                Assert.All(ShowItems, name => Assert.True(Host.Item(menu, name).Available, name));
            }
        }

        [Fact]
        public void AddUnfilteredMonitorKeepsTheFlexRayMonitorOnlyOnOk()
        {
            using (Host host = new Host())
            {
                Assert.True(Host.Item(host.Menu(host.FlxCtrl), "toolStripAddUnfilteredMonitor").Enabled);
                // Cancel must add no monitor; only the OK round adds one.
                Host.OnDialog<MonitorConfigureMonitoringSettings>(form => Host.Press(form, "btnCancel"));
                host.Click(host.FlxCtrl, "toolStripAddUnfilteredMonitor");
                Assert.Empty(host.FlxCtrl.Monitors);

                Host.OnDialog<MonitorConfigureMonitoringSettings>(form => Host.Press(form, "btnOk"));
                host.Click(host.FlxCtrl, "toolStripAddUnfilteredMonitor");
                Assert.Equal(ProtocolType.FLEXRAY, ((Monitor)host.FlxCtrl.Monitors.Cast<IBnMonitor>().Single()).ProtocolType);
                // Once the monitor exists, the add item is disabled.
                Assert.False(Host.Item(host.Menu(host.FlxCtrl), "toolStripAddUnfilteredMonitor").Enabled);
            }
        }

        [Fact]
        public void AddUnfilteredLoggerAddsAFlexRayLogging()
        {
            using (Host host = new Host())
            {
                host.Click(host.FlxCtrl, "toolStripAddUnfilteredLogger");
                // The logger is added directly, with no dialog, and carries the FlexRay protocol.
                Assert.Equal(ProtocolType.FLEXRAY, ((Logging)host.FlxCtrl.Loggings.Cast<IBnLogging>().Single()).ProtocolType);
            }
        }

        [Fact]
        public void DeleteAllFiltersRemovesTheControllersFiltersOnlyWhenAnsweredYes()
        {
            using (Host host = new Host())
            {
                host.FlxCtrl.MonitoringFilters.Add(ProtocolType.FLEXRAY);
                host.FlxCtrl.MonitoringFilters.Add(ProtocolType.FLEXRAY);
                // No keeps both filters, and the one message raised is the delete-all
                // confirmation. Yes then removes them.
                host.Answer = DialogResultCode.No;
                host.Click(host.FlxCtrl, "toolStripDeleteAllFilters");
                Assert.Equal(2, host.FlxCtrl.MonitoringFilters.Count);
                Assert.Equal((int)ServiceError.ARE_YOU_SURE_TO_DELETE_ALL_FILTERS, host.Messages.Single().Code);

                host.Answer = DialogResultCode.Yes;
                host.Click(host.FlxCtrl, "toolStripDeleteAllFilters");
                Assert.Equal(0, host.FlxCtrl.MonitoringFilters.Count);
            }
        }

        [Theory]
        [InlineData("toolStripShowAllMsgs", VisualizationFilter.All)]
        [InlineData("toolStripShowTXMsgs", VisualizationFilter.TX)]
        [InlineData("toolStripShowRXMsgs", VisualizationFilter.RX)]
        public void ShowItemsSetAndCheckTheVisualizationFilter(string item, VisualizationFilter filter)
        {
            using (Host host = new Host())
            {
                // Starts from a value other than the expected one, so the assertion proves the
                // click changed it.
                host.FlxCtrl.VisualizationFilter = filter == VisualizationFilter.RX ? VisualizationFilter.TX : VisualizationFilter.RX;
                host.Click(host.FlxCtrl, item);
                Assert.Equal(filter, host.FlxCtrl.VisualizationFilter);
                // The clicked item is checked in a freshly built menu.
                Assert.True(((ToolStripMenuItem)Host.Item(host.Menu(host.FlxCtrl), item)).Checked);
            }
        }

        [Fact]
        public void AddFilterOffersTheFlexRayTreeAndWritesOneConditionPerDroppedRow()
        {
            using (Host host = new Host())
            {
                string title = null, applied = null;
                string[] rows = null;
                Answer(form =>
                {
                    title = form.Text;
                    // The drop below the rows adds nothing; the four drops that follow fill rows 0
                    // to 3 in order.
                    Drop(form, "ChA", belowRows: true);
                    foreach (string node in new[] { "Range", "FlxEcu(FlxDb)", "ChA", "Frame1" })
                        Drop(form, node);
                    DataGridView grid = Host.Find<DataGridView>(form, "dgvFilterSettings");
                    // The first cell is skipped and formatted values are joined with "|". Frame1's
                    // slot 5 shows as "0x005", and the range row's slot cell is empty.
                    rows = grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                        .Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Skip(1).Select(c => c.FormattedValue))).ToArray();
                    // Cell 2 is the slot column. "0x10-0x20" is read as hexadecimal and saved as
                    // 16-32.
                    grid.Rows[0].Cells[2].Value = "0x10-0x20";
                    Host.Find<TextBox>(form, "txtFilterName").Text = "FlxFilter";
                    Host.Press(form, "btnApply");
                    IBnMonitoringFilter added = host.FlxCtrl.MonitoringFilters.Item(0);
                    // Read after Apply, before OK, to show Apply already saved the name and all
                    // four conditions.
                    applied = added.Name + ":" + added.FlexRayFilterConditions.Count;
                    Host.Press(form, "btnOk");
                }, () => host.Click(host.FlxCtrl, "toolStripAddFilter"));

                Assert.Equal("FLX_1 : Add Filter", title);
                Assert.Equal(new[]
                {
                    "Range||---|---|AB|*|Pass",
                    "NetworkNode|---|---|---|AB|*|Pass",
                    "Channel|---|---|---|A|*|Pass",
                    "Frame|0x005|0|1|AB|*|Pass",
                }, rows);
                Assert.Equal("FlxFilter:4", applied);
                IBnMonitoringFilter filter = host.FlxCtrl.MonitoringFilters.Cast<IBnMonitoringFilter>().Single();
                Assert.Equal("FlxFilter", filter.Name);
                // Describe sorts its strings, so this check does not depend on the order
                // conditions are saved in.
                Assert.Equal(new[] { "Channel ChA A", "Frame Frame1 5-5 0/1 AB", "NetworkNode FlxEcu AB", "Range 16-32 AB" }, Describe(filter));
                Assert.Empty(host.Messages);
            }
        }

        [Fact]
        public void FlexRayFilterIsEditedInTheFlexRayDialogByDoubleClickAndByTheFilterMenu()
        {
            using (Host host = new Host())
            {
                MonitoringFilter filter = (MonitoringFilter)host.FlxCtrl.MonitoringFilters.Add(ProtocolType.FLEXRAY);
                filter.Name = "F1";
                // The filter is built directly with one Range condition for slots 1 to 16 on
                // channel B.
                filter.FlexRayFilterConditions.Add(new FlexRayFilterCondition(filter)
                    { FilterType = FilterConditionType.Range, SlotIdMin = 1, SlotIdMax = 16, ChannelType = FlexRayChannelType.B });
                string title = null, slot = null;
                Answer(form =>
                {
                    title = form.Text;
                    // Slots are shown as hexadecimal: 1-16 becomes "0x1-0x10".
                    slot = (string)Host.Find<DataGridView>(form, "dgvFilterSettings").Rows[0].Cells[2].FormattedValue;
                    Drop(form, "ChA");
                    Host.Find<TextBox>(form, "txtFilterName").Text = "F2";
                    Host.Press(form, "btnOk");
                }, () => Assert.True(host.Provider.HandleDoubleClick(filter)));

                Assert.Equal("F1 : Edit Filter", title);
                Assert.Equal("0x1-0x10", slot);
                Assert.Equal("F2", filter.Name);
                Assert.Equal(new[] { "Channel ChA A", "Range 1-16 B" }, Describe(filter));

                // Second round through the filter menu: the dialog shows both saved rows.
                int shownRows = 0;
                DialogResult afterYes = DialogResult.Abort;
                Answer(form =>
                {
                    title = form.Text;
                    shownRows = Host.Find<DataGridView>(form, "dgvFilterSettings").Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow);
                    Drop(form, "Frame1");
                    // With the name emptied, Cancel answered Yes cannot apply. DialogResult stays
                    // None and the dialog stays open; the No that follows closes it without saving
                    // Frame1.
                    Host.Find<TextBox>(form, "txtFilterName").Text = "";
                    host.Answer = DialogResultCode.Yes;
                    Host.Press(form, "btnCancel");
                    afterYes = form.DialogResult;
                    host.Answer = DialogResultCode.No;
                    Host.Press(form, "btnCancel");
                }, () => host.Click(filter, "toolStripEditFilter"));
                Assert.Equal("F2 : Edit Filter", title);
                Assert.Equal(2, shownRows);
                Assert.Equal(DialogResult.None, afterYes);
                Assert.Equal(new[] { "Channel ChA A", "Range 1-16 B" }, Describe(filter));
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData("Taken")]
        public void AddFilterRefusesAnEmptyOrDuplicateName(string name)
        {
            using (Host host = new Host())
            {
                host.FlxCtrl.MonitoringFilters.Add(ProtocolType.FLEXRAY).Name = "Taken";
                DialogResult afterOk = DialogResult.Abort;
                Answer(form =>
                {
                    Drop(form, "ChA");
                    Host.Find<TextBox>(form, "txtFilterName").Text = name;
                    Host.Press(form, "btnOk");
                    // None means the refused OK left the dialog open.
                    afterOk = form.DialogResult;
                    Host.Press(form, "btnCancel");
                }, () => host.Click(host.FlxCtrl, "toolStripAddFilter"));

                Assert.Equal(DialogResult.None, afterOk);
                // Empty and duplicate names both raise the one name-exists message.
                Assert.Equal((int)ServiceError.FilterNameAlreadyExist, host.Messages.Single().Code);
                // After Cancel, only the pre-existing "Taken" filter remains.
                Assert.Equal("Taken", host.FlxCtrl.MonitoringFilters.Cast<IBnMonitoringFilter>().Single().Name);
            }
        }

        [Theory]
        [InlineData("abc")]      // not from-to numbers
        [InlineData("0x10-0x10")] // from not below to
        public void AddFilterRefusesARangeRowWithBadSlots(string slots)
        {
            using (Host host = new Host())
            {
                DialogResult afterOk = DialogResult.Abort;
                string error = null;
                Answer(form =>
                {
                    Drop(form, "Range");
                    DataGridView grid = Host.Find<DataGridView>(form, "dgvFilterSettings");
                    grid.Rows[0].Cells[2].Value = slots;
                    Host.Find<TextBox>(form, "txtFilterName").Text = "FlxFilter";
                    Host.Press(form, "btnOk");
                    afterOk = form.DialogResult;
                    // The refused row carries an error text.
                    error = grid.Rows[0].ErrorText;
                    Host.Press(form, "btnCancel");
                }, () => host.Click(host.FlxCtrl, "toolStripAddFilter"));

                Assert.Equal(DialogResult.None, afterOk);
                Assert.NotEmpty(error);
                // Refusal and Cancel leave the controller with no filter.
                Assert.Equal(0, host.FlxCtrl.MonitoringFilters.Count);
            }
        }

        /// <summary>Opens the FlexRay dialog and answers it from inside its loop; another dialog, a failure inside or a dialog
        /// left open is closed and fails the test instead of blocking it.</summary>
        private static void Answer(Action<FlexRayFilterSettingDialog> answer, Action open)
        {
            Exception error = null;
            // This is the WinForms timer, whose Tick runs on the UI thread and keeps firing inside
            // the dialog's modal message loop.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    // Until the dialog is visible, the tick returns and tries again 50
                    // milliseconds later.
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible);
                    if (form == null)
                        return;
                    // Stopped first so the handler runs only once, even while the dialog is still
                    // closing.
                    timer.Stop();
                    try
                    {
                        // A form of any other type throws. The catch below records the failure and
                        // closes that form.
                        answer(form as FlexRayFilterSettingDialog ?? throw new InvalidOperationException(form.GetType().Name + " opened"));
                        // The handler must end the dialog by setting a DialogResult; otherwise the
                        // test fails rather than hanging.
                        if (form.DialogResult == DialogResult.None)
                            throw new InvalidOperationException("dialog left open");
                    }
                    catch (Exception x)
                    {
                        error = x;
                        // Closing ends the modal loop, so open returns and the recorded error can
                        // be rethrown.
                        form.Close();
                    }
                };
                timer.Start();
                // Does not return until the dialog closes, because the dialog runs modally inside
                // this call.
                open();
            }
            // Rethrows on the test thread and keeps the original stack trace.
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>Drops the tag of the tree node named node onto the grid's new row (or the empty area below it), as dragging it from the tree does.</summary>
        private static void Drop(Form form, string node, bool belowRows = false)
        {
            // Nodes.Find matches node Name keys at every depth, and Single requires exactly one
            // match.
            object tag = Host.Find<TreeView>(form, "treeFilterView").Nodes.Find(node, true).Single().Tag;
            DataGridView grid = Host.Find<DataGridView>(form, "dgvFilterSettings");
            Rectangle row = grid.GetRowDisplayRectangle(grid.NewRowIndex, false);
            // Aims at the horizontal middle of the new row, or one row height below its bottom for
            // belowRows.
            Point point = grid.PointToScreen(new Point(row.X + row.Width / 2, belowRows ? row.Bottom + row.Height : row.Y + row.Height / 2));
            DragEventArgs args = new DragEventArgs(new DataObject(tag), 0, point.X, point.Y, DragDropEffects.All, DragDropEffects.All);
            // Only the drop is invoked, without a preceding drag enter, and it is reached by
            // reflection because OnDragDrop is protected.
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { args });
        }

        /// <summary>
        /// Range, Frame and Channel get their own formats, and any other type is described by its
        /// network node name. Sorting makes comparisons independent of save order.
        /// </summary>
        private static string[] Describe(IBnMonitoringFilter filter) => filter.FlexRayFilterConditions.Cast<IBnFlexRayFilterCondition>().Select(c =>
            c.FilterType == FilterConditionType.Range ? $"Range {c.SlotIdMin}-{c.SlotIdMax} {c.ChannelType}"
            : c.FilterType == FilterConditionType.Frame ? $"Frame {c.Frame.Name} {c.SlotIdMin}-{c.SlotIdMax} {c.BaseCycle}/{c.CycleRepetition} {c.ChannelType}"
            : c.FilterType == FilterConditionType.Channel ? $"Channel {c.Channel.Name} {c.ChannelType}"
            : $"{c.FilterType} {c.NetworkNodeName} {c.ChannelType}").OrderBy(s => s).ToArray();
    }
}
