using System;
using System.Collections.Generic;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Automation;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    /// <summary>
    /// Structure for storing the Filter data
    /// this is also used for global filter data
    /// </summary>
    public class DsFilterSettingsData
    {
        #region Variables
        /// <summary>
        /// name or access string of the controller
        /// </summary>
        private string m_ControllerName = string.Empty;

        /// <summary>
        /// ID of filter
        /// </summary>
        private UInt32 m_FilterID;

        /// <summary>
        /// list of filter item data 
        /// </summary>
        private List<DSFilterItemData> m_FilterItemData;

        /// <summary>
        /// name of filter
        /// </summary>
        private string m_FilterName = string.Empty;

        /// <summary>
        /// evaluation of filtering is active
        /// </summary>
        private bool m_FilterActive = true;

        /// <summary>
        /// indicates which dialog (add or modify calls)
        /// </summary>
        private DialogMode m_Actor;

        /// <summary>
        ///  the Filter setting state is changed 
        /// </summary>
        private bool m_bIsFilterSettingChanged = false;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new instance of the DsFilterSettingsData class.
        /// </summary>
        public DsFilterSettingsData()
        {
            // The list is never null, so the FilterItemData getter always returns an array, empty
            // when there are no items.
            this.m_FilterItemData = new List<DSFilterItemData>();
        }

        /// <summary>
        /// Creates a new instance of the DsFilterSettingsData class.
        /// The parameter is not evaluated.
        /// </summary>
        /// <param name="a_bIsGlobalFilter"></param>
        public DsFilterSettingsData(bool a_bIsGlobalFilter)
        {
            // This leaves the object in the same state as the parameterless constructor.
            this.m_FilterItemData = new List<DSFilterItemData>();
        }


        #endregion

        #region Properties
        /// <summary>
        /// indicates which dialog (add or modify calls) 
        /// </summary>
        public DialogMode DialogActor
        {
            get { return this.m_Actor; }
            set { this.m_Actor = value; }
        }

        /// <summary>
        /// controller name of CAN
        /// </summary>
        public string ControllerName
        {
            get { return this.m_ControllerName; }
            set { this.m_ControllerName = value; }
        }

        /// <summary>
        /// Gets or sets the Filter ID.
        /// </summary>
        /// <value>The Filter ID.</value>
        public UInt32 FilterID
        {
            get { return this.m_FilterID; }
            set { this.m_FilterID = value; }
        }

        /// <summary>
        /// Gets or sets the name of the filter.
        /// </summary>
        /// <value>The  filter name.</value>
        public string FilterName
        {
            get { return this.m_FilterName; }
            set { this.m_FilterName = value;}
        }

        /// <summary>
        /// Gets or sets the filter active state.
        /// </summary>
        /// <value>The filter active state.</value>
        public bool FilterActive
        {
            // New filters are active unless this is set to false.
            get { return this.m_FilterActive; }
            set { this.m_FilterActive = value; }
        }

        /// <summary>
        /// Gets or sets the filter items, if the filter active state is true.
        /// </summary>
        /// <value>The Filter item data.</value>
        public DSFilterItemData[] FilterItemData
        {
            get
            {
                // Each call returns a new array, so resizing or reassigning its slots does not
                // change the stored list.
                DSFilterItemData[] retVal = new DSFilterItemData[this.m_FilterItemData.Count];
                this.m_FilterItemData.CopyTo(retVal);
                return retVal;
            }
            set
            {
               // A null value is ignored and the current items are kept. An empty array clears
               // them.
               if (value != null)
               {
                    DSFilterItemData[] newFilterItemData = value;
                    this.m_FilterItemData.Clear();

                    // The elements are copied into the list, so later changes to the caller's
                    // array slots have no effect here.
                    for (int i=0 ; i < newFilterItemData.Length; i++)
                    {
                        this.m_FilterItemData.Add(newFilterItemData[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the is filter setting changed.
        /// </summary>
        /// <value>is filter setting changed?.</value>
        public bool IsFilterSettingChanged
        {
            get { return this.m_bIsFilterSettingChanged; }
            set { this.m_bIsFilterSettingChanged = value; }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// copy data from this object to type data
        /// </summary>
        /// <param name="filterSettingsData"></param>
        public void CopyTo(ref DsFilterSettingsData filterSettingsData)
        {
            // The target must not be null; only its properties are written and the reference
            // itself is never replaced.
            filterSettingsData.ControllerName = this.ControllerName;
            filterSettingsData.DialogActor = this.DialogActor;
            filterSettingsData.FilterActive = this.FilterActive;
            filterSettingsData.FilterID = this.FilterID;

            DSFilterItemData[] newFilterItems = new DSFilterItemData[this.m_FilterItemData.Count];

            int index = 0;
            foreach (DSFilterItemData dsi in this.m_FilterItemData)
            {
                // Each item is rebuilt field by field into a new DSFilterItemData. A field added
                // to DSFilterItemData must also be copied here, or the copy loses it.
                newFilterItems[index] = new DSFilterItemData();
                newFilterItems[index].FilterDirection = dsi.FilterDirection;
                newFilterItems[index].FilterItemName = dsi.FilterItemName;
                newFilterItems[index].FilterMode = dsi.FilterMode;
                newFilterItems[index].FilterType = dsi.FilterType;
                newFilterItems[index].IdentifierRangeFrom = dsi.IdentifierRangeFrom;
                newFilterItems[index].IdentifierRangeTo = dsi.IdentifierRangeTo;
                newFilterItems[index].FilterPriority = dsi.FilterPriority;
                newFilterItems[index].IsFilterItemDirty = dsi.IsFilterItemDirty;
                newFilterItems[index].CANUniqueID = dsi.CANUniqueID;
                newFilterItems[index].ControllerName = dsi.ControllerName;
                index++;
            }

            filterSettingsData.FilterItemData = new DSFilterItemData[newFilterItems.Length];
            // The setter copies these elements into the target's own list, replacing whatever
            // items it held before.
            filterSettingsData.FilterItemData = newFilterItems;

            filterSettingsData.FilterName = this.FilterName;
            // The changed flag is copied as well, so the copy reports the same dirty state as the
            // source.
            filterSettingsData.IsFilterSettingChanged = this.IsFilterSettingChanged;            
        }
        #endregion  
    }
}
