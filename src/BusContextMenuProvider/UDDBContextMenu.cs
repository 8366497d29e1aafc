/*
 * Builds the context menu for a communication matrix: it can toggle activation, delete the matrix,
 * export it to XML, update it and add a message through the wizard. Assigning Tag stores the
 * matrix, clears the items and recreates them through InitializeComponent. InitMenuItems then
 * wires the handlers and decides whether activation is offered, based on the parent controller's
 * active matrix. The export, add-message and update items have no state logic. Export errors are
 * caught and reported.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    public  class UDDBContextMenu : ContextMenuStrip, IContextMenuStrip
    {
        /// <summary>
        /// Settings for the export SaveFileDialog.
        /// </summary>
        private const string SaveXmlFilter = "Xml Files (*.xml)|*.xml";
        private const string SaveXmlExt = "xml";
        private const string SaveXmlDialogTitle = "Save XML File";

        private IBnCommunicationMatrix m_database;
        private IContainer components;
        private ToolStripMenuItem toolStripActivateDatabase;
        private ToolStripMenuItem toolStripExportDatabase;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripMenuItem toolStripAddMessage;
        private ToolStripMenuItem toolStripDeleteDatabase;
        private ToolStripMenuItem toolStripUpdateDatabase;


        public UDDBContextMenu(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        void InitMenuItems()
        {
            toolStripActivateDatabase.Click += new EventHandler(OnActivateDatabaseClick);
            toolStripDeleteDatabase.Click += new EventHandler(OnDeleteDatabaseClick);
            toolStripExportDatabase.Click += new EventHandler(OnExportDatabaseClick);
            toolStripAddMessage.Click += new EventHandler(OnAddMessageClick);
            toolStripUpdateDatabase.Click += new EventHandler(OnUpdateDatabaseClick);
            // Activation starts disabled and unchecked, and stays that way unless every condition
            // below holds.
            toolStripActivateDatabase.Enabled = false;
            toolStripActivateDatabase.Checked = false;
            IBnController controller = m_database.Parent as IBnController;
            if (controller != null && controller.ActiveCommunicationMatrix != null)
            {
                // The controller's active matrix must itself be active and share this matrix's
                // VariationValue. For example, an active matrix with variation 2 allows activation
                // only for matrices with variation 2, and only if CanActivateDatabase also agrees.
                if(controller.ActiveCommunicationMatrix.Active && controller.ActiveCommunicationMatrix.VariationValue == m_database.VariationValue)
                    if (ConfigurationHelper.CanActivateDatabase(m_database))
                    {
                        toolStripActivateDatabase.Enabled = true;
                        toolStripActivateDatabase.Checked = m_database.Active;
                    }
            }
            // Update is blocked only while activation is shown checked, so a matrix whose
            // activation item is disabled can always be updated.
            toolStripUpdateDatabase.Enabled = !toolStripActivateDatabase.Checked;
        }

        private void OnActivateDatabaseClick(object sender, EventArgs e)
        {
            if (m_database != null)
            {
                // An unchecked item sets Active to true and a checked item sets it to false.
                if (!toolStripActivateDatabase.Checked)
                {
                    m_database.Active = true;
                }
                else
                {
                    m_database.Active = false;
                }
            }
        }

        void OnDeleteDatabaseClick(object sender, EventArgs e)
        {
            if (m_database != null)
            {
                ((IDeletable)m_database).Delete();
            }
        }

        void OnExportDatabaseClick(object sender, EventArgs e)
        {
            try
            {
                if (m_database != null)
                {
                    using SaveFileDialog exportDlg = new SaveFileDialog();
                    exportDlg.Title = SaveXmlDialogTitle;
                    exportDlg.Filter = SaveXmlFilter;
                    exportDlg.DefaultExt = SaveXmlExt;
                    exportDlg.RestoreDirectory = true;
                    // DefaultExt adds ".xml" when the user types a name without an extension.
                    exportDlg.SupportMultiDottedExtensions = false;
                    if (exportDlg.ShowDialog() == DialogResult.OK)
                    {
                        m_database.ExportDatabase(exportDlg.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while showing the dialog or exporting is logged with its stack trace
                // and shown as an unexpected error.
                ErrorHandler.SetStackTraceMessage("Error....:Error exporting database to XML " + ex.Message + ex.StackTrace);
                ErrorHandler.ShowError(Convert.ToInt32(CommonError.UNEXPECTED_ERROR), DialogFormat.Small, ex.Message);
            }
        }

        void OnAddMessageClick(object sender, EventArgs e)
        {
            // When CanAddMessage refuses, an EUddbOffline error naming the matrix is shown instead
            // of the wizard.
            if (ConfigurationHelper.CanAddMessage(m_database))
            {
                using UDDBWizard uifWizard = new UDDBWizard(m_database);
                uifWizard.ShowDialog();
            }
            else
            {
                string[] strParams = { m_database.Name };
                ErrorHandler.ShowError((int)CommonError.EUddbOffline, DialogFormat.Small, strParams);
            }
        }

        void OnUpdateDatabaseClick(object sender, EventArgs e)
        {
            using UDDBWizard uifWizard = new UDDBWizard(m_database, WizardFlows.UpdateDatabase);
            uifWizard.ShowDialog();
        }
        #region IContextMenuStrip Members

        object IContextMenuStrip.Tag
        {
            get
            {
                return m_database;
            }
            set
            {
                m_database = value as IBnCommunicationMatrix;
                // InitMenuItems attaches handlers to the fresh items from InitializeComponent, so
                // handlers do not accumulate across assignments.
                this.Items.Clear();
                // Init the items of the context menu
                InitializeComponent();
                InitMenuItems();
            }
        }

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the components container when disposing from managed code, then the strip
            // itself.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UDDBContextMenu));
            this.toolStripActivateDatabase = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripExportDatabase = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripAddMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDeleteDatabase = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripUpdateDatabase = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // toolStripActivateDatabase
            // 
            this.toolStripActivateDatabase.Name = "toolStripActivateDatabase";
            resources.ApplyResources(this.toolStripActivateDatabase, "toolStripActivateDatabase");
            // 
            // toolStripExportDatabase
            // 
            this.toolStripExportDatabase.Name = "toolStripExportDatabase";
            resources.ApplyResources(this.toolStripExportDatabase, "toolStripExportDatabase");
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            resources.ApplyResources(this.toolStripSeparator, "toolStripSeparator");
            // 
            // toolStripAddMessage
            // 
            this.toolStripAddMessage.Name = "toolStripAddMessage";
            resources.ApplyResources(this.toolStripAddMessage, "toolStripAddMessage");
            // 
            // toolStripDeleteDatabase
            // 
            this.toolStripDeleteDatabase.Name = "toolStripDeleteDatabase";
            resources.ApplyResources(this.toolStripDeleteDatabase, "toolStripDeleteDatabase");
            // 
            // toolStripUpdateDatabase
            // 
            this.toolStripUpdateDatabase.Name = "toolStripUpdateDatabase";
            resources.ApplyResources(this.toolStripUpdateDatabase, "toolStripUpdateDatabase");
            // 
            // UDDBContextMenu
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripActivateDatabase,
            this.toolStripDeleteDatabase,
            this.toolStripExportDatabase,
            this.toolStripUpdateDatabase,
            this.toolStripSeparator,
            this.toolStripAddMessage});
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        #endregion
    }
}
