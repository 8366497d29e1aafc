/*
 * Provides a modal dialog that adds or edits one replay. The constructor chooses Add or Edit mode
 * from whether the replay already has a file path, and InitForm copies the replay's name, file,
 * repeat settings and flags into the controls. OK runs ValidateForm, and only if it passes does
 * SetReplaySettings write the controls back to the replay. The repeat radio buttons write
 * RepeatType to the replay as soon as they change, so OnFormClosed restores the type captured at
 * construction unless DialogResult is OK. In Edit mode the replay's IsEditing flag is raised in
 * the constructor and lowered either after saving or on any other close.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;
using System.IO;
using System.Globalization;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Internal;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    public class ReplayDialog : System.Windows.Forms.Form
    {
        #region constants
        /// <summary>
        /// OpenFileDialog appends this extension when the typed file name has none.
        /// </summary>
        private const string OpenDialogDefaultExt = "csv";
        /// <summary>
        /// Holds display text and pattern pairs for OpenFileDialog.Filter; the three extensions are
        /// the same ones GetLogFile and ValidateForm accept.
        /// </summary>
        private const string ReplayFilterExt = "Log files (*.csv)|*.csv|Log files (*.asc)|*.asc|MAT files (*.mat)|*.mat";
        private const string OpenDialogTitle = "Select log/mat file";
        private const string CsvFileExt = ".csv";
        private const string AscFileExt = ".asc";
        private const string MatFileExt = ".mat";
        /// <summary>
        /// Placed between a name and AddReplay or EditReplay in SetFormTitle, giving a caption such
        /// as "Ctrl1 : Add Replay".
        /// </summary>
        private const string Colon = " : ";
        private const string AddReplay = "Add Replay";
        private const string EditReplay = "Edit Replay";  
        /// <summary>
        /// Shown on hover in place of the resource tooltip; the bounds match the checks in
        /// ValidateForm (above zero, within Int32 or double).
        /// </summary>
        private const string PassesToolTipInfo = "Number of passes range shall be 0 < passes < 2147483647.";
        private const string IntervalToolTipInfo = "Interval range shall be 0 < interval < 1.79769313486232e308.";
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox generalSettingsGrpBox;
        private System.Windows.Forms.GroupBox repeatGrpBox;
        private System.Windows.Forms.RadioButton rdbtnInterval;
        private System.Windows.Forms.RadioButton rdbtnPasses;
        private System.Windows.Forms.RadioButton rdbtnAutoRepeat;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtLogFile;
        private System.Windows.Forms.Button btnLogFile;
        private System.Windows.Forms.Label lblseconds;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.CheckBox chkActivate;
        private System.Windows.Forms.CheckBox chkBoxStartMonitoringOnRplyStart;
        private System.Windows.Forms.ToolTip toolTipPassesInterval;
        private torneTec.BusNavigator.BusConfigurationDocument.NumericTextBox txtPasses;
        private torneTec.BusNavigator.BusConfigurationDocument.NumericTextBox txtInterval;
        private System.Windows.Forms.TextBox txtReplayName;
        private System.Windows.Forms.Label lblReplayName;

        /// <summary>
        /// Stays Add unless the constructor finds a file path already set on the replay.
        /// </summary>
        private torneTec.BusNavigator.BusConfigurationDocument.DialogMode m_dialogMode = DialogMode.Add;
        private IBnReplay m_ReplaySettings = null;
        private bool m_bIsReplaySettingsModified = false;
        /// <summary>
        /// Holds RepeatType as it was on construction, before any radio handler could change it;
        /// OnFormClosed puts it back when the dialog ends without OK.
        /// </summary>
        private RepeatType m_InitialRepeatType;
        #endregion constants
     
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // components holds the tooltip, so disposing it releases the tooltip together with
                // the form.
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReplayDialog));
            this.generalSettingsGrpBox = new System.Windows.Forms.GroupBox();
            this.chkBoxStartMonitoringOnRplyStart = new System.Windows.Forms.CheckBox();
            this.chkActivate = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtLogFile = new System.Windows.Forms.TextBox();
            this.btnLogFile = new System.Windows.Forms.Button();
            this.repeatGrpBox = new System.Windows.Forms.GroupBox();
            this.txtInterval = new torneTec.BusNavigator.BusConfigurationDocument.NumericTextBox();
            this.txtPasses = new torneTec.BusNavigator.BusConfigurationDocument.NumericTextBox();
            this.lblseconds = new System.Windows.Forms.Label();
            this.rdbtnInterval = new System.Windows.Forms.RadioButton();
            this.rdbtnPasses = new System.Windows.Forms.RadioButton();
            this.rdbtnAutoRepeat = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.toolTipPassesInterval = new System.Windows.Forms.ToolTip(this.components);
            this.txtReplayName = new System.Windows.Forms.TextBox();
            this.lblReplayName = new System.Windows.Forms.Label();
            this.generalSettingsGrpBox.SuspendLayout();
            this.repeatGrpBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // generalSettingsGrpBox
            // 
            this.generalSettingsGrpBox.Controls.Add(this.chkBoxStartMonitoringOnRplyStart);
            this.generalSettingsGrpBox.Controls.Add(this.chkActivate);
            this.generalSettingsGrpBox.Controls.Add(this.label3);
            this.generalSettingsGrpBox.Controls.Add(this.txtLogFile);
            this.generalSettingsGrpBox.Controls.Add(this.btnLogFile);
            this.generalSettingsGrpBox.Controls.Add(this.repeatGrpBox);
            resources.ApplyResources(this.generalSettingsGrpBox, "generalSettingsGrpBox");
            this.generalSettingsGrpBox.Name = "generalSettingsGrpBox";
            this.generalSettingsGrpBox.TabStop = false;
            // 
            // chkBoxStartMonitoringOnRplyStart
            // 
            resources.ApplyResources(this.chkBoxStartMonitoringOnRplyStart, "chkBoxStartMonitoringOnRplyStart");
            this.chkBoxStartMonitoringOnRplyStart.Name = "chkBoxStartMonitoringOnRplyStart";
            this.chkBoxStartMonitoringOnRplyStart.UseVisualStyleBackColor = true;
            // 
            // chkActivate
            // 
            resources.ApplyResources(this.chkActivate, "chkActivate");
            this.chkActivate.Name = "chkActivate";
            this.chkActivate.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtLogFile
            // 
            resources.ApplyResources(this.txtLogFile, "txtLogFile");
            this.txtLogFile.Name = "txtLogFile";
            // 
            // btnLogFile
            // 
            resources.ApplyResources(this.btnLogFile, "btnLogFile");
            this.btnLogFile.Name = "btnLogFile";
            this.btnLogFile.UseVisualStyleBackColor = true;
            this.btnLogFile.Click += new System.EventHandler(this.OnLogFileClick);
            // 
            // repeatGrpBox
            // 
            this.repeatGrpBox.Controls.Add(this.txtInterval);
            this.repeatGrpBox.Controls.Add(this.txtPasses);
            this.repeatGrpBox.Controls.Add(this.lblseconds);
            this.repeatGrpBox.Controls.Add(this.rdbtnInterval);
            this.repeatGrpBox.Controls.Add(this.rdbtnPasses);
            this.repeatGrpBox.Controls.Add(this.rdbtnAutoRepeat);
            resources.ApplyResources(this.repeatGrpBox, "repeatGrpBox");
            this.repeatGrpBox.Name = "repeatGrpBox";
            this.repeatGrpBox.TabStop = false;            
            // 
            // txtInterval
            // 
            this.txtInterval.AllowDecimal = true;
            resources.ApplyResources(this.txtInterval, "txtInterval");
            this.txtInterval.Name = "txtInterval";
            this.toolTipPassesInterval.SetToolTip(this.txtInterval, resources.GetString("txtInterval.ToolTip"));
            this.txtInterval.MouseHover += new System.EventHandler(this.OntxtIntervalMouseHover);
            // 
            // txtPasses
            // 
            this.txtPasses.AllowDecimal = false;
            resources.ApplyResources(this.txtPasses, "txtPasses");
            this.txtPasses.Name = "txtPasses";
            this.toolTipPassesInterval.SetToolTip(this.txtPasses, resources.GetString("txtPasses.ToolTip"));
            this.txtPasses.MouseHover += new System.EventHandler(this.OntxtPassesMouseHover);
            // 
            // lblseconds
            // 
            resources.ApplyResources(this.lblseconds, "lblseconds");
            this.lblseconds.Name = "lblseconds";
            // 
            // rdbtnInterval
            // 
            resources.ApplyResources(this.rdbtnInterval, "rdbtnInterval");
            this.rdbtnInterval.Name = "rdbtnInterval";
            this.rdbtnInterval.TabStop = true;
            this.rdbtnInterval.UseVisualStyleBackColor = true;
            this.rdbtnInterval.CheckedChanged += new System.EventHandler(this.OnRdbtnIntervalCheckedChanged);
            // 
            // rdbtnPasses
            // 
            resources.ApplyResources(this.rdbtnPasses, "rdbtnPasses");
            this.rdbtnPasses.Name = "rdbtnPasses";
            this.rdbtnPasses.TabStop = true;
            this.rdbtnPasses.UseVisualStyleBackColor = true;
            this.rdbtnPasses.CheckedChanged += new System.EventHandler(this.OnRdbtnPassesCheckedChanged);
            // 
            // rdbtnAutoRepeat
            // 
            resources.ApplyResources(this.rdbtnAutoRepeat, "rdbtnAutoRepeat");
            this.rdbtnAutoRepeat.Checked = true;
            this.rdbtnAutoRepeat.Name = "rdbtnAutoRepeat";
            this.rdbtnAutoRepeat.TabStop = true;
            this.rdbtnAutoRepeat.UseVisualStyleBackColor = true;
            this.rdbtnAutoRepeat.CheckedChanged += new System.EventHandler(this.OnRdbtnAutoRepeatCheckedChanged);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.OnOKClick);
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.OnApplyClick);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.OnBtnHelpClick);
            // 
            // txtReplayName
            // 
            resources.ApplyResources(this.txtReplayName, "txtReplayName");
            this.txtReplayName.Name = "txtReplayName";
            // 
            // lblReplayName
            // 
            resources.ApplyResources(this.lblReplayName, "lblReplayName");
            this.lblReplayName.Name = "lblReplayName";
            // 
            // ReplayDialog
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lblReplayName);
            this.Controls.Add(this.txtReplayName);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.generalSettingsGrpBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReplayDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            
            this.generalSettingsGrpBox.ResumeLayout(false);
            this.generalSettingsGrpBox.PerformLayout();
            this.repeatGrpBox.ResumeLayout(false);
            this.repeatGrpBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public ReplayDialog( IBnReplay replaySettings )
        {
            // A null replay throws before any field or control is touched.
            if( replaySettings == null ) 
                throw new ArgumentNullException();
            // We have an empty file path for Replay, assuming we are adding new Replay, else we are editing replay.
            if( !String.IsNullOrEmpty( replaySettings.FilePath ) )
            {
                // IsEditing stays raised until SetReplaySettings finishes or the dialog closes
                // with a result other than OK.
                m_dialogMode = DialogMode.Edit;
                ( replaySettings as IReplayInternal ).IsEditing = true;
            }

            m_ReplaySettings = replaySettings;
            // Captured before InitForm runs, because InitForm checks a radio button whose handler
            // writes RepeatType on the replay.
            m_InitialRepeatType = replaySettings.RepeatType;

            // The controls must exist before InitForm fills them.
            InitializeComponent();
            InitForm();
        }       

        /// <summary>
        /// Initialize the Form
        /// </summary>
        private void InitForm()
        {
            // set the caption of the dialog
            SetFormTitle();

            // If the configuration is not online , disable the Activate check box
            chkActivate.Enabled = IsConfigurationOnline();
            
            // initialize replay name,path,passes and interval
            txtReplayName.Text = (m_ReplaySettings as IReplayInternal).Name;

            // In Add mode the path is null or empty, so the box starts empty.
            txtLogFile.Text = m_ReplaySettings.FilePath;

            // set check states
            chkActivate.Checked = m_ReplaySettings.Active;
            // Checking Interval or Passes raises its CheckedChanged handler, which enables the
            // matching text box and disables the other; only the chosen box receives a value here.
            if( m_ReplaySettings.RepeatType == RepeatType.RepeatInterval )
            {
                rdbtnInterval.Checked = true;
                // Invariant formatting keeps the decimal point fixed, e.g. a Duration of 2.5 shows
                // as "2.5" even under a culture that uses a comma.
                txtInterval.Text = m_ReplaySettings.Duration.ToString( System.Globalization.NumberFormatInfo.InvariantInfo );
            }
            else if (m_ReplaySettings.RepeatType == RepeatType.RepeatPasses)
            {
                rdbtnPasses.Checked = true;
                txtPasses.Text = m_ReplaySettings.NumberOfPasses.ToString( System.Globalization.NumberFormatInfo.InvariantInfo );
            }
            else if (m_ReplaySettings.RepeatType == RepeatType.AutoRepeat)
            {
                // Auto-repeat is already checked in InitializeComponent before its handler is
                // attached, so checking it again raises no event; the boxes are therefore disabled
                // here directly.
                rdbtnAutoRepeat.Checked = true;

                txtInterval.Enabled = false;
                txtPasses.Enabled = false;

                // Both boxes get "1", so a value is already present if the user switches to passes
                // or interval.
                txtPasses.Text = Convert.ToString( 1, System.Globalization.NumberFormatInfo.InvariantInfo );
                txtInterval.Text = Convert.ToString( 1, System.Globalization.NumberFormatInfo.InvariantInfo );
            }            
  
            // When the static m_bCANSyncWithGlobalTime flag is set, the option is locked and
            // forced unchecked, so SetSettings then stores false.
            chkBoxStartMonitoringOnRplyStart.Enabled = !MonitoringAnimationNotifications.m_bCANSyncWithGlobalTime;
            if( !chkBoxStartMonitoringOnRplyStart.Enabled ) 
                chkBoxStartMonitoringOnRplyStart.Checked = false;
            else
                chkBoxStartMonitoringOnRplyStart.Checked = m_ReplaySettings.StartMonitoringOnReplay;
        }

        /// <summary>
        /// Reads IsOnline from the replay's bus configuration; a null configuration or one that is
        /// not an IBnBusConfigurationBase yields false, which disables the Activate box.
        /// </summary>
        private bool IsConfigurationOnline()
        {
            bool onlineMode = false;
            if (ConfigurationHelper.GetBusConfiguration(m_ReplaySettings) is IBnBusConfigurationBase)
            {
                onlineMode = (ConfigurationHelper.GetBusConfiguration(m_ReplaySettings) as IBnBusConfigurationBase).IsOnline;
            }

            return onlineMode;
        }

        /// <summary>
        /// Set the title of dialog
        /// </summary>
        private void SetFormTitle()
        {
            // set the caption of the dialog
            if (m_ReplaySettings.Parent is IBnController)
            {
                // set ReplaySettings caption as ControllerName + Space + Colon + Space + AddReplay.
                // This is the caption if new Replay is added.
                if (m_dialogMode == DialogMode.Add)
                    this.Text = ((IBnController)(m_ReplaySettings.Parent)).Name + Colon + AddReplay;
                else if (m_dialogMode == DialogMode.Edit)
                    this.Text = (m_ReplaySettings as IReplayInternal).Name + Colon + EditReplay;
            }
        }      

        #region event handlers
        /// <summary>
        /// OK click event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOKClick( object sender, EventArgs e )
        {
            // While validation fails nothing is written and the dialog stays open; ValidateForm
            // has already shown the error and focused the field.
            if (ValidateForm())
            {
                Close();  

                // SetSettings rewrites RepeatType from the radio buttons, so any value
                // OnFormClosed restored is replaced by the user's choice.
                SetReplaySettings();

                // With OK set, OnFormClosed skips the rollback, and the caller of ShowDialog sees
                // that the changes were kept.
                DialogResult = DialogResult.OK;

                // Only editing an existing replay is announced through ConfigurationUpdated; Add
                // mode makes no such call here.
                if (m_dialogMode == DialogMode.Edit) 
                    ConfigurationHelper.ConfigurationUpdated(m_ReplaySettings);
            }
        }

        /// <summary>
        /// Cancel click event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancelClick( object sender, EventArgs e )
        {
            Close();

            // Any result other than OK makes OnFormClosed restore the initial repeat type and, in
            // Edit mode, lower IsEditing.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Closed without OK: takes back the repeat type that the radio buttons set and exits Edit Mode
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFormClosed( FormClosedEventArgs e )
        {
            if (DialogResult != DialogResult.OK)
            {
                m_ReplaySettings.RepeatType = m_InitialRepeatType;
                // IsEditing was raised only in Edit mode, so only Edit mode lowers it.
                if (m_dialogMode == DialogMode.Edit)
                    (m_ReplaySettings as IReplayInternal).IsEditing = false;
            }

            base.OnFormClosed( e );
        }

        /// <summary>
        /// Apply click event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnApplyClick( object sender, EventArgs e )
        {
        }

        /// <summary>
        /// Set the Replay settings
        /// </summary>
        private void SetReplaySettings()
        {
            // Change the cursor to show busy state
            Cursor prevCursor = Cursor;
            // The previous cursor is restored in the finally block even if a setter on the replay
            // throws.
            this.Cursor = Cursors.WaitCursor;

            try
            {
                //Set the Replay settings
                SetSettings();

                m_ReplaySettings.Active = chkActivate.Checked;
            }
            finally
            {
                // exiting Edit Mode
                if (m_dialogMode == DialogMode.Edit)
                    (m_ReplaySettings as IReplayInternal).IsEditing = false;

                Cursor = prevCursor;
            }
        }

        /// <summary>
        /// Set the Replay settings
        /// </summary>
        private void SetSettings() 
        {
            // Name and path are stored trimmed, matching the trimmed text that ValidateForm
            // checked.
            m_ReplaySettings.FilePath = txtLogFile.Text.Trim();
            (m_ReplaySettings as IReplayInternal).Name = txtReplayName.Text.Trim();
            // the repeat type that the radio buttons show, as closing the dialog may have taken it back
            m_ReplaySettings.RepeatType = rdbtnPasses.Checked ? RepeatType.RepeatPasses : rdbtnInterval.Checked ? RepeatType.RepeatInterval : RepeatType.AutoRepeat;

            // Only the enabled box is parsed: passes for RepeatPasses, interval for
            // RepeatInterval. Under auto-repeat both boxes are disabled, so neither NumberOfPasses
            // nor Duration changes. For example, passes "3" sets NumberOfPasses to 3 and leaves
            // Duration as it was.
            if( txtPasses.Enabled == true ) 
            {
                m_ReplaySettings.NumberOfPasses = int.Parse( txtPasses.Text, System.Globalization.NumberFormatInfo.InvariantInfo );
            }
            else if( txtInterval.Enabled == true ) 
            {
                // Invariant culture, so "2.5" becomes 2.5 seconds whatever the user's locale.
                m_ReplaySettings.Duration = Convert.ToDouble( txtInterval.Text, System.Globalization.NumberFormatInfo.InvariantInfo );
            }
            m_ReplaySettings.StartMonitoringOnReplay = chkBoxStartMonitoringOnRplyStart.Checked;
        }

        /// <summary>
        /// Each radio handler acts only when its button becomes checked, since CheckedChanged also
        /// fires on the button being unchecked. Each writes RepeatType straight to the replay,
        /// which is why the initial type is kept for rollback.
        /// </summary>
        private void OnRdbtnAutoRepeatCheckedChanged( object sender, EventArgs e )
        {
            if( rdbtnAutoRepeat.Checked == true )
            {
                m_ReplaySettings.RepeatType = RepeatType.AutoRepeat;

                txtInterval.Enabled = false;
                txtPasses.Enabled = false;
            }
        }

        private void OnRdbtnPassesCheckedChanged( object sender, EventArgs e )
        {
            if( rdbtnPasses.Checked == true )
            {
                txtPasses.Enabled = true;

                m_ReplaySettings.RepeatType = RepeatType.RepeatPasses;

                txtInterval.Enabled = false;
            }
        }

        private void OnRdbtnIntervalCheckedChanged( object sender, EventArgs e )
        {
            if( rdbtnInterval.Checked == true )
            {
                txtInterval.Enabled = true;

                txtPasses.Enabled = false;

                m_ReplaySettings.RepeatType = RepeatType.RepeatInterval;
            }
        }       

        private void OnLogFileClick( object sender, EventArgs e )
        {
            GetLogFile();
        }

        private void GetLogFile()
        {         
            using OpenFileDialog dlg = new OpenFileDialog();
            dlg.DefaultExt = OpenDialogDefaultExt;
            dlg.Filter = ReplayFilterExt;
            dlg.Title = OpenDialogTitle;
            dlg.RestoreDirectory = true;
            // ReadOnlyChecked only presets the dialog's read-only box, while CheckFileExists makes
            // the dialog itself refuse a name that does not exist.
            dlg.ReadOnlyChecked = true;
            dlg.CheckFileExists = true;

            System.Windows.Forms.DialogResult result = dlg.ShowDialog();

            // A cancelled dialog leaves the current path in the text box unchanged.
            if( System.Windows.Forms.DialogResult.OK != result )
                return;       

            FileInfo file = new FileInfo( dlg.FileName );
            if( file.Exists )
            {
                // Extensions are compared ignoring case, so "RUN.ASC" is accepted; any other
                // extension leaves the text box unchanged without a message.
                if( ( String.Compare( CsvFileExt, file.Extension, true ) == 0 ) ||
                    ( String.Compare( AscFileExt, file.Extension, true ) == 0 ) ||
                    ( String.Compare( MatFileExt, file.Extension, true ) == 0 ) )
                    txtLogFile.Text = dlg.FileName;
            }
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, which shows an error and
        /// focuses the offending control: name, empty path, extension, file existence, then the
        /// number for the chosen repeat type. Any exception makes it return false without a message
        /// of its own.
        /// </summary>
        private bool ValidateForm()
        {
            try
            {
                // The name must pass ValidateName and also be unique, checked by
                // IsReplayNameUnique with the replay being edited passed along.
                if( torneTec.BusNavigator.BusConfigurationDocument.ConfigurationHelper.ValidateName(txtReplayName.Text.Trim()) != torneTec.BusNavigator.BusConfigurationDocument.NameValidationType.Valid ||
                    !ConfigurationHelper.IsReplayNameUnique( txtReplayName.Text.Trim(), m_ReplaySettings ) )
                {
                    ErrorHandler.ShowError( (int)BusContextMenuErrorCodes.ErrorInvalidReplayNameSpecified, DialogFormat.MessageBoxOkCancel);
                    SetFocus( txtReplayName );
                    return false;
                }

                // Only null or empty text is caught here; a path of spaces trims to empty and
                // fails the extension check below.
                if( String.IsNullOrEmpty( txtLogFile.Text ) )
                {
                    ErrorHandler.ShowError( (int)BusContextMenuErrorCodes.ErrorInvalidReplayLogFileSpecified, DialogFormat.MessageBoxOkCancel);
                    SetFocus( txtLogFile );
                    return false;
                }

                // Each pattern needs a dot and the extension at the very end, ignoring case:
                // "data.CSV" passes, while "data.csv.bak" and "csv" fail.
                Regex csvRegEx = new Regex(@"(.*?)\.(csv)$",RegexOptions.IgnoreCase);
                Regex ascRegEx = new Regex(@"(.*?)\.(asc)$",RegexOptions.IgnoreCase);
                Regex matRegEx = new Regex(@"(.*?)\.(mat)$",RegexOptions.IgnoreCase);

                if ((csvRegEx.IsMatch(txtLogFile.Text.Trim()) == false) &&
                    (ascRegEx.IsMatch(txtLogFile.Text.Trim()) == false) &&
                    (matRegEx.IsMatch(txtLogFile.Text.Trim()) == false) )
                {
                    ErrorHandler.ShowError( (int)BusContextMenuErrorCodes.ErrorInvalidReplayLogFileSpecified, DialogFormat.MessageBoxOkCancel);
                    SetFocus( txtLogFile );
                    return false;
                }

                // The text box can be typed into, so existence is checked here as well as in the
                // file picker.
                if (File.Exists(txtLogFile.Text.Trim()) == false)
                {
                    ErrorHandler.ShowError( (int)BusContextMenuErrorCodes.ErrorInvalidReplayLogFileSpecified, DialogFormat.MessageBoxOkCancel);
                    SetFocus( txtLogFile );
                    return false;
                }

                // A passes value fails when empty, at or below zero, or not convertible to Int32:
                // "0" and "-2" fail as zero or less, "3000000000" overflows, and "abc" fails the
                // Int32 conversion.
                if( rdbtnPasses.Checked == true )
                {
                    if( String.IsNullOrEmpty( txtPasses.Text.Trim() ) 
                        || IsValueZeroOrLess( txtPasses.Text.Trim() ) 
                        || !IsInt32ValueInRange( txtPasses.Text.Trim() ) )
                    {
                        ErrorHandler.ShowError( (int)BusContextMenuErrorCodes.ErrorInvalidReplayPassValueSpecified, DialogFormat.MessageBoxOkCancel);
                        txtPasses.Focus();
                        return false;
                    }
                }

                // For the interval, "2.5" passes while "0", "-1" and text that is not a number
                // fail.
                if( rdbtnInterval.Checked == true )
                {
                    if( String.IsNullOrEmpty( txtInterval.Text.Trim() ) 
                        || IsValueZeroOrLess( txtInterval.Text.Trim() ) 
                        || !IsDoubleValueInRange( txtInterval.Text.Trim() ) )
                    {
                        ErrorHandler.ShowError( (int)BusContextMenuErrorCodes.ErrorInvalidReplayPassValueSpecified, DialogFormat.MessageBoxOkCancel, new string[] { (m_ReplaySettings as IReplayInternal).Name } );
                        SetFocus( txtInterval );
                        return false;
                    }
                }

                // This is the last step; an exception thrown here is caught below and makes
                // validation fail.
                ConfigurationHelper.IsLogFileRegistered( m_ReplaySettings, txtLogFile.Text, (!chkActivate.Checked) );
            }
            catch
            {
                return false;
            }
            return true;
        }

        private void SetFocus( Control control )
        {
            control.Focus();
        }

        /// <summary>
        /// The result depends on whether Convert.ToInt32 throws, using the current culture: "5"
        /// gives true, while "3000000000" or "abc" gives false.
        /// </summary>
        private bool IsInt32ValueInRange( string value )
        {
            bool returnVal = false;
            try
            {
                if( Convert.ToInt32( value ) <= int.MaxValue )
                    returnVal = true;
            }
            catch
            {
                returnVal = false;
            }

            return returnVal;
        }

        /// <summary>
        /// Gives true when the text converts to a double no greater than double.MaxValue; text that
        /// does not parse throws and gives false.
        /// </summary>
        private bool IsDoubleValueInRange( string value )
        {
            bool returnVal = false;
            try
            {
                if( Convert.ToDouble( value ) <= double.MaxValue )
                    returnVal = true;
            }
            catch
            {
                returnVal = false;
            }

            return returnVal;
        }

        /// <summary>
        /// Gives true only for text that parses to a number at or below zero; text that does not
        /// parse gives false here and is then rejected by the range check.
        /// </summary>
        private bool IsValueZeroOrLess( string value )
        {
            bool isZeroOrLess = false;
            try
            {
                if( Convert.ToDouble( value ) <= 0 )
                    isZeroOrLess = true;
            }
            catch
            {
            }
            return isZeroOrLess;
        }
        #endregion
       #region public members
        /// <summary>
        /// returns true if some setting is modified by user in replay dialog, otherwise false.
        /// </summary>
        public bool IsReplaySettingsModified
        {
            get
            {
                return m_bIsReplaySettingsModified;
            }
            set
            {
                m_bIsReplaySettingsModified = value;
            }
        }

        #endregion

        /// <summary>
        /// Handles the help button event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnHelpClick( object sender, System.EventArgs e )
        {
            // Passes the dialog's window handle as an Int32 together with the Replay help id.
            ErrorHandler.ShowHelp( this.Handle.ToInt32(), Convert.ToInt32( CommonHelpID.Replay )  );
        }

        /// <summary>
        /// Shows tool tip for Passes Text box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OntxtPassesMouseHover(object sender, EventArgs e)
        {
            // On each hover, replaces the tooltip loaded from resources with the range text.
            toolTipPassesInterval.SetToolTip(txtPasses,PassesToolTipInfo);
        }

        /// <summary>
        /// Shows tool tip for Interval Text box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OntxtIntervalMouseHover(object sender, EventArgs e)
        {
            toolTipPassesInterval.SetToolTip(txtInterval,IntervalToolTipInfo);
        }
    }
}
