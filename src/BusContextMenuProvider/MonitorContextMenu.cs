/*
 * Builds the context menu for one monitor and sends each click straight back to that monitor.
 * Assigning the monitor through the IContextMenuStrip.Tag setter clears the menu, creates fresh
 * items and sets their checked, enabled and visible states from the monitor. The click handlers
 * then toggle IsMonitoring or SyncMonitoringWithParent, delete the monitor, or open a modal dialog
 * on its HostMonitoringOptions. The constructor does not create any items, so Tag must be set
 * before the menu is shown.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Internal;
using torneTec.BusNavigator.Automation.Internal;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    public class MonitorContextMenu : ContextMenuStrip, IContextMenuStrip
    {
        System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripMenuItem toolStripStartMonitor;
        private System.Windows.Forms.ToolStripMenuItem toolStripRemoveMonitor;
        private System.Windows.Forms.ToolStripMenuItem toolStripConfigureMonitoringSettings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuActivate;
     
        IBnMonitor m_Monitor = null;

        /// <summary>
        /// Adding the menu to the container ties its disposal to the container; a null container is
        /// allowed and simply skipped.
        /// </summary>
        public MonitorContextMenu( IContainer container )
        {
            if( container != null )
                container.Add( this  );
        }

        #region IContextMenuStrip Members

        object torneTec.BusNavigator.BusConfigurationDocument.IContextMenuStrip.Tag
        {
            get
            {
                return m_Monitor;
            }
            set
            {
                // The handlers and InitMenuItems use m_Monitor without a null check, so the value
                // assigned must be an IBnMonitor.
                m_Monitor = value as IBnMonitor;

                // New item objects are created on every assignment, so clearing first keeps a
                // repeated Tag assignment from leaving earlier items in the menu.
                this.Items.Clear();

                InitializeComponent();
                InitMenuItems();
            }
        }

        /// <summary>
        /// The Activate item and the settings item are locked while monitoring runs, and Start is
        /// offered only when the monitor, seen as an IBnMonitoringConfigurationProvider, supports
        /// monitoring.
        /// </summary>
        private void InitMenuItems()
        {
            toolStripStartMonitor.Enabled   = ConfigurationHelper.IsMonitoringSupported( m_Monitor as IBnMonitoringConfigurationProvider );
            // The cast expects the monitor to also implement IMonitorInternal.
            toolStripMenuActivate.Checked   = (m_Monitor as IMonitorInternal).SyncMonitoringWithParent;
            toolStripMenuActivate.Enabled   = !(m_Monitor.IsMonitoring);
            toolStripConfigureMonitoringSettings.Enabled = !(m_Monitor.IsMonitoring);

            SetActivateMenuVisibilty();

            toolStripStartMonitor.Checked = m_Monitor.IsMonitoring;
        }

        private void SetActivateMenuVisibilty()
        {
            // For example, a monitor directly under the bus configuration hides Activate, and so
            // does a monitor under a filter that sits directly under it; deeper nesting leaves
            // Activate shown.
            toolStripMenuActivate.Visible = !( m_Monitor.Parent is IBnBusConfiguration );

            if ( m_Monitor.Parent is IBnMonitoringFilter &&  ( m_Monitor.Parent as IBnMonitoringFilter ).Parent is IBnBusConfiguration  )
                toolStripMenuActivate.Visible = false;
        }
        #endregion
        #region event handlers
        private void OnMenuRemoveMonitorClick(object sender, EventArgs e)
        {
            ( m_Monitor as IDeletable).Delete();
        }

        private void OnMenuStartMonitorClick(object sender, EventArgs e)
        {
            // CheckOnClick has already flipped Checked before Click fires, so the new menu state
            // is what gets written to IsMonitoring.
            m_Monitor.IsMonitoring = toolStripStartMonitor.Checked;
        }

        private void OnMenuConfigureMonitoringSettingsClick(object sender, EventArgs e)
        {
            using MonitorConfigureMonitoringSettings dlg = new MonitorConfigureMonitoringSettings(m_Monitor.HostMonitoringOptions);
            dlg.ShowDialog();
        }

        private void OnMenuActivateClick(object sender, EventArgs e)
        {
            (m_Monitor as IMonitorInternal).SyncMonitoringWithParent = toolStripMenuActivate.Checked;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonitorContextMenu));
            this.toolStripStartMonitor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripRemoveMonitor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripConfigureMonitoringSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuActivate = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // toolStripStartMonitor
            // 
            this.toolStripStartMonitor.CheckOnClick = true;
            this.toolStripStartMonitor.Name = "toolStripStartMonitor";
            resources.ApplyResources(this.toolStripStartMonitor, "toolStripStartMonitor");
            this.toolStripStartMonitor.Click += new System.EventHandler(this.OnMenuStartMonitorClick);
            // 
            // toolStripRemoveMonitor
            // 
            this.toolStripRemoveMonitor.Name = "toolStripRemoveMonitor";
            resources.ApplyResources(this.toolStripRemoveMonitor, "toolStripRemoveMonitor");
            this.toolStripRemoveMonitor.Click += new System.EventHandler(this.OnMenuRemoveMonitorClick);
            // 
            // toolStripConfigureMonitoringSettings
            // 
            this.toolStripConfigureMonitoringSettings.Name = "toolStripConfigureMonitoringSettings";
            resources.ApplyResources(this.toolStripConfigureMonitoringSettings, "toolStripConfigureMonitoringSettings");
            this.toolStripConfigureMonitoringSettings.Click += new System.EventHandler(this.OnMenuConfigureMonitoringSettingsClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripMenuActivate
            // 
            this.toolStripMenuActivate.CheckOnClick = true;
            this.toolStripMenuActivate.Name = "toolStripMenuActivate";
            resources.ApplyResources(this.toolStripMenuActivate, "toolStripMenuActivate");
            this.toolStripMenuActivate.Click += new System.EventHandler(this.OnMenuActivateClick);
            // 
            // MonitorContextMenu
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStartMonitor,
            this.toolStripRemoveMonitor,
            this.toolStripMenuActivate,
            this.toolStripConfigureMonitoringSettings});
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion
    }
}
