/*
 * Picks a context menu for a tree item by testing its interface type and then its bus or protocol
 * type, and opens modal edit dialogs when an item is double-clicked. Menus for items the dispatch
 * doesn't recognise come back null. The chosen menu gets the item through IContextMenuStrip.Tag,
 * which is how the menu learns its target. The constructor registers six window messages and
 * writes their IDs into static fields of MonitoringAnimationNotifications, so those fields are
 * filled once any provider has been built.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Internal;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    public class BusContextMenuProvider : IBnContextMenuProvider, IBnContextMenuProviderInternal
    {
        /// <summary>
        /// Win32 call that returns a message ID tied to the given string, the same in every process
        /// that registers that string, or 0 on failure; SetLastError lets Marshal.GetLastWin32Error
        /// read the cause afterwards.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError=true)]
        private static extern uint RegisterWindowMessage(string lpString);

        /// <summary>
        /// Registers one string and stores the returned ID in whichever static field matches it by
        /// string equality; a string matching none of the six known names is registered but its ID
        /// is kept nowhere.
        /// </summary>
        private void RegisterRequiredMessage(string strMsg)
        {          
            UInt32 msgID = RegisterWindowMessage(strMsg);

            if(strMsg == MonitoringAnimationNotifications.m_strCANMonitoringStarted)
            {
                MonitoringAnimationNotifications.m_msgCANMonitoringStarted = msgID;
            }
            else if (strMsg == MonitoringAnimationNotifications.m_strCANMonitoringStopped)
            {
                MonitoringAnimationNotifications.m_msgCANMonitoringStopped = msgID;
            }
            else if (strMsg == MonitoringAnimationNotifications.m_strLINMonitoringStarted)
            {
                MonitoringAnimationNotifications.m_msgLINMonitoringStarted = msgID;
            }
            else if (strMsg == MonitoringAnimationNotifications.m_strLINMonitoringStopped)
            {
                MonitoringAnimationNotifications.m_msgLINMonitoringStopped = msgID;
            }
            else if (strMsg == MonitoringAnimationNotifications.m_strAnimationStarted)
            {
                MonitoringAnimationNotifications.m_msgAnimationStarted = msgID;
            }
            else if (strMsg == MonitoringAnimationNotifications.m_strAnimationStopped)
            {
                MonitoringAnimationNotifications.m_msgAnimationStopped = msgID;
            }

            // The check runs after the assignment, so a failed registration still writes 0 into
            // the matching field; failure only produces a trace line, never an exception.
            if (msgID == 0)
            {
                Trace.WriteLine("Error trying to register message : " + Marshal.GetLastWin32Error());
            }
        }

        /// <summary>
        /// Each of the six strings maps to its own field, so the order of these calls does not
        /// matter.
        /// </summary>
        public BusContextMenuProvider()
        {
            RegisterRequiredMessage(MonitoringAnimationNotifications.m_strAnimationStarted);
            RegisterRequiredMessage(MonitoringAnimationNotifications.m_strAnimationStopped);
            RegisterRequiredMessage(MonitoringAnimationNotifications.m_strCANMonitoringStarted);
            RegisterRequiredMessage(MonitoringAnimationNotifications.m_strCANMonitoringStopped);
            RegisterRequiredMessage(MonitoringAnimationNotifications.m_strLINMonitoringStarted);
            RegisterRequiredMessage(MonitoringAnimationNotifications.m_strLINMonitoringStopped);
        }

        /// <summary>
        /// Returns null for a null item or for any type, protocol or bus not matched below. The
        /// type tests run in order and the first match wins, so an item implementing several of
        /// these interfaces gets the menu of the earliest one. A containerObject that is not an
        /// IContainer becomes null, and the menu is then not added to any container.
        /// </summary>
        public virtual ContextMenuStrip GetContextMenu(Object item, Object containerObject)
        {
            ContextMenuStrip ctxMenu = null;
            if (item != null)
            {
                IContainer container = (containerObject as IContainer);

                if (item is IBnBusConfiguration)
                {
                    ctxMenu = new ConfigurationContextMenu(container);

                }
                else if (item is IBnMessage)
                {
                    // LIN messages get the LIN menu, CAN messages split on dynamic versus other
                    // types, FLEXRAY shares the standard message menu, and any other protocol
                    // leaves the result null.
                    if ((item as IBnMessage).ProtocolType == ProtocolType.LIN)
                        ctxMenu = new LINMessageContextMenu(container);
                    else if ((item as IBnMessage).ProtocolType == ProtocolType.CAN)
                    {
                        //If it's a dynamic messages container than this is not needed.
                        if ((item as IBnMessage).MessageType == MessageType.Dynamic)
                        {
                            ctxMenu = new DynamicMessageContextMenu(container);
                        }
                        else
                        {
                            ctxMenu = new MessageContextMenu(container);
                        }
                    }
                    else if ((item as IBnMessage).ProtocolType == ProtocolType.FLEXRAY)
                        ctxMenu = new MessageContextMenu(container);
                }
                else if (item is IBnHardware)
                {
                    // Hardware on a bus other than CAN or LIN gets no menu.
                    if ((item as IBnHardware).BusType == BusType.CAN)
                        ctxMenu = new HardwareContextMenu(container);
                    else if ((item as IBnHardware).BusType == BusType.LIN)
                        ctxMenu = new LINHardwareContextMenu(container);
                }
                else if (item is IBnController)
                {
                    // FlexRay is tested first through the parent hardware; the null-conditional
                    // makes a parent that is not hardware compare unequal, so it falls through to
                    // IsLINPresent, which then returns false and selects the standard controller
                    // menu.
                    if (((item as IBnController).Parent as IBnHardware)?.BusType == BusType.FLEXRAY)
                        ctxMenu = new FLXControllerContextMenu(container);
                    else if (!IsLINPresent(item))
                        ctxMenu = new ControllerContextMenu(container);
                    else
                        ctxMenu = new LINControllerContextMenu(container);
                }
                else if (item is IBnCommunicationMatrix)
                {
                    // A matrix under LIN hardware gets the LIN database menu; otherwise the
                    // standard database menu is chosen, replaced by the UDDB menu when
                    // DataBaseType is UNSUPPORTED_DATABASE.
                    if (!IsLINPresent(item))
                    {
                        ctxMenu = new DatabaseContextMenu(container);

                        if ((item as IBnCommunicationMatrix).DataBaseType == DataBaseType.UNSUPPORTED_DATABASE)// UDDB imported in source database
                        {
                            ctxMenu = new UDDBContextMenu(container);
                        }
                    }
                    else
                        ctxMenu = new LINDatabaseContextMenu(container);
                }
                else if (item is IBnMonitoringFilter)
                {
                    ctxMenu = new FilterContextMenu(container);
                }
                else if (item is IBnGateway)
                {
                    ctxMenu = new GatewayContextMenu(container);
                }
                else if (item is IBnLogging)
                {
                    ctxMenu = new LoggerContextMenu(container);
                }
                else if (item is IBnMonitor)
                {
                    ctxMenu = new MonitorContextMenu(container);
                }
                else if (item is IBnReplay)
                {
                    ctxMenu = new ReplayContextMenu(container);
                }
                else if (item is IBnMessage[])
                {
                    ctxMenu = new MultipleMessageContextMenu(container);
                }

                // The menu is tagged only when one was chosen; for ControllerContextMenu this Tag
                // setter is what builds and wires the menu items.
                if (ctxMenu != null)
                {
                    (ctxMenu as IContextMenuStrip).Tag = item;
                }
            }
            else
                ctxMenu = null;

            return ctxMenu;
        }

        /// <summary>
        /// check if LIN is present in the context menu object.
        /// </summary>
        /// <param name="thisObject">Provide the object for which we have to fetch the context menu.</param>
        /// <returns>Bool in case the object is bus type LIN</returns>
        private bool IsLINPresent(object thisObject)
        {
            bool bReturn = false;
            IBnHardware hardware = null;
            // For a matrix, walks matrix to parent controller to that controller's parent
            // hardware; for a controller, one step to its parent hardware.
            if (thisObject is IBnCommunicationMatrix)
            {
                IBnController controller = ((thisObject as IBnCommunicationMatrix).Parent as IBnController);
                hardware = controller.Parent as IBnHardware;
            }
            if (thisObject is IBnController)
            {
                hardware = (thisObject as IBnController).Parent as IBnHardware;
            }
            // Any other object type, or a parent that is not hardware, leaves hardware null and
            // gives false.
            bReturn = ((hardware != null) && (hardware.BusType == BusType.LIN));
            return bReturn;
        }
        /// <summary>
        /// This function is performed when double clicking upon each item in the interface
        /// </summary>
        /// <param name="item">Item on which double click is observed</param>
        /// <returns>Bool</returns>
        public virtual bool HandleDoubleClick(Object item)
        {
            // Stays false unless a dialog below sets it; per the existing comments, true keeps the
            // TreeView from removing its selected node.
            bool bReturn = false;
            if (item != null)
            {
                if (item is IBnLogging)
                {
                    // The logging dialog opens only while logging is stopped; double-clicking a
                    // running logger does nothing and returns false.
                    if (!(item as IBnLogging).IsLoggingRunning)
                    {
                        using CANLogging loggingDlg = new CANLogging((item as IBnLogging));
                        loggingDlg.ShowDialog();
                        // to avoid TreeView SelectedNode being removed
                        bReturn = true;
                    }
                }
                // These are separate ifs, not else-ifs, so an item implementing several interfaces
                // is handled by each matching block in turn.
                if (item is IBnReplay)
                {
                    if (!(item as IBnReplay).IsReplayRunning)
                    {
                        // A replay dialog needs the replay both not running and not active.
                        if ((item as IBnReplay).Active == false)
                        {
                            using ReplayDialog replayDialog = new ReplayDialog((item as IBnReplay));
                            replayDialog.ShowDialog();
                            // to avoid TreeView SelectedNode being removed
                            bReturn = true;
                        }
                    }
                }

                // FlexRay filters get their own dialog and return at once, skipping the generic
                // filter block below, which would otherwise also match them.
                if (item is IBnMonitoringFilter && (item as IMonitoringFilterInternal).ProtocolType == ProtocolType.FLEXRAY)
                {
                    using FlexRayFilterSettingDialog flexRayFilterSetting = new FlexRayFilterSettingDialog(item, ProtocolType.FLEXRAY, DialogMode.Edit, out bool canEdit);
                    flexRayFilterSetting.ShowDialog();
                    return true;
                }

                // The filter level is chosen from the parent's type; a filter whose parent is none
                // of the three opens no dialog and leaves the result false.
                if (item is IBnMonitoringFilter)
                {
                    //Distinguish between hardware, controller and system filters
                    if ((item as IBnMonitoringFilter).Parent is IBnHardware)
                    {
                        using FilterSettingDialog filterSetting = new FilterSettingDialog((item as IBnMonitoringFilter), DialogMode.Edit, FilterAtLevel.Hardware);
                        filterSetting.ShowDialog();
                        // to avoid TreeView SelectedNode being removed
                        bReturn = true;
                    }
                    else if ((item as IBnMonitoringFilter).Parent is IBnController)
                    {
                        using FilterSettingDialog filterSetting = new FilterSettingDialog((item as IBnMonitoringFilter), DialogMode.Edit, FilterAtLevel.Controller);
                        filterSetting.ShowDialog();
                        // to avoid TreeView SelectedNode being removed
                        bReturn = true;
                    }
                    else if ((item as IBnMonitoringFilter).Parent is IBnBusConfiguration)
                    {
                        using FilterSettingDialog filterSetting = new FilterSettingDialog((item as IBnMonitoringFilter), DialogMode.Edit, FilterAtLevel.System);
                        filterSetting.ShowDialog();

                        // to avoid TreeView SelectedNode being removed
                        bReturn = true;
                    }
                }

                // The monitor dialog edits HostMonitoringOptions only while not monitoring, and it
                // does not set the result, so monitors always return false.
                if (item is IBnMonitor)
                {
                    if (!(item as IBnMonitor).IsMonitoring)
                    {
                        using MonitorConfigureMonitoringSettings dlgMMS = new MonitorConfigureMonitoringSettings((item as IBnMonitor).HostMonitoringOptions);
                        dlgMMS.ShowDialog();
                    }
                }
            }
            return bReturn;
        }
    }
}
