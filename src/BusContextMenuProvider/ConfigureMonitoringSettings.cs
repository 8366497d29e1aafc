using System;
using System.Collections.Generic;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Form to Global CAN Monitoring
    /// </summary>
    public class ConfigureMonitoringSettings : Form
    {
        /// <summary>
        /// Constant message
        /// </summary>
        private const string Records = "Records";

        /// <summary>
        /// Constant message
        /// </summary>
        private const string Seconds = "Seconds";

        /// <summary>
        /// Constant message
        /// </summary>
        private const string RecordSizeMessageText = "Record size buffer value shall be in range of 200 to 50000 records.";

        /// <summary>
        /// Constant message
        /// </summary>
        private const string TimeBufferMessageText = "Time buffer value shall be in range of 0.05 to 15 seconds.";

        /// <summary>
        /// The lower limit of the range of valid values for the record size ring buffer type.
        /// </summary>
        private const int MinRecordSizeValue = 200;

        /// <summary>
        /// Value to which the ring buffer type is set when the record size option is selected and the user is unsure about the previously set value.
        /// </summary>
        private const int DefaultRecordSizeValue = 40000;

        /// <summary>
        /// The upper limit of the range of valid values for the record size ring buffer type.
        /// </summary>
        private const int MaxRecordSizeValue = 50000;

        /// <summary>
        /// The lower limit of the range of valid values for the time buffer ring buffer type.
        /// </summary>
        private const double MinTimeBufferValue = 0.05;

        /// <summary>
        /// Value to which the ring buffer type is set when the time buffer option is selected and the user is unsure about the previously set value.
        /// </summary>
        private const double DefaultTimeBufferValue = 5;

        /// <summary>
        /// The upper limit of the range of valid values for the time buffer ring buffer type.
        /// </summary>
        private const double MaxTimeBufferValue = 15;

        /// <summary>
        /// Boolean value which is true when monitoring is running
        /// </summary>
        protected bool m_bMonitoringRunning = false;

        /// <summary>
        /// Boolean value which is true when animation is running
        /// </summary>
        protected bool m_bAnimationRunning = false;

        /// <summary>
        /// The configuration
        /// </summary>
        private IBnBusConfiguration m_Configuration;

        /// <summary>
        /// The Original CAN RT monitoring option
        /// </summary>
        private IBnRTMonitoringOptions m_CANRTMonitoringOption = null;

        /// <summary>
        /// The Original LIN RT monitoring option
        /// </summary>
        private IBnRTMonitoringOptions m_LINRTMonitoringOption = null;

        /// <summary>
        /// The Current CAN Ring Buffer Type
        /// </summary>
        private RingBufferType m_CANRingBufferType = RingBufferType.bRingBufferTypeSize;

        /// <summary>
        /// The CAN Ring Buffer Value
        /// </summary>
        private double m_CANRingBufferValue = DefaultRecordSizeValue;

        /// <summary>
        /// The CAN Time Buffer Value
        /// </summary>
        private double m_CANTimeBufferValue = DefaultTimeBufferValue;

        /// <summary>
        /// The Current LIN Ring Buffer Type
        /// </summary>
        private RingBufferType m_LINRingBufferType = RingBufferType.bRingBufferTypeSize;

        /// <summary>
        /// The LIN Ring Buffer Value
        /// </summary>
        private double m_LINRingBufferValue = DefaultRecordSizeValue;

        /// <summary>
        /// The LIN Time Buffer Value
        /// </summary>
        private double m_LINTimeBufferValue = DefaultTimeBufferValue;

        /// <summary>
        /// If LINCheckBox checked changed event
        /// </summary>
        private bool m_bCheckedChangedLIN = false;

        /// <summary>
        /// If CANCheckBox checked changed event
        /// </summary>
        private bool m_bCheckedChangedCAN = false;

        /// <summary>
        /// The component container
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The Tab control monitoring settings
        /// </summary>
        private TabControl tabControlMonitoringSettings;

        /// <summary>
        /// The CAN Monitoring settings tab
        /// </summary>
        private TabPage canMonitoringSettingsTab;

        /// <summary>
        /// The CAN Radio buttons group box
        /// </summary>
        private GroupBox groupRadioButtons;

        /// <summary>
        /// The CAN Synch to global time check box
        /// </summary>
        private CheckBox chkboxCANSynchToGlobalTime;

        /// <summary>
        /// The CAN Configuration group box
        /// </summary>
        private GroupBox groupBox1;

        /// <summary>
        /// The CAN Ring buffer time/size label
        /// </summary>
        private Label lblforRingBufferType;

        /// <summary>
        /// The CAN Spin Box type and value
        /// </summary>
        private NumericUpDown spinValueCAN;

        /// <summary>
        /// The CAN Ring Buffer label
        /// </summary>
        private Label lblUnit;

        /// <summary>
        /// The CAN type of ring buffer group buffer
        /// </summary>
        private GroupBox grpTypeofRingBuffer;

        /// <summary>
        /// The CAN Record size buffer type radio button
        /// </summary>
        private RadioButton rdbtnCANRecordSizeBuffer;

        /// <summary>
        /// The CAN Time buffer type radio button
        /// </summary>
        private RadioButton rdbtnCANTimeBuffer;

        /// <summary>
        /// The CAN Cancel button
        /// </summary>
        private Button btnCancel;

        /// <summary>
        /// The CAN Ok button
        /// </summary>
        private Button btnOk;

        /// <summary>
        /// The CAN Buffer error message
        /// </summary>
        private Label lblBufferErrMessage;

        /// <summary>
        /// The CAN Help button
        /// </summary>
        private Button btnHelp;

        /// <summary>
        /// The LIN Monitoring settings tab
        /// </summary>
        private TabPage linMonitoringSettingsTab;

        /// <summary>
        /// The LIN Synch to global time group box
        /// </summary>
        private GroupBox groupBox2;

        /// <summary>
        /// The LIN Synch to global time CheckBox
        /// </summary>
        private CheckBox chkboxLINSynchToGlobalTime;

        /// <summary>
        /// The LIN Configuration Group box
        /// </summary>
        private GroupBox groupBox3;

        /// <summary>
        /// The LIN Ring buffer time/size label
        /// </summary>
        private Label lblforLINRingBufferType;

        /// <summary>
        /// The LIN Spin control with type and value
        /// </summary>
        private NumericUpDown spinValueLIN;

        /// <summary>
        /// The LIN Ring Buffer label
        /// </summary>
        private Label label2;

        /// <summary>
        /// The LIN Ring buffer type group
        /// </summary>
        private GroupBox groupBox4;

        /// <summary>
        /// The LIN Record size buffer type radio button
        /// </summary>
        private RadioButton rdbtnLINRecordSizeBuffer;

        /// <summary>
        /// The LIN Time buffer type radio button
        /// </summary>
        private RadioButton rdbtnLINTimeBuffer;

        /// <summary>
        /// The LIN Cancel Button
        /// </summary>
        private Button btnLINCancel;

        /// <summary>
        /// The LIN OK Button
        /// </summary>
        private Button btnLINOk;

        /// <summary>
        /// The LIN Buffer error message
        /// </summary>
        private Label lblLINBufferErrMessage;

        /// <summary>
        /// The LIN Help button
        /// </summary>
        private Button btnLINHelp;

        /// <summary>
        /// The toolTip configuration control
        /// </summary>
        private ToolTip toolTipRingBufferSettings;

        /// <summary>
        /// Instance that creates and attaches tooltips to a control
        /// </summary>
        private ToolTip toolTip1;

        /// <summary>
        /// Initializes the class ConfigureMonitoringSettings.
        /// </summary>
        /// <param name="busConfiguration">The bus configuration</param>
        public ConfigureMonitoringSettings(IBnBusConfiguration busConfiguration)
        {
            // Stored before InitializeComponent; it is first read in the Load handler, not here.
            this.m_Configuration = busConfiguration;
            this.InitializeComponent();
        }

        /// <summary>
        /// This method is invoked when Global CAN Monitoring form is loaded and
        /// initial values are loaded to all the Controls in this form.
        /// </summary>
        /// <param name="sender">Caller</param>
        /// <param name="e">Arguments for the event</param>
        private void OnGlobalCANMonitoringLoad(object sender, System.EventArgs e)
        {
            // Assigns this form title to a String Variable and its concatenated with bus configuration name
            this.Text = (m_Configuration as IBusConfigurationInternal).SystemName + " : Configure Monitoring Settings";

            // A null option means the configuration has no CAN monitoring. Its tab is removed, and
            // every later CAN step is skipped by the null checks on m_CANRTMonitoringOption.
            m_CANRTMonitoringOption = m_Configuration.RTMonitoringOptionsList.Item(ProtocolType.CAN);
            if (null == m_CANRTMonitoringOption)
            {
                // Guarded so the page is removed only while it is still in the tab control.
                if (tabControlMonitoringSettings.Contains(canMonitoringSettingsTab))
                {
                    tabControlMonitoringSettings.Controls.Remove(canMonitoringSettingsTab);
                    canMonitoringSettingsTab.Hide();
                }
            }
            m_LINRTMonitoringOption = m_Configuration.RTMonitoringOptionsList.Item(ProtocolType.LIN);
            if (null == m_LINRTMonitoringOption)
            {
                if (tabControlMonitoringSettings.Contains(linMonitoringSettingsTab))
                {
                    tabControlMonitoringSettings.Controls.Remove(linMonitoringSettingsTab);
                    linMonitoringSettingsTab.Hide();
                }
            }
            // Must follow both lookups, since the loaders and ConfigureSpin test the option fields
            // for null.
            LoadInitialValues();
        }

        /// <summary>
        /// Loads the initial values CAN and LIN monitoring settings.
        /// </summary>
        private void LoadInitialValues()
        {
            // CAN is loaded first. Its sync check box handler can copy its state into the LIN box,
            // which LoadLINMonitoringSettings then sets from the LIN option.
            LoadCANMonitoringSettings();
            LoadLINMonitoringSettings();
        }

        /// <summary>
        /// Loads the CAN monitoring settings. Also configures the spin box.
        /// </summary>
        private void LoadCANMonitoringSettings()
        {
            if (null != m_CANRTMonitoringOption)
            {
                // Setting Checked raises chkboxCANSynchToGlobalTime_CheckedChanged, which may also
                // change the LIN box while that box is still enabled.
                chkboxCANSynchToGlobalTime.Checked = m_CANRTMonitoringOption.SynchronizeWithGlobalTime;
                // The sync option is locked while animation or CAN monitoring runs, as read from
                // the static flags of MonitoringAnimationNotifications.
                if (MonitoringAnimationNotifications.m_bAnimationRunning || MonitoringAnimationNotifications.m_bCANMonitoringRunning)
                {
                    chkboxCANSynchToGlobalTime.Enabled = false;
                }
                // Only the cache for the stored type is loaded; the other cache keeps its field
                // default of 40000 records or 5 seconds.
                if (m_CANRTMonitoringOption.RingBufferType == RingBufferType.bRingBufferTypeSize)
                {
                    m_CANRingBufferValue = m_CANRTMonitoringOption.RingBufferSize;
                    m_CANRingBufferType = RingBufferType.bRingBufferTypeSize;
                    rdbtnCANRecordSizeBuffer.Checked = true;
                }
                else
                {
                    m_CANTimeBufferValue = m_CANRTMonitoringOption.RingBufferTime;
                    // The type field is set before the radio button. OnCANBufferTypeChanged,
                    // raised by checking the button, then finds no change and skips ConfigureSpin,
                    // so the spin is configured once below.
                    m_CANRingBufferType = RingBufferType.bRingBufferTypeTime;
                    rdbtnCANTimeBuffer.Checked = true;
                }
                // The spin still holds the designer value 40000 here. For record-size type that
                // value goes into m_CANTimeBufferValue; since it is above 15, it is replaced by 5
                // when the user later switches to time.
                ConfigureSpin(m_CANRingBufferType, true, ProtocolType.CAN);
            }
        }

        /// <summary>
        /// Loads the LIN monitoring settings. Also configures the spin box.
        /// </summary>
        private void LoadLINMonitoringSettings()
        {
            if (null != m_LINRTMonitoringOption)
            {
                chkboxLINSynchToGlobalTime.Checked = m_LINRTMonitoringOption.SynchronizeWithGlobalTime;
                // Same lock as for CAN, keyed on LIN monitoring instead.
                if (MonitoringAnimationNotifications.m_bAnimationRunning || MonitoringAnimationNotifications.m_bLINMonitoringRunning)
                {
                    chkboxLINSynchToGlobalTime.Enabled = false;
                }
                if (m_LINRTMonitoringOption.RingBufferType == RingBufferType.bRingBufferTypeSize)
                {
                    m_LINRingBufferValue = m_LINRTMonitoringOption.RingBufferSize;
                    m_LINRingBufferType = RingBufferType.bRingBufferTypeSize;
                    rdbtnLINRecordSizeBuffer.Checked = true;
                }
                else
                {
                    m_LINTimeBufferValue = m_LINRTMonitoringOption.RingBufferTime;
                    // Same ordering as for CAN: the type is set first, so the radio button event
                    // does not reconfigure the spin.
                    m_LINRingBufferType = RingBufferType.bRingBufferTypeTime;
                    rdbtnLINTimeBuffer.Checked = true;
                }
                // As for CAN, the designer value 40000 becomes the cached value of the type not in
                // use.
                ConfigureSpin(m_LINRingBufferType, true, ProtocolType.LIN);
            }
        }

        /// <summary>
        /// Sets the type of the ring buffer for CAN monitoring.
        /// </summary>
        /// <value>
        /// The type of the buffer.
        /// </value>
        private RingBufferType CANRingBufferType
        {
            set
            {
                // Reconfigures only on a real change, so repeated CheckedChanged events do not
                // overwrite the caches.
                if (value != this.m_CANRingBufferType)
                {
                    this.m_CANRingBufferType = value;
                    ConfigureSpin(this.m_CANRingBufferType, true, ProtocolType.CAN);
                }
            }
        }

        /// <summary>
        /// Sets the type of the ring buffer for LIN monitoring.
        /// </summary>
        /// <value>
        /// The type of the buffer.
        /// </value>
        private RingBufferType LINRingBufferType
        {
            set
            {
                if (value != this.m_LINRingBufferType)
                {
                    this.m_LINRingBufferType = value;
                    ConfigureSpin(this.m_LINRingBufferType, true, ProtocolType.LIN);
                }
            }
        }

        /// <summary>
        /// Configures the spin control as per the value given in ring buffer section.
        /// </summary>
        /// <param name="ringBufferType">Type of ring buffer whether time buffer or record sizebuffer</param>
        /// <param name="restorePrevoiusValue">if set to true restore the previous spin value</param>
        /// <param name="protocolType">Type of Protocol</param>
        /// if time brufferis selected then it can be 0.05,0.06 .. 15 seconds
        /// if in ring buffer record size is selected then the range can be from 200 to 50000
        private void ConfigureSpin(RingBufferType ringBufferType, bool restorePrevoiusValue, ProtocolType protocolType)
        {
            // A protocol without monitoring options leaves its spin untouched.
            if ((protocolType == ProtocolType.CAN) && (null != m_CANRTMonitoringOption))
            {
                if (ringBufferType == RingBufferType.bRingBufferTypeSize)
                {
                    // The spin still shows the previous type's value, so in the record-size branch
                    // it is saved as the time value. This must come before the limits change,
                    // because narrowing Maximum or Minimum clamps Value.
                    if (restorePrevoiusValue)
                    {
                        this.m_CANTimeBufferValue = (double)this.spinValueCAN.Value;
                    }
                    // Changing the limits can clamp Value and raise ValueChanged, which re-enters
                    // through OnCANValueChanged.
                    spinValueCAN.Maximum = MaxRecordSizeValue;
                    spinValueCAN.Minimum = MinRecordSizeValue;
                    spinValueCAN.DecimalPlaces = 0;
                    spinValueCAN.Increment = 1;
                    this.toolTipRingBufferSettings.SetToolTip(this.spinValueCAN, "Number of records shall be in the range of 200 to 50000");
                    // A cached value outside 200 to 50000 is replaced by 40000, not clamped; a
                    // cached 100 shows as 40000.
                    if (MinRecordSizeValue <= m_CANRingBufferValue && MaxRecordSizeValue >= m_CANRingBufferValue)
                    {
                        spinValueCAN.Value = (decimal)m_CANRingBufferValue;
                    }
                    else
                    {
                        spinValueCAN.Value = DefaultRecordSizeValue;
                    }
                    lblforRingBufferType.Text = Records;
                    lblBufferErrMessage.Text = RecordSizeMessageText;
                }
                else
                {
                    // The record count is saved from the spin before the limits shrink to 0.05–15
                    // and clamp it.
                    if (restorePrevoiusValue)
                    {
                        this.m_CANRingBufferValue = (double)this.spinValueCAN.Value;
                    }
                    spinValueCAN.Maximum = new decimal(MaxTimeBufferValue);
                    spinValueCAN.Minimum = new decimal(MinTimeBufferValue);
                    spinValueCAN.DecimalPlaces = 2;
                    // The arrows step by 0.5 while typed values keep two decimals, e.g. 5.00 steps
                    // to 5.50 and 0.37 can still be typed.
                    spinValueCAN.Increment = new decimal(0.5);
                    this.toolTipRingBufferSettings.SetToolTip(this.spinValueCAN, "Number of seconds shall be in the range of 0.05 to 15");
                    // An out-of-range cached time, such as the 40000 taken at load, shows as 5
                    // seconds.
                    if (MinTimeBufferValue <= m_CANTimeBufferValue && MaxTimeBufferValue >= m_CANTimeBufferValue)
                    {
                        spinValueCAN.Value = (decimal)m_CANTimeBufferValue;
                    }
                    else
                    {
                        spinValueCAN.Value = (decimal)DefaultTimeBufferValue;
                    }
                    lblforRingBufferType.Text = Seconds;
                    lblBufferErrMessage.Text = TimeBufferMessageText;
                }
            }
            else if ((protocolType == ProtocolType.LIN) && (null != m_LINRTMonitoringOption))
            {
                if (ringBufferType == RingBufferType.bRingBufferTypeSize)
                {
                    // Same order as for CAN: the old value is saved before the limits can clamp
                    // it.
                    if (restorePrevoiusValue)
                    {
                        this.m_LINTimeBufferValue = (double)this.spinValueLIN.Value;
                    }
                    spinValueLIN.Maximum = MaxRecordSizeValue;
                    spinValueLIN.Minimum = MinRecordSizeValue;
                    spinValueLIN.DecimalPlaces = 0;
                    spinValueLIN.Increment = 1;
                    this.toolTipRingBufferSettings.SetToolTip(this.spinValueLIN, "Number of records shall be in the range of 200 to 50000");
                    if (MinRecordSizeValue <= m_LINRingBufferValue && MaxRecordSizeValue >= m_LINRingBufferValue)
                    {
                        spinValueLIN.Value = (decimal)m_LINRingBufferValue;
                    }
                    else
                    {
                        spinValueLIN.Value = DefaultRecordSizeValue;
                    }
                    lblforLINRingBufferType.Text = Records;
                    lblLINBufferErrMessage.Text = RecordSizeMessageText;
                }
                else
                {
                    if (restorePrevoiusValue)
                    {
                        this.m_LINRingBufferValue = (double)this.spinValueLIN.Value;
                    }
                    spinValueLIN.Maximum = new decimal(MaxTimeBufferValue);
                    spinValueLIN.Minimum = new decimal(MinTimeBufferValue);
                    spinValueLIN.DecimalPlaces = 2;
                    spinValueLIN.Increment = new decimal(0.5);
                    this.toolTipRingBufferSettings.SetToolTip(this.spinValueLIN, "Number of seconds shall be in the range of 0.05 to 15");
                    if (MinTimeBufferValue <= m_LINTimeBufferValue && MaxTimeBufferValue >= m_LINTimeBufferValue)
                    {
                        spinValueLIN.Value = (decimal)m_LINTimeBufferValue;
                    }
                    else
                    {
                        spinValueLIN.Value = (decimal)DefaultTimeBufferValue;
                    }
                    lblforLINRingBufferType.Text = Seconds;
                    lblLINBufferErrMessage.Text = TimeBufferMessageText;
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the btnOk control. 
        /// Sets the values in the XML and stores it in CurrentConfig.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnbtnOkClick(object sender, System.EventArgs e)
        {
            {
                // Both OK buttons use this handler, so OK on either tab commits every protocol
                // that exists, using the current state of both tabs.
                if (null != this.m_CANRTMonitoringOption)
                {
                    // The radio button, not the cached type field, decides the type written.
                    if (rdbtnCANTimeBuffer.Checked)
                    {
                        this.m_CANRTMonitoringOption.RingBufferType = RingBufferType.bRingBufferTypeTime;
                        // Only the value of the selected type is written; the option's other value
                        // is left as it was.
                        this.m_CANRTMonitoringOption.RingBufferTime = Convert.ToDouble(this.spinValueCAN.Value, System.Globalization.NumberFormatInfo.InvariantInfo);
                    }
                    else
                    {
                        this.m_CANRTMonitoringOption.RingBufferType = RingBufferType.bRingBufferTypeSize;
                        this.m_CANRTMonitoringOption.RingBufferSize = Convert.ToDouble(this.spinValueCAN.Value, System.Globalization.NumberFormatInfo.InvariantInfo);
                    }
                    this.m_CANRTMonitoringOption.SynchronizeWithGlobalTime = this.chkboxCANSynchToGlobalTime.Checked;
                    // The static flag follows the committed sync setting.
                    MonitoringAnimationNotifications.m_bCANSyncWithGlobalTime = this.m_CANRTMonitoringOption.SynchronizeWithGlobalTime;
                    (this.m_CANRTMonitoringOption as RTMonitoringOptions).CommitValue();
                }
            }

            {
                if (null != this.m_LINRTMonitoringOption)
                {
                    if (rdbtnLINTimeBuffer.Checked)
                    {
                        this.m_LINRTMonitoringOption.RingBufferType = RingBufferType.bRingBufferTypeTime;
                        this.m_LINRTMonitoringOption.RingBufferTime = Convert.ToDouble(this.spinValueLIN.Value, System.Globalization.NumberFormatInfo.InvariantInfo);
                    }
                    else
                    {
                        this.m_LINRTMonitoringOption.RingBufferType = RingBufferType.bRingBufferTypeSize;
                        this.m_LINRTMonitoringOption.RingBufferSize = Convert.ToDouble(this.spinValueLIN.Value, System.Globalization.NumberFormatInfo.InvariantInfo);
                    }
                    this.m_LINRTMonitoringOption.SynchronizeWithGlobalTime = this.chkboxLINSynchToGlobalTime.Checked;
                    MonitoringAnimationNotifications.m_bLINSyncWithGlobalTime = this.m_LINRTMonitoringOption.SynchronizeWithGlobalTime;
                    (this.m_LINRTMonitoringOption as RTMonitoringOptions).CommitValue();
                }
            }
            // Assigning the list to itself runs the property setter with the edited options.
            m_Configuration.RTMonitoringOptionsList = m_Configuration.RTMonitoringOptionsList;

            this.Close();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Handles the Click event of the btnHelp control. Displays the help page
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnbtnHelpClick(object sender, System.EventArgs e)
        {
            ErrorHandler.ShowHelp(this.Handle.ToInt32(), Convert.ToInt32(CommonHelpID.ConfigureMonitoringSettingsHelp));
        }

        /// <summary>
        /// Handles the CheckedChanged event of the CAN rdbtnCANRecordSizeBuffer and rdbtnCANTimeBuffer control.
        /// Configures spin to record size or time
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnCANBufferTypeChanged(object sender, EventArgs e)
        {
            // Only the time button's CheckedChanged is wired. It also fires when the button is
            // cleared by checking record size, so this one handler sees both directions.
            if (rdbtnCANRecordSizeBuffer.Checked)
            {
                this.CANRingBufferType = RingBufferType.bRingBufferTypeSize;
            }
            else if (rdbtnCANTimeBuffer.Checked)
            {
                this.CANRingBufferType = RingBufferType.bRingBufferTypeTime;
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the LIN rdbtnLINRecordSizeBuffer and rdbtnLINTimeBuffer control.
        /// Configures spin to record size or time
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnLINBufferTypeChanged(object sender, EventArgs e)
        {
            if (rdbtnLINRecordSizeBuffer.Checked)
            {
                this.LINRingBufferType = RingBufferType.bRingBufferTypeSize;
            }
            else if (rdbtnLINTimeBuffer.Checked)
            {
                this.LINRingBufferType = RingBufferType.bRingBufferTypeTime;
            }
        }

        /// <summary>
        /// This method is invoked whenever a spin box is changed using spin control.
        /// The new values get configured using the spin control
        /// </summary>
        /// <param name="sender">Caller</param>
        /// <param name="e">Arguments for the event</param>
        private void OnLINValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Checks the displayed text against the limits in force. This also runs while
                // ConfigureSpin is changing those limits.
                decimal currentValue = decimal.Parse(this.spinValueLIN.Text, System.Globalization.NumberFormatInfo.InvariantInfo);
                if (spinValueLIN.Minimum > currentValue || spinValueLIN.Maximum < currentValue)
                {
                    // Out of range: the cached value or default is reloaded with restore off, so
                    // neither cache takes the bad value.
                    ConfigureSpin(this.m_LINRingBufferType, false, ProtocolType.LIN);
                }
            }
            catch
            {
                // if the value provided is not a valid number such as 0.56ca ignore it.
            }
        }

        /// <summary>
        /// This method is invoked whenever a spin box is changed using spin control.
        /// The new values get configured using the spin control
        /// </summary>
        /// <param name="sender">Caller</param>
        /// <param name="e">Arguments for the event</param>
        private void OnCANValueChanged(object sender, EventArgs e)
        {
            try
            {
                decimal currentValue = decimal.Parse(this.spinValueCAN.Text, System.Globalization.NumberFormatInfo.InvariantInfo);
                if (spinValueCAN.Minimum > currentValue || spinValueCAN.Maximum < currentValue)
                {
                    // Same as the LIN case: restore is off, so neither cache is overwritten.
                    ConfigureSpin(this.m_CANRingBufferType, false, ProtocolType.CAN);
                }
            }
            catch
            {
                // if the value provided is not a valid number such as 0.56ca ignore it.
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the chkboxCANSynchToGlobalTime control.
        /// Sets LIN Synch with Global time, unless it is disabled, to the state of CAN Synch with Global time
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void chkboxCANSynchToGlobalTime_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking one sync box copies its state to the other unless that box is disabled. The
            // flags stop the echo: a CAN change sets m_bCheckedChangedCAN, and the LIN event it
            // causes only clears that flag instead of copying back.
            if (false == this.m_bCheckedChangedLIN && this.chkboxLINSynchToGlobalTime.Enabled)
            {
                this.m_bCheckedChangedCAN = true;
                this.chkboxLINSynchToGlobalTime.Checked = this.chkboxCANSynchToGlobalTime.Checked;
            }
            else
            {
                // Reached for the echo of a LIN change or when the LIN box is disabled; clearing
                // the flag readies the pair for the next user change.
                this.m_bCheckedChangedLIN = false;
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the chkboxLINSynchToGlobalTime control.
        /// Sets CAN Synch with Global time, unless it is disabled, to the state of LIN Synch with Global time
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void chkboxLINSynchToGlobalTime_CheckedChanged(object sender, EventArgs e)
        {
            if (false == this.m_bCheckedChangedCAN && this.chkboxCANSynchToGlobalTime.Enabled)
            {
                // Mirrors the CAN handler with the roles swapped.
                this.m_bCheckedChangedLIN = true;
                this.chkboxCANSynchToGlobalTime.Checked = this.chkboxLINSynchToGlobalTime.Checked;
            }
            else
            {
                this.m_bCheckedChangedCAN = false;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources that are being used.
        /// </summary>
        /// <param name="disposing">Whether the resources have to be disposed or not</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes all the Controls
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConfigureMonitoringSettings));
            this.tabControlMonitoringSettings = new TabControl();
            this.canMonitoringSettingsTab = new TabPage();
            this.groupRadioButtons = new GroupBox();
            this.chkboxCANSynchToGlobalTime = new CheckBox();
            this.groupBox1 = new GroupBox();
            this.lblforRingBufferType = new Label();
            this.spinValueCAN = new NumericUpDown();
            this.lblUnit = new Label();
            this.grpTypeofRingBuffer = new GroupBox();
            this.rdbtnCANRecordSizeBuffer = new RadioButton();
            this.rdbtnCANTimeBuffer = new RadioButton();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.lblBufferErrMessage = new Label();
            this.btnHelp = new Button();
            this.linMonitoringSettingsTab = new TabPage();
            this.groupBox2 = new GroupBox();
            this.chkboxLINSynchToGlobalTime = new CheckBox();
            this.groupBox3 = new GroupBox();
            this.lblforLINRingBufferType = new Label();
            this.spinValueLIN = new NumericUpDown();
            this.label2 = new Label();
            this.groupBox4 = new GroupBox();
            this.rdbtnLINRecordSizeBuffer = new RadioButton();
            this.rdbtnLINTimeBuffer = new RadioButton();
            this.btnLINCancel = new Button();
            this.btnLINOk = new Button();
            this.lblLINBufferErrMessage = new Label();
            this.btnLINHelp = new Button();
            this.toolTipRingBufferSettings = new ToolTip(components);
            this.toolTip1 = new ToolTip(components);
            this.tabControlMonitoringSettings.SuspendLayout();
            this.canMonitoringSettingsTab.SuspendLayout();
            this.groupRadioButtons.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)(this.spinValueCAN)).BeginInit();
            this.grpTypeofRingBuffer.SuspendLayout();
            this.linMonitoringSettingsTab.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((ISupportInitialize)(this.spinValueLIN)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            //
            // tabControlMonitoringSettings
            //
            this.tabControlMonitoringSettings.Controls.Add(this.canMonitoringSettingsTab);
            this.tabControlMonitoringSettings.Controls.Add(this.linMonitoringSettingsTab);
            resources.ApplyResources(this.tabControlMonitoringSettings, "tabControlMonitoringSettings");
            this.tabControlMonitoringSettings.Name = "tabControlMonitoringSettings";
            this.tabControlMonitoringSettings.SelectedIndex = 0;
            //
            // canMonitoringSettingsTab
            //
            this.canMonitoringSettingsTab.Controls.Add(this.groupRadioButtons);
            this.canMonitoringSettingsTab.Controls.Add(this.groupBox1);
            this.canMonitoringSettingsTab.Controls.Add(this.btnCancel);
            this.canMonitoringSettingsTab.Controls.Add(this.btnOk);
            this.canMonitoringSettingsTab.Controls.Add(this.lblBufferErrMessage);
            this.canMonitoringSettingsTab.Controls.Add(this.btnHelp);
            resources.ApplyResources(this.canMonitoringSettingsTab, "canMonitoringSettingsTab");
            this.canMonitoringSettingsTab.Name = "canMonitoringSettingsTab";
            this.canMonitoringSettingsTab.UseVisualStyleBackColor = true;
            //
            // groupRadioButtons
            //
            this.groupRadioButtons.Controls.Add(this.chkboxCANSynchToGlobalTime);
            resources.ApplyResources(this.groupRadioButtons, "groupRadioButtons");
            this.groupRadioButtons.Name = "groupRadioButtons";
            this.groupRadioButtons.TabStop = false;
            //
            // chkboxCANSynchToGlobalTime
            //
            resources.ApplyResources(this.chkboxCANSynchToGlobalTime, "chkboxCANSynchToGlobalTime");
            this.chkboxCANSynchToGlobalTime.Name = "chkboxCANSynchToGlobalTime";
            this.chkboxCANSynchToGlobalTime.UseVisualStyleBackColor = true;
            this.chkboxCANSynchToGlobalTime.CheckedChanged += new System.EventHandler(this.chkboxCANSynchToGlobalTime_CheckedChanged);
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.lblforRingBufferType);
            this.groupBox1.Controls.Add(this.spinValueCAN);
            this.groupBox1.Controls.Add(this.lblUnit);
            this.groupBox1.Controls.Add(this.grpTypeofRingBuffer);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            //
            // lblforRingBufferType
            //
            resources.ApplyResources(this.lblforRingBufferType, "lblforRingBufferType");
            this.lblforRingBufferType.ForeColor = SystemColors.ControlText;
            this.lblforRingBufferType.Name = "lblforRingBufferType";
            //
            // spinValueCAN
            //
            resources.ApplyResources(this.spinValueCAN, "spinValueCAN");
            this.spinValueCAN.Maximum = new decimal(new int[] { MaxRecordSizeValue, 0, 0, 0 });
            this.spinValueCAN.Minimum = new decimal(new int[] { 199, 0, 0, 0 });
            this.spinValueCAN.Name = "spinValueCAN";
            this.spinValueCAN.Value = new decimal(new int[] { DefaultRecordSizeValue, 0, 0, 0 });
            this.spinValueCAN.ValueChanged += new System.EventHandler(this.OnCANValueChanged);
            //
            // lblUnit
            //
            resources.ApplyResources(this.lblUnit, "lblUnit");
            this.lblUnit.Name = "lblUnit";
            //
            // grpTypeofRingBuffer
            //
            this.grpTypeofRingBuffer.Controls.Add(this.rdbtnCANRecordSizeBuffer);
            this.grpTypeofRingBuffer.Controls.Add(this.rdbtnCANTimeBuffer);
            resources.ApplyResources(this.grpTypeofRingBuffer, "grpTypeofRingBuffer");
            this.grpTypeofRingBuffer.Name = "grpTypeofRingBuffer";
            this.grpTypeofRingBuffer.TabStop = false;
            //
            // rdbtnCANRecordSizeBuffer
            //
            resources.ApplyResources(this.rdbtnCANRecordSizeBuffer, "rdbtnCANRecordSizeBuffer");
            this.rdbtnCANRecordSizeBuffer.Checked = true;
            this.rdbtnCANRecordSizeBuffer.Name = "rdbtnCANRecordSizeBuffer";
            this.rdbtnCANRecordSizeBuffer.TabStop = true;
            this.rdbtnCANRecordSizeBuffer.UseVisualStyleBackColor = true;
            //
            // rdbtnCANTimeBuffer
            //
            resources.ApplyResources(this.rdbtnCANTimeBuffer, "rdbtnCANTimeBuffer");
            this.rdbtnCANTimeBuffer.Name = "rdbtnCANTimeBuffer";
            this.rdbtnCANTimeBuffer.UseVisualStyleBackColor = true;
            this.rdbtnCANTimeBuffer.CheckedChanged += new System.EventHandler(this.OnCANBufferTypeChanged);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // btnOk
            //
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.OnbtnOkClick);
            //
            // lblBufferErrMessage
            //
            this.lblBufferErrMessage.BorderStyle = BorderStyle.Fixed3D;
            this.lblBufferErrMessage.ForeColor = SystemColors.ControlText;
            resources.ApplyResources(this.lblBufferErrMessage, "lblBufferErrMessage");
            this.lblBufferErrMessage.Name = "lblBufferErrMessage";
            //
            // btnHelp
            //
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.OnbtnHelpClick);
            //
            // linMonitoringSettingsTab
            //
            this.linMonitoringSettingsTab.Controls.Add(this.groupBox2);
            this.linMonitoringSettingsTab.Controls.Add(this.groupBox3);
            this.linMonitoringSettingsTab.Controls.Add(this.btnLINCancel);
            this.linMonitoringSettingsTab.Controls.Add(this.btnLINOk);
            this.linMonitoringSettingsTab.Controls.Add(this.lblLINBufferErrMessage);
            this.linMonitoringSettingsTab.Controls.Add(this.btnLINHelp);
            resources.ApplyResources(this.linMonitoringSettingsTab, "linMonitoringSettingsTab");
            this.linMonitoringSettingsTab.Name = "linMonitoringSettingsTab";
            this.linMonitoringSettingsTab.UseVisualStyleBackColor = true;
            //
            // groupBox2
            //
            this.groupBox2.Controls.Add(this.chkboxLINSynchToGlobalTime);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            //
            // chkboxLINSynchToGlobalTime
            //
            resources.ApplyResources(this.chkboxLINSynchToGlobalTime, "chkboxLINSynchToGlobalTime");
            this.chkboxLINSynchToGlobalTime.Name = "chkboxLINSynchToGlobalTime";
            this.chkboxLINSynchToGlobalTime.UseVisualStyleBackColor = true;
            this.chkboxLINSynchToGlobalTime.CheckedChanged += new System.EventHandler(this.chkboxLINSynchToGlobalTime_CheckedChanged);
            //
            // groupBox3
            //
            this.groupBox3.Controls.Add(this.lblforLINRingBufferType);
            this.groupBox3.Controls.Add(this.spinValueLIN);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.groupBox4);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            //
            // lblforLINRingBufferType
            //
            resources.ApplyResources(this.lblforLINRingBufferType, "lblforLINRingBufferType");
            this.lblforLINRingBufferType.ForeColor = SystemColors.ControlText;
            this.lblforLINRingBufferType.Name = "lblforLINRingBufferType";
            //
            // spinValueLIN
            //
            resources.ApplyResources(this.spinValueLIN, "spinValueLIN");
            this.spinValueLIN.Maximum = new decimal(new int[] { MaxRecordSizeValue, 0, 0, 0 });
            this.spinValueLIN.Minimum = new decimal(new int[] { 199, 0, 0, 0 });
            this.spinValueLIN.Name = "spinValueLIN";
            this.spinValueLIN.Value = new decimal(new int[] { DefaultRecordSizeValue, 0, 0, 0 });
            this.spinValueLIN.ValueChanged += new System.EventHandler(this.OnLINValueChanged);
            //
            // label2
            //
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            //
            // groupBox4
            //
            this.groupBox4.Controls.Add(this.rdbtnLINRecordSizeBuffer);
            this.groupBox4.Controls.Add(this.rdbtnLINTimeBuffer);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            //
            // rdbtnLINRecordSizeBuffer
            //
            resources.ApplyResources(this.rdbtnLINRecordSizeBuffer, "rdbtnLINRecordSizeBuffer");
            this.rdbtnLINRecordSizeBuffer.Checked = true;
            this.rdbtnLINRecordSizeBuffer.Name = "rdbtnLINRecordSizeBuffer";
            this.rdbtnLINRecordSizeBuffer.TabStop = true;
            this.rdbtnLINRecordSizeBuffer.UseVisualStyleBackColor = true;
            //
            // rdbtnLINTimeBuffer
            //
            resources.ApplyResources(this.rdbtnLINTimeBuffer, "rdbtnLINTimeBuffer");
            this.rdbtnLINTimeBuffer.Name = "rdbtnLINTimeBuffer";
            this.rdbtnLINTimeBuffer.UseVisualStyleBackColor = true;
            this.rdbtnLINTimeBuffer.CheckedChanged += new System.EventHandler(this.OnLINBufferTypeChanged);
            //
            // btnLINCancel
            //
            this.btnLINCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnLINCancel, "btnLINCancel");
            this.btnLINCancel.Name = "btnLINCancel";
            this.btnLINCancel.UseVisualStyleBackColor = true;
            //
            // btnLINOk
            //
            resources.ApplyResources(this.btnLINOk, "btnLINOk");
            this.btnLINOk.Name = "btnLINOk";
            this.btnLINOk.UseVisualStyleBackColor = true;
            this.btnLINOk.Click += new System.EventHandler(this.OnbtnOkClick);
            //
            // lblLINBufferErrMessage
            //
            this.lblLINBufferErrMessage.BorderStyle = BorderStyle.Fixed3D;
            this.lblLINBufferErrMessage.ForeColor = SystemColors.ControlText;
            resources.ApplyResources(this.lblLINBufferErrMessage, "lblLINBufferErrMessage");
            this.lblLINBufferErrMessage.Name = "lblLINBufferErrMessage";
            //
            // btnLINHelp
            //
            resources.ApplyResources(this.btnLINHelp, "btnLINHelp");
            this.btnLINHelp.Name = "btnLINHelp";
            this.btnLINHelp.UseVisualStyleBackColor = true;
            this.btnLINHelp.Click += new System.EventHandler(this.OnbtnHelpClick);
            //
            // ConfigureMonitoringSettings
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(tabControlMonitoringSettings);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigureMonitoringSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.OnGlobalCANMonitoringLoad);
            this.tabControlMonitoringSettings.ResumeLayout(false);
            this.canMonitoringSettingsTab.ResumeLayout(false);
            this.groupRadioButtons.ResumeLayout(false);
            this.groupRadioButtons.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)(this.spinValueCAN)).EndInit();
            this.grpTypeofRingBuffer.ResumeLayout(false);
            this.grpTypeofRingBuffer.PerformLayout();
            this.linMonitoringSettingsTab.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((ISupportInitialize)(this.spinValueLIN)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
