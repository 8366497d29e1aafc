using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using torneTec.BusNavigator.BusConfigurationDocument;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    public partial class LINControllerContextMenu : ContextMenuStrip, IContextMenuStrip
    {
        private ToolStripMenuItem toolStripActivateAllFilters;
        private ToolStripMenuItem toolStripDeleteAllFilters;
        private ToolStripMenuItem toolStripAddFilter;
        private ToolStripSeparator toolStripSeperator;
        private ToolStripMenuItem toolStripShowAllMsgs;
        private ToolStripMenuItem toolStripShowTXMsgs;
        private ToolStripMenuItem toolStripShowRXMsgs;
        private ToolStripMenuItem toolStripAddUnfilteredMonitor;
        private ToolStripMenuItem toolStripAddUnfilteredLogger;
        private ToolStripSeparator toolStripSeparator;	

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControllerContextMenu));
            this.toolStripActivateAllFilters = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDeleteAllFilters = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAddFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeperator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripShowAllMsgs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripShowTXMsgs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripShowRXMsgs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAddUnfilteredMonitor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAddUnfilteredLogger = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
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
            // contextController
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripAddUnfilteredMonitor,
            this.toolStripAddUnfilteredLogger,
            this.toolStripAddFilter,
            this.toolStripSeparator,
            this.toolStripActivateAllFilters,
            this.toolStripDeleteAllFilters,
            this.toolStripSeperator,
            this.toolStripShowAllMsgs,
            this.toolStripShowTXMsgs,
            this.toolStripShowRXMsgs});
            this.Name = "contextController";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        #endregion


    }
}
