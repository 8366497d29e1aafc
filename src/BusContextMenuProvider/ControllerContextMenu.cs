/*
 * Context menu for a controller that stays empty until its explicit IContextMenuStrip.Tag setter
 * receives a controller. That setter stores the controller, clears the items, rebuilds them from
 * resources, subscribes the click handlers and sets checked, enabled and visible states from the
 * controller. The handlers then act on the stored controller: toggling or removing all monitoring
 * filters, adding a filter, replay or logger through dialogs, choosing which messages are shown,
 * showing the unfiltered CAN monitor and opening the database wizard. Because each Tag assignment
 * rebuilds the items, their state reflects the controller at that moment.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;
using System.Collections;
using torneTec.BusNavigator.Internal;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    public class ControllerContextMenu : ContextMenuStrip, IContextMenuStrip
    {
        private IContainer components;
        private ToolStripMenuItem toolStripActivateAllFilters;
        private ToolStripMenuItem toolStripDeleteAllFilters;
        private ToolStripMenuItem toolStripAddReplay;
        private ToolStripMenuItem toolStripAddFilter;
        private ToolStripSeparator toolStripSeperator;
        private ToolStripMenuItem toolStripShowAllMsgs;
        private ToolStripMenuItem toolStripShowTXMsgs;
        private ToolStripMenuItem toolStripShowRXMsgs;
        private ToolStripMenuItem toolStripAddUnfilteredMonitor;
        private ToolStripMenuItem toolStripAddUnfilteredLogger;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripAddDatabase;
        /// <summary>
        /// Set only by the Tag setter; the handlers and UpdateMenuSettings dereference it without a
        /// null check.
        /// </summary>
        protected IBnController m_Controller;

        /// <summary>
        /// Disposes the components container only on an explicit dispose, then lets the base class
        /// release the strip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }           
        
        /// <summary>
        /// Creates fresh item instances, applies localised text and images from the resources, then
        /// adds them in display order. It runs on every Tag assignment after Items.Clear, so the
        /// fields always point at the items currently shown.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControllerContextMenu));
            this.toolStripActivateAllFilters = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDeleteAllFilters = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAddReplay = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAddFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeperator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripShowAllMsgs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripShowTXMsgs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripShowRXMsgs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAddUnfilteredMonitor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAddUnfilteredLogger = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripAddDatabase = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();            
            // 
            // toolStripActivateAllFilters
            // 
            this.toolStripActivateAllFilters.CheckOnClick = true;
            this.toolStripActivateAllFilters.Name = "toolStripActivateAllFilters";
            resources.ApplyResources(this.toolStripActivateAllFilters, "toolStripActivateAllFilters");
            // 
            // toolStripDeleteAllFilters
            // 
            this.toolStripDeleteAllFilters.Name = "toolStripDeleteAllFilters";
            resources.ApplyResources(this.toolStripDeleteAllFilters, "toolStripDeleteAllFilters");
            // 
            // toolStripAddReplay
            // 
            this.toolStripAddReplay.Name = "toolStripAddReplay";
            resources.ApplyResources(this.toolStripAddReplay, "toolStripAddReplay");
            // 
            // toolStripAddFilter
            // 
            this.toolStripAddFilter.Name = "toolStripAddFilter";
            resources.ApplyResources(this.toolStripAddFilter, "toolStripAddFilter");
            // 
            // toolStripSeperator
            // 
            this.toolStripSeperator.Name = "toolStripSeperator";
            resources.ApplyResources(this.toolStripSeperator, "toolStripSeperator");
            // 
            // toolStripShowAllMsgs
            // 
            this.toolStripShowAllMsgs.Name = "toolStripShowAllMsgs";
            resources.ApplyResources(this.toolStripShowAllMsgs, "toolStripShowAllMsgs");
            //
            // toolStripShowTXMsgs
            //
            this.toolStripShowTXMsgs.Name = "toolStripShowTXMsgs";
            resources.ApplyResources(this.toolStripShowTXMsgs, "toolStripShowTXMsgs");
            //
            // toolStripShowRXMsgs
            //
            this.toolStripShowRXMsgs.Name = "toolStripShowRXMsgs";
            resources.ApplyResources(this.toolStripShowRXMsgs, "toolStripShowRXMsgs");
            // 
            // toolStripAddUnfilteredMonitor
            // 
            this.toolStripAddUnfilteredMonitor.Name = "toolStripAddUnfilteredMonitor";
            resources.ApplyResources(this.toolStripAddUnfilteredMonitor, "toolStripAddUnfilteredMonitor");
            //
            // toolStripAddUnfilteredLogger
            //
            this.toolStripAddUnfilteredLogger.Name = "toolStripAddUnfilteredLogger";
            resources.ApplyResources(this.toolStripAddUnfilteredLogger, "toolStripAddUnfilteredLogger");

            //
            //toolStripSeparator
            //
            this.toolStripSeparator.Name = "toolStripSeparator";
            resources.ApplyResources(this.toolStripSeparator, "toolStripSeparator");
            //
            //toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            //
            // toolStripAddDatabase
            // 
            this.toolStripAddDatabase.Name = "toolStripAddDatabase";
            resources.ApplyResources(this.toolStripAddDatabase, "toolStripAddDatabase");
            // 
            // ControllerContextMenu
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {                    
                    this.toolStripAddUnfilteredMonitor,
                    this.toolStripAddUnfilteredLogger,
                    this.toolStripAddFilter,
                    this.toolStripAddReplay,
                    this.toolStripSeparator,
                    this.toolStripActivateAllFilters,
                    this.toolStripDeleteAllFilters,                    
                    this.toolStripSeperator,
                    this.toolStripShowAllMsgs,
                    this.toolStripShowTXMsgs,
                    this.toolStripShowRXMsgs,
                    this.toolStripSeparator1,
                    this.toolStripAddDatabase});
            this.Name = "contextController";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
        
        /// <summary>
        /// Adding the menu to the container makes its disposal follow the container's; no items are
        /// built here.
        /// </summary>
        public ControllerContextMenu(IContainer container)
        {
            if (container!=null)
            {
                container.Add(this);
            }
        }

       /// <summary>
       /// Must run after InitializeComponent, since it subscribes to the item instances that call
       /// just created, and before UpdateMenuSettings reads controller state into them.
       /// </summary>
       private void InitMenuItems()
       {
            this.toolStripActivateAllFilters.Click += new EventHandler(OnMenuActivateAllFilters);
            this.toolStripDeleteAllFilters.Click += new EventHandler(OnMenuDeleteAllFilters);
            this.toolStripAddFilter.Click += new EventHandler(OnMenuAddFilter);
            this.toolStripAddUnfilteredMonitor.Click+=new EventHandler(OnMenuAddUnfilteredMonitorClick);            
            this.toolStripAddUnfilteredLogger.Click += new EventHandler(OnMenuAddUnfilteredLoggerClick);
            this.toolStripAddReplay.Click+=new EventHandler(OnMenuAddReplay);
            this.toolStripShowAllMsgs.Click += new EventHandler(OnMenuShowAllMessage);
            this.toolStripShowTXMsgs.Click += new EventHandler(OnMenuShowOnlyTXMessages);
            this.toolStripShowRXMsgs.Click += new EventHandler(OnMenuShowOnlyRXMessages);
            this.toolStripAddDatabase.Click += new EventHandler(OnAddDatabse);

            UpdateMenuSettings();
        }

        /// <summary>
        /// The three show items act as a radio group mirroring VisualizationFilter; for example TX
        /// checks only the TX item. A controller that is not IControllerInternal leaves all three
        /// unchecked.
        /// </summary>
        private void UpdateMenuSettings()
        {
            // messages filter
            IControllerInternal iController = m_Controller as IControllerInternal;
            if (iController != null)
            {
                toolStripShowAllMsgs.Checked = (iController.VisualizationFilter == VisualizationFilter.All);
                toolStripShowTXMsgs.Checked = (iController.VisualizationFilter == VisualizationFilter.TX);
                toolStripShowRXMsgs.Checked = (iController.VisualizationFilter == VisualizationFilter.RX);
            }

            //Do not dispaly the entry in the context menu now, when the unfiltered monitor is visible already.
            this.toolStripAddUnfilteredMonitor.Enabled = !m_Controller.Monitors.Item(ProtocolType.CAN).ViewVisible;

            //Filter independent of the currently selected controller object 
            if (m_Controller.MonitoringFilters != null && m_Controller.MonitoringFilters is IMonitoringFiltersInternal)
            {
                // Activate-all and delete-all are enabled only with at least one filter. If
                // MonitoringFilters is null or not IMonitoringFiltersInternal, both keep their
                // resource defaults.
                if (m_Controller.MonitoringFilters.Count > 0)
                {
                    toolStripActivateAllFilters.Enabled = true;
                    toolStripActivateAllFilters.Checked = ((m_Controller.MonitoringFilters as IMonitoringFiltersInternal).ActivateAllFilter);
                    toolStripDeleteAllFilters.Enabled = true;       //Call this command, if at least one filter is available
                }
                else
                {
                    toolStripActivateAllFilters.Enabled = false;
                    toolStripDeleteAllFilters.Enabled = false;      //Call this command, if at least one filter is available
                }
            }           

            // The database item is enabled or disabled as ConfigurationHelper decides for this
            // controller.
            toolStripAddDatabase.Enabled = torneTec.BusNavigator.BusConfigurationDocument.ConfigurationHelper.CanAddDatabase(m_Controller);
           
            // Show "Add Replay" only for non auto created instance otherwise hide

            // In this case Replay can't add to the controller, so this context menu should not display "Add Replay" option
            IBusConfigurationInternal parentBusConfg = ConfigurationHelper.GetBusConfiguration(m_Controller) as IBusConfigurationInternal;
            // Hides Add Replay when the owning bus configuration has no script engine; if no
            // configuration is found, the item stays visible.
            if ((parentBusConfg != null) && (parentBusConfg.BusNavigatorScriptEngine == null))
            {
                toolStripAddReplay.Visible = false;
            }
        }

        /// <summary>
        /// Flips the stored flag; the item's CheckOnClick flips its own check mark, so the two stay
        /// in step.
        /// </summary>
        private void OnMenuActivateAllFilters(object sender, EventArgs e)
        {
            (m_Controller.MonitoringFilters as IMonitoringFiltersInternal).ActivateAllFilter = !(m_Controller.MonitoringFilters as IMonitoringFiltersInternal).ActivateAllFilter;
        }

        private void OnMenuDeleteAllFilters(object sender, EventArgs e)
        {
            // Copies the filters into a list first so that removing them does not alter the
            // collection being enumerated.
            ArrayList filters = new ArrayList();

            foreach (IBnMonitoringFilter filter in m_Controller.MonitoringFilters)
            {
                filters.Add(filter);
            }

            if (filters.Count > 0)
            {
                // The warning appears only when filters exist, and only Yes removes them; No and
                // Cancel leave all filters in place.
                if (DialogResultCode.Yes == ErrorHandler.ShowWarning((int)torneTec.BusNavigator.BusConfigurationDocument.CommonError.RemoveAllFilters, DialogFormat.YesNoCancel, null))
                {
                    for (int i = 0; i < filters.Count; i++)
                    {
                        (m_Controller.MonitoringFilters as IMonitoringFiltersInternal).Remove(filters[i]);
                    }
                }

            }
        }

        private void OnMenuAddFilter(object sender, EventArgs e)
        {
            using FilterSettingDialog filterSetting = new FilterSettingDialog(m_Controller, DialogMode.Add);
            filterSetting.ShowDialog();
        }

        private void OnMenuAddReplay(object sender, EventArgs e)
        {
            // The parent is set before the dialog opens, and the replay joins the controller's
            // Replays only on OK; otherwise it is dropped.
            IBnReplay replay = new Replay();
            replay.Parent = m_Controller;

            using ReplayDialog replaySetting = new ReplayDialog(replay);
            if (replaySetting.ShowDialog() == DialogResult.OK)
            {
                ((ArrayList)((m_Controller.Replays) as Replays)).Add(replay);
            }
        }

        private void OnMenuShowAllMessage(object sender, EventArgs e)
        {
            IControllerInternal iController = m_Controller as IControllerInternal;
            if (iController != null)
            {
                iController.VisualizationFilter = VisualizationFilter.All;
            }
        }

        private void OnMenuShowOnlyTXMessages(object sender, EventArgs e)
        {
            IControllerInternal iController = m_Controller as IControllerInternal;
            if (iController != null)
            {
                iController.VisualizationFilter = VisualizationFilter.TX;
            }
        }

        private void OnMenuShowOnlyRXMessages(object sender, EventArgs e)
        {
            IControllerInternal iController = m_Controller as IControllerInternal;
            if (iController != null)
            {
                iController.VisualizationFilter = VisualizationFilter.RX;
            }
        }

        private void OnMenuAddUnfilteredLoggerClick(object sender, EventArgs e)
        {
            //Create a new logging and add it to the controller if possible
            IBnLogging logging = m_Controller.Loggings.Add(ProtocolType.CAN);            

            using CANLogging loggingDlg = new CANLogging(logging);

            DialogResult result = loggingDlg.ShowDialog();
            if (result != DialogResult.OK)
            {
                (m_Controller.Loggings as Loggings).Remove(logging);
            }
        }

        private void OnMenuAddUnfilteredMonitorClick(object sender, EventArgs e)
        {
            //The monitor property is always valid
            m_Controller.Monitors.Item(ProtocolType.CAN).ViewVisible = true;
        }

        private void OnAddDatabse(object sender, EventArgs e)
        {
            using UDDBWizard uddbWizard = new UDDBWizard(m_Controller);
            uddbWizard.ShowDialog();
        }

        #region IContextMenuStrip Members

        /// <summary>
        /// Explicit interface member, separate from Control.Tag. Every set stores the controller
        /// and rebuilds the whole menu, and a value that is not an IBnController is stored as null.
        /// </summary>
        Object IContextMenuStrip.Tag
        {
            get
            {
                return m_Controller;
            }
            set
            {
                m_Controller = value as IBnController;

                Items.Clear();
                InitializeComponent();
                InitMenuItems();
            }
        }

        #endregion
    }
}
