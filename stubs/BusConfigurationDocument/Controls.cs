// Stand-in for BusNavigator's API: the host controls and the host dialog (UDDBWizard) that the plug-in uses.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    /// <summary>A text box that takes digits, and a decimal point where AllowDecimal.</summary>
    public class NumericTextBox : TextBox
    {
        public bool AllowDecimal { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            bool decimalPoint = AllowDecimal && e.KeyChar.ToString() == separator && !Text.Contains(separator);
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && !decimalPoint)
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }

    /// <summary>A spin box with Minimum, Maximum and CurrentValue.</summary>
    public class CustomSpinControl : NumericUpDown
    {
        public CustomSpinControl()
        {
            Maximum = decimal.MaxValue;
        }

        public double CurrentValue
        {
            get => (double)Value;
            set => Value = Math.Max(Minimum, Math.Min(Maximum, (decimal)value));
        }
    }

    /// <summary>The flows of BusNavigator's UDDB wizard.</summary>
    public enum WizardFlows { AddDatabase, AddMessage, ConfigureMessage, UpdateDatabase }

    /// <summary>BusNavigator's UDDB wizard: a plain form that shows what it was opened for, with OK and Cancel.</summary>
    public class UDDBWizard : Form
    {
        public UDDBWizard(object target) : this(target, WizardFlows.AddDatabase) { }

        public UDDBWizard(object target, WizardFlows flow)
        {
            Target = target;
            Flow = target is Automation.Internal.IBnMessage ? WizardFlows.ConfigureMessage
                : target is Automation.Internal.IBnCommunicationMatrix && flow == WizardFlows.AddDatabase ? WizardFlows.AddMessage
                : flow;
            Text = "UDDB Wizard";
            ClientSize = new Size(360, 110);
            Controls.Add(new Label { Text = Flow + ": " + target, Location = new Point(12, 12), Size = new Size(336, 40) });
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 75) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 75) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public object Target { get; }
        public WizardFlows Flow { get; }
    }
}
