using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Internal;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace torneTec.BusNavigator.BusContextMenuProvider.Tests
{
    /// <summary>Plays BusNavigator's part in the tests: a sample configuration, right-clicks and answers to dialogs.</summary>
    internal class Host : IDisposable
    {
        public readonly BusContextMenuProvider Provider = new BusContextMenuProvider();
        public readonly Container Components = new Container();
        public readonly List<ErrorMessage> Messages = new List<ErrorMessage>();
        public DialogResultCode Answer = DialogResultCode.Yes;
        public readonly BusConfiguration Config = new BusConfiguration("Config") { SystemType = SystemType.PADAC };
        public readonly Hardware CanHw, LinHw, FlxHw;
        public readonly Controller CanCtrl, LinCtrl, FlxCtrl;
        public readonly CommunicationMatrix CanDb, LinDb, FlxDb;
        public readonly BusConfigurationDocument.Message CanRx, CanTx, LinRx, LinTx, Dynamic;
        public readonly CommunicationMatrix Uddb;
        public readonly Gateway Gateway;
        public readonly Logging Logging;
        public readonly Replay Replay;

        public Host()
        {
            ErrorHandler.Hook = m => { Messages.Add(m); return Answer; };
            Processor master = (Processor)Config.MasterProcessor;
            CanHw = master.AddHardware(BusType.CAN, "CAN_HW");
            LinHw = master.AddHardware(BusType.LIN, "LIN_HW");
            FlxHw = master.AddHardware(BusType.FLEXRAY, "FLX_HW");
            CanCtrl = CanHw.Controllers.Add("CAN_1");
            LinCtrl = LinHw.Controllers.Add("LIN_1");
            FlxCtrl = FlxHw.Controllers.Add("FLX_1");
            CanDb = CanCtrl.CommunicationMatrices.Add("CanDb", DataBaseType.DBC);
            LinDb = LinCtrl.CommunicationMatrices.Add("LinDb", DataBaseType.LDF);
            FlxDb = FlxCtrl.CommunicationMatrices.Add("FlxDb", DataBaseType.FIBEX);
            Messages canMessages = CanDb.NetworkNodes.Add("CanEcu").Channels.Add("CanCh").BusMessages;
            CanRx = canMessages.Add("CanRx", 0x100, Direction.RX, MessageType.Event);
            CanTx = canMessages.Add("CanTx", 0x200, Direction.TX, MessageType.Event);
            Messages linMessages = LinDb.NetworkNodes.Add("LinEcu").Channels.Add("LinCh").BusMessages;
            LinRx = linMessages.Add("LinRx", 0x10, Direction.RX, MessageType.Event);
            LinTx = linMessages.Add("LinTx", 0x11, Direction.TX, MessageType.Event);
            FlxDb.NetworkNodes.Add("FlxEcu").Channels.Add("ChA").BusMessages.Add("Frame1", 5, Direction.TX, MessageType.Event);
            Uddb = CanCtrl.CommunicationMatrices.Add("Uddb", DataBaseType.UNSUPPORTED_DATABASE);
            Dynamic = Uddb.NetworkNodes.Add("UddbEcu").Channels.Add("UddbCh").BusMessages.Add("Dyn", 0x300, Direction.TX, MessageType.Dynamic);
            Gateway = new Gateway("GW", CanCtrl, CanHw.Controllers.Add("CAN_2"));
            Config.Gateways.Add(Gateway);
            Logging = (Logging)Config.Loggings.Add(ProtocolType.CAN);
            Replay = new Replay { Name = "Replay_1" };
            CanCtrl.Replays.Add(Replay);
        }

        /// <summary>Right-clicks an item as BusNavigator does and returns its menu.</summary>
        public ContextMenuStrip Menu(object item) => Provider.GetContextMenu(item, Components);

        /// <summary>Clicks the item named name of the item's menu.</summary>
        public void Click(object item, string name) => Item(Menu(item), name).PerformClick();

        public static ToolStripItem Item(ContextMenuStrip menu, string name) => menu.Items.Find(name, false).Single();

        /// <summary>Runs action on the first dialog of type T that opens, from inside its modal loop.</summary>
        public static void OnDialog<T>(Action<T> action) where T : Form
        {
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

        public static void Press(Control parent, string button) => Find<Button>(parent, button).PerformClick();

        public void Dispose()
        {
            ErrorHandler.Hook = null;
            Components.Dispose();
        }
    }
}
