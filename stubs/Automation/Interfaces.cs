// Stand-in for BusNavigator's API: the automation interfaces of its object model (only the members the plug-in uses).
using System.Collections;
using System.Windows.Forms;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Internal;

namespace torneTec.BusNavigator.Automation.Internal
{
    /// <summary>A bus configuration: the root of the object model.</summary>
    public interface IBnBusConfiguration
    {
        string Name { get; }
        IBnProcessor MasterProcessor { get; }
        IEnumerable SlaveProcessors { get; }
        IBnMonitoringFilters MonitoringFilters { get; }
        Loggings Loggings { get; }
        Monitors Monitors { get; }
        RTMonitoringOptionsList RTMonitoringOptionsList { get; set; }
        SystemType SystemType { get; }
        void DeactivateAllReplays();
    }

    /// <summary>State shared by every bus configuration.</summary>
    public interface IBnBusConfigurationBase
    {
        bool IsOnline { get; }
    }

    /// <summary>A processor holding the bus hardware.</summary>
    public interface IBnProcessor
    {
        string Name { get; }
        object Parent { get; }
        IBnHardware CANHardware { get; }
        IBnHardware LINHardware { get; }
    }

    /// <summary>A CAN, LIN or FlexRay hardware.</summary>
    public interface IBnHardware
    {
        string Name { get; }
        object Parent { get; }
        BusType BusType { get; }
        Controllers Controllers { get; }
        IBnMonitoringFilters MonitoringFilters { get; }
        Loggings Loggings { get; }
        IBnMonitor Monitor { get; }
    }

    /// <summary>A bus controller of a hardware.</summary>
    public interface IBnController
    {
        string Name { get; }
        object Parent { get; }
        CommunicationMatrices CommunicationMatrices { get; }
        IBnCommunicationMatrix ActiveCommunicationMatrix { get; }
        IBnMonitoringFilters MonitoringFilters { get; }
        Loggings Loggings { get; }
        Monitors Monitors { get; }
        Replays Replays { get; }
    }

    /// <summary>A communication matrix (database) of a controller.</summary>
    public interface IBnCommunicationMatrix
    {
        string Name { get; }
        object Parent { get; }
        bool Active { get; set; }
        DataBaseType DataBaseType { get; }
        int VariationValue { get; }
        NetworkNodes NetworkNodes { get; }
        bool TXStatusViewVisible { get; set; }
        void ExportDatabase(string path);
    }

    /// <summary>A network node (ECU) of a database.</summary>
    public interface IBnNetworkNode
    {
        string Name { get; }
        object Parent { get; }
        Channels Channels { get; }
    }

    /// <summary>A channel of a network node.</summary>
    public interface IBnChannel
    {
        string Name { get; }
        object Parent { get; }
        Messages BusMessages { get; }
    }

    /// <summary>A FlexRay channel.</summary>
    public interface IFlexRayChannel
    {
        bool IsChannelA { get; }
    }

    /// <summary>A bus message.</summary>
    public interface IBnMessage
    {
        string Name { get; }
        object Parent { get; }
        uint ID { get; }
        ProtocolType ProtocolType { get; }
        MessageType MessageType { get; }
        Direction Direction { get; }
        string RXLayoutName { get; }
        string TXLayoutName { get; }
        bool RXViewVisible { get; set; }
        bool TXViewVisible { get; set; }
    }

    /// <summary>A CAN message.</summary>
    public interface IBnCANMessage
    {
        bool Active { get; set; }
    }

    /// <summary>A LIN message.</summary>
    public interface IBnLINMessage
    {
    }

    /// <summary>A message that stands for another one.</summary>
    public interface IAliasBusMessage
    {
        object InternalMessage { get; }
    }

    /// <summary>A FlexRay frame.</summary>
    public interface IBnFlexRayFrame
    {
        string Name { get; }
    }

    /// <summary>A monitoring filter.</summary>
    public interface IBnMonitoringFilter
    {
        string Name { get; set; }
        object Parent { get; }
        IBnFilterConditions FilterConditions { get; set; }
        IBnFlexRayFilterConditions FlexRayFilterConditions { get; set; }
        Loggings Loggings { get; }
        IBnMonitor Monitor { get; }
    }

    /// <summary>The monitoring filters of a configuration, hardware or controller.</summary>
    public interface IBnMonitoringFilters : IEnumerable
    {
        int Count { get; }
        IBnMonitoringFilter Item(int index);
        IBnMonitoringFilter Add(ProtocolType protocolType);
        void Remove(IBnMonitoringFilter filter);
    }

    /// <summary>The CAN/LIN conditions of a monitoring filter.</summary>
    public interface IBnFilterConditions : IEnumerable
    {
        object Parent { get; set; }
        int Count { get; }
        object Item(int index);
        object Add(FilterConditionType type);
    }

    /// <summary>A condition on one message.</summary>
    public interface IBnMessageFilterCondition
    {
        IBnMessage Message { get; set; }
    }

    /// <summary>The FlexRay conditions of a monitoring filter.</summary>
    public interface IBnFlexRayFilterConditions : IEnumerable
    {
        object Parent { get; set; }
        int Count { get; }
        IBnFlexRayFilterCondition Item(int index);
        void Add(IBnFlexRayFilterCondition condition);
        void Clear();
    }

    /// <summary>A FlexRay filter condition.</summary>
    public interface IBnFlexRayFilterCondition
    {
        FilterConditionType FilterType { get; set; }
        FilterConditionBehavior Behavior { get; set; }
        FlexRayChannelType ChannelType { get; set; }
        int BaseCycle { get; set; }
        int CycleRepetition { get; set; }
        int SlotIdMin { get; set; }
        int SlotIdMax { get; set; }
        TriState NullFrame { get; set; }
        IBnFlexRayFrame Frame { get; set; }
        string FrameName { get; set; }
        IBnNetworkNode NetworkNode { get; set; }
        string NetworkNodeName { get; set; }
        IBnChannel Channel { get; set; }
    }

    /// <summary>A logging.</summary>
    public interface IBnLogging
    {
        object Parent { get; }
        string LogFilePath { get; set; }
        double Duration { get; set; }
        bool Enabled { get; set; }
        bool ContinousLogging { get; set; }
        bool OverwriteEnabled { get; set; }
        bool IsLoggingRunning { get; set; }
    }

    /// <summary>A monitor.</summary>
    public interface IBnMonitor
    {
        string Name { get; set; }
        object Parent { get; }
        bool IsMonitoring { get; set; }
        bool ViewVisible { get; set; }
        IBnHostMonitoringOptions HostMonitoringOptions { get; }
    }

    /// <summary>An object whose monitoring a configuration provides (loggings and monitors).</summary>
    public interface IBnMonitoringConfigurationProvider
    {
    }

    /// <summary>A monitor's own monitoring options.</summary>
    public interface IBnHostMonitoringOptions
    {
        object Parent { get; }
        RingBufferType RingBufferType { get; set; }
        RingBufferMode RingBufferMode { get; set; }
        double RingBufferSize { get; set; }
        double RingBufferTime { get; set; }
    }

    /// <summary>A protocol's real-time monitoring options of a configuration.</summary>
    public interface IBnRTMonitoringOptions
    {
        bool SynchronizeWithGlobalTime { get; set; }
        RingBufferType RingBufferType { get; set; }
        double RingBufferSize { get; set; }
        double RingBufferTime { get; set; }
    }

    /// <summary>A replay of a log file on a controller.</summary>
    public interface IBnReplay
    {
        object Parent { get; set; }
        string FilePath { get; set; }
        bool Active { get; set; }
        RepeatType RepeatType { get; set; }
        double Duration { get; set; }
        int NumberOfPasses { get; set; }
        bool StartMonitoringOnReplay { get; set; }
        bool IsReplayRunning { get; }
        void ReplayStatusChanged(bool start);
    }

    /// <summary>A gateway between two controllers.</summary>
    public interface IBnGateway
    {
        string Name { get; }
        object Parent { get; }
        GWController GWController1 { get; }
        GWController GWController2 { get; }
        bool ViewVisible { get; set; }
    }

    /// <summary>The network nodes of a gateway's database.</summary>
    public interface IBnGWNetworkNodes : IEnumerable
    {
        int Count { get; }
    }

    /// <summary>A network node of a gateway, with its gateway filters.</summary>
    public interface IBnGWNetworkNode
    {
        string Name { get; }
        ArrayList GWFilters { get; }
    }

    /// <summary>What BusNavigator asks of a context menu provider plug-in.</summary>
    public interface IBnContextMenuProvider
    {
        ContextMenuStrip GetContextMenu(object item, object containerObject);
        bool HandleDoubleClick(object item);
    }

    /// <summary>BusNavigator's internal side of a context menu provider.</summary>
    public interface IBnContextMenuProviderInternal
    {
    }
}
