// Stand-in for BusNavigator's API: its message codes, help topics and ErrorHandler. ErrorHandler shows a MessageBox
// naming the code and its parameters and returns the button pressed; a test answers through ErrorHandler.Hook instead.
using System;
using System.Windows.Forms;
using torneTec.BusNavigator.Internal;

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    /// <summary>Codes of BusNavigator's messages.</summary>
    public enum CommonError
    {
        UNEXPECTED_ERROR = 1000,
        WARN_APPLY_CHANGES,
        WARN_CHANGE_EXISTING_FILTER,
        ERR_MSG_INVALID_OPERATION,
        ContextMenuAndStandardButtons_DeleteFilters,
        CreateMonitoringLogging_LoggingErrorMessage,
        DeleteAllMonitoringFilters,
        DsUiAddLoggerForLINNotSupported,
        DsUiAskDeleteAllFilters,
        DsUiCannotEditFilterProperties,
        DsUiMsgOpenViewFailed,
        ELayOutFileNotFound,
        EUddbOffline,
        Err_Database_TX_Status_Attribute_not_Defined_Msg_Send_On_ON_Change,
        ErrorCreateTreeLayout,
        FileNameOrPathIsInvalid,
        MonitorChannelIsNotSupported,
        NoTX_RXOperationPossible,
        RemoveAllFilters,
        RemoveReadOnlyFail,
        RemoveReadOnlyStaus,
    }

    /// <summary>Ids of BusNavigator's help topics.</summary>
    public enum CommonHelpID
    {
        NAVIGATOR_CONTEXT_MENU = 100,
        Replay,
        ConfigureMonitoringSettingsHelp,
        BusMonitorMonitorSettings,
        HELP_ON_FILTER,
        HELP_ON_SYSTEM_FILTER,
    }

    /// <summary>One message that ErrorHandler shows.</summary>
    public class ErrorMessage
    {
        public int Code { get; set; }
        public Severity Severity { get; set; }
        public DialogFormat Format { get; set; }
        public string[] Parameters { get; set; }
        /// <summary>True when the message is a help topic (Code is its id).</summary>
        public bool IsHelp { get; set; }

        public override string ToString() =>
            (IsHelp ? "Help topic " : Severity + " ") + Code + (Parameters == null || Parameters.Length == 0 ? "" : ": " + string.Join(", ", Parameters));
    }

    /// <summary>Shows BusNavigator's messages.</summary>
    public static class ErrorHandler
    {
        /// <summary>When set, answers each message instead of a MessageBox (for tests).</summary>
        public static Func<ErrorMessage, DialogResultCode> Hook;

        public static DialogResultCode Show(int code, Severity severity, DialogFormat format, params string[] parameters) =>
            Present(new ErrorMessage { Code = code, Severity = severity, Format = format, Parameters = parameters });

        public static DialogResultCode ShowError(int code, DialogFormat format, params string[] parameters) =>
            Show(code, Severity.Error, format, parameters);

        public static DialogResultCode ShowWarning(int code, DialogFormat format, params string[] parameters) =>
            Show(code, Severity.Warning, format, parameters);

        public static DialogResultCode ShowQuestion(int code, DialogFormat format, params string[] parameters) =>
            Show(code, Severity.Information, format, parameters);

        public static void ShowHelp(int windowHandle, int helpId) =>
            Present(new ErrorMessage { Code = helpId, Severity = Severity.Information, Format = DialogFormat.OK, IsHelp = true });

        public static void AddToLogFile(int code, Severity severity, params string[] parameters) =>
            System.Diagnostics.Trace.WriteLine(new ErrorMessage { Code = code, Severity = severity, Parameters = parameters });

        public static void SetStackTraceMessage(string message) => System.Diagnostics.Trace.WriteLine(message);

        private static DialogResultCode Present(ErrorMessage message)
        {
            if (Hook != null)
                return Hook(message);
            MessageBoxButtons buttons = message.Format == DialogFormat.YesNo ? MessageBoxButtons.YesNo
                : message.Format == DialogFormat.YesNoCancel ? MessageBoxButtons.YesNoCancel
                : message.Format == DialogFormat.OkCancel || message.Format == DialogFormat.MessageBoxOkCancel ? MessageBoxButtons.OKCancel
                : MessageBoxButtons.OK;
            switch (MessageBox.Show(message.ToString(), "BusNavigator", buttons))
            {
                case DialogResult.Yes: return DialogResultCode.Yes;
                case DialogResult.No: return DialogResultCode.No;
                case DialogResult.Cancel: return DialogResultCode.Cancel;
                default: return DialogResultCode.OK;
            }
        }
    }
}

namespace torneTec.BusNavigator.BusNavigatorCommonTypes.Services
{
    /// <summary>Codes of BusNavigator's messages (service side).</summary>
    public enum CommonError
    {
        DragDropFrameChannelNotPossible = 2000,
        FilterNameAlreadyExist,
        FilterApplyErrorCheckInput,
        FilterChangeNotUpdated,
        FilterSetAllFrameDataFieldProperties,
        FilterEditCancelAndRevertChanges,
        ARE_YOU_SURE_TO_DELETE_ALL_FILTERS,
    }

    /// <summary>Ids of BusNavigator's help topics (service side).</summary>
    public enum CommonHelpID
    {
        HelpBnConfigDevFilterPropertiesDlg = 200,
    }

    /// <summary>BusNavigator's message service.</summary>
    public interface IErrorMessageService
    {
        Internal.DialogResultCode ShowError(int code, Internal.DialogFormat format);
        Internal.DialogResultCode Show(int code, Internal.Severity severity, Internal.DialogFormat format);
        Internal.DialogResultCode ShowWarning(int code, Internal.DialogFormat format);
        void ShowHelp(int windowHandle, int helpId);
    }

    /// <summary>The message service, shown through ErrorHandler.</summary>
    public class ErrorMessageService : IErrorMessageService
    {
        public Internal.DialogResultCode ShowError(int code, Internal.DialogFormat format) => BusConfigurationDocument.ErrorHandler.ShowError(code, format);
        public Internal.DialogResultCode Show(int code, Internal.Severity severity, Internal.DialogFormat format) => BusConfigurationDocument.ErrorHandler.Show(code, severity, format);
        public Internal.DialogResultCode ShowWarning(int code, Internal.DialogFormat format) => BusConfigurationDocument.ErrorHandler.ShowWarning(code, format);
        public void ShowHelp(int windowHandle, int helpId) => BusConfigurationDocument.ErrorHandler.ShowHelp(windowHandle, helpId);
    }
}

namespace torneTec.BusNavigator.BusNavigatorCommonTypes
{
    /// <summary>BusNavigator's services, by interface.</summary>
    public static class BusNavigatorServiceProvider
    {
        public static T GetService<T>() where T : class =>
            typeof(T) == typeof(Services.IErrorMessageService) ? new Services.ErrorMessageService() as T : null;
    }
}
