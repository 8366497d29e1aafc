/*
 * Context menu for a gateway, with one item that opens the gateway's layout view and one that
 * closes it. The menu holds no items after construction: setting the IContextMenuStrip Tag stores
 * the gateway, disposes the previous items and components and rebuilds them, then wires the open
 * handler and enables Close only when the layout generator reports the gateway's view as visible.
 * Opening requires at least one gateway filter on a network node of either controller's
 * communication matrix, otherwise an error dialog is shown. Both actions work by setting the
 * gateway's ViewVisible flag.
 */
using System.Windows.Forms;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Internal;
using torneTec.BusNavigator.Automation.Internal;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    public class GatewayContextMenu : ContextMenuStrip, IContextMenuStrip
    {
        private System.ComponentModel.IContainer components;
        private ToolStripMenuItem m_toolStripOpenLayout;
        private ToolStripMenuItem toolStripCloseGatewayLayout;
        private IBnGateway m_Gateway = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region IContextMenuStrip Members
        object IContextMenuStrip.Tag
        {
            get
            {
                return m_Gateway;
            }
            set
            {
                // A value that is not an IBnGateway leaves m_Gateway null, which makes Open show
                // the error and Close do nothing.
                m_Gateway = value as IBnGateway;
                if (components != null)
                {
                    components.Dispose();
                }
                // The loop walks a copy of Items, so disposing an item does not alter the
                // collection being enumerated; Items is then cleared before fresh items are
                // created.
                foreach (ToolStripItem item in new System.Collections.ArrayList(Items))
                {
                    item.Dispose();
                }
                Items.Clear();
                InitializeComponent();
                InitMenuItems();
            }
        }
        #endregion

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GatewayContextMenu));
            this.m_toolStripOpenLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripCloseGatewayLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();			
            this.m_toolStripOpenLayout.Name = "m_toolStripOpenLayout";
            resources.ApplyResources(this.m_toolStripOpenLayout, "m_toolStripOpenLayout");			
            this.toolStripCloseGatewayLayout.Name = "toolStripCloseGatewayLayout";
            resources.ApplyResources(this.toolStripCloseGatewayLayout, "toolStripCloseGatewayLayout");
            this.toolStripCloseGatewayLayout.Click += OnMenuCloseGatewayLayoutClick;            
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.m_toolStripOpenLayout, this.toolStripCloseGatewayLayout });
            this.Name = "contextGateway";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        public GatewayContextMenu(System.ComponentModel.IContainer container)
        {
            // Only registers with the container; the menu items are created later, when Tag is
            // set.
            if (container != null)
            {
                container.Add(this);
            }
        }

        private void InitMenuItems()
        {
            m_toolStripOpenLayout.Click += OnMenuOpenLayout;
            toolStripCloseGatewayLayout.Enabled = IsGatewayLayoutVisible();
        }

        private bool IsGatewayLayoutVisible()
        {
            bool visible = false;
            IBusConfigurationInternal config = ConfigurationHelper.GetBusConfiguration(m_Gateway) as IBusConfigurationInternal;
            // If no bus configuration with the internal interface is found, Close stays disabled.
            if (config != null)
            {
                visible = config.LayoutGenerator.IsViewVisible(m_Gateway);
            }

            return visible;
        }

        private bool CanCreateGatewayLayout()
        {
            return IsFilterPresent();
        }

        private bool IsFilterPresent()
        {
            bool res = false;
            IBnGWNetworkNodes dirNW1 = GetNWNodesDirection1();
            IBnGWNetworkNodes dirNW2 = GetNWNodesDirection2();
            // Both directions must yield a network node list; if either controller or its matrix
            // is missing, no filter counts and Open fails.
            if (dirNW1 != null && dirNW2 != null)
            {
                res = IsFilterPresent(dirNW1) || IsFilterPresent(dirNW2);
            }

            return res;
        }

        private bool IsFilterPresent(IBnGWNetworkNodes nwNodes)
        {
            bool res = false;
            foreach (IBnGWNetworkNode nwNode in nwNodes)
            {
                if (nwNode.GWFilters.Count > 0)
                {
                    res = true;
                    break;
                }
            }

            return res;
        }

        /// <summary>
        /// Returns all network nodes 
        /// which are associated with gateway controller1
        /// </summary>
        /// <returns>IBnGWNetworkNodes</returns>
        private IBnGWNetworkNodes GetNWNodesDirection1()
        {
            IBnGWNetworkNodes nwNodes = null;
            if (m_Gateway.GWController1 != null) 
            {
                if (m_Gateway.GWController1.GWCommunicationMatrix != null)
                {
                    nwNodes = m_Gateway.GWController1.GWCommunicationMatrix.GWNetworkNodes;
                }
            }			

            return nwNodes;
        }

        /// <summary>
        /// Returns all network nodes 
        /// which are associated with gateway controller2
        /// </summary>
        /// <returns>IBnGWNetworkNodes</returns>
        private IBnGWNetworkNodes GetNWNodesDirection2()
        {			
            IBnGWNetworkNodes nwNodes = null;
            if (m_Gateway.GWController2 != null) 
            {
                if (m_Gateway.GWController2.GWCommunicationMatrix != null)
                {
                    nwNodes = m_Gateway.GWController2.GWCommunicationMatrix.GWNetworkNodes;
                }			
            }
            return nwNodes;
        }

        private void OnMenuOpenLayout(object sender, System.EventArgs e)
        {            
            // GetNWNodesDirection1 and GetNWNodesDirection2 read m_Gateway without a null check,
            // so the null test must come first in this condition.
            if (m_Gateway != null && CanCreateGatewayLayout())
            {                
                m_Gateway.ViewVisible = true;
            }
            else
            {
                ErrorHandler.ShowError((int)CommonError.ErrorCreateTreeLayout, DialogFormat.OK, null);
            }
        }

        private void OnMenuCloseGatewayLayoutClick(object sender, System.EventArgs e)
        {          
            if (m_Gateway != null)
            {
                m_Gateway.ViewVisible = false;
            }
        }
    }
}
