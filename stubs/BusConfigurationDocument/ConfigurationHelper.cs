// Stand-in for BusNavigator's API: ConfigurationHelper, whose answers are computed from the in-memory model.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    public static class ConfigurationHelper
    {
        private static readonly Regex s_NamePattern = new Regex(@"^[A-Za-z_][A-Za-z0-9_ .\-]*$");

        /// <summary>The nearest object of type T in the parent chain of item (item itself excluded).</summary>
        public static T GetParent<T>(object item) where T : class
        {
            object current = ParentOf(item);
            while (current != null && !(current is T))
                current = ParentOf(current);
            return current as T;
        }

        private static object ParentOf(object item) =>
            item is BnObject bnObject ? bnObject.Parent
            : item is HostMonitoringOptions options ? options.Parent
            : item is FlexRayFilterCondition condition ? condition.Filter
            : null;

        public static IBnBusConfiguration GetBusConfiguration(object item) =>
            item as IBnBusConfiguration ?? GetParent<IBnBusConfiguration>(item);

        public static IBnController GetController(object item) => GetParent<IBnController>(item);

        public static IBnCommunicationMatrix GetCommunicationMatrix(object item) => GetParent<IBnCommunicationMatrix>(item);

        public static ProtocolType BusType2ProtocolType(BusType busType) =>
            busType == BusType.LIN ? ProtocolType.LIN : busType == BusType.FLEXRAY ? ProtocolType.FLEXRAY : ProtocolType.CAN;

        public static NameValidationType ValidateName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return NameValidationType.Empty;
            return s_NamePattern.IsMatch(name) ? NameValidationType.Valid : NameValidationType.InvalidCharacters;
        }

        public static bool IsHwPresent(IBnBusConfiguration configuration, ProtocolType protocolType) =>
            ((BusConfiguration)configuration).AllHardware.Any(h => h.HardwareType == protocolType);

        public static bool IsLoggerNameUnique(string name, IBnLogging logging) =>
            !Configuration(logging).AllLoggings.Any(l => l != logging && SameName(((ILoggingInternal)l).Name, name));

        public static bool IsReplayNameUnique(string name, IBnReplay replay) =>
            !Configuration(replay).AllReplays.Any(r => r != replay && SameName(((IReplayInternal)r).Name, name));

        public static bool IsFilterNameAlreadyPresent(IBnMonitoringFilter filter, string name, IBnMonitoringFilters filters, DialogMode mode) =>
            filters.Cast<IBnMonitoringFilter>().Any(f => f != filter && SameName(f.Name, name));

        /// <summary>Whether another logging already writes the given file.</summary>
        public static bool IsLogFileRegistered(object item, string path, bool inactive)
        {
            BusConfiguration configuration = Configuration(item);
            return configuration != null && configuration.AllLoggings.Any(l => l != item && SamePath(l.LogFilePath, path));
        }

        /// <summary>The running monitors and loggings that use the filter.</summary>
        public static ArrayList GetRunningMonitoringClients(IBnMonitoringFilter filter)
        {
            ArrayList clients = new ArrayList();
            if (filter.Monitor != null && filter.Monitor.IsMonitoring)
                clients.Add(filter.Monitor);
            clients.AddRange(filter.Loggings.Cast<IBnLogging>().Where(l => l.IsLoggingRunning).ToArray());
            return clients;
        }

        /// <summary>Marks the configuration of the item changed.</summary>
        public static void ConfigurationUpdated(object item)
        {
            BusConfiguration configuration = Configuration(item);
            if (configuration != null)
                configuration.UpdateCount++;
        }

        public static bool CanActivateDatabase(IBnCommunicationMatrix matrix) => ((CommunicationMatrix)matrix).Activatable;

        public static bool CanAddDatabase(IBnController controller) => ((Controller)controller).DatabasesAddable;

        public static bool CanAddMessage(IBnCommunicationMatrix matrix) => ((CommunicationMatrix)matrix).MessagesAddable;

        public static bool IsMonitoringSupported(IBnMonitoringConfigurationProvider provider) =>
            Configuration(provider)?.MonitoringSupported ?? false;

        public static bool IsLINMonitoringSupported(IHardwareInternal hardware) =>
            hardware is Hardware bnHardware && (bnHardware.BusType != BusType.LIN || bnHardware.LINMonitoringSupported);

        private static BusConfiguration Configuration(object item) => GetBusConfiguration(item) as BusConfiguration;

        private static bool SameName(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        private static bool SamePath(string a, string b) =>
            !string.IsNullOrEmpty(a) && !string.IsNullOrEmpty(b) &&
            string.Equals(Path.GetFullPath(a), Path.GetFullPath(b), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>The window messages of monitoring and animation, their ids, and the running flags.</summary>
    public static class MonitoringAnimationNotifications
    {
        public const string m_strAnimationStarted = "BusNavigator_AnimationStarted";
        public const string m_strAnimationStopped = "BusNavigator_AnimationStopped";
        public const string m_strCANMonitoringStarted = "BusNavigator_CANMonitoringStarted";
        public const string m_strCANMonitoringStopped = "BusNavigator_CANMonitoringStopped";
        public const string m_strLINMonitoringStarted = "BusNavigator_LINMonitoringStarted";
        public const string m_strLINMonitoringStopped = "BusNavigator_LINMonitoringStopped";

        public static uint m_msgAnimationStarted;
        public static uint m_msgAnimationStopped;
        public static uint m_msgCANMonitoringStarted;
        public static uint m_msgCANMonitoringStopped;
        public static uint m_msgLINMonitoringStarted;
        public static uint m_msgLINMonitoringStopped;

        public static bool m_bAnimationRunning;
        public static bool m_bCANMonitoringRunning;
        public static bool m_bLINMonitoringRunning;
        public static bool m_bCANSyncWithGlobalTime;
        public static bool m_bLINSyncWithGlobalTime;
    }
}
