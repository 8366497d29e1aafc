/*
 * Builds the context menu for one bus message and rebuilds it each time a message is assigned
 * through the IContextMenuStrip.Tag setter. That setter disposes and clears the old items and
 * recreates them with InitializeComponent. InitMenuItems then wires the click handlers and sets
 * item states from the message's Active flag, its communication matrix and whether a script engine
 * exists. It finishes with EnableStripOnMessageType, which enables the layout items by message
 * direction. The handlers write back to the message: they show or hide its RX and TX views, toggle
 * Active, delete it, or open the configuration wizard. InitializeComponent must run before
 * InitMenuItems, because the latter uses the item fields it creates.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Internal;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    public class DynamicMessageContextMenu : ContextMenuStrip, IContextMenuStrip
    {
        /// <summary>
        /// The message the menu acts on, set only by the Tag setter; every handler reads it.
        /// </summary>
        private IBnMessage m_message;
        private IContainer components;
        private ToolStripMenuItem toolStripOpenRXLayout;
        private ToolStripMenuItem toolStripCloseRXLayout;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripMenuItem toolStripOpenTXLayout;
        private ToolStripMenuItem toolStripCloseTXLayout;
        private ToolStripMenuItem toolStripConfigureTXMsg;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripActivateMsg;
        private ToolStripMenuItem toolStripDeleteMsg;

        public DynamicMessageContextMenu(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        void InitMenuItems()
        {
            IBnCANMessage internalMessage = m_message as IBnCANMessage;
            toolStripOpenRXLayout.Click += new EventHandler(OnOpenRXLayoutClick);
            toolStripCloseRXLayout.Click += new EventHandler(OnCloseRXLayoutClick);
            toolStripOpenTXLayout.Click += new EventHandler(OnOpenTXLayoutClick);
            toolStripCloseTXLayout.Click += new EventHandler(OnCloseTXLayoutClick);
            toolStripConfigureTXMsg.Click += new EventHandler(OnConfigureTXMsgClick);
            toolStripActivateMsg.Click += new EventHandler(OnActivateMsgClick);
            toolStripDeleteMsg.Click += new EventHandler(OnDeleteMsgClick);
            // The check mark mirrors the message's Active flag, and delete and configure are
            // offered only while the message is inactive.
            toolStripActivateMsg.Checked = internalMessage.Active;
            // Activation can be changed only while the communication matrix that holds the message
            // is active.
            toolStripActivateMsg.Enabled = ConfigurationHelper.GetCommunicationMatrix(m_message).Active;
            toolStripDeleteMsg.Enabled = !internalMessage.Active;
            toolStripConfigureTXMsg.Enabled = !internalMessage.Active;
            // All four layout items start disabled here, and EnableStripOnMessageType turns them
            // back on where the direction allows.
            toolStripOpenRXLayout.Enabled = false;
            toolStripCloseRXLayout.Enabled = false;
            toolStripOpenTXLayout.Enabled = false;
            toolStripCloseTXLayout.Enabled = false;
            IBusConfigurationInternal busconfiguration;
            busconfiguration = ConfigurationHelper.GetBusConfiguration(m_message) as IBusConfigurationInternal;

            // Without a script engine the activation item is hidden entirely; if the configuration
            // is not an IBusConfigurationInternal, the item stays visible.
            if (busconfiguration != null && busconfiguration.BusNavigatorScriptEngine == null)
            {
                toolStripActivateMsg.Visible = false;
            }
            EnableStripOnMessageType();
        }

        private void EnableStripOnMessageType()
        {
            // For an alias message the wrapped InternalMessage is used; if that is not an
            // IBnMessage, the direction block below is skipped.
            IBnMessage internalMessage = (m_message is IAliasBusMessage) ? ((IAliasBusMessage)m_message).InternalMessage as IBnMessage : m_message;
            IBusConfigurationInternal busconfiguration;
            busconfiguration = ConfigurationHelper.GetBusConfiguration(internalMessage) as IBusConfigurationInternal;
           
            if (internalMessage != null && busconfiguration != null)
            {

                // RX and RXTX enable Open RX, while Close RX is enabled only if the RX view is
                // currently shown.
                if (internalMessage.Direction == Direction.RX || internalMessage.Direction == Direction.RXTX)
                {
                    toolStripOpenRXLayout.Enabled = true;
                    toolStripCloseRXLayout.Enabled = busconfiguration.LayoutGenerator.IsRXViewVisible(internalMessage);
                }
                else if (internalMessage.Direction != Direction.TX)
                {
                    // Any direction other than RX, RXTX or TX is treated as both RX and TX. So TX
                    // alone sets only the TX items, while RXTX sets both.
                    toolStripOpenRXLayout.Enabled = true;
                    toolStripCloseRXLayout.Enabled = busconfiguration.LayoutGenerator.IsRXViewVisible(internalMessage);
                }
                if (internalMessage.Direction == Direction.TX || internalMessage.Direction == Direction.RXTX)
                {
                    toolStripOpenTXLayout.Enabled = true;
                    toolStripCloseTXLayout.Enabled = busconfiguration.LayoutGenerator.IsTXViewVisible(internalMessage);
                }
                else if (internalMessage.Direction != Direction.RX)
                {
                    toolStripOpenTXLayout.Enabled = true;
                    toolStripCloseTXLayout.Enabled = busconfiguration.LayoutGenerator.IsTXViewVisible(internalMessage);
                }
                

            }
            // An inactive CAN message cannot open views, but its Close items still follow
            // visibility, so a view that is already open can be closed.
            IBnCANMessage canMessage = internalMessage as IBnCANMessage;
            if (canMessage != null && busconfiguration != null && !canMessage.Active)
            {
                toolStripOpenTXLayout.Enabled = false;
                toolStripCloseTXLayout.Enabled = busconfiguration.LayoutGenerator.IsTXViewVisible(internalMessage);
                toolStripOpenRXLayout.Enabled = false;
                toolStripCloseRXLayout.Enabled = busconfiguration.LayoutGenerator.IsRXViewVisible(internalMessage);
            }
        }

        private void OnDeleteMsgClick(object sender, EventArgs e)
        {
            ((IDeletable)m_message).Delete();
        }

        /// <summary>
        /// With CheckOnClick set, Checked has already flipped when Click fires, so the new state is
        /// written to Active.
        /// </summary>
        private void OnActivateMsgClick(object sender, EventArgs e)
        {
            ((IBnCANMessage)m_message).Active = toolStripActivateMsg.Checked;
        }

        /// <summary>
        /// The wizard runs modally and is disposed when it closes.
        /// </summary>
        void OnConfigureTXMsgClick(object sender, EventArgs e)
        {
            using UDDBWizard uifWizard = new UDDBWizard(m_message);
            uifWizard.ShowDialog();
        }

        void OnCloseTXLayoutClick(object sender, EventArgs e)
        {
            if (m_message != null)
            {
                m_message.TXViewVisible = false;
            }
        }

        void OnOpenTXLayoutClick(object sender, EventArgs e)
        {
            if (m_message != null)
            {
                // Visibility is read back after the assignment; false means the layout could not
                // be shown.
                m_message.TXViewVisible = true;
                if (!m_message.TXViewVisible)
                {
                    string strMessage = m_message.TXLayoutName;
                    string[] strParams = { strMessage };
                    // The layout name is both shown in a dialog and written to the log file.
                    ErrorHandler.Show((int)CommonError.ELayOutFileNotFound, Severity.SV_ERROR, DialogFormat.Small, strParams);
                    ErrorHandler.AddToLogFile((int)CommonError.ELayOutFileNotFound, Severity.SV_ERROR, strParams);
                }
            }
        }

        void OnCloseRXLayoutClick(object sender, EventArgs e)
        {
            if (m_message != null)
            {
                m_message.RXViewVisible = false;
            }
        }

        void OnOpenRXLayoutClick(object sender, EventArgs e)
        {
            if (m_message != null)
            {
                m_message.RXViewVisible = true;
                if (!m_message.RXViewVisible)
                {
                    string strMessage = m_message.RXLayoutName;
                    string[] strParams = { strMessage };
                    ErrorHandler.Show((int)CommonError.ELayOutFileNotFound, Severity.SV_ERROR, DialogFormat.Small, strParams);
                    ErrorHandler.AddToLogFile((int)CommonError.ELayOutFileNotFound, Severity.SV_ERROR, strParams);
                }
            }
        }

        #region IContextMenuStrip Members

        object IContextMenuStrip.Tag
        {
            get
            {
                return m_message;
            }
            set
            {
                m_message = value as IBnMessage;
                // Iterates over a copy of Items so that disposing items does not change the
                // collection being enumerated.
                foreach (ToolStripItem item in new System.Collections.ArrayList(Items))
                {
                    item.Dispose();
                }
                // Fresh item instances come from InitializeComponent, so handlers attached by
                // InitMenuItems never pile up across assignments.
                this.Items.Clear();
                // Init the items of the context menu
                InitializeComponent();
                InitMenuItems();
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynamicMessageContextMenu));
            this.toolStripOpenRXLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripCloseRXLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripOpenTXLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripCloseTXLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripConfigureTXMsg = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripActivateMsg = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDeleteMsg = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // toolStripOpenRXLayout
            // 
            this.toolStripOpenRXLayout.Name = "toolStripOpenRXLayout";
            resources.ApplyResources(this.toolStripOpenRXLayout, "toolStripOpenRXLayout");
            // 
            // toolStripCloseRXLayout
            // 
            this.toolStripCloseRXLayout.Name = "toolStripCloseRXLayout";
            resources.ApplyResources(this.toolStripCloseRXLayout, "toolStripCloseRXLayout");
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            resources.ApplyResources(this.toolStripSeparator, "toolStripSeparator");
            // 
            // toolStripOpenTXLayout
            // 
            this.toolStripOpenTXLayout.Name = "toolStripOpenTXLayout";
            resources.ApplyResources(this.toolStripOpenTXLayout, "toolStripOpenTXLayout");
            // 
            // toolStripCloseTXLayout
            // 
            this.toolStripCloseTXLayout.Name = "toolStripCloseTXLayout";
            resources.ApplyResources(this.toolStripCloseTXLayout, "toolStripCloseTXLayout");
            // 
            // toolStripConfigureTXMsg
            // 
            this.toolStripConfigureTXMsg.Name = "toolStripConfigureTXMsg";
            resources.ApplyResources(this.toolStripConfigureTXMsg, "toolStripConfigureTXMsg");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripActivateMsg
            // 
            this.toolStripActivateMsg.CheckOnClick = true;
            this.toolStripActivateMsg.Name = "toolStripActivateMsg";
            resources.ApplyResources(this.toolStripActivateMsg, "toolStripActivateMsg");
            // 
            // toolStripDeleteMsg
            // 
            this.toolStripDeleteMsg.Name = "toolStripDeleteMsg";
            resources.ApplyResources(this.toolStripDeleteMsg, "toolStripDeleteMsg");
            // 
            // DynamicMessageContextMenu
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripOpenRXLayout,
            this.toolStripCloseRXLayout,
            this.toolStripSeparator,
            this.toolStripOpenTXLayout,
            this.toolStripCloseTXLayout,
            this.toolStripConfigureTXMsg,
            this.toolStripSeparator1,
            this.toolStripActivateMsg,
            this.toolStripDeleteMsg});
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
        #endregion

    }
}
