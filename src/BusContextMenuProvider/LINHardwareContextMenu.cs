/*
 * A Windows Forms context menu for a LIN hardware node, rebuilt each time a hardware object is
 * assigned through the IContextMenuStrip Tag setter. The setter stores the hardware, clears the
 * items, recreates them with InitializeComponent, and then InitMenuItems wires the filter handlers
 * and sets enabled and checked states from the hardware's monitor and filters. The click handlers
 * show the monitor, add a logging, add a filter, toggle activate-all, or delete all filters. Tag
 * must be set before the menu is used, because the constructor creates no items.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Internal;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    public class LINHardwareContextMenu : ContextMenuStrip, BusConfigurationDocument.IContextMenuStrip
    {
        #region Members
        /// <summary>
        /// Set only by the Tag setter, and read by every handler and by InitMenuItems.
        /// </summary>
        private IBnHardware m_Hardware = null;

        private IContainer components = null;
        private ToolStripMenuItem m_toolStripActivateAllFilters;
        private ToolStripMenuItem m_toolStripDeleteAllFilters;
        private ToolStripMenuItem toolStripAddFilter;
        private ToolStripMenuItem toolStripAddUnfilteredLogger;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripAddUnfilteredMonitor; 
        #endregion
        #region Constructor
        public LINHardwareContextMenu(IContainer container)
        {
            // Registering with the container lets the container dispose this menu along with its
            // other components.
            if(container != null)
                container.Add(this);
        } 
        #endregion
        #region Helper Methods
        /// <summary>
        /// Runs after InitializeComponent on every Tag assignment, so handlers go onto freshly
        /// created items and never pile up. The monitor item is disabled while the monitor view is
        /// already visible.
        /// </summary>
        private void InitMenuItems()
        {
            this.m_toolStripActivateAllFilters.Click += new EventHandler(OnMenuActivateAllFilters);
            this.toolStripAddFilter.Click += new EventHandler(OnMenuAddFilter);
            this.m_toolStripDeleteAllFilters.Click += new EventHandler(OnMenuDeleteAllFilters);
            this.toolStripAddUnfilteredMonitor.Enabled = !this.m_Hardware.Monitor.ViewVisible;
            // The filter items are only adjusted when the filters collection exists and implements
            // the internal interface; otherwise they keep their resource defaults.
            if (this.m_Hardware.MonitoringFilters != null && this.m_Hardware.MonitoringFilters is BusConfigurationDocument.IMonitoringFiltersInternal)
            {
                if (this.m_Hardware.MonitoringFilters.Count > 0)
                {
                    this.m_toolStripActivateAllFilters.Enabled = true;
                    this.m_toolStripActivateAllFilters.Checked = (this.m_Hardware.MonitoringFilters as BusConfigurationDocument.IMonitoringFiltersInternal).ActivateAllFilter;
                    this.m_toolStripDeleteAllFilters.Enabled = true;
                }
                else
                {
                    this.m_toolStripActivateAllFilters.Enabled = false;
                    this.m_toolStripDeleteAllFilters.Enabled = false;
                }
            }
        }
        /// <summary>
        /// CheckOnClick flips the check mark on its own, while this handler flips the stored
        /// ActivateAllFilter flag.
        /// </summary>
        private void OnMenuActivateAllFilters(object sender, EventArgs e)
        {
            (this.m_Hardware.MonitoringFilters as BusConfigurationDocument.IMonitoringFiltersInternal).ActivateAllFilter = !(this.m_Hardware.MonitoringFilters as BusConfigurationDocument.IMonitoringFiltersInternal).ActivateAllFilter;
        }
        private void OnMenuDeleteAllFilters(object sender, EventArgs e)
        {
            torneTec.BusNavigator.BusConfigurationDocument.IMonitoringFiltersInternal monittoringFiltersInternal = this.m_Hardware.MonitoringFilters as BusConfigurationDocument.IMonitoringFiltersInternal;
            if (monittoringFiltersInternal != null)
            {
                // Only an OK answer to the warning deletes anything; Cancel leaves the filters
                // untouched.
                DialogResultCode resultCode = BusConfigurationDocument.ErrorHandler.ShowWarning((int)BusConfigurationDocument.CommonError.DeleteAllMonitoringFilters, DialogFormat.OkCancel);
                if (DialogResultCode.OK == resultCode)
                {
                    // The filters are copied into a separate list first, so the removals don't
                    // change the collection being enumerated.
                    ArrayList deletedFilter = new ArrayList();
                    foreach (IBnMonitoringFilter filter in this.m_Hardware.MonitoringFilters)
                        deletedFilter.Add(filter);

                    for (int i = 0; i < deletedFilter.Count; i++)
                        monittoringFiltersInternal.Remove(deletedFilter[i]);
                }
            }
        }
        private void OnMenuAddFilter(object sender, EventArgs e)
        {
            using FilterSettingDialog filterDialog = new FilterSettingDialog(this.m_Hardware, BusConfigurationDocument.DialogMode.Add);
            // The modal dialog's result is not checked here.
            filterDialog.ShowDialog();
        }
        private void OnMenuAddUnfilterdLoggerClick(object sender, EventArgs e)
        {
            // The same LIN monitoring support check guards the unfiltered monitor action.
            if (!ConfigurationHelper.IsLINMonitoringSupported(m_Hardware as IHardwareInternal))
            {
                ErrorHandler.ShowError((int)CommonError.MonitorChannelIsNotSupported, DialogFormat.OK);
                return;
            }
            // The logging is added before the dialog opens, and it is removed again unless the
            // dialog returns OK, so a cancel leaves no logging behind.
            IBnLogging log = this.m_Hardware.Loggings.Add((this.m_Hardware as BusConfigurationDocument.IHardwareInternal).HardwareType);
            using CANLogging logDialog = new CANLogging(log);
            DialogResult result = logDialog.ShowDialog();

            if(result != DialogResult.OK)
            {
                (this.m_Hardware.Loggings as Loggings).Remove(log);
            }
        }
        private void OnMenuAddUnfilteredMonitorClick(object sender, EventArgs e)
        {
            if (!ConfigurationHelper.IsLINMonitoringSupported(m_Hardware as IHardwareInternal))
            {
                ErrorHandler.ShowError((int)CommonError.MonitorChannelIsNotSupported, DialogFormat.OK);
                return;
            }
            // Once the view is visible, the next rebuild of the menu disables this item.
            this.m_Hardware.Monitor.ViewVisible = true;
        }
        #endregion

        #region IContextMenuStrip Members
        /// <summary>
        /// The setter casts the value with "as", so a non-hardware value leaves m_Hardware null.
        /// </summary>
        object BusConfigurationDocument.IContextMenuStrip.Tag
        {
            get { return this.m_Hardware; }
            set 
            {
                this.m_Hardware = value as IBnHardware;
                // Clearing first stops repeated Tag assignments from adding duplicate items.
                this.Items.Clear();
                this.InitializeComponent();
                this.InitMenuItems();
            }
        }
        #endregion
        #region Component Designer Generated
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates new item objects and applies their text from resources. It adds them in menu
        /// order: monitor, logger, add filter, separator, activate all, delete all. Only the logger
        /// and monitor handlers are wired here; the rest are wired in InitMenuItems.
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
            // LINHardwareContextMenu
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
        #endregion
    }
}
