/*
 * Tests the context menus of databases, messages, dynamic messages and gateways. Each test builds
 * a Host, gets a menu from host.Menu for one object or a selection, and checks the Enabled,
 * Checked or Available state of named items. It then clicks an item with PerformClick or
 * host.Click and asserts on the object model and on the ErrorMessage list in host.Messages. Menus
 * are fetched again after each change, so every check reads a freshly built menu. Two helpers
 * handle the dialogs: Wizard records which UDDBWizard flow was opened and cancels it, and Export
 * answers the save dialog and reads back the written XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Internal;
using Xunit;

namespace torneTec.BusNavigator.BusContextMenuProvider.Tests
{
    public class DatabaseMessageMenuTests
    {
        /// <summary>Clicks the item and returns the flow and target of the UDDBWizard it opened (answered with Cancel).</summary>
        private static string Wizard(Host host, object item, string name)
        {
            string opened = null;
            Host.OnDialog<UDDBWizard>(w => { opened = w.Flow + ":" + w.Target; w.DialogResult = DialogResult.Cancel; });
            host.Click(item, name);
            return opened;
        }

        /// <summary>Clicks Export of the database's menu and saves to a new file through Mono's SaveFileDialog (a Form).</summary>
        private static XElement Export(Host host, object database, string name)
        {
            // A GUID file name under the temp folder keeps runs from colliding, and the file does
            // not exist before the export writes it.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            Host.OnDialog<Form>(dialog =>
            {
                Control[] all = Host.Descendants(dialog).ToArray();
                // Single throws unless exactly one editable (DropDown) combo box is found, so a
                // change to the dialog's layout fails here instead of saving to the wrong place.
                all.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                // Replace drops the mnemonic '&', so a button labelled "&Save" still matches.
                all.OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
            });
            host.Click(database, name);
            // XElement.Load throws when the export wrote nothing, which fails the test. The
            // finally block removes the file either way.
            try { return XElement.Load(path); }
            finally { File.Delete(path); }
        }


        [Fact]
        public void DatabaseMenuActivatesExportsAndOpensTheTXStatusView()
        {
            using (Host host = new Host())
            {
                // Starting inactive makes the activate item unchecked, so the click below has a
                // visible effect. The menu is rebuilt before checking Checked.
                host.CanDb.Active = false;
                ContextMenuStrip menu = host.Menu(host.CanDb);
                Assert.IsType<DatabaseContextMenu>(menu);
                Assert.True(Host.Item(menu, "m_toolStripActivateDatabase").Enabled);
                Assert.False(((ToolStripMenuItem)Host.Item(menu, "m_toolStripActivateDatabase")).Checked);
                Host.Item(menu, "m_toolStripActivateDatabase").PerformClick();
                Assert.True(host.CanDb.Active);
                Assert.True(((ToolStripMenuItem)Host.Item(host.Menu(host.CanDb), "m_toolStripActivateDatabase")).Checked);
                // With Activatable false the item is disabled, even though the database is already
                // active.
                host.CanDb.Activatable = false;
                Assert.False(Host.Item(host.Menu(host.CanDb), "m_toolStripActivateDatabase").Enabled);

                host.Click(host.CanDb, "m_toolStripTXStatusLayout");
                Assert.True(host.CanDb.TXStatusViewVisible);

                XElement xml = Export(host, host.CanDb, "toolStripExportDatabaseMenuItem");
                // The export must list exactly these three messages in this order. An empty
                // host.Messages shows that none of the steps above reported an error.
                Assert.Equal(new[] { "CanRx", "CanTx", "CanRxTx" }, xml.Elements("Message").Select(m => (string)m.Attribute("Name")));
                Assert.Empty(host.Messages);
            }
        }

        [Fact]
        public void TXStatusLayoutThatCannotOpenShowsTheInformation()
        {
            using (Host host = new Host())
            {
                // With no layout files, the TX status view stays closed and one message is
                // reported. Its single parameter only has to contain the database name.
                host.Config.LayoutGenerator.LayoutFilesFound = false;
                host.Click(host.CanDb, "m_toolStripTXStatusLayout");
                Assert.False(host.CanDb.TXStatusViewVisible);
                ErrorMessage message = host.Messages.Single();
                Assert.Equal((int)CommonError.Err_Database_TX_Status_Attribute_not_Defined_Msg_Send_On_ON_Change, message.Code);
                Assert.Contains("CanDb", message.Parameters.Single());
            }
        }

        [Fact]
        public void AddMessageOpensTheWizardOrNamesTheDatabase()
        {
            using (Host host = new Host())
            {
                // Both a normal database and the Uddb open the same AddMessage flow, each
                // targeting itself.
                Assert.Equal("AddMessage:CanDb", Wizard(host, host.CanDb, "toolStripAddMessage"));
                Assert.Equal("AddMessage:Uddb", Wizard(host, host.Uddb, "toolStripAddMessage"));
                Assert.Empty(host.Messages);

                // When messages cannot be added, no wizard opens and each click reports an Error.
                // The codes arrive in click order (NoTX_RXOperationPossible for CanDb,
                // EUddbOffline for Uddb), each naming its database.
                host.CanDb.MessagesAddable = false;
                host.Uddb.MessagesAddable = false;
                host.Click(host.CanDb, "toolStripAddMessage");
                host.Click(host.Uddb, "toolStripAddMessage");
                Assert.Equal(new[] { (int)CommonError.NoTX_RXOperationPossible, (int)CommonError.EUddbOffline }, host.Messages.Select(m => m.Code));
                Assert.All(host.Messages, m => Assert.Equal(Severity.Error, m.Severity));
                Assert.Equal(new[] { "CanDb", "Uddb" }, host.Messages.Select(m => m.Parameters.Single()));
            }
        }

        [Fact]
        public void UDDBMenuTogglesActivationUpdatesExportsAndDeletes()
        {
            using (Host host = new Host())
            {
                host.CanDb.Active = false;
                ContextMenuStrip menu = host.Menu(host.Uddb);
                Assert.IsType<UDDBContextMenu>(menu);
                // The UDDB's activate item stays disabled while CanDb is inactive and becomes
                // usable once CanDb is active again.
                Assert.False(Host.Item(menu, "toolStripActivateDatabase").Enabled);
                host.CanDb.Active = true;
                host.Click(host.Uddb, "toolStripActivateDatabase");
                Assert.True(host.Uddb.Active);
                menu = host.Menu(host.Uddb);
                Assert.True(((ToolStripMenuItem)Host.Item(menu, "toolStripActivateDatabase")).Checked);
                // While the Uddb is active, the update item is disabled. The second click of the
                // activate item toggles the Uddb off, and only then is the update wizard opened.
                Assert.False(Host.Item(menu, "toolStripUpdateDatabase").Enabled);
                Host.Item(menu, "toolStripActivateDatabase").PerformClick();
                Assert.False(host.Uddb.Active);

                Assert.Equal("UpdateDatabase:Uddb", Wizard(host, host.Uddb, "toolStripUpdateDatabase"));
                XElement xml = Export(host, host.Uddb, "toolStripExportDatabase");
                // The Uddb export's first Message element is its dynamic message "Dyn".
                Assert.Equal("Dyn", (string)xml.Element("Message").Attribute("Name"));

                host.Click(host.Uddb, "toolStripDeleteDatabase");
                // Deleting removes the Uddb from the communication matrices of its controller.
                Assert.DoesNotContain(host.Uddb, host.CanCtrl.CommunicationMatrices.Cast<object>());
            }
        }

        [Fact]
        public void LINDatabaseMenuActivatesTheDatabase()
        {
            using (Host host = new Host())
            {
                // The LIN database starts inactive here, so one click activates it.
                ContextMenuStrip menu = host.Menu(host.LinDb);
                Assert.IsType<LINDatabaseContextMenu>(menu);
                Host.Item(menu, "toolStripActivateDatabase").PerformClick();
                Assert.True(host.LinDb.Active);
                Assert.True(((ToolStripMenuItem)Host.Item(host.Menu(host.LinDb), "toolStripActivateDatabase")).Checked);
            }
        }

        /// <summary>
        /// The item names differ in case per bus (for LIN, "toolStripOpenRxLayout" and
        /// "toolStripCloseRxlayout") and are used exactly as the menus name them.
        /// </summary>
        [Theory]
        [InlineData("CAN", "toolStripOpenTXLayout", "toolStripCloseTXLayout", "toolStripOpenRXLayout")]
        [InlineData("FLX", "toolStripOpenRXLayout", "toolStripCloseRXLayout", "toolStripOpenTXLayout")]
        [InlineData("LIN", "toolStripOpenRxLayout", "toolStripCloseRxlayout", "toolStripOpenTxLayout")]
        public void MessageMenuOpensAndClosesTheLayoutItsDirectionAllows(string bus, string open, string close, string other)
        {
            using (Host host = new Host())
            {
                // MessageContextMenu offers an RX message's TX layout and a TX frame's RX layout; LIN the layout of its direction.
                IBnMessage message = bus == "CAN" ? host.CanRx : bus == "LIN" ? host.LinRx : host.Frame;
                // Contains is case-sensitive, so the LIN case "toolStripOpenRxLayout" reads
                // RXViewVisible, as does FLX. Only CAN reads TXViewVisible.
                Func<bool> visible = () => open.Contains("TX") ? message.TXViewVisible : message.RXViewVisible;
                ContextMenuStrip menu = host.Menu(message);
                Assert.Equal(bus == "LIN" ? "LINMessageContextMenu" : "MessageContextMenu", menu.GetType().Name);
                // Before opening, both the other direction's item and the close item are disabled.
                // The close item becomes enabled only in the menu rebuilt after opening.
                Assert.False(Host.Item(menu, other).Enabled);
                Assert.False(Host.Item(menu, close).Enabled);
                Host.Item(menu, open).PerformClick();
                Assert.True(visible());
                menu = host.Menu(message);
                Assert.True(Host.Item(menu, close).Enabled);
                Host.Item(menu, close).PerformClick();
                Assert.False(visible());
            }
        }

        [Fact]
        public void MessageLayoutThatCannotOpenShowsTheErrorNamingIt()
        {
            using (Host host = new Host())
            {
                host.Config.LayoutGenerator.LayoutFilesFound = false;
                host.Click(host.CanTx, "toolStripOpenRXLayout");
                Assert.False(host.CanTx.RXViewVisible);
                ErrorMessage message = host.Messages.Single();
                Assert.Equal((int)CommonError.DsUiMsgOpenViewFailed, message.Code);
                // The single parameter is the layout file name, built here from the message name
                // and the RX direction.
                Assert.Equal(new[] { "CanTx_RX.lay" }, message.Parameters);
            }
        }

        [Fact]
        public void DynamicMessageMenuOpensConfiguresActivatesAndDeletes()
        {
            using (Host host = new Host())
            {
                ContextMenuStrip menu = host.Menu(host.Dynamic);
                Assert.IsType<DynamicMessageContextMenu>(menu);
                // The dynamic message starts active: its activate item is checked but disabled,
                // and configure and delete are disabled too, while its TX layout can still be
                // opened and closed.
                Assert.True(((ToolStripMenuItem)Host.Item(menu, "toolStripActivateMsg")).Checked);
                Assert.False(Host.Item(menu, "toolStripActivateMsg").Enabled);
                Assert.False(Host.Item(menu, "toolStripConfigureTXMsg").Enabled);
                Assert.False(Host.Item(menu, "toolStripDeleteMsg").Enabled);
                Host.Item(menu, "toolStripOpenTXLayout").PerformClick();
                Assert.True(host.Dynamic.TXViewVisible);
                Host.Item(host.Menu(host.Dynamic), "toolStripCloseTXLayout").PerformClick();
                Assert.False(host.Dynamic.TXViewVisible);

                // Activating the Uddb enables the activate item, and clicking it deactivates the
                // dynamic message. An inactive message's TX layout item is then disabled, while
                // configure opens the ConfigureMessage wizard.
                host.Uddb.Active = true;
                host.Click(host.Dynamic, "toolStripActivateMsg");
                CANMessage dynamic = (CANMessage)host.Dynamic;
                Assert.False(dynamic.Active);
                menu = host.Menu(host.Dynamic);
                Assert.False(Host.Item(menu, "toolStripOpenTXLayout").Enabled);
                Assert.Equal("ConfigureMessage:Dyn", Wizard(host, host.Dynamic, "toolStripConfigureTXMsg"));
                // Without a script engine, the activate item is hidden (Available false) rather
                // than just disabled.
                host.Config.BusNavigatorScriptEngine = null;
                Assert.False(Host.Item(host.Menu(host.Dynamic), "toolStripActivateMsg").Available);
                host.Click(host.Dynamic, "toolStripDeleteMsg");
                Assert.Empty(host.Uddb.Messages);

                // A dynamic message built on separate hardware, with id 0x300 and direction TX.
                // When inactive, its TX layout item is also disabled.
                CANMessage outside = (CANMessage)new Hardware("Spare", BusType.CAN).Controllers.Add("C").CommunicationMatrices.Add("Db", DataBaseType.UNSUPPORTED_DATABASE)
                    .NetworkNodes.Add("N").Channels.Add("Ch").BusMessages.Add("Dyn", 0x300, Direction.TX, MessageType.Dynamic);
                outside.Active = false;
                Assert.False(Host.Item(host.Menu(outside), "toolStripOpenTXLayout").Enabled);
            }
        }

        [Fact]
        public void MultipleMessageMenuOpensAndClosesTheSelectedLayouts()
        {
            using (Host host = new Host())
            {
                ((CANMessage)host.Dynamic).Active = false;
                IBnMessage[] selected = { host.CanTx, host.LinTx, host.Dynamic };
                ContextMenuStrip menu = host.Menu(selected);
                Assert.Equal("MultipleMessageContextMenu", menu.GetType().Name);
                Assert.False(Host.Item(menu, "menu_CloseSelectedTXLayouts").Enabled);
                Host.Item(menu, "menu_OpenSelectedTXLayouts").PerformClick();
                Assert.True(host.CanTx.TXViewVisible && host.LinTx.TXViewVisible);
                Assert.False(host.Dynamic.TXViewVisible);
                // The skipped messages are reported in one warning with code 1126. Its parameters
                // are the direction and the skipped names, each followed by a newline, here just
                // "Dyn".
                ErrorMessage warning = host.Messages.Single();
                Assert.Equal(1126, warning.Code);
                Assert.Equal(new[] { "TX", "Dyn" + Environment.NewLine }, warning.Parameters);

                menu = host.Menu(selected);
                // Close becomes enabled once at least one selected layout is open, and it closes
                // both CanTx's and LinTx's layouts.
                Assert.True(Host.Item(menu, "menu_CloseSelectedTXLayouts").Enabled);
                Host.Item(menu, "menu_CloseSelectedTXLayouts").PerformClick();
                Assert.False(host.CanTx.TXViewVisible || host.LinTx.TXViewVisible);
            }
        }

        [Fact]
        public void OpeningMoreThanThirtyLayoutsAsksFirst()
        {
            using (Host host = new Host())
            {
                Messages channel = ((Channel)host.CanRx.Parent).BusMessages;
                // Thirty-one messages with ids 0 to 30 are added to CanRx's channel, one more than
                // thirty, which triggers the question.
                IBnMessage[] selected = Enumerable.Range(0, 31).Select(i => (IBnMessage)channel.Add("M" + i, (uint)i, Direction.RX, MessageType.Event)).ToArray();
                // With the answer set to No, the click shows question 1151 and opens none of the
                // layouts.
                host.Answer = DialogResultCode.No;
                host.Click(selected, "menu_OpenSelectedRXLayouts");
                Assert.Equal(1151, host.Messages.Single().Code);
                Assert.DoesNotContain(selected, m => m.RXViewVisible);
            }
        }

        [Fact]
        public void GatewayMenuOpensTheLayoutOnlyWithAFilter()
        {
            using (Host host = new Host())
            {
                // Clearing the filters of the first node on side 1 leaves the gateway without a
                // filter, so opening reports ErrorCreateTreeLayout and the view stays closed.
                host.Gateway.GWController1.GWCommunicationMatrix.GWNetworkNodes.Item(0).GWFilters.Clear();
                host.Click(host.Gateway, "m_toolStripOpenLayout");
                Assert.False(host.Gateway.ViewVisible);
                Assert.Equal((int)CommonError.ErrorCreateTreeLayout, host.Messages.Single().Code);

                // A single filter on a new node of side 2 is enough for the layout to open.
                host.Gateway.GWController2.GWCommunicationMatrix.GWNetworkNodes.Add("GwEcu").GWFilters.Add("filter");
                ContextMenuStrip menu = host.Menu(host.Gateway);
                Assert.IsType<GatewayContextMenu>(menu);
                Assert.False(Host.Item(menu, "toolStripCloseGatewayLayout").Enabled);
                Host.Item(menu, "m_toolStripOpenLayout").PerformClick();
                Assert.True(host.Gateway.ViewVisible);
                Host.Item(host.Menu(host.Gateway), "toolStripCloseGatewayLayout").PerformClick();
                Assert.False(host.Gateway.ViewVisible);
            }
        }
    }
}
