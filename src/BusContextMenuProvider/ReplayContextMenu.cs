/*
 * Builds the context menu for a replay: it can toggle activation, start or stop the replay, edit
 * its settings and remove it. Assigning Tag stores the IBnReplay, clears the items, recreates them
 * through InitializeComponent and then calls Init. Init sets enabled and checked states from
 * whether the bus configuration is online and from the replay's Active and IsReplayRunning flags.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    public class ReplayContextMenu : ContextMenuStrip, IContextMenuStrip
    {
        private IContainer components;
        private ToolStripMenuItem toolStripActivate;
        private ToolStripMenuItem toolStripStartReplay;
        private ToolStripMenuItem toolStripEditReplay;
        private ToolStripMenuItem toolStripRemoveReplay;
        private IBnReplay m_replaySettings;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReplayContextMenu));
            this.toolStripActivate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripStartReplay = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripEditReplay = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripRemoveReplay = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // toolStripActivate
            // 
            this.toolStripActivate.CheckOnClick = true;
            this.toolStripActivate.Name = "toolStripActivate";
            resources.ApplyResources(this.toolStripActivate, "toolStripActivate");
            this.toolStripActivate.Click += new System.EventHandler(this.OnMenuActivateReplayClick);
            // 
            // toolStripStartReplay
            // 
            this.toolStripStartReplay.CheckOnClick = true;

            this.toolStripStartReplay.Name = "toolStripStartReplay";
            resources.ApplyResources(this.toolStripStartReplay, "toolStripStartReplay");
            this.toolStripStartReplay.Click += new System.EventHandler(this.OnMenuStartReplayClick);
            // 
            // toolStripEditReplay
            // 
            this.toolStripEditReplay.Name = "toolStripEditReplay";
            resources.ApplyResources(this.toolStripEditReplay, "toolStripEditReplay");
            this.toolStripEditReplay.Click += new System.EventHandler(this.OnMenuEditReplayClick);
            // 
            // toolStripRemoveReplay
            // 
            this.toolStripRemoveReplay.Name = "toolStripRemoveReplay";
            resources.ApplyResources(this.toolStripRemoveReplay, "toolStripRemoveReplay");
            this.toolStripRemoveReplay.Click += new System.EventHandler(this.OnMenuRemoveReplayClick);
            // 
            // ReplayContextMenu
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStartReplay,
            this.toolStripRemoveReplay,
            this.toolStripActivate,
            this.toolStripEditReplay});
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        public ReplayContextMenu(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }        
        }        

        private void Init()
        {
            // For example, online, active and not running gives activate enabled and checked,
            // start enabled and unchecked, and edit disabled.
            toolStripActivate.Enabled = IsConfigurationOnline();
            toolStripActivate.Checked = m_replaySettings.Active;
            toolStripStartReplay.Enabled = IsConfigurationOnline() && m_replaySettings.Active;
            // Editing is allowed only while the replay is neither running nor active.
            toolStripEditReplay.Enabled = (!m_replaySettings.IsReplayRunning && !m_replaySettings.Active);
            toolStripStartReplay.Checked = m_replaySettings.IsReplayRunning;
        }

        private void OnMenuStartReplayClick(object sender, EventArgs e)
        {
            // CheckOnClick has already toggled the item, so the new check state tells the replay
            // to start or stop.
            m_replaySettings.ReplayStatusChanged(toolStripStartReplay.Checked);
        }

        /// <summary>
        /// Returns false when no bus configuration is found for the replay.
        /// </summary>
        private bool IsConfigurationOnline()
        {
            bool isConfigurationOnline = false;
            IBnBusConfiguration busConfiguration;
            busConfiguration = ConfigurationHelper.GetBusConfiguration(m_replaySettings);
            if (busConfiguration != null)
            {
                isConfigurationOnline = ((IBnBusConfigurationBase)busConfiguration).IsOnline;
            }
            return isConfigurationOnline;
        }

        private void OnMenuActivateReplayClick(object sender, EventArgs e)
        {
            if (m_replaySettings != null)
            {
                // Shows a wait cursor while Active changes, and the finally block restores it even
                // if the change throws.
                this.UseWaitCursor = true;
                Cursor cursor = this.Cursor;
                this.Cursor = Cursors.WaitCursor;
                try
                {
                    // Toggles from the replay's own Active value, not from the item's check state.
                    if (!m_replaySettings.Active)
                    {
                        m_replaySettings.Active = true;
                    }
                    else
                    {
                        m_replaySettings.Active = false;
                    }
                }
                finally
                {
                    this.Cursor = cursor;
                    this.UseWaitCursor = false;
                }

            }
        }

        private void OnMenuEditReplayClick(object sender, EventArgs e)
        {
            using ReplayDialog dlg = new ReplayDialog(m_replaySettings);
            // The edit dialog runs modally and is disposed when it closes.
            dlg.ShowDialog();
        }

        private void OnMenuRemoveReplayClick(object sender, EventArgs e)
        {
            ((IDeletable)m_replaySettings).Delete();
        }

        object IContextMenuStrip.Tag
        {
            get
            {
                return m_replaySettings;
            }
            set
            {
                m_replaySettings = value as IBnReplay;
                this.Items.Clear();
                // Init the items of the context menu
                InitializeComponent();
                Init();
            }
        }
    }
}
