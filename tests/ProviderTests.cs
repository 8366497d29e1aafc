/*
 * Checks two things about the provider itself. Constructing it must set six distinct, non-zero
 * window message ids in MonitoringAnimationNotifications. The configuration menu must also offer
 * CAN or LIN items only for the hardware the configuration contains.
 */
using System.Linq;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.BusConfigurationDocument;
using Xunit;

namespace torneTec.BusNavigator.BusContextMenuProvider.Tests
{
    public class ProviderTests
    {
        [Fact]
        public void CreatingTheProviderRegistersItsSixWindowMessages()
        {
            // Only the constructor's effect on those static fields is checked; the instance itself
            // is not kept.
            new BusContextMenuProvider();
            uint[] ids =
            {
                MonitoringAnimationNotifications.m_msgAnimationStarted, MonitoringAnimationNotifications.m_msgAnimationStopped,
                MonitoringAnimationNotifications.m_msgCANMonitoringStarted, MonitoringAnimationNotifications.m_msgCANMonitoringStopped,
                MonitoringAnimationNotifications.m_msgLINMonitoringStarted, MonitoringAnimationNotifications.m_msgLINMonitoringStopped,
            };
            // Zero is a uint field's default value, so none of the ids may be zero. Six distinct
            // values mean no two messages share an id.
            Assert.DoesNotContain(0u, ids);
            Assert.Equal(6, ids.Distinct().Count());
        }

        [Fact]
        public void ConfigurationMenuShowsTheItemsOfTheHardwarePresent()
        {
            // A fresh configuration with only CAN hardware is used instead of the sample one, so
            // CAN items are available and LIN items are not.
            BusConfiguration config = new BusConfiguration("Config");
            ((Processor)config.MasterProcessor).AddHardware(BusType.CAN, "CAN_HW");
            using (Host host = new Host())
            {
                var menu = host.Menu(config);
                Assert.IsType<ConfigurationContextMenu>(menu);
                Assert.True(Host.Item(menu, "toolStripAddCANFilter").Available);
                Assert.True(Host.Item(menu, "toolStripAddUnfilteredCANMonitor").Available);
                Assert.False(Host.Item(menu, "toolStripAddLINFilter").Available);
                Assert.False(Host.Item(menu, "toolStripAddUnfilteredLINLogger").Available);
            }
        }
    }
}
