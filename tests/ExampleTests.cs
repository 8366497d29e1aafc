using System.Linq;
using System.Windows.Forms;
using torneTec.BusNavigator.Example;
using Xunit;

namespace torneTec.BusNavigator.BusContextMenuProvider.Tests
{
    public class ExampleTests
    {
        private static string[] Texts(TreeNode node) => node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();

        [Fact]
        public void NodeSorterOrdersTheTreeByKindThenText()
        {
            SampleConfiguration sample = new SampleConfiguration();
            using (MainForm form = new MainForm(sample.Config))
            {
                TreeNode root = form.Tree.Nodes[0];
                Assert.Equal(new[] { "CAN Monitor 1", "LIN Monitor 2", "Logging_1", "Filter_1", "Master", "GW" }, Texts(root));
                TreeNode controller = Find(root, "CAN_1");
                Assert.Equal(new[] { "CAN_1 Monitor", "Replay_1", "CanDb", "Uddb" }, Texts(controller));
                Assert.Equal(new[] { "CanRx (RX)", "CanRxTx (RXTX)", "CanTx (TX)" }, Texts(Find(root, "CanCh")));
            }
        }

        private static TreeNode Find(TreeNode node, string text) =>
            node.Text == text ? node : node.Nodes.Cast<TreeNode>().Select(n => Find(n, text)).FirstOrDefault(n => n != null);
    }
}
