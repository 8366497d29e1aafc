/*
 * A modal dialog that edits a monitor's name and its ring buffer settings, which are held in an
 * IBnHostMonitoringOptions object. On Load it copies the stored size, time, type and mode into
 * fields and radio buttons, then sets up the shared spin control for the current buffer type. When
 * the user switches type, the spin value of the outgoing type is saved to its field before the
 * spin control is reconfigured, so both values survive toggling. The options object is written
 * only in the OK handler, after name validation; it then notifies ConfigurationHelper and closes
 * with OK.
 */
namespace torneTec.BusNavigator.BusContextMenuProvider;
using System;
using System.Windows.Forms;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Internal;

public class MonitorConfigureMonitoringSettings : Form
{
    /// <summary>
    /// Monitor configuration mode settings to be displayed.
    /// </summary>
    private IBnHostMonitoringOptions m_MonitorConfigSettings = null;

    /// <summary>
    /// Buffer type the spin control currently shows; after loading it changes only through the
    /// RingBufferType setter, which saves the outgoing value first.
    /// </summary>
    private RingBufferType m_RingBufferType;

    /// <summary>
    /// Records value to be display in the UI for buffer type: RecordSizeBuffer
    /// </summary>
    private double m_RingBufferValue = DefaultRecordSizeValue;

    /// <summary>
    /// Sec value to be display in the UI for buffer type: TimeBuffer
    /// </summary>
    private double m_TimeBufferValue = DefaultTimeBufferValue;

    private const string m_Records = "Records";
    private const string m_Sec = "Seconds";
    private const string m_RecordSizeMessage = "Minimum record size buffer value can not be less than 10";
    private const string m_TimeBufferMessage = "Minimum time buffer value can not be less than 1";
    private const string ConfigMonitorSettings = " : Edit Monitor";
    /// <summary>
    /// The minimums match the tooltip ranges set in ConfigureSpin; the defaults hold only until
    /// LoadData overwrites them.
    /// </summary>
    private const int m_MinRecordSizeVal = 10;
    private const short MinTimeBufferValue = 1;
    private const int DefaultRecordSizeValue = 200;
    private const double DefaultTimeBufferValue = 20.0;


    /// <summary>
    /// A null settings object throws before any controls are built, so later handlers can
    /// dereference the field without checks.
    /// </summary>
    public MonitorConfigureMonitoringSettings(IBnHostMonitoringOptions monitorConfigSettings)
    {
        if (monitorConfigSettings != null)
        {
            this.m_MonitorConfigSettings = monitorConfigSettings;
        }
        else
        {
            throw new System.ArgumentNullException();
        }

        this.InitializeComponent();
    }

    /// <summary>
    /// Releasing the container also frees the tooltip, which is the only component created with it.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls from resources and wires the Load, OK, Help and time-radio handlers;
    /// Cancel needs no handler because CancelButton plus its DialogResult closes the form.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonitorConfigureMonitoringSettings));
        this.grpBoxRingBufferSettings = new System.Windows.Forms.GroupBox();
        this.lblRingBufferType = new System.Windows.Forms.Label();
        this.spinValue = new torneTec.BusNavigator.BusConfigurationDocument.CustomSpinControl();
        this.grpBoxRingBufferMode = new System.Windows.Forms.GroupBox();
        this.rdbtnContinuousBufferMode = new System.Windows.Forms.RadioButton();
        this.rdbtnFixedBufferMode = new System.Windows.Forms.RadioButton();
        this.grpBoxRingBufferType = new System.Windows.Forms.GroupBox();
        this.rdbtnRecordSizeBuffer = new System.Windows.Forms.RadioButton();
        this.rdbtnTimeBuffer = new System.Windows.Forms.RadioButton();
        this.btnOk = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.btnHelp = new System.Windows.Forms.Button();
        this.lblBufferErrMessage = new System.Windows.Forms.Label();
        this.toolTipRingBufferSettings = new System.Windows.Forms.ToolTip(this.components);
        this.lblMonitorName = new System.Windows.Forms.Label();
        this.txtMonitorName = new System.Windows.Forms.TextBox();
        this.grpBoxRingBufferSettings.SuspendLayout();
        this.grpBoxRingBufferMode.SuspendLayout();
        this.grpBoxRingBufferType.SuspendLayout();
        this.SuspendLayout();
        // 
        // grpBoxRingBufferSettings
        // 
        this.grpBoxRingBufferSettings.Controls.Add(this.lblRingBufferType);
        this.grpBoxRingBufferSettings.Controls.Add(this.spinValue);
        this.grpBoxRingBufferSettings.Controls.Add(this.grpBoxRingBufferMode);
        this.grpBoxRingBufferSettings.Controls.Add(this.grpBoxRingBufferType);
        resources.ApplyResources(this.grpBoxRingBufferSettings, "grpBoxRingBufferSettings");
        this.grpBoxRingBufferSettings.Name = "grpBoxRingBufferSettings";
        this.grpBoxRingBufferSettings.TabStop = false;
        // 
        // lblRingBufferType
        // 
        resources.ApplyResources(this.lblRingBufferType, "lblRingBufferType");
        this.lblRingBufferType.Name = "lblRingBufferType";
        // 
        // spinValue
        // 
        resources.ApplyResources(this.spinValue, "spinValue");
        this.spinValue.Name = "spinValue";
        // 
        // grpBoxRingBufferMode
        // 
        this.grpBoxRingBufferMode.Controls.Add(this.rdbtnContinuousBufferMode);
        this.grpBoxRingBufferMode.Controls.Add(this.rdbtnFixedBufferMode);
        resources.ApplyResources(this.grpBoxRingBufferMode, "grpBoxRingBufferMode");
        this.grpBoxRingBufferMode.Name = "grpBoxRingBufferMode";
        this.grpBoxRingBufferMode.TabStop = false;
        // 
        // rdbtnContinuousBufferMode
        // 
        resources.ApplyResources(this.rdbtnContinuousBufferMode, "rdbtnContinuousBufferMode");
        this.rdbtnContinuousBufferMode.Name = "rdbtnContinuousBufferMode";
        this.rdbtnContinuousBufferMode.TabStop = true;
        this.rdbtnContinuousBufferMode.UseVisualStyleBackColor = true;
        // 
        // rdbtnFixedBufferMode
        // 
        resources.ApplyResources(this.rdbtnFixedBufferMode, "rdbtnFixedBufferMode");
        this.rdbtnFixedBufferMode.Name = "rdbtnFixedBufferMode";
        this.rdbtnFixedBufferMode.TabStop = true;
        this.rdbtnFixedBufferMode.UseVisualStyleBackColor = true;
        // 
        // grpBoxRingBufferType
        // 
        this.grpBoxRingBufferType.Controls.Add(this.rdbtnRecordSizeBuffer);
        this.grpBoxRingBufferType.Controls.Add(this.rdbtnTimeBuffer);
        resources.ApplyResources(this.grpBoxRingBufferType, "grpBoxRingBufferType");
        this.grpBoxRingBufferType.Name = "grpBoxRingBufferType";
        this.grpBoxRingBufferType.TabStop = false;
        // 
        // rdbtnRecordSizeBuffer
        // 
        resources.ApplyResources(this.rdbtnRecordSizeBuffer, "rdbtnRecordSizeBuffer");
        this.rdbtnRecordSizeBuffer.Name = "rdbtnRecordSizeBuffer";
        this.rdbtnRecordSizeBuffer.TabStop = true;
        this.rdbtnRecordSizeBuffer.UseVisualStyleBackColor = true;
        // 
        // rdbtnTimeBuffer
        // 
        resources.ApplyResources(this.rdbtnTimeBuffer, "rdbtnTimeBuffer");
        this.rdbtnTimeBuffer.Name = "rdbtnTimeBuffer";
        this.rdbtnTimeBuffer.TabStop = true;
        this.rdbtnTimeBuffer.UseVisualStyleBackColor = true;
        this.rdbtnTimeBuffer.CheckedChanged += new System.EventHandler(this.OnrdbtnTimeBufferCheckedChanged);
        // 
        // btnOk
        // 
        resources.ApplyResources(this.btnOk, "btnOk");
        this.btnOk.Name = "btnOk";
        this.btnOk.UseVisualStyleBackColor = true;
        this.btnOk.Click += new System.EventHandler(this.OnbtnOkClick);
        // 
        // btnCancel
        // 
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        resources.ApplyResources(this.btnCancel, "btnCancel");
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        // 
        // btnHelp
        // 
        resources.ApplyResources(this.btnHelp, "btnHelp");
        this.btnHelp.Name = "btnHelp";
        this.btnHelp.UseVisualStyleBackColor = true;
        this.btnHelp.Click += new System.EventHandler(this.OnHelpBtnClick);
        // 
        // lblBufferErrMessage
        // 
        this.lblBufferErrMessage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        resources.ApplyResources(this.lblBufferErrMessage, "lblBufferErrMessage");
        this.lblBufferErrMessage.ForeColor = System.Drawing.SystemColors.ControlText;
        this.lblBufferErrMessage.Name = "lblBufferErrMessage";
        // 
        // lblMonitorName
        // 
        resources.ApplyResources(this.lblMonitorName, "lblMonitorName");
        this.lblMonitorName.Name = "lblMonitorName";
        // 
        // txtMonitorName
        // 
        resources.ApplyResources(this.txtMonitorName, "txtMonitorName");
        this.txtMonitorName.Name = "txtMonitorName";
        // 
        // MonitorConfigureMonitoringSettings
        // 
        this.AcceptButton = this.btnOk;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btnCancel;
        this.Controls.Add(this.txtMonitorName);
        this.Controls.Add(this.lblMonitorName);
        this.Controls.Add(this.lblBufferErrMessage);
        this.Controls.Add(this.btnHelp);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnOk);
        this.Controls.Add(this.grpBoxRingBufferSettings);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "MonitorConfigureMonitoringSettings";
        this.ShowInTaskbar = false;
        this.Load += new System.EventHandler(this.MonitorConfigureMonitoringSettings_Load);
        this.grpBoxRingBufferSettings.ResumeLayout(false);
        this.grpBoxRingBufferSettings.PerformLayout();
        this.grpBoxRingBufferMode.ResumeLayout(false);
        this.grpBoxRingBufferMode.PerformLayout();
        this.grpBoxRingBufferType.ResumeLayout(false);
        this.grpBoxRingBufferType.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox grpBoxRingBufferSettings;
    private System.Windows.Forms.GroupBox grpBoxRingBufferType;
    private System.Windows.Forms.GroupBox grpBoxRingBufferMode;
    private CustomSpinControl spinValue;
    private System.Windows.Forms.RadioButton rdbtnContinuousBufferMode;
    private System.Windows.Forms.RadioButton rdbtnFixedBufferMode;
    private System.Windows.Forms.RadioButton rdbtnRecordSizeBuffer;
    private System.Windows.Forms.RadioButton rdbtnTimeBuffer;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnHelp;
    private System.Windows.Forms.Label lblBufferErrMessage;
    private System.Windows.Forms.Label lblRingBufferType;
    private System.Windows.Forms.ToolTip toolTipRingBufferSettings;
    private System.Windows.Forms.Label lblMonitorName;
    private System.Windows.Forms.TextBox txtMonitorName;

    /// <summary>
    /// Only the time radio is wired, but the two type radios share a group box, so checking either
    /// one unchecks the other and raises this event.
    /// </summary>
    private void OnrdbtnTimeBufferCheckedChanged(object sender, EventArgs e)
    {
        if (this.rdbtnRecordSizeBuffer.Checked)
        {
            this.RingBufferType = RingBufferType.bRingBufferTypeSize;
        }
        else if (this.rdbtnTimeBuffer.Checked)
        {
            this.RingBufferType = RingBufferType.bRingBufferTypeTime;
        }
    }

    /// <summary>
    /// Keeps the spin value of the previous RingBufferType and changes the UI(spin-ctrl) 
    /// to get the range respectively
    /// </summary>
    private RingBufferType RingBufferType
    {
        // Write-only, and a no-op when the type is unchanged. Example: spin shows 500 records and
        // the user picks Time; SetValues stores 500 in m_RingBufferValue, then the spin shows
        // m_TimeBufferValue (say 20); switching back restores 500.
        set
        {
            if (value != this.m_RingBufferType)
            {
                // save the previous ring buffer type spin value.
                this.SetValues(this.m_RingBufferType);

                this.m_RingBufferType = value;
                this.ConfigureSpin(this.m_RingBufferType, false);
            }
        }
    }

    /// <summary>
    /// Loads Monitor configuration Mode data into UI.
    /// </summary>
    private void MonitorConfigureMonitoringSettings_Load(object sender, EventArgs e)
    {
        // The title gets the monitor name only when the parent is an IBnMonitor; otherwise the
        // resource title stays.
        if (this.m_MonitorConfigSettings.Parent is IBnMonitor)
        {
            this.Text = ((this.m_MonitorConfigSettings.Parent as IBnMonitor).Name + ConfigMonitorSettings);
        }
        this.LoadData();

    }

    /// <summary>
    /// Populates Monitor configuration Mode data.
    /// </summary>
    private void LoadData()
    {
        // Both values are loaded even though only one type is active, so switching types in the
        // dialog shows the stored value of the other type.
        this.m_RingBufferValue = m_MonitorConfigSettings.RingBufferSize;
        this.m_TimeBufferValue = m_MonitorConfigSettings.RingBufferTime;
        // Assigned before the radios are checked so the CheckedChanged handler sees no change and
        // does not overwrite these loaded values with the spin control's untouched value.
        this.m_RingBufferType = m_MonitorConfigSettings.RingBufferType;

        this.txtMonitorName.Text = (this.m_MonitorConfigSettings.Parent as IBnMonitor).Name;

        // Any mode other than Fixed is shown as Continuous.
        if (this.m_MonitorConfigSettings.RingBufferMode == RingBufferMode.Fixed)
        {
            this.rdbtnFixedBufferMode.Checked = true;
        }
        else
        {
            this.rdbtnContinuousBufferMode.Checked = true;
        }

        // Any type other than size is shown as time.
        if (this.m_RingBufferType == RingBufferType.bRingBufferTypeSize)
        {
            this.rdbtnRecordSizeBuffer.Checked = true;
            this.rdbtnTimeBuffer.Checked = false;
        }
        else
        {
            this.rdbtnRecordSizeBuffer.Checked = false;
            this.rdbtnTimeBuffer.Checked = true;
        }
        // Needed because the property setter skips unchanged types, so the spin control would
        // otherwise never get its range, label or value.
        this.ConfigureSpin(this.m_RingBufferType, false);
    }

    /// <summary>
    /// Configure the Spin ctrl with minimum and maximum depending on which ringbuffer type is set
    /// restorePrevoiusValue: when True, the other buffer type's value is first read back from the monitor configuration object.
    /// The dialog sets False: it keeps the values of both buffer types itself until OK saves them.
    /// </summary>
    private void ConfigureSpin(RingBufferType ringBufferType, bool restorePrevoiusValue)
    {
        // The else branch handles time and any other type value.
        if (ringBufferType == RingBufferType.bRingBufferTypeSize)
        {
            if (restorePrevoiusValue)
            {
                this.m_TimeBufferValue = this.m_MonitorConfigSettings.RingBufferTime;
            }

            // Maximum is set before Minimum on every call.
            this.spinValue.Maximum = long.MaxValue;
            this.spinValue.Minimum = m_MinRecordSizeVal;

            this.toolTipRingBufferSettings.SetToolTip(this.spinValue, "Number of records shall be in the range of 10 to 9223372036854775807");

            this.spinValue.CurrentValue = this.m_RingBufferValue;

            this.lblRingBufferType.Text = m_Records;
            // The error label permanently states the minimum for the active type; it is not a
            // validation result.
            this.lblBufferErrMessage.Text = m_RecordSizeMessage;

        }
        else
        {
            if (restorePrevoiusValue)
            {
                this.m_RingBufferValue = this.m_MonitorConfigSettings.RingBufferSize;
            }

            this.spinValue.Maximum = long.MaxValue;
            this.spinValue.Minimum = MinTimeBufferValue;

            this.toolTipRingBufferSettings.SetToolTip(this.spinValue, "Number of seconds shall be in the range of 1 to 9223372036854775807");

            this.spinValue.CurrentValue = this.m_TimeBufferValue;
            this.lblRingBufferType.Text = m_Sec;
            this.lblBufferErrMessage.Text = m_TimeBufferMessage;
        }
    }


    /// <summary>
    /// Keeps the UI value of the buffer type for when it is chosen again; OK saves it into the monitor configuration object
    /// </summary>
    private void SetValues(RingBufferType ringBufferType)
    {
        // Types other than size and time are ignored, so nothing is saved for them.
        if (ringBufferType == RingBufferType.bRingBufferTypeSize)
        {
            this.m_RingBufferValue = this.spinValue.CurrentValue;
        }
        else if (ringBufferType == RingBufferType.bRingBufferTypeTime)
        {
            this.m_TimeBufferValue = this.spinValue.CurrentValue;
        }
    }

    /// <summary>
    /// Close the dialog as OK if the configuration updates are successful
    /// </summary>
    private void OnbtnOkClick(object sender, EventArgs e)
    {
        // Trimmed before both validation and the duplicate comparison, so surrounding spaces never
        // count as a rename.
        string monitorName = this.txtMonitorName.Text.Trim();
        if (ConfigurationHelper.ValidateName(monitorName) == NameValidationType.Valid)
        {
            // The comparison is case-sensitive, so a change of case alone counts as a rename and
            // goes through the in-use check.
            if (string.Compare((this.m_MonitorConfigSettings.Parent as IMonitorInternal).UAMonitor.Name, monitorName) != 0)
            {
                IBnBusConfiguration busConfig = ConfigurationHelper.GetBusConfiguration(this.m_MonitorConfigSettings.Parent as IBnMonitor);
                if ((busConfig as IBusConfigurationInternal).MonitorNameInUse(monitorName))
                {
                    // Returning leaves the dialog open and applies none of the buffer changes.
                    ErrorHandler.ShowError(1148, DialogFormat.Error, null);
                    return;
                }
                (m_MonitorConfigSettings.Parent as IBnMonitor).Name = monitorName;
            }

            // Only the checked type's value is written; the kept value of the other type is
            // dropped.
            if (this.rdbtnRecordSizeBuffer.Checked)
            {
                this.m_MonitorConfigSettings.RingBufferType = RingBufferType.bRingBufferTypeSize;
                this.m_MonitorConfigSettings.RingBufferSize = this.spinValue.CurrentValue;
            }
            else if (this.rdbtnTimeBuffer.Checked)
            {
                this.m_MonitorConfigSettings.RingBufferType = RingBufferType.bRingBufferTypeTime;
                this.m_MonitorConfigSettings.RingBufferTime = this.spinValue.CurrentValue;
            }

            if (this.rdbtnFixedBufferMode.Checked)
            {
                this.m_MonitorConfigSettings.RingBufferMode = RingBufferMode.Fixed;
            }
            else if (this.rdbtnContinuousBufferMode.Checked)
            {
                this.m_MonitorConfigSettings.RingBufferMode = RingBufferMode.Continuous;
            }

            // Called only after every property is set, so listeners see the complete update.
            ConfigurationHelper.ConfigurationUpdated(this.m_MonitorConfigSettings);

            Close();
            // DialogResult is assigned after Close, so callers of ShowDialog receive OK.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        else
        {
            // The same message code as the duplicate-name case; focus returns to the name box for
            // correction.
            ErrorHandler.ShowError(1148, DialogFormat.Error, null);
            this.txtMonitorName.Focus();
        }
    }

    /// <summary>
    /// Displays Monitor configuration Mode Help
    /// </summary>
    private void OnHelpBtnClick(object sender, EventArgs e)
    {
        // The window handle is passed as an int together with the monitor-settings help ID.
        ErrorHandler.ShowHelp((int)this.Handle, System.Convert.ToInt32(CommonHelpID.BusMonitorMonitorSettings));
    }
}
