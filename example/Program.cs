/*
 * Shows a bus configuration as a Windows Forms tree and forwards user actions on it to
 * BusContextMenuProvider. Rebuild clears and refills the tree from the model, tags each node with
 * its model object, then sorts and expands it. A right-click selects the node and asks the
 * provider for a menu for that tag, and a double-click hands the tag to the provider. The tree is
 * rebuilt after a double-click, after a click on any top-level menu item and whenever the form is
 * activated, so it shows changes the provider made to the model. Main starts the form on a sample
 * configuration.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusContextMenuProvider;

namespace torneTec.BusNavigator.Example
{
    /// <summary>
    /// Does BusNavigator's part: shows a configuration in a tree, asks the plug-in for the menu of a right-clicked item
    /// and passes double-clicks on; the tree is rebuilt from the model afterwards.
    /// </summary>
    public class MainForm : Form
    {
        private readonly BusContextMenuProvider.BusContextMenuProvider m_Provider = new BusContextMenuProvider.BusContextMenuProvider();
        private readonly IContainer m_Components = new Container();
        private readonly TreeView m_Tree = new TreeView { Dock = DockStyle.Fill, TreeViewNodeSorter = new NodeSorter() };
        private readonly BusConfiguration m_Configuration;

        public MainForm(BusConfiguration configuration)
        {
            m_Configuration = configuration;
            Text = "BusNavigator (example)";
            Width = 420;
            Height = 640;
            Controls.Add(m_Tree);
            m_Tree.NodeMouseClick += OnNodeMouseClick;
            // The tag is passed as is, so the provider can receive a model object, a channel's
            // message array or null; the tree is rebuilt whatever the handler did.
            m_Tree.NodeMouseDoubleClick += (s, e) => { m_Provider.HandleDoubleClick(e.Node.Tag); Rebuild(); };
            // Rebuilding on activation picks up model changes made while another window had focus.
            Activated += (s, e) => Rebuild();
            Rebuild();
        }

        public TreeView Tree => m_Tree;

        private void OnNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;
            // Selecting the right-clicked node first makes it the current node while its menu is
            // open.
            m_Tree.SelectedNode = e.Node;
            // A null menu means the provider offers nothing, so no menu is shown.
            MenuFor(e.Node)?.Show(m_Tree, e.Location);
        }

        /// <summary>The plug-in's menu of a node; the tree is rebuilt once an item's click has been handled.</summary>
        public ContextMenuStrip MenuFor(TreeNode node)
        {
            // The menu may be null, and then it is returned without wiring anything.
            ContextMenuStrip menu = m_Provider.GetContextMenu(node.Tag, m_Components);
            if (menu != null)
            {
                // Only top-level items get the rebuild handler; items inside sub-menus don't. The
                // handler is added after any Click handler the provider attached, so it runs after
                // them.
                foreach (ToolStripItem item in menu.Items)
                    item.Click += (s, a) => Rebuild();
            }
            return menu;
        }

        /// <summary>Builds the tree from the model, each node carrying its object as Tag.</summary>
        public void Rebuild()
        {
            // BeginUpdate and EndUpdate keep the control from redrawing while every node is
            // cleared and re-added.
            m_Tree.BeginUpdate();
            m_Tree.Nodes.Clear();
            TreeNode root = Add(m_Tree.Nodes, m_Configuration.Name, m_Configuration);
            AddMonitoring(root, m_Configuration.Monitors, m_Configuration.Loggings, m_Configuration.MonitoringFilters);
            foreach (IBnProcessor processor in m_Configuration.Processors)
            {
                TreeNode processorNode = Add(root.Nodes, processor.Name, processor);
                // Each processor must be a Processor, or the cast throws InvalidCastException.
                foreach (Hardware hardware in ((Processor)processor).Hardware)
                {
                    TreeNode hardwareNode = Add(processorNode.Nodes, hardware.Name, hardware);
                    // Hardware has a single Monitor, wrapped in a one-element array so it can be
                    // passed like the other lists.
                    AddMonitoring(hardwareNode, new[] { hardware.Monitor }, hardware.Loggings, hardware.MonitoringFilters);
                    foreach (Controller controller in hardware.Controllers)
                        AddController(hardwareNode, controller);
                }
            }
            foreach (IBnGateway gateway in m_Configuration.Gateways)
                Add(root.Nodes, gateway.Name, gateway);
            // Sorting runs once, after all nodes exist, with the NodeSorter set on the tree.
            m_Tree.Sort();
            m_Tree.ExpandAll();
            // Nodes[0] is the configuration root, brought into view after expanding.
            m_Tree.Nodes[0].EnsureVisible();
            m_Tree.EndUpdate();
        }

        private void AddController(TreeNode parent, Controller controller)
        {
            TreeNode controllerNode = Add(parent.Nodes, controller.Name, controller);
            AddMonitoring(controllerNode, controller.Monitors, controller.Loggings, controller.MonitoringFilters);
            // The name is read through IReplayInternal, so each replay must implement it.
            foreach (IBnReplay replay in controller.Replays)
                Add(controllerNode.Nodes, ((IReplayInternal)replay).Name, replay);
            foreach (IBnCommunicationMatrix matrix in controller.CommunicationMatrices)
            {
                TreeNode matrixNode = Add(controllerNode.Nodes, matrix.Name, matrix);
                foreach (IBnNetworkNode networkNode in matrix.NetworkNodes)
                {
                    TreeNode networkNodeNode = Add(matrixNode.Nodes, networkNode.Name, networkNode);
                    foreach (IBnChannel channel in networkNode.Channels)
                    {
                        // A channel stands for its messages, as BusNavigator hands a multi-selection on; an empty one for none.
                        IBnMessage[] messages = channel.BusMessages.Cast<IBnMessage>().ToArray();
                        TreeNode channelNode = Add(networkNodeNode.Nodes, channel.Name, messages.Length > 0 ? messages : null);
                        // Each message shows its direction, for example "CanRx (RX)".
                        foreach (IBnMessage message in channel.BusMessages)
                            Add(channelNode.Nodes, message.Name + " (" + message.Direction + ")", message);
                    }
                }
            }
        }

        /// <summary>
        /// Plain IEnumerable lets lists and arrays both be passed. Each foreach casts every element
        /// to the named interface, and a null element fails when its Name is read.
        /// </summary>
        private void AddMonitoring(TreeNode parent, IEnumerable monitors, IEnumerable loggings, IEnumerable filters)
        {
            foreach (IBnMonitor monitor in monitors)
                Add(parent.Nodes, monitor.Name, monitor);
            foreach (IBnLogging logging in loggings)
                Add(parent.Nodes, ((ILoggingInternal)logging).Name, logging);
            foreach (IBnMonitoringFilter filter in filters)
            {
                TreeNode filterNode = Add(parent.Nodes, filter.Name, filter);
                // A filter's own loggings become children of the filter's node, not of the parent.
                foreach (IBnLogging logging in filter.Loggings)
                    Add(filterNode.Nodes, ((ILoggingInternal)logging).Name, logging);
            }
        }

        /// <summary>
        /// The new node is created with the given text and carries the model object as its Tag.
        /// </summary>
        private static TreeNode Add(TreeNodeCollection nodes, string text, object tag)
        {
            TreeNode node = nodes.Add(text);
            node.Tag = tag;
            return node;
        }

        /// <summary>
        /// Windows Forms needs the main thread to be a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm(new SampleConfiguration().Config));
        }
    }
}
