/*
 * Builds a small bus configuration in code for the example form. The constructor fills the model
 * under the master processor and keeps the parts it creates in public readonly fields so that
 * other code can reach them directly. Creation runs top-down because each step adds to a
 * collection of the object made just before: hardware, then controllers, communication matrices,
 * network nodes, channels and messages. The gateway needs both CAN controllers to exist first, and
 * the filter, logging and replay come last.
 */
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.BusConfigurationDocument;

namespace torneTec.BusNavigator.Example
{
    /// <summary>
    /// A sample bus configuration in the stand-in's model: CAN, LIN and FlexRay hardware, each with a controller and a
    /// database holding a network node with a channel and an RX, a TX and an RX/TX message; a UDDB database with a dynamic
    /// message; a gateway between the two CAN controllers; a configuration-level filter; a logging, monitors and a replay.
    /// </summary>
    public class SampleConfiguration
    {
        public readonly BusConfiguration Config = new BusConfiguration("Config") { SystemType = SystemType.PADAC };
        public readonly Hardware CanHw, LinHw, FlxHw;
        public readonly Controller CanCtrl, CanCtrl2, LinCtrl, FlxCtrl;
        public readonly CommunicationMatrix CanDb, LinDb, FlxDb, Uddb;
        public readonly Message CanRx, CanTx, CanRxTx, LinRx, LinTx, LinRxTx, Frame, Dynamic;
        public readonly Gateway Gateway;
        public readonly Logging Logging;
        public readonly Replay Replay;
        public readonly MonitoringFilter Filter;

        public SampleConfiguration()
        {
            // The master processor must be a Processor for AddHardware to be reached.
            Processor master = (Processor)Config.MasterProcessor;
            CanHw = master.AddHardware(BusType.CAN, "CAN_HW");
            LinHw = master.AddHardware(BusType.LIN, "LIN_HW");
            FlxHw = master.AddHardware(BusType.FLEXRAY, "FLX_HW");
            // Two controllers on the CAN hardware give the gateway its two ends.
            CanCtrl = CanHw.Controllers.Add("CAN_1");
            CanCtrl2 = CanHw.Controllers.Add("CAN_2");
            LinCtrl = LinHw.Controllers.Add("LIN_1");
            FlxCtrl = FlxHw.Controllers.Add("FLX_1");
            CanDb = CanCtrl.CommunicationMatrices.Add("CanDb", DataBaseType.DBC);
            // Only CanDb is set Active; the other matrices keep whatever default Add gives them.
            CanDb.Active = true;
            LinDb = LinCtrl.CommunicationMatrices.Add("LinDb", DataBaseType.LDF);
            FlxDb = FlxCtrl.CommunicationMatrices.Add("FlxDb", DataBaseType.FIBEX);
            // A single chain creates the network node and channel and keeps only the channel's
            // message collection.
            Messages can = CanDb.NetworkNodes.Add("CanEcu").Channels.Add("CanCh").BusMessages;
            // Each CAN message gets a different second argument and direction, so RX, TX and RX/TX
            // all occur once.
            CanRx = can.Add("CanRx", 0x100, Direction.RX, MessageType.Event);
            CanTx = can.Add("CanTx", 0x200, Direction.TX, MessageType.Event);
            CanRxTx = can.Add("CanRxTx", 0x280, Direction.RXTX, MessageType.ECUEvent);
            Messages lin = LinDb.NetworkNodes.Add("LinEcu").Channels.Add("LinCh").BusMessages;
            LinRx = lin.Add("LinRx", 0x10, Direction.RX, MessageType.Event);
            LinTx = lin.Add("LinTx", 0x11, Direction.TX, MessageType.Event);
            LinRxTx = lin.Add("LinRxTx", 0x12, Direction.RXTX, MessageType.Event);
            Messages flx = FlxDb.NetworkNodes.Add("FlxEcu").Channels.Add("ChA").BusMessages;
            Frame = flx.Add("Frame1", 5, Direction.TX, MessageType.Event);
            // Frame2 and Frame3 are added to the channel but not kept in fields; only Frame1 is.
            flx.Add("Frame2", 6, Direction.RX, MessageType.Event);
            flx.Add("Frame3", 7, Direction.RXTX, MessageType.Event);
            // Uddb is a second matrix on the same CAN controller, so CAN_1 carries two databases.
            Uddb = CanCtrl.CommunicationMatrices.Add("Uddb", DataBaseType.UNSUPPORTED_DATABASE);
            Dynamic = Uddb.NetworkNodes.Add("UddbEcu").Channels.Add("UddbCh").BusMessages.Add("Dyn", 0x300, Direction.TX, MessageType.Dynamic);
            Gateway = new Gateway("GW", CanCtrl, CanCtrl2);
            // The gateway's first controller gets a network node matching CanEcu, with one filter.
            Gateway.GWController1.GWCommunicationMatrix.GWNetworkNodes.Add("CanEcu").GWFilters.Add("GW filter");
            Config.Gateways.Add(Gateway);
            // Add returns a base type, so the result is cast back to MonitoringFilter and then
            // named.
            Filter = (MonitoringFilter)Config.MonitoringFilters.Add(ProtocolType.CAN);
            Filter.Name = "Filter_1";
            Logging = (Logging)Config.Loggings.Add(ProtocolType.CAN);
            // The replay is attached to CAN_1, where the tree shows it under that controller.
            Replay = new Replay { Name = "Replay_1" };
            CanCtrl.Replays.Add(Replay);
        }
    }
}
