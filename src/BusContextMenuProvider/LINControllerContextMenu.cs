/*
 * Context menu for a LIN bus controller. It lets the user add an unfiltered monitor or logger,
 * add, activate or delete monitoring filters, and choose which message direction is shown. Nothing
 * is built in the constructor. Assigning the controller through IContextMenuStrip.Tag disposes the
 * old items and rebuilds them with InitializeComponent. InitMenuItems then wires the click
 * handlers, and UpdateMenuSettings copies checked and enabled states from the controller. The
 * click handlers change the controller but do not refresh these states, so they reflect the
 * controller as it was at the last Tag assignment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Internal;
using System.Collections;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    public partial class LINControllerContextMenu : ContextMenuStrip, IContextMenuStrip
    {
        #region Private Members

        /// <summary>
        /// Set only through the Tag setter. Most handlers and UpdateMenuSettings dereference it
        /// without a null check, so Tag must receive an IBnController before the menu is used.
        /// </summary>
        private IBnController m_Controller;

        #endregion

        #region Ctor

        /// <summary>
        /// Only registers with the container so the menu is disposed with it; the items are created
        /// later, when Tag is set.
        /// </summary>
        public LINControllerContextMenu(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Must run after InitializeComponent, because it attaches handlers to the item instances
        /// that call just created.
        /// </summary>
        private void InitMenuItems()
        {

            toolStripActivateAllFilters.Click   += new EventHandler(OnMenuActivateAllFilters);
            toolStripDeleteAllFilters.Click     += new EventHandler(OnMenuDeleteAllFilters);
            toolStripAddFilter.Click            += new EventHandler(OnMenuAddFilter);

            toolStripAddUnfilteredMonitor.Click += new EventHandler(OnMenuAddUnfilteredMonitorClick);
            toolStripAddUnfilteredLogger.Click  += new EventHandler(OnMenuAddUnfilteredLoggerClick);

            toolStripShowAllMsgs.Click          += new EventHandler(OnMenuShowAllMessage);
            toolStripShowTXMsgs.Click           += new EventHandler(OnMenuShowOnlyTXMessages);
            toolStripShowRXMsgs.Click           += new EventHandler(OnMenuShowOnlyRXMessages);
            
            UpdateMenuSettings();
        }

        /// <summary>
        /// The direction checks act like radio buttons: at most one of the three is checked,
        /// matching the controller's VisualizationFilter. They are left unchanged if the controller
        /// does not implement IControllerInternal. The unfiltered-monitor item is disabled while
        /// the LIN monitor view is already visible.
        /// </summary>
        private void UpdateMenuSettings()
        {

            IControllerInternal ctrl = m_Controller as IControllerInternal;
            if (ctrl != null)
            {
                toolStripShowAllMsgs.Checked = (ctrl.VisualizationFilter == torneTec.BusNavigator.BusConfigurationDocument.VisualizationFilter.All);
                toolStripShowTXMsgs.Checked = (ctrl.VisualizationFilter == torneTec.BusNavigator.BusConfigurationDocument.VisualizationFilter.TX);
                toolStripShowRXMsgs.Checked = (ctrl.VisualizationFilter == torneTec.BusNavigator.BusConfigurationDocument.VisualizationFilter.RX);
            }

            //Check if Monitor of request controller exists or not
            if (m_Controller.Monitors.Item(ProtocolType.LIN).ViewVisible)
                toolStripAddUnfilteredMonitor.Enabled = false;
            else
                toolStripAddUnfilteredMonitor.Enabled = true;

            // Filter items are only touched when the collection supports the internal interface;
            // otherwise they keep their default enabled state. With zero filters, activate and
            // delete are disabled. With one or more, both are enabled and the activate check
            // mirrors ActivateAllFilter.
            if ((m_Controller.MonitoringFilters != null) && (m_Controller.MonitoringFilters is IMonitoringFiltersInternal))
            {
                if (m_Controller.MonitoringFilters.Count > 0)
                {
                    toolStripActivateAllFilters.Enabled =  true;
                    toolStripActivateAllFilters.Checked = (m_Controller.MonitoringFilters as IMonitoringFiltersInternal).ActivateAllFilter;
                    toolStripDeleteAllFilters.Enabled = true;
                }
                else
                {
                    toolStripActivateAllFilters.Enabled = false;
                    toolStripDeleteAllFilters.Enabled = false;
                }
            }
        }


        /// <summary>
        /// CheckOnClick has already flipped the menu check; this flips the stored flag by writing
        /// the negation of its current value.
        /// </summary>
        private void OnMenuActivateAllFilters(object sender, EventArgs e)
        {
            (m_Controller.MonitoringFilters as IMonitoringFiltersInternal).ActivateAllFilter = !((m_Controller.MonitoringFilters as IMonitoringFiltersInternal).ActivateAllFilter);
        }


        private void OnMenuDeleteAllFilters(object sender, EventArgs e)
        {
            System.Collections.ArrayList filterCollection = new System.Collections.ArrayList();
            DialogResultCode goAhead = 0;

            // Filters are copied to a list first, so removing them does not change the collection
            // while it is being enumerated.
            foreach (IBnMonitoringFilter filter in m_Controller.MonitoringFilters)
            {
                filterCollection.Add(filter);
            }

            //Get Confirmation
            if (filterCollection.Count > 0)
            {
                // The user is asked only when at least one filter exists. Any answer other than
                // Yes leaves all filters in place.
                goAhead = ErrorHandler.ShowWarning(Convert.ToInt32(CommonError.ContextMenuAndStandardButtons_DeleteFilters), DialogFormat.YesNo, null);

                if (DialogResultCode.Yes == goAhead)
                {
                    //Delete operation
                    for (int i = 0; i < filterCollection.Count; i++)
                    {
                        (m_Controller.MonitoringFilters as IMonitoringFiltersInternal).Remove(filterCollection[i]);
                    }
                }
            }
        }


        private void OnMenuAddFilter(object sender, EventArgs e)
        {
            using FilterSettingDialog dlgAddFilter = new FilterSettingDialog(m_Controller, DialogMode.Add);
            // Shown modally; the using declaration disposes the dialog when the method returns.
            dlgAddFilter.ShowDialog();
        }


        /// <summary>
        /// Sets the filter only; the check marks stay as they were until UpdateMenuSettings runs on
        /// the next Tag assignment.
        /// </summary>
        private void OnMenuShowAllMessage(object sender, EventArgs e)
        {
            IControllerInternal ctrl = m_Controller as IControllerInternal;
            if (ctrl != null)
            {
                ctrl.VisualizationFilter = VisualizationFilter.All;
            }
        }


        private void OnMenuShowOnlyTXMessages(object sender, EventArgs e)
        {
            IControllerInternal ctrl = m_Controller as IControllerInternal;
            if (ctrl != null)
            {
                ctrl.VisualizationFilter = VisualizationFilter.TX;
            }
        }


        private void OnMenuShowOnlyRXMessages(object sender, EventArgs e)
        {
            IControllerInternal ctrl = m_Controller as IControllerInternal;
            if (ctrl != null)
            {
                ctrl.VisualizationFilter = VisualizationFilter.RX;
            }
        }


        /// <summary>
        /// Refuses with an error when the controller's parent hardware does not support LIN
        /// monitoring.
        /// </summary>
        private void OnMenuAddUnfilteredLoggerClick(object sender, EventArgs e)
        {
            //Add Logger from Controller
            if (ConfigurationHelper.IsLINMonitoringSupported(m_Controller.Parent as IHardwareInternal) == false)
            {
                ErrorHandler.ShowError(System.Convert.ToInt32(CommonError.CreateMonitoringLogging_LoggingErrorMessage), DialogFormat.Ok, null);
            }
            else
            {
                // The logging is added before the dialog opens, so the dialog edits the real
                // object. If the user closes it with anything other than OK, the new logging is
                // removed again and the controller is left as before.
                IBnLogging logging = m_Controller.Loggings.Add(ProtocolType.LIN);

                using CANLogging canLogging = new CANLogging(logging);
                DialogResult dlgResult = canLogging.ShowDialog();

                if (dlgResult != DialogResult.OK)
                {
                    (m_Controller.Loggings as Loggings).Remove(logging);
                }
            }
        }

        private void OnMenuAddUnfilteredMonitorClick(object sender, EventArgs e)
        {

            //Add Monitoring from Controller
            if (ConfigurationHelper.IsLINMonitoringSupported(m_Controller.Parent as IHardwareInternal) == false)
            {
                ErrorHandler.ShowError(System.Convert.ToInt32(CommonError.CreateMonitoringLogging_LoggingErrorMessage), DialogFormat.Ok, null);
            }
            else
            {
                // Making the view visible is the whole action; the next UpdateMenuSettings run
                // sees it visible and disables this item.
                m_Controller.Monitors.Item(ProtocolType.LIN).ViewVisible = true;
            }

        }

        #endregion

        #region IContextMenu Members

        object IContextMenuStrip.Tag
        {
            get
            {
                return m_Controller;
            }
            set
            {
                // A value that is not an IBnController is stored as null.
                m_Controller = value as IBnController;
                // Old items are disposed from a copy of the collection, so disposing does not
                // change the list being iterated. Clear then empties whatever remains before the
                // fresh set is added.
                foreach (ToolStripItem item in new System.Collections.ArrayList(Items))
                {
                    item.Dispose();
                }
                Items.Clear();

                // Order matters: InitializeComponent creates the item fields, and InitMenuItems
                // then attaches handlers to them and reads controller state into them.
                InitializeComponent();
                InitMenuItems();
            }
        }
        #endregion
    }
}
