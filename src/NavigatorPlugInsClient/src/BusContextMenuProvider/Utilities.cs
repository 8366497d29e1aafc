using torneTec.BusNavigator.Automation.Internal;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    // Enumeration for type of the filter node (either Message Node or Error Node, Signals cannot be selected for filtering).
    public enum FilterNodeType { Message, Error };

    public class Utilities
    {
        // Structure containing the details of the controller (name and id).
        public struct ControllerDetails
        {
            public string controllerName;
            public uint canId;
        }

        // Structure containing the details of the tag node (FilterNodeType and node details).
        public struct TagNodeDetails
        {
            public object nodeTypeDetails;
            public FilterNodeType nodeType;
        }
    }
}
