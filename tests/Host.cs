using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Internal;
using torneTec.BusNavigator.Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace torneTec.BusNavigator.BusContextMenuProvider.Tests
{
    /// <summary>Plays BusNavigator's part in the tests: the example's sample configuration, right-clicks and answers to dialogs.</summary>
    internal class Host : SampleConfiguration, IDisposable
    {
        public readonly BusContextMenuProvider Provider = new BusContextMenuProvider();
        public readonly Container Components = new Container();
        public readonly List<ErrorMessage> Messages = new List<ErrorMessage>();
        public DialogResultCode Answer = DialogResultCode.Yes;

        public Host()
        {
            // The hook is static, so it records every message and returns the preset answer in
            // place of a shown message; the assembly disables parallel tests for this reason.
            ErrorHandler.Hook = m => { Messages.Add(m); return Answer; };
        }

        /// <summary>Right-clicks an item as BusNavigator does and returns its menu.</summary>
        public ContextMenuStrip Menu(object item) => Provider.GetContextMenu(item, Components);

        /// <summary>Clicks the item named name of the item's menu.</summary>
        public void Click(object item, string name) => Item(Menu(item), name).PerformClick();

        /// <summary>
        /// Only top-level menu items are searched, and Single fails if the name is missing or
        /// repeated.
        /// </summary>
        public static ToolStripItem Item(ContextMenuStrip menu, string name) => menu.Items.Find(name, false).Single();

        /// <summary>Runs action on the first dialog of type T that opens, from inside its modal loop.</summary>
        public static void OnDialog<T>(Action<T> action) where T : Form
        {
            // There is no using here because the timer must outlive this method; it disposes
            // itself once the dialog is found.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                timer.Stop();
                timer.Dispose();
                action(form);
            };
            timer.Start();
        }

        /// <summary>Finds a control of a dialog by its name.</summary>
        public static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        /// <summary>Every control inside parent, at any depth.</summary>
        public static IEnumerable<Control> Descendants(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        public static void Press(Control parent, string button) => Find<Button>(parent, button).PerformClick();

        public void Dispose()
        {
            // The hook is cleared so that later tests do not report into this host's message list.
            ErrorHandler.Hook = null;
            Components.Dispose();
        }
    }
}
