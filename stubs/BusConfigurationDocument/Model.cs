// Stand-in for BusNavigator's API: a plain in-memory object model (configuration -> processors -> hardware ->
// controllers -> databases -> network nodes -> channels -> messages, with filters, loggings, monitors, replays and
// gateways). It keeps what is set and holds what is added; no document loading, no bus access.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.Internal;

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    /// <summary>Base of every model object: a name, a parent and the collection that holds it.</summary>
    public abstract class BnObject : IDeletable
    {
        internal IList m_Owner;

        public string Name { get; set; }
        public object Parent { get; set; }

        /// <summary>Removes the object from its parent's collection.</summary>
        public virtual void Delete()
        {
            if (m_Owner != null)
                m_Owner.Remove(this);
        }

        public override string ToString() => Name;
    }

    /// <summary>An automation-style collection: Count, Item(index), enumeration; adding sets the child's parent.</summary>
    public class BnCollection<T> : ArrayList where T : class
    {
        public BnCollection(object parent) { Parent = parent; }

        public object Parent { get; set; }

        public T Item(int index) => (T)this[index];

        public override int Add(object value)
        {
            if (value is BnObject child)
            {
                child.m_Owner = this;
                if (child.Parent == null)
                    child.Parent = Parent;
            }
            return base.Add(value);
        }

        public override void Remove(object obj)
        {
            if (obj is BnObject child && child.m_Owner == this)
                child.m_Owner = null;
            base.Remove(obj);
        }

        internal TItem Append<TItem>(TItem item) where TItem : T
        {
            Add(item);
            return item;
        }
    }

    public class BusConfiguration : BnObject, IBnBusConfiguration, IBnBusConfigurationBase, IBusConfigurationInternal, IMonitoringFilterSupport
    {
        public BusConfiguration(string name)
        {
            Name = name;
            MasterProcessor = new Processor("Master") { Parent = this };
            SlaveProcessors = new BnCollection<IBnProcessor>(this);
            MonitoringFilters = new MonitoringFilters(this);
            Loggings = new Loggings(this);
            Monitors = new Monitors(this);
            Monitors.Add(ProtocolType.CAN);
            Monitors.Add(ProtocolType.LIN);
            RTMonitoringOptionsList = new RTMonitoringOptionsList();
            Gateways = new BnCollection<IBnGateway>(this);
            LayoutGenerator = new LayoutGenerator();
            BusNavigatorScriptEngine = new object();
            MonitoringSupported = true;
        }

        public IBnProcessor MasterProcessor { get; }
        public BnCollection<IBnProcessor> SlaveProcessors { get; }
        IEnumerable IBnBusConfiguration.SlaveProcessors => SlaveProcessors;
        public IBnMonitoringFilters MonitoringFilters { get; }
        IBnMonitoringFilters IMonitoringFilterSupport.Filters => MonitoringFilters;
        public Loggings Loggings { get; }
        public Monitors Monitors { get; }
        public RTMonitoringOptionsList RTMonitoringOptionsList { get; set; }
        public BnCollection<IBnGateway> Gateways { get; }
        public SystemType SystemType { get; set; }
        public bool IsOnline { get; set; }
        /// <summary>Whether this configuration's hardware can monitor and log (read by ConfigurationHelper.IsMonitoringSupported).</summary>
        public bool MonitoringSupported { get; set; }
        public LayoutGenerator LayoutGenerator { get; }
        /// <summary>The script engine; null where the configuration has none.</summary>
        public object BusNavigatorScriptEngine { get; set; }
        public string SystemName => Name;
        /// <summary>How often ConfigurationHelper.ConfigurationUpdated reported a change.</summary>
        public int UpdateCount { get; set; }
        public string TXLayoutNameMacro { get; private set; }
        public string RXLayoutNameMacro { get; private set; }

        public IEnumerable<IBnProcessor> Processors => new[] { MasterProcessor }.Concat(SlaveProcessors.Cast<IBnProcessor>());
        public IEnumerable<Hardware> AllHardware => Processors.Cast<Processor>().SelectMany(p => p.Hardware);
        public IEnumerable<Controller> AllControllers => AllHardware.SelectMany(h => h.Controllers.Cast<Controller>());
        public IEnumerable<IBnReplay> AllReplays => AllControllers.SelectMany(c => c.Replays.Cast<IBnReplay>());

        public IEnumerable<IBnMonitoringFilter> AllFilters =>
            MonitoringFilters.Cast<IBnMonitoringFilter>()
                .Concat(AllHardware.SelectMany(h => h.MonitoringFilters.Cast<IBnMonitoringFilter>()))
                .Concat(AllControllers.SelectMany(c => c.MonitoringFilters.Cast<IBnMonitoringFilter>()));

        public IEnumerable<IBnLogging> AllLoggings =>
            Loggings.Cast<IBnLogging>()
                .Concat(AllHardware.SelectMany(h => h.Loggings.Cast<IBnLogging>()))
                .Concat(AllControllers.SelectMany(c => c.Loggings.Cast<IBnLogging>()))
                .Concat(AllFilters.SelectMany(f => f.Loggings.Cast<IBnLogging>()));

        public IEnumerable<IBnMonitor> AllMonitors =>
            Monitors.Cast<IBnMonitor>()
                .Concat(AllHardware.Select(h => h.Monitor))
                .Concat(AllControllers.SelectMany(c => c.Monitors.Cast<IBnMonitor>()))
                .Concat(AllFilters.Select(f => f.Monitor));

        public bool IsReplayRunning => AllReplays.Any(r => r.IsReplayRunning);

        public bool IsMonitoring(IBnController controller) =>
            AllMonitors.Any(m => m.IsMonitoring && (controller == null || ConfigurationHelper.GetParent<IBnController>(m) == controller));

        public bool MonitorNameInUse(string name) =>
            AllMonitors.Any(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase));

        public void RaiseLayoutNameMacrosChagedEvent(string txMacro, string rxMacro)
        {
            TXLayoutNameMacro = txMacro;
            RXLayoutNameMacro = rxMacro;
        }

        public void DeactivateAllReplays()
        {
            foreach (IBnReplay replay in AllReplays)
                replay.Active = false;
        }
    }

    public class Processor : BnObject, IBnProcessor
    {
        public Processor(string name) { Name = name; }

        public IBnHardware CANHardware { get; private set; }
        public IBnHardware LINHardware { get; private set; }
        public IBnHardware FlexRayHardware { get; private set; }
        public IEnumerable<Hardware> Hardware => new[] { CANHardware, LINHardware, FlexRayHardware }.Where(h => h != null).Cast<Hardware>();

        /// <summary>Puts a hardware of the given bus type into this processor.</summary>
        public Hardware AddHardware(BusType busType, string name)
        {
            Hardware hardware = new Hardware(name, busType) { Parent = this };
            if (busType == BusType.CAN) CANHardware = hardware;
            else if (busType == BusType.LIN) LINHardware = hardware;
            else FlexRayHardware = hardware;
            return hardware;
        }
    }

    public class Hardware : BnObject, IBnHardware, IHardwareInternal, IMonitoringFilterSupport
    {
        public Hardware(string name, BusType busType)
        {
            Name = name;
            BusType = busType;
            Controllers = new Controllers(this);
            MonitoringFilters = new MonitoringFilters(this);
            Loggings = new Loggings(this);
            Monitor = new Monitor(HardwareType) { Name = name + " Monitor", Parent = this };
            LINMonitoringSupported = true;
        }

        public BusType BusType { get; }
        public ProtocolType HardwareType => ConfigurationHelper.BusType2ProtocolType(BusType);
        public Controllers Controllers { get; }
        public IBnMonitoringFilters MonitoringFilters { get; }
        IBnMonitoringFilters IMonitoringFilterSupport.Filters => MonitoringFilters;
        public Loggings Loggings { get; }
        public IBnMonitor Monitor { get; }
        /// <summary>Whether this (LIN) hardware can monitor (read by ConfigurationHelper.IsLINMonitoringSupported).</summary>
        public bool LINMonitoringSupported { get; set; }
    }

    public class Controllers : BnCollection<IBnController>
    {
        public Controllers(Hardware parent) : base(parent) { }

        public Controller Add(string name) => Append(new Controller(name, ((Hardware)Parent).HardwareType) { Parent = Parent });
    }

    public class Controller : BnObject, IBnController, IControllerInternal, IMonitoringFilterSupport
    {
        public Controller(string name, ProtocolType protocolType)
        {
            Name = name;
            CommunicationMatrices = new CommunicationMatrices(this);
            MonitoringFilters = new MonitoringFilters(this);
            Loggings = new Loggings(this);
            Monitors = new Monitors(this);
            Replays = new Replays(this);
            DatabasesAddable = true;
            if (protocolType != ProtocolType.FLEXRAY)
                Monitors.Add(protocolType).Name = name + " Monitor";
        }

        public CommunicationMatrices CommunicationMatrices { get; }

        /// <summary>The controller's active database of its own (non-UDDB) kind.</summary>
        public IBnCommunicationMatrix ActiveCommunicationMatrix =>
            CommunicationMatrices.Cast<IBnCommunicationMatrix>().FirstOrDefault(m => m.Active && m.DataBaseType != DataBaseType.UNSUPPORTED_DATABASE);

        public IBnMonitoringFilters MonitoringFilters { get; }
        IBnMonitoringFilters IMonitoringFilterSupport.Filters => MonitoringFilters;
        public Loggings Loggings { get; }
        public Monitors Monitors { get; }
        public Replays Replays { get; }
        public VisualizationFilter VisualizationFilter { get; set; }
        /// <summary>Whether a database may be added (read by ConfigurationHelper.CanAddDatabase).</summary>
        public bool DatabasesAddable { get; set; }
    }

    public class CommunicationMatrices : BnCollection<IBnCommunicationMatrix>
    {
        public CommunicationMatrices(Controller parent) : base(parent) { }

        public CommunicationMatrix Add(string name, DataBaseType type) => Append(new CommunicationMatrix(name, type));
    }

    public class CommunicationMatrix : BnObject, IBnCommunicationMatrix
    {
        private bool m_TXStatusViewVisible;

        public CommunicationMatrix(string name, DataBaseType type)
        {
            Name = name;
            DataBaseType = type;
            NetworkNodes = new NetworkNodes(this);
            Activatable = true;
            MessagesAddable = true;
        }

        public bool Active { get; set; }
        public DataBaseType DataBaseType { get; }
        public int VariationValue { get; set; }
        public NetworkNodes NetworkNodes { get; }
        /// <summary>Whether the database may be activated (read by ConfigurationHelper.CanActivateDatabase).</summary>
        public bool Activatable { get; set; }
        /// <summary>Whether messages may be added (read by ConfigurationHelper.CanAddMessage).</summary>
        public bool MessagesAddable { get; set; }

        public bool TXStatusViewVisible
        {
            get => m_TXStatusViewVisible;
            set => m_TXStatusViewVisible = value && LayoutGenerator.CanOpen(this);
        }

        public IEnumerable<IBnMessage> Messages =>
            NetworkNodes.Cast<NetworkNode>().SelectMany(n => n.Channels.Cast<Channel>()).SelectMany(c => c.BusMessages.Cast<IBnMessage>());

        /// <summary>Writes the database's messages to an XML file.</summary>
        public void ExportDatabase(string path)
        {
            new XElement("Database", new XAttribute("Name", Name),
                Messages.Select(m => new XElement("Message", new XAttribute("Name", m.Name), new XAttribute("ID", m.ID),
                    new XAttribute("Direction", m.Direction), new XAttribute("Type", m.MessageType)))).Save(path);
        }
    }

    public class NetworkNodes : BnCollection<IBnNetworkNode>
    {
        public NetworkNodes(object parent) : base(parent) { }

        public NetworkNode Add(string name) => Append(new NetworkNode(name));
    }

    public class NetworkNode : BnObject, IBnNetworkNode
    {
        public NetworkNode(string name)
        {
            Name = name;
            Channels = new Channels(this);
        }

        public Channels Channels { get; }
    }

    public class Channels : BnCollection<IBnChannel>
    {
        public Channels(NetworkNode parent) : base(parent) { }

        public Channel Add(string name) => Append(new Channel(name));
    }

    public class Channel : BnObject, IBnChannel, IFlexRayChannel
    {
        public Channel(string name)
        {
            Name = name;
            BusMessages = new Messages(this);
            IsChannelA = true;
        }

        public Messages BusMessages { get; }
        public bool IsChannelA { get; set; }
    }

    public class Messages : BnCollection<IBnMessage>
    {
        public Messages(Channel parent) : base(parent) { }

        /// <summary>Adds a message of the channel's protocol.</summary>
        public Message Add(string name, uint id, Direction direction, MessageType type)
        {
            IBnHardware hardware = ConfigurationHelper.GetParent<IBnHardware>(Parent);
            ProtocolType protocol = ConfigurationHelper.BusType2ProtocolType(hardware.BusType);
            Message message = protocol == ProtocolType.CAN ? new CANMessage() : protocol == ProtocolType.LIN ? new LINMessage() : (Message)new FLEXRAY.FlexRayFrame();
            message.Name = name;
            message.ID = id;
            message.Direction = direction;
            message.MessageType = type;
            message.ProtocolType = protocol;
            return Append(message);
        }
    }

    public class Message : BnObject, IBnMessage, IMessageInternal
    {
        private bool m_RXViewVisible;
        private bool m_TXViewVisible;

        public uint ID { get; set; }
        public ProtocolType ProtocolType { get; set; }
        public MessageType MessageType { get; set; }
        public Direction Direction { get; set; }
        public string RXLayoutName => Name + "_RX.lay";
        public string TXLayoutName => Name + "_TX.lay";

        public bool RXViewVisible
        {
            get => m_RXViewVisible;
            set => m_RXViewVisible = value && LayoutGenerator.CanOpen(this);
        }

        public bool TXViewVisible
        {
            get => m_TXViewVisible;
            set => m_TXViewVisible = value && LayoutGenerator.CanOpen(this);
        }

        /// <summary>The message as BusNavigator shows it ("d": name and identifier).</summary>
        public string ToString(string format) => format == "d" ? Name + " [0x" + ID.ToString("X") + "]" : ID.ToString(format);
    }

    public class CANMessage : Message, IBnCANMessage
    {
        public bool Active { get; set; } = true;
    }

    public class LINMessage : Message, IBnLINMessage, ILINMessageInternal
    {
    }

    /// <summary>Tells which views the plug-in opened or closed; a view opens only while the layout files are found.</summary>
    public class LayoutGenerator
    {
        public LayoutGenerator() { LayoutFilesFound = true; }

        public bool LayoutFilesFound { get; set; }

        public bool IsRXViewVisible(IBnMessage message) => message.RXViewVisible;
        public bool IsTXViewVisible(IBnMessage message) => message.TXViewVisible;
        public bool IsViewVisible(IBnGateway gateway) => gateway.ViewVisible;

        internal static bool CanOpen(object item) =>
            (ConfigurationHelper.GetBusConfiguration(item) as BusConfiguration)?.LayoutGenerator.LayoutFilesFound ?? true;
    }
}
