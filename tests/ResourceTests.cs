/*
 * Checks that every menu and dialog shows text. This covers each context menu item for a wide set
 * of sample objects. For each dialog it covers the title and the buttons, labels, group boxes, tab
 * pages and grid column headers at any depth. Each failure names the type and control that lacks
 * text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;
using Xunit;

namespace torneTec.BusNavigator.BusContextMenuProvider.Tests
{
    public class ResourceTests
    {

        [Fact]
        public void EveryMenuAndDialogShowsATextOnEachItemAndButton()
        {
            using (Host host = new Host())
            {
                // Includes an array holding one message and a newly added configuration filter
                // alongside the sample objects.
                object[] items =
                {
                    host.Config, host.CanHw, host.LinHw, host.CanCtrl, host.LinCtrl, host.FlxCtrl, host.CanDb, host.Uddb, host.LinDb,
                    host.CanRx, host.LinRx, host.Dynamic, new IBnMessage[] { host.CanRx }, host.Config.MonitoringFilters.Add(ProtocolType.CAN),
                    host.Gateway, host.Logging, host.Config.Monitors.Item(ProtocolType.CAN), host.Replay,
                };
                foreach (object item in items)
                {
                    ContextMenuStrip menu = host.Menu(item);
                    Assert.NotEmpty(menu.Items.OfType<ToolStripMenuItem>());
                    // Only ToolStripMenuItem entries are checked, so separators cannot fail. The
                    // message names the menu type and item.
                    Assert.All(menu.Items.OfType<ToolStripMenuItem>(), i => Assert.False(string.IsNullOrEmpty(i.Text), menu.GetType().Name + "." + i.Name));
                }

                // The dialogs are built but never shown, so their constructors alone must set
                // every text. Each is disposed after checking, and the FlexRay dialog's out value
                // is not used.
                Form[] dialogs =
                {
                    new CANLogging(host.Logging), new ReplayDialog(host.Replay), new ConfigureMonitoringSettings(host.Config),
                    new MonitorConfigureMonitoringSettings(host.Config.Monitors.Item(ProtocolType.CAN).HostMonitoringOptions),
                    new FilterSettingDialog(host.CanCtrl, DialogMode.Add),
                    new FlexRayFilterSettingDialog(host.FlxCtrl, ProtocolType.FLEXRAY, DialogMode.Add, out bool canAdd),
                };
                foreach (Form dialog in dialogs)
                {
                    Assert.False(string.IsNullOrEmpty(dialog.Text));
                    Assert.All(Host.Descendants(dialog).Where(c => c is ButtonBase || c is Label || c is GroupBox || c is TabPage),
                        c => Assert.False(string.IsNullOrEmpty(c.Text), dialog.GetType().Name + "." + c.Name));
                    // Grid columns are not controls, so their header texts are checked separately.
                    Assert.All(Host.Descendants(dialog).OfType<DataGridView>().SelectMany(g => g.Columns.Cast<DataGridViewColumn>()),
                        c => Assert.False(string.IsNullOrEmpty(c.HeaderText), dialog.GetType().Name + "." + c.Name));
                    dialog.Dispose();
                }
            }
        }
    }
}
