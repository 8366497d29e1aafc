/*
 * Builds or edits one bus monitoring filter: items from a tree of messages, network nodes and
 * range entries are dragged onto a grid, each filled grid row becomes one filter condition, and
 * Apply or OK writes those conditions into the filter. Four constructors pick the level
 * (controller, hardware, system configuration, or an existing filter), fill the tree, and either
 * create a new filter in that level's collection or load the existing filter's conditions into the
 * grid. Rows are validated into DSFilterItemData objects held in m_GridItem by row index, while
 * per-row error text collects in m_RowLevelValidations. ApplyFilter validates every row first and
 * saves only when no row errors remain. Selection changes recompute the Delete, Up and Down
 * buttons, and the Up and Down handlers move rows by swapping cell values and tags between
 * neighbouring rows.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Threading;
using System.IO;

using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Internal;
using torneTec.BusNavigator.BusContextMenuProvider;


namespace torneTec.BusNavigator.BusContextMenuProvider
{
    public partial class FilterSettingDialog : Form
    {
        #region Private members
        /// <summary>
        /// Baseline value of the combo box editor when it was shown;
        /// OnDsFilterSettingsDlgSelectedIndexChanged compares the new pick against it so Apply is
        /// enabled only on a real change, and then stores the new pick as the next baseline.
        /// </summary>
        private string m_EditingControlValue = string.Empty;
        /// <summary>
        /// Baseline text of the text box editor when it was shown; OntbTextChanged enables Apply
        /// only when the typed text differs from it ignoring case.
        /// </summary>
        private string m_EditingTextControlValue = string.Empty;
        /// <summary>
        /// Raised by row validation, drops, moves and deletes, and cleared after a successful
        /// Apply; in edit mode Cancel asks whether to apply changes only while this is true.
        /// </summary>
        private bool m_IsGridDirty = false;
        /// <summary>
        /// Validated grid rows, keyed by grid row index with a DSFilterItemData value;
        /// CommitGridRows clears and rebuilds it, and ApplyFilter turns each value into one filter
        /// condition.
        /// </summary>
        private Hashtable m_GridItem = new Hashtable();
        /// <summary>
        /// Row index to StringBuilder of error messages for that row; a row keeps its entry only
        /// when validation found errors, so any entry left after CommitGridRows makes ApplyFilter
        /// refuse to save.
        /// </summary>
        private Hashtable m_RowLevelValidations = new Hashtable();
        /// <summary>
        /// Combo box editor currently hooked to OnDsFilterSettingsDlgSelectedIndexChanged; kept so
        /// the handler can be detached before the next editor is hooked and is never attached
        /// twice.
        /// </summary>
        private ComboBox m_comboBox;
        /// <summary>
        /// Text box editor currently hooked to OntbTextChanged; kept for the same
        /// detach-before-attach step as the combo box.
        /// </summary>
        private TextBox m_textBox;
        /// <summary>
        /// Filter collection of the level the dialog works at; the new filter is created in it in
        /// add mode, names are checked against it for duplicates, and Cancel in add mode removes
        /// the new filter from it again.
        /// </summary>
        private IBnMonitoringFilters m_MonitoringFilters = null;
        /// <summary>
        /// The filter being built or edited; ApplyFilter replaces its name and its whole condition
        /// list with what the grid holds.
        /// </summary>
        private IBnMonitoringFilter m_monitorFilter = null;
        /// <summary>
        /// Decides whether the Controller column (index 5) is filled, which happens at every level
        /// except Controller, and which help topic the Help button opens.
        /// </summary>
        private FilterAtLevel m_FilterLevel = FilterAtLevel.Controller;
        /// <summary>
        /// Add mode creates a new filter in the constructor and removes it on Cancel; edit mode
        /// instead offers to apply or discard pending grid changes on Cancel.
        /// </summary>
        private DialogMode m_DialogMode = DialogMode.Add;
        /// <summary>
        /// Grid row under the mouse at the last drop, set by GetGridHitDetails; it is -1 when the
        /// drop hit no row, and the drag helpers then insert nothing.
        /// </summary>
        private int m_DroppedRowIndex = 0;
        /// <summary>
        /// Row being filled while the conditions of an existing filter are loaded by
        /// ReCreateFilterWindow; the AddXxxCondition helpers write to this row.
        /// </summary>
        private int m_CurrentGridRowFilled = 0;
        /// <summary>
        /// Condition collection the edited filter had when the dialog opened; Cancel assigns it
        /// back to the filter when the user declines to apply the changes.
        /// </summary>
        private IBnFilterConditions m_OldFilterConditions = null;
        /// <summary>
        /// Separator between the two title parts; a parent named X with EditFilter gives the title
        /// "X : Edit Filter".
        /// </summary>
        private const string Colon = " : ";
        /// <summary>
        /// The placeholder receives the protocol name at system level and an empty string at other
        /// levels, so the title there reads "Add  Filter" with two spaces.
        /// </summary>
        private const string AddFilter = "Add {0} Filter";
        private const string EditFilter = "Edit Filter";
        private const string RTCANHW = "RT-CAN HW";
        private const string OPENBRACKET = "(";
        private const string CLOSEBRACKET = ")";
        /// <summary>
        /// Text written into the type column for network node rows; GetFilterNodeType maps it back
        /// to FilterConditionType.NetworkNode when the row is saved.
        /// </summary>
        private const string ECU = "ECU";
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor for Controller Level
        /// </summary>
        /// <param name="controller">Controller object</param>
        /// <param name="dialogMode">DialogMode value</param>
        public FilterSettingDialog(IBnController controller, DialogMode dialogMode)
        {
            // InitializeComponent must run first because every later step reads or changes the
            // designer controls.
            InitializeComponent();
            m_DialogMode = dialogMode;
            LoadInitalParams();
            FilterViewTreeBuilder treeBuilder = new FilterViewTreeBuilder();
            // Fills the left-hand tree with the controller's draggable items; each tree node's Tag
            // is what a drag onto the grid carries.
            treeBuilder.BuildTree(controller, treeFilterView);
            m_MonitoringFilters = controller.MonitoringFilters;
            m_FilterLevel = FilterAtLevel.Controller;
            if (m_DialogMode == DialogMode.Add)
            {
                // In add mode a new filter is created in the controller's collection for the
                // hardware type of the controller's parent, which is read through
                // IHardwareInternal.
                m_monitorFilter = m_MonitoringFilters.Add((controller.Parent as IHardwareInternal).HardwareType);
                // At controller level every row belongs to this one controller, so the Controller
                // column is hidden and the Filter type column takes the remaining width.
                dgvFilterSettings.Columns[Controller.Index].Visible = false;
                dgvFilterSettings.Columns[ColFiltertype.Index].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
            // Setting the text here also raises OntxtFilterNameTextChanged, so Apply starts
            // enabled.
            txtFilterName.Text = m_monitorFilter.Name;
            // The add title is used for this level without a protocol name.
            SetFormTitle(controller.Name, string.Format(AddFilter,string.Empty));
        }

        /// <summary>
        /// Set Filter Level
        /// </summary>
        /// <param name="parentName">Name of the parent</param>
        ///<param name="filterMode">Filter mode</param>
        private void SetFormTitle(string parentName, string filterMode)
        {
            // Example: parent "X" and mode "Edit Filter" give the title "X : Edit Filter".
            this.Text = parentName + Colon + filterMode;
        }

        /// <summary>
        /// Constructor for Hardware Level
        /// </summary>
        /// <param name="hardware">Hardware object</param>
        public FilterSettingDialog(IBnHardware hardware, DialogMode dialogMode)
        {
            InitializeComponent();
            LoadInitalParams();
            m_MonitoringFilters = hardware.MonitoringFilters;
            m_FilterLevel = FilterAtLevel.Hardware;
            FilterViewTreeBuilder treeBuilder = new FilterViewTreeBuilder();
            // Fills the tree with the hardware's draggable items; the filter level is already set
            // to Hardware at this point.
            treeBuilder.BuildTree(hardware, treeFilterView);
            m_DialogMode = dialogMode;
            if (m_DialogMode == DialogMode.Add)
            {
                // The new filter is created for the hardware's own type, read through
                // IHardwareInternal.
                m_monitorFilter = m_MonitoringFilters.Add((hardware as IHardwareInternal).HardwareType);
                // At hardware level the Controller column stays visible, is filled per row by the
                // drop helpers, and takes the leftover width.
                dgvFilterSettings.Columns[Controller.Index].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }            
            txtFilterName.Text = m_monitorFilter.Name;
            SetFormTitle(hardware.Name,string.Format(AddFilter, string.Empty));
        }
        /// <summary>
        ///  Constructor for BusConfig Level
        /// </summary>
        /// <param name="configuration">BusConfig Object</param>
        /// <param name="dialogMode">Dialog Mode</param>
        /// <param name="protocolType">Protocol Type</param>
        public FilterSettingDialog(IBnBusConfiguration configuration, DialogMode dialogMode, ProtocolType protocolType)
        {
            InitializeComponent();
            m_DialogMode = dialogMode;
            LoadInitalParams();
            m_MonitoringFilters = configuration.MonitoringFilters;
            m_DialogMode = dialogMode;
            m_FilterLevel = FilterAtLevel.System;
            if (m_DialogMode == DialogMode.Add)
            {
                // At system level the new filter is created for the protocol passed in rather than
                // for a hardware type.
                m_monitorFilter = m_MonitoringFilters.Add(protocolType);
                // The Controller column stays visible so each row shows which controller its
                // message or node belongs to.
                dgvFilterSettings.Columns[Controller.Index].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
            FilterViewTreeBuilder treeBuilder = new FilterViewTreeBuilder();
            // The tree is built from the configuration together with the protocol type given by
            // the caller.
            treeBuilder.BuildTree(configuration, treeFilterView, protocolType);
            txtFilterName.Text = m_monitorFilter.Name;
            // Title uses the configuration's system name and puts the protocol name into the add
            // text, for example "S : Add CAN Filter" for a protocol whose name is CAN.
            SetFormTitle((configuration as IBusConfigurationInternal).SystemName,string.Format(AddFilter, protocolType.ToString()));
        }

        /// <summary>
        /// Constructor for editing a filter at its level
        /// </summary>
        /// <param name="filter">Monitoring filter to edit</param>
        /// <param name="dialogMode">Dialog Mode</param>
        /// <param name="filterLevel">Level of the filter</param>
        public FilterSettingDialog(IBnMonitoringFilter filter, DialogMode dialogMode, FilterAtLevel filterLevel)
        {
            InitializeComponent();
            m_DialogMode = dialogMode;
            // The level must be set before AssginFilterDetailsOnEdit, which chooses the filter
            // collection by level.
            m_FilterLevel = filterLevel;
            LoadInitalParams();
            m_monitorFilter = filter;
            // Kept so Cancel can assign this collection back to the filter when the user chooses
            // not to apply pending changes.
            m_OldFilterConditions = filter.FilterConditions;
            AssginFilterDetailsOnEdit(filter);
            // Fills the grid with one row per existing condition and shows the filter's name.
            ReCreateFilterWindow(filter);
        }

        /// <summary>
        /// Assign values for Edit Selected filter
        /// </summary>
        /// <param name="filter">CANMonitoringFilter object</param>
        private void AssginFilterDetailsOnEdit(IBnMonitoringFilter filter)
        {
            // The filter's parent is cast to the type matching the given level, so the caller's
            // level must agree with the real parent type; the collection found there is used for
            // the duplicate name check and by AddMonitorFilter.
            if (m_FilterLevel == FilterAtLevel.Controller)
            {
                IBnController controller = filter.Parent as IBnController;
                m_MonitoringFilters = controller.MonitoringFilters;
            }
            else if (m_FilterLevel == FilterAtLevel.Hardware)
            {
                IBnHardware hardware = filter.Parent as IBnHardware;
                m_MonitoringFilters = hardware.MonitoringFilters;
            }
            else if (m_FilterLevel == FilterAtLevel.System)
            {
                IBnBusConfiguration configuration = filter.Parent as IBnBusConfiguration;
                m_MonitoringFilters = configuration.MonitoringFilters;
            }
            // Edit title is the filter's name followed by "Edit Filter".
            SetFormTitle(filter.Name, EditFilter);
            FilterViewTreeBuilder treeBuilder = new FilterViewTreeBuilder();
            // The tree is built from the filter itself, so the draggable items come from whatever
            // the filter belongs to.
            treeBuilder.BuildTree(filter, treeFilterView);
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// LoadInitalParams
        /// </summary>
        private void LoadInitalParams()
        {
            // Full row selection is what the Delete, Up and Down handlers rely on, since they all
            // work on SelectedRows.
            dgvFilterSettings.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvFilterSettings.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Validate the BusMoFunction dlg
        /// </summary>
        /// <returns></returns>
        private bool ValidateForm()
        {
            //Validate Filter name.
            if ((ConfigurationHelper.ValidateName(txtFilterName.Text.Trim()) != NameValidationType.Valid) || 
                 ConfigurationHelper.IsFilterNameAlreadyPresent(m_monitorFilter, txtFilterName.Text.Trim(), m_MonitoringFilters,m_DialogMode))
            {
                // Error 1128 covers both a name that fails ValidateName and a name already used by
                // another filter in m_MonitoringFilters; focus goes back to the name box and no
                // grid row is validated.
                ErrorHandler.ShowError(1128, DialogFormat.OK, null);
                txtFilterName.Focus();
                return false;
            }
            // Re-validates every row into m_GridItem and m_RowLevelValidations; the method still
            // reports success when rows fail, so the caller checks m_RowLevelValidations
            // afterwards.
            CommitGridRows();
            return true;  
        }

        /// <summary>
        /// Is Logfile present
        /// </summary>
        /// <param name="logFileNamePath">file path</param>
        /// <returns>bool</returns>
        private bool IsLogFilePresent(string logFileNamePath)
        {
            bool isPresent = false;
            if (System.IO.File.Exists(logFileNamePath))
            {
                isPresent = true;
            }
            return isPresent;
        }

        /// <summary>
        /// Commit all rows in the datagrid
        /// </summary>
        private void CommitGridRows()
        {
            // Clearing first means only rows that pass validation in this pass end up in
            // m_GridItem, keyed by their current row positions.
            if (m_GridItem != null)
            {
                m_GridItem.Clear();
            }
            // Row indexes are copied into a table first, then each one is fed to the row-leave
            // handler as if the user had just left that row.
            Hashtable rows = new Hashtable();
            foreach (DataGridViewRow dgvRow in dgvFilterSettings.Rows)
            {
                rows.Add(dgvRow.Index, dgvRow.Index);
            }
            foreach (int val in rows.Keys)
            {
                // Column 0 is passed only because the event arguments need one; the row-leave
                // handler reads just RowIndex.
                DataGridViewCellEventArgs args = new DataGridViewCellEventArgs(0, val);
                OndgvFilterSettingsRowLeave(null, args);
            }
            rows = null;
        }      

        /// <summary>
        /// Cancel button is clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void OnbtnCancelClick(object sender, System.EventArgs e)
        {
            // In add mode the filter the constructor created is taken back out of the collection,
            // so cancelling leaves no new filter behind.
            if (DialogMode.Add == m_DialogMode)
            {
                m_MonitoringFilters.Remove(m_monitorFilter);
                if (null != m_monitorFilter)
                {
                    m_monitorFilter = null;
                }
            }
            else if ((DialogMode.Edit == m_DialogMode) && (m_IsGridDirty))
            {
                // Edit mode with unsaved grid changes asks Yes, No or Cancel: Yes applies, No
                // restores the old conditions, Cancel keeps the dialog open.
                DialogResultCode msgResult = ErrorHandler.ShowWarning(Convert.ToInt32(CommonError.WARN_APPLY_CHANGES), DialogFormat.YesNoCancel, null);
                // Cancel, or a Yes whose apply fails validation, returns here with DialogResult
                // None so the dialog stays open.
                if (DialogResultCode.Cancel == msgResult || (DialogResultCode.Yes == msgResult && !ApplyFilter()))
                {
                    // the dialog stays open with the unapplied changes
                    this.DialogResult = DialogResult.None;
                    return;
                }
                // Reached on No: the conditions collection captured when the dialog opened is
                // assigned back, when one was captured.
                if (DialogResultCode.Yes != msgResult)
                {
                    if (null!= m_OldFilterConditions)
                    {
                        m_monitorFilter.FilterConditions = m_OldFilterConditions;
                    }
                }
            }
            // Closing happens before DialogResult is set to Cancel; Add mode and unchanged edits
            // also end here.
            this.Close();
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Help button is clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void OnbtnHelpClick(object sender, System.EventArgs e)
        {
            // Controller and hardware filters share one help topic while system-level filters have
            // their own; the window handle is passed as a 32-bit integer.
            switch (m_FilterLevel)
            {
                case FilterAtLevel.Controller:
                case FilterAtLevel.Hardware:
                    ErrorHandler.ShowHelp(this.Handle.ToInt32(), Convert.ToInt32(CommonHelpID.HELP_ON_FILTER));
                    break;
                case FilterAtLevel.System:
                    ErrorHandler.ShowHelp(this.Handle.ToInt32(), Convert.ToInt32(CommonHelpID.HELP_ON_SYSTEM_FILTER));
                    break;
                default:
                    break;
            }
        }
        
        #region Button events

        /// <summary>
        /// Apply button is clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void OnbtnApplyClick(object sender, System.EventArgs e)
        {
            // When ApplyFilter fails, the dirty flag and the Apply button are left as they are so
            // the user can correct the rows and try again.
            if (ApplyFilter())
            {
                m_IsGridDirty = false;
                SetApplyButtonEnability(false);
            }
        }

        /// <summary>
        /// Apply Filter
        /// </summary>
        /// <returns>Success</returns>
        private bool ApplyFilter()
        {
            // Read before validation because CommitGridRows enables Apply for every valid row; the
            // earlier state decides later whether the running-clients warning is shown.
            bool applyButtonEnabled = btnApply.Enabled;
            // ValidateForm must run before the count check, since it rebuilds
            // m_RowLevelValidations; any entry left means some row has errors and nothing is
            // written.
            bool validForm = ValidateForm();
            if (0 == m_RowLevelValidations.Count)
            {
                if (validForm)
                {
                    ((System.Collections.IList)m_monitorFilter.FilterConditions).Clear();
                    // The old conditions were cleared through IList just above and are rebuilt
                    // from the grid, so the grid is the only source of the saved conditions; the
                    // parent link of the condition list is set to this filter.
                    m_monitorFilter.FilterConditions.Parent = m_monitorFilter;
                    m_monitorFilter.Name = txtFilterName.Text.Trim();                        
                    // The list is sized for the number of validated rows; each item is inserted at
                    // its FilterPriority, and ArrayList.Insert requires that index to be no larger
                    // than the count inserted so far.
                    ArrayList filterItemData = new ArrayList(m_GridItem.Values.Count);
                    foreach (DSFilterItemData dsFilterItem in m_GridItem.Values)
                    {
                        filterItemData.Insert(dsFilterItem.FilterPriority, dsFilterItem);
                    }
                    for (int index = 0; index < filterItemData.Count; index++)
                    {
                        // A condition that fails to be created is reported as an unexpected error
                        // and skipped, and the loop continues with the next row.
                        try
                        {
                            DSFilterItemData dsFilterItemData = filterItemData[index] as DSFilterItemData;
                            if (null != dsFilterItemData)
                            {
                                CreateFilterCondition(dsFilterItemData);
                            }
                        }
                        catch
                        {
                            ErrorHandler.Show(Convert.ToInt32(CommonError.UNEXPECTED_ERROR), Severity.Error, DialogFormat.OK, null);
                        }
                    }
                    if (DialogMode.Add == m_DialogMode)
                    {
                        // In add mode the filter is appended to its collection only now, after its
                        // conditions exist.
                        AddMonitorFilter();
                    }
                    else
                    {
                        // Warning 1142 is shown only when Apply was enabled before this save and
                        // at least one monitoring client using this filter is running.
                        if (applyButtonEnabled && ConfigurationHelper.GetRunningMonitoringClients(m_monitorFilter).Count > 0)
                        {
                            ErrorHandler.ShowWarning(1142, DialogFormat.OK, null);
                        }
                        // In edit mode the configuration is told the filter changed.
                        ConfigurationHelper.ConfigurationUpdated(m_monitorFilter);
                    }
                    // The filter is saved even when its condition set is reported invalid; the
                    // user only gets a warning about it.
                    if (!(m_monitorFilter.FilterConditions as IFilterConditionsInternal).IsValidFilter)
                    {
                        ErrorHandler.ShowWarning(Convert.ToInt32(CommonError.WARN_CHANGE_EXISTING_FILTER),
                                             DialogFormat.OK, null);
                    }
                    return true;
                }
            }
            // Reached when the name is invalid or any row still has errors.
            return false;
        }

        #region Dragging-Dropping 
       
        /// <summary>
        /// Do Dragging/Dropping on the filter
        /// </summary>
        /// <param name="nodetype">Tree node object</param>
        /// <param name="e">dragevent argument</param>
        private void DoDragging(Object nodetype, DragEventArgs e)
        {
            // Dispatches on the dropped object's type: messages, network nodes, or an object whose
            // text is "Range"; anything else shows an invalid-operation error.
            if (nodetype is IBnMessage)
            {
                DoMessageDragging(nodetype as IBnMessage, e);
            }
            else if (nodetype is IBnNetworkNode)
            {
                DoECUDragging(nodetype as IBnNetworkNode, e);
            }
            else if (nodetype.ToString() == "Range")
            {
                // Range entries have no object to store, so they skip the drop-effect check done
                // for messages and nodes.
                DoRangeDragging();
            }
            else
            {
                ErrorHandler.ShowError(Convert.ToInt32(CommonError.ERR_MSG_INVALID_OPERATION), DialogFormat.OK, null);                
            }
        }

        /// <summary>
        /// ECU range dragging/dropping
        /// </summary>
        private void DoRangeDragging()
        {
            // A drop that hit no row leaves m_DroppedRowIndex at -1 and inserts nothing.
            if (m_DroppedRowIndex == -1)
            {
                return;
            }
            // A new row is inserted at the drop position and its Direction and Filter type cells
            // are unlocked before "Range" is written to it.
            InsertNewRow();
            SetGridCellsReadOnlyStatus();
            // The range row starts with "Range" in its name and type cells and an empty
            // identifier; the user types a range such as 100-200, which the row-enter handler lets
            // them edit.
            AddRangeNodeInfo();
        }

        /// <summary>
        /// Message dragging/dropping
        /// </summary>
        /// <param name="msgDetails">Message dragged</param>
        /// <param name="e">drag event</param>
        private void DoMessageDragging(IBnMessage msgDetails, DragEventArgs e)
        {
            //in case of alias, dropping the primary message to dg
            if (msgDetails is IAliasBusMessage)
            {
                msgDetails = (msgDetails as IAliasBusMessage).InternalMessage as IBnMessage;
            }
            // After alias resolution, messages go through the same drop-effect and row checks as
            // network nodes.
            DoECUDragging(msgDetails, e);
        }

        /// <summary>
        /// ECU dragging/dropping
        /// </summary>
        /// <param name="objDetails">dragged file details</param>
        /// <param name="e">drag event</param>
        private void DoECUDragging(object objDetails, DragEventArgs e)
        {
            // The effect is All after OndgvFilterSettingsDragEnter; a drop that hit no row is
            // ignored.
            if ((m_DroppedRowIndex != -1) && (e.Effect == DragDropEffects.All))
            {
                FillSelectedNodeInformation(objDetails);
            }
        }

        /// <summary>
        /// Get grid drag drop hit details
        /// </summary>
        /// <param name="e">dragEvent</param>
        private void GetGridHitDetails(DragEventArgs e)
        {
            // Drag coordinates arrive in screen space and are converted to grid client coordinates
            // before the hit test.
            Point p = new Point(e.X, e.Y);
            p = dgvFilterSettings.PointToClient(p);
            DataGridView.HitTestInfo hitTestInfo = dgvFilterSettings.HitTest(p.X, p.Y);
            // RowIndex is -1 when the drop lands on headers or empty grid area.
            m_DroppedRowIndex = hitTestInfo.RowIndex;
        }

        /// <summary>
        /// FilterSettings DragDrop
        /// </summary>
        /// <param name="sender">sender obj</param>
        /// <param name="e">event</param>
        private void OndgvFilterSettingsDragDrop(object sender, DragEventArgs e)
        {
            // The first data format offered is used to read the dragged object back, which for a
            // drag started in OnTreeViewCANMessagesItemDrag is the tree node's Tag.
            string[] formats = e.Data.GetFormats();
            GetGridHitDetails(e);
            DoDragging(e.Data.GetData(formats[0]), e);
            // Button states are recalculated for the new row; the grid counts as changed even when
            // the drop was ignored.
            OndgvFilterSettingsSelectionChanged(null, EventArgs.Empty);
            m_IsGridDirty = true;
        }

        /// <summary>
        /// Set delete button  enability
        /// </summary>
        /// <param name="status"></param>
        private void SetDeleteEnability(bool status)
        {
            btnDelete.Enabled = status;
        }

        /// <summary>
        /// To check if atleast one row is filled in grid
        /// </summary>
        /// <returns>status wheather grid row is filled</returns>
        private bool IsFilledRowPresent()
        {
            bool isFilledRow = false;
            foreach (DataGridViewRow dgrow in dgvFilterSettings.Rows)
            {
                if (dgrow.Cells[0].Value != null && dgrow.Cells[2].Value != null)
                {
                    isFilledRow = true;
                    break;
                }
            }
            return isFilledRow;
        }

        /// <summary>
        /// Get selected rows in the grid
        /// </summary>
        /// <returns>selected indices</returns>
        public int[] GetSelectedRows()
        {
            // Indexes are returned in the order SelectedRows enumerates the rows.
            DataGridViewSelectedRowCollection dgSelectedRows = dgvFilterSettings.SelectedRows;
            int i = 0;
            int[] SelectedIndex = new int[(dgSelectedRows.Count)];
            foreach (DataGridViewRow dgrow in dgSelectedRows)
            {
                SelectedIndex[i] = dgrow.Index;
                i++;
            }
            return SelectedIndex;
        }

        /// <summary>
        /// Fill the selected node information
        /// </summary>
        /// <param name="objDetails">object details</param>
        private void FillSelectedNodeInformation(object objDetails)
        {
            // A new row is inserted at the drop index and its Direction and Filter type cells are
            // unlocked before the dragged item is written into that row.
            InsertNewRow();
            SetGridCellsReadOnlyStatus();
            // Anything other than a message is cast to a network node; DoDragging only routes
            // messages and network nodes here.
            if (objDetails is IBnMessage)
            {
                AddMessageInfo((IBnMessage)objDetails);
            }
            else
            {
                AddECUNodeInfo((IBnNetworkNode)objDetails);
            }
            int[] index = GetSelectedRows();            
            // Up is enabled when the first selected row is not the top row.
            if (index.Length > 0 && index[0] != 0)
            {
                btnUp.Enabled = true;
            }
            SetDeleteEnability(true);
        }

        /// <summary>
        /// Insert a new row in the grid
        /// </summary>
        private void InsertNewRow()
        {
            // Apply is enabled only when the drop hit an existing row.
            if (m_DroppedRowIndex > -1)
            {
                DataGridViewRow dgrow = dgvFilterSettings.Rows[m_DroppedRowIndex];
                SetApplyButtonEnability(true);
            }
            // Inserting at index N pushes the row that was there, and every row below it, down by
            // one; the new empty row takes index N, which m_DroppedRowIndex still points at.
            dgvFilterSettings.Rows.Insert(m_DroppedRowIndex, 1);
            // The row pushed down to index N+1 is made read only as a whole; for a drop on row 2
            // of 4, the old row 2 becomes row 3 and is locked.
            DataGridViewRow curgridrow = dgvFilterSettings.Rows[m_DroppedRowIndex + 1];
            curgridrow.ReadOnly = true;
        }

        /// <summary>
        /// Add Range node info to the grid
        /// </summary>
        private void AddRangeNodeInfo()
        {
            // Both name and type read "Range"; the identifier cell stays empty until the user
            // types a range.
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[0].Value = FilterConditionType.Range.ToString();
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[2].Value = FilterConditionType.Range.ToString();
        }

        /// <summary>
        /// Add CANNetwork node info to the grid
        /// </summary>
        private bool AddECUNodeInfo(IBnNetworkNode nwNode)
        {
            // The name shows the node followed by its communication matrix in brackets, so node N1
            // in matrix M reads "N1(M)"; the node object goes into the cell's Tag and becomes the
            // condition's NetworkNode when the filter is saved.
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[0].Value = nwNode.Name + OPENBRACKET + (nwNode.Parent as IBnCommunicationMatrix).Name + CLOSEBRACKET;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[0].Tag = nwNode;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[ColType.Index].Value = ECU;
            // Outside controller level the controller name is found two parents up, through the
            // node's communication matrix.
            if (m_FilterLevel != FilterAtLevel.Controller)
            {
                dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[5].Value =
                    ((nwNode.Parent as IBnCommunicationMatrix).Parent as IBnController).Name;
            }
            return true;
        }

        /// <summary>
        /// Add Message info to the grid
        /// </summary>
        private void AddMessageInfo(IBnMessage busMessage)
        {
            // The message object goes into the name cell's Tag, its ID into the identifier column
            // and "Message" into the type column; the Tag is what CreateMessageFilterCondition
            // later assigns.
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[0].Value = busMessage.Name;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[0].Tag = busMessage;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[1].Value = busMessage.ID;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[2].Value = FilterConditionType.Message.ToString();
            if (m_FilterLevel != FilterAtLevel.Controller)
            {
                // The controller name comes from ConfigurationHelper at hardware and system level;
                // at controller level that column is hidden.
                dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[5].Value = ConfigurationHelper.GetController(busMessage).Name;
            }
        }
        #endregion

        /// <summary>
        /// Set Grid cells readonly status
        /// </summary>
        private void SetGridCellsReadOnlyStatus()
        {
            // The designer makes the Direction and Filter type columns read only, so each new
            // condition row unlocks just these two cells to let the user change the combo values.
            if (dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[ColDirection.Index].ReadOnly)
            {
                dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[ColDirection.Index].ReadOnly = false;
            }
            if (dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[ColFiltertype.Index].ReadOnly)
            {
                dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[ColFiltertype.Index].ReadOnly = false;
            }
        }

        /// <summary>
        /// Apply button enability
        /// </summary>
        /// <param name="status">button status</param>
        private void SetApplyButtonEnability(bool status)
        {
            btnApply.Enabled = status;
        }

        /// <summary>
        /// Validate set grid row data
        /// </summary>
        /// <param name="filterItemData">Filter Info</param>
        /// <param name="e">Edit Event Info</param>
        private void ValidateSetGridRowData(DSFilterItemData filterItemData, DataGridViewCellEventArgs e)
        {
            //Validate Filter Item name
            if (ValidateFilterItemName(dgvFilterSettings.Rows[e.RowIndex].Cells[0].EditedFormattedValue.ToString(), e.RowIndex))
            {
                // The dirty flag is only raised here, never lowered; the condition target is taken
                // from the name cell's Tag rather than from its text.
                if (!m_IsGridDirty)
                {
                    m_IsGridDirty = dgvFilterSettings.IsCurrentRowDirty;
                }
                filterItemData.IsFilterItemDirty = dgvFilterSettings.IsCurrentRowDirty;
                filterItemData.FilterItemName = dgvFilterSettings.Rows[e.RowIndex].Cells[0].Tag;
            }
            //Validate Range Identifer.
            if (string.Compare(dgvFilterSettings.Rows[e.RowIndex].Cells[2].EditedFormattedValue.ToString().Trim(),
             FilterConditionType.Range.ToString(), true) == 0)
            {
                // A Range row must hold an identifier of the form from-to;
                // ValidateIdentifierRanges appends an error message to the row when it does not.
                if (ValidateIdentifierRanges(dgvFilterSettings.Rows[e.RowIndex].Cells[1].EditedFormattedValue.ToString(),
                    e.RowIndex))
                {
                    // GetSplitedIdentifierString returns null when From is not below To or a part
                    // overflows UInt32, and then no range values are stored for the row.
                    string[] splitedRange = GetSplitedIdentifierString(dgvFilterSettings.Rows[e.RowIndex].Cells[1].EditedFormattedValue.ToString(),
                    e.RowIndex);
                    if (null != splitedRange)
                    {
                        filterItemData.IdentifierRangeFrom = Convert.ToUInt32(splitedRange[0]);
                        filterItemData.IdentifierRangeTo = Convert.ToUInt32(splitedRange[1]);
                        if (!m_IsGridDirty)
                        {
                            m_IsGridDirty = dgvFilterSettings.IsCurrentRowDirty;
                        }
                        // The cell is rewritten without spaces: " 100 - 200 " becomes "100-200"
                        // and the item gets From 100 and To 200.
                        dgvFilterSettings.Rows[e.RowIndex].Cells[1].Value = (splitedRange[0].Trim() + "-" + splitedRange[1].Trim());
                    }
                }
            }
            else//Set Non Range Identifier Range value to Cell value.
            {
                // Tests for a comparison result of 1, meaning the type text sorts after "ECU"
                // ignoring case; for a Message row the identifier, which is the message ID, is
                // parsed into both bounds, so ID 291 gives the range 291-291. ECU rows compare
                // equal and skip this.
                if (1 == string.Compare(dgvFilterSettings.Rows[e.RowIndex].Cells[2].EditedFormattedValue.ToString().Trim(),
                ECU, true))
                {
                    filterItemData.IdentifierRangeFrom = Convert.ToUInt32(dgvFilterSettings.Rows[e.RowIndex].Cells[1].EditedFormattedValue.ToString());
                    filterItemData.IdentifierRangeTo = Convert.ToUInt32(dgvFilterSettings.Rows[e.RowIndex].Cells[1].EditedFormattedValue.ToString());
                }
                if (!m_IsGridDirty)
                {
                    m_IsGridDirty = dgvFilterSettings.IsCurrentRowDirty;
                }
            }

            //Get Filter direction.
            filterItemData.FilterDirection = GetFilterDirection(e.RowIndex);
            //Get Filter Mode.
            filterItemData.FilterMode = GetFilterMode(e.RowIndex);
            //Get Filter Type.
            filterItemData.FilterType = GetFilterType(e.RowIndex);
            // Column 5 is empty at controller level, because the drop and load helpers fill it
            // only at other levels.
            string controllerName = (String)dgvFilterSettings.Rows[e.RowIndex].Cells[5].Value;
            filterItemData.ControllerName = controllerName;
            // The unique ID is looked up only when a controller name is present.
            if (!string.IsNullOrEmpty(controllerName))
            {
                
                //Get Unique ID
                filterItemData.CANUniqueID = GetCANUniqueID(controllerName, ref filterItemData);
            }
            // Any error text collected for this row is shown on the row and the item is not
            // stored, which later makes ApplyFilter refuse to save.
            if ((Convert.ToString((StringBuilder)m_RowLevelValidations[e.RowIndex]).Trim()) != string.Empty)
            {
                dgvFilterSettings.Rows[e.RowIndex].ErrorText = (Convert.ToString((StringBuilder)m_RowLevelValidations[e.RowIndex]).Trim());
            }
            else
            {
                // A clean row loses its validation entry and its item is stored under the row
                // index; an item already stored for that index is kept and is refreshed only when
                // CommitGridRows clears the table.
                dgvFilterSettings.Rows[e.RowIndex].ErrorText = string.Empty;
                m_RowLevelValidations.Remove(e.RowIndex);
                if (!m_GridItem.ContainsKey(e.RowIndex))
                {
                    m_GridItem.Add(e.RowIndex, filterItemData);
                }
                SetApplyButtonEnability(true);
            }
        }

        /// <summary>
        /// Row leave event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event argument</param>
        private void OndgvFilterSettingsRowLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Row -1 comes from header cells and is skipped.
            if (e.RowIndex != -1)
            {
                // Earlier messages for the row are discarded so each validation starts from an
                // empty StringBuilder.
                if (m_RowLevelValidations.ContainsKey(e.RowIndex))
                {
                    m_RowLevelValidations.Remove(e.RowIndex);
                }
                // Rows with an empty name cell, such as the blank new row, are not validated and
                // get no item.
                if ((dgvFilterSettings.Rows[e.RowIndex].Cells[0].Value != null) &&
                    (string.Compare(Convert.ToString(dgvFilterSettings.Rows[e.RowIndex].Cells[0].Value), string.Empty, true) != 0))
                {
                    // The entry must exist before validation because the checks append their
                    // messages only to a row that already has one.
                    m_RowLevelValidations.Add(e.RowIndex, new StringBuilder());
                    ValidateSetGridRowData(new DSFilterItemData(), e);
                }
            }
        }
               
        /// <summary>
        /// Validate Filter item name
        /// </summary>
        /// <param name="itemName">Filter item name</param>
        /// <param name="rowIndex">Index of the row in the grid</param>
        /// <returns>true/false</returns>
        private bool ValidateFilterItemName(string itemName, int rowIndex)
        {
            bool status = true;
            // Only a name that is blank after trimming fails, and only a row with a validation
            // entry records a message; the builder is changed in place and put back under the same
            // key.
            if ((string.Compare(itemName.Trim(), string.Empty, true) == 0) && (m_RowLevelValidations.ContainsKey(rowIndex)))
            {
                StringBuilder buildstr = (StringBuilder)m_RowLevelValidations[rowIndex];
                buildstr.Append("Filter item name can not be blank." + Environment.NewLine);
                m_RowLevelValidations.Remove(rowIndex);
                m_RowLevelValidations.Add(rowIndex, buildstr);
                buildstr = null;
                status = false;
            }
            return status;
        }

        /// <summary>
        /// Validate Identifier range
        /// </summary>
        /// <param name="identifierValue">identifier value</param>
        /// <param name="rowIndex">Index of the row in the grid</param>
        /// <returns>true/false</returns>
        private bool ValidateIdentifierRanges(string identifierValue, int rowIndex)
        {
            bool status = true;
            // Accepts text containing a dash with something non-blank before it, then trims both
            // parts and checks them with IsIdentifierStringValid; "10-20" and " 10 - 20 " pass,
            // while "10" (no dash), "-20" (empty first part), "1-2-3" (three parts) and "a-5"
            // fail.
            string[] rangeIDRange = identifierValue.Split(Convert.ToChar("-"));
            if ((rangeIDRange[0].Trim() != string.Empty)
                && (identifierValue.IndexOf(Convert.ToChar("-")) > -1)
                && (identifierValue != string.Empty))
            {
                if (rangeIDRange.Length > 2)
                {
                    status = false;
                }
                else
                {
                    identifierValue = (rangeIDRange[0].Trim()
                    + Convert.ToChar("-") + rangeIDRange[1].Trim());
                    status = IsIdentifierStringValid(identifierValue);
                }
            }
            else
            {
                status = false;
            }
            if (!status)
            {
                // A failure is recorded only for a row that has a validation entry; the grid then
                // scrolls to that row and the Identifier column.
                if (m_RowLevelValidations.ContainsKey(rowIndex))
                {
                    StringBuilder buildString = (StringBuilder)m_RowLevelValidations[rowIndex];
                    buildString.Append("Not a Valid Identifier range" + Environment.NewLine);
                    m_RowLevelValidations.Remove(rowIndex);
                    m_RowLevelValidations.Add(rowIndex, buildString);
                    buildString = null;
                    DataGridViewColumn col = dgvFilterSettings.Columns["ColIdentifier"];
                    SetFocus(rowIndex, col.Index);
                }
            }
            return status;
        }

        /// <summary>
        /// Set the focus
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="colIndex"></param>
        private void SetFocus(int rowIndex, int colIndex)
        {
            // Only scrolls the grid; the current cell and the selection are left unchanged.
            dgvFilterSettings.FirstDisplayedScrollingRowIndex = rowIndex;
            dgvFilterSettings.FirstDisplayedScrollingColumnIndex = colIndex;
        }

        /// <summary>
        /// Split Identifier string into pieces
        /// </summary>
        /// <param name="identifierValue">identifier string</param>
        /// <param name="rowIndex">index of the row in the grid</param>
        /// <returns>Split string</returns>
        public string[] GetSplitedIdentifierString(string identifierValue, int rowIndex)
        {
            // In this file it is called only after ValidateIdentifierRanges has accepted the text,
            // so two digit-only parts are expected; the parts are returned untrimmed.
            string[] identifierRange = new string[2];
            if (identifierValue != string.Empty)
            {
                identifierRange = identifierValue.Split('-');
            }
            try
            {

                // Equal bounds fail as well as reversed ones: "5-5" and "9-3" both add the From/To
                // message and return null.
                if (Convert.ToUInt32(identifierRange[0]) >= Convert.ToUInt32(identifierRange[1]))
                {
                    if (m_RowLevelValidations.ContainsKey(rowIndex))
                    {
                        StringBuilder buildString = (StringBuilder)m_RowLevelValidations[rowIndex];
                        buildString.Append("From Range should be less than To Range" + Environment.NewLine);
                        m_RowLevelValidations.Remove(rowIndex);
                        m_RowLevelValidations.Add(rowIndex, buildString);
                        buildString = null;
                    }
                    identifierRange = null;
                }
            }
            catch (OverflowException)
            {
                // A part above 4294967295 overflows UInt32 and lands here; for a row with a
                // validation entry the message is recorded and null is returned.
                if (m_RowLevelValidations.ContainsKey(rowIndex))
                {
                    StringBuilder buildString = (StringBuilder)m_RowLevelValidations[rowIndex];
                    buildString.Append("Range value too long" + Environment.NewLine);
                    m_RowLevelValidations.Remove(rowIndex);
                    m_RowLevelValidations.Add(rowIndex, buildString);
                    buildString = null;
                    identifierRange = null;
                }
            }
            return (identifierRange);
        }

        /// <summary>
        /// Get filter direction
        /// </summary>
        /// <param name="rowIndex">index for the grid row</param>
        /// <returns>Direction type</returns>
        private Direction GetFilterDirection(int rowIndex)
        {
            string filterDirection = string.Empty;
            // TX is the result for any text that is neither RX nor RX/TX.
            Direction direction = Direction.TX;
            if (dgvFilterSettings.Rows.Count >= (rowIndex))
            {
                DataGridViewRow dgrow = dgvFilterSettings.Rows[rowIndex];
                if (!m_IsGridDirty)
                {
                    m_IsGridDirty = dgvFilterSettings.IsCurrentRowDirty;
                }
                // EditedFormattedValue is the text currently shown, including a combo pick not yet
                // committed, and for an unset cell the column's NullValue "TX" set in the Load
                // handler.
                filterDirection = Convert.ToString(dgrow.Cells[ColDirection.Index].EditedFormattedValue);
            }
            // Exactly "RX" maps to RX, "RX/TX" in any letter case maps to RXTX, and everything
            // else maps to TX.
            if (filterDirection == Direction.RX.ToString())
            {
                direction = Direction.RX;
            }
            else
            {
                if (string.Compare(filterDirection, "RX/TX", true) == 0)
                {
                    direction = Direction.RXTX;
                }
                else
                {
                    direction = Direction.TX;
                }
            }
            return direction;
        }

        /// <summary>
        /// Get filter mode
        /// </summary>
        /// <param name="rowIndex">grid row index</param>
        /// <returns>filter mode</returns>
        private FilterConditionBehavior GetFilterMode(int rowIndex)
        {
            string filterMode = string.Empty;
            // Block is the result for empty or unmatched text.
            FilterConditionBehavior mode = FilterConditionBehavior.Block;
            if (dgvFilterSettings.Rows.Count >= (rowIndex))
            {
                DataGridViewRow dgrow = dgvFilterSettings.Rows[rowIndex];
                if (!m_IsGridDirty)
                {
                    m_IsGridDirty = dgvFilterSettings.IsCurrentRowDirty;
                }
                // An unset cell shows the column's NullValue set in the Load handler, so an
                // untouched row reads as Pass.
                filterMode = Convert.ToString(dgrow.Cells[ColFiltertype.Index].EditedFormattedValue);
            }
            // Block and Pass are matched ignoring case against the enum names.
            if (string.Compare(filterMode, FilterConditionBehavior.Block.ToString(), true) == 0)
            {
                mode = FilterConditionBehavior.Block;
            }
            else if (string.Compare(filterMode, FilterConditionBehavior.Pass.ToString(), true) == 0)
            {
                mode = FilterConditionBehavior.Pass;
            }
            return mode;
        }

        /// <summary>
        /// Get Filter node type
        /// </summary>
        /// <param name="nodeValue">Selected Node value</param>
        /// <returns>Filter node type</returns>
        private FilterConditionType GetFilterNodeType(string nodeValue)
        {
            // "Message", "ECU" and "Range" must match exactly, including case; any other text is
            // treated as Message.
            FilterConditionType nodeVal = FilterConditionType.Message;
            switch (nodeValue)
            {
                case "Message":
                    nodeVal = FilterConditionType.Message;
                    break;
                case ECU:
                    nodeVal = FilterConditionType.NetworkNode;
                    break;
                case "Range":
                    nodeVal = FilterConditionType.Range;
                    break;
                default:
                    break;
            }
            return nodeVal;
        }

        /// <summary>
        /// Get Filter Type
        /// </summary>
        /// <param name="rowIndex">grid row index</param>
        /// <returns>Filter type</returns>
        private FilterConditionType GetFilterType(int rowIndex)
        {
            FilterConditionType type = FilterConditionType.Message;
            string filterType = string.Empty;
            // The displayed text of the type column is mapped through GetFilterNodeType.
            filterType = dgvFilterSettings.Rows[rowIndex].Cells[ColType.Index].EditedFormattedValue.ToString();
            type = GetFilterNodeType(filterType);
            if (!m_IsGridDirty)
            {
                m_IsGridDirty = dgvFilterSettings.IsCurrentRowDirty;
            }
            return type;
        }

        /// <summary>
        /// Get CAN unique ID
        /// </summary>
        /// <param name="controllerName">controller name</param>
        /// <param name="filterItemData">filter item</param>
        /// <returns>unique ID</returns>
        private uint GetCANUniqueID(string controllerName, ref DSFilterItemData filterItemData)
        {
            return 1; //Invalid type
        }

        /// <summary>
        /// Valid Identifier String
        /// </summary>
        /// <param name="identifierValue">Identifier value</param>
        /// <returns>true/false</returns>
        private bool IsIdentifierStringValid(string identifierValue)
        {
            bool isValid = true, isValidString = true, isNumericFirst = false, isNumericSecond = false;
            // The pattern needs digits, a dash and digits at the start, or a leading dash followed
            // by digits; it is anchored only at the start, so "10-20x" matches and the numeric
            // checks on both parts then reject it.
            Regex validExpr = new Regex("(^-\\d+)|(^\\d+-\\d+)");
            if (!validExpr.IsMatch(identifierValue))
            {
                isValid = false;
            }
            string[] rangeValues = null;
            if (isValid && (string.Compare(identifierValue, string.Empty, true) != 0))
            {
                rangeValues = identifierValue.Split('-');
                if (null != rangeValues)
                {
                    // Exactly two parts are required, so text with a second dash fails here.
                    isValidString = ((rangeValues.Length == 2) ? true : false);
                }
                else
                {
                    isValidString = false;
                }
                // A matched pattern always contains a dash, so a second part exists; an empty
                // first part passes IsNumeric, which is why "-5" is accepted here and is rejected
                // earlier by ValidateIdentifierRanges.
                isNumericFirst = IsNumeric(rangeValues[0]);
                isNumericSecond = IsNumeric(rangeValues[1]);
            }
            if ((isValid) && (isValidString))
            {
                if ((isNumericFirst) && (isNumericSecond))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Valid Numeric parameter
        /// </summary>
        /// <param name="strToCheck">parameter</param>
        /// <returns>true/false</returns>
        private bool IsNumeric(string strToCheck)
        {
            // The star quantifier lets an empty string count as numeric; only the digits 0 to 9
            // pass, so signs, spaces and hex letters fail.
            Regex validExpr = new Regex("^[0-9]*$");
            if (!validExpr.IsMatch(strToCheck))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Ok button is clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void OnbtnOkClick(object sender, System.EventArgs e)
        {
            //Validate and Save(Apply) if logic true.
            if (ApplyFilter())
            {
                // DialogResult is set before closing so the caller of ShowDialog sees OK; the
                // dialog stays open when saving fails.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Add Monitor Filter list
        /// </summary>
        private void AddMonitorFilter()
        {
            // The filter is appended only if it is not in the list yet; the append goes through
            // the collection viewed as an ArrayList, not its typed Add, which takes a type and
            // returns a new filter.
            if (!(m_MonitoringFilters as IList).Contains(m_monitorFilter))
            {
                ((ArrayList)(m_MonitoringFilters as MonitoringFilters)).Add(m_monitorFilter);
            }
        }
        #endregion

        /// <summary>
        /// Create filter condition
        /// </summary>
        /// <param name="filterItemData">filter item</param>
        private void CreateFilterCondition(DSFilterItemData filterItemData)
        {
            // Condition types other than Message, NetworkNode and Range add nothing.
            switch (filterItemData.FilterType)
            {
                case FilterConditionType.Message:
                    CreateMessageFilterCondition(filterItemData);
                    break;
                case FilterConditionType.NetworkNode:
                    CreateNetworkNodeFilterCondition(filterItemData);
                    break;
                case FilterConditionType.Range:
                    CreateRangeFilterCondition(filterItemData);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Create range filter condition
        /// </summary>
        /// <param name="filterItemData">filter item</param>
        private void CreateRangeFilterCondition(DSFilterItemData filterItemData)
        {
            // Add on the condition list creates a condition of the requested type; the as cast
            // leaves the result null when a different class comes back, and then no fields are
            // set.
            RangeFilterCondition rangeFilterCondition = m_monitorFilter.FilterConditions.Add(FilterConditionType.Range) as RangeFilterCondition;
            if (null != rangeFilterCondition)
            {
                rangeFilterCondition.Behavior = filterItemData.FilterMode;
                rangeFilterCondition.Direction = filterItemData.FilterDirection;
                // The UInt32 bounds are cast to int; values above 2147483647 wrap to negative
                // numbers in an unchecked cast.
                rangeFilterCondition.MaxId = (int)filterItemData.IdentifierRangeTo;
                rangeFilterCondition.MinId = (int)filterItemData.IdentifierRangeFrom;
            }
        }

        /// <summary>
        /// Create network node filter condition
        /// </summary>
        /// <param name="filterItemData">filter item</param>
        private void CreateNetworkNodeFilterCondition(DSFilterItemData filterItemData)
        {
            NetworkNodeFilterCondition networkNodeFilterCondition = m_monitorFilter.FilterConditions.Add(FilterConditionType.NetworkNode) as NetworkNodeFilterCondition;
                if (null != networkNodeFilterCondition)
                {
                   networkNodeFilterCondition.Behavior = filterItemData.FilterMode;
                   networkNodeFilterCondition.Direction = filterItemData.FilterDirection;
                   // The node comes from the Tag of the row's name cell, stored there by a drop or
                   // by loading an existing condition.
                   networkNodeFilterCondition.NetworkNode = (IBnNetworkNode)filterItemData.FilterItemName;
                }    
        }

        /// <summary>
        /// Create message filter condition 
        /// </summary>
        /// <param name="filterItemData">filter item</param>
        private void CreateMessageFilterCondition(DSFilterItemData filterItemData)
        { 
                // The message stored in the name cell's Tag becomes the condition's message
                // through IBnMessageFilterCondition.
                MessageFilterCondition messageFilterCondition = m_monitorFilter.FilterConditions.Add(FilterConditionType.Message) as MessageFilterCondition;
                if (null != messageFilterCondition)
                {
                    messageFilterCondition.Behavior = filterItemData.FilterMode;
                    messageFilterCondition.Direction = filterItemData.FilterDirection;
                    (messageFilterCondition as IBnMessageFilterCondition).Message = (IBnMessage)filterItemData.FilterItemName;
                }        
        }

        /// <summary>
        /// Commit one row
        /// </summary>
        /// <param name="rowIndex">grid row index</param>
        private void CommitGridRows(int rowIndex)
        {

            // Validates a single row the same way CommitGridRows does for all rows.
            DataGridViewCellEventArgs args = new DataGridViewCellEventArgs(0, rowIndex);
            OndgvFilterSettingsRowLeave(null, args);
        }

        /// <summary>
        /// Blank row present
        /// </summary>
        /// <param name="dgSelectedRows">selected collection</param>
        /// <returns>true/false</returns>
        private bool IsBlankRowPresent(DataGridViewSelectedRowCollection dgSelectedRows)
        {
            // A selected row with both name and type empty, such as the blank new row, counts as
            // blank.
            bool status = false;
            foreach (DataGridViewRow dgrow in dgSelectedRows)
            {
                if ((null == dgrow.Cells[0].Value) && 
                    (null == dgrow.Cells[2].Value))
                {
                    status = true;
                    break;
                }
            }
            return status;
        }

        /// <summary>
        /// Recreate Filter window
        /// </summary>
        /// <param name="monitoringFilter">monitoring filter object</param>
        private void ReCreateFilterWindow(IBnMonitoringFilter monitoringFilter)
        {
            // One grid row is added per existing condition, and row i is filled from condition i
            // after its Direction and Filter type cells are unlocked.
            int count = monitoringFilter.FilterConditions.Count;
            if (monitoringFilter.FilterConditions.Count > 0)
            {
                dgvFilterSettings.Rows.Add(count);
                for (int index = 0; index < count; index++)
                {
                    m_CurrentGridRowFilled = index;
                    dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[ColDirection.Index].ReadOnly = false;
                    dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[ColFiltertype.Index].ReadOnly = false;
                    AddCondition(monitoringFilter.FilterConditions.Item(index));
                }
            }
            // The name is set last; this raises the name box's TextChanged, which enables Apply.
            txtFilterName.Text = monitoringFilter.Name;
        }

        /// <summary>
        /// Add Corresponding condition
        /// </summary>
        /// <param name="filterCondition">filter condition item</param>
        private void AddCondition(Object filterCondition)
        {
            // A condition of any other class leaves its row empty.
            if (filterCondition is MessageFilterCondition)
            {
                AddMessageCondition(filterCondition as MessageFilterCondition);
            }
            else if (filterCondition is NetworkNodeFilterCondition)
            {
                AddNetworkNodeCondition(filterCondition as NetworkNodeFilterCondition);
            }
            else if (filterCondition is RangeFilterCondition)
            {
                AddRangeFilterCondition(filterCondition as RangeFilterCondition);
            }
        }

        /// <summary>
        /// Add Range filter condition to the grid
        /// </summary>
        /// <param name="rangeFilterCondition">range filter condition object</param>
        private void AddRangeFilterCondition(RangeFilterCondition rangeFilterCondition)
        {
            //Add Filter condition info
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[0].Value = FilterConditionType.Range.ToString();
            // Name and type both read "Range", just as for a dropped range entry.
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[ColType.Index].Value = FilterConditionType.Range.ToString();
            //Add Identifier range
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[1].Value =
                rangeFilterCondition.MinId.ToString(NumberFormatInfo.InvariantInfo) + "-" +
                rangeFilterCondition.MaxId.ToString(NumberFormatInfo.InvariantInfo);
            //Add Message direction
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[ColDirection.Index].Value = GetMessageDirection(rangeFilterCondition.Direction);
            //Add filter mode
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[ColFiltertype.Index].Value = rangeFilterCondition.Behavior.ToString();
        }

        /// <summary>
        /// Add Network node filter condition to the grid
        /// </summary>
        /// <param name="networkNodeFilterCondition">Netowrk node filter condition object</param>
		private void AddNetworkNodeCondition(NetworkNodeFilterCondition networkNodeFilterCondition)
		{
            // A node condition without a node leaves its row empty.
            if(null==networkNodeFilterCondition.NetworkNode)
            {
                return;
            }
            // Same "node(matrix)" text as a dropped node, so loaded and dropped rows look alike
            // and are saved the same way.
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[0].Value = networkNodeFilterCondition.NetworkNode.Name + OPENBRACKET + (networkNodeFilterCondition.NetworkNode.Parent as IBnCommunicationMatrix).Name + CLOSEBRACKET;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[0].Tag = networkNodeFilterCondition.NetworkNode;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[ColType.Index].Value = ECU;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[ColDirection.Index].Value = GetMessageDirection(networkNodeFilterCondition.Direction);
			dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[ColFiltertype.Index].Value = networkNodeFilterCondition.Behavior.ToString();
			if (m_FilterLevel != FilterAtLevel.Controller)
			{
				// The controller name is found two parents up, through the node's communication
				// matrix.
				dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[5].Value = ((networkNodeFilterCondition.NetworkNode.Parent as IBnCommunicationMatrix).Parent as IBnController).Name;
			}
		}

        /// <summary>
        /// Add Message filter condition to the grid
        /// </summary>
        /// <param name="msgFilterCondition">message filter condition</param>
        private void AddMessageCondition(MessageFilterCondition msgFilterCondition)
        {
            // A condition whose message is missing or is not an IBnMessage leaves its row empty.
            if (!((msgFilterCondition as IBnMessageFilterCondition).Message is IBnMessage))
            {
                return;
            }
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[0].Value = ((msgFilterCondition as IBnMessageFilterCondition).Message as IBnMessage).Name;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[0].Tag = (msgFilterCondition as IBnMessageFilterCondition).Message;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[ColType.Index].Value = FilterConditionType.Message.ToString();
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[1].Value = ((msgFilterCondition as IBnMessageFilterCondition).Message as IBnMessage).ID;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[ColDirection.Index].Value = GetMessageDirection(msgFilterCondition.Direction);
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[ColFiltertype.Index].Value = msgFilterCondition.Behavior.ToString();
            if (m_FilterLevel != FilterAtLevel.Controller)
            {
                // At hardware and system level the controller name is looked up from the
                // condition's message.
                dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[5].Value = ConfigurationHelper.GetController((msgFilterCondition as IBnMessageFilterCondition).Message).Name;
            }
        }

        /// <summary>
        /// Get Message Direction
        /// </summary>
        /// <param name="direction">Direction value</param>
        /// <returns></returns>
        private string GetMessageDirection(Direction direction)
        {
            // The texts match the items of the Direction column; a value outside RX, TX and RXTX
            // gives an empty string.
            string dir = string.Empty;
            switch (direction)
            {
                case Direction.RX:
                    dir = "RX";
                    break;
                case Direction.TX:
                    dir = "TX";
                    break;
                case Direction.RXTX:
                    dir = "RX/TX";
                    break;
                default:
                    break;
            }
            return dir;
        }

        /// <summary>
        /// Get total no of filter conditions
        /// </summary>
        /// <param name="monitoringFilters">monitoring filters object</param>
        /// <returns>total no of filter conditions</returns>
        private int  GetFilterConditionsCount(IBnMonitoringFilters monitoringFilters)
        {
            // Adds up the condition counts of every filter in the collection.
            int count = monitoringFilters.Count;
            int condCount = 0;
            for(int index = 0; index<count; index ++)
            {
                IBnMonitoringFilter filter = monitoringFilters.Item(index);
                condCount += filter.FilterConditions.Count;
            }
            return condCount;
        }

        /// <summary>
        /// Delete button is clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void OnbtnDeleteClick(object sender, System.EventArgs e)
        {
            // Nothing happens unless at least one row is selected.
            if (dgvFilterSettings.SelectedRows.Count >= 1)
            {
                DeleteSelectedRows();
            }
        }

        /// <summary>
        /// Up button is clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void OnbtnUpClick(object sender, System.EventArgs e)
        {
            // All rows are validated first so the moved rows start from fresh items and error
            // entries.
            CommitGridRows();
            DataGridViewSelectedRowCollection selectedrows = dgvFilterSettings.SelectedRows;
            // A single selected blank row cannot be moved.
            if (IsBlankRowPresent(selectedrows) && (dgvFilterSettings.SelectedRows.Count == 1))
            {
                return;
            }
            // Keyed by row index, the list walks the selection from top to bottom, so in a block
            // of selected rows the top one moves first and frees the slot for the next; rows with
            // an empty name or type are left out.
            SortedList selectedRows = new SortedList();
            foreach (DataGridViewRow selectedDGRow in selectedrows)
            {
                if ((selectedDGRow.Cells[0].Value != null) && (selectedDGRow.Cells[2].Value != null))
                {
                    selectedRows.Add(selectedDGRow.Index, selectedDGRow);
                }
            }
            selectedrows = null;
            {
                // Holds the index of the first row visited, used for scrolling after each move.
                int j = -1;
                foreach (DataGridViewRow row in selectedRows.Values)
                {
                    int tempindex = row.Index;
                    int firstRow = dgvFilterSettings.Rows.GetFirstRow(DataGridViewElementStates.None);
                    if (j == -1)
                    {
                        j = row.Index;
                    }
                    // A row moves only when it is not the top row and the row above it is not
                    // selected; a selected row above has either moved already or could not move.
                    if ((firstRow != tempindex) && (!(dgvFilterSettings.Rows[row.Index - 1].Selected)))
                    {
                        int rowIndex = tempindex - 1;
                        // The row above is validated first; if it has errors its entry is removed
                        // and the whole move stops, leaving the remaining selection in place.
                        OndgvFilterSettingsRowLeave(null, new DataGridViewCellEventArgs(0, rowIndex));
                        if (m_RowLevelValidations.ContainsKey(rowIndex))
                        {
                            m_RowLevelValidations.Remove(rowIndex);
                            return;
                        }
                        else
                        {
                            // The swap copies only Value and Tag through a scratch row: the row
                            // above goes to the scratch row, the current row goes up, then the
                            // scratch row comes down, so the row objects and their cell ReadOnly
                            // flags stay where they are.
                            DataGridViewRow dgRow = new DataGridViewRow();
                            if (m_RowLevelValidations.ContainsKey(tempindex))
                            {
                                m_RowLevelValidations.Remove(tempindex);
                                row.ErrorText = string.Empty;
                            }
                            dgRow.CreateCells(dgvFilterSettings);
                            //For up operation copy the current row to an interim value and
                            //copy the above row into the current row.
                            for (int index = 0; index < dgvFilterSettings.ColumnCount; index++)
                            {
                                dgRow.Cells[index].Value = dgvFilterSettings.Rows[rowIndex].Cells[index].Value;
                                dgRow.Cells[index].Tag = dgvFilterSettings.Rows[rowIndex].Cells[index].Tag;
                            }
                            for (int index = 0; index < dgvFilterSettings.ColumnCount; index++)
                            {
                                dgvFilterSettings.Rows[rowIndex].Cells[index].Value = dgvFilterSettings.Rows[tempindex].Cells[index].Value;
                                dgvFilterSettings.Rows[rowIndex].Cells[index].Tag = dgvFilterSettings.Rows[tempindex].Cells[index].Tag;
                            }
                            // Selection follows the moved content to the upper row.
                            dgvFilterSettings.Rows[rowIndex].Selected = true;
                            dgvFilterSettings.Rows[tempindex].Selected = false;
                            for (int index = 0; index < dgvFilterSettings.ColumnCount; index++)
                            {
                                dgvFilterSettings.Rows[tempindex].Cells[index].Value = dgRow.Cells[index].Value;
                                dgvFilterSettings.Rows[tempindex].Cells[index].Tag = dgRow.Cells[index].Tag;
                            }
                            //--This line is specific to Range filter condition
                            if (0 == string.Compare(dgvFilterSettings.Rows[rowIndex].Cells[2].Value.ToString(),
                                                        FilterNodeType.Range.ToString(), true))
                            {
                                // Because ReadOnly stays with the position, the Identifier cell of
                                // each swapped row is unlocked only when that row now holds a
                                // Range condition, compared with the name of FilterNodeType.Range.
                                dgvFilterSettings.Rows[rowIndex].Cells[1].ReadOnly = false;
                            }
                            else
                            {
                                dgvFilterSettings.Rows[rowIndex].Cells[1].ReadOnly = true;
                            }
                            if (0 == string.Compare(dgvFilterSettings.Rows[tempindex].Cells[2].Value.ToString(),
                                            FilterNodeType.Range.ToString(), true))
                            {
                                dgvFilterSettings.Rows[tempindex].Cells[1].ReadOnly = false;
                            }
                            else
                            {
                                dgvFilterSettings.Rows[tempindex].Cells[1].ReadOnly = true;
                            }
                            //--End Of Specific to Range filter condition
                            m_IsGridDirty = true;
                            SetApplyButtonEnability(true);
                            // Validating again keeps m_GridItem keys in step with the new row
                            // positions.
                            CommitGridRows();
                            // Scrolls so the row above the first visited row is displayed first;
                            // when j is 5 the grid scrolls to row 4, and when j is 0 it stays at
                            // the top.
                            dgvFilterSettings.FirstDisplayedScrollingRowIndex = (j == 0) ? 0 : (j - 1);
                        }
                    }
                }

                if (dgvFilterSettings.SelectedRows.Count == 1)
                {
                    // Up is disabled once the only selected row has reached the top.
                    if (dgvFilterSettings.SelectedRows[0].Index == dgvFilterSettings.Rows.GetFirstRow(DataGridViewElementStates.None))
                    {
                        btnUp.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Down button is clicked
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">eventargs</param>
        private void OnbtnDownClick(object sender, System.EventArgs e)
        {
            // All rows are validated first, as in the Up handler.
            CommitGridRows();
            DataGridViewSelectedRowCollection selectedrows = dgvFilterSettings.SelectedRows;
            int itemsSelected = selectedrows.Count;
            // The first selected index is kept so a single selected row can be selected again
            // after the move.
            int selectedGridRowToFind = (itemsSelected > 0) ? selectedrows[0].Index : -1;
            if (IsBlankRowPresent(selectedrows) && (dgvFilterSettings.SelectedRows.Count == 1))
            {
                return;
            }
            SortedList selectedRows = new SortedList();
            foreach (DataGridViewRow selectedDGRow in selectedrows)
            {
                if ((selectedDGRow.Cells[0].Value != null) && (selectedDGRow.Cells[2].Value != null))
                {
                    // The key is count minus index, so the list runs from the lowest row upward:
                    // three rows at 4, 5 and 6 get keys -1, -2 and -3, and row 6 moves first.
                    selectedRows.Add(itemsSelected - selectedDGRow.Index, selectedDGRow);
                }
            }

            foreach (DataGridViewRow row in selectedRows.Values)
            {
                int tempindex = row.Index;
                int lastrow = dgvFilterSettings.Rows.GetLastRow(DataGridViewElementStates.None);
                // GetLastRow with None gives the grid's final row, which is the blank new row
                // while adding rows is left at its default.
                if (lastrow != tempindex && (!(dgvFilterSettings.Rows[row.Index + 1].Selected)))
                {
                    int rowindex = tempindex + 1;
                    // The row below is validated first; if it has errors the move stops for all
                    // remaining rows.
                    OndgvFilterSettingsRowLeave(null, new DataGridViewCellEventArgs(0, rowindex));
                    if (m_RowLevelValidations.ContainsKey(rowindex))
                    {
                        m_RowLevelValidations.Remove(rowindex);
                        return;
                    }
                    else
                    {
                        // A row never swaps with the final row, so no content is moved into the
                        // blank new row.
                        if (rowindex != lastrow)
                        {
                            if (m_RowLevelValidations.ContainsKey(tempindex))
                            {
                                m_RowLevelValidations.Remove(tempindex);
                                row.ErrorText = string.Empty;
                            }
                            DataGridViewRow dgRow = new DataGridViewRow();
                            dgRow.CreateCells(dgvFilterSettings);
                            for (int index = 0; index < dgvFilterSettings.ColumnCount; index++)
                            {
                                // The same Value and Tag swap as in the Up handler, here between
                                // the current row and the one below.
                                dgRow.Cells[index].Value = dgvFilterSettings.Rows[rowindex].Cells[index].Value;
                                dgRow.Cells[index].Tag = dgvFilterSettings.Rows[rowindex].Cells[index].Tag;
                            }
                            for (int index = 0; index < dgvFilterSettings.ColumnCount; index++)
                            {
                                dgvFilterSettings.Rows[rowindex].Cells[index].Value = dgvFilterSettings.Rows[tempindex].Cells[index].Value;
                                dgvFilterSettings.Rows[rowindex].Cells[index].Tag = dgvFilterSettings.Rows[tempindex].Cells[index].Tag;
                            }
							// With several rows selected, the selection follows the content down;
							// a single selected row is selected again by ReSelectRows after the
							// loop.
							if (itemsSelected > 1)
							{
							dgvFilterSettings.Rows[rowindex].Selected = true;
							dgvFilterSettings.Rows[tempindex].Selected = false;
							}
                            for (int index = 0; index < dgvFilterSettings.ColumnCount; index++)
                            {
                                dgvFilterSettings.Rows[tempindex].Cells[index].Value = dgRow.Cells[index].Value;
                                dgvFilterSettings.Rows[tempindex].Cells[index].Tag = dgRow.Cells[index].Tag;
                            }
                            //--This line is specific to Range filter condition
                            if (0 == string.Compare(dgvFilterSettings.Rows[rowindex].Cells[2].Value.ToString(),
                                                        FilterNodeType.Range.ToString(), true))
                            {
                                // The Identifier cell of each swapped row is unlocked only when
                                // that row now holds a Range condition.
                                dgvFilterSettings.Rows[rowindex].Cells[1].ReadOnly = false;
                            }
                            else
                            {
                                dgvFilterSettings.Rows[rowindex].Cells[1].ReadOnly = true;
                            }
                            if (0 == string.Compare(dgvFilterSettings.Rows[tempindex].Cells[2].Value.ToString(),
                                            FilterNodeType.Range.ToString(), true))
                            {
                                dgvFilterSettings.Rows[tempindex].Cells[1].ReadOnly = false;
                            }
                            else
                            {
                                dgvFilterSettings.Rows[tempindex].Cells[1].ReadOnly = true;
                            }
                            //--End Of Specific to Range filter condition
                            m_IsGridDirty = true;
                            SetApplyButtonEnability(true);
                            CommitGridRows();
                            // Keeps the moved row in view by making it the first displayed row.
                            dgvFilterSettings.FirstDisplayedScrollingRowIndex = (row.Index);
                        }
                    }
                }
            }
            if (itemsSelected == 1 && (selectedGridRowToFind != -1))
            {
                // With one row selected, rows from start+1 to start+1 are selected, so a row that
                // was at index 3 leaves row 4 selected.
                ReSelectRows(selectedGridRowToFind + 1, selectedGridRowToFind + itemsSelected);
            }
            if (dgvFilterSettings.SelectedRows.Count == 1)
            {
                // Down is disabled when the only selected row is just above the final row.
                if (dgvFilterSettings.SelectedRows[0].Index == dgvFilterSettings.Rows.GetLastRow(DataGridViewElementStates.None) - 1)
                {
                    btnDown.Enabled = false;
                }
            }
        }

        /// <summary>
        /// reselect rows
        /// </summary>
        /// <param name="RowStart">row start index</param>
        /// <param name="RowEnd">row end index</param>
        private void ReSelectRows(int RowStart, int RowEnd)
        {
            // The loop stops before the final row, which keeps its selection state; every other
            // row is selected exactly when its index lies within RowStart to RowEnd inclusive.
            DataGridViewRowCollection rowcollection = dgvFilterSettings.Rows;
            if ((rowcollection != null) && (rowcollection.Count > 0))
            {
                for (int index = 0; index < rowcollection.Count - 1; index++)
                {
                    if ((dgvFilterSettings.Rows[index].Index >= RowStart) && (dgvFilterSettings.Rows[index].Index <= RowEnd))
                    {
                        dgvFilterSettings.Rows[index].Selected = true;
                    }
                    else
                        dgvFilterSettings.Rows[index].Selected = false;
                }
            }
        }

        /// <summary>
        /// Delete the selected rows from grid
        /// </summary>
        private void DeleteSelectedRows()
        {
            if (dgvFilterSettings.SelectedRows.Count >= 1)
            {
                DataGridViewSelectedRowCollection SelectedRowCollection = dgvFilterSettings.SelectedRows;
                // A single selected blank row is not deleted.
                if (IsBlankRowPresent(SelectedRowCollection) && 
                    (dgvFilterSettings.SelectedRows.Count < 2))
                {
                    return;
                }
                foreach (DataGridViewRow dgrow in SelectedRowCollection)
                {
                    // Each row is validated just before its removal so its entries in m_GridItem
                    // and m_RowLevelValidations are current.
                    CommitGridRows(dgrow.Index);
                    // A row whose name and type are both empty is removed here, unless it is the
                    // blank new row.
                    ValidateFirstGridRow(dgrow);
                    if ((dgrow.Cells[2].Value != null) && (dgrow.Cells[2].Value.ToString() != string.Empty))
                    {
                        // When the row is the only row, or the grid's final row, its name,
                        // identifier and type cells are cleared instead of removing the row, and
                        // its item and error entries are dropped.
                        if (((dgrow.Index == 0) && (dgvFilterSettings.Rows.Count == 1)) || (dgrow.Index == (dgvFilterSettings.RowCount - 1)))
                        {
                            dgvFilterSettings.Rows[dgrow.Index].Cells[0].Value = string.Empty;
                            dgvFilterSettings.Rows[dgrow.Index].Cells[1].Value = string.Empty;
                            dgvFilterSettings.Rows[dgrow.Index].Cells[2].Value = string.Empty;
                            dgvFilterSettings.Rows[dgrow.Index].ErrorText = string.Empty;
                            if (m_GridItem.Contains(dgrow.Index))
                            {
                                m_GridItem.Remove(dgrow.Index);
                            }
                            if (m_RowLevelValidations.Contains(dgrow.Index))
                            {
                                m_RowLevelValidations.Remove(dgrow.Index);
                            }
                        }
                        else
                        {
                            // Other condition rows lose their error text, item and validation
                            // entries and are removed; an out-of-range failure during removal is
                            // caught and left unreported.
                            dgvFilterSettings.Rows[dgrow.Index].ErrorText = string.Empty;
                            if (m_GridItem.Contains(dgrow.Index))
                            {                                
                                m_GridItem.Remove(dgrow.Index);
                            }
                            if (m_RowLevelValidations.Contains(dgrow.Index))
                            {
                                m_RowLevelValidations.Remove(dgrow.Index);
                            }
                            try
                            {
                                if (dgrow.Index > -1)
                                {
                                    dgvFilterSettings.Rows.Remove(dgrow);
                                }
                            }
                            catch (ArgumentOutOfRangeException)
                            {
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            // Rows without a type are removed unless they are the blank new row or
                            // the top row.
                            if ((!dgrow.IsNewRow) && (0 != dgrow.Index) && (-1 != dgrow.Index))
                            {
                                dgvFilterSettings.Rows.Remove(dgrow);
                            }
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                        }
                    }
                    // Every processed row marks the grid changed and enables Apply.
                    m_IsGridDirty = true;
                    SetApplyButtonEnability(true);
                }
            }
            if (dgvFilterSettings.Rows.Count == 1)
            {
                // Delete is disabled once only one row remains and it holds no type.
                if (dgvFilterSettings.Rows[0].Cells[2].Value == null || dgvFilterSettings.Rows[0].Cells[2].Value.ToString() == string.Empty)
                {
                    btnDelete.Enabled = false;
                    return;
                }
            }
            if ((dgvFilterSettings.Rows.Count > 0) && (dgvFilterSettings.SelectedRows.Count == 0))
            {
                // When deleting left nothing selected, the top row is selected again, which raises
                // SelectionChanged and recomputes the buttons.
                dgvFilterSettings.Rows[0].Selected = true;
            }
        }
        
        /// <summary>
        /// Validate first grid row
        /// </summary>
        /// <param name="dgRow">grid row</param>
        private void ValidateFirstGridRow(DataGridViewRow dgRow)
        {
            // Removes a row with empty name and type unless it is the grid's blank new row.
            if ((dgRow.Cells[0].Value == null) && (dgRow.Cells[2].Value == null) && (!dgRow.IsNewRow))
            {
                dgvFilterSettings.Rows.Remove(dgRow);
            }
        }
        /// <summary>
        /// Rows removed event happened
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">eventarg</param>
        private void OndgvFilterSettingsRowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            int[] index = GetSelectedRows();
            if (index.Length > 0)
            {
                foreach (int i in index)
                {
                    if (m_GridItem.ContainsKey(i))
                    {
                        m_GridItem.Remove(i);
                    }
                }
            }
            ValidateLastGridRow();
            if ((dgvFilterSettings.Rows[0].Cells[0].Value == null) && (dgvFilterSettings.Rows[0].Cells[2].Value == null))
            {
                btnDelete.Enabled = false;
            }            
            SetApplyButtonEnability(true);
            CommitGridRows();
        }       

        /// <summary>
        /// Cell enter event happened
        /// </summary>
        /// <param name="sender">obj</param>
        /// <param name="e">event arg</param>
        private void OndgvFilterSettingsCellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex > -1)
            {
                dgvFilterSettings.Rows[e.RowIndex].Cells[0].ReadOnly = true;
                dgvFilterSettings.Rows[e.RowIndex].Cells[2].ReadOnly = true;
                dgvFilterSettings.Rows[e.RowIndex].Cells[1].ReadOnly = true;
                if ((dgvFilterSettings.Rows[e.RowIndex].Cells[2].Value != null) && (string.Compare(dgvFilterSettings.Rows[e.RowIndex].Cells[2].Value.ToString(), FilterNodeType.Range.ToString(), true) == 0))
                {
                    dgvFilterSettings.Rows[e.RowIndex].Cells[1].ReadOnly = false;
                }
            }
        }

        /// <summary>
        /// Validate the Last row of grid
        /// </summary>
        private void ValidateLastGridRow()
        {
            if (dgvFilterSettings.RowCount == 1)
            {
                if (dgvFilterSettings.Rows[0].Cells[0].Value == null &&
                    dgvFilterSettings.Rows[0].Cells[2].Value == null)
                {
                    if (m_GridItem.Count > 0)
                    {
                        m_GridItem.Clear();
                    }
                    btnUp.Enabled = false;
                    btnDown.Enabled = false;
                }
            }
        }

        /// <summary>
        /// To handle dragdrop event
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">dragevent arg</param>
        private void OndgvFilterSettingsDragEnter(object sender, DragEventArgs e)
        {
            // Every drag over the grid is accepted with All; DoECUDragging later requires exactly
            // this effect.
            e.Effect = DragDropEffects.All;
        }

        /// <summary>
        /// Editing controlshowing event happened
        /// </summary>
        /// <param name="sender">bobj</param>
        /// <param name="e">event arg</param>
        private void OndgvFilterSettingsEditingControlShowing(object sender,
                            DataGridViewEditingControlShowingEventArgs e)
        {
            DataGridView dgView = sender as DataGridView;
            // Clearing the selection while a cell is being edited raises SelectionChanged, which
            // recomputes the buttons.
            dgView.ClearSelection();
            if (e.Control is DataGridViewComboBoxEditingControl)
            {
                if (e.Control is ComboBox)
                {
                    // The combo's current item becomes the baseline; the handler is removed from
                    // the previously hooked control before it is attached to this one, so it is
                    // never attached twice.
                    m_EditingControlValue = ((DataGridViewComboBoxEditingControl)e.Control).SelectedItem.ToString();
                    if (m_comboBox != null)
                    {
                        m_comboBox.SelectedIndexChanged -= new System.EventHandler(this.OnDsFilterSettingsDlgSelectedIndexChanged);
                    }
                    m_comboBox = (ComboBox)e.Control;
                    m_comboBox.SelectedIndexChanged += new System.EventHandler(this.OnDsFilterSettingsDlgSelectedIndexChanged);
                }
            }
            else if (e.Control is DataGridViewTextBoxEditingControl)
            {
                // The text box's current text becomes the baseline, with the same
                // detach-before-attach handling as for the combo.
                m_EditingTextControlValue = e.Control.Text;
                if (m_textBox != null)
                {
                    m_textBox.TextChanged -= new System.EventHandler(this.OntbTextChanged);
                }
                m_textBox = (TextBox)e.Control;
                m_textBox.TextChanged += new System.EventHandler(this.OntbTextChanged);
            }
        }

        /// <summary>
        /// Selected index is changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected void OnDsFilterSettingsDlgSelectedIndexChanged(object sender, EventArgs e)
        {
            // Apply is enabled only when the baseline is one of the combo's items and the new pick
            // differs from it ignoring case.
            if (m_comboBox.Items.Contains(m_EditingControlValue))
            {
                if (string.Compare(m_comboBox.SelectedItem.ToString(), m_EditingControlValue, true) != 0)
                {
                    m_EditingControlValue = m_comboBox.SelectedItem.ToString();
                    SetApplyButtonEnability(true);
                }
            }
        }

        /// <summary>
        /// Text box text is changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected void OntbTextChanged(object sender, EventArgs e)
        {
            // Only a change that differs ignoring case enables Apply; the new text then becomes
            // the baseline.
            if (string.Compare(m_textBox.Text, m_EditingTextControlValue, true) != 0)
            {
                m_EditingTextControlValue = m_textBox.Text;
                SetApplyButtonEnability(true);
            }
        }

        /// <summary>
        /// Row selection status was checked
        /// </summary>
        /// <returns>status</returns>
        private int CheckRowSelectionStatus()
        {
            // Classifies the selection into a code for CheckSelectedRowStatus: 0 Delete only, 1
            // nothing, 2 Delete and Down, 3 Delete and Up, any other value all three. The index
            // checks treat the final row as the blank new row, so Count-2 is the last condition
            // row.
            bool singleGridRow = false;
            bool firstGridRow = false;
            bool lastGridRow = false;
            bool blankGridRow = false;
            bool midGridRow = false;
            DataGridViewSelectedRowCollection gridRows = dgvFilterSettings.SelectedRows;
            bool prevRow = false;
            bool nextRow = false;
            int status = -1;
            foreach (DataGridViewRow gridRow in gridRows)
            {
                //Condition to check if the row is first and has only two elements in it.
                if ((gridRow.Index == 0) && (dgvFilterSettings.Rows.Count == 2))
                {
                    singleGridRow = true;
                }
                else if (gridRow.Index == 0)
                {
                    firstGridRow = true;
                }
                else if (gridRow.Index == (dgvFilterSettings.Rows.Count - 2))
                {
                    lastGridRow = true;
                }
                else if (gridRow.Index == (dgvFilterSettings.Rows.GetLastRow(DataGridViewElementStates.None)))
                {
                    blankGridRow = true;
                }
                else //this is a row in between the grid row
                {
                    midGridRow = true;
                    // A middle row with both neighbours selected lies inside a block (0); with
                    // only the row above selected it is the bottom of a block (2, Down allowed);
                    // with only the row below selected it is the top (3, Up allowed); with neither
                    // it is isolated (5) and the scan ends.
                    if ((dgvFilterSettings.Rows[gridRow.Index - 1].Selected) && (dgvFilterSettings.Rows[gridRow.Index + 1].Selected))
                    {
                        status = 0; //Row is selected from range of rows
                    }
                    else if (dgvFilterSettings.Rows[gridRow.Index - 1].Selected)
                    {
                        status = 2;
                        nextRow = true;
                    }
                    else if (dgvFilterSettings.Rows[gridRow.Index + 1].Selected)
                    {
                        status = 3;
                        prevRow = true;
                    }
                    else
                    {
                        status = 5;
                        break;
                    }
                }
            }
            // If any row is not first row and not last row, then apply this check.

            if (midGridRow)
            {
                // Middle rows decide alone: block bottoms mixed with block tops give 5, only
                // bottoms give 2, only tops give 3, otherwise the last status. With rows 2 and 3
                // selected among six rows, row 2 is a top and row 3 a bottom, so the result is 5.
                if (nextRow && prevRow)
                {
                    return 5;
                }
                else if (nextRow)
                {
                    return 2;
                }
                else if (prevRow)
                {
                    return 3;
                }
                else
                {
                    return status;
                }
            }
            // Without middle rows: the top row plus the last condition row gives 0 when every
            // condition row is selected and 5 otherwise; the top row alone gives 2; the last
            // condition row alone gives 3; the sole condition row gives 0; the blank new row gives
            // 1.
            if (firstGridRow)
            {
                if (lastGridRow)
                {
                    if (dgvFilterSettings.SelectedRows.Count == (dgvFilterSettings.Rows.Count - 1))
                    {
                        return 0;
                    }
                    return 5;
                }
                return 2;
            }
            else if (lastGridRow)
            {
                return 3;
            }
            else if (singleGridRow)
            {
                return 0;
            }
            else if (blankGridRow)
            {
                return 1;
            }
            return status;
        }

        /// <summary>
        /// Set Button status
        /// </summary>
        /// <param name="bDel">delete button</param>
        /// <param name="bUp">up button</param>
        /// <param name="bDown">down button</param>
        private void SetFormButtonStatus(bool bDel, bool bUp, bool bDown)
        {
            // Sets the three list buttons together; every button-state path in the dialog ends
            // here.
            btnDelete.Enabled = bDel;
            btnUp.Enabled = bUp;
            btnDown.Enabled = bDown;
        }


        /// <summary>
        /// Form loaded
        /// </summary>
        /// <param name="sender">obj</param>
        /// <param name="e">eventarg</param>
        private void OnCreateBusMonFilterLoad(object sender, System.EventArgs e)
        {
            // One row or fewer means there are no conditions yet, so the list buttons start
            // disabled.
            if (dgvFilterSettings.RowCount <= 1)
            {
                btnDelete.Enabled = false;
                btnUp.Enabled = false;
                btnDown.Enabled = false;
            }
            // NullValue makes unset Direction cells show "TX" and unset Filter type cells show the
            // Pass name; GetFilterDirection and GetFilterMode read these shown values, so an
            // untouched row is saved as TX and Pass.
            ColDirection.DefaultCellStyle.NullValue = "TX";
            ColFiltertype.DefaultCellStyle.NullValue = FilterMode.Pass.ToString();
        }       

        /// <summary>
        /// Tree item drug event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void OnTreeViewCANMessagesItemDrag(object sender, ItemDragEventArgs e)
        {
            // Items other than tree nodes, and nodes without a Tag, are not dragged; the Tag
            // object itself is the payload OndgvFilterSettingsDragDrop reads back.
            TreeNode treeNodeSelected = e.Item as TreeNode;
            if (treeNodeSelected == null)
            {
                return;
            }
            if (treeNodeSelected.Tag != null)
            {
                this.DoDragDrop(treeNodeSelected.Tag, DragDropEffects.All);
            }
        }

        /// <summary>
        /// Row entered event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void OndgvFilterSettingsRowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Entering a row locks its name, identifier and type cells; the identifier is unlocked
            // again only for Range rows so the user can type a from-to range.
            if (e.RowIndex > -1)
            {
                dgvFilterSettings.Rows[e.RowIndex].Cells[0].ReadOnly = true;
                dgvFilterSettings.Rows[e.RowIndex].Cells[2].ReadOnly = true;
                dgvFilterSettings.Rows[e.RowIndex].Cells[1].ReadOnly = true;
                if ((dgvFilterSettings.Rows[e.RowIndex].Cells[2].Value != null) && (string.Compare(dgvFilterSettings.Rows[e.RowIndex].Cells[2].Value.ToString(), FilterNodeType.Range.ToString(), true) == 0))
                {
                    dgvFilterSettings.Rows[e.RowIndex].Cells[1].ReadOnly = false;
                }
            }
        }

        /// <summary>
        /// Set buttonstatus
        /// </summary>
        private void SetButtonStatus()
        {
            // With at least three rows, meaning two condition rows plus the final row,
            // CheckSelectedRowStatus decides; with fewer, only a single selected top row that
            // holds a name or a type enables Delete.
            if (dgvFilterSettings.RowCount >= 3)
            {
                if (dgvFilterSettings.SelectedRows.Count > 0)
                {
                    CheckSelectedRowStatus();
                }
            }
            else
            {
                if (dgvFilterSettings.SelectedRows.Count == 1)
                {
                    if (dgvFilterSettings.SelectedRows[0].Index == 0)
                    {
                        if ((dgvFilterSettings.Rows[0].Cells[0].Value == null) && (dgvFilterSettings.Rows[0].Cells[2].Value == null))
                        {
                            SetFormButtonStatus(false, false, false);
                        }
                        else
                        {
                            SetFormButtonStatus(true, false, false);
                        }
                    }
                    else
                    {
                        SetFormButtonStatus(false, false, false);
                    }
                }
                else
                {
                    SetFormButtonStatus(false, false, false);
                }
            }
        }

        /// <summary>
        /// Selection changed event happend
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void OndgvFilterSettingsSelectionChanged(object sender, EventArgs e)
        {

            SetButtonStatus();
        }

        /// <summary>
        /// Check the selected row status
        /// </summary>
        private void CheckSelectedRowStatus()
        {
            // Codes 0 to 4 map to fixed button sets; any other code, such as 5 or -1, enables all
            // three buttons.
            int selected = CheckRowSelectionStatus();
            switch (selected)
            {
                case 0:
                    SetFormButtonStatus(bDel: true, bUp: false, bDown: false);
                    break;
                case 1:
                    SetFormButtonStatus(bDel: false, bUp: false, bDown: false);
                    break;
                case 2:
                    SetFormButtonStatus(bDel: true, bUp: false, bDown: true);
                    break;
                case 3:
                    SetFormButtonStatus(bDel: true, bUp: true, bDown: false);
                    break;
                case 4:
                    SetFormButtonStatus(bDel: false, bUp: false, bDown: false);
                    break;
                default:
                    SetFormButtonStatus(bDel: true, bUp: true, bDown: true);
                    break;
            }
            // Selecting only the final row, the blank new row, disables all three buttons whatever
            // the code said.
            if (dgvFilterSettings.SelectedRows.Count == 1)
            {
                if (dgvFilterSettings.SelectedRows[0].Index == dgvFilterSettings.Rows.GetLastRow(DataGridViewElementStates.None))
                {
                    SetFormButtonStatus(false, false, false);

                }
            }
        }

        /// <summary>
        /// Text Changed event happened
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">e</param>
        private void OntxtFilterNameTextChanged(object sender, System.EventArgs e)
        {
            // Any edit of the filter name, including one made by code, enables Apply.
            SetApplyButtonEnability(true);
        }      
        private void OnRadiodButtonActiveFilterCheckedChanged(object sender, System.EventArgs e)
        {
            SetApplyButtonEnability(true);
        }
        private void OnRadiodButtonDeactivateFilterCheckedChanged(object sender, System.EventArgs e)
        {
            SetApplyButtonEnability(true);
        }
        private void OntxtLogFileNameTextChanged(object sender, System.EventArgs e)
        {
            SetApplyButtonEnability(true);
        }

        /// <summary>
        /// cell click event happened
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">e</param>
        private void OnDgvFilterSettingsCellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicking a cell outside the row selection disables all list buttons when no row is
            // selected, or when one other row is selected in a grid of one condition row plus the
            // final row.
            DataGridView dgv = sender as DataGridView;
            if ((!dgv.CurrentRow.Selected && dgv.SelectedRows.Count == 0)
                || (!dgv.CurrentRow.Selected
                && dgv.SelectedRows.Count == 1 && dgv.Rows.Count == 2))
            {
                SetFormButtonStatus(false, false, false);
            }
        }

        /// <summary>
        /// CellEndEdit event happened
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void OnDgvFilterSettingsCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Each finished cell edit validates that row at once, updating its error text and
            // enabling Apply when the row is clean.
            OndgvFilterSettingsRowLeave(null, e);
        }

        #endregion

    }
}
