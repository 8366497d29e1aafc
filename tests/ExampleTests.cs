/*
 * Checks the example application's MainForm tree: the order its sorter gives to nodes built from
 * SampleConfiguration, and that the tree and its context menus follow changes made through the
 * menus of a Host configuration.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Example;
using Xunit;

namespace torneTec.BusNavigator.BusContextMenuProvider.Tests
{
    public class ExampleTests
    {
        /// <summary>
        /// Reads only the direct children's texts, in display order.
        /// </summary>
        private static string[] Texts(TreeNode node) => node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();

        [Fact]
        public void NodeSorterOrdersTheTreeByKindThenText()
        {
            SampleConfiguration sample = new SampleConfiguration();
            using (MainForm form = new MainForm(sample.Config))
            {
                TreeNode root = form.Tree.Nodes[0];
                // The order groups by kind before text, so both monitors come before Logging_1,
                // and Filter_1 comes before Master.
                Assert.Equal(new[] { "CAN Monitor 1", "LIN Monitor 2", "Logging_1", "Filter_1", "Master", "GW" }, Texts(root));
                TreeNode controller = Find(root, "CAN_1");
                Assert.Equal(new[] { "CAN_1 Monitor", "Replay_1", "CanDb", "Uddb" }, Texts(controller));
                // Within one kind, the nodes are ordered by text: CanRx, CanRxTx, CanTx.
                Assert.Equal(new[] { "CanRx (RX)", "CanRxTx (RXTX)", "CanTx (TX)" }, Texts(Find(root, "CanCh")));
            }
        }

        [Fact]
        public void TheTreeShowsAReplayAsSoonAsItsDialogClosesAndAnEmptiedChannelHasNoMenu()
        {
            using (Host host = new Host())
            using (MainForm form = new MainForm(host.Config))
            {
                string log = Path.Combine(Path.GetTempPath(), "example_tests.csv");
                File.WriteAllText(log, "");
                Host.OnDialog<ReplayDialog>(dialog =>
                {
                    Host.Find<Control>(dialog, "txtReplayName").Text = "Drive";
                    Host.Find<Control>(dialog, "txtLogFile").Text = log;
                    Host.Press(dialog, "btnOK");
                });
                // The replay node must be findable right after the menu click, with no explicit
                // refresh of the tree.
                Host.Item(form.MenuFor(Find(form.Tree.Nodes[0], "CAN_1")), "toolStripAddReplay").PerformClick();
                Assert.NotNull(Find(form.Tree.Nodes[0], "Drive"));

                ((CANMessage)host.Dynamic).Active = false;
                Host.Item(form.MenuFor(Find(form.Tree.Nodes[0], "Dyn (TX)")), "toolStripDeleteMsg").PerformClick();
                // After the message is deleted, the emptied channel UddbCh is expected to have no
                // context menu.
                Assert.Null(form.MenuFor(Find(form.Tree.Nodes[0], "UddbCh")));
                Assert.Empty(host.Messages);
            }
        }

        /// <summary>
        /// Depth-first search through the whole subtree; returns the first node whose text matches,
        /// or null.
        /// </summary>
        private static TreeNode Find(TreeNode node, string text) =>
            node.Text == text ? node : node.Nodes.Cast<TreeNode>().Select(n => Find(n, text)).FirstOrDefault(n => n != null);
    }
}
