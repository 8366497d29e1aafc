// Stand-in for BusNavigator's API: a FlexRay frame with its triggerings and timings, and the namespaces the plug-in imports.
using System.Collections.Generic;
using torneTec.BusNavigator.Automation.Internal;

namespace torneTec.BusNavigator.BusConfigurationDocument.FLEXRAY
{
    /// <summary>A FlexRay frame: a message of a FlexRay channel, sent in the slot of its ID.</summary>
    public class FlexRayFrame : Message, IBnFlexRayFrame
    {
        public int BaseCycle { get; set; }
        public int CycleRepetition { get; set; } = 1;

        public IEnumerable<FrameTriggering> FrameTriggerings => new[]
        {
            new FrameTriggering { FrameTimings = { new FrameTiming { SlotId = (int)ID, BaseCycle = BaseCycle, CycleRepetition = CycleRepetition } } }
        };
    }

    public class FrameTriggering
    {
        public List<FrameTiming> FrameTimings { get; } = new List<FrameTiming>();
    }

    public class FrameTiming
    {
        public int SlotId { get; set; }
        public int BaseCycle { get; set; }
        public int CycleRepetition { get; set; }
    }
}

namespace torneTec.BusNavigator.BusConfigurationDocument.Properties
{
    internal static class Placeholder { }
}

namespace torneTec.BusNavigator.Utility
{
    internal static class Placeholder { }
}
