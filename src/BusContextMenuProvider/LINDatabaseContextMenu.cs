/*
 * Shows a context menu with one checkable item that activates the IBnCommunicationMatrix it is
 * bound to. The binding happens when Tag is set through IContextMenuStrip: the matrix is stored,
 * the items are rebuilt, and the item's enabled and checked state is set. Clicking the item marks
 * the matrix active, so Tag must be set before the menu is shown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    public class LINDatabaseContextMenu : ContextMenuStrip, IContextMenuStrip
    {
        #region Private Members
        /// <summary>
        /// Holds null when Tag was given an object that is not an IBnCommunicationMatrix.
        /// </summary>
        private IBnCommunicationMatrix m_Variation;
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ToolStripMenuItem toolStripActivateDatabase;

        protected override void Dispose(bool disposing)
        {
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
            this.toolStripActivateDatabase = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // toolStripActivateDatabase
            // 
            this.toolStripActivateDatabase.CheckOnClick = true;
            this.toolStripActivateDatabase.Name = "toolStripActivateDatabase";
            this.toolStripActivateDatabase.Size = new System.Drawing.Size(174, 22);
            this.toolStripActivateDatabase.Text = "Activate Database";
            this.toolStripActivateDatabase.Click += new System.EventHandler(this.OnMenuActivateDatabaseClick);
            // 
            // contextDatabase
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripActivateDatabase});
            this.Size = new System.Drawing.Size(175, 26);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The menu items are built only when Tag is set, not here.
        /// </summary>
        public LINDatabaseContextMenu (IContainer container):base()
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        private void OnMenuActivateDatabaseClick(object sender, EventArgs e)
        {
            // Without a bound matrix the click has no effect.
            if (m_Variation != null)
            {
                m_Variation.Active = true;
            }
        }

        private void InitMenuItems()
        {
            // ConfigurationHelper decides whether activation is allowed, and the check mark
            // mirrors the matrix's current Active flag.
            toolStripActivateDatabase.Enabled = ConfigurationHelper.CanActivateDatabase(m_Variation);
            toolStripActivateDatabase.Checked = m_Variation.Active;
        }

        #region IContextMenu Members

        /// <summary>
        /// Gets or sets the m_Variation (IBnCommunicationMatrix).
        /// </summary>
        /// <value>The m_Variation.</value>
        object IContextMenuStrip.Tag
        {
            get
            {
                return m_Variation;
            }
            set
            {
                m_Variation = value as IBnCommunicationMatrix;
                // Clearing first means a new Tag leaves one item instead of adding a duplicate,
                // since InitializeComponent creates and adds it again.
                Items.Clear();

                InitializeComponent();
                InitMenuItems();
            }
        }
        #endregion
    }
}
