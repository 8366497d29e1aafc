/*
 * Holds the settings of one FlexRay filter item as plain mutable properties, none checked against
 * the others. The constructor sets the defaults: slot range, base cycle and repetition 0, channel
 * AB, type Both, direction RX, mode Record, not dirty, and null frame Invalid.
 */
using System;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Internal;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    public class DSFlexRayFilterItemData : IDisposable
    {
        public DSFlexRayFilterItemData()
        {
            this.FilterItemObject = null;
            this.SlotIdMin = 0;
            this.SlotIdMax = 0;
            this.BaseCycle = 0;
            this.CycleRepetition = 0;
            this.Channel = FlexRayChannelType.AB;
            this.FilterType = FilterConditionType.Both;
            this.FilterDirection = Direction.RX;
            this.FilterMode = FilterConditionBehavior.Record;
            this.IsFilterItemDirty = false;
            this.NullFrame = TriState.Invalid;
        }

        public object FilterItemObject { get; set; }
        public int SlotIdMin { get; set; }
        public int SlotIdMax { get; set; }
        public int BaseCycle { get; set; }
        public int CycleRepetition { get; set; }
        public FlexRayChannelType Channel { get; set; }
        public FilterConditionType FilterType { get; set; }
        public Direction FilterDirection { get; set; }
        public FilterConditionBehavior FilterMode { get; set; }
        /// <summary>
        /// Nothing in this class changes this flag after construction, so callers own it.
        /// </summary>
        public bool IsFilterItemDirty { get; set; }
        public TriState NullFrame { get; set; }

        #region IDisposable Members

        /// <summary>
        /// Releases nothing and leaves FilterItemObject as is; it only stops a finalizer from
        /// running.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #endregion
    }

}
