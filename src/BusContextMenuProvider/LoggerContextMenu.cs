/*
 * Context menu for one existing logging, offering start, remove, activate and edit. Assigning the
 * logging through IContextMenuStrip.Tag clears the items and rebuilds them with
 * InitializeComponent, which also attaches the click handlers. InitMenuItems then copies checked
 * and enabled states from the logging. Starting checks the log file: an existing read-only file is
 * used only if the user agrees and its read-only flag can be cleared. Activating requires a log
 * file path that points into an existing folder, has an acceptable file name and ends in .csv.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Internal;
using System.IO;
using System.Text.RegularExpressions;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    /// <summary>
    /// Logging ContextMenu as object (existing CAN logging).
    /// </summary>
    public class LoggerContextMenu : ContextMenuStrip, IContextMenuStrip
    {
        #region Private Members

        /// <summary>
        /// Set only by the Tag setter. A value that is not an IBnLogging leaves it null, and the
        /// start and activate handlers then do nothing.
        /// </summary>
        private IBnLogging m_Logging;

        #endregion

        /// <summary>
        /// Compared case-insensitively, so .CSV also passes.
        /// </summary>
        private const string m_CsvExt = ".csv";
        private const string STR_BACKSLASH = @"\";
        private const string STR_FULL_STOP = ".";
        /// <summary>
        /// Matches a name only if it contains none of / : * ? &lt; &gt; | or the double quote; an
        /// empty name also matches. Backslash needs no exclusion, because the name checked is the
        /// part after the last backslash.
        /// </summary>
        private Regex m_regex = new Regex(@"^([^/:*?<>|""]*)$", RegexOptions.Compiled);

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ToolStripMenuItem toolStripStartLogger;
        private ToolStripMenuItem toolStripStopLogger;
        private ToolStripMenuItem toolStripRemoveLogger;
        private ToolStripMenuItem toolStripActivateLogger;
        private ToolStripMenuItem toolStripEditLogger;

        #region Ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="LoggerContextMenu"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        public LoggerContextMenu (IContainer container)
        {
            // Registering with the container ties disposal to it; the items are built only when
            // Tag is set.
            if (container != null)
            {
                container.Add(this);
            }
        }

        #endregion

        #region Init ContextMenu
        /// <summary>
        /// Inits the menu controls.
        /// </summary>
        private void InitMenuItems()
        {
            // With no logging, the items keep their default states.
            if (m_Logging != null)
            {

                toolStripActivateLogger.Checked = m_Logging.Enabled;

                // Start is offered only for an enabled logging whose monitoring is supported. Edit
                // is disabled while the logging runs.
                toolStripStartLogger.Enabled = m_Logging.Enabled && ConfigurationHelper.IsMonitoringSupported(m_Logging as IBnMonitoringConfigurationProvider);
                toolStripStartLogger.Checked = m_Logging.IsLoggingRunning;

                toolStripEditLogger.Enabled = !m_Logging.IsLoggingRunning;
            }
        }



        /// <summary>
        /// CheckOnClick has already flipped Checked before Click is raised, so Checked holds the
        /// requested state. Stopping is applied at once. Starting is applied only if CanLoggerStart
        /// agrees; otherwise IsLoggingRunning stays unchanged.
        /// </summary>
        private void OnStartLoggerClick(object sender, EventArgs e)
        {
            if (null != m_Logging)
            {
                if (toolStripStartLogger.Checked)
                {
                    if (true == CanLoggerStart())
                    {
                        m_Logging.IsLoggingRunning = toolStripStartLogger.Checked;
                    }
                }
                else
                {
                    m_Logging.IsLoggingRunning = toolStripStartLogger.Checked;
                }
            }
        }

        /// <summary>
        /// A missing file or an existing writable file allows the start. For an existing read-only
        /// file the user is asked: Yes tries to clear the flag and the result of that attempt
        /// decides, while No refuses.
        /// </summary>
        private bool CanLoggerStart()
        {
            bool canStart = true;
            if (File.Exists(m_Logging.LogFilePath))
            {

                FileInfo fileDetails = new FileInfo(m_Logging.LogFilePath);

                if (IsFileReadOnly(fileDetails))
                {
                    if (DialogResultCode.Yes == ErrorHandler.ShowQuestion(Convert.ToInt32(CommonError.RemoveReadOnlyStaus), DialogFormat.YesNo, m_Logging.LogFilePath))
                    {
                        canStart = SetReadOnlyStatus(fileDetails, false);
                    }
                    else
                    {
                        canStart = false;
                    }
                }
            }
            return canStart;
        }

        /// <summary>
        /// Determines whether [is file read only] [the specified file details].
        /// </summary>
        /// <param name="fileDetails">The file details.</param>
        /// <returns>
        ///     <c>true</c> if [is file read only] [the specified file details]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsFileReadOnly(FileInfo fileDetails)
        {
            bool isFileReadOnly = false;
            if (fileDetails.IsReadOnly)
            {
                isFileReadOnly = true;
            }
            return isFileReadOnly;
        }

        /// <summary>
        /// Returns true only when both the path part and the extension pass. Example: for
        /// C:\logs\run.csv the last backslash is at 7 and the last dot at 11, so C:\logs must
        /// exist, run.csv must match the regex, and .csv passes. run.txt has no backslash, so only
        /// the extension is tested, and it fails. The path must be non-null.
        /// </summary>
        private bool ValidatFilePath(String logFilePath)
        {
            bool canStart = false;
            bool statusextension = true;
            bool pathExists = true;

            int lastindex = logFilePath.LastIndexOf(STR_BACKSLASH);
            int lastpointindex = logFilePath.LastIndexOf(STR_FULL_STOP);

            if (-1 < lastindex)
            {
                String directorypath = logFilePath.Substring(0, lastindex);
                if (!(Directory.Exists(directorypath)))
                {
                    pathExists = false;
                }

                String filePathEntered = logFilePath.Substring(lastindex+1);
                Match match = m_regex.Match(filePathEntered);
                if (!match.Success)
                { 
                    pathExists = false;
                }
            }

            // A dot after the last backslash is required, and the extension runs from that dot to
            // the end, so run.log.csv yields .csv while C:\a.b\run fails.
            if ((lastindex < lastpointindex) && (lastpointindex < logFilePath.Length))
            {
                String extreceived = logFilePath.Substring(lastpointindex);
                if (string.Compare(extreceived, m_CsvExt, true) != 0)
                {
                    statusextension = false;
                }
            }
            else
            {
                statusextension = false;
            }

            if (pathExists)
            {
                if (statusextension)
                {
                    canStart = true;
                }
            }

            return canStart;
        }

        #endregion

        /// <summary>
        /// Sets to current file status (ReadOnly , no-ReadOnly).
        /// </summary>
        /// <param name="fileDetails">The file details.</param>
        /// <param name="readOnlyStatus">if set to <c>true</c> [read only status].</param>
        /// <returns>
        ///     <c>true</c> if success; otherwise, <c>false</c>.
        /// </returns>
        private bool SetReadOnlyStatus(FileInfo fileDetails, bool readOnlyStatus)
        {
            // Any exception from changing the attribute is caught, reported with the logging's
            // name and the exception message, and turned into false.
            bool setReadOnlyStatus = true;

            try
            {
                fileDetails.IsReadOnly = readOnlyStatus;
            }
            catch (Exception exp)
            {
                ErrorHandler.ShowError(Convert.ToInt32(CommonError.RemoveReadOnlyFail), DialogFormat.Ok, (m_Logging as INameEditable).Name, exp.Message);
                setReadOnlyStatus = false;
            }

            return setReadOnlyStatus;
        }

        /// <summary>
        /// Deletion is delegated to the logging itself through IDeletable.
        /// </summary>
        private void OnRemoveLoggerClick(object sender, EventArgs e)
        {
            (m_Logging as IDeletable).Delete();
        }

        /// <summary>
        /// Checked already shows the new state. Turning on requires a valid path; on failure an
        /// error is shown and Enabled stays unchanged. Turning off is always applied.
        /// </summary>
        private void OnMenuActivateLoggerClick(object sender, EventArgs e)
        {
            if (null != m_Logging)
            {
                if (toolStripActivateLogger.Checked && (false == ValidatFilePath(m_Logging.LogFilePath)))
                {
                    ErrorHandler.ShowError(Convert.ToInt32(CommonError.FileNameOrPathIsInvalid), DialogFormat.Ok, (m_Logging as INameEditable).Name);
                }
                else
                {
               	    m_Logging.Enabled = toolStripActivateLogger.Checked;
                }
            }
        }

        private void OnEditLoggerClick(object sender, EventArgs e)
        {
            using CANLogging logging = new CANLogging(m_Logging);
            // Shown modally for editing; the dialog is disposed when the method returns.
            logging.ShowDialog();
        }

        #region IContextMenu Members

        /// <summary>
        /// Gets or sets the m_Logging (IBnLogging).
        /// </summary>
        /// <value>The m_Logging.</value>
        object IContextMenuStrip.Tag
        {
            get
            {
                return m_Logging;
            }
            set
            {
                // Items are cleared, not disposed. InitializeComponent then creates new ones with
                // their handlers before InitMenuItems reads the logging's state into them.
                m_Logging = value as IBnLogging;
                Items.Clear();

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoggerContextMenu));
            this.toolStripStartLogger = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripStopLogger = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripRemoveLogger = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripActivateLogger = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripEditLogger = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // toolStripStartLogger
            // 
            this.toolStripStartLogger.CheckOnClick = true;
            this.toolStripStartLogger.Name = "toolStripStartLogger";
            resources.ApplyResources(this.toolStripStartLogger, "toolStripStartLogger");
            this.toolStripStartLogger.Click += new System.EventHandler(this.OnStartLoggerClick);
            // 
            // toolStripStopLogger
            // 
            this.toolStripStopLogger.Name = "toolStripStopLogger";
            resources.ApplyResources(this.toolStripStopLogger, "toolStripStopLogger");
            // 
            // toolStripRemoveLogger
            // 
            this.toolStripRemoveLogger.Name = "toolStripRemoveLogger";
            resources.ApplyResources(this.toolStripRemoveLogger, "toolStripRemoveLogger");
            this.toolStripRemoveLogger.Click += new System.EventHandler(this.OnRemoveLoggerClick);
            // 
            // toolStripActivateLogger
            // 
            this.toolStripActivateLogger.CheckOnClick = true;
            this.toolStripActivateLogger.Name = "toolStripActivateLogger";
            resources.ApplyResources(this.toolStripActivateLogger, "toolStripActivateLogger");
            this.toolStripActivateLogger.Click += new System.EventHandler(this.OnMenuActivateLoggerClick);
            // 
            // toolStripEditLogger
            // 
            this.toolStripEditLogger.Name = "toolStripEditLogger";
            resources.ApplyResources(this.toolStripEditLogger, "toolStripEditLogger");
            this.toolStripEditLogger.Click += new System.EventHandler(this.OnEditLoggerClick);
            // 
            // LoggerContextMenu
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStartLogger,
            this.toolStripRemoveLogger,
            this.toolStripActivateLogger,
            this.toolStripEditLogger});
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        #endregion
    }
}
