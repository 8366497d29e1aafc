// Stand-in for BusNavigator's API: the enumerations of its object model, one member per meaning.
namespace torneTec.BusNavigator.Automation
{
    /// <summary>Bus protocol of an object.</summary>
    public enum ProtocolType { CAN, LIN, FLEXRAY }

    /// <summary>Type of a bus hardware.</summary>
    public enum BusType { CAN, LIN, FLEXRAY }

    /// <summary>Direction of a message or of a filter condition.</summary>
    public enum Direction { RX, TX, RXTX }

    /// <summary>Kind of a message.</summary>
    public enum MessageType { Event, ECUEvent, ICCPDAQ, Dynamic }

    /// <summary>Kind of a communication matrix (database).</summary>
    public enum DataBaseType { DBC, LDF, FIBEX, UNSUPPORTED_DATABASE }

    /// <summary>Kind of a filter condition.</summary>
    public enum FilterConditionType { None, Message, NetworkNode, Range, Channel, Frame, Both }

    /// <summary>What a filter condition does with what it matches.</summary>
    public enum FilterConditionBehavior { Pass, Block, Record }

    /// <summary>How a replay repeats.</summary>
    public enum RepeatType { AutoRepeat, RepeatPasses, RepeatInterval }

    /// <summary>How a monitor's ring buffer is bounded.</summary>
    public enum RingBufferType { bRingBufferTypeSize, bRingBufferTypeTime }

    /// <summary>Whether a monitor's ring buffer is fixed or continuous.</summary>
    public enum RingBufferMode { Fixed, Continuous }

    /// <summary>Kind of system a configuration is made for.</summary>
    public enum SystemType { Standard, PADAC }
}

namespace torneTec.BusNavigator.Internal
{
    /// <summary>Buttons of a message box.</summary>
    public enum DialogFormat { OK, Ok, OkOnly, OkCancel, MessageBoxOkCancel, YesNo, YesNoCancel, Error, Small }

    /// <summary>The button the user pressed.</summary>
    public enum DialogResultCode { OK, Cancel, Yes, No }

    /// <summary>Severity of a message.</summary>
    public enum Severity { Information, Warning, Error, SV_ERROR, ConfigurationError }

    /// <summary>FlexRay channel(s) of a frame or condition.</summary>
    public enum FlexRayChannelType { A, B, AB }

    /// <summary>A value that is true, false or don't care.</summary>
    public enum TriState { x, True, False, Invalid }
}

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    /// <summary>What a dialog is opened for.</summary>
    public enum DialogMode { Add, Edit }

    /// <summary>Result of <see cref="ConfigurationHelper.ValidateName"/>.</summary>
    public enum NameValidationType { Valid, Empty, InvalidCharacters }

    /// <summary>Which messages a controller's views show.</summary>
    public enum VisualizationFilter { All, TX, RX }
}
