using torneTec.BusNavigator.Automation.Internal;

namespace torneTec.BusNavigator.BusContextMenuProvider
{

    /// <summary>
    /// Plain data holders. Fields left unset keep their defaults: null for references, 0 for canId.
    /// </summary>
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
