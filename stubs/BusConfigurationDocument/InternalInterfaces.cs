// Stand-in for BusNavigator's API: the document's internal interfaces (only the members the plug-in uses).
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    /// <summary>A context menu that BusNavigator hands the right-clicked object through <see cref="Tag"/>.</summary>
    public interface IContextMenuStrip
    {
        object Tag { get; set; }
    }

    /// <summary>An object that can remove itself from its parent's collection.</summary>
    public interface IDeletable
    {
        void Delete();
    }

    /// <summary>An object whose name can be edited.</summary>
    public interface INameEditable
    {
        string Name { get; set; }
    }

    public interface IBusConfigurationInternal
    {
        string SystemName { get; }
        bool IsReplayRunning { get; }
        LayoutGenerator LayoutGenerator { get; }
        object BusNavigatorScriptEngine { get; }
        bool IsMonitoring(IBnController controller);
        bool MonitorNameInUse(string name);
        void RaiseLayoutNameMacrosChagedEvent(string txMacro, string rxMacro);
    }

    public interface IHardwareInternal
    {
        ProtocolType HardwareType { get; }
    }

    public interface IControllerInternal
    {
        VisualizationFilter VisualizationFilter { get; set; }
    }

    public interface IMessageInternal
    {
        string ToString(string format);
    }

    public interface ILINMessageInternal
    {
        string ToString(string format);
    }

    public interface ILoggingInternal
    {
        string Name { get; set; }
        ProtocolType ProtocolType { get; }
    }

    public interface ILoggingsInternal
    {
        IBnLogging StartAddWizard(ProtocolType protocolType);
    }

    public interface IMonitorInternal
    {
        bool SyncMonitoringWithParent { get; set; }
        IBnMonitor UAMonitor { get; }
    }

    public interface IReplayInternal
    {
        string Name { get; set; }
        bool IsEditing { get; set; }
    }

    public interface IMonitoringFilterInternal
    {
        ProtocolType ProtocolType { get; }
    }

    public interface IMonitoringFilterSupport
    {
        IBnMonitoringFilters Filters { get; }
    }

    public interface IMonitoringFiltersInternal
    {
        bool ActivateAllFilter { get; set; }
        bool IsFilterPresent(IBnMonitoringFilter filter);
        void Remove(object filter);
    }

    public interface IFilterConditionsInternal
    {
        bool IsValidFilter { get; }
    }
}
