using System;
using System.ComponentModel;

using System.Windows.Forms;

using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;

using torneTec.BusNavigator.BusContextMenuProvider.Properties;


namespace torneTec.BusNavigator.BusContextMenuProvider
{
    /// <summary>
    /// Implementation of the context menu strip of the configuration(BusConfiguration) <para/>
    /// This class replace the context menu, which is made with <see cref="ToolStripDropDown"/>
    /// </summary>
    /// 
    public class ConfigurationContextMenu : ContextMenuStrip, IContextMenuStrip
    {
        /// <summary>
        /// the name of the RX Layout file, in this layout are the receive messages listed for a new filter
        /// </summary>
        private const string RxLayoutName = "RX%MsgID%MsgName%CAN";
        /// <summary>
        /// name of TX Layout file, in this layout are the transmit messages listed for a new filter
        /// </summary>
        private const string TxLayoutName = "TX%MsgID%MsgName%CAN";

        /// <summary>
        /// the current selected configuration
        /// </summary>
        private IBnBusConfiguration m_Configuration = null;


        #region Designer part
        private System.ComponentModel.IContainer components = null;

        private ToolStripMenuItem toolStripAddCANFilter;

        private ToolStripMenuItem toolStripAddLINFilter;

        private ToolStripMenuItem toolStripAddUnfilteredCANLogger;
        private ToolStripMenuItem toolStripAddUnfilteredCANMonitor;

        private ToolStripSeparator seperatorForLoggers;

        private ToolStripMenuItem toolStripAddUnfilteredLINMonitor;
        private ToolStripMenuItem toolStripAddUnfilteredLINLogger;
        private ToolStripSeparator seperatorForFilters;

        private ToolStripMenuItem toolStripConfigureMonitoringSettings;
        private ToolStripMenuItem toolStripDeactivateAllReplays;
        private ToolStripSeparator toolStripSeparator;

        #endregion

        /// <summary>
        /// construct the context menu strip and added it to the container
        /// </summary>
        public ConfigurationContextMenu(IContainer container)
        {
            // With a null container the menu is not registered anywhere, so the owner must dispose
            // it directly.
            if (container != null)
            {
                container.Add(this);
            }
        }



        /// <summary>
        /// the tag of the BusConfiguration is the IBnBusConfiguration
        /// </summary>
        object IContextMenuStrip.Tag
        {
            set
            {
                // Any value that is not an IBnBusConfiguration leaves the menu with a null
                // configuration, and InitMenuItems then applies no per-protocol visibility.
                m_Configuration = value as IBnBusConfiguration;

                // remove and added all context menu items
                foreach (ToolStripItem item in new System.Collections.ArrayList(Items))
                {
                    // Disposing an item can remove it from Items, so this loop walks a snapshot
                    // instead of the live collection.
                    item.Dispose();
                }
                // The list must be empty before InitializeComponent adds a fresh set of items, or
                // the new items would sit beside stale ones.
                Items.Clear();
                // since item in the menu list are static, they have to be remove before, otherwise is a error raised
                InitializeComponent();
                // This must run after InitializeComponent, because it works on the item fields
                // that call has just recreated.
                InitMenuItems();
            }
            get
            {
                // This is null if the last value set was not an IBnBusConfiguration.
                return m_Configuration;
            }
        }

        /// <summary>
        /// set the enable and visible state of the menu items
        /// </summary>
        private void InitMenuItems()
        {
            if (m_Configuration != null)
            {
                // The item starts hidden and is shown again only if CAN or LIN hardware is
                // present.
                this.toolStripConfigureMonitoringSettings.Visible = false;

                // Monitoring view menu entries are only avialable if the protocol is present
                if (ConfigurationHelper.IsHwPresent(m_Configuration, ProtocolType.CAN))
                {
                    this.toolStripConfigureMonitoringSettings.Visible = true;
                    this.toolStripSeparator.Visible = true;
                    // Add unfiltered CAN monitor entry always contains a name so it is only enabled 
                    this.toolStripAddUnfilteredCANMonitor.Visible = true;
                    // The entry is disabled while the CAN view is already shown; its click handler
                    // only sets ViewVisible to true.
                    this.toolStripAddUnfilteredCANMonitor.Enabled = !m_Configuration.Monitors.Item(ProtocolType.CAN).ViewVisible;

                    this.toolStripAddUnfilteredCANLogger.Visible = true;
                    this.seperatorForLoggers.Visible = true;

                    this.toolStripAddCANFilter.Visible = true;
                    this.toolStripAddCANFilter.Enabled = true;
                }

                // Monitoring view menu entries are only avialable if the protocol is present
                if (ConfigurationHelper.IsHwPresent(m_Configuration, ProtocolType.LIN))
                {
                    // The LIN branch shows the settings item but leaves toolStripSeparator as the
                    // CAN branch or the resources left it.
                    this.toolStripConfigureMonitoringSettings.Visible = true;
                    // Add unfiltered LIN monitor entry always contains a name so it is only enabled 
                    this.toolStripAddUnfilteredLINMonitor.Visible = true;
                    this.toolStripAddUnfilteredLINMonitor.Enabled = !m_Configuration.Monitors.Item(ProtocolType.LIN).ViewVisible;

                    this.toolStripAddUnfilteredLINLogger.Visible = true;
                    this.toolStripAddLINFilter.Enabled = true;
                    this.toolStripAddLINFilter.Visible = true;
                    this.seperatorForFilters.Visible = true;
                }

            }

            // Available reflects the visibility that was set, while Visible reads false as long as
            // the menu itself is not shown.
            if (this.toolStripConfigureMonitoringSettings.Available)
            {
                this.toolStripConfigureMonitoringSettings.Enabled = this.GetConfigMonitoringSettingsMenuEnableState();
            }
        }


        /// <summary>
        ///  returns the enable state for the menu item "toolStripConfigureMonitoringSettings"
        /// </summary>
        private bool GetConfigMonitoringSettingsMenuEnableState()
        {
            // A configuration that does not implement IBusConfigurationInternal keeps this item
            // enabled.
            bool bIsEnabled = true;

            if (m_Configuration is IBusConfigurationInternal)
            {
                // Settings cannot be changed while monitoring is reported for a null controller or
                // a replay is running.
                if (((IBusConfigurationInternal)m_Configuration).IsMonitoring((IBnController)null) ||
                    ((IBusConfigurationInternal)m_Configuration).IsReplayRunning)
                {
                    bIsEnabled = false;
                }

            }
            return bIsEnabled;
        }

        /// <summary>
        /// Sets the new RX/TX LayoutNames to the configuration
        /// </summary>
        private void SetChangedMacroNames(string rxMacro, string txMacro)
        {
            ((IBusConfigurationInternal)m_Configuration).RaiseLayoutNameMacrosChagedEvent(txMacro, rxMacro);
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationContextMenu));
            this.toolStripAddCANFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAddLINFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAddUnfilteredCANLogger = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAddUnfilteredCANMonitor = new System.Windows.Forms.ToolStripMenuItem();
            this.seperatorForLoggers = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripAddUnfilteredLINMonitor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAddUnfilteredLINLogger = new System.Windows.Forms.ToolStripMenuItem();
            this.seperatorForFilters = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripConfigureMonitoringSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDeactivateAllReplays = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.SuspendLayout();
            // 
            // toolStripAddCANFilter
            // 
            resources.ApplyResources(this.toolStripAddCANFilter, "toolStripAddCANFilter");
            this.toolStripAddCANFilter.Name = "toolStripAddCANFilter";
            this.toolStripAddCANFilter.Click += new System.EventHandler(this.OnAddCANFilterClick);
            // 
            // toolStripAddLINFilter
            // 
            resources.ApplyResources(this.toolStripAddLINFilter, "toolStripAddLINFilter");
            this.toolStripAddLINFilter.Name = "toolStripAddLINFilter";
            this.toolStripAddLINFilter.Click += new System.EventHandler(this.OnAddLINFilterClick);
            // 
            // toolStripAddUnfilteredCANLogger
            // 
            this.toolStripAddUnfilteredCANLogger.Name = "toolStripAddUnfilteredCANLogger";
            resources.ApplyResources(this.toolStripAddUnfilteredCANLogger, "toolStripAddUnfilteredCANLogger");
            this.toolStripAddUnfilteredCANLogger.Click += new System.EventHandler(this.OnAddCANUnfilteredLoggerClick);
            // 
            // toolStripAddUnfilteredCANMonitor
            // 
            this.toolStripAddUnfilteredCANMonitor.Name = "toolStripAddUnfilteredCANMonitor";
            resources.ApplyResources(this.toolStripAddUnfilteredCANMonitor, "toolStripAddUnfilteredCANMonitor");
            this.toolStripAddUnfilteredCANMonitor.Click += new System.EventHandler(this.OnAddUnfilteredCANMonitorClick);
            // 
            // seperatorForLoggers
            // 
            this.seperatorForLoggers.Name = "seperatorForLoggers";
            resources.ApplyResources(this.seperatorForLoggers, "seperatorForLoggers");
            // 
            // toolStripAddUnfilteredLINMonitor
            // 
            this.toolStripAddUnfilteredLINMonitor.Name = "toolStripAddUnfilteredLINMonitor";
            resources.ApplyResources(this.toolStripAddUnfilteredLINMonitor, "toolStripAddUnfilteredLINMonitor");
            this.toolStripAddUnfilteredLINMonitor.Click += new System.EventHandler(this.OnAddUnfilteredLINMonitorClick);
            // 
            // toolStripAddUnfilteredLINLogger
            // 
            this.toolStripAddUnfilteredLINLogger.Name = "toolStripAddUnfilteredLINLogger";
            resources.ApplyResources(this.toolStripAddUnfilteredLINLogger, "toolStripAddUnfilteredLINLogger");
            this.toolStripAddUnfilteredLINLogger.Click += new System.EventHandler(this.OnAddLINUnfilteredLoggerClick);
            // 
            // seperatorForFilters
            // 
            this.seperatorForFilters.Name = "seperatorForFilters";
            resources.ApplyResources(this.seperatorForFilters, "seperatorForFilters");
            // 
            // toolStripConfigureMonitoringSettings
            // 
            this.toolStripConfigureMonitoringSettings.Name = "toolStripConfigureMonitoringSettings";
            resources.ApplyResources(this.toolStripConfigureMonitoringSettings, "toolStripConfigureMonitoringSettings");
            this.toolStripConfigureMonitoringSettings.Click += new System.EventHandler(this.OnConfigureMonitoringSettingsClick);
            // 
            // toolStripDeactivateAllReplays
            // 
            this.toolStripDeactivateAllReplays.Name = "toolStripDeactivateAllReplays";
            resources.ApplyResources(this.toolStripDeactivateAllReplays, "toolStripDeactivateAllReplays");
            this.toolStripDeactivateAllReplays.Click += new System.EventHandler(this.OnDeactivateAllReplaysClick);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            resources.ApplyResources(this.toolStripSeparator, "toolStripSeparator");
            // 
            // containerContextMenu
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripConfigureMonitoringSettings,
            this.toolStripDeactivateAllReplays,
            this.toolStripSeparator,
            this.toolStripAddUnfilteredCANMonitor,
            this.toolStripAddUnfilteredCANLogger,
            this.seperatorForLoggers,
            this.toolStripAddUnfilteredLINMonitor,
            this.toolStripAddUnfilteredLINLogger,
            this.seperatorForFilters,
            this.toolStripAddCANFilter,
            this.toolStripAddLINFilter});
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion

        #region Events
        /// <summary>
        /// Handles the Click event of the toolStripAddCANFilter control
        /// </summary>
        private void OnAddCANFilterClick(
            Object sender,
            EventArgs e)
        {
            using FilterSettingDialog filterControl = new FilterSettingDialog(
                m_Configuration,
                DialogMode.Add,
                ProtocolType.CAN);
            // The dialog result is ignored; the using declaration disposes the dialog once
            // ShowDialog returns.
            filterControl.ShowDialog();
        }

        /// <summary>
        /// Handles the Click event of the toolStripAddLINFilter control
        /// </summary>
        private void OnAddLINFilterClick(
            Object sender,
            EventArgs e)
        {
            using FilterSettingDialog filterControl = new FilterSettingDialog(
                    m_Configuration,
                    DialogMode.Add,
                    ProtocolType.LIN);
            filterControl.ShowDialog();
        }

        /// <summary>
        /// Handles the Click event of the toolStripAddUnfilteredCANLogger control
        /// </summary>
        private void OnAddCANUnfilteredLoggerClick(
            Object sender,
            EventArgs e)
        {
            // The logging is added before the dialog opens, so the dialog edits the live entry.
            // Any result other than OK removes it again.
            IBnLogging newLogging = m_Configuration.Loggings.Add(ProtocolType.CAN);
            using CANLogging addLoggerControl = new CANLogging(newLogging);
            // Removal goes through the concrete Loggings type, so any other Loggings
            // implementation makes this cast throw InvalidCastException.
            if (addLoggerControl.ShowDialog() != DialogResult.OK)
            {
                ((Loggings)m_Configuration.Loggings).Remove(newLogging);
            }
        }

        /// <summary>
        /// Handles the Click event of the toolStripAddUnfilteredLINLogger control
        /// </summary>
        private void OnAddLINUnfilteredLoggerClick(
            Object sender,
            EventArgs e)
        {
            // LIN loggings are edited with the same CANLogging dialog and follow the same
            // add-then-remove-on-cancel rule.
            IBnLogging newLogging = m_Configuration.Loggings.Add(ProtocolType.LIN);
            using CANLogging addLINLoggerControl = new CANLogging(newLogging);
            if (addLINLoggerControl.ShowDialog() != DialogResult.OK)
            {
                ((Loggings)m_Configuration.Loggings).Remove(newLogging);
            }
        }

        /// <summary>
        /// Handles the Click event of the toolStripAddUnfilteredCANMonitor control
        /// </summary>
        private void OnAddUnfilteredCANMonitorClick(
            Object sender,
            EventArgs e)
        {
            // Once the view is visible, the next rebuild of the menu disables this entry.
            m_Configuration.Monitors.Item(ProtocolType.CAN).ViewVisible = true;
        }

        /// <summary>
        /// Handles the Click event of the toolStripAddUnfilteredLINMonitor control
        /// </summary>
        private void OnAddUnfilteredLINMonitorClick(
            Object sender,
            EventArgs e)
        {
            m_Configuration.Monitors.Item(ProtocolType.LIN).ViewVisible = true;
        }

        /// <summary>
        /// Handles the Click event of the toolStripConfigureMonitoringSettings control
        /// </summary>
        private void OnConfigureMonitoringSettingsClick(
            Object sender,
            EventArgs e)
        {
            using ConfigureMonitoringSettings configureMonitoring = new ConfigureMonitoringSettings(m_Configuration);
            configureMonitoring.ShowDialog();
        }

        /// <summary>
        /// Handles the Click event of the toolStripDeactivateAllReplays control
        /// </summary>
        private void OnDeactivateAllReplaysClick(
            Object sender,
            EventArgs e)
        {
            // The handlers use m_Configuration without a null check. They depend on Tag having
            // been set to an IBnBusConfiguration.
            m_Configuration.DeactivateAllReplays();
        }


        #endregion

    }
}
