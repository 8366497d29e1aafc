/*
 * Drives each context menu through Host the way a user would: a test right-clicks a sample object,
 * clicks a named item, answers any dialog that opens, and then checks the object model and the
 * menu's Enabled, Available and Checked states. Those states are read from a freshly built menu
 * after every change. Dialogs are answered by calling Host.OnDialog or Expect before the click,
 * because the click does not return until the dialog closes. Message boxes go through Host's error
 * hook, so setting host.Answer before a click chooses the reply, and host.Messages records what
 * was reported.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Internal;
using Xunit;

namespace torneTec.BusNavigator.BusContextMenuProvider.Tests
{
    /// <summary>The context menus of the configuration, hardware, controllers, filters, loggers, monitors and replays.</summary>
    public class MenuTests
    {
        /// <summary>Answers the next dialog of type T with result; the array holds the dialog once it opened.</summary>
        private static Form[] Expect<T>(DialogResult result) where T : Form
        {
            // A one-element array lets the lambda hand the dialog back. It is filled when the
            // timer finds the dialog, so callers read seen[0] only after the click that opens it
            // has returned. It stays null if no dialog of type T appeared.
            Form[] seen = new Form[1];
            // Setting DialogResult on the modal dialog closes it with that result, which is the
            // result the menu handler then receives.
            Host.OnDialog<T>(f => { seen[0] = f; f.DialogResult = result; });
            return seen;
        }

        /// <summary>
        /// Builds a new menu for item on every call, so each check sees the state the provider
        /// computes now rather than a menu built before the last click.
        /// </summary>
        private static ToolStripItem Item(Host host, object item, string name) => Host.Item(host.Menu(item), name);

        /// <summary>
        /// Works only for items that are ToolStripMenuItem; the cast throws for any other kind,
        /// such as a separator.
        /// </summary>
        private static bool Checked(Host host, object item, string name) => ((ToolStripMenuItem)Item(host, item, name)).Checked;

        /// <summary>Add Unfiltered Logger: a logging of the protocol is added, kept on OK and removed on Cancel.</summary>
        private static void AddsLoggerOnOkOnly(Host host, object item, string name, Loggings loggings, ProtocolType protocol)
        {
            // Cancel comes first: the dialog must open, yet loggings must stay empty, so the
            // caller has to pass in an empty collection.
            Form[] dialog = Expect<CANLogging>(DialogResult.Cancel);
            host.Click(item, name);
            Assert.NotNull(dialog[0]);
            Assert.Empty(loggings);
            // The returned array is not needed here. The OK answer must leave exactly one logging
            // whose ProtocolType matches the protocol passed in, e.g. LIN for the LIN controller.
            Expect<CANLogging>(DialogResult.OK);
            host.Click(item, name);
            Assert.Equal(protocol, ((Logging)Assert.Single(loggings)).ProtocolType);
        }

        /// <summary>Add Filter opens FilterSettingDialog for the object named title.</summary>
        private static void OpensFilterDialog(Host host, object item, string name, string title)
        {
            string text = null;
            // The dialog is closed through its own btnCancel button, and its title is kept for the
            // check below.
            Host.OnDialog<FilterSettingDialog>(f => { text = f.Text; Host.Press(f, "btnCancel"); });
            host.Click(item, name);
            // Only the start of the title is compared, e.g. a controller named CAN_1 passes with
            // "CAN_1 :".
            Assert.StartsWith(title, text);
        }

        /// <summary>Activate All Filters toggles and shows the state; Delete All Filters removes them once confirmed with yes.</summary>
        private static void ActivatesAndDeletesAllFilters(Host host, object item, IBnMonitoringFilters filters, string activate, string delete, DialogResultCode yes)
        {
            // Starts with no filters, when Activate All Filters must be disabled. Two filters are
            // then added so that Delete All has more than one to remove.
            Assert.False(Item(host, item, activate).Enabled);
            filters.Add(ProtocolType.CAN);
            filters.Add(ProtocolType.CAN);
            // A new filter set starts not activated. Each click flips ActivateAllFilter, and the
            // menu's check mark follows it.
            Assert.False(Checked(host, item, activate));
            host.Click(item, activate);
            Assert.True(((IMonitoringFiltersInternal)filters).ActivateAllFilter);
            Assert.True(Checked(host, item, activate));
            host.Click(item, activate);
            Assert.False(((IMonitoringFiltersInternal)filters).ActivateAllFilter);
            // Delete All asks through the error hook. A No answer keeps both filters, and the
            // expected confirmation code (Yes or OK, depending on the menu) removes them all.
            host.Answer = DialogResultCode.No;
            host.Click(item, delete);
            Assert.Equal(2, filters.Count);
            host.Answer = yes;
            host.Click(item, delete);
            Assert.Equal(0, filters.Count);
        }

        /// <summary>Show All / Only TX / Only RX set the controller's visualization filter; the checked item shows it.</summary>
        /// <summary>The jobs of the CAN and LIN controller menus: Add Unfiltered Monitor/Logger, Add Filter, Activate/Delete All Filters, Show All/TX/RX.</summary>
        private static void ControllerMenuDoesTheSharedJobs(Host host, Controller ctrl, ProtocolType protocol)
        {
            // Adding the unfiltered monitor shows its view, and the item is then disabled so the
            // same monitor cannot be added twice.
            host.Click(ctrl, "toolStripAddUnfilteredMonitor");
            Assert.True(ctrl.Monitors.Item(protocol).ViewVisible);
            Assert.False(Item(host, ctrl, "toolStripAddUnfilteredMonitor").Enabled);
            AddsLoggerOnOkOnly(host, ctrl, "toolStripAddUnfilteredLogger", ctrl.Loggings, protocol);
            // The order matters: cancelling the filter dialog adds no filter, so
            // ActivatesAndDeletesAllFilters still starts from an empty filter set.
            OpensFilterDialog(host, ctrl, "toolStripAddFilter", ctrl.Name + " :");
            ActivatesAndDeletesAllFilters(host, ctrl, ctrl.MonitoringFilters, "toolStripActivateAllFilters", "toolStripDeleteAllFilters", DialogResultCode.Yes);
            SetsVisualizationFilter(host, ctrl);
        }

        private static void SetsVisualizationFilter(Host host, Controller controller)
        {
            // The three items act like radio buttons: after RX is chosen the TX item is no longer
            // checked, and All is checked again at the end.
            host.Click(controller, "toolStripShowTXMsgs");
            Assert.Equal(VisualizationFilter.TX, controller.VisualizationFilter);
            Assert.True(Checked(host, controller, "toolStripShowTXMsgs"));
            host.Click(controller, "toolStripShowRXMsgs");
            Assert.Equal(VisualizationFilter.RX, controller.VisualizationFilter);
            Assert.False(Checked(host, controller, "toolStripShowTXMsgs"));
            host.Click(controller, "toolStripShowAllMsgs");
            Assert.Equal(VisualizationFilter.All, controller.VisualizationFilter);
            Assert.True(Checked(host, controller, "toolStripShowAllMsgs"));
        }

        [Fact]
        public void ConfigurationMenuShowsMonitorsAndAddsLoggersAndFilters()
        {
            // Each test builds its own Host on the sample configuration and disposes it, which
            // unhooks the error handler and disposes the menu components.
            using (Host host = new Host())
            {
                // Runs the same steps for CAN and LIN. The item names embed the protocol, e.g. CAN
                // gives toolStripAddUnfilteredCANMonitor.
                foreach (ProtocolType protocol in new[] { ProtocolType.CAN, ProtocolType.LIN })
                {
                    string monitor = "toolStripAddUnfiltered" + protocol + "Monitor";
                    host.Click(host.Config, monitor);
                    Assert.True(host.Config.Monitors.Item(protocol).ViewVisible);
                    Assert.False(Item(host, host.Config, monitor).Enabled);
                    // Configuration filter titles carry the protocol, e.g. "Config : Add LIN
                    // Filter".
                    OpensFilterDialog(host, host.Config, "toolStripAdd" + protocol + "Filter", "Config : Add " + protocol + " Filter");
                    // AddsLoggerOnOkOnly needs an empty collection. The sample configuration
                    // already holds a logging, and the CAN pass adds another before the LIN pass
                    // runs.
                    host.Config.Loggings.Clear();
                    AddsLoggerOnOkOnly(host, host.Config, "toolStripAddUnfiltered" + protocol + "Logger", host.Config.Loggings, protocol);
                }
            }
        }

        [Fact]
        public void ConfigurationMenuConfiguresMonitoringAndDeactivatesReplays()
        {
            using (Host host = new Host())
            {
                // Configure Monitoring Settings is enabled while idle and disabled while a replay
                // runs or while a controller's CAN monitor is monitoring. Each state is undone
                // before the next check, so only one cause is active at a time.
                Form[] dialog = Expect<ConfigureMonitoringSettings>(DialogResult.Cancel);
                host.Click(host.Config, "toolStripConfigureMonitoringSettings");
                Assert.Equal("Config : Configure Monitoring Settings", dialog[0].Text);
                host.Replay.ReplayStatusChanged(true);
                Assert.False(Item(host, host.Config, "toolStripConfigureMonitoringSettings").Enabled);
                host.Replay.ReplayStatusChanged(false);
                host.CanCtrl.Monitors.Item(ProtocolType.CAN).IsMonitoring = true;
                Assert.False(Item(host, host.Config, "toolStripConfigureMonitoringSettings").Enabled);
                host.CanCtrl.Monitors.Item(ProtocolType.CAN).IsMonitoring = false;

                // Deactivate All Replays must clear Active on the sample replay.
                host.Replay.Active = true;
                host.Click(host.Config, "toolStripDeactivateAllReplays");
                Assert.False(host.Replay.Active);
            }
        }

        [Fact]
        public void HardwareMenusAddMonitorLoggerAndFiltersAndHandleAllFilters()
        {
            using (Host host = new Host())
            {
                // Both hardware objects share the add items. Each one's HardwareType is the
                // protocol its new logging must carry.
                foreach (Hardware hardware in new[] { host.CanHw, host.LinHw })
                {
                    host.Click(hardware, "toolStripAddUnfilteredMonitor");
                    Assert.True(hardware.Monitor.ViewVisible);
                    Assert.False(Item(host, hardware, "toolStripAddUnfilteredMonitor").Enabled);
                    AddsLoggerOnOkOnly(host, hardware, "toolStripAddUnfilteredLogger", hardware.Loggings, hardware.HardwareType);
                    OpensFilterDialog(host, hardware, "toolStripAddFilter", hardware.Name + " :");
                }
                // The two hardware kinds get different menu classes, whose filter items carry the
                // m_ prefix. LIN hardware confirms Delete All with OK, CAN hardware with Yes.
                Assert.IsType<HardwareContextMenu>(host.Menu(host.CanHw));
                Assert.IsType<LINHardwareContextMenu>(host.Menu(host.LinHw));
                ActivatesAndDeletesAllFilters(host, host.CanHw, host.CanHw.MonitoringFilters, "m_toolStripActivateAllFilters", "m_toolStripDeleteAllFilters", DialogResultCode.Yes);
                ActivatesAndDeletesAllFilters(host, host.LinHw, host.LinHw.MonitoringFilters, "m_toolStripActivateAllFilters", "m_toolStripDeleteAllFilters", DialogResultCode.OK);
            }
        }

        [Fact]
        public void LinHardwareWithoutMonitoringSupportRefusesMonitorAndLogger()
        {
            using (Host host = new Host())
            {
                // With LIN monitoring turned off on the hardware, both add items must refuse: no
                // monitor view, no logging, and one MonitorChannelIsNotSupported message per
                // click, giving two.
                host.LinHw.LINMonitoringSupported = false;
                host.Click(host.LinHw, "toolStripAddUnfilteredMonitor");
                host.Click(host.LinHw, "toolStripAddUnfilteredLogger");
                Assert.False(host.LinHw.Monitor.ViewVisible);
                Assert.Empty(host.LinHw.Loggings);
                Assert.Equal(2, host.Messages.Count(m => m.Code == (int)CommonError.MonitorChannelIsNotSupported));
            }
        }

        [Fact]
        public void CanControllerMenuDoesItsJobs()
        {
            using (Host host = new Host())
            {
                Controller ctrl = host.CanCtrl;
                Assert.IsType<ControllerContextMenu>(host.Menu(ctrl));
                ControllerMenuDoesTheSharedJobs(host, ctrl, ProtocolType.CAN);

                // The sample controller already holds a replay, so the list is cleared to check
                // that Cancel adds none and OK adds exactly one, parented to the controller.
                ctrl.Replays.Clear();
                Form[] dialog = Expect<ReplayDialog>(DialogResult.Cancel);
                host.Click(ctrl, "toolStripAddReplay");
                // CAN_1 is the sample CAN controller's name, and it leads the dialog title.
                Assert.Equal("CAN_1 : Add Replay", dialog[0].Text);
                Assert.Empty(ctrl.Replays);
                Expect<ReplayDialog>(DialogResult.OK);
                host.Click(ctrl, "toolStripAddReplay");
                Assert.Same(ctrl, ((IBnReplay)Assert.Single(ctrl.Replays)).Parent);
                // Without a script engine on the configuration, the Add Replay item is hidden
                // rather than merely disabled.
                host.Config.BusNavigatorScriptEngine = null;
                Assert.False(Item(host, ctrl, "toolStripAddReplay").Available);

                // The database wizard is cancelled. Its Target must be the right-clicked
                // controller, and setting DatabasesAddable to false disables the item.
                UDDBWizard wizard = null;
                Host.OnDialog<UDDBWizard>(f => { wizard = f; f.DialogResult = DialogResult.Cancel; });
                host.Click(ctrl, "toolStripAddDatabase");
                Assert.Same(ctrl, wizard.Target);
                ctrl.DatabasesAddable = false;
                Assert.False(Item(host, ctrl, "toolStripAddDatabase").Enabled);
            }
        }

        [Fact]
        public void LinControllerMenuDoesItsJobs()
        {
            using (Host host = new Host())
            {
                Controller ctrl = host.LinCtrl;
                Assert.IsType<LINControllerContextMenu>(host.Menu(ctrl));
                ControllerMenuDoesTheSharedJobs(host, ctrl, ProtocolType.LIN);
            }
        }

        [Fact]
        public void LinControllerWithoutMonitoringSupportRefusesMonitorAndLogger()
        {
            using (Host host = new Host())
            {
                // This is the same refusal as for LIN hardware, but reached through the
                // controller, which reports CreateMonitoringLogging_LoggingErrorMessage instead.
                host.LinHw.LINMonitoringSupported = false;
                host.Click(host.LinCtrl, "toolStripAddUnfilteredMonitor");
                host.Click(host.LinCtrl, "toolStripAddUnfilteredLogger");
                Assert.False(host.LinCtrl.Monitors.Item(ProtocolType.LIN).ViewVisible);
                Assert.Empty(host.LinCtrl.Loggings);
                Assert.Equal(2, host.Messages.Count(m => m.Code == (int)CommonError.CreateMonitoringLogging_LoggingErrorMessage));
            }
        }

        [Fact]
        public void FilterMenuEditsRemovesAndAddsLoggerAndMonitor()
        {
            using (Host host = new Host())
            {
                // Filters on hardware, on a LIN controller and on the configuration share one
                // menu. The LIN controller gets a LIN filter, the others a CAN filter.
                foreach (IMonitoringFilterSupport owner in new IMonitoringFilterSupport[] { host.CanHw, host.LinCtrl, host.Config })
                {
                    IBnMonitoringFilter filter = owner.Filters.Add(owner == host.LinCtrl ? ProtocolType.LIN : ProtocolType.CAN);
                    // A fixed name makes the edit dialog title predictable: "Filter_1 : Edit
                    // Filter".
                    filter.Name = "Filter_1";
                    Form[] dialog = Expect<FilterSettingDialog>(DialogResult.Cancel);
                    host.Click(filter, "toolStripEditFilter");
                    Assert.Equal("Filter_1 : Edit Filter", dialog[0].Text);
                    AddsLoggerOnOkOnly(host, filter, "toolStripAddLogger", filter.Loggings, ((MonitoringFilter)filter).ProtocolType);
                    host.Click(filter, "toolStripAddMonitor");
                    Assert.True(filter.Monitor.ViewVisible);
                    Assert.False(Item(host, filter, "toolStripAddMonitor").Enabled);
                    // Removing the filter must take it out of its owner's collection. No step in
                    // any of the three passes may report a message.
                    host.Click(filter, "toolStripRemoveFilter");
                    Assert.DoesNotContain(filter, owner.Filters.Cast<IBnMonitoringFilter>());
                }
                Assert.Empty(host.Messages);
            }
        }

        [Fact]
        public void FilterMenuRefusesLoggerWhereLinMonitoringIsNotSupported()
        {
            using (Host host = new Host())
            {
                host.LinHw.LINMonitoringSupported = false;
                // With LIN monitoring off on the hardware, adding a logger to a LIN controller's
                // filter is refused with a single DsUiAddLoggerForLINNotSupported message.
                IBnMonitoringFilter filter = host.LinCtrl.MonitoringFilters.Add(ProtocolType.LIN);
                host.Click(filter, "toolStripAddLogger");
                Assert.Empty(filter.Loggings);
                Assert.Equal((int)CommonError.DsUiAddLoggerForLINNotSupported, Assert.Single(host.Messages).Code);
            }
        }

        [Fact]
        public void LoggerMenuStartsStopsActivatesEditsAndRemoves()
        {
            using (Host host = new Host())
            {
                // Before activation the sample logging cannot be started. A .csv path is accepted
                // where a .txt one is refused (see the next test), so a temp .csv name is set
                // first.
                Logging logging = host.Logging;
                Assert.False(Item(host, logging, "toolStripStartLogger").Enabled);
                logging.LogFilePath = Path.Combine(Path.GetTempPath(), "menu_tests.csv");
                host.Click(logging, "toolStripActivateLogger");
                Assert.True(logging.Enabled);
                Assert.True(Checked(host, logging, "toolStripActivateLogger"));
                // The start item toggles: clicking it again stops logging, and editing is disabled
                // while logging runs.
                host.Click(logging, "toolStripStartLogger");
                Assert.True(logging.IsLoggingRunning);
                Assert.False(Item(host, logging, "toolStripEditLogger").Enabled);
                host.Click(logging, "toolStripStartLogger");
                Assert.False(logging.IsLoggingRunning);
                // With monitoring unsupported on the configuration, the start item is disabled,
                // while the activate item still toggles Enabled off.
                host.Config.MonitoringSupported = false;
                Assert.False(Item(host, logging, "toolStripStartLogger").Enabled);
                host.Click(logging, "toolStripActivateLogger");
                Assert.False(logging.Enabled);

                Form[] dialog = Expect<CANLogging>(DialogResult.Cancel);
                host.Click(logging, "toolStripEditLogger");
                Assert.Equal("Logging_1 : Edit Logger", dialog[0].Text);
                // Remove empties the configuration's Loggings, so the sample logging belongs to
                // the configuration.
                host.Click(logging, "toolStripRemoveLogger");
                Assert.Empty(host.Config.Loggings);
                Assert.Empty(host.Messages);
            }
        }

        [Fact]
        public void LoggerMenuRefusesActivatingANonCsvFile()
        {
            using (Host host = new Host())
            {
                // A .txt path in the temp folder is refused with FileNameOrPathIsInvalid, and the
                // logging stays disabled.
                host.Logging.LogFilePath = Path.Combine(Path.GetTempPath(), "menu_tests.txt");
                host.Click(host.Logging, "toolStripActivateLogger");
                Assert.False(host.Logging.Enabled);
                Assert.Equal((int)CommonError.FileNameOrPathIsInvalid, Assert.Single(host.Messages).Code);
            }
        }

        [Fact]
        public void LoggerMenuOffersToMakeAReadOnlyLogFileWritable()
        {
            // A real temp file is made read-only, so starting the logger has to ask whether to
            // make it writable.
            string path = Path.GetTempFileName();
            using (Host host = new Host())
            {
                File.SetAttributes(path, FileAttributes.ReadOnly);
                host.Logging.LogFilePath = path;
                host.Logging.Enabled = true;
                // The answer decides: No leaves logging stopped, while Yes clears the read-only
                // attribute and starts logging. Both prompts use RemoveReadOnlyStaus, giving two
                // messages.
                host.Answer = DialogResultCode.No;
                host.Click(host.Logging, "toolStripStartLogger");
                Assert.False(host.Logging.IsLoggingRunning);
                host.Answer = DialogResultCode.Yes;
                host.Click(host.Logging, "toolStripStartLogger");
                Assert.True(host.Logging.IsLoggingRunning);
                Assert.False(new FileInfo(path).IsReadOnly);
                Assert.All(host.Messages, m => Assert.Equal((int)CommonError.RemoveReadOnlyStaus, m.Code));
                Assert.Equal(2, host.Messages.Count);
            }
            // Deleted only after the Host is disposed, once the read-only attribute has been
            // cleared.
            File.Delete(path);
        }

        [Fact]
        public void MonitorMenuStartsActivatesConfiguresAndRemoves()
        {
            using (Host host = new Host())
            {
                // Only the controller's monitor offers Activate, not the configuration's own CAN
                // monitor. Activate toggles SyncMonitoringWithParent.
                IBnMonitor monitor = host.CanCtrl.Monitors.Item(ProtocolType.CAN);
                Assert.False(Item(host, host.Config.Monitors.Item(ProtocolType.CAN), "toolStripMenuActivate").Available);
                Assert.True(Item(host, monitor, "toolStripMenuActivate").Available);
                host.Click(monitor, "toolStripMenuActivate");
                Assert.True(((IMonitorInternal)monitor).SyncMonitoringWithParent);
                host.Click(monitor, "toolStripMenuActivate");
                Assert.False(((IMonitorInternal)monitor).SyncMonitoringWithParent);

                Form[] dialog = Expect<MonitorConfigureMonitoringSettings>(DialogResult.Cancel);
                host.Click(monitor, "toolStripConfigureMonitoringSettings");
                // The title starts with the monitor's name, here "CAN_1 Monitor".
                Assert.Equal("CAN_1 Monitor : Edit Monitor", dialog[0].Text);

                // Start toggles IsMonitoring, and the settings item is disabled while monitoring
                // runs.
                host.Click(monitor, "toolStripStartMonitor");
                Assert.True(monitor.IsMonitoring);
                Assert.False(Item(host, monitor, "toolStripConfigureMonitoringSettings").Enabled);
                host.Click(monitor, "toolStripStartMonitor");
                Assert.False(monitor.IsMonitoring);
                // The view is made visible first. After removal, the controller can add an
                // unfiltered monitor again.
                monitor.ViewVisible = true;
                host.Click(monitor, "toolStripRemoveMonitor");
                Assert.True(Item(host, host.CanCtrl, "toolStripAddUnfilteredMonitor").Enabled);
            }
        }

        [Fact]
        public void ReplayMenuActivatesStartsEditsAndRemoves()
        {
            using (Host host = new Host())
            {
                Replay replay = host.Replay;
                // While offline, Activate is disabled; once the configuration is online it works.
                // Start stays disabled until the replay is active.
                Assert.False(Item(host, replay, "toolStripActivate").Enabled);
                host.Config.IsOnline = true;
                Assert.False(Item(host, replay, "toolStripStartReplay").Enabled);
                host.Click(replay, "toolStripActivate");
                Assert.True(replay.Active);
                // An active replay cannot be edited, and Start toggles IsReplayRunning.
                Assert.False(Item(host, replay, "toolStripEditReplay").Enabled);
                host.Click(replay, "toolStripStartReplay");
                Assert.True(replay.IsReplayRunning);
                host.Click(replay, "toolStripStartReplay");
                Assert.False(replay.IsReplayRunning);
                host.Click(replay, "toolStripActivate");
                Assert.False(replay.Active);

                // Edit is opened with a file path set. Remove must empty the CAN controller's
                // Replays, which hold the sample replay.
                replay.FilePath = Path.Combine(Path.GetTempPath(), "replay.csv");
                Form[] dialog = Expect<ReplayDialog>(DialogResult.Cancel);
                host.Click(replay, "toolStripEditReplay");
                Assert.Equal("Replay_1 : Edit Replay", dialog[0].Text);
                host.Click(replay, "toolStripRemoveReplay");
                Assert.Empty(host.CanCtrl.Replays);
            }
        }

        [Fact]
        public void MergerJoinsTwoMenusWithASeparatorAndNoneWhereOneIsMissing()
        {
            using (Host host = new Host())
            {
                // Builds a strip of plain menu items with the given texts.
                ContextMenuStrip Strip(params string[] names)
                {
                    ContextMenuStrip strip = new ContextMenuStrip();
                    strip.Items.AddRange(names.Select(n => new ToolStripMenuItem(n)).ToArray());
                    return strip;
                }
                // Renders a strip as comma-joined texts with "-" for a separator, e.g.
                // "A1,A2,-,B1".
                string Texts(ContextMenuStrip strip) => string.Join(",", strip.Items.Cast<ToolStripItem>().Select(i => i is ToolStripSeparator ? "-" : i.Text));

                // Both overloads put a separator between two present menus. When one side is null,
                // the result holds only the other side's items with no separator, e.g. null plus
                // B1 gives "B1".
                Assert.Equal("A1,A2,-,B1", Texts(ContextMenuStripMerger.Merge(Strip("A1", "A2"), Strip("B1"), true)));
                Assert.Equal("B1", Texts(ContextMenuStripMerger.Merge(null, Strip("B1"), true)));
                Assert.Equal("A1,-,B1,B2", Texts(ContextMenuStripMerger.Merge(host.Components, Strip("A1"), Strip("B1", "B2"), true)));
                Assert.Equal("A1", Texts(ContextMenuStripMerger.Merge(host.Components, Strip("A1"), null, true)));
            }
        }
    }
}
