// Stand-in for BusNavigator's API: monitoring filters and their conditions, loggings, monitors, replays,
// monitoring options and gateways of the in-memory object model.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.Internal;

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    public class MonitoringFilters : BnCollection<IBnMonitoringFilter>, IBnMonitoringFilters, IMonitoringFiltersInternal
    {
        public MonitoringFilters(object parent) : base(parent) { }

        public bool ActivateAllFilter { get; set; }

        public IBnMonitoringFilter Add(ProtocolType protocolType) => Append(new MonitoringFilter(protocolType) { Parent = Parent });

        public void Remove(IBnMonitoringFilter filter) => base.Remove(filter);

        public bool IsFilterPresent(IBnMonitoringFilter filter) => Contains(filter);

        /// <summary>The operator test before a filter is added: none may be added while the controller monitors.</summary>
        public static void OperatorTest(bool showGui, IBnController controller, ProtocolType protocolType, out bool shouldAdd)
        {
            IBusConfigurationInternal configuration = ConfigurationHelper.GetBusConfiguration(controller) as IBusConfigurationInternal;
            shouldAdd = configuration == null || !configuration.IsMonitoring(controller);
        }
    }

    public class MonitoringFilter : BnObject, IBnMonitoringFilter, IMonitoringFilterInternal
    {
        public MonitoringFilter(ProtocolType protocolType)
        {
            Name = string.Empty;
            ProtocolType = protocolType;
            FilterConditions = new FilterConditions { Parent = this };
            FlexRayFilterConditions = new FlexRayFilterConditions { Parent = this };
            Loggings = new Loggings(this);
            Monitor = new Monitor(protocolType) { Parent = this };
        }

        public ProtocolType ProtocolType { get; }
        public IBnFilterConditions FilterConditions { get; set; }
        public IBnFlexRayFilterConditions FlexRayFilterConditions { get; set; }
        public Loggings Loggings { get; }
        public IBnMonitor Monitor { get; }
    }

    public class FilterConditions : BnCollection<object>, IBnFilterConditions, IFilterConditionsInternal
    {
        public FilterConditions() : base(null) { }

        /// <summary>A filter is valid when it has at least one condition.</summary>
        public bool IsValidFilter => Count > 0;

        public object Add(FilterConditionType type)
        {
            object condition = type == FilterConditionType.Message ? new MessageFilterCondition()
                : type == FilterConditionType.NetworkNode ? new NetworkNodeFilterCondition()
                : (object)new RangeFilterCondition();
            Add(condition);
            return condition;
        }

        object IBnFilterConditions.Item(int index) => this[index];
    }

    public class MessageFilterCondition : IBnMessageFilterCondition
    {
        public FilterConditionBehavior Behavior { get; set; }
        public Direction Direction { get; set; }
        public IBnMessage Message { get; set; }
    }

    public class NetworkNodeFilterCondition
    {
        public FilterConditionBehavior Behavior { get; set; }
        public Direction Direction { get; set; }
        public IBnNetworkNode NetworkNode { get; set; }
    }

    public class RangeFilterCondition
    {
        public FilterConditionBehavior Behavior { get; set; }
        public Direction Direction { get; set; }
        public int MinId { get; set; }
        public int MaxId { get; set; }
    }

    public class FlexRayFilterConditions : BnCollection<IBnFlexRayFilterCondition>, IBnFlexRayFilterConditions, IFilterConditionsInternal, ICloneable
    {
        public FlexRayFilterConditions() : base(null) { }

        /// <summary>A filter is valid when it has at least one condition.</summary>
        public bool IsValidFilter => Count > 0;

        public void Add(IBnFlexRayFilterCondition condition) => base.Add(condition);

        public override object Clone()
        {
            FlexRayFilterConditions copy = new FlexRayFilterConditions { Parent = Parent };
            copy.AddRange(this);
            return copy;
        }
    }

    public class FlexRayFilterCondition : IBnFlexRayFilterCondition
    {
        public FlexRayFilterCondition(IBnMonitoringFilter filter) { Filter = filter; }

        public IBnMonitoringFilter Filter { get; }
        public FilterConditionType FilterType { get; set; }
        public FilterConditionBehavior Behavior { get; set; }
        public FlexRayChannelType ChannelType { get; set; }
        public int BaseCycle { get; set; }
        public int CycleRepetition { get; set; }
        public int SlotIdMin { get; set; }
        public int SlotIdMax { get; set; }
        public TriState NullFrame { get; set; }
        public IBnFlexRayFrame Frame { get; set; }
        public string FrameName { get; set; }
        public IBnNetworkNode NetworkNode { get; set; }
        public string NetworkNodeName { get; set; }
        public IBnChannel Channel { get; set; }
    }

    public class Loggings : BnCollection<IBnLogging>, ILoggingsInternal
    {
        public Loggings(object parent) : base(parent) { }

        /// <summary>Adds a logging named with the first "Logging_N" that no logging of the configuration has.</summary>
        public IBnLogging Add(ProtocolType protocolType)
        {
            IEnumerable<IBnLogging> taken = (ConfigurationHelper.GetBusConfiguration(Parent) as BusConfiguration)?.AllLoggings ?? this.Cast<IBnLogging>();
            int number = 1;
            while (taken.Any(l => ((Logging)l).Name == "Logging_" + number))
                number++;
            return Append(new Logging(protocolType) { Name = "Logging_" + number, Parent = Parent });
        }

        public void Remove(IBnLogging logging) => base.Remove(logging);

        /// <summary>BusNavigator's add-logging wizard: here it adds the logging that the wizard creates.</summary>
        public IBnLogging StartAddWizard(ProtocolType protocolType) => Add(protocolType);
    }

    public class Logging : BnObject, IBnLogging, ILoggingInternal, IBnMonitoringConfigurationProvider, INameEditable
    {
        public Logging(ProtocolType protocolType)
        {
            ProtocolType = protocolType;
            LogFilePath = string.Empty;
            Duration = 60;
        }

        public ProtocolType ProtocolType { get; }
        public string LogFilePath { get; set; }
        public double Duration { get; set; }
        public bool Enabled { get; set; }
        public bool ContinousLogging { get; set; }
        public bool OverwriteEnabled { get; set; }
        public bool IsLoggingRunning { get; set; }
    }

    public class Monitors : BnCollection<IBnMonitor>
    {
        public Monitors(object parent) : base(parent) { }

        public IBnMonitor Add(ProtocolType protocolType) =>
            Append(new Monitor(protocolType) { Name = protocolType + " Monitor " + (Count + 1), Parent = Parent });

        /// <summary>The monitor of the given protocol.</summary>
        public IBnMonitor Item(ProtocolType protocolType) => this.Cast<Monitor>().FirstOrDefault(m => m.ProtocolType == protocolType);

        public void Remove(IBnMonitor monitor) => base.Remove(monitor);
    }

    public class Monitor : BnObject, IBnMonitor, IMonitorInternal, IBnMonitoringConfigurationProvider
    {
        private bool m_IsMonitoring;

        public Monitor(ProtocolType protocolType)
        {
            ProtocolType = protocolType;
            HostMonitoringOptions = new HostMonitoringOptions(this);
        }

        public ProtocolType ProtocolType { get; }
        public bool ViewVisible { get; set; }

        /// <summary>A CAN/LIN monitor (and a filter's) stays with its owner: deleting it closes its view. A FlexRay controller's monitor is removed.</summary>
        public override void Delete()
        {
            if (ProtocolType == ProtocolType.FLEXRAY && m_Owner != null)
                base.Delete();
            else
                ViewVisible = false;
        }
        public bool SyncMonitoringWithParent { get; set; }
        public IBnMonitor UAMonitor => this;
        public IBnHostMonitoringOptions HostMonitoringOptions { get; }

        /// <summary>Starting or stopping sets the running flags, as BusNavigator does on its broadcast messages.</summary>
        public bool IsMonitoring
        {
            get => m_IsMonitoring;
            set
            {
                m_IsMonitoring = value;
                if (ProtocolType == ProtocolType.CAN)
                    MonitoringAnimationNotifications.m_bCANMonitoringRunning = value;
                else if (ProtocolType == ProtocolType.LIN)
                    MonitoringAnimationNotifications.m_bLINMonitoringRunning = value;
            }
        }
    }

    public class HostMonitoringOptions : IBnHostMonitoringOptions
    {
        public HostMonitoringOptions(object parent)
        {
            Parent = parent;
            RingBufferSize = 1000;
            RingBufferTime = 10;
        }

        public object Parent { get; }
        public RingBufferType RingBufferType { get; set; }
        public RingBufferMode RingBufferMode { get; set; }
        public double RingBufferSize { get; set; }
        public double RingBufferTime { get; set; }
    }

    public class RTMonitoringOptions : IBnRTMonitoringOptions
    {
        public RTMonitoringOptions()
        {
            RingBufferSize = 1000;
            RingBufferTime = 1;
        }

        public bool SynchronizeWithGlobalTime { get; set; }
        public RingBufferType RingBufferType { get; set; }
        public double RingBufferSize { get; set; }
        public double RingBufferTime { get; set; }
        /// <summary>How often the values were committed.</summary>
        public int CommitCount { get; private set; }

        public void CommitValue() => CommitCount++;
    }

    /// <summary>A configuration's real-time monitoring options, one per protocol.</summary>
    public class RTMonitoringOptionsList
    {
        private readonly Hashtable m_Options = new Hashtable();

        public RTMonitoringOptionsList()
        {
            m_Options[ProtocolType.CAN] = new RTMonitoringOptions();
            m_Options[ProtocolType.LIN] = new RTMonitoringOptions();
        }

        public IBnRTMonitoringOptions Item(ProtocolType protocolType) => m_Options[protocolType] as IBnRTMonitoringOptions;

        public void Remove(ProtocolType protocolType) => m_Options.Remove(protocolType);
    }

    public class Replays : BnCollection<IBnReplay>
    {
        public Replays(object parent) : base(parent) { }
    }

    public class Replay : BnObject, IBnReplay, IReplayInternal
    {
        public Replay()
        {
            Name = string.Empty;
            FilePath = string.Empty;
            NumberOfPasses = 1;
            Duration = 1;
        }

        public string FilePath { get; set; }
        public bool Active { get; set; }
        public RepeatType RepeatType { get; set; }
        public double Duration { get; set; }
        public int NumberOfPasses { get; set; }
        public bool StartMonitoringOnReplay { get; set; }
        public bool IsReplayRunning { get; private set; }
        public bool IsEditing { get; set; }

        public void ReplayStatusChanged(bool start) => IsReplayRunning = start;
    }

    public class Gateway : BnObject, IBnGateway
    {
        public Gateway(string name, IBnController controller1, IBnController controller2)
        {
            Name = name;
            GWController1 = new GWController(controller1);
            GWController2 = new GWController(controller2);
        }

        public GWController GWController1 { get; }
        public GWController GWController2 { get; }
        public bool ViewVisible { get; set; }
    }

    /// <summary>One side of a gateway: a controller and its gateway database.</summary>
    public class GWController
    {
        public GWController(IBnController controller)
        {
            Controller = controller;
            GWCommunicationMatrix = new GWCommunicationMatrix();
        }

        public IBnController Controller { get; }
        public GWCommunicationMatrix GWCommunicationMatrix { get; }
    }

    public class GWCommunicationMatrix
    {
        public GWNetworkNodes GWNetworkNodes { get; } = new GWNetworkNodes();
    }

    public class GWNetworkNodes : BnCollection<IBnGWNetworkNode>, IBnGWNetworkNodes
    {
        public GWNetworkNodes() : base(null) { }

        public GWNetworkNode Add(string name) => Append(new GWNetworkNode { Name = name });
    }

    public class GWNetworkNode : BnObject, IBnGWNetworkNode
    {
        public ArrayList GWFilters { get; } = new ArrayList();
    }
}
