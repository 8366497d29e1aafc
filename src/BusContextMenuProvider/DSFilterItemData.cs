/*
 * Stores the settings of one filter entry in private fields exposed as plain get/set properties.
 * There is no validation, no change notification and no link between the values. New instances
 * start with a range filter type, empty name strings and zero for everything else, until callers
 * assign them.
 */
using System;

using torneTec.BusNavigator.Automation;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    /// <summary>
    /// Structure Type to Hold the Filter Items .
    /// </summary>
    /// 
    public class DSFilterItemData : IDisposable
    {
        /// <summary>
        /// Numeric fields start at zero. Enum fields without an initializer start at their zero
        /// value.
        /// </summary>
        private uint m_CANUniqueID;
        private uint m_IdentifierRangeFrom;
        /// <summary>
        /// Nothing here keeps this at or above IdentifierRangeFrom; any ordering of the two bounds
        /// is left to the code that sets them.
        /// </summary>
        private uint m_IdentifierRangeTo;
        private ushort m_FilterPriority;
        private Direction m_FilterDirection;
        private FilterConditionBehavior m_FilterMode;
        /// <summary>
        /// No setter in this class changes it; it changes only when a caller assigns
        /// IsFilterItemDirty.
        /// </summary>
        private bool m_bIsFilterItemDirty;
        private string m_ControllerName = string.Empty;
        /// <summary>
        /// Typed as object, so any value, including null, can be stored; it starts as an empty
        /// string.
        /// </summary>
        private object m_FilterItemName = string.Empty;
        /// <summary>
        /// New items default to a range condition.
        /// </summary>
        private FilterConditionType m_FilterType = FilterConditionType.Range;

        public DSFilterItemData()
        {

        }

        /// <summary>
        /// Only suppresses finalization and releases nothing else, so calling it more than once has
        /// no further effect.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #region IDSFilterItemData Members

        /// <summary>
        /// Readers must cast the stored object to whatever type they expect.
        /// </summary>
        public object FilterItemName
        {
            get
            {
                return this.m_FilterItemName;
            }
            set
            {
                this.m_FilterItemName = value;
            }
        }

        public uint IdentifierRangeFrom
        {
            get
            {
                return this.m_IdentifierRangeFrom;
            }
            set
            {
                this.m_IdentifierRangeFrom = value;
            }
        }

        public uint IdentifierRangeTo
        {
            get
            {
                return this.m_IdentifierRangeTo;
            }
            set
            {
                this.m_IdentifierRangeTo = value;
            }
        }

        public FilterConditionType FilterType
        {
            get
            {
                return this.m_FilterType;
            }
            set
            {
                this.m_FilterType = value;
            }
        }

        public Direction FilterDirection
        {
            get
            {
                return this.m_FilterDirection;
            }
            set
            {
                this.m_FilterDirection = value;
            }
        }

        public FilterConditionBehavior FilterMode
        {
            get
            {
                return this.m_FilterMode;
            }
            set
            {
                this.m_FilterMode = value;
            }
        }

        public UInt16 FilterPriority
        {
            get
            {
                return this.m_FilterPriority;
            }
            set
            {
                this.m_FilterPriority = value;
            }
        }

        public bool IsFilterItemDirty
        {
            get
            {
                return this.m_bIsFilterItemDirty;
            }
            set
            {
                this.m_bIsFilterItemDirty = value;
            }
        }

        public UInt32 CANUniqueID
        {
            get
            {
                return this.m_CANUniqueID;
            }
            set
            {
                this.m_CANUniqueID = value;
            }
        }
        #endregion

        public String ControllerName
        {
            get
            {
                return this.m_ControllerName;
            }
            set
            {
                this.m_ControllerName = value;
            }
        }
    }
}
