/*
 * Three context menus (one each for a bus message, a hardware node and a monitoring filter)
 * rebuild themselves every time their IContextMenuStrip.Tag is assigned. The setter stores the
 * object through an "as" cast, clears Items, re-runs InitializeComponent to create fresh items,
 * and then calls a per-class init method that attaches click handlers and sets Enabled and Checked
 * from the target's current state. The click handlers then act on that stored object: they show or
 * hide views, add or remove loggings and filters, and open edit dialogs. Failures are reported
 * through ErrorHandler dialogs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator;
using torneTec.BusNavigator.Internal;



namespace torneTec.BusNavigator.BusContextMenuProvider
{
    /// <summary>
    /// Context menu for a message node, with open/close items for its RX and TX layout views.
    /// </summary>
    internal class MessageContextMenu : ContextMenuStrip, IContextMenuStrip
    {
        private ToolStripMenuItem toolStripOpenTXLayout;
        private ToolStripMenuItem toolStripOpenRXLayout;
        private ToolStripMenuItem toolStripCloseTXLayout;
        private ToolStripMenuItem toolStripCloseRXLayout;
        private ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Assigned only through the Tag setter; it becomes null when Tag is not an IBnMessage, and
        /// then every item stays disabled and every handler does nothing.
        /// </summary>
        private IBnMessage m_Message;

        /// <summary>
        /// Items are not created here: the item fields stay null until Tag is first set. Adding the
        /// menu to a non-null container ties its disposal to that container.
        /// </summary>
        public MessageContextMenu(System.ComponentModel.IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        #region IContextMenuStrip Members

        object IContextMenuStrip.Tag
        {
            get
            {
                return m_Message;
            }
            // Order matters: InitializeComponent must create the item instances before InitMenu
            // dereferences them. Because the instances are new on each set, handlers and Enabled
            // states from an earlier target do not carry over.
            set
            {
                m_Message = value as IBnMessage;
                Items.Clear();
                InitializeComponent();
                InitMenu();
            }
        }

        #endregion

        /// <summary>
        /// Menu order is RX open, RX close, separator, TX open, TX close; texts and other
        /// localizable properties come from the class's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageContextMenu));
            this.toolStripOpenTXLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripOpenRXLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripCloseTXLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripCloseRXLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SuspendLayout();
            // 
            // toolStripOpenTXLayout
            // 
            this.toolStripOpenTXLayout.Name = "toolStripOpenTXLayout";
            resources.ApplyResources(this.toolStripOpenTXLayout, "toolStripOpenTXLayout");
            // 
            // toolStripOpenRXLayout
            // 
            this.toolStripOpenRXLayout.Name = "toolStripOpenRXLayout";
            resources.ApplyResources(this.toolStripOpenRXLayout, "toolStripOpenRXLayout");
            // 
            // toolStripCloseTXLayout
            // 
            this.toolStripCloseTXLayout.Name = "toolStripCloseTXLayout";
            resources.ApplyResources(this.toolStripCloseTXLayout, "toolStripCloseTXLayout");
            // 
            // toolStripCloseRXLayout
            // 
            this.toolStripCloseRXLayout.Name = "toolStripCloseRXLayout";
            resources.ApplyResources(this.toolStripCloseRXLayout, "toolStripCloseRXLayout");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // MessageContextMenu
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripOpenRXLayout,
            this.toolStripCloseRXLayout,
            this.toolStripSeparator1,
            this.toolStripOpenTXLayout,
            this.toolStripCloseTXLayout});
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        #region Menu Items actions

        /// <summary>
        /// Every item is disabled first, so any case EnableStripOnMessageType does not enable stays
        /// off.
        /// </summary>
        private void InitMenu()
        {
            toolStripOpenTXLayout.Click += new EventHandler(OnMenuOpenTxlayout);
            toolStripOpenRXLayout.Click += new EventHandler(OnMenuOpenRxlayout);
            toolStripCloseRXLayout.Click += new EventHandler(OnMenuCloseRxlayout);
            toolStripCloseTXLayout.Click += new EventHandler(OnMenuCloseTxlayout);

            toolStripOpenRXLayout.Enabled = false;
            toolStripCloseRXLayout.Enabled = false;
            toolStripOpenTXLayout.Enabled = false;
            toolStripCloseTXLayout.Enabled = false;
            EnableStripOnMessageType();
        }

        /// <summary>
        /// Traced by direction: TX enables only the RX pair, RX enables only the TX pair, and RXTX
        /// enables both. Any other value enables both through the else-if branches. In each pair,
        /// the open item is always enabled, and the close item is enabled only when the layout
        /// generator reports that view as visible.
        /// </summary>
        private void EnableStripOnMessageType()
        {
            // Read before the type check but only used inside the branch where the message is an
            // IMessageInternal.
            IBusConfigurationInternal busConfiguration = ConfigurationHelper.GetBusConfiguration(m_Message) as IBusConfigurationInternal;
            IMessageInternal msg = m_Message as IMessageInternal;
            if (msg != null)
            {
                if (m_Message.Direction == Direction.TX || m_Message.Direction == Direction.RXTX)
                {
                    toolStripOpenRXLayout.Enabled = true;
                    toolStripCloseRXLayout.Enabled = busConfiguration.LayoutGenerator.IsRXViewVisible(m_Message);
                }
                else if (m_Message.Direction != Direction.RX)
                {
                    toolStripOpenRXLayout.Enabled = true;
                    toolStripCloseRXLayout.Enabled = busConfiguration.LayoutGenerator.IsRXViewVisible(m_Message);
                }
                if (m_Message.Direction == Direction.RX || m_Message.Direction == Direction.RXTX)
                {
                    toolStripOpenTXLayout.Enabled = true;
                    toolStripCloseTXLayout.Enabled = busConfiguration.LayoutGenerator.IsTXViewVisible(m_Message);
                }
                else if (m_Message.Direction != Direction.TX)
                {
                    toolStripOpenTXLayout.Enabled = true;
                    toolStripCloseTXLayout.Enabled = busConfiguration.LayoutGenerator.IsTXViewVisible(m_Message);
                }
            }

        }
        /// <summary>
        /// Writes TXViewVisible, then reads it back; a false result means the view did not open, so
        /// the TX layout name is shown in an error dialog and also written to the log file.
        /// </summary>
        private void OnMenuOpenTxlayout(object sender, EventArgs e)
        {
            if (m_Message != null)
            {
                m_Message.TXViewVisible = true;
                if (!m_Message.TXViewVisible)
                {
                    string[] strArr = new string[] { m_Message.TXLayoutName };
                    ErrorHandler.Show((int)CommonError.DsUiMsgOpenViewFailed, Severity.Error, DialogFormat.Ok, strArr);
                    ErrorHandler.AddToLogFile((int)CommonError.DsUiMsgOpenViewFailed, Severity.Error, strArr);
                }
            }
        }

        /// <summary>
        /// RX counterpart of OnMenuOpenTxlayout: the same read-back check after writing
        /// RXViewVisible, and the same error dialog and log entry using the RX layout name.
        /// </summary>
        private void OnMenuOpenRxlayout(object sender, EventArgs e)
        {
            if (m_Message != null)
            {
                m_Message.RXViewVisible = true;
                if (!m_Message.RXViewVisible)
                {
                    string[] strArr = new string[] { m_Message.RXLayoutName };
                    ErrorHandler.Show((int)CommonError.DsUiMsgOpenViewFailed, Severity.Error, DialogFormat.Ok, strArr);
                    ErrorHandler.AddToLogFile((int)CommonError.DsUiMsgOpenViewFailed, Severity.Error, strArr);
                }
            }
        }

        /// <summary>
        /// Closing just clears the flag; unlike opening, nothing is read back or reported.
        /// </summary>
        private void OnMenuCloseRxlayout(object sender, EventArgs e)
        {
            if (m_Message != null)
            {
                m_Message.RXViewVisible = false;
            } 
        }

        private void OnMenuCloseTxlayout(object sender, EventArgs e)
        {
            if (m_Message != null)
            {
                m_Message.TXViewVisible = false;
            }

        }

        #endregion
    }


    /// <summary>
    /// Context menu for a hardware node, offering unfiltered monitor, unfiltered logger and filter
    /// creation, plus a separator and actions across all of the hardware's monitoring filters.
    /// </summary>
    public class HardwareContextMenu: ContextMenuStrip, IContextMenuStrip
    {
        #region private variables

        private System.ComponentModel.IContainer components;
        private ToolStripMenuItem m_toolStripActivateAllFilters;
        private ToolStripMenuItem m_toolStripDeleteAllFilters;        
        private ToolStripMenuItem toolStripAddFilter;
        private ToolStripMenuItem toolStripAddUnfilteredLogger;
        private ToolStripMenuItem toolStripAddUnfilteredMonitor;
        private ToolStripSeparator toolStripSeparator1;

        private IBnHardware m_Hardware = null;

        #endregion

        #region protected method

        /// <summary>
        /// Releases the components container when disposing, before the base ContextMenuStrip
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #endregion

        /// <summary>
        /// Unlike the other items, the logger and monitor Click handlers are attached here.
        /// CheckOnClick makes the activate-all item flip its own check mark on each click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HardwareContextMenu));
            this.m_toolStripActivateAllFilters = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripDeleteAllFilters = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAddFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAddUnfilteredLogger = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAddUnfilteredMonitor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SuspendLayout();
            // 
            // m_toolStripActivateAllFilters
            // 
            this.m_toolStripActivateAllFilters.CheckOnClick = true;
            this.m_toolStripActivateAllFilters.Name = "m_toolStripActivateAllFilters";
            resources.ApplyResources(this.m_toolStripActivateAllFilters, "m_toolStripActivateAllFilters");
            // 
            // m_toolStripDeleteAllFilters
            // 
            this.m_toolStripDeleteAllFilters.Name = "m_toolStripDeleteAllFilters";
            resources.ApplyResources(this.m_toolStripDeleteAllFilters, "m_toolStripDeleteAllFilters");
            // 
            // toolStripAddFilter
            // 
            this.toolStripAddFilter.Name = "toolStripAddFilter";
            resources.ApplyResources(this.toolStripAddFilter, "toolStripAddFilter");
            // 
            // toolStripAddUnfilteredLogger
            // 
            this.toolStripAddUnfilteredLogger.Name = "toolStripAddUnfilteredLogger";
            resources.ApplyResources(this.toolStripAddUnfilteredLogger, "toolStripAddUnfilteredLogger");
            this.toolStripAddUnfilteredLogger.Click += new System.EventHandler(this.OnMenuAddUnfilterdLoggerClick);
            // 
            // toolStripAddUnfilteredMonitor
            // 
            this.toolStripAddUnfilteredMonitor.Name = "toolStripAddUnfilteredMonitor";
            resources.ApplyResources(this.toolStripAddUnfilteredMonitor, "toolStripAddUnfilteredMonitor");
            this.toolStripAddUnfilteredMonitor.Click += new System.EventHandler(this.OnMenuAddUnfilteredMonitorClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // HardwareContextMenu
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripAddUnfilteredMonitor,
            this.toolStripAddUnfilteredLogger,
            this.toolStripAddFilter,
            this.toolStripSeparator1,
            this.m_toolStripActivateAllFilters,
            this.m_toolStripDeleteAllFilters});
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        #region Constructor

        public HardwareContextMenu(System.ComponentModel.IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
        }
        #endregion

        #region Menu item actions

        /// <summary>
        /// Requires m_Hardware to be non-null, since it reads Monitor without a check. If
        /// MonitoringFilters is null or not an IMonitoringFiltersInternal, the activate/delete
        /// items keep the state InitializeComponent left them in.
        /// </summary>
        private void InitMenuItems()
        {
            m_toolStripActivateAllFilters.Click += new EventHandler(OnMenuActivateAllFilters);
            toolStripAddFilter.Click += new EventHandler(OnMenuAddFilter);
            m_toolStripDeleteAllFilters.Click += new EventHandler(OnMenuDeleteAllFilters);
            // The unfiltered-monitor item is offered only while the monitor view is hidden.
            if (!m_Hardware.Monitor.ViewVisible)
            {
                toolStripAddUnfilteredMonitor.Enabled = true;

            }
            else
            {
                toolStripAddUnfilteredMonitor.Enabled = false;
            }
            if (m_Hardware.MonitoringFilters != null && m_Hardware.MonitoringFilters is IMonitoringFiltersInternal)
            {
                if (m_Hardware.MonitoringFilters.Count > 0)
                {
                    m_toolStripActivateAllFilters.Enabled = true;
                    // Seeds the check mark from ActivateAllFilter so that CheckOnClick and
                    // OnMenuActivateAllFilters flip the two in step afterwards.
                    m_toolStripActivateAllFilters.Checked = ((IMonitoringFiltersInternal)m_Hardware.MonitoringFilters).ActivateAllFilter;
                    m_toolStripDeleteAllFilters.Enabled = true;
                }
                else
                {
                    m_toolStripActivateAllFilters.Enabled = false;
                    m_toolStripDeleteAllFilters.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Inverts ActivateAllFilter; the check mark has already been toggled by CheckOnClick, so
        /// both now show the same value.
        /// </summary>
        private void OnMenuActivateAllFilters(object sender, EventArgs e)
        {
            (m_Hardware.MonitoringFilters as IMonitoringFiltersInternal).ActivateAllFilter = !(m_Hardware.MonitoringFilters as IMonitoringFiltersInternal).ActivateAllFilter;
        }

        /// <summary>
        /// Nothing is removed unless the filters are an IMonitoringFiltersInternal and the user
        /// answers Yes to the warning.
        /// </summary>
        private void OnMenuDeleteAllFilters(object sender, EventArgs e)
        {
            IMonitoringFiltersInternal monitorFilters = m_Hardware.MonitoringFilters as IMonitoringFiltersInternal;
            if(monitorFilters != null)
            {
                DialogResultCode result = ErrorHandler.ShowWarning((int)CommonError.DsUiAskDeleteAllFilters, DialogFormat.YesNo);
                if (result == DialogResultCode.Yes)
                {
                    // Filters are copied into a separate list first so that Remove is never called
                    // on the collection while it is being enumerated.
                    System.Collections.ArrayList removeFilters = new System.Collections.ArrayList();
                    foreach (IBnMonitoringFilter monitoringFilter in m_Hardware.MonitoringFilters)
                    {
                        removeFilters.Add(monitoringFilter);
                    }

                    for (int i = 0; i < removeFilters.Count; i++)
                    {
                        monitorFilters.Remove(removeFilters[i]);
                    }
                }
            }
        }


        /// <summary>
        /// Opens the filter dialog in Add mode for this hardware; the using declaration disposes it
        /// once the modal dialog closes.
        /// </summary>
        private void OnMenuAddFilter(object sender, EventArgs e)
        {
            using FilterSettingDialog filterSetting = new FilterSettingDialog(m_Hardware, DialogMode.Add);
            filterSetting.ShowDialog();
        }

        private void OnMenuAddUnfilterdLoggerClick(object sender, EventArgs e)
        {
            // The logging is added before the editor opens, so the form edits a live entry. Any
            // result other than OK removes it again; for example, pressing Cancel leaves Loggings
            // with the same count as before the click.
            IBnLogging logging = m_Hardware.Loggings.Add((m_Hardware as IHardwareInternal).HardwareType);
            using CANLogging logginForm = new CANLogging( logging );
            DialogResult result = logginForm.ShowDialog();
            if (result != DialogResult.OK)
            {
				(m_Hardware.Loggings as Loggings).Remove( logging );
            }
        }

        /// <summary>
        /// No check is needed here because InitMenuItems disables this item while the monitor view
        /// is already visible.
        /// </summary>
        private void OnMenuAddUnfilteredMonitorClick(object sender, EventArgs e)
        {
            m_Hardware.Monitor.ViewVisible = true;
        }

        #endregion


        #region IContextMenuStrip Members

        object IContextMenuStrip.Tag
        {
            get
            {
                return m_Hardware;
            }
            // Same rebuild pattern as the message menu: the hardware is stored first because
            // InitMenuItems reads it right after InitializeComponent creates the items.
            set
            {
                m_Hardware = value as IBnHardware;
                Items.Clear();
                InitializeComponent();
                InitMenuItems();
            }
        }

        #endregion
    }


    /// <summary>
    /// Context menu for one monitoring filter, with edit, remove, add-logger and add-monitor items.
    /// </summary>
    public class FilterContextMenu : ContextMenuStrip, IContextMenuStrip
    {
        #region private elements

        private IBnMonitoringFilter m_monitorFilter = null;
        private System.ComponentModel.IContainer components;       
        private ToolStripMenuItem toolStripEditFilter;
        private ToolStripMenuItem toolStripRemoveFilter;
        private ToolStripMenuItem toolStripAddMonitor;
        private ToolStripMenuItem toolStripAddLogger;
        private ToolStripSeparator toolStripSeparator1;
        #endregion

        #region constructor

        public FilterContextMenu(System.ComponentModel.IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
        }
        #endregion

        #region Init Menu item

        /// <summary>
        /// Requires m_monitorFilter to be non-null; add-monitor is enabled only while the filter's
        /// monitor view is hidden.
        /// </summary>
        private void InitMenuItems()
        {
            toolStripEditFilter.Click += new EventHandler(OnEditFilterClick);
            toolStripRemoveFilter.Click += new EventHandler(OnRemoveFilterClick);
            toolStripAddMonitor.Click += new EventHandler(OnAddMonitorClick);
            toolStripAddLogger.Click += new EventHandler(OnAddLoggerClick);
            if (!m_monitorFilter.Monitor.ViewVisible)
            {
                toolStripAddMonitor.Enabled = true;
            }
            else
            {
                toolStripAddMonitor.Enabled = false;
            }
        }

        #endregion

        #region Menu Item Action

        /// <summary>
        /// FlexRay filters use their own dialog and return early. Other filters get a
        /// FilterSettingDialog whose level follows the parent type: hardware, controller, or bus
        /// configuration as system. Any other parent opens nothing, and any exception raised here
        /// shows the cannot-edit error.
        /// </summary>
        private void OnEditFilterClick(object sender, EventArgs e)
        {
            try
            {
                FilterSettingDialog filterSetting;
                if ((m_monitorFilter as IMonitoringFilterInternal).ProtocolType == ProtocolType.FLEXRAY)
                {
                    using FlexRayFilterSettingDialog flexRayFilterSetting = new FlexRayFilterSettingDialog(m_monitorFilter, ProtocolType.FLEXRAY, DialogMode.Edit, out bool canEdit);
                    flexRayFilterSetting.ShowDialog();
                    return;
                }
                if (m_monitorFilter.Parent is IBnHardware)
                {
                    filterSetting = new FilterSettingDialog(m_monitorFilter, DialogMode.Edit, FilterAtLevel.Hardware);
                }
                else if (m_monitorFilter.Parent is IBnController)
                {
                    filterSetting = new FilterSettingDialog(m_monitorFilter, DialogMode.Edit, FilterAtLevel.Controller);
                }
                else if (m_monitorFilter.Parent is IBnBusConfiguration)
                {
                    filterSetting = new FilterSettingDialog(m_monitorFilter, DialogMode.Edit, FilterAtLevel.System);
                }
                else
                {
                    return;
                }
                // Disposes whichever dialog a branch built once ShowDialog returns.
                using (filterSetting)
                {
                    filterSetting.ShowDialog();
                }
            }
            catch
            {
                ErrorHandler.ShowError((int)CommonError.DsUiCannotEditFilterProperties, DialogFormat.Ok);
            }
        }

        /// <summary>
        /// Removal is delegated entirely to the filter's own IDeletable.Delete.
        /// </summary>
        private void OnRemoveFilterClick(object sender, EventArgs e)
        {
            (m_monitorFilter as IDeletable).Delete();
        }

        /// <summary>
        /// Returns false for a null collection; otherwise it reports whether this menu's filter is
        /// in it.
        /// </summary>
        private bool IsSatisfyFilterCondition(IMonitoringFiltersInternal monitorFilters)
        {
            if (monitorFilters == null)
            {
                return false;
            }
            return monitorFilters.IsFilterPresent(m_monitorFilter);
        }

        /// <summary>
        /// The LIN support check covers a hardware parent directly and a controller parent through
        /// the controller's own parent hardware. Any other parent skips the check. The logging then
        /// follows the add, edit, and remove-on-cancel sequence used for hardware, typed by the
        /// filter's protocol.
        /// </summary>
        private void OnAddLoggerClick(object sender, EventArgs e)
        {
            if (m_monitorFilter.Parent is IBnHardware && !ConfigurationHelper.IsLINMonitoringSupported(m_monitorFilter.Parent as IHardwareInternal))
            {
                ErrorHandler.ShowError((int)(CommonError.DsUiAddLoggerForLINNotSupported), DialogFormat.Ok);
                return;
            }
            else if (m_monitorFilter.Parent is IBnController && 
                !ConfigurationHelper.IsLINMonitoringSupported((m_monitorFilter.Parent as IBnController).Parent as IHardwareInternal))
            {
                // controller parent is hardware and check whether the monitoring is supported for hardware.
                ErrorHandler.ShowError((int)(CommonError.DsUiAddLoggerForLINNotSupported), DialogFormat.Ok);
                return;
            }

            IBnLogging logging = m_monitorFilter.Loggings.Add((m_monitorFilter as IMonitoringFilterInternal).ProtocolType);

            using CANLogging logginForm = new CANLogging(logging);
            DialogResult result = logginForm.ShowDialog();
            if (result != DialogResult.OK)
            {
                (m_monitorFilter.Loggings as Loggings).Remove(logging);
            }
        }

        /// <summary>
        /// Same parent checks as OnAddLoggerClick, but reported with the monitor-channel error
        /// code; the monitor view is shown only when both checks pass.
        /// </summary>
        private void OnAddMonitorClick(object sender, EventArgs e)
        {
            if (m_monitorFilter.Parent is IBnHardware && !ConfigurationHelper.IsLINMonitoringSupported(m_monitorFilter.Parent as IHardwareInternal))
            {
                ErrorHandler.ShowError((int)(CommonError.MonitorChannelIsNotSupported), DialogFormat.Ok);
                return;
            }
            else if (m_monitorFilter.Parent is IBnController &&
                !ConfigurationHelper.IsLINMonitoringSupported((m_monitorFilter.Parent as IBnController).Parent as IHardwareInternal))
            {
                // controller parent is hardware and check whether the monitoring is supported for hardware.
                ErrorHandler.ShowError((int)(CommonError.MonitorChannelIsNotSupported), DialogFormat.Ok);
                return;
            }
            m_monitorFilter.Monitor.ViewVisible = true;
        }
        
        #endregion

        #region IContextMenuStrip Members

        object IContextMenuStrip.Tag
        {
            get
            {
                return m_monitorFilter;
            }
            // Same rebuild sequence as the other menus: store the filter, clear Items, create the
            // items, then wire handlers and set Enabled.
            set
            {
                m_monitorFilter = value as IBnMonitoringFilter;
                Items.Clear();
                InitializeComponent();
                InitMenuItems();
            }
        }

        #endregion
        /// <summary>
        /// No handlers are attached here; InitMenuItems wires all four after this runs. Order is
        /// edit, remove, separator, add logger, add monitor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterContextMenu));
            this.toolStripEditFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripRemoveFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAddMonitor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAddLogger = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SuspendLayout();
            // 
            // toolStripEditFilter
            // 
            this.toolStripEditFilter.Name = "toolStripEditFilter";
            resources.ApplyResources(this.toolStripEditFilter, "toolStripEditFilter");
            // 
            // toolStripRemoveFilter
            // 
            this.toolStripRemoveFilter.Name = "toolStripRemoveFilter";
            resources.ApplyResources(this.toolStripRemoveFilter, "toolStripRemoveFilter");
            // 
            // toolStripAddMonitor
            // 
            this.toolStripAddMonitor.Name = "toolStripAddMonitor";
            resources.ApplyResources(this.toolStripAddMonitor, "toolStripAddMonitor");
            // 
            // toolStripAddLogger
            // 
            this.toolStripAddLogger.Name = "toolStripAddLogger";
            resources.ApplyResources(this.toolStripAddLogger, "toolStripAddLogger");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // FilterContextMenu
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripEditFilter,
            this.toolStripRemoveFilter,
            this.toolStripSeparator1,
            this.toolStripAddLogger,
            this.toolStripAddMonitor});
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Same disposal sequence as HardwareContextMenu: the components container first, then the
        /// base menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        } 

        
    }
}
