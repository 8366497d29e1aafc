namespace torneTec.BusNavigator.BusContextMenuProvider
{
    partial class FilterSettingDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code
        private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterSettingDialog));
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.treeFilterView = new System.Windows.Forms.TreeView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabPageFilterSettings = new System.Windows.Forms.TabPage();
            this.txtFilterName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnDown = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dgvFilterSettings = new System.Windows.Forms.DataGridView();
            this.ColName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColIdentifier = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDirection = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColFiltertype = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Controller = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnUp = new System.Windows.Forms.Button();
            this.tabFilterSettings = new System.Windows.Forms.TabControl();
            this.panel1.SuspendLayout();
            this.tabPageFilterSettings.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFilterSettings)).BeginInit();
            this.tabFilterSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnHelp
            // 
            this.btnHelp.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.OnbtnHelpClick);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.OnbtnCancelClick);
            // 
            // btnApply
            // 
            this.btnApply.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.OnbtnApplyClick);
            // 
            // btnOk
            // 
            this.btnOk.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.OnbtnOkClick);
            // 
            // treeFilterView
            // 
            this.treeFilterView.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.treeFilterView.AllowDrop = true;
            resources.ApplyResources(this.treeFilterView, "treeFilterView");
            this.treeFilterView.Name = "treeFilterView";
            this.treeFilterView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnTreeViewCANMessagesItemDrag);
            // 
            // panel1
            // 
            this.panel1.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.treeFilterView);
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
            this.txtFilterName.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.txtFilterName, "txtFilterName");
            this.txtFilterName.Name = "txtFilterName";
            this.txtFilterName.TextChanged += new System.EventHandler(this.OntxtFilterNameTextChanged);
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
            this.groupBox3.Controls.Add(this.btnDown);
            this.groupBox3.Controls.Add(this.panel2);
            this.groupBox3.Controls.Add(this.btnUp);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // btnDelete
            // 
            this.btnDelete.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.OnbtnDeleteClick);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnDown
            // 
            this.btnDown.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.Name = "btnDown";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.OnbtnDownClick);
            // 
            // panel2
            // 
            this.panel2.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.dgvFilterSettings);
            this.panel2.Name = "panel2";
            // 
            // dgvFilterSettings
            // 
            this.dgvFilterSettings.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.dgvFilterSettings.AllowDrop = true;
            this.dgvFilterSettings.AllowUserToResizeRows = false;
            this.dgvFilterSettings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvFilterSettings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColName,
            this.ColIdentifier,
            this.ColType,
            this.ColDirection,
            this.ColFiltertype,
            this.Controller});
            resources.ApplyResources(this.dgvFilterSettings, "dgvFilterSettings");
            this.dgvFilterSettings.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvFilterSettings.Name = "dgvFilterSettings";
            this.dgvFilterSettings.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvFilterSettings.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.OndgvFilterSettingsRowEnter);
            this.dgvFilterSettings.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnDgvFilterSettingsCellEndEdit);
            this.dgvFilterSettings.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnDgvFilterSettingsCellClick);
            this.dgvFilterSettings.DragEnter += new System.Windows.Forms.DragEventHandler(this.OndgvFilterSettingsDragEnter);
            this.dgvFilterSettings.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.OndgvFilterSettingsEditingControlShowing);
            this.dgvFilterSettings.SelectionChanged += new System.EventHandler(this.OndgvFilterSettingsSelectionChanged);
            this.dgvFilterSettings.DragDrop += new System.Windows.Forms.DragEventHandler(this.OndgvFilterSettingsDragDrop);
            // 
            // ColName
            // 
            resources.ApplyResources(this.ColName, "ColName");
            this.ColName.Name = "ColName";
            this.ColName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // ColIdentifier
            // 
            resources.ApplyResources(this.ColIdentifier, "ColIdentifier");
            this.ColIdentifier.Name = "ColIdentifier";
            this.ColIdentifier.ReadOnly = true;
            // 
            // ColType
            // 
            resources.ApplyResources(this.ColType, "ColType");
            this.ColType.Name = "ColType";
            this.ColType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // ColDirection
            // 
            resources.ApplyResources(this.ColDirection, "ColDirection");
            this.ColDirection.Items.AddRange(new object[] {
            "RX",
            "TX",
            "RX/TX"});
            this.ColDirection.Name = "ColDirection";
            this.ColDirection.ReadOnly = true;
            this.ColDirection.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColDirection.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ColFiltertype
            // 
            resources.ApplyResources(this.ColFiltertype, "ColFiltertype");
            this.ColFiltertype.Items.AddRange(new object[] {
            "Pass",
            "Block"});
            this.ColFiltertype.Name = "ColFiltertype";
            this.ColFiltertype.ReadOnly = true;
            this.ColFiltertype.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // Controller
            // 
            this.Controller.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Controller, "Controller");
            this.Controller.Name = "Controller";
            this.Controller.ReadOnly = true;
            // 
            // btnUp
            // 
            this.btnUp.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.Name = "btnUp";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.OnbtnUpClick);
            // 
            // tabFilterSettings
            // 
            this.tabFilterSettings.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.tabFilterSettings, "tabFilterSettings");
            this.tabFilterSettings.Controls.Add(this.tabPageFilterSettings);
            this.tabFilterSettings.Name = "tabFilterSettings";
            this.tabFilterSettings.SelectedIndex = 0;
            // 
            // FilterSettingDialog
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tabFilterSettings);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterSettingDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Load += new System.EventHandler(this.OnCreateBusMonFilterLoad);
            this.panel1.ResumeLayout(false);
            this.tabPageFilterSettings.ResumeLayout(false);
            this.tabPageFilterSettings.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFilterSettings)).EndInit();
            this.tabFilterSettings.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.TreeView treeFilterView;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabPage tabPageFilterSettings;
        private System.Windows.Forms.TextBox txtFilterName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.DataGridView dgvFilterSettings;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColIdentifier;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColType;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColDirection;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColFiltertype;
        private System.Windows.Forms.DataGridViewTextBoxColumn Controller;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.TabControl tabFilterSettings;
        private System.Windows.Forms.Button btnDelete;

    }
}
