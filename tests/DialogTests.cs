/*
 * Drives the modal dialogs through the Host test double. Each test first registers a handler with
 * Host.OnDialog that fills fields and presses buttons when the form shows. It then opens the
 * dialog with a provider double-click or a menu item, and afterwards checks the object model,
 * host.Messages and host.Config.UpdateCount. The handler must be registered before the action that
 * opens the dialog, because its assertions run only while the dialog is shown. Empty files in a
 * shared temp folder give the path checks real existing files, a non-log file and missing paths.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;
using Xunit;

namespace torneTec.BusNavigator.BusContextMenuProvider.Tests
{
    /// <summary>The logger, replay and monitoring-settings dialogs, opened by double-click or from the menus.</summary>
    public class DialogTests
    {
        /// <summary>
        /// Created under the system temp folder; CreateDirectory returns the existing directory
        /// when it is already there, so repeated runs reuse the same folder.
        /// </summary>
        private static readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "DialogTests")).FullName;
        /// <summary>
        /// Must stay below Folder, because static field initialisers run in textual order; above
        /// it, Touch would combine with a null folder and Path.Combine would throw.
        /// </summary>
        private static readonly string CsvFile = Touch("log.csv");

        /// <summary>The files the cases name: log.csv, notes.txt (exists, not a log) in Folder; missing/ and none.csv do not exist.</summary>
        static DialogTests() => Touch("notes.txt");

        /// <summary>
        /// Creates the named file in Folder, or truncates it if it exists, and returns its full
        /// path; the tests rely only on the file existing, never on its content.
        /// </summary>
        private static string Touch(string name)
        {
            string path = Path.Combine(Folder, name);
            File.WriteAllText(path, "");
            return path;
        }

        /// <summary>
        /// Sets a named control's text the way typing would, so the dialog's own OK handling sees
        /// it exactly as user input.
        /// </summary>
        private static void Set(Form form, string name, string text) => Host.Find<Control>(form, name).Text = text;

        /// <summary>Presses OK on a dialog that must refuse it with the code, then Cancel.</summary>
        private static void Refused(Host host, Form form, string ok, int code)
        {
            // Presses OK on a form that must reject the input, so the press must neither close it
            // nor write anything.
            Host.Press(form, ok);
            // An accepted OK would close the modal form, so Visible still being true is the sign
            // of refusal.
            Assert.True(form.Visible, "the dialog stays open");
            // Compares the whole message list, so the refusal must raise exactly one message with
            // this code; a second message or another code fails the case.
            Assert.Equal(new[] { code }, host.Messages.Select(m => m.Code));
            // Cancel closes the dialog so the call that opened it can return; callers then check
            // that none of the typed values reached the model.
            Host.Press(form, "btnCancel");
        }

        /// <summary>
        /// The first opening carries the add title, and Cancel must discard the edited name and
        /// duration. The second opening edits the existing logger and OK must write every field
        /// back, counting one configuration update for the two openings together.
        /// </summary>
        [Fact]
        public void DoubleClickOnLoggingShowsItCancelKeepsItAndOkWritesIt()
        {
            using (Host host = new Host())
            {
                Host.OnDialog<CANLogging>(form =>
                {
                    Assert.Equal("Config : Add Unfiltered CAN Logger", form.Text);
                    Set(form, "txtLoggerName", "Trace");
                    Set(form, "txtDuration", "5");
                    Host.Press(form, "btnCancel");
                });
                // HandleDoubleClick returns true when it handled the node by showing a dialog.
                Assert.True(host.Provider.HandleDoubleClick(host.Logging));
                Assert.Equal("Logging_1", ((ILoggingInternal)host.Logging).Name);
                Assert.Equal(60, host.Logging.Duration);

                // With an existing log file and overwrite mode set, the next opening is expected
                // to carry the edit title and show these values prefilled, including the Overwrite
                // radio button.
                host.Logging.LogFilePath = CsvFile;
                host.Logging.OverwriteEnabled = true;
                string newFile = Path.Combine(Folder, "trace.csv");
                Host.OnDialog<CANLogging>(form =>
                {
                    Assert.Equal("Logging_1 : Edit Logger", form.Text);
                    Assert.Equal(new[] { "Logging_1", CsvFile, "60" }, new[] { "txtLoggerName", "txtLogFileName", "txtDuration" }.Select(n => Host.Find<Control>(form, n).Text));
                    Assert.True(Host.Find<RadioButton>(form, "rdbtnOverwrite").Checked);
                    // Padded with spaces on purpose; the stored name is expected back as Trace, so
                    // the dialog trims the name before saving it.
                    Set(form, "txtLoggerName", " Trace ");
                    Set(form, "txtLogFileName", newFile);
                    Set(form, "txtDuration", "120");
                    // Checking active logging is expected to set Enabled while ContinousLogging
                    // stays false.
                    Host.Find<CheckBox>(form, "chkBoxActiveLogging").Checked = true;
                    // Choosing Append is expected to clear OverwriteEnabled, which was true before
                    // the dialog opened.
                    Host.Find<RadioButton>(form, "rdbtnAppend").Checked = true;
                    Host.Press(form, "btnOK");
                });
                host.Provider.HandleDoubleClick(host.Logging);
                Assert.Equal("Trace", ((ILoggingInternal)host.Logging).Name);
                Assert.Equal(newFile, host.Logging.LogFilePath);
                Assert.Equal(120, host.Logging.Duration);
                Assert.True(host.Logging.Enabled);
                Assert.False(host.Logging.ContinousLogging);
                Assert.False(host.Logging.OverwriteEnabled);
                // Only the OK in the second opening counts: the cancelled first opening must not
                // have added an update.
                Assert.Equal(1, host.Config.UpdateCount);
                Assert.Empty(host.Messages);
            }
        }

        /// <summary>
        /// Each row puts one wrong value into a single field and names the message code the refusal
        /// must raise. The logging_2 row differs from a plain clash only in its lower-case first
        /// letter.
        /// </summary>
        [Theory]
        [InlineData("txtLoggerName", "", 1149)]
        [InlineData("txtLoggerName", "logging_2", 1149)]
        [InlineData("txtLogFileName", "", 1106)]
        [InlineData("txtLogFileName", "missing/x.csv", 1106)]
        [InlineData("txtLogFileName", "notes.txt", 1106)]
        [InlineData("txtDuration", "0", 1109)]
        public void LoggingDialogRefusesAMistake(string field, string text, int code)
        {
            using (Host host = new Host())
            {
                // A second logger in the configuration gives the name rows something to clash
                // with; the logging_2 row expects the same refusal code as an empty name.
                host.Config.Loggings.Add(ProtocolType.LIN);
                host.Logging.LogFilePath = CsvFile;
                Host.OnDialog<CANLogging>(form =>
                {
                    // File rows become absolute paths under Folder so missing/ and notes.txt hit
                    // the prepared locations. An empty text stays empty, because
                    // Path.Combine(Folder, "") would yield the folder path instead of an empty
                    // field.
                    Set(form, field, field == "txtLogFileName" && text != "" ? Path.Combine(Folder, text) : text);
                    Refused(host, form, "btnOK", code);
                });
                host.Provider.HandleDoubleClick(host.Logging);
                // After the refusal and Cancel, the logger must keep its name, file and duration.
                Assert.Equal("Logging_1", ((ILoggingInternal)host.Logging).Name);
                Assert.Equal(CsvFile, host.Logging.LogFilePath);
                Assert.Equal(60, host.Logging.Duration);
            }
        }

        [Fact]
        public void ControllerLoggerIsAddedUnderItsPrefilledName()
        {
            using (Host host = new Host())
            {
                Host.OnDialog<CANLogging>(form =>
                {
                    Set(form, "txtLogFileName", CsvFile);
                    Host.Press(form, "btnOK");
                    // A refused OK would leave the dialog open; pressing Cancel then lets the menu
                    // click return, so the assertions below fail instead of the test hanging.
                    if (form.Visible)
                        Host.Press(form, "btnCancel");
                });
                // Clicks the named item in the controller's context menu, which opens the logger
                // dialog handled above.
                host.Click(host.CanCtrl, "toolStripAddUnfilteredLogger");
                Assert.Empty(host.Messages);
                // Only the file was filled in, so the added logger keeps the dialog's prefilled
                // name, expected to be Logging_2. It must also be the controller's only logger.
                Assert.Equal("Logging_2", ((ILoggingInternal)Assert.Single(host.CanCtrl.Loggings)).Name);
            }
        }

        [Fact]
        public void ControllerMenuAddsAReplayOnlyOnOkAndDoubleClickEditsIt()
        {
            using (Host host = new Host())
            {
                host.Config.IsOnline = true;
                Host.OnDialog<ReplayDialog>(form =>
                {
                    Assert.Equal("CAN_1 : Add Replay", form.Text);
                    Host.Press(form, "btnCancel");
                });
                host.Click(host.CanCtrl, "toolStripAddReplay");
                // Cancel adds nothing: the controller still holds just its one existing replay.
                Assert.Single(host.CanCtrl.Replays);

                Host.OnDialog<ReplayDialog>(form =>
                {
                    Set(form, "txtReplayName", "Drive");
                    Set(form, "txtLogFile", CsvFile);
                    Host.Find<RadioButton>(form, "rdbtnPasses").Checked = true;
                    Set(form, "txtPasses", "3");
                    Host.Find<CheckBox>(form, "chkActivate").Checked = true;
                    Host.Find<CheckBox>(form, "chkBoxStartMonitoringOnRplyStart").Checked = true;
                    Host.Press(form, "btnOK");
                });
                host.Click(host.CanCtrl, "toolStripAddReplay");
                Assert.Empty(host.Messages);
                // The replay accepted with OK is expected to be appended at the end of the
                // controller's list.
                Replay added = host.CanCtrl.Replays.Cast<Replay>().Last();
                Assert.Equal(new object[] { "Drive", CsvFile, RepeatType.RepeatPasses, 3, true, true },
                    new object[] { added.Name, added.FilePath, added.RepeatType, added.NumberOfPasses, added.Active, added.StartMonitoringOnReplay });

                // A file path on the existing replay lets the edit dialog prefill the log file
                // box, checked just below.
                host.Replay.FilePath = CsvFile;
                Host.OnDialog<ReplayDialog>(form =>
                {
                    Assert.Equal("Replay_1 : Edit Replay", form.Text);
                    Assert.Equal(CsvFile, Host.Find<Control>(form, "txtLogFile").Text);
                    Set(form, "txtReplayName", " Night run ");
                    // The trailing space must be trimmed, so the stored path is again CsvFile.
                    Set(form, "txtLogFile", CsvFile + " ");
                    Host.Find<RadioButton>(form, "rdbtnInterval").Checked = true;
                    // With the interval mode selected, 2.5 is expected to land in Duration as the
                    // double 2.5.
                    Set(form, "txtInterval", "2.5");
                    Host.Press(form, "btnOK");
                });
                Assert.True(host.Provider.HandleDoubleClick(host.Replay));
                // UpdateCount ends at 1 across both the add and the edit.
                Assert.Equal(new object[] { "Night run", CsvFile, RepeatType.RepeatInterval, 2.5, 1 },
                    new object[] { host.Replay.Name, host.Replay.FilePath, host.Replay.RepeatType, host.Replay.Duration, host.Config.UpdateCount });
            }
        }

        /// <summary>
        /// Each row breaks one field and names the expected refusal code. The other row clashes
        /// with the replay named Other added below and differs only in case.
        /// </summary>
        [Theory]
        [InlineData("txtReplayName", "", 1160)]
        [InlineData("txtReplayName", "other", 1160)]
        [InlineData("txtLogFile", "", 1161)]
        [InlineData("txtLogFile", "notes.txt", 1161)]
        [InlineData("txtLogFile", "none.csv", 1161)]
        [InlineData("txtPasses", "0", 1162)]
        [InlineData("txtInterval", "0.0", 1162)]
        public void ReplayDialogRefusesAMistake(string field, string text, int code)
        {
            using (Host host = new Host())
            {
                host.CanCtrl.Replays.Add(new Replay { Name = "Other" });
                host.Replay.FilePath = CsvFile;
                // Starts in passes mode, so the rows other than the interval row validate the
                // passes box.
                host.Replay.RepeatType = RepeatType.RepeatPasses;
                Host.OnDialog<ReplayDialog>(form =>
                {
                    // Selects the repeat mode the field belongs to; otherwise a value typed into
                    // the unselected box would not be checked.
                    Host.Find<RadioButton>(form, field == "txtInterval" ? "rdbtnInterval" : "rdbtnPasses").Checked = true;
                    // The same path handling as in the logging theory: only non-empty file names
                    // are made absolute under Folder.
                    Set(form, field, field == "txtLogFile" && text != "" ? Path.Combine(Folder, text) : text);
                    Refused(host, form, "btnOK", code);
                });
                host.Provider.HandleDoubleClick(host.Replay);
                // After refusal and Cancel, the replay must be unchanged and IsEditing false again
                // once the dialog has closed.
                Assert.Equal(new object[] { "Replay_1", CsvFile, RepeatType.RepeatPasses, 1, 1.0, false },
                    new object[] { host.Replay.Name, host.Replay.FilePath, host.Replay.RepeatType, host.Replay.NumberOfPasses, host.Replay.Duration, host.Replay.IsEditing });
            }
        }

        [Fact]
        public void ConfigurationMenuConfiguresCanAndLinMonitoring()
        {
            using (Host host = new Host())
            {
                RTMonitoringOptions can = (RTMonitoringOptions)host.Config.RTMonitoringOptionsList.Item(ProtocolType.CAN);
                RTMonitoringOptions lin = (RTMonitoringOptions)host.Config.RTMonitoringOptionsList.Item(ProtocolType.LIN);
                // LIN is switched to a time buffer of 2, so its spin box shows the time value
                // while CAN shows its 1000 size value.
                lin.RingBufferType = RingBufferType.bRingBufferTypeTime;
                lin.RingBufferTime = 2;
                Host.OnDialog<ConfigureMonitoringSettings>(form =>
                {
                    Assert.Equal("Config : Configure Monitoring Settings", form.Text);
                    Assert.Equal(2, Host.Find<TabControl>(form, "tabControlMonitoringSettings").TabPages.Count);
                    // Each spin box shows the value of its protocol's selected buffer type: size
                    // for CAN, time for LIN.
                    Assert.Equal(1000m, Host.Find<NumericUpDown>(form, "spinValueCAN").Value);
                    Assert.Equal(2m, Host.Find<NumericUpDown>(form, "spinValueLIN").Value);
                    Host.Find<CheckBox>(form, "chkboxCANSynchToGlobalTime").Checked = true;
                    Host.Find<NumericUpDown>(form, "spinValueCAN").Value = 5000;
                    Host.Find<NumericUpDown>(form, "spinValueLIN").Value = 2.5m;
                    Host.Press(form, "btnOk");
                });
                ToolStripItem item = Host.Item(host.Menu(host.Config), "toolStripConfigureMonitoringSettings");
                // The item must be both shown and enabled before it is clicked, since PerformClick
                // on a disabled item does nothing.
                Assert.True(item.Available && item.Enabled);
                item.PerformClick();
                // Only the CAN sync box was checked, yet both CAN and LIN are expected to end up
                // synchronised. Each options object commits exactly once, and each keeps its own
                // buffer type.
                Assert.Equal(new object[] { RingBufferType.bRingBufferTypeSize, 5000.0, true, 1 },
                    new object[] { can.RingBufferType, can.RingBufferSize, can.SynchronizeWithGlobalTime, can.CommitCount });
                Assert.Equal(new object[] { RingBufferType.bRingBufferTypeTime, 2.5, true, 1 },
                    new object[] { lin.RingBufferType, lin.RingBufferTime, lin.SynchronizeWithGlobalTime, lin.CommitCount });
            }
        }

        [Fact]
        public void MonitoringSettingsShowOnlyTabsWithOptionsAndRevertAnOutOfRangeValue()
        {
            using (Host host = new Host())
            {
                // With the LIN options removed, only the CAN tab is expected to remain in the
                // dialog.
                host.Config.RTMonitoringOptionsList.Remove(ProtocolType.LIN);
                Host.OnDialog<ConfigureMonitoringSettings>(form =>
                {
                    Assert.Equal(new[] { "canMonitoringSettingsTab" }, Host.Find<TabControl>(form, "tabControlMonitoringSettings").TabPages.Cast<TabPage>().Select(p => p.Name));
                    NumericUpDown spin = Host.Find<NumericUpDown>(form, "spinValueCAN");
                    // The text is typed rather than assigned to Value, so it is validated only
                    // when focus leaves the box. Selecting the box and then another control
                    // triggers that, and the out-of-range entry is expected to fall back to 1000.
                    spin.Text = "60000";
                    spin.Select();
                    Host.Find<Control>(form, "rdbtnCANTimeBuffer").Select();
                    Assert.Equal(1000m, spin.Value);
                    Host.Press(form, "btnOk");
                });
                host.Click(host.Config, "toolStripConfigureMonitoringSettings");
                // OK then saves the reverted 1000, not the typed 60000.
                Assert.Equal(1000, host.Config.RTMonitoringOptionsList.Item(ProtocolType.CAN).RingBufferSize);
            }
        }

        [Fact]
        public void DoubleClickOnMonitorEditsItsSettingsAndName()
        {
            using (Host host = new Host())
            {
                IBnMonitor monitor = host.Config.Monitors.Item(ProtocolType.CAN);
                Host.OnDialog<MonitorConfigureMonitoringSettings>(form =>
                {
                    Assert.Equal("CAN Monitor 1 : Edit Monitor", form.Text);
                    Assert.Equal("CAN Monitor 1", Host.Find<Control>(form, "txtMonitorName").Text);
                    // The monitor starts with a size buffer of 1000, shown in the dialog's custom
                    // spin control.
                    Assert.Equal(1000, Host.Find<CustomSpinControl>(form, "spinValue").CurrentValue);
                    Set(form, "txtMonitorName", "Bus view");
                    // Continuous mode changes RingBufferMode, while the buffer type stays size and
                    // takes the new 500.
                    Host.Find<RadioButton>(form, "rdbtnContinuousBufferMode").Checked = true;
                    Host.Find<CustomSpinControl>(form, "spinValue").CurrentValue = 500;
                    Host.Press(form, "btnOk");
                });
                host.Provider.HandleDoubleClick(monitor);
                IBnHostMonitoringOptions options = monitor.HostMonitoringOptions;
                Assert.Equal(new object[] { "Bus view", RingBufferMode.Continuous, RingBufferType.bRingBufferTypeSize, 500.0 },
                    new object[] { monitor.Name, options.RingBufferMode, options.RingBufferType, options.RingBufferSize });
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData("LIN Monitor 2")]
        public void MonitorDialogRefusesABadName(string name)
        {
            using (Host host = new Host())
            {
                IBnMonitor monitor = host.Config.Monitors.Item(ProtocolType.CAN);
                Host.OnDialog<MonitorConfigureMonitoringSettings>(form =>
                {
                    // The rows try an empty name and the name LIN Monitor 2; both are expected to
                    // be refused with one code.
                    Set(form, "txtMonitorName", name);
                    Host.Find<CustomSpinControl>(form, "spinValue").CurrentValue = 500;
                    Refused(host, form, "btnOk", 1148);
                });
                host.Provider.HandleDoubleClick(monitor);
                // UpdateCount 0 proves the refused dialog committed nothing, not even the 500
                // typed into the spin control.
                Assert.Equal(new object[] { "CAN Monitor 1", 1000.0, 0 }, new object[] { monitor.Name, monitor.HostMonitoringOptions.RingBufferSize, host.Config.UpdateCount });
            }
        }

        [Fact]
        public void MonitorDialogKeepsEachBufferTypesValueUntilOkAndCancelLeavesTheSettings()
        {
            using (Host host = new Host())
            {
                IBnHostMonitoringOptions options = host.Config.Monitors.Item(ProtocolType.CAN).HostMonitoringOptions;
                // Captured inside the handler, because the dialog's state can only be read while
                // the form is shown.
                double shownAgain = 0;
                Host.OnDialog<MonitorConfigureMonitoringSettings>(form =>
                {
                    CustomSpinControl spin = Host.Find<CustomSpinControl>(form, "spinValue");
                    // Switching to time and back to record size must bring back 500, so the dialog
                    // keeps a separate value for each buffer type until OK.
                    spin.CurrentValue = 500;
                    Host.Find<RadioButton>(form, "rdbtnTimeBuffer").Checked = true;
                    Host.Find<RadioButton>(form, "rdbtnRecordSizeBuffer").Checked = true;
                    shownAgain = spin.CurrentValue;
                    Host.Find<RadioButton>(form, "rdbtnTimeBuffer").Checked = true;
                    // Cancel must leave the stored options as before: a size buffer of 1000.
                    Host.Press(form, "btnCancel");
                });
                host.Click(host.Config.Monitors.Item(ProtocolType.CAN), "toolStripConfigureMonitoringSettings");
                Assert.Equal(500, shownAgain);
                Assert.Equal(new object[] { RingBufferType.bRingBufferTypeSize, 1000.0 }, new object[] { options.RingBufferType, options.RingBufferSize });
            }
        }

        [Fact]
        public void LinSyncWithGlobalTimeLeavesTheDisabledCanSettingWhileCanMonitoringRuns()
        {
            using (Host host = new Host())
            {
                // This is a static flag shared by every test, so the finally block must reset it,
                // or later tests would see CAN monitoring as running.
                MonitoringAnimationNotifications.m_bCANMonitoringRunning = true;
                try
                {
                    Host.OnDialog<ConfigureMonitoringSettings>(form =>
                    {
                        // While CAN monitoring runs, the CAN sync checkbox is disabled.
                        Assert.False(Host.Find<CheckBox>(form, "chkboxCANSynchToGlobalTime").Enabled);
                        Host.Find<CheckBox>(form, "chkboxLINSynchToGlobalTime").Checked = true;
                        Host.Press(form, "btnOk");
                    });
                    host.Click(host.Config, "toolStripConfigureMonitoringSettings");
                }
                finally
                {
                    MonitoringAnimationNotifications.m_bCANMonitoringRunning = false;
                }
                // Unlike the earlier case, checking only the LIN box must leave CAN unsynchronised
                // while its checkbox is disabled.
                Assert.False(host.Config.RTMonitoringOptionsList.Item(ProtocolType.CAN).SynchronizeWithGlobalTime);
                Assert.True(host.Config.RTMonitoringOptionsList.Item(ProtocolType.LIN).SynchronizeWithGlobalTime);
            }
        }

        [Fact]
        public void DoubleClickOpensNoDialogWhileLoggingReplayingOrMonitoring()
        {
            using (Host host = new Host())
            {
                // An active replay is added beside host.Replay so that a double-click on a replay
                // is tried in both states: one marked running and one marked active.
                Replay active = new Replay { Name = "Active", Active = true };
                host.CanCtrl.Replays.Add(active);
                host.Replay.ReplayStatusChanged(true);
                ((Logging)host.Logging).IsLoggingRunning = true;
                Monitor monitor = (Monitor)host.Config.Monitors.Item(ProtocolType.CAN);
                monitor.IsMonitoring = true;
                bool opened = false;
                // A Windows Forms timer ticks only while a message loop runs, as a modal
                // ShowDialog does. A dialog opened by mistake therefore sets opened and is closed,
                // instead of blocking the test.
                Timer guard = new Timer { Interval = 50 };
                guard.Tick += (s, e) =>
                {
                    // ToList takes a snapshot first, because closing forms changes
                    // Application.OpenForms during the loop.
                    foreach (Form form in Application.OpenForms.OfType<Form>().Where(f => f.Modal).ToList())
                    {
                        opened = true;
                        form.Close();
                    }
                };
                guard.Start();
                try
                {
                    // Each double-click must return false while its logger, replay or monitor is
                    // busy.
                    Assert.False(host.Provider.HandleDoubleClick(host.Logging));
                    Assert.False(host.Provider.HandleDoubleClick(host.Replay));
                    Assert.False(host.Provider.HandleDoubleClick(active));
                    Assert.False(host.Provider.HandleDoubleClick(monitor));
                }
                finally
                {
                    // Disposing stops the timer before the next test; IsMonitoring is reset in the
                    // same finally block.
                    guard.Dispose();
                    monitor.IsMonitoring = false;
                }
                Assert.False(opened);
            }
        }
    }
}
