/*
 * Fills a WinForms TreeView with a filter-selection hierarchy built from a bus configuration, a
 * hardware, a controller or the owner of a monitoring filter. Each public BuildTree overload first
 * installs a fresh image list, then adds a Bus root holding an Events branch (with a Range child)
 * and a Nodes branch, and hangs all content under Nodes. Content descends processor, hardware,
 * controller, network node and message, or for FlexRay network node, channel and frame, with every
 * level created through BuildNode. A node's Tag holds its domain object, the string Range, or the
 * Invalid marker for grouping nodes, and the whole Bus root is expanded at the end.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using torneTec.BusNavigator.Automation;
using System.Drawing;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    /// <summary>
    /// Builds the tree view for filters.
    /// </summary>
    public class FilterViewTreeBuilder
    {
        /// <summary>
        /// Node keys for image.s
        /// </summary>
        private enum ImageKey
        {
            /// <summary>
            /// The root node image key
            /// </summary>
            RootNode = 0,

            /// <summary>
            /// Network node image key
            /// </summary>
            NetworkNode = 1,

            /// <summary>
            /// RX message image key
            /// </summary>
            RXMessage = 2,

            /// <summary>
            /// RXTx message image key
            /// </summary>
            RXTXMessage = 3,

            /// <summary>
            /// TX message image key
            /// </summary>
            TXMessage = 4,

            /// <summary>
            /// Processor image key
            /// </summary>
            Processor = 5,

            /// <summary>
            /// RT CAN Hardware image key
            /// </summary>
            RTCANHW = 6,

            /// <summary>
            /// Node key for controller node
            /// </summary>
            Controller = 7,

            /// <summary>
            /// The RTLIN hardware image key
            /// </summary>
            RTLINHW = 8
        }
        /// <summary>
        /// Invalid node for selection
        /// </summary>
        private const string InvalidNodeForSelection = "Invalid";

        /// <summary>
        /// Builds the tree for the given IBnBusConfiguration
        /// </summary>
        public void BuildTree(IBnBusConfiguration configuration, TreeView treeView, ProtocolType protocolType)
        {
            // Both arguments are required; the configuration's content is not checked here, and a
            // null master processor is simply skipped later by BuildProcessorNode.
            if (configuration == null || treeView == null)
            {
                throw new ArgumentNullException();
            }

            // The image list is replaced before any node is created, so node image keys resolve
            // against images named after the ImageKey members.
            InitImageList(treeView);
            // Existing nodes of the tree view are not cleared, so each call adds another Bus root;
            // the returned node is the Nodes branch, not the Bus root.
            TreeNode parentNode = BuildRootNode(treeView);
            // The master processor comes first, then each slave processor in the order the
            // collection yields them, all as siblings under Nodes.
            BuildProcessorNode(configuration.MasterProcessor, parentNode, protocolType);
            foreach (IBnProcessor iBnProcessor in configuration.SlaveProcessors)
            {
                BuildProcessorNode(iBnProcessor, parentNode, protocolType);
            }

            // parentNode is the Nodes branch, so its Parent is the Bus root, and expanding that
            // opens Events, Range and every processor subtree.
            parentNode.Parent.ExpandAll();
        }

        /// <summary>
        /// Builds the tree for the given IBnHardware
        /// </summary>
        public void BuildTree(IBnHardware hardware, TreeView treeView)
        {
            if (hardware == null || treeView == null)
            {
                throw new ArgumentNullException();
            }

            InitImageList(treeView);
            TreeNode parentNode = BuildRootNode(treeView);
            // The hardware node sits directly under Nodes, with one grouping node per controller
            // below it.
            BuildHardwareNode(hardware, parentNode);
            parentNode.Parent.ExpandAll();
        }

        /// <summary>
        /// Builds the tree for the given IBnController
        /// </summary>
        public void BuildTree(IBnController controller, TreeView treeView)
        {
            if (controller == null || treeView == null)
            {
                throw new ArgumentNullException();
            }

            InitImageList(treeView);
            TreeNode parentNode = BuildRootNode(treeView);
            // Passing true puts the controller's network nodes directly under Nodes instead of
            // under a separate controller node.
            BuildControllerNode(controller, parentNode, true);
            parentNode.Parent.ExpandAll();
        }

        /// <summary>
        /// Builds the tree for the given IBnController of a protocol; for FlexRay, its network nodes with their channels and frames
        /// </summary>
        public void BuildTree(IBnController controller, TreeView treeView, ProtocolType protocolType)
        {
            // Only FlexRay takes the channel-and-frame layout below; any other protocol falls back
            // to the plain controller tree, whose own null checks then apply.
            if (protocolType != ProtocolType.FLEXRAY)
            {
                BuildTree(controller, treeView);
                return;
            }
            if (controller == null || treeView == null)
            {
                throw new ArgumentNullException();
            }

            InitImageList(treeView);
            TreeNode parentNode = BuildRootNode(treeView);
            // Network nodes of every communication matrix are gathered under Nodes; labels of the
            // form Name(Matrix) keep equal node names from different matrices apart, since
            // BuildNode does not attach a child whose name already exists under the same parent.
            foreach (IBnCommunicationMatrix matrix in controller.CommunicationMatrices)
            {
                foreach (IBnNetworkNode networkNode in matrix.NetworkNodes)
                {
                    TreeNode ecuNode = BuildNode(networkNode.Name + "(" + matrix.Name + ")", ImageKey.NetworkNode.ToString(), parentNode, networkNode);
                    foreach (IBnChannel channel in networkNode.Channels)
                    {
                        // Channels reuse the controller image and keep the channel object as Tag.
                        TreeNode channelNode = BuildNode(channel.Name, ImageKey.Controller.ToString(), ecuNode, channel);
                        // Items of a channel's message collection that are not FlexRay frames get
                        // no node; frames always use the RX/TX image, whatever their direction.
                        foreach (object frame in channel.BusMessages)
                        {
                            if (frame is IBnFlexRayFrame)
                            {
                                BuildNode((frame as IBnFlexRayFrame).Name, ImageKey.RXTXMessage.ToString(), channelNode, frame);
                            }
                        }
                    }
                }
            }
            parentNode.Parent.ExpandAll();
        }

        /// <summary>
        /// Builds the tree for the given IBnMonitoringFilter
        /// </summary>
        public void BuildTree(IBnMonitoringFilter filter, TreeView treeView)
        {
            if (filter == null || treeView == null)
            {
                throw new ArgumentNullException();
            }

            // The tree follows the filter's owner: a controller or bus configuration uses the
            // protocol from the filter's internal interface, a hardware needs none, and an owner
            // of any other type leaves the tree view unchanged.
            if (filter.Parent is IBnController)
            {
                BuildTree(filter.Parent as IBnController, treeView, (filter as IMonitoringFilterInternal).ProtocolType);
            }
            else if (filter.Parent is IBnHardware)
            {
                BuildTree(filter.Parent as IBnHardware, treeView);
            }
            else if (filter.Parent is IBnBusConfiguration)
            {
               BuildTree(filter.Parent as IBnBusConfiguration, treeView, (filter as IMonitoringFilterInternal).ProtocolType);
            }
        }

        /// <summary>
        /// Builds the processor node
        /// </summary>
        private void BuildProcessorNode(IBnProcessor iBnProcessor, TreeNode rootNode, ProtocolType protocolType)
        {
            // A null processor adds nothing to the tree.
            if (iBnProcessor != null)
            {
                TreeNode parentNode = BuildNode(iBnProcessor.Name, ImageKey.Processor.ToString(), rootNode, iBnProcessor);
                IBnHardware hardware = null;
                // Only CAN and LIN pick a hardware; for any other protocol hardware stays null and
                // the processor node is left without children.
                if (protocolType == ProtocolType.CAN)
                {
                    hardware = iBnProcessor.CANHardware;
                }
                else if (ProtocolType.LIN == protocolType)
                {
                    hardware = iBnProcessor.LINHardware;
                }

                BuildHardwareNode(hardware, parentNode);
            }
        }

        /// <summary>
        /// Builds the hardware node
        /// </summary>
        private void BuildHardwareNode(IBnHardware hardware, TreeNode rootNode)
        {
            if (hardware != null)
            {
                string imageKey = string.Empty;
                // Hardware whose bus type is neither CAN nor LIN gets an empty image key.
                if (hardware.BusType == BusType.CAN)
                {
                    imageKey = ImageKey.RTCANHW.ToString();
                }
                else if (hardware.BusType == BusType.LIN)
                {
                    imageKey = ImageKey.RTLINHW.ToString();
                }

                TreeNode parentNode = BuildNode(hardware.Name, imageKey, rootNode, hardware);
                foreach (IBnController bnController in hardware.Controllers)
                {
                    // Passing false gives each controller its own grouping node beneath the
                    // hardware node.
                    BuildControllerNode(bnController, parentNode, false);
                }
            }
        }

        /// <summary>
        /// Builds the controller node
        /// </summary>
        private void BuildControllerNode(IBnController controller, TreeNode rootNode, bool isControllerLevel)
        {
            TreeNode controllerNode = rootNode;
            // At controller level the given root is used as is; otherwise a controller node is
            // added whose Tag is the Invalid marker rather than the controller object.
            if (!isControllerLevel)
            {
                controllerNode = BuildNode(controller.Name, ImageKey.Controller.ToString(), rootNode, InvalidNodeForSelection);
            }

            int count = controller.CommunicationMatrices.Count;
            for (int i = 0; i < count; i++)
            {
                IBnCommunicationMatrix matrix = controller.CommunicationMatrices.Item(i) as IBnCommunicationMatrix;
                // Matrices whose network node collection is null contribute nothing.
                if (matrix.NetworkNodes != null)
                {
                    for (int e = 0; e < matrix.NetworkNodes.Count; e++)
                    {
                        IBnNetworkNode iBnNetworkNode = matrix.NetworkNodes.Item(e) as IBnNetworkNode;
                        BuildECUNode(iBnNetworkNode, controllerNode);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the network node.
        /// </summary>
        private void BuildECUNode(IBnNetworkNode networkNode, TreeNode parentNode)
        {
            // The label appends the owning matrix name in parentheses, so node ECU1 in matrix M1
            // becomes ECU1(M1).
            string networkNodeName = networkNode.Name + "(" + ConfigurationHelper.GetCommunicationMatrix(networkNode).Name + ")";
            TreeNode ecuNode = BuildNode(networkNodeName, ImageKey.NetworkNode.ToString(), parentNode, networkNode);
            // Messages of all channels go directly under the network node with no channel level,
            // so a message seen on several channels is met more than once and is filtered by the
            // name check in BuidMessageNode.
            foreach (IBnChannel iBnChannel in networkNode.Channels)
            {
                int count = iBnChannel.BusMessages.Count;
                for (int i = 0; i < count; i++)
                {
                    IBnMessage iBnMessage = iBnChannel.BusMessages.Item(i) as IBnMessage;
                    BuidMessageNode(iBnMessage , ecuNode);
                }
            }
        }

        /// <summary>
        /// Builds message node.
        /// </summary>
        private void BuidMessageNode(IBnMessage message, TreeNode ecuNode)
        {
            //work around, as automation always gives LIN protocol type for LIN messages
            BusType busType = (message.ProtocolType == ProtocolType.LIN) ? BusType.LIN : BusType.CAN;
            // The computed bus type is always LIN or CAN, so one of the two branches below always
            // sets tag and nodeExists.
            bool nodeExists = true;
            string tag = "";

            if (busType == BusType.LIN)
            {
                // The text from ToString("d") serves as node name, label and duplicate key alike;
                // a message already present under this network node is not added again.
                tag = (message as ILINMessageInternal).ToString("d");
                nodeExists = ecuNode.Nodes.ContainsKey(tag);
            }
            else if (busType == BusType.CAN)
            {
                tag = (message as IMessageInternal).ToString("d");
                nodeExists = ecuNode.Nodes.ContainsKey(tag);
            }
            if (!nodeExists)
            {
                // Only Event and ECUEvent messages, plus ICCPDAQ messages whose CAN message is
                // active, get a node; all other message types are left out of the tree.
                if (message.MessageType == MessageType.Event || message.MessageType == MessageType.ECUEvent ||
                    (message.MessageType == MessageType.ICCPDAQ && (message as IBnCANMessage).Active))
                {
                    // The image follows direction: TX and RX get their own images, and any other
                    // direction value keeps the RX/TX image.
                    string imageKey = ImageKey.RXTXMessage.ToString();
                    if (message.Direction == Direction.TX)
                    {
                        imageKey = ImageKey.TXMessage.ToString();
                    }
                    else if (message.Direction == Direction.RX)
                    {
                        imageKey = ImageKey.RXMessage.ToString();
                    }

                    BuildNode(tag, imageKey, ecuNode, message);
                }
            }
        }

        /// <summary>
        /// Builds the root node.
        /// </summary>
        private TreeNode BuildRootNode(TreeView treeView)
        {
            // Bus holds two children, Events and Nodes, and Events holds a single Range node whose
            // Tag is the string Range, the only node built here whose Tag is not the Invalid
            // marker.
            TreeNode busRootNode = new TreeNode();
            busRootNode.Name = "BUS";
            busRootNode.Text = "Bus";
            busRootNode.Tag = InvalidNodeForSelection;
            TreeNode eventRootNode = new TreeNode();
            eventRootNode.Name = "Events";
            eventRootNode.Text = "Events";
            eventRootNode.Tag = InvalidNodeForSelection;
            TreeNode eventRangeRootNode = new TreeNode();
            eventRangeRootNode.Name = FilterNodeType.Range.ToString();
            eventRangeRootNode.Text = FilterNodeType.Range.ToString();
            eventRangeRootNode.Tag = "Range";
            eventRootNode.Nodes.AddRange(new TreeNode[] { eventRangeRootNode });
            TreeNode ecuRootNode = new TreeNode();
            ecuRootNode.Name = "Nodes";
            ecuRootNode.Text = "Nodes";
            ecuRootNode.Tag = InvalidNodeForSelection;
            busRootNode.Nodes.Add(eventRootNode);
            busRootNode.Nodes.Add(ecuRootNode);
            treeView.Nodes.Add(busRootNode);
            // Callers attach all content to the returned Nodes node and reach the Bus root through
            // its Parent.
            return ecuRootNode;
        }

        /// <summary>
        /// Builds the node.
        /// </summary>
        private TreeNode BuildNode(string name, string imageKey, TreeNode parentNode, object tag)
        {
            // Text and Name both carry the label, so Nodes.ContainsKey on a label finds an
            // existing sibling.
            TreeNode childNode = new TreeNode();
            childNode.Text = name;
            childNode.Name = name;
            childNode.ImageKey = childNode.SelectedImageKey = imageKey;
            childNode.Tag = tag;
            // When the parent already has a child of that name, the new node is returned without
            // being attached, so children built under it do not appear in the tree; a null parent
            // likewise leaves it unattached.
            if (parentNode != null && !parentNode.Nodes.ContainsKey(name))
            {
                parentNode.Nodes.Add(childNode);
            }

            return childNode;
        }
        /// <summary>
        /// Initializes the image list.
        /// </summary>
        private void InitImageList(TreeView treeView)
        {
            // Each call assigns a new ImageList rather than reusing the one already on the tree
            // view.
            treeView.ImageList = new ImageList();
            treeView.ImageList.ColorDepth = ColorDepth.Depth32Bit;
            treeView.ImageList.ImageSize = new Size(16, 16);
            // Each image is stored under the name of its ImageKey member and read from the Icons
            // resources by that same name, which is the string nodes use as ImageKey.
            treeView.ImageList.Images.Add(ImageKey.RootNode.ToString(), Icons.ResourceManager.GetObject(ImageKey.RootNode.ToString()) as Image);
            treeView.ImageList.Images.Add(ImageKey.NetworkNode.ToString(), Icons.ResourceManager.GetObject(ImageKey.NetworkNode.ToString()) as Image);
            treeView.ImageList.Images.Add(ImageKey.RXMessage.ToString(), Icons.ResourceManager.GetObject(ImageKey.RXMessage.ToString()) as Image);
            treeView.ImageList.Images.Add(ImageKey.RXTXMessage.ToString(), Icons.ResourceManager.GetObject(ImageKey.RXTXMessage.ToString()) as Image);
            treeView.ImageList.Images.Add(ImageKey.TXMessage.ToString(), Icons.ResourceManager.GetObject(ImageKey.TXMessage.ToString()) as Image);
            treeView.ImageList.Images.Add(ImageKey.Processor.ToString(), Icons.ResourceManager.GetObject(ImageKey.Processor.ToString()) as Image);
            treeView.ImageList.Images.Add(ImageKey.RTCANHW.ToString(), Icons.ResourceManager.GetObject(ImageKey.RTCANHW.ToString()) as Image);
            treeView.ImageList.Images.Add(ImageKey.Controller.ToString(), Icons.ResourceManager.GetObject(ImageKey.Controller.ToString()) as Image);
            treeView.ImageList.Images.Add(ImageKey.RTLINHW.ToString(), Icons.ResourceManager.GetObject(ImageKey.RTLINHW.ToString()) as Image);
        }
    }
}
