namespace torneTec.BusNavigator.BusContextMenuProvider
{
    /// <summary>
    /// Filter modes names
    /// </summary>
    public enum FilterMode
    {
        /// <summary>
        /// Intialization value and also to be used in error scenarios.
        /// </summary>
        Invalid = 0,
        /// <summary>
        /// Pass is implicitly 1 and Block is 2.
        /// </summary>
        Pass,
        Block
    }

    /// <summary>
    /// Filter Action Context
    /// </summary>
    public enum FilterAtLevel
    {
        /// <summary>
        /// The values follow declaration order: Hardware 0, Controller 1, System 2.
        /// </summary>
        Hardware = 0,
        Controller,
        System
    }

    /// <summary>
    /// Filter Node types in the filter data View
    /// </summary>
    public enum FilterNodeType
    {
        Invalid = 0,
        Message,
        Node,
        Controller,
        ECU,
        Range
    }

    /// <summary>
    /// Values are numbered explicitly. InvalidLogDurationValue has no initializer and takes 9, so
    /// inserting a member before it would shift its value.
    /// </summary>
    public enum ErrorIDs
    {
        FilterItemNameBlank = 0,
        FilterNameEmpty = 1,
        FilterNameExists = 2,
        FilterSettingRequired = 3,
        GridRowBlank = 4,
        IdentifierRangeInvalid = 5,
        IdentifierRangeValuesInvalid = 6,
        InvalidFilterName = 7,
        InvalidLogDuration = 8,
        InvalidLogDurationValue,
        LogDurationTooLong = 10,
        LogDurationEmpty = 11,
        LogFileNameEmpty = 12,
        LogFileNameExists = 13,
        LogFileNameTooLong = 14,
        WriteProtectedDirectory = 15,
        WriteProtectedFile = 16,
        LogFileNameInvalid = 17,
        ReadOnlyFile = 18,
        FileAccessError = 19,
        ReadOnlyDirectory = 20,
        DirectoryAccessError = 21,
        SaveFilterChanges = 22,
        ReplayFilePathBlank = 23,
        ReplayLogFileDoesNotExist = 24,
        ReplayVerifyFileName = 25,
        ReplayEnterPassesValue = 26,
        ReplayZeroOrLessValue = 27,
        ReplayPassesValueLimit = 28,
        ReplayIntervalBlank = 29,
        ReplayIntervalValueLimit = 30,
    }

    /// <summary>
    /// Codes of the plug-in's own messages.
    /// </summary>
    public enum BusContextMenuErrorCodes
    {
        /// <summary>
        /// The codes are fixed numbers, so existing values should not be renumbered.
        /// </summary>
        ErrorInvalidReplayNameSpecified = 1160,
        ErrorInvalidReplayLogFileSpecified = 1161,
        ErrorInvalidReplayPassValueSpecified = 1162
    }
}
