/*
 * Builds the right-click menu for a FlexRay controller node and runs its commands on that
 * controller. Setting IContextMenuStrip.Tag rebuilds the items and wires the handlers. It shows
 * the filter, unfiltered monitor and logger entries only on PADAC systems, and syncs check marks
 * and enabled state from the controller. The handlers delete all monitoring filters after a yes/no
 * warning, open the FlexRay filter dialog, add a monitor or start a logging wizard, or switch the
 * controller's visualization filter. Every handler acts on the controller stored by the last Tag
 * set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationDocument.Properties;
using torneTec.BusNavigator.BusNavigatorCommonTypes;
using torneTec.BusNavigator.BusNavigatorCommonTypes.Services;
using torneTec.BusNavigator.Internal;
using torneTec.BusNavigator.Utility;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    public class FLXControllerContextMenu : ContextMenuStrip, IContextMenuStrip
    {
        /// <summary>
        /// Registering with the container ties this menu's disposal to it; no items exist until Tag
        /// is set.
        /// </summary>
        public FLXControllerContextMenu(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        /// <summary>
        /// The controller every handler acts on; it is set only by the Tag setter and is null when
        /// the assigned Tag is not an IBnController.
        /// </summary>
        IBnController m_Controller = null;

        /// <summary>
        /// Must run after InitializeComponent, because it attaches handlers to the items that call
        /// creates; each Tag set makes fresh items, so no item gets a handler twice.
        /// </summary>
        private void InitMenuItems()
        {
            // show message type
            toolStripDeleteAllFilters.Click += OnMenuDeleteAllFilters;
            toolStripAddFilter.Click += OnMenuAddFilter;
            toolStripAddUnfilteredMonitor.Click += OnMenuAddUnfilteredMonitorClick;
            toolStripAddUnfilteredLogger.Click += OnMenuAddUnfilteredLoggerClick;
            toolStripShowAllMsgs.Click += OnMenuShowAllMessage;
            toolStripShowTXMsgs.Click += OnMenuShowOnlyTXMessages;
            toolStripShowRXMsgs.Click += OnMenuShowOnlyRXMessages;

            // GetParent's result is used without a null check, so the controller needs a parent
            // bus configuration here.
            bool isPadac = (ConfigurationHelper.GetParent<IBnBusConfiguration>(m_Controller).SystemType == SystemType.PADAC);

            // toolStripSeparator1 stays hidden on every system; the other two separators follow
            // the PADAC flag along with the entries they frame.
            toolStripSeparator1.Visible = false;
            toolStripSeparator.Visible = isPadac;
            toolStripAddUnfilteredMonitor.Visible = isPadac;
            toolStripAddUnfilteredLogger.Visible = isPadac;
            toolStripAddFilter.Visible = isPadac;
            toolStripDeleteAllFilters.Visible = isPadac;
            toolStripSeperator.Visible = isPadac;

            UpdateMenuSettings();
        }


        /// <summary>
        /// Runs only from InitMenuItems, so check marks and the monitor entry's enabled state show
        /// the controller as it was when Tag was last set; the Show handlers change the filter
        /// without touching Checked.
        /// </summary>
        private void UpdateMenuSettings()
        {
            // A controller that is not IControllerInternal leaves all three show entries
            // unchecked.
            IControllerInternal internalController = m_Controller as IControllerInternal;
            if (internalController != null)
            {
                toolStripShowAllMsgs.Checked = internalController.VisualizationFilter == VisualizationFilter.All;
                toolStripShowTXMsgs.Checked = internalController.VisualizationFilter == VisualizationFilter.TX;
                toolStripShowRXMsgs.Checked = internalController.VisualizationFilter == VisualizationFilter.RX;
            }

            // Example: a controller with one monitor disables the entry, and with zero monitors it
            // is enabled.
            toolStripAddUnfilteredMonitor.Enabled = (m_Controller.Monitors.Count == 0);
        }

        private void OnMenuDeleteAllFilters(object sender, EventArgs e)
        {
            // Copies the filters into a separate list first, so Remove does not change the
            // collection while it is being enumerated.
            ArrayList toDeleteFilterList = new ArrayList();

            foreach (IBnMonitoringFilter filter in m_Controller.MonitoringFilters)
            {
                toDeleteFilterList.Add(filter);
            }

            // Collection can received changed if user delete filter befor we often, so check count
            if (toDeleteFilterList.Count > 0)
            {
                DialogResultCode code = BusNavigatorServiceProvider.
                    GetService<IErrorMessageService>().ShowWarning(Convert.ToInt32
                    (BusNavigatorCommonTypes.Services.CommonError.ARE_YOU_SURE_TO_DELETE_ALL_FILTERS), DialogFormat.YesNo);

                // Any answer other than Yes leaves every filter in place.
                if (DialogResultCode.Yes == code)
                {
                    for (int i = 0; i < toDeleteFilterList.Count; i++)
                    {
                        m_Controller.MonitoringFilters.Remove((IBnMonitoringFilter)toDeleteFilterList[i]);
                    }
                }
            }
        }

        /// <summary>
        /// a handler for add filter
        /// </summary>
        private void OnMenuAddFilter(object sender, EventArgs e)
        {
            // canAdd is assigned through the dialog constructor's out parameter, and OperatorTest
            // overwrites shouldAdd.
            bool canAdd;
            bool shouldAdd = true;
            IBnHardware parentHardware = ConfigurationHelper.GetParent<IBnHardware>(m_Controller);
            // Without parent hardware the click does nothing.
            if (parentHardware != null)
            {
                ProtocolType protocolType = ConfigurationHelper.BusType2ProtocolType(parentHardware.BusType);
                // The protocol taken from the hardware bus type is used only for this check; the
                // dialog below is always opened for FLEXRAY.
                MonitoringFilters.OperatorTest(false, m_Controller, protocolType, out shouldAdd);
                if (!shouldAdd)
                {
                    return;
                }

                // FlexRay
                using FlexRayFilterSettingDialog filterDialog = new FlexRayFilterSettingDialog(m_Controller, ProtocolType.FLEXRAY, DialogMode.Add, out canAdd);
                // The dialog is created before canAdd is known, and the using declaration disposes
                // it at the end of this block whether or not it was shown.
                if (canAdd)
                    filterDialog.ShowDialog();
            }
        }

        private void OnMenuShowAllMessage(object sender, EventArgs e)
        {
            // Sets the filter only on IControllerInternal controllers; the three Show handlers
            // differ only in the value they assign.
            IControllerInternal controllerInternal = m_Controller as IControllerInternal;
            if (controllerInternal != null)
            {
                controllerInternal.VisualizationFilter = VisualizationFilter.All;
            }
        }
        private void OnMenuShowOnlyTXMessages(object sender, EventArgs e)
        {
            IControllerInternal controllerInternal = m_Controller as IControllerInternal;
            if (controllerInternal != null)
            {
                controllerInternal.VisualizationFilter = VisualizationFilter.TX;
            }
        }
        private void OnMenuShowOnlyRXMessages(object sender, EventArgs e)
        {
            IControllerInternal controllerInternal = m_Controller as IControllerInternal;
            if (controllerInternal != null)
            {
                controllerInternal.VisualizationFilter = VisualizationFilter.RX;
            }
        }



        private void OnMenuAddUnfilteredLoggerClick(object sender, EventArgs e)
        {
            // This is a direct cast, so a Loggings collection that is not ILoggingsInternal throws
            // InvalidCastException here.
            ILoggingsInternal loggings = (ILoggingsInternal)(m_Controller.Loggings);
            loggings.StartAddWizard(ProtocolType.FLEXRAY);
        }

        private void OnMenuAddUnfilteredMonitorClick(object sender, EventArgs e)
        {
            // The monitor is added before its settings are edited, so the dialog works on the live
            // HostMonitoringOptions.
            IBnMonitor newMonitor = m_Controller.Monitors.Add(ProtocolType.FLEXRAY);

            if (newMonitor != null)
            {
                using MonitorConfigureMonitoringSettings monitoringSettingsDlg =
                    new MonitorConfigureMonitoringSettings(newMonitor.HostMonitoringOptions);

                DialogResult result = monitoringSettingsDlg.ShowDialog();

                // Cancel or closing the dialog removes the monitor again, so only monitors
                // confirmed with OK remain.
                if (result != DialogResult.OK)
                {
                    m_Controller.Monitors.Remove(newMonitor);
                }
            }
        }


        #region IContextMenuStrip Members

        /// <summary>
        /// Setting Tag rebuilds the whole menu for the new controller; Clear drops the old items so
        /// that InitializeComponent does not append a second set.
        /// </summary>
        object IContextMenuStrip.Tag
        {
            set
            {
                m_Controller = value as IBnController;
                this.Items.Clear();
                InitializeComponent();
                InitMenuItems();
            }
            get
            {
                // Returns the stored controller and not the raw value given, so a Tag that is not
                // a controller reads back as null.
                return m_Controller;
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container when one exists, then lets the base strip dispose
            // its items.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion





        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FLXControllerContextMenu));
            this.toolStripDeleteAllFilters = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAddFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeperator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripShowAllMsgs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripShowTXMsgs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripShowRXMsgs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAddUnfilteredMonitor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAddUnfilteredLogger = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SuspendLayout();
            // 
            // toolStripDeleteAllFilters
            // 
            this.toolStripDeleteAllFilters.Name = "toolStripDeleteAllFilters";
            resources.ApplyResources(this.toolStripDeleteAllFilters, "toolStripDeleteAllFilters");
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
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            resources.ApplyResources(this.toolStripSeparator, "toolStripSeparator");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // contextController
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripAddUnfilteredMonitor,
            this.toolStripAddUnfilteredLogger,
            this.toolStripAddFilter,
            this.toolStripSeparator,
            this.toolStripDeleteAllFilters,
            this.toolStripSeperator,
            this.toolStripShowAllMsgs,
            this.toolStripShowTXMsgs,
            this.toolStripShowRXMsgs,
            this.toolStripSeparator1});
            this.Name = "contextController";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripMenuItem toolStripDeleteAllFilters;
        private System.Windows.Forms.ToolStripMenuItem toolStripAddReplay;
        private System.Windows.Forms.ToolStripMenuItem toolStripAddFilter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeperator;
        private System.Windows.Forms.ToolStripMenuItem toolStripShowAllMsgs;
        private System.Windows.Forms.ToolStripMenuItem toolStripShowTXMsgs;
        private System.Windows.Forms.ToolStripMenuItem toolStripShowRXMsgs;
        private System.Windows.Forms.ToolStripMenuItem toolStripAddUnfilteredMonitor;
        private System.Windows.Forms.ToolStripMenuItem toolStripAddUnfilteredLogger;
        /// <summary>
        /// Sits between Add filter and Delete all filters and is shown only on PADAC systems.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        /// <summary>
        /// The last item in the strip; InitMenuItems always hides it.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

        #endregion
    }
}
