/*
 * Edits one FlexRay monitoring filter in a dialog. Bus objects in the left tree are dragged onto
 * the right grid, and each grid row becomes one Range, Channel, NetworkNode or Frame condition,
 * with the dropped object kept in the name cell's Tag. Apply, OK and a confirmed Cancel run
 * ApplyFilter. It re-validates every row through the row-leave handler into two index-keyed
 * tables, parsed items and error text, and only when no errors remain rebuilds the filter's
 * conditions from the items. Add mode creates the filter up front and Cancel removes it. Edit mode
 * loads existing conditions and keeps a clone for reverting.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    public class FlexRayFilterSettingDialog : Form
    {
        /// <summary>
        /// Bracket pair used to build display labels of the form "child(parent)", such as a channel
        /// followed by its network node.
        /// </summary>
        private const string OPENBRACKET = "(";
        private const string CLOSEBRACKET = ")";
        /// <summary>
        /// Type-cell text that GetFilterNodeType maps to FilterConditionType.NetworkNode; it
        /// matches the enum name written into the type cell by DoECUDragging.
        /// </summary>
        private const string ECU = "NetworkNode";
        private const string BusController = "Controller";

        /// <summary>
        /// Designer component container; Dispose releases it together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button btnHelp;
        private Button btnCancel;
        private Button btnApply;
        private Button btnOk;
        private TreeView treeFilterView;
        private Panel panel1;
        private TabPage tabPageFilterSettings;
        private TextBox txtFilterName;
        private Label label2;
        private GroupBox groupBox3;
        private Label label1;
        private Panel panel2;
        private DataGridView dgvFilterSettings;
        private TabControl tabFilterSettings;
        private Button btnDelete;
        private SplitContainer splitContainer1;
        private DataGridViewTextBoxColumn ColName;
        private DataGridViewTextBoxColumn ColType;
        private DataGridViewTextBoxColumn ColSlotId;
        private DataGridViewTextBoxColumn ColBaseCycle;
        private DataGridViewTextBoxColumn colCycleRepetition;
        private DataGridViewComboBoxColumn ColChannel;
        private DataGridViewComboBoxColumn colNullFrame;
        private DataGridViewComboBoxColumn ColFiltertype;

        /// <summary>
        /// Set by drops, deletions and any read of a dirty current row, and cleared after a
        /// successful Apply. In Edit mode Cancel asks whether to keep or revert changes only while
        /// it is set, so renaming the filter alone never triggers that prompt.
        /// </summary>
        private bool _isGridDirty;
        /// <summary>
        /// Row index under the mouse at drop time, or -1 when the drop is not over a row.
        /// InsertNewRow inserts there and every Do*Dragging method fills that same index, so it
        /// must be set by GetGridHitDetails before they run.
        /// </summary>
        private int m_DroppedRowIndex;
        /// <summary>
        /// Row currently being filled while ReCreateFilterWindow loads existing conditions; the
        /// Add*Condition methods write only to this index, so it must be set before each
        /// AddCondition call.
        /// </summary>
        private int m_CurrentGridRowFilled;

        /// <summary>
        /// Standard form disposal: the designer container is disposed only on explicit disposal,
        /// then the base form releases its own resources.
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
        /// Builds the controls and wires their events. The order of the grid columns fixes the cell
        /// indices used everywhere in this class: 0 name, 1 type, 2 slot ID, 3 base cycle, 4 cycle
        /// repetition, 5 channel (A, B, AB), 6 null frame (*, True, False), 7 filter type (Pass,
        /// Block). The tree only starts drags and the grid accepts drops, so grid rows are created
        /// by drag and drop.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlexRayFilterSettingDialog));
            this.btnHelp = new Button();
            this.btnCancel = new Button();
            this.btnApply = new Button();
            this.btnOk = new Button();
            this.treeFilterView = new TreeView();
            this.panel1 = new Panel();
            this.tabPageFilterSettings = new TabPage();
            this.txtFilterName = new TextBox();
            this.label2 = new Label();
            this.groupBox3 = new GroupBox();
            this.btnDelete = new Button();
            this.label1 = new Label();
            this.panel2 = new Panel();
            this.dgvFilterSettings = new DataGridView();
            this.tabFilterSettings = new TabControl();
            this.splitContainer1 = new SplitContainer();
            this.ColName = new DataGridViewTextBoxColumn();
            this.ColType = new DataGridViewTextBoxColumn();
            this.ColSlotId = new DataGridViewTextBoxColumn();
            this.ColBaseCycle = new DataGridViewTextBoxColumn();
            this.colCycleRepetition = new DataGridViewTextBoxColumn();
            this.ColChannel = new DataGridViewComboBoxColumn();
            this.colNullFrame = new DataGridViewComboBoxColumn();
            this.ColFiltertype = new DataGridViewComboBoxColumn();
            this.panel1.SuspendLayout();
            this.tabPageFilterSettings.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFilterSettings)).BeginInit();
            this.tabFilterSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnHelp
            // 
            this.btnHelp.AccessibleRole = AccessibleRole.None;
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new EventHandler(this.OnbtnHelpClick);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = AccessibleRole.None;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.OnbtnCancelClick);
            // 
            // btnApply
            // 
            this.btnApply.AccessibleRole = AccessibleRole.None;
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new EventHandler(this.OnbtnApplyClick);
            // 
            // btnOk
            // 
            this.btnOk.AccessibleRole = AccessibleRole.None;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.OnbtnOkClick);
            // 
            // treeFilterView
            // 
            this.treeFilterView.AccessibleRole = AccessibleRole.None;
            this.treeFilterView.AllowDrop = true;
            resources.ApplyResources(this.treeFilterView, "treeFilterView");
            this.treeFilterView.Name = "treeFilterView";
            this.treeFilterView.ItemDrag += new ItemDragEventHandler(this.OnTreeViewCANMessagesItemDrag);
            // 
            // panel1
            // 
            this.panel1.AccessibleRole = AccessibleRole.None;
            this.panel1.Controls.Add(this.treeFilterView);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tabPageFilterSettings
            // 
            this.tabPageFilterSettings.Controls.Add(this.txtFilterName);
            this.tabPageFilterSettings.Controls.Add(this.label2);
            this.tabPageFilterSettings.Controls.Add(this.groupBox3);
            resources.ApplyResources(this.tabPageFilterSettings, "tabPageFilterSettings");
            this.tabPageFilterSettings.Name = "tabPageFilterSettings";
            this.tabPageFilterSettings.UseVisualStyleBackColor = true;
            // 
            // txtFilterName
            // 
            this.txtFilterName.AccessibleRole = AccessibleRole.None;
            resources.ApplyResources(this.txtFilterName, "txtFilterName");
            this.txtFilterName.Name = "txtFilterName";
            this.txtFilterName.TextChanged += new EventHandler(this.OntxtFilterNameTextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.btnDelete);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.panel2);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // btnDelete
            // 
            this.btnDelete.AccessibleRole = AccessibleRole.None;
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.OnbtnDeleteClick);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panel2
            // 
            this.panel2.AccessibleRole = AccessibleRole.None;
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.dgvFilterSettings);
            this.panel2.Name = "panel2";
            // 
            // dgvFilterSettings
            // 
            this.dgvFilterSettings.AccessibleRole = AccessibleRole.None;
            this.dgvFilterSettings.AllowDrop = true;
            this.dgvFilterSettings.AllowUserToResizeRows = false;
            this.dgvFilterSettings.Columns.AddRange(new DataGridViewColumn[] {
                this.ColName,
                this.ColType,
                this.ColSlotId,
                this.ColBaseCycle,
                this.colCycleRepetition,
                this.ColChannel,
                this.colNullFrame,
                this.ColFiltertype});
            resources.ApplyResources(this.dgvFilterSettings, "dgvFilterSettings");
            this.dgvFilterSettings.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dgvFilterSettings.Name = "dgvFilterSettings";
            this.dgvFilterSettings.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvFilterSettings.CellClick += new DataGridViewCellEventHandler(this.OnDgvFilterSettingsCellClick);
            this.dgvFilterSettings.CellEndEdit += new DataGridViewCellEventHandler(this.OnDgvFilterSettingsCellEndEdit);
            this.dgvFilterSettings.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.OndgvFilterSettingsEditingControlShowing);
            this.dgvFilterSettings.RowEnter += new DataGridViewCellEventHandler(this.OndgvFilterSettingsRowEnter);
            this.dgvFilterSettings.SelectionChanged += new EventHandler(this.OndgvFilterSettingsSelectionChanged);
            this.dgvFilterSettings.DragDrop += new DragEventHandler(this.OndgvFilterSettingsDragDrop);
            this.dgvFilterSettings.DragEnter += new DragEventHandler(this.OndgvFilterSettingsDragEnter);
            // 
            // tabFilterSettings
            // 
            this.tabFilterSettings.AccessibleRole = AccessibleRole.None;
            this.tabFilterSettings.Controls.Add(this.tabPageFilterSettings);
            resources.ApplyResources(this.tabFilterSettings, "tabFilterSettings");
            this.tabFilterSettings.Name = "tabFilterSettings";
            this.tabFilterSettings.SelectedIndex = 0;
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.splitContainer1.Panel2.Controls.Add(this.tabFilterSettings);
            // 
            // ColName
            // 
            resources.ApplyResources(this.ColName, "ColName");
            this.ColName.Name = "ColName";
            this.ColName.Resizable = DataGridViewTriState.True;
            // 
            // ColType
            // 
            resources.ApplyResources(this.ColType, "ColType");
            this.ColType.Name = "ColType";
            // 
            // ColSlotId
            // 
            resources.ApplyResources(this.ColSlotId, "ColSlotId");
            this.ColSlotId.Name = "ColSlotId";
            this.ColSlotId.ReadOnly = true;
            // 
            // ColBaseCycle
            // 
            resources.ApplyResources(this.ColBaseCycle, "ColBaseCycle");
            this.ColBaseCycle.Name = "ColBaseCycle";
            this.ColBaseCycle.Resizable = DataGridViewTriState.True;
            // 
            // colCycleRepetition
            // 
            resources.ApplyResources(this.colCycleRepetition, "colCycleRepetition");
            this.colCycleRepetition.Name = "colCycleRepetition";
            // 
            // ColChannel
            // 
            this.ColChannel.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.ColChannel, "ColChannel");
            this.ColChannel.Items.AddRange(new object[] {
                "A",
                "B",
                "AB"});
            this.ColChannel.Name = "ColChannel";
            this.ColChannel.ReadOnly = true;
            this.ColChannel.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // colNullFrame
            // 
            resources.ApplyResources(this.colNullFrame, "colNullFrame");
            this.colNullFrame.Items.AddRange(new object[] {
                "*",
                "True",
                "False"});
            this.colNullFrame.Name = "colNullFrame";
            this.colNullFrame.Resizable = DataGridViewTriState.True;
            this.colNullFrame.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // ColFiltertype
            // 
            resources.ApplyResources(this.ColFiltertype, "ColFiltertype");
            this.ColFiltertype.Items.AddRange(new object[] {
                "Pass",
                "Block"});
            this.ColFiltertype.Name = "ColFiltertype";
            this.ColFiltertype.ReadOnly = true;
            this.ColFiltertype.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // FlexRayFilterSettingDialog
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnOk);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FlexRayFilterSettingDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.OnCreateBusMonFilterLoad);
            this.panel1.ResumeLayout(false);
            this.tabPageFilterSettings.ResumeLayout(false);
            this.tabPageFilterSettings.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFilterSettings)).EndInit();
            this.tabFilterSettings.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Collection that owns Filter, resolved from the object the dialog was opened on; used to
        /// create or remove the filter and to check that its name is unique.
        /// </summary>
        protected Automation.Internal.IBnMonitoringFilters MonitoringFilters { get; private set; }

        /// <summary>
        /// Filter being edited. In Add mode it is already part of MonitoringFilters from the
        /// constructor on, which is why Cancel has to remove it.
        /// </summary>
        protected Automation.Internal.IBnMonitoringFilter Filter { get; private set; }

        /// <summary>
        /// Last value seen in the grid's combo box editor; the selection handler enables Apply only
        /// when a new choice differs from it, ignoring case.
        /// </summary>
        private string _editingControlValue = string.Empty;
        /// <summary>
        /// Last text seen in the grid's text box editor, compared case-insensitively by
        /// OntbTextChanged before enabling Apply.
        /// </summary>
        private string _editingTextControlValue = string.Empty;
        /// <summary>
        /// Row index to DSFlexRayFilterItemData for rows that validated without errors.
        /// CommitGridRows clears it and refills it, so indices left stale by row removal are
        /// discarded before ApplyFilter reads the values.
        /// </summary>
        private System.Collections.Hashtable _hashTableGridItem = new System.Collections.Hashtable();
        /// <summary>
        /// Row index to a StringBuilder of error messages. Each non-empty row gets a fresh entry on
        /// row leave, and the entry is removed again when validation appends nothing. A count of
        /// zero therefore means every named row is valid, which ApplyFilter requires.
        /// </summary>
        private System.Collections.Hashtable m_RowLevelValidations = new System.Collections.Hashtable();
        /// <summary>
        /// Chooses the help topic in OnbtnHelpClick; within this class it keeps its Controller
        /// default.
        /// </summary>
        FilterAtLevel _filterLevel = FilterAtLevel.Controller;
        /// <summary>
        /// Add or Edit, fixed by the constructor; it decides how Cancel cleans up, how the name
        /// uniqueness check treats the filter, and whether ApplyFilter reports the change to the
        /// configuration.
        /// </summary>
        BusConfigurationDocument.DialogMode m_DialogMode = BusConfigurationDocument.DialogMode.Add;
        /// <summary>
        /// Title is the object's name, " : ", then the mode text. For a controller named Ctrl1 in
        /// Edit mode this gives "Ctrl1 : Edit Filter". An object of none of the four types leaves
        /// the name empty, and a mode other than Add or Edit adds no mode text.
        /// </summary>
        private string GetWindowText(BusConfigurationDocument.DialogMode dialogMode, object bnObject)
        {

            const string AddFilter = "Add Filter";
            const string EditFilter = "Edit Filter";
            const string SplitItem = " : ";
            string strWindowTitle = string.Empty;
            if (bnObject is BusConfigurationDocument.IBusConfigurationInternal)
            {
                strWindowTitle = (bnObject as BusConfigurationDocument.IBusConfigurationInternal).SystemName;
            }
            else if (bnObject is Automation.Internal.IBnController)
            {
                strWindowTitle = (bnObject as Automation.Internal.IBnController).Name;
            }
            else if (bnObject is Automation.Internal.IBnHardware)
            {
                strWindowTitle = (bnObject as Automation.Internal.IBnHardware).Name;
            }
            else if (bnObject is Automation.Internal.IBnMonitoringFilter)
            {
                strWindowTitle = (bnObject as Automation.Internal.IBnMonitoringFilter).Name;
            }
            strWindowTitle = strWindowTitle + SplitItem;
            switch (dialogMode)
            {
                case BusConfigurationDocument.DialogMode.Add:
                    strWindowTitle = strWindowTitle + AddFilter;
                    break;
                case BusConfigurationDocument.DialogMode.Edit:
                    strWindowTitle = strWindowTitle + EditFilter;
                    break;
            }
            return strWindowTitle;
        }

        /// <summary>
        /// Fills the tree by the runtime type of the object. The hardware and filter overloads take
        /// no protocol type, and any other object leaves the tree empty.
        /// </summary>
        private void BuildTreeByBnObject(object bnObject, Automation.ProtocolType protocolType)
        {
            FilterViewTreeBuilder builder = new FilterViewTreeBuilder();

            if (bnObject is Automation.Internal.IBnBusConfiguration)
            {
                builder.BuildTree(bnObject as Automation.Internal.IBnBusConfiguration, treeFilterView, protocolType);
            }
            else if (bnObject is Automation.Internal.IBnController)
            {
                builder.BuildTree(bnObject as Automation.Internal.IBnController, treeFilterView, protocolType);
            }
            else if (bnObject is Automation.Internal.IBnHardware)
            {
                builder.BuildTree(bnObject as Automation.Internal.IBnHardware, treeFilterView);
            }
            else if (bnObject is Automation.Internal.IBnMonitoringFilter)
            {
                builder.BuildTree(bnObject as Automation.Internal.IBnMonitoringFilter, treeFilterView);
            }
        }

        /// <summary>
        /// An object that supports filters yields its Filters collection directly. A filter
        /// recurses to its parent, so editing an existing filter finds the collection that owns it.
        /// Any other object yields null.
        /// </summary>
        private Automation.Internal.IBnMonitoringFilters GetMonitoringFiltersByBnObject(object bnObject)
        {
            Automation.Internal.IBnMonitoringFilters filtersdata = null;

            if (bnObject is BusConfigurationDocument.IMonitoringFilterSupport)
            {
                filtersdata = (bnObject as BusConfigurationDocument.IMonitoringFilterSupport).Filters;
            }
            else if (bnObject is Automation.Internal.IBnMonitoringFilter)
            {
                filtersdata = GetMonitoringFiltersByBnObject((bnObject as Automation.Internal.IBnMonitoringFilter).Parent);
            }
            return filtersdata;
        }

        /// <summary>
        /// Order matters here: the designer controls must exist before the tree and grid are
        /// filled, and the node sorter is set before building so nodes are inserted in sorted
        /// order. canAdd becomes false only when the collection refuses to create a filter. The
        /// constructor then returns early, leaving name and title unset, and the caller is expected
        /// not to show the dialog.
        /// </summary>
        public FlexRayFilterSettingDialog(object bnObject, Automation.ProtocolType protocolType, BusConfigurationDocument.DialogMode dialogMode, out bool canAdd)
        {
            canAdd = true;
            InitializeComponent();
            m_DialogMode = dialogMode;
            treeFilterView.TreeViewNodeSorter = new NodeSorter();
            BuildTreeByBnObject(bnObject, protocolType);
            MonitoringFilters = GetMonitoringFiltersByBnObject(bnObject);
            switch (dialogMode)
            {
                case BusConfigurationDocument.DialogMode.Add:
                    Filter = MonitoringFilters.Add(protocolType);
                    canAdd = (null != Filter);
                    if (!canAdd)
                    {
                        return;
                    }
                    SetApplyButtonEnability(true);
                    break;
                case BusConfigurationDocument.DialogMode.Edit:
                    Filter = (Automation.Internal.IBnMonitoringFilter)bnObject;
                    // The conditions are cloned before the grid is rebuilt so that Cancel can put
                    // this copy back if the user rejects the edits.
                    _oldFilterConditions = (Automation.Internal.IBnFlexRayFilterConditions)((ICloneable)Filter.FlexRayFilterConditions).Clone();
                    ReCreateFilterWindow(Filter);
                    // Apply starts disabled in Edit mode because nothing has changed yet; this
                    // runs after ReCreateFilterWindow, whose name assignment can raise the
                    // text-changed handler that enables it.
                    SetApplyButtonEnability(false);
                    break;
            }
            txtFilterName.Text = Filter.Name;
            this.Text = GetWindowText(dialogMode, bnObject);
        }

        /// <summary>
        /// Dispatches on the dragged node's Tag. A Tag whose ToString() is "Range" is checked first
        /// and yields a free slot-range row. Channels, network nodes and FlexRay frames get their
        /// own row layouts, and anything else shows the drag-and-drop error without touching the
        /// grid.
        /// </summary>
        private void DoDragging(object nodetype, DragEventArgs e)
        {
            if (nodetype.ToString() == "Range")
            {
                DoRangeDragging();
            }
            else if (nodetype is Automation.Internal.IBnChannel)
            {
                DoChannelDragging(nodetype as Automation.Internal.IBnChannel);
            }
            else if (nodetype is Automation.Internal.IBnNetworkNode)
            {
                DoECUDragging(nodetype as Automation.Internal.IBnNetworkNode);
            }
            else if (nodetype is Automation.Internal.IBnFlexRayFrame)
            {
                DoFlexRayFrameDragging(nodetype as Automation.Internal.IBnFlexRayFrame);
            }
            else
            {
                BusNavigatorCommonTypes.BusNavigatorServiceProvider.GetService<BusNavigatorCommonTypes.Services.IErrorMessageService>().ShowError(Convert.ToInt32(BusNavigatorCommonTypes.Services.CommonError.DragDropFrameChannelNotPossible), Internal.DialogFormat.Ok);
            }
        }

        /// <summary>
        /// Channel rows show "channel(node)" using the nearest network-node ancestor. The slot and
        /// cycle cells get "---", and the channel cell is locked to the channel's own A or B side.
        /// Only null frame and pass/block stay editable, defaulting to "*" and Pass; the Tag keeps
        /// the channel object for CreateChannelFilterCondition.
        /// </summary>
        private void DoChannelDragging(Automation.Internal.IBnChannel channel)
        {
            InsertNewRow();
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[0].Value = channel.Name + OPENBRACKET + BusConfigurationDocument.ConfigurationHelper.GetParent<Automation.Internal.IBnNetworkNode>(channel).Name + CLOSEBRACKET;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[0].Tag = channel;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[1].Value = Automation.FilterConditionType.Channel.ToString();
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[2].Value = "---";
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[2].ReadOnly = true;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[3].Value = "---";
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[4].Value = "---";
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[5].ReadOnly = true;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[5].Value = GetChannelType(channel).ToString();
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[7].ReadOnly = false;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[7].Value = Automation.FilterConditionBehavior.Pass.ToString();
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[6].ReadOnly = false;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[6].Value = "*";
        }

        /// <summary>
        /// Channels are only ever classified as A or B here; AB is reachable only by editing the
        /// channel cell of range, node or frame rows.
        /// </summary>
        private Internal.FlexRayChannelType GetChannelType(Automation.Internal.IBnChannel channel)
        {
            if (((Automation.Internal.IFlexRayChannel)channel).IsChannelA)
            {
                return Internal.FlexRayChannelType.A;
            }
            return Internal.FlexRayChannelType.B;
        }
        /// <summary>
        /// Range rows carry no Tag object. The slot ID cell is left empty and unlocked so the user
        /// can type "from-to", which ValidateIdentifierRanges checks when the row is committed. The
        /// channel defaults to AB and stays editable.
        /// </summary>
        private void DoRangeDragging()
        {
            InsertNewRow();
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[0].Value = Automation.FilterConditionType.Range.ToString();
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[1].Value = Automation.FilterConditionType.Range.ToString();
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[2].Value = "";
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[2].ReadOnly = false;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[3].Value = "---";
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[4].Value = "---";
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[5].ReadOnly = false;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[5].Value = "AB";
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[7].ReadOnly = false;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[7].Value = "Pass";
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[6].ReadOnly = false;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[6].Value = "*";
        }

        /// <summary>
        /// Label is "node(matrix)", where the node's parent is cast to a communication matrix for
        /// its name. Slot and cycle cells are "---", the channel defaults to AB, and the Tag keeps
        /// the node for CreateNetworkNodeFilterCondition.
        /// </summary>
        private void DoECUDragging(Automation.Internal.IBnNetworkNode nwNode)
        {
            InsertNewRow();
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[0].Value = nwNode.Name + OPENBRACKET + ((Automation.Internal.IBnCommunicationMatrix)(nwNode.Parent)).Name + CLOSEBRACKET;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[0].Tag = nwNode;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[1].Value = Automation.FilterConditionType.NetworkNode.ToString();
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[2].Value = "---";
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[2].ReadOnly = true;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[3].Value = "---";
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[4].Value = "---";
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[5].ReadOnly = false;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[5].Value = "AB";
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[7].ReadOnly = false;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[7].Value = "Pass";
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[6].ReadOnly = false;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[6].Value = "*";
        }

        /// <summary>
        /// Uses the first timing found across all frame triggerings; First() throws
        /// InvalidOperationException when the frame has none. The slot ID is written as lowercase
        /// hex with at least three digits, so slot 5 becomes "0x005" and 418 becomes "0x1a2", which
        /// GetIntValue later parses back. Slot and cycle cells stay read-only from InsertNewRow.
        /// </summary>
        private void DoFlexRayFrameDragging(Automation.Internal.IBnFlexRayFrame flexRayFrame)
        {
            InsertNewRow();
            var firstTiming = ((BusConfigurationDocument.FLEXRAY.FlexRayFrame)flexRayFrame).FrameTriggerings.SelectMany(triggering => triggering.FrameTimings, (triggering, timing) => timing).First();
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[0].Value = flexRayFrame.Name;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[0].Tag = flexRayFrame;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[1].Value = Automation.FilterConditionType.Frame.ToString();
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[2].Value = string.Format("0x{0:x3}", firstTiming.SlotId);
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[3].Value = firstTiming.BaseCycle;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[4].Value = firstTiming.CycleRepetition;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[5].ReadOnly = false;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[5].Value = "AB";
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[7].ReadOnly = false;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[7].Value = "Pass";
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[6].ReadOnly = false;
            dgvFilterSettings.Rows[m_DroppedRowIndex].Cells[6].Value = "*";
        }


        /// <summary>
        /// An invalid name and a name already used by another filter both report
        /// FilterNameAlreadyExist and refocus the name box. Grid rows are committed only after the
        /// name passes, so row errors are not computed for a rejected name.
        /// </summary>
        private bool ValidateForm()
        {
            if (BusConfigurationDocument.ConfigurationHelper.ValidateName(txtFilterName.Text.Trim()) != BusConfigurationDocument.NameValidationType.Valid ||
                        BusConfigurationDocument.ConfigurationHelper.IsFilterNameAlreadyPresent(Filter, txtFilterName.Text.Trim(), MonitoringFilters, m_DialogMode))
            {
                BusNavigatorCommonTypes.BusNavigatorServiceProvider.GetService<BusNavigatorCommonTypes.Services.IErrorMessageService>().ShowError((int)BusNavigatorCommonTypes.Services.CommonError.FilterNameAlreadyExist, Internal.DialogFormat.Ok);
                txtFilterName.Focus();
                return false;
            }
            CommitGridRows();
            return true;
        }

        /// <summary>
        /// Revalidates every row by feeding its index to the row-leave handler after emptying the
        /// item table. The new-row placeholder is included but skipped there because its name cell
        /// is null. Hashtable enumeration order is unspecified, which is harmless because each row
        /// is validated independently.
        /// </summary>
        private void CommitGridRows()
        {
            if (_hashTableGridItem != null)
            {
                _hashTableGridItem.Clear();
            }
            System.Collections.Hashtable hshTable = new System.Collections.Hashtable();
            foreach (DataGridViewRow tmpRow in dgvFilterSettings.Rows)
            {
                hshTable.Add(tmpRow.Index, tmpRow.Index);
            }
            foreach (int nKey in hshTable.Keys)
            {
                DataGridViewCellEventArgs cellargs = new DataGridViewCellEventArgs(0, nKey);
                OndgvFilterSettingsRowLeave(null, cellargs);
            }
        }

        /// <summary>
        /// The Apply state is read before ValidateForm because row validation enables Apply for
        /// every valid row; read afterwards it would always be true. Any row error returns false
        /// before the filter is touched. Otherwise the conditions are cleared and rebuilt, a
        /// failing item shows an error while the loop continues with the rest, and the method still
        /// returns true.
        /// </summary>
        private bool ApplyFilter()
        {
            bool applyButtonStatus = btnApply.Enabled;
            bool isValidFilter = ValidateForm();
            if (m_RowLevelValidations.Count == 0)
            {
                if (isValidFilter)
                {
                    Filter.FlexRayFilterConditions.Clear();
                    Filter.FlexRayFilterConditions.Parent = Filter;
                    Filter.Name = txtFilterName.Text.Trim();
                    // Items come from a Hashtable, so conditions are added in the table's
                    // enumeration order rather than grid row order.
                    System.Collections.ArrayList gridItems = new System.Collections.ArrayList(_hashTableGridItem.Values.Count);
                    foreach (DSFlexRayFilterItemData item in _hashTableGridItem.Values)
                    {
                        gridItems.Add(item);
                    }
                    for (int index = gridItems.Count - 1; index >= 0; index--)
                    {
                        try
                        {
                            DSFlexRayFilterItemData filterItemData = gridItems[index] as DSFlexRayFilterItemData;
                            if (null != filterItemData)
                            {
                                CreateFilterCondition(filterItemData);
                            }
                        }
                        catch
                        {
                            BusNavigatorCommonTypes.BusNavigatorServiceProvider.GetService<BusNavigatorCommonTypes.Services.IErrorMessageService>().Show(Convert.ToInt32(BusNavigatorCommonTypes.Services.CommonError.FilterApplyErrorCheckInput), Internal.Severity.ConfigurationError, Internal.DialogFormat.Ok);
                        }
                    }
                    // Only an edited, already-existing filter is reported as updated, with a
                    // warning first when Apply was pending and monitoring clients using the filter
                    // are running.
                    if (BusConfigurationDocument.DialogMode.Add != m_DialogMode)
                    {
                        if (applyButtonStatus && BusConfigurationDocument.ConfigurationHelper.GetRunningMonitoringClients(Filter).Count > 0)
                        {
                            BusNavigatorCommonTypes.BusNavigatorServiceProvider.GetService<BusNavigatorCommonTypes.Services.IErrorMessageService>().ShowWarning((int)BusNavigatorCommonTypes.Services.CommonError.FilterChangeNotUpdated, Internal.DialogFormat.Ok);
                        }
                        BusConfigurationDocument.ConfigurationHelper.ConfigurationUpdated(Filter);
                    }
                    // An incomplete condition set only produces a warning; the filter is still
                    // saved and true is returned.
                    if (null != Filter && false == (Filter.FlexRayFilterConditions as BusConfigurationDocument.IFilterConditionsInternal).IsValidFilter)
                    {
                        BusNavigatorCommonTypes.BusNavigatorServiceProvider.GetService<BusNavigatorCommonTypes.Services.IErrorMessageService>().ShowWarning(Convert.ToInt32(BusNavigatorCommonTypes.Services.CommonError.FilterSetAllFrameDataFieldProperties), Internal.DialogFormat.Ok);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Drag coordinates are in screen space, so they are converted to grid client space before
        /// hit testing; HitTest reports RowIndex -1 for headers and the empty area below the rows.
        /// </summary>
        private void GetGridHitDetails(DragEventArgs e)
        {
            System.Drawing.Point cp = dgvFilterSettings.PointToClient(new System.Drawing.Point(e.X, e.Y));
            m_DroppedRowIndex = dgvFilterSettings.HitTest(cp.X, cp.Y).RowIndex;
        }
        /// <summary>
        /// Only the first data format offered is read, which for a tree drag is the node's Tag
        /// object. Drops outside any row are ignored. The selection handler is called afterwards so
        /// the Delete button reflects the new row.
        /// </summary>
        private void OndgvFilterSettingsDragDrop(object sender, DragEventArgs e)
        {
            string[] formats = e.Data.GetFormats();
            GetGridHitDetails(e);
            if (-1 == m_DroppedRowIndex)
            {
                return;
            }
            DoDragging(e.Data.GetData(formats[0]), e);
            OndgvFilterSettingsSelectionChanged(null, EventArgs.Empty);
            _isGridDirty = true;
        }

        private void SetDeleteEnability(bool status)
        {
            btnDelete.Enabled = status;
        }

        /// <summary>
        /// Insert pushes the row under the cursor down, so the new condition appears above the row
        /// it was dropped on. Every cell starts locked and each Do*Dragging method unlocks only the
        /// cells meant for editing. The placeholder row is locked as well, so rows can only be
        /// added by dropping.
        /// </summary>
        private void InsertNewRow()
        {
            if (m_DroppedRowIndex > -1)
            {
                SetApplyButtonEnability(true);
            }
            dgvFilterSettings.Rows.Insert(m_DroppedRowIndex, 1);
            foreach (DataGridViewCell tmpCell in dgvFilterSettings.Rows[m_DroppedRowIndex].Cells)
            {
                tmpCell.ReadOnly = true;
            }
            DataGridViewRow newRow = dgvFilterSettings.Rows[dgvFilterSettings.Rows.Count - 1]; //last row is a new row template
            newRow.ReadOnly = true;
        }

        private void SetApplyButtonEnability(bool status)
        {
            btnApply.Enabled = status;
        }
        /// <summary>
        /// Builds the item from the row's displayed values. Slot IDs and cycles start at
        /// Int32.MaxValue and keep it for Channel and NetworkNode rows. A Range row such as "16-32"
        /// gives SlotIdMin 16 and SlotIdMax 32, and its cell is rewritten as "0x10-0x20". A Frame
        /// row's "0x005" gives both slot bounds 5. The item is stored only when the row's error
        /// builder stayed empty.
        /// </summary>
        private void ValidateSetGridRowData(DSFlexRayFilterItemData filterItemData, DataGridViewCellEventArgs e)
        {
            if (!_isGridDirty)
            {
                _isGridDirty = dgvFilterSettings.IsCurrentRowDirty;
            }
            filterItemData.FilterItemObject = dgvFilterSettings.Rows[e.RowIndex].Cells[0].Tag;
            filterItemData.FilterDirection = GetFilterDirection(e.RowIndex);
            filterItemData.FilterMode = GetFilterMode(e.RowIndex);
            filterItemData.FilterType = GetFilterType(e.RowIndex);
            filterItemData.Channel = GetChannel(e.RowIndex);
            filterItemData.BaseCycle = Int32.MaxValue;
            filterItemData.CycleRepetition = Int32.MaxValue;
            filterItemData.SlotIdMin = Int32.MaxValue;
            filterItemData.SlotIdMax = Int32.MaxValue;
            filterItemData.NullFrame = GetNullFrameValue(e.RowIndex);


            string nodeValue = dgvFilterSettings.Rows[e.RowIndex].Cells[1].EditedFormattedValue.ToString();
            switch (nodeValue)
            {
                case "Range":
                    bool isValid = ValidateIdentifierRanges(dgvFilterSettings.Rows[e.RowIndex].Cells[2].EditedFormattedValue.ToString(), e.RowIndex);
                    if (isValid)
                    {
                        string[] identifierSplit = GetSplitedIdentifierString(dgvFilterSettings.Rows[e.RowIndex].Cells[2].EditedFormattedValue.ToString(), e.RowIndex);
                        if (identifierSplit != null)
                        {
                            filterItemData.SlotIdMin = (int)GetIntValue(identifierSplit[0]);
                            filterItemData.SlotIdMax = (int)GetIntValue(identifierSplit[1]);
                            dgvFilterSettings.Rows[e.RowIndex].Cells[2].Value = "0x" + filterItemData.SlotIdMin.ToString("X").ToLower() + "-0x" + filterItemData.SlotIdMax.ToString("X").ToLower();
                        }
                    }
                    break;

                case "Frame":
                    filterItemData.SlotIdMin = filterItemData.SlotIdMax = (int)GetIntValue(dgvFilterSettings.Rows[e.RowIndex].Cells[2].EditedFormattedValue.ToString());

                    filterItemData.BaseCycle = (int)GetIntValue(dgvFilterSettings.Rows[e.RowIndex].Cells[3].EditedFormattedValue.ToString());
                    filterItemData.CycleRepetition = (int)GetIntValue(dgvFilterSettings.Rows[e.RowIndex].Cells[4].EditedFormattedValue.ToString());

                    break;
            }
            if (Convert.ToString(m_RowLevelValidations[e.RowIndex]).Trim() != string.Empty)
            {
                dgvFilterSettings.Rows[e.RowIndex].ErrorText = Convert.ToString(m_RowLevelValidations[e.RowIndex]).Trim();
            }
            else
            {
                dgvFilterSettings.Rows[e.RowIndex].ErrorText = string.Empty;
                m_RowLevelValidations.Remove(e.RowIndex);

                // After CommitGridRows has emptied the table each row is added once; a later
                // revalidation of the same index without a clear keeps the earlier item.
                if (!_hashTableGridItem.ContainsKey(e.RowIndex))
                {
                    _hashTableGridItem.Add(e.RowIndex, filterItemData);
                }
                SetApplyButtonEnability(true);
            }
        }
        /// <summary>
        /// Invoked directly by CellEndEdit, CommitGridRows and DeleteSelectedRows rather than by
        /// the grid's row-leave event. Each call replaces the row's error entry with an empty
        /// builder so messages from earlier validations do not pile up. Rows with an empty name
        /// cell get neither an error entry nor an item.
        /// </summary>
        private void OndgvFilterSettingsRowLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex != (-1))  //not header row
            {
                if (m_RowLevelValidations.ContainsKey(e.RowIndex))
                {
                    m_RowLevelValidations.Remove(e.RowIndex);
                }

                if (null != dgvFilterSettings.Rows[e.RowIndex].Cells[0].Value &&
                    string.Compare(Convert.ToString(dgvFilterSettings.Rows[e.RowIndex].Cells[0].Value), string.Empty, true) != 0)
                {
                    m_RowLevelValidations.Add(e.RowIndex, new System.Text.StringBuilder());
                    ValidateSetGridRowData(new DSFlexRayFilterItemData(), e);
                }
            }
        }
        /// <summary>
        /// Requires a '-' and a non-empty text before it, so "5" and "-5" both fail. More than one
        /// '-' also fails. Otherwise the two trimmed parts are rejoined and checked by
        /// IsIdentifierStringValid, for example "0x10-0x20" passes. On failure the message is added
        /// to the row's errors and the grid scrolls to the slot ID column.
        /// </summary>
        private bool ValidateIdentifierRanges(string identifierValue, int rowIndex)
        {
            bool isValidRange = true;

            string[] rangeValueArr = identifierValue.Split(Convert.ToChar("-"));

            if (rangeValueArr[0].Trim() != string.Empty && identifierValue.IndexOf(Convert.ToChar("-")) > -1 && identifierValue != string.Empty)
            {
                if (rangeValueArr.Length > 2)
                {
                    isValidRange = false;
                }
                else
                {
                    identifierValue = rangeValueArr[0].Trim() + Convert.ToChar("-") + rangeValueArr[1].Trim();
                    isValidRange = IsIdentifierStringValid(identifierValue);
                }
            }
            else
            {
                isValidRange = false;
            }
            if (!isValidRange)
            {
                if (m_RowLevelValidations.ContainsKey(rowIndex))
                {
                    System.Text.StringBuilder buildError = (System.Text.StringBuilder)m_RowLevelValidations[rowIndex];
                    buildError.Append("Not a Valid Identifier range" + System.Environment.NewLine);
                    m_RowLevelValidations.Remove(rowIndex);
                    m_RowLevelValidations.Add(rowIndex, buildError);
                    buildError = null;
                    DataGridViewColumn colError = dgvFilterSettings.Columns["ColSlotId"];
                    SetFocus(rowIndex, colError.Index);
                }
            }
            return isValidRange;
        }
        /// <summary>
        /// Only scrolls the grid so the given row and column are the first ones displayed; it does
        /// not move keyboard focus or the current cell.
        /// </summary>
        private void SetFocus(int rowIndex, int colIndex)
        {
            dgvFilterSettings.FirstDisplayedScrollingRowIndex = rowIndex;
            dgvFilterSettings.FirstDisplayedScrollingColumnIndex = colIndex;
        }
        /// <summary>
        /// Digits only are read as decimal and a lowercase "0x" prefix as hex, so "42" and "0x2A"
        /// both give 42. "0X2A" or "---" throws ArgumentException, and a value above
        /// UInt32.MaxValue throws OverflowException from the conversion.
        /// </summary>
        private uint GetIntValue(string identifierValue)
        {
            System.Text.RegularExpressions.Regex decRegex = new System.Text.RegularExpressions.Regex("^[0-9]*$");
            System.Text.RegularExpressions.Regex hexaRegex = new System.Text.RegularExpressions.Regex("^0x[A-Fa-f0-9]*$");

            if (decRegex.IsMatch(identifierValue))
            {
                return Convert.ToUInt32(identifierValue);
            }
            if (hexaRegex.IsMatch(identifierValue))
            {
                return Convert.ToUInt32(identifierValue, 16);
            }
            throw new ArgumentException(identifierValue);
        }
        /// <summary>
        /// Splits "from-to" into two parts and requires from to be strictly below to: "0x10-0x20"
        /// passes (16 &lt; 32), while "0x20-0x20" and "100-0x10" return null with "From Range
        /// should be less than To Range". Parse failures add their message to the row's errors.
        /// ValidateSetGridRowData calls this only after ValidateIdentifierRanges accepted the text.
        /// </summary>
        public string[] GetSplitedIdentifierString(string identifierValue, int rowIndex)
        {
            string[] paramValues = new string[2];
            if (identifierValue != string.Empty)
            {
                paramValues = identifierValue.Split('-');
            }
            try
            {
                if (GetIntValue(paramValues[0]) >= GetIntValue(paramValues[1]))
                {
                    if (m_RowLevelValidations.ContainsKey(rowIndex))
                    {
                        System.Text.StringBuilder buildErrorField = (System.Text.StringBuilder)m_RowLevelValidations[rowIndex];
                        buildErrorField.Append("From Range should be less than To Range" + System.Environment.NewLine);
                        m_RowLevelValidations.Remove(rowIndex);
                        m_RowLevelValidations.Add(rowIndex, buildErrorField);
                        buildErrorField = null;
                    }
                    return null;
                }
            }
            catch (OverflowException)
            {
                if (m_RowLevelValidations.ContainsKey(rowIndex))
                {
                    System.Text.StringBuilder buildError = (System.Text.StringBuilder)m_RowLevelValidations[rowIndex];
                    buildError.Append("Range value too long" + System.Environment.NewLine);
                    m_RowLevelValidations.Remove(rowIndex);
                    m_RowLevelValidations.Add(rowIndex, buildError);
                    buildError = null;
                    paramValues = null;
                }
            }
            catch (System.Exception exp)
            {
                System.Text.StringBuilder buildError = (System.Text.StringBuilder)m_RowLevelValidations[rowIndex];
                buildError.Append(exp.Message + System.Environment.NewLine);
                m_RowLevelValidations.Remove(rowIndex);
                m_RowLevelValidations.Add(rowIndex, buildError);
                buildError = null;
                paramValues = null;
            }
            return paramValues;
        }
        /// <summary>
        /// Reads the text of the cell at index 3: "TX" maps to TX, "RX/TX" in any case maps to
        /// RXTX, and everything else, including an empty cell, maps to RX.
        /// </summary>
        private Automation.Direction GetFilterDirection(int rowIndex)
        {
            string strDirection = string.Empty;
            Automation.Direction eDirection = Automation.Direction.RX;
            if (dgvFilterSettings.Rows.Count >= rowIndex)
            {
                DataGridViewRow dgRow = dgvFilterSettings.Rows[rowIndex];
                if (!_isGridDirty)
                {
                    _isGridDirty = dgvFilterSettings.IsCurrentRowDirty;
                }
                strDirection = Convert.ToString(dgRow.Cells[3].EditedFormattedValue);
            }
            if (strDirection == Automation.Direction.TX.ToString())
            {
                eDirection = Automation.Direction.TX;
            }
            else if (string.Compare(strDirection, "RX/TX", true) == 0)
            {
                eDirection = Automation.Direction.RXTX;
            }
            else
            {
                eDirection = Automation.Direction.RX;
            }
            return eDirection;
        }
        /// <summary>
        /// The null-frame cell is read by column name; "True" and "False" give the matching
        /// TriState and "*" or any other text gives x.
        /// </summary>
        private Internal.TriState GetNullFrameValue(int rowIndex)
        {
            string strValue = "*";
            if (dgvFilterSettings.Rows.Count >= rowIndex)
            {
                DataGridViewRow dgRow = dgvFilterSettings.Rows[rowIndex];
                if (!_isGridDirty)
                {
                    _isGridDirty = dgvFilterSettings.IsCurrentRowDirty;
                }
                strValue = Convert.ToString(dgRow.Cells["colNullFrame"].EditedFormattedValue);
            }
            return GetTriStateValue(strValue);
        }
        /// <summary>
        /// Compares the cell text with the enum names ignoring case; text matching neither Pass nor
        /// Block falls back to Pass.
        /// </summary>
        private Automation.FilterConditionBehavior GetFilterMode(int rowIndex)
        {
            string strBehavior = string.Empty;
            Automation.FilterConditionBehavior eBehavior = Automation.FilterConditionBehavior.Pass;
            if (dgvFilterSettings.Rows.Count >= rowIndex)
            {
                DataGridViewRow dgRow = dgvFilterSettings.Rows[rowIndex];
                if (!_isGridDirty)
                {
                    _isGridDirty = dgvFilterSettings.IsCurrentRowDirty;
                }
                strBehavior = Convert.ToString(dgRow.Cells["ColFiltertype"].EditedFormattedValue);
            }
            if (string.Compare(strBehavior, Automation.FilterConditionBehavior.Pass.ToString(), true) == 0)
            {
                eBehavior = Automation.FilterConditionBehavior.Pass;
            }
            else if (string.Compare(strBehavior, Automation.FilterConditionBehavior.Block.ToString(), true) == 0)
            {
                eBehavior = Automation.FilterConditionBehavior.Block;
            }
            return eBehavior;
        }

        /// <summary>
        /// Case-sensitive match of the type-cell text; any unrecognised text becomes Range.
        /// </summary>
        private Automation.FilterConditionType GetFilterNodeType(string nodeValue)
        {
            Automation.FilterConditionType type = Automation.FilterConditionType.Range;
            switch (nodeValue)
            {
                case "Frame":
                    type = Automation.FilterConditionType.Frame;
                    break;
                case ECU:
                    type = Automation.FilterConditionType.NetworkNode;
                    break;
                case "Range":
                    type = Automation.FilterConditionType.Range;
                    break;
                case "Channel":
                    type = Automation.FilterConditionType.Channel;
                    break;
            }
            return type;
        }
        /// <summary>
        /// Parses "A", "B" or "AB" by enum name. On a failed parse Enum.TryParse overwrites the
        /// variable with the enum's default value, so the initial A is not what an unparseable cell
        /// returns.
        /// </summary>
        private Internal.FlexRayChannelType GetChannel(int rowIndex)
        {
            Internal.FlexRayChannelType channeltype = Internal.FlexRayChannelType.A;
            string channelValue = dgvFilterSettings.Rows[rowIndex].Cells["ColChannel"].EditedFormattedValue.ToString();
            Enum.TryParse(channelValue, out channeltype);
            return channeltype;
        }
        /// <summary>
        /// Reads the type cell by column name and maps it through GetFilterNodeType; an empty or
        /// unknown type therefore yields Range, never None.
        /// </summary>
        private Automation.FilterConditionType GetFilterType(int rowIndex)
        {
            Automation.FilterConditionType eNodeType = Automation.FilterConditionType.None;
            string nodeValue = string.Empty;

            nodeValue = dgvFilterSettings.Rows[rowIndex].Cells["ColType"].EditedFormattedValue.ToString();

            eNodeType = GetFilterNodeType(nodeValue);
            if (!_isGridDirty)
            {
                _isGridDirty = dgvFilterSettings.IsCurrentRowDirty;
            }
            return eNodeType;
        }
        /// <summary>
        /// The patterns are anchored only at the start, so they accept a valid prefix and IsNumeric
        /// then checks each whole part. "10-0x20" matches the decimal pattern on "10-0" and both
        /// parts are numeric, so it passes. "0x10-0x2G" matches the hex pattern, but "0x2G" fails
        /// IsNumeric. Every pattern requires a '-', so the split always yields at least two parts.
        /// </summary>
        private bool IsIdentifierStringValid(string identifierValue)
        {
            bool isValid = true;
            bool isValidString = true;

            System.Text.RegularExpressions.Regex decRegex = new System.Text.RegularExpressions.Regex("(^-\\d+)|(^\\d+-\\d+)");
            System.Text.RegularExpressions.Regex hexaRegex = new System.Text.RegularExpressions.Regex("(^0x[A-Fa-f0-9]+-0x[A-Fa-f0-9]+)");

            if (!(decRegex.IsMatch(identifierValue) || hexaRegex.IsMatch(identifierValue)))
            {
                isValid = false;
            }

            string[] valuesArr = null;
            bool fromValueIsValid = false;
            bool toValueIsValid = false;
            if (isValid && string.Compare(identifierValue, string.Empty, true) != 0)
            {
                valuesArr = identifierValue.Split('-');
                if (null != valuesArr)
                {
                    isValidString = (valuesArr.Length == 2) ? true : false;
                }
                else
                {
                    isValidString = false;
                }
                fromValueIsValid = IsNumeric(valuesArr[0]);
                toValueIsValid = IsNumeric(valuesArr[1]);
            }
            if (isValid && isValidString && fromValueIsValid && toValueIsValid)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A part is numeric when it is all decimal digits or a lowercase "0x" followed by hex
        /// digits, the same two forms GetIntValue can convert.
        /// </summary>
        private bool IsNumeric(string strToCheck)
        {
            System.Text.RegularExpressions.Regex decRegex = new System.Text.RegularExpressions.Regex("^[0-9]*$");
            System.Text.RegularExpressions.Regex hexaRegex = new System.Text.RegularExpressions.Regex("^0x[A-Fa-f0-9]*$");

            if (!(decRegex.IsMatch(strToCheck) || hexaRegex.IsMatch(strToCheck)))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The dialog closes only when the filter was saved; validation failures leave it open with
        /// the row errors shown.
        /// </summary>
        private void OnbtnOkClick(object sender, EventArgs e)
        {
            if (ApplyFilter())
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
        }
        /// <summary>
        /// Dispatches on the type parsed from the row; an item of any other type adds no condition.
        /// </summary>
        private void CreateFilterCondition(DSFlexRayFilterItemData filterItemData)
        {
            switch (filterItemData.FilterType)
            {
                case Automation.FilterConditionType.Frame:
                    CreateFrameFilterCondition(filterItemData);
                    break;
                case Automation.FilterConditionType.Range:
                    CreateRangeFilterCondition(filterItemData);
                    break;
                case Automation.FilterConditionType.NetworkNode:
                    CreateNetworkNodeFilterCondition(filterItemData);
                    break;
                case Automation.FilterConditionType.Channel:
                    CreateChannelFilterCondition(filterItemData);
                    break;
            }
        }

        /// <summary>
        /// The Tag must hold a FlexRay frame because the item object is cast without a check. The
        /// network node name comes from the frame's nearest network-node ancestor. The condition is
        /// created with Filter as its owner and appended to its conditions.
        /// </summary>
        private void CreateFrameFilterCondition(DSFlexRayFilterItemData filterItemData)
        {
            Automation.Internal.IBnFlexRayFilterCondition fltrCondition = new BusConfigurationDocument.FlexRayFilterCondition(Filter);
            fltrCondition.BaseCycle = filterItemData.BaseCycle;
            fltrCondition.Behavior = filterItemData.FilterMode;
            fltrCondition.ChannelType = filterItemData.Channel;
            fltrCondition.CycleRepetition = filterItemData.CycleRepetition;
            fltrCondition.FilterType = filterItemData.FilterType;
            fltrCondition.Frame = (Automation.Internal.IBnFlexRayFrame)filterItemData.FilterItemObject;
            fltrCondition.FrameName = ((Automation.Internal.IBnFlexRayFrame)filterItemData.FilterItemObject).Name;
            fltrCondition.NetworkNodeName = BusConfigurationDocument.ConfigurationHelper.GetParent<Automation.Internal.IBnNetworkNode>(filterItemData.FilterItemObject).Name;
            fltrCondition.SlotIdMax = filterItemData.SlotIdMax;
            fltrCondition.SlotIdMin = filterItemData.SlotIdMin;
            fltrCondition.NullFrame = filterItemData.NullFrame;
            Filter.FlexRayFilterConditions.Add(fltrCondition);
        }

        /// <summary>
        /// Range conditions carry only the slot bounds, channel, null frame and behaviour; there is
        /// no bus object to link.
        /// </summary>
        private void CreateRangeFilterCondition(DSFlexRayFilterItemData filterItemData)
        {
            Automation.Internal.IBnFlexRayFilterCondition fltrCondition = new BusConfigurationDocument.FlexRayFilterCondition(Filter);
            fltrCondition.BaseCycle = filterItemData.BaseCycle;
            fltrCondition.Behavior = filterItemData.FilterMode;
            fltrCondition.ChannelType = filterItemData.Channel;
            fltrCondition.CycleRepetition = filterItemData.CycleRepetition;
            fltrCondition.FilterType = filterItemData.FilterType;
            fltrCondition.SlotIdMax = filterItemData.SlotIdMax;
            fltrCondition.SlotIdMin = filterItemData.SlotIdMin;
            fltrCondition.NullFrame = filterItemData.NullFrame;
            Filter.FlexRayFilterConditions.Add(fltrCondition);
        }

        /// <summary>
        /// Links the dropped network node and copies its name; slot and cycle fields carry the
        /// Int32.MaxValue values set during validation.
        /// </summary>
        private void CreateNetworkNodeFilterCondition(DSFlexRayFilterItemData filterItemData)
        {
            Automation.Internal.IBnFlexRayFilterCondition fltrCondition = new BusConfigurationDocument.FlexRayFilterCondition(Filter);
            fltrCondition.BaseCycle = filterItemData.BaseCycle;
            fltrCondition.Behavior = filterItemData.FilterMode;
            fltrCondition.ChannelType = filterItemData.Channel;
            fltrCondition.CycleRepetition = filterItemData.CycleRepetition;
            fltrCondition.FilterType = filterItemData.FilterType;
            fltrCondition.NetworkNode = (Automation.Internal.IBnNetworkNode)filterItemData.FilterItemObject;
            fltrCondition.NetworkNodeName = ((Automation.Internal.IBnNetworkNode)filterItemData.FilterItemObject).Name;
            fltrCondition.SlotIdMax = filterItemData.SlotIdMax;
            fltrCondition.SlotIdMin = filterItemData.SlotIdMin;
            fltrCondition.NullFrame = filterItemData.NullFrame;
            Filter.FlexRayFilterConditions.Add(fltrCondition);
        }

        /// <summary>
        /// Links the channel and its nearest network-node ancestor; unlike the frame and node
        /// variants it sets no NetworkNodeName.
        /// </summary>
        private void CreateChannelFilterCondition(DSFlexRayFilterItemData filterItemData)
        {
            Automation.Internal.IBnFlexRayFilterCondition fltrCondition = new BusConfigurationDocument.FlexRayFilterCondition(Filter);
            fltrCondition.BaseCycle = filterItemData.BaseCycle;
            fltrCondition.Behavior = filterItemData.FilterMode;
            fltrCondition.Channel = (Automation.Internal.IBnChannel)filterItemData.FilterItemObject;
            fltrCondition.ChannelType = filterItemData.Channel;
            fltrCondition.CycleRepetition = filterItemData.CycleRepetition;
            fltrCondition.FilterType = filterItemData.FilterType;
            fltrCondition.NetworkNode = BusConfigurationDocument.ConfigurationHelper.GetParent<Automation.Internal.IBnNetworkNode>(filterItemData.FilterItemObject);
            fltrCondition.SlotIdMax = filterItemData.SlotIdMax;
            fltrCondition.SlotIdMin = filterItemData.SlotIdMin;
            fltrCondition.NullFrame = filterItemData.NullFrame;
            Filter.FlexRayFilterConditions.Add(fltrCondition);
        }
        /// <summary>
        /// Revalidates a single row so a row about to be deleted has current item and error entries
        /// that the delete code can then remove.
        /// </summary>
        private void CommitGridRows(int rowIndex)
        {
            DataGridViewCellEventArgs cellargs = new DataGridViewCellEventArgs(0, rowIndex);
            OndgvFilterSettingsRowLeave(null, cellargs);
        }

        /// <summary>
        /// A row counts as blank when both its name and slot ID cells are null, as with the new-row
        /// placeholder.
        /// </summary>
        private bool IsBlankRowPresent(DataGridViewSelectedRowCollection dgSelectedRows)
        {
            bool blankRowPresent = false;
            foreach (DataGridViewRow dgRow in dgSelectedRows)
            {
                if (null == dgRow.Cells[0].Value && null == dgRow.Cells[2].Value)
                {
                    blankRowPresent = true;
                    break;
                }
            }
            return blankRowPresent;
        }

        /// <summary>
        /// Adds one grid row per stored condition, then fills them in order. m_CurrentGridRowFilled
        /// is set before AddCondition because the Add*Condition methods write only to that index.
        /// All cells are locked first and each Add*Condition method unlocks the editable ones. A
        /// condition of another type leaves its row empty and locked.
        /// </summary>
        private void ReCreateFilterWindow(Automation.Internal.IBnMonitoringFilter monitoringFilter)
        {
            int filterConditionCount = monitoringFilter.FlexRayFilterConditions.Count;
            if (monitoringFilter.FlexRayFilterConditions.Count > 0)
            {
                dgvFilterSettings.Rows.Add(filterConditionCount);
                for (int row = 0; row < filterConditionCount; row++)
                {
                    m_CurrentGridRowFilled = row;
                    dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[0].ReadOnly = true;
                    dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[1].ReadOnly = true;
                    dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[2].ReadOnly = true;
                    dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[3].ReadOnly = true;
                    dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[4].ReadOnly = true;
                    dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[5].ReadOnly = true;
                    dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[6].ReadOnly = true;
                    dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[7].ReadOnly = true;
                    AddCondition(monitoringFilter.FlexRayFilterConditions.Item(row));
                }
            }
            txtFilterName.Text = monitoringFilter.Name;
        }
        /// <summary>
        /// Same four-way dispatch as CreateFilterCondition, run in the opposite direction: stored
        /// condition to grid row.
        /// </summary>
        private void AddCondition(Automation.Internal.IBnFlexRayFilterCondition flexRayFilterCondition)
        {
            Automation.FilterConditionType type = flexRayFilterCondition.FilterType;
            switch (type)
            {
                case Automation.FilterConditionType.Frame:
                    AddFlexRayFrameCondition(flexRayFilterCondition);
                    break;
                case Automation.FilterConditionType.Range:
                    AddRangeFilterCondition(flexRayFilterCondition);
                    break;
                case Automation.FilterConditionType.NetworkNode:
                    AddNetworkNodeCondition(flexRayFilterCondition);
                    break;
                case Automation.FilterConditionType.Channel:
                    AddChannelCondition(flexRayFilterCondition);
                    break;
            }
        }
        /// <summary>
        /// Mirrors DoFlexRayFrameDragging from stored values, so slot 5 again shows as "0x005". The
        /// type cell receives the enum value itself rather than its string as the other Add methods
        /// do.
        /// </summary>
        private void AddFlexRayFrameCondition(Automation.Internal.IBnFlexRayFilterCondition flexRayFilterCondition)
        {
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[0].Value = flexRayFilterCondition.FrameName;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[0].Tag = flexRayFilterCondition.Frame;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[1].Value = flexRayFilterCondition.FilterType;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[2].Value = string.Format("0x{0:x3}", flexRayFilterCondition.SlotIdMin);
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[3].Value = flexRayFilterCondition.BaseCycle;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[4].Value = flexRayFilterCondition.CycleRepetition;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[5].ReadOnly = false;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[5].Value = flexRayFilterCondition.ChannelType.ToString();
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[7].ReadOnly = false;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[7].Value = flexRayFilterCondition.Behavior.ToString();
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[6].ReadOnly = false;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[6].Value = GetTriStateDisplayString(flexRayFilterCondition.NullFrame);
        }

        /// <summary>
        /// Inverse of GetTriStateDisplayString; matching is case-sensitive, and "*" or any other
        /// text becomes x.
        /// </summary>
        private Internal.TriState GetTriStateValue(string value)
        {
            Internal.TriState state = Internal.TriState.x;
            switch (value)
            {
                case "True":
                    state = Internal.TriState.True;
                    break;
                case "False":
                    state = Internal.TriState.False;
                    break;
            }
            return state;
        }
        /// <summary>
        /// Maps x to "*" and False or True to their names, the three entries offered by the
        /// null-frame combo column.
        /// </summary>
        private string GetTriStateDisplayString(Internal.TriState nullFrame)
        {
            string value = "*";
            switch (nullFrame)
            {
                case Internal.TriState.x:
                    value = "*";
                    break;
                case Internal.TriState.False:
                    value = "False";
                    break;
                case Internal.TriState.True:
                    value = "True";
                    break;
            }
            return value;
        }
        /// <summary>
        /// Writes the slots in the same normalised form that validation produces, so SlotIdMin 16
        /// and SlotIdMax 32 show as "0x10-0x20". The slot cell is unlocked so the range can be
        /// edited.
        /// </summary>
        private void AddRangeFilterCondition(Automation.Internal.IBnFlexRayFilterCondition flexRayFilterCondition)
        {
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[0].Value = flexRayFilterCondition.FilterType.ToString();
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[1].Value = flexRayFilterCondition.FilterType.ToString();
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[2].Value = "0x" + flexRayFilterCondition.SlotIdMin.ToString("X").ToLower() + "-0x" + flexRayFilterCondition.SlotIdMax.ToString("X").ToLower();
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[2].ReadOnly = false;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[3].Value = "---";
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[4].Value = "---";
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[5].ReadOnly = false;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[5].Value = flexRayFilterCondition.ChannelType.ToString();
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[7].ReadOnly = false;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[7].Value = flexRayFilterCondition.Behavior.ToString();
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[6].ReadOnly = false;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[6].Value = GetTriStateDisplayString(flexRayFilterCondition.NullFrame);
        }
        /// <summary>
        /// Rebuilds the "node(matrix)" label from the stored node name and the node's parent
        /// matrix, matching DoECUDragging.
        /// </summary>
        private void AddNetworkNodeCondition(Automation.Internal.IBnFlexRayFilterCondition flexRayFilterCondition)
        {
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[0].Value = flexRayFilterCondition.NetworkNodeName + OPENBRACKET + ((Automation.Internal.IBnCommunicationMatrix)(flexRayFilterCondition.NetworkNode.Parent)).Name + CLOSEBRACKET;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[0].Tag = flexRayFilterCondition.NetworkNode;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[1].Value = flexRayFilterCondition.FilterType.ToString();
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[2].Value = "---";
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[2].ReadOnly = true;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[3].Value = "---";
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[4].Value = "---";
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[5].ReadOnly = false;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[5].Value = flexRayFilterCondition.ChannelType.ToString();
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[7].ReadOnly = false;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[7].Value = flexRayFilterCondition.Behavior.ToString();
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[6].ReadOnly = false;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[6].Value = GetTriStateDisplayString(flexRayFilterCondition.NullFrame);
        }
        /// <summary>
        /// The channel cell stays locked because a channel row's side is fixed by the channel
        /// itself, as in DoChannelDragging.
        /// </summary>
        private void AddChannelCondition(Automation.Internal.IBnFlexRayFilterCondition flexRayFilterCondition)
        {
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[0].Value = flexRayFilterCondition.Channel.Name + OPENBRACKET + BusConfigurationDocument.ConfigurationHelper.GetParent<Automation.Internal.IBnNetworkNode>(flexRayFilterCondition.Channel).Name + CLOSEBRACKET;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[0].Tag = flexRayFilterCondition.Channel;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[1].Value = flexRayFilterCondition.FilterType.ToString();
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[2].Value = "---";
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[2].ReadOnly = true;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[3].Value = "---";
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[4].Value = "---";
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[5].ReadOnly = true;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[5].Value = flexRayFilterCondition.ChannelType.ToString();
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[7].ReadOnly = false;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[7].Value = flexRayFilterCondition.Behavior.ToString();
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[6].ReadOnly = false;
            dgvFilterSettings.Rows[m_CurrentGridRowFilled].Cells[6].Value = GetTriStateDisplayString(flexRayFilterCondition.NullFrame);
        }
        private void OnbtnDeleteClick(object sender, EventArgs e)
        {
            if (dgvFilterSettings.SelectedRows.Count >= 1)
            {
                DeleteSelectedRows();
            }
        }

        /// <summary>
        /// A selection containing a blank row is ignored unless at least two rows are selected.
        /// Rows with slot ID text are cleared when they are the only row or the last row, otherwise
        /// removed, and their entries leave both index tables. Rows without slot ID text are
        /// removed unless they are the new-row placeholder or row 0. A Range row whose range was
        /// never typed counts as one of these.
        /// </summary>
        private void DeleteSelectedRows()
        {
            if (dgvFilterSettings.SelectedRows.Count >= 1)
            {

                DataGridViewSelectedRowCollection dgSelectedRows = dgvFilterSettings.SelectedRows;
                if (IsBlankRowPresent(dgSelectedRows))
                {
                    if (dgvFilterSettings.SelectedRows.Count < 2)
                    {
                        return;
                    }
                }
                foreach (DataGridViewRow dgRow in dgSelectedRows)
                {
                    CommitGridRows(dgRow.Index);
                    ValidateFirstGridRow(dgRow);
                    if (null != dgRow.Cells[2].Value && dgRow.Cells[2].Value.ToString() != string.Empty)
                    {
                        // if this is the only row or the last row then just clear it
                        if (((dgRow.Index == 0) && (dgvFilterSettings.Rows.Count == 1)) || dgRow.Index == (dgvFilterSettings.RowCount - 1))
                        {
                            dgvFilterSettings.Rows[dgRow.Index].Cells[0].Value = string.Empty;
                            dgvFilterSettings.Rows[dgRow.Index].Cells[1].Value = string.Empty;
                            dgvFilterSettings.Rows[dgRow.Index].Cells[2].Value = string.Empty;
                            dgvFilterSettings.Rows[dgRow.Index].ErrorText = string.Empty;
                            if (_hashTableGridItem.Contains(dgRow.Index))
                            {
                                _hashTableGridItem.Remove(dgRow.Index);
                            }
                            if (m_RowLevelValidations.Contains(dgRow.Index))
                            {
                                m_RowLevelValidations.Remove(dgRow.Index);
                            }
                        }
                        else  //this is one of many rows so remove it
                        {
                            dgvFilterSettings.Rows[dgRow.Index].ErrorText = string.Empty;
                            if (_hashTableGridItem.Contains(dgRow.Index))
                            {
                                _hashTableGridItem.Remove(dgRow.Index);
                            }
                            if (m_RowLevelValidations.Contains(dgRow.Index))
                            {
                                m_RowLevelValidations.Remove(dgRow.Index);
                            }
                            try
                            {
                                if (dgRow.Index > -1) //to avoid crash in case of index is -1
                                {
                                    dgvFilterSettings.Rows.Remove(dgRow);
                                }
                            }
                            catch (ArgumentOutOfRangeException)
                            {
                            }
                        }

                    }
                    else // this is a blank row so delete it
                    {
                        try
                        {
                            if (false == dgRow.IsNewRow && dgRow.Index != 0 && dgRow.Index != -1)
                            {
                                dgvFilterSettings.Rows.Remove(dgRow);
                            }
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                        }
                    }
                    _isGridDirty = true;
                    SetApplyButtonEnability(true);
                }
            }
            // After deleting, a grid reduced to one empty row disables Delete and returns early,
            // so that row is not selected.
            if (dgvFilterSettings.Rows.Count == 1)
            {
                if (dgvFilterSettings.Rows[0].Cells[2].Value == null || dgvFilterSettings.Rows[0].Cells[2].Value.ToString() == string.Empty)
                {

                    btnDelete.Enabled = false;
                    return; //to avoid selection of first row             
                }
            }
            if (dgvFilterSettings.Rows.Count > 0 && dgvFilterSettings.SelectedRows.Count == 0)
            {
                dgvFilterSettings.Rows[0].Selected = true;//to avoid focus loss after deletion
            }
        }
        /// <summary>
        /// Removes a row whose name and slot ID cells are both null, unless it is the grid's
        /// new-row placeholder.
        /// </summary>
        private void ValidateFirstGridRow(DataGridViewRow dgRow)
        {
            if (null == dgRow.Cells[0].Value && null == dgRow.Cells[2].Value && false == dgRow.IsNewRow)
            {
                dgvFilterSettings.Rows.Remove(dgRow);
            }
        }
        /// <summary>
        /// Accepts every drag effect so that OndgvFilterSettingsDragDrop decides what to do with
        /// the dropped object.
        /// </summary>
        private void OndgvFilterSettingsDragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }

        /// <summary>
        /// The grid reuses its editing controls, so the handler is detached from the previous
        /// control before attaching to the new one; otherwise each edit would add another
        /// subscription. The starting value is recorded so the change handlers can tell a real
        /// change. One selected row is deselected when editing starts.
        /// </summary>
        private void OndgvFilterSettingsEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is DataGridViewComboBoxEditingControl)
            {
                if (e.Control is ComboBox)
                {
                    _editingControlValue = ((DataGridViewComboBoxEditingControl)e.Control).SelectedItem.ToString();
                    if (null != _comboBox)
                    {
                        _comboBox.SelectedIndexChanged -= OnDsFilterSettingsDlgSelectedIndexChanged;
                    }
                    _comboBox = e.Control as ComboBox;
                    _comboBox.SelectedIndexChanged += OnDsFilterSettingsDlgSelectedIndexChanged;
                }
            }
            else if (e.Control is DataGridViewTextBoxEditingControl)
            {
                _editingTextControlValue = e.Control.Text;
                if (null != _textBox)
                {
                    _textBox.TextChanged -= OntbTextChanged;
                }
                _textBox = e.Control as TextBox;
                _textBox.TextChanged += OntbTextChanged;
            }
            if ((sender as DataGridView).SelectedRows.Count > 0)
            {
                (sender as DataGridView).SelectedRows[0].Selected = false;
            }
        }
        /// <summary>
        /// Editing controls currently hooked by OndgvFilterSettingsEditingControlShowing, kept so
        /// their handlers can be detached later.
        /// </summary>
        private ComboBox _comboBox;
        private TextBox _textBox;
        /// <summary>
        /// Enables Apply only when the recorded value is still one of the items and the new
        /// selection differs from it ignoring case; the new selection then becomes the reference
        /// value.
        /// </summary>
        protected void OnDsFilterSettingsDlgSelectedIndexChanged(object sender, EventArgs e)
        {
            if (_comboBox.Items.Contains(_editingControlValue) && string.Compare(_comboBox.SelectedItem.ToString(), _editingControlValue, true) != 0)
            {
                _editingControlValue = _comboBox.SelectedItem.ToString();
                SetApplyButtonEnability(true);
            }
        }

        /// <summary>
        /// Enables Apply on the first case-insensitive difference from the recorded text, then
        /// records the new text so later keystrokes compare against it.
        /// </summary>
        protected void OntbTextChanged(object sender, EventArgs e)
        {
            if (string.Compare(_textBox.Text, _editingTextControlValue, true) != 0)
            {
                _editingTextControlValue = _textBox.Text;
                SetApplyButtonEnability(true);
            }
        }

        /// <summary>
        /// Rows.Count includes the placeholder, so Count 2 means one real row and index Count-2 is
        /// the last real row. It returns 0, 2, 3 or 5 for real-row selections, 1 when only the
        /// placeholder is picked, and -1 otherwise. With four real rows and rows 1 and 2 selected,
        /// row 1 sees its next row selected and row 2 its previous one, giving 5.
        /// </summary>
        private int CheckRowSelectionStatus()
        {
            bool singleGridRow = false;
            bool firstRow = false;
            bool lastGridRow = false;
            bool blankGridRow = false;
            bool selectedInBetween = false;
            DataGridViewSelectedRowCollection rows = dgvFilterSettings.SelectedRows;
            bool nextRowSelected = false;
            bool prevRowSelected = false;
            int status = -1;

            foreach (DataGridViewRow selectedrows in rows)
            {
                if (selectedrows.Index == 0 && dgvFilterSettings.Rows.Count == 2)
                {
                    singleGridRow = true;
                }
                else if (selectedrows.Index == 0)
                {
                    firstRow = true;
                }
                else if (selectedrows.Index == (dgvFilterSettings.Rows.Count - 2))
                {
                    lastGridRow = true;
                }
                else if (selectedrows.Index == dgvFilterSettings.Rows.GetLastRow(DataGridViewElementStates.None))
                {
                    blankGridRow = true;
                }
                else
                {
                    selectedInBetween = true;
                    if (dgvFilterSettings.Rows[selectedrows.Index - 1].Selected && dgvFilterSettings.Rows[selectedrows.Index + 1].Selected)
                    {
                        status = 0;
                    }
                    else if (dgvFilterSettings.Rows[selectedrows.Index - 1].Selected)
                    {
                        status = 2;
                        prevRowSelected = true;
                    }
                    else if (dgvFilterSettings.Rows[selectedrows.Index + 1].Selected)
                    {
                        status = 3;
                        nextRowSelected = true;
                    }
                    else
                    {
                        status = 5;
                        break;
                    }
                }
            }
            if (selectedInBetween)
            {
                if (prevRowSelected && nextRowSelected)
                {
                    return 5;
                }
                if (prevRowSelected)
                {
                    return 2;
                }
                if (nextRowSelected)
                {
                    return 3;
                }
                return status;
            }
            if (firstRow && lastGridRow && dgvFilterSettings.SelectedRows.Count == (dgvFilterSettings.Rows.Count - 1))
            {
                return 0;
            }
            if (firstRow && lastGridRow)
            {
                return 5;
            }
            if (firstRow)
            {
                return 2;
            }
            if (lastGridRow)
            {
                return 3;
            }
            if (singleGridRow)
            {
                return 0;
            }
            if (blankGridRow)
            {
                return 1;
            }
            return status;
        }

        /// <summary>
        /// Despite its name, only the Delete button is switched.
        /// </summary>
        private void SetFormButtonStatus(bool bDel)
        {
            btnDelete.Enabled = bDel;
        }

        /// <summary>
        /// With only the placeholder row present there is nothing to delete. A filter-type cell
        /// without a value displays "Pass".
        /// </summary>
        private void OnCreateBusMonFilterLoad(object sender, EventArgs e)
        {
            if (dgvFilterSettings.RowCount <= 1)
            {
                btnDelete.Enabled = false;
            }
            ColFiltertype.DefaultCellStyle.NullValue = FilterMode.Pass.ToString();
        }
        /// <summary>
        /// Only nodes with a Tag can be dragged, and the Tag object itself is the drag data that
        /// DoDragging later inspects.
        /// </summary>
        private void OnTreeViewCANMessagesItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode node = e.Item as TreeNode;
            if (null != node && null != node.Tag)
            {
                DoDragDrop(node.Tag, DragDropEffects.All);
            }
        }

        /// <summary>
        /// Entering the last row, the placeholder, locks it again, so typing cannot create a row.
        /// </summary>
        private void OndgvFilterSettingsRowEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == dgvFilterSettings.RowCount - 1)
            {
                dgvFilterSettings.Rows[e.RowIndex].ReadOnly = true;
            }
        }

        /// <summary>
        /// With at least two real rows plus the placeholder, the detailed selection analysis
        /// decides. Otherwise Delete is enabled only when exactly row 0 is selected and it has a
        /// name or slot ID value.
        /// </summary>
        private void SetButtonStatus()
        {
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
                    if (dgvFilterSettings.SelectedRows[0].Index == 0 && !(dgvFilterSettings.Rows[0].Cells[0].Value == null && dgvFilterSettings.Rows[0].Cells[2].Value == null))
                    {
                        SetFormButtonStatus(true);
                    }
                    else
                    {
                        SetFormButtonStatus(false);
                    }
                }
                else
                {
                    SetFormButtonStatus(false);
                }
            }
        }

        /// <summary>
        /// Every selection change recomputes the Delete button; the drop handler calls this too
        /// after inserting a row.
        /// </summary>
        private void OndgvFilterSettingsSelectionChanged(object sender, EventArgs e)
        {
            SetButtonStatus();
        }

        /// <summary>
        /// Delete is disabled for code 1 (only the placeholder picked) and for 4, and enabled for
        /// every other code including 5 and -1. A single selected placeholder row disables it
        /// regardless of the code.
        /// </summary>
        private void CheckSelectedRowStatus()
        {
            switch (CheckRowSelectionStatus())
            {
                case 1:
                    SetFormButtonStatus(false);
                    break;
                case 0:
                    SetFormButtonStatus(true);
                    break;
                case 2:
                    SetFormButtonStatus(true);
                    break;
                case 3:
                    SetFormButtonStatus(true);
                    break;
                case 4:
                    SetFormButtonStatus(false);
                    break;
                default:
                    SetFormButtonStatus(true);
                    break;
            }
            if (dgvFilterSettings.SelectedRows.Count == 1 && dgvFilterSettings.SelectedRows[0].Index == dgvFilterSettings.Rows.GetLastRow(DataGridViewElementStates.None))
            {
                SetFormButtonStatus(false);
            }
        }
        /// <summary>
        /// Any edit of the name enables Apply; it does not mark the grid dirty, so it alone does
        /// not trigger the Cancel prompt.
        /// </summary>
        private void OntxtFilterNameTextChanged(object sender, EventArgs e)
        {
            SetApplyButtonEnability(true);
        }

        /// <summary>
        /// Clicking a cell of a row that is not selected disables Delete when nothing is selected,
        /// or when one row is selected while the grid holds a single real row.
        /// </summary>
        private void OnDgvFilterSettingsCellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView selectedDGView = sender as DataGridView;
            if (false == selectedDGView.CurrentRow.Selected && 0 == selectedDGView.SelectedRows.Count ||
                (false == selectedDGView.CurrentRow.Selected && selectedDGView.SelectedRows.Count == 1 && selectedDGView.Rows.Count == 2))
            {
                SetFormButtonStatus(false);
            }
        }
        /// <summary>
        /// Revalidates the edited row as soon as editing ends so its error text appears at once.
        /// </summary>
        private void OnDgvFilterSettingsCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            OndgvFilterSettingsRowLeave(null, e);
        }

        /// <summary>
        /// Add mode removes the filter created by the constructor. In Edit mode with grid changes
        /// the user chooses: Yes saves, and if saving fails DialogResult is reset to None to keep
        /// the dialog open. No restores the cloned conditions. Because btnCancel's own DialogResult
        /// of Cancel is assigned before this handler runs, the reset to None is what stops a modal
        /// dialog from closing.
        /// </summary>
        private void OnbtnCancelClick(object sender, EventArgs e)
        {
            if (BusConfigurationDocument.DialogMode.Add == m_DialogMode)
            {
                MonitoringFilters.Remove(Filter);
                if (null != Filter)
                {
                    Filter = null;
                }
            }
            else if (BusConfigurationDocument.DialogMode.Edit == m_DialogMode)
            {
                if (_isGridDirty)
                {
                    Internal.DialogResultCode result = BusNavigatorCommonTypes.BusNavigatorServiceProvider.GetService<BusNavigatorCommonTypes.Services.IErrorMessageService>().ShowWarning(Convert.ToInt32(BusNavigatorCommonTypes.Services.CommonError.FilterEditCancelAndRevertChanges), Internal.DialogFormat.YesNo);
                    if (Internal.DialogResultCode.Yes == result)
                    {
                        if (!ApplyFilter())
                        {
                            this.DialogResult = System.Windows.Forms.DialogResult.None;
                            return;
                        }
                    }
                    else
                    {
                        if (null != _oldFilterConditions)
                        {
                            Filter.FlexRayFilterConditions = _oldFilterConditions;
                        }
                    }
                }
            }
            Close();
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Both filter levels open the same help topic, passing the dialog's window handle.
        /// </summary>
        private void OnbtnHelpClick(object sender, EventArgs e)
        {
            switch (_filterLevel)
            {
                case FilterAtLevel.Hardware:
                case FilterAtLevel.Controller:
                    BusNavigatorCommonTypes.BusNavigatorServiceProvider.GetService<BusNavigatorCommonTypes.Services.IErrorMessageService>().ShowHelp((int)this.Handle, Convert.ToInt32(BusNavigatorCommonTypes.Services.CommonHelpID.HelpBnConfigDevFilterPropertiesDlg));
                    break;
                case FilterAtLevel.System:
                    BusNavigatorCommonTypes.BusNavigatorServiceProvider.GetService<BusNavigatorCommonTypes.Services.IErrorMessageService>().ShowHelp((int)this.Handle, Convert.ToInt32(BusNavigatorCommonTypes.Services.CommonHelpID.HelpBnConfigDevFilterPropertiesDlg));
                    break;
            }
        }

        /// <summary>
        /// Clone of the conditions taken in the Edit-mode constructor; it stays null in Add mode,
        /// so Cancel has nothing to restore there.
        /// </summary>
        Automation.Internal.IBnFlexRayFilterConditions _oldFilterConditions;
        /// <summary>
        /// After a successful save the grid counts as clean and Apply is disabled, so a following
        /// Cancel in Edit mode does not prompt.
        /// </summary>
        private void OnbtnApplyClick(object sender, EventArgs e)
        {
            if (ApplyFilter())
            {
                _isGridDirty = false;
                SetApplyButtonEnability(false);
            }
        }

        private void OnIgnoreNullFramesCheckedChanged(object sender, EventArgs e)
        {
            SetApplyButtonEnability(true);
        }
    }
}
