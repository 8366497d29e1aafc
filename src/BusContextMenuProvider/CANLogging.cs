/*
 * Edits one IBnLogging object in a modal Windows Forms dialog. The constructor picks Add or Edit
 * mode from whether the logger already has a log file path. Init then copies the logger's values
 * into the controls and builds the title from the parent's type. On OK, ValidateForm checks the
 * name, then the file, then the duration, and stops at the first failure. Only when all three pass
 * does SetLoggingDetails copy the control values back into the logger. Validation can rewrite the
 * file and duration text boxes, so it must run before the write-back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Internal;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    public class CANLogging : Form
    {
        #region Const Members

        private const string DefaultFilePath = "Logging.csv";
        private const string SaveFileDialogTitle = "Specify Destination Filename";
        private const string Colon = " : ";
        private const string AddUnfilteredLogger = "Add Unfiltered {0} Logger";
        private const string AddLogger = "Add Logger";
        private const string EditLogger = "Edit Logger";
        /// <summary>
        /// Inclusive bounds used by IsDurationValid: 1 and 50400 both pass, while 0.5 or 50400.1
        /// fail.
        /// </summary>
        private const double DurationMaxVal = 50400;
        private const double DurationMinVal = 1;
        private const string DurationToolTipInfo = "Duration shall be in range of 1 to 50400.";
        private const string m_CsvExt = ".csv";
        private const string m_CSVFilterText = "CSV (Comma delimited) (*.csv)|*.csv";
        /// <summary>
        /// Only this separator is searched when splitting the file name from its folder, so text
        /// before the last backslash is not checked by the regex.
        /// </summary>
        private const string STR_BACKSLASH = @"\";

        #endregion
        #region Memebers
        private IBnLogging m_Logging;
        /// <summary>
        /// Starts as Add; the constructor switches to Edit when the logger arrives with a non-empty
        /// LogFilePath.
        /// </summary>
        private DialogMode m_dialogMode = DialogMode.Add;
        /// <summary>
        /// Matches any text, including empty text, that has none of the characters / : * ? &lt;
        /// &gt; | or a double quote; it is applied only to the part after the last backslash.
        /// </summary>
        private Regex m_csvNameRegEx = new Regex("^([^/:*?<>|\"]*)$", RegexOptions.Compiled);
        #endregion

        #region .Ctor

        /// <summary>
        /// Explicit Constructor
        /// </summary>
        /// <param name="logging">Logging object.</param>
        public CANLogging(IBnLogging logging)
        {
            // Mode depends only on the path: a logger that has a name but an empty path still
            // opens as Add.
            if (!string.IsNullOrEmpty(logging.LogFilePath))
            {
                m_dialogMode = DialogMode.Edit;
            }

            // Stored before the controls are built because Init, which reads it, runs right after.
            m_Logging = logging;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Must follow InitializeComponent, since Init writes into the controls created there.
            Init();
        }

        #endregion

        #region Helper Methods
        /// <summary>
        /// Sets the title of the dialog
        /// </summary>
        private void SetTitle()
        {
            // The parent's type picks one of three title branches; in Edit mode every branch uses
            // the logger's own name instead, for example "Log1 : Edit Logger".
            object parent = m_Logging.Parent;
            string connectableName = string.Empty;

            // Filtering Loggers
            if (parent is IBnMonitoringFilter)
            {
                // With a filter named F1 in Add mode, the title becomes "F1 : Add Logger".
                connectableName = (parent as IBnMonitoringFilter).Name;

                if (m_dialogMode == DialogMode.Add)
                    Text = connectableName + Colon + AddLogger;

                else if (m_dialogMode == DialogMode.Edit)
                    Text = (m_Logging as ILoggingInternal).Name + Colon + EditLogger;
            }
            // Unfiltered Loggers
            else if (parent is IBnBusConfiguration)
            {
                // The title here includes the logger's ProtocolType text inside the "Add
                // Unfiltered {0} Logger" pattern.
                connectableName = (parent as IBusConfigurationInternal).SystemName;

                if (m_dialogMode == DialogMode.Add)
                    Text = connectableName + Colon + string.Format(AddUnfilteredLogger, (m_Logging as ILoggingInternal).ProtocolType.ToString());

                else if (m_dialogMode == DialogMode.Edit)
                    Text = (m_Logging as ILoggingInternal).Name + Colon + EditLogger;
            }
            //Controller and Hardware Loggers
            else
            {
                // If the parent is neither a controller nor hardware, connectableName stays empty
                // and the title starts with " : ".
                if (parent is IBnController)
                {
                    connectableName = (parent as IBnController).Name;
                }
                else if (parent is IBnHardware)
                {
                    connectableName = (parent as IBnHardware).Name;
                }

                // Formatting with an empty string yields "Add Unfiltered  Logger", with two
                // spaces.
                if (m_dialogMode == DialogMode.Add)
                    Text = connectableName + Colon + string.Format(AddUnfilteredLogger, string.Empty);

                else if (m_dialogMode == DialogMode.Edit)
                    Text = (m_Logging as ILoggingInternal).Name + Colon + EditLogger;

            }
        }
        /// <summary>
        /// Intializes the Dialog members.
        /// </summary>
        private void Init()
        {
            txtLoggerName.Text = (m_Logging as ILoggingInternal).Name;

            txtLogFileName.Text = m_Logging.LogFilePath;

            // Written with invariant culture so that the invariant-culture parsing in
            // IsDurationValid and SetLoggingDetails reads it back the same way.
            txtDuration.Text = m_Logging.Duration.ToString(CultureInfo.InvariantCulture);

            chkBoxActiveLogging.Checked = m_Logging.Enabled;

            // If this changes the box from its designer default, CheckedChanged fires, so
            // txtDuration.Enabled is already in step when the dialog opens.
            chkBoxContinuousLogging.Checked = m_Logging.ContinousLogging;

            // The two radio buttons share a container, so checking one unchecks the other.
            if (m_Logging.OverwriteEnabled)
            {
                rdbtnOverwrite.Checked = true;
            }
            else
            {
                rdbtnAppend.Checked = true;
            }

            //Set the title
            SetTitle();
        }
        /// <summary>
        /// Sets the Logging details in the 
        /// Logging Configuration object
        /// </summary>
        private void SetLoggingDetails()
        {
            // Duration is written only for timed logging, so with continuous logging the logger
            // keeps its earlier Duration.
            if (!chkBoxContinuousLogging.Checked)
            {
                m_Logging.Duration = Convert.ToDouble(txtDuration.Text, CultureInfo.InvariantCulture);
            }

            //set Logging Name
            (m_Logging as ILoggingInternal).Name = txtLoggerName.Text.Trim();

            // By this point IsLogFileValid has replaced the box text with the resolved path, for
            // example "trace" becomes "<current dir>\trace.csv".
            m_Logging.LogFilePath = txtLogFileName.Text;

            m_Logging.ContinousLogging = chkBoxContinuousLogging.Checked;

            m_Logging.Enabled = chkBoxActiveLogging.Checked;

            // Append is stored as OverwriteEnabled = false, because the two radio buttons are
            // exclusive.
            m_Logging.OverwriteEnabled = rdbtnOverwrite.Checked;

        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Save Button Clicked Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnbtnSaveClick(object sender, EventArgs e)
        {
            using SaveFileDialog objSaveFileDlg = new SaveFileDialog();
            objSaveFileDlg.Title = SaveFileDialogTitle;
            objSaveFileDlg.Filter = m_CSVFilterText;
            objSaveFileDlg.FilterIndex = 1;

            // Choosing an existing file asks for no confirmation; the Overwrite and Append buttons
            // decide what happens to its contents.
            objSaveFileDlg.OverwritePrompt = false;

            // Only the chosen name is taken; it is checked later, when OK is pressed.
            if (objSaveFileDlg.ShowDialog() != DialogResult.Cancel)
            {
                txtLogFileName.Text = objSaveFileDlg.FileName;

            }
        }

        /// <summary>
        /// OK Button Clicked Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnbtnOKClick(object sender, EventArgs e)
        {
            // Nothing reaches the logger unless every check passes; a failed check leaves the
            // dialog open with focus on the faulty field.
            if (ValidateForm())
            {
                SetLoggingDetails();

                if (m_dialogMode == DialogMode.Edit)
                {
                    // Only an edited logger is reported as updated; in Add mode the dialog just
                    // returns OK.
                    ConfigurationHelper.ConfigurationUpdated(m_Logging);
                }

                // Setting DialogResult on a modal form already ends ShowDialog; Close is called as
                // well.
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        /// <summary>
        /// Cancel Button Clicked Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnbtnCancelClick(object sender, EventArgs e)
        {
            // No control values are written to m_Logging, and btnCancel's designer DialogResult
            // also makes ShowDialog return Cancel.
            Close();
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Validates the form before pressing OK
        /// </summary>
        /// <returns></returns>
        private bool ValidateForm()
        {
            //validate the logger Name
            if (!IsLogNameValid())
            {
                // Each check shows its own error and sets focus, so only the first failing field
                // is reported.
                return false;
            }

            if (!IsLogFileValid())
            {
                return false;
            }

            if (!IsDurationValid())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates whether the entered Duration is valid or not.
        /// </summary>
        /// <returns></returns>
        private bool IsDurationValid()
        {
            bool bIsDurationValid = true;
  
            // Duration is checked only when continuous logging is off.
            if (!chkBoxContinuousLogging.Checked)
            {
                try
                {
                    // The starting value is overwritten by TryParse before the range test reads
                    // it.
                    double durationTime = 10;
                    // Fails on blank text, unparseable text, or a value outside 1..50400; for
                    // example "600" passes and "0" fails.
                    if ((string.IsNullOrEmpty(txtDuration.Text.Trim()))
                        || !double.TryParse(txtDuration.Text,
                        NumberStyles.Any, NumberFormatInfo.InvariantInfo, out durationTime)
                        || (durationTime < DurationMinVal || durationTime > DurationMaxVal))
                    {
                        // The logger's current name, not the edited text, is passed as the message
                        // argument.
                        ErrorHandler.ShowError(1109, DialogFormat.OK,
                           new string[] { (m_Logging as ILoggingInternal).Name });
                        txtDuration.Focus();
                        bIsDurationValid = false;
                    }
                }
                catch
                {
                    // Any exception fails the check, without a message, and returns focus to the
                    // duration box.
                    txtDuration.Focus();
                    return false;
                }
            }
            else
            {
                // For continuous logging the box is reset to "10" for display; SetLoggingDetails
                // does not copy it into Duration in this case.
                txtDuration.Text = System.Convert.ToString(10, NumberFormatInfo.InvariantInfo);
            }
            return bIsDurationValid;
        }

        /// <summary>
        /// Validate Logging Configuration file Name
        /// </summary>
        /// <returns></returns>
        private bool IsLogNameValid()
        {
            bool bIsLogNameValid = true;
            //
            //This should be a valid and unique name
            //
            if ((ConfigurationHelper.ValidateName(txtLoggerName.Text.Trim()) != NameValidationType.Valid) ||
                (!ConfigurationHelper.IsLoggerNameUnique(txtLoggerName.Text.Trim(), m_Logging)))
            {
                ErrorHandler.ShowError(1149, DialogFormat.OK, null);
                txtLoggerName.Focus();
                bIsLogNameValid = false;
            }

            return bIsLogNameValid;
        }

        /// <summary>
        /// Validate Logging Configuration file
        /// </summary>
        /// <returns></returns>
        private bool IsLogFileValid()
        {
            bool bIsLogFileValid = true;
            //
            //This should not be empty
            //
            string szLoggingFileName = txtLogFileName.Text.Trim();
            // Blank or whitespace-only text fails at once.
            if (string.IsNullOrEmpty(szLoggingFileName))
            {
                bIsLogFileValid = false;
            }
            else
            {
                //Validating specified file name
                int nLastindexSlash = szLoggingFileName.LastIndexOf(STR_BACKSLASH);
                // The regex runs only on names that contain a backslash; a bare name such as
                // "trace" goes straight to the path checks.
                if (nLastindexSlash > -1)
                {
                    string szFileNameString = szLoggingFileName.Substring(nLastindexSlash + 1);
                    if (bIsLogFileValid && !m_csvNameRegEx.IsMatch(szFileNameString))
                    {
                        bIsLogFileValid = false;
                    }
                }
                //This must have a valid Path
                if (bIsLogFileValid)
                {
                    // A bare file name has no directory part, so it is placed under the process's
                    // current directory.
                    if (string.Empty == Path.GetDirectoryName(szLoggingFileName))
                    {
                        // Can save to working dir (~ can use current dir), set path accordingly
                        if (!Path.IsPathRooted(szLoggingFileName))
                        {
                            szLoggingFileName = Path.Combine(Environment.CurrentDirectory, szLoggingFileName);
                        }
                    }

                    // Existence is tested before any extension is added: a new "trace" becomes
                    // "trace.csv", while an existing file named "trace" fails the extension test
                    // below.
                    if (!File.Exists(szLoggingFileName))
                    {
                        if (!Path.HasExtension(szLoggingFileName))
                        {
                            szLoggingFileName += m_CsvExt;
                        }
                    }
                    else
                    {
                        // Existing file must have the CSV extension.
                        string szExtensionText = Path.GetExtension(szLoggingFileName);
                        // For an existing file the ".csv" comparison ignores case, so "LOG.CSV"
                        // passes and "log.txt" fails; a new "log.txt" keeps its extension and
                        // passes.
                        if (!string.Equals(szExtensionText, m_CsvExt, StringComparison.CurrentCultureIgnoreCase))
                        {
                            bIsLogFileValid = false;
                        }
                    }
                }
                //Validating maximum path
                if (bIsLogFileValid)
                {
                    // The resolved path must be shorter than 260 characters and its folder must
                    // already exist; no folder is created.
                    if (szLoggingFileName.Length >= 260 || !Directory.Exists(Path.GetDirectoryName(szLoggingFileName)))
                    {
                        bIsLogFileValid = false;
                    }
                }

            }
            if (!bIsLogFileValid)
            {
                ErrorHandler.ShowError(1106, DialogFormat.OK, null);
                txtLogFileName.Focus();
            }
            else
            {
                // This receives the text as typed, before the box is replaced with the resolved
                // path, together with whether logging is inactive.
                ConfigurationHelper.IsLogFileRegistered(m_Logging, txtLogFileName.Text, !(chkBoxActiveLogging.Checked));
                txtLogFileName.Text = szLoggingFileName.Trim();
            }

            return bIsLogFileValid;
        }
        /// <summary>
        /// Continuous Logging Selection Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnchkBoxContinuousLoggingCheckedChanged(object sender, EventArgs e)
        {
            // Greys out the duration box while continuous logging is on, matching the validation
            // that skips it then.
            txtDuration.Enabled = !chkBoxContinuousLogging.Checked;
        }

        /// <summary>
        /// Help Button Click Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHelpBtnClick(object sender, EventArgs e)
        {
            // Opens help using this window's handle and the context-menu help id.
            ErrorHandler.ShowHelp((int)this.Handle, Convert.ToInt32(CommonHelpID.NAVIGATOR_CONTEXT_MENU));
        }
        /// <summary>
        /// Duration TextBox mouse hover Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OntxtDurationMouseHover(object sender, EventArgs e)
        {
            // Each hover replaces the designer's resource tooltip with the fixed range text.
            toolTipLogging.SetToolTip(txtDuration, DurationToolTipInfo);
        }
        #endregion Event Handlers

        #region Code Generated by the Form Designer
        private IContainer components;

        #region Windows Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip, so disposing it releases the tooltip as well.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code
        private RadioButton rdbtnAppend;
        private RadioButton rdbtnOverwrite;
        private Label lblSeconds;
        private CheckBox chkBoxActiveLogging;
        private Label lblDuration;
        private NumericTextBox txtDuration;
        private CheckBox chkBoxContinuousLogging;
        private Button btnSave;
        private TextBox txtLogFileName;
        private Label lblLogFile;
        private Button btnOK;
        private Button btnCancel;
        private Button btnHelp;
        private ToolTip toolTipLogging;
        private Label lblLoggerName;
        private TextBox txtLoggerName;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CANLogging));
            this.rdbtnAppend = new System.Windows.Forms.RadioButton();
            this.rdbtnOverwrite = new System.Windows.Forms.RadioButton();
            this.lblSeconds = new System.Windows.Forms.Label();
            this.chkBoxActiveLogging = new System.Windows.Forms.CheckBox();
            this.lblDuration = new System.Windows.Forms.Label();
            this.chkBoxContinuousLogging = new System.Windows.Forms.CheckBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.txtLogFileName = new System.Windows.Forms.TextBox();
            this.lblLogFile = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.toolTipLogging = new System.Windows.Forms.ToolTip(this.components);
            this.txtDuration = new torneTec.BusNavigator.BusConfigurationDocument.NumericTextBox();
            this.lblLoggerName = new System.Windows.Forms.Label();
            this.txtLoggerName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // rdbtnAppend
            // 
            resources.ApplyResources(this.rdbtnAppend, "rdbtnAppend");
            this.rdbtnAppend.Name = "rdbtnAppend";
            this.rdbtnAppend.UseVisualStyleBackColor = true;
            // 
            // rdbtnOverwrite
            // 
            resources.ApplyResources(this.rdbtnOverwrite, "rdbtnOverwrite");
            this.rdbtnOverwrite.Checked = true;
            this.rdbtnOverwrite.Name = "rdbtnOverwrite";
            this.rdbtnOverwrite.TabStop = true;
            this.rdbtnOverwrite.UseVisualStyleBackColor = true;
            // 
            // lblSeconds
            // 
            this.lblSeconds.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.lblSeconds, "lblSeconds");
            this.lblSeconds.Name = "lblSeconds";
            // 
            // chkBoxActiveLogging
            // 
            resources.ApplyResources(this.chkBoxActiveLogging, "chkBoxActiveLogging");
            this.chkBoxActiveLogging.Name = "chkBoxActiveLogging";
            this.chkBoxActiveLogging.UseVisualStyleBackColor = true;
            // 
            // lblDuration
            // 
            resources.ApplyResources(this.lblDuration, "lblDuration");
            this.lblDuration.Name = "lblDuration";
            // 
            // chkBoxContinuousLogging
            // 
            resources.ApplyResources(this.chkBoxContinuousLogging, "chkBoxContinuousLogging");
            this.chkBoxContinuousLogging.Name = "chkBoxContinuousLogging";
            this.chkBoxContinuousLogging.UseVisualStyleBackColor = true;
            this.chkBoxContinuousLogging.CheckedChanged += new System.EventHandler(this.OnchkBoxContinuousLoggingCheckedChanged);
            // 
            // btnSave
            // 
            this.btnSave.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.OnbtnSaveClick);
            // 
            // txtLogFileName
            // 
            this.txtLogFileName.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.txtLogFileName, "txtLogFileName");
            this.txtLogFileName.Name = "txtLogFileName";
            // 
            // lblLogFile
            // 
            resources.ApplyResources(this.lblLogFile, "lblLogFile");
            this.lblLogFile.Name = "lblLogFile";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.OnbtnOKClick);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.OnbtnCancelClick);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.OnHelpBtnClick);
            // 
            // txtDuration
            // 
            this.txtDuration.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.txtDuration.AllowDecimal = true;
            resources.ApplyResources(this.txtDuration, "txtDuration");
            this.txtDuration.Name = "txtDuration";
            // 
            // toolTipLogging
            // 
            this.toolTipLogging.SetToolTip(this.txtDuration, resources.GetString("txtDuration.ToolTip"));
            this.txtDuration.MouseHover += new System.EventHandler(this.OntxtDurationMouseHover);
            // 
            // lblLoggerName
            // 
            resources.ApplyResources(this.lblLoggerName, "lblLoggerName");
            this.lblLoggerName.Name = "lblLoggerName";
            // 
            // txtLoggerName
            // 
            resources.ApplyResources(this.txtLoggerName, "txtLoggerName");
            this.txtLoggerName.Name = "txtLoggerName";
            // 
            // CANLogging
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.txtLoggerName);
            this.Controls.Add(this.lblLoggerName);
            this.Controls.Add(this.txtDuration);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.rdbtnAppend);
            this.Controls.Add(this.rdbtnOverwrite);
            this.Controls.Add(this.lblSeconds);
            this.Controls.Add(this.chkBoxActiveLogging);
            this.Controls.Add(this.lblDuration);
            this.Controls.Add(this.chkBoxContinuousLogging);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtLogFileName);
            this.Controls.Add(this.lblLogFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CANLogging";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
    }
}
