/*
 * Builds the context menu for a LIN message, which opens and closes the message's RX and TX layout
 * views. Assigning Tag stores the message, clears the items and recreates four items through
 * InitializeComponent, all disabled and with their Click handlers already wired.
 * EnableStripOnMessageType then enables items according to the message direction and the current
 * view visibility. The handlers only set RXViewVisible or TXViewVisible, and report nothing if a
 * view fails to appear.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    public class LINMessageContextMenu : ContextMenuStrip, IContextMenuStrip
    {
        private IBnMessage m_Message;
        private IContainer components;
        private ToolStripMenuItem toolStripOpenRxLayout;
        private ToolStripMenuItem toolStripOpenTxLayout;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripCloseRxlayout;
        private ToolStripMenuItem toolStripCloseTxLayout;

        public LINMessageContextMenu(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        void InitMenuItems()
        {
            EnableStripOnMessageType();
        }

        private void EnableStripOnMessageType()
        {
            // When Tag was not an IBnMessage, every item stays disabled as InitializeComponent
            // created it.
            if (m_Message != null)
            {
                IBusConfigurationInternal busconfig;
                // The configuration's LayoutGenerator says whether each view is shown, and that
                // decides whether the Close items are enabled.
                busconfig = ConfigurationHelper.GetBusConfiguration(m_Message) as
                                             IBusConfigurationInternal;

                // RX or RXTX enables Open RX, and Close RX only while the RX view is visible.
                if (m_Message.Direction == Direction.RX || m_Message.Direction == Direction.RXTX)
                {
                    toolStripOpenRxLayout.Enabled = true;
                    toolStripCloseRxlayout.Enabled = busconfig.LayoutGenerator.IsRXViewVisible(m_Message);
                }
                else if (m_Message.Direction != Direction.TX)
                {
                    // Directions other than RX, RXTX and TX enable both the RX and TX pairs.
                    toolStripOpenRxLayout.Enabled = true;
                    toolStripCloseRxlayout.Enabled = busconfig.LayoutGenerator.IsRXViewVisible(m_Message);
                }
                // TX or RXTX enables Open TX, and Close TX only while the TX view is visible.
                if (m_Message.Direction == Direction.TX || m_Message.Direction == Direction.RXTX)
                {
                    toolStripOpenTxLayout.Enabled = true;
                    toolStripCloseTxLayout.Enabled = busconfig.LayoutGenerator.IsTXViewVisible(m_Message);
                }
                else if (m_Message.Direction != Direction.RX)
                {
                    toolStripOpenTxLayout.Enabled = true;
                    toolStripCloseTxLayout.Enabled = busconfig.LayoutGenerator.IsTXViewVisible(m_Message);
                }
            }
        }

        void OnMenuCloseRxlayoutClick(object sender, EventArgs e)
        {
            if (m_Message != null)
            {
                m_Message.RXViewVisible = false;
            }
        }

        void OnMenuCloseTxLayoutClick(object sender, EventArgs e)
        {
            if (m_Message != null)
            {
                m_Message.TXViewVisible = false;
            }
        }

        void OnMenuOpenRxLayoutClick(object sender, EventArgs e)
        {
            if (m_Message != null)
            {
                m_Message.RXViewVisible = true;
            }
        }

        void OnMenuOpenTxLayoutClick(object sender, EventArgs e)
        {
            if (m_Message != null)
            {
                m_Message.TXViewVisible = true;
            }  
        }

        #region IContextMenuStrip Members

        object IContextMenuStrip.Tag
        {
            get
            {
                return m_Message;
            }
            set
            {
                m_Message = value as IBnMessage;
                // Handlers are attached inside InitializeComponent to new item instances, so each
                // assignment gets one handler per item.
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
            // Releases the components container when disposing from managed code, then the strip
            // itself.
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
            this.toolStripOpenRxLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripOpenTxLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripCloseRxlayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripCloseTxLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // toolStripOpenRxLayout
            // 
            this.toolStripOpenRxLayout.Enabled = false;
            this.toolStripOpenRxLayout.Name = "toolStripOpenRxLayout";
            this.toolStripOpenRxLayout.Size = new System.Drawing.Size(163, 22);
            this.toolStripOpenRxLayout.Text = "Open RX Layout";
            this.toolStripOpenRxLayout.Click += new System.EventHandler(this.OnMenuOpenRxLayoutClick);
            // 
            // toolStripOpenTxLayout
            // 
            this.toolStripOpenTxLayout.Enabled = false;
            this.toolStripOpenTxLayout.Name = "toolStripOpenTxLayout";
            this.toolStripOpenTxLayout.Size = new System.Drawing.Size(163, 22);
            this.toolStripOpenTxLayout.Text = "Open TX Layout";
            this.toolStripOpenTxLayout.Click += new System.EventHandler(this.OnMenuOpenTxLayoutClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(160, 6);
            // 
            // toolStripCloseRxlayout
            // 
            this.toolStripCloseRxlayout.Enabled = false;
            this.toolStripCloseRxlayout.Name = "toolStripCloseRxlayout";
            this.toolStripCloseRxlayout.Size = new System.Drawing.Size(163, 22);
            this.toolStripCloseRxlayout.Text = "Close RX Layout";
            this.toolStripCloseRxlayout.Click += new System.EventHandler(this.OnMenuCloseRxlayoutClick);
            // 
            // toolStripCloseTxLayout
            // 
            this.toolStripCloseTxLayout.Enabled = false;
            this.toolStripCloseTxLayout.Name = "toolStripCloseTxLayout";
            this.toolStripCloseTxLayout.Size = new System.Drawing.Size(163, 22);
            this.toolStripCloseTxLayout.Text = "Close TX Layout";
            this.toolStripCloseTxLayout.Click += new System.EventHandler(this.OnMenuCloseTxLayoutClick);
            // 
            // LINMessageContextMenu
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripOpenRxLayout,
            this.toolStripCloseRxlayout,
            this.toolStripSeparator1,
            this.toolStripOpenTxLayout,
            this.toolStripCloseTxLayout});
            this.Size = new System.Drawing.Size(164, 98);
            this.ResumeLayout(false);

        }
		#endregion
    }
}
