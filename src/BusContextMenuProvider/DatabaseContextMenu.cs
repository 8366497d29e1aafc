using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Configuration;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Resources;
using torneTec.BusNavigator.Internal;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.BusConfigurationDocument;

namespace torneTec.BusNavigator.BusContextMenuProvider
{
    #region Settings
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }
    #endregion
    #region DatabaseContextMenu
    public class DatabaseContextMenu : System.Windows.Forms.ContextMenuStrip, IContextMenuStrip
    {
        private const string _allMsg_ = "_all_msg_";
        private const string SaveXmlFilter = "Xml Files (*.xml)|*.xml";
        private const string SaveXmlExt = "xml";
        private const string SaveXmlDialogTitle = "Save XML File";

        #region Designer
        private System.Windows.Forms.ToolStripMenuItem m_toolStripTXStatusLayout;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripActivateDatabase;
        private System.Windows.Forms.ToolStripMenuItem toolStripExportDatabaseMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripAddMessage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        private IContainer components;
        #region IContextMenuStrip Implementation
        private IBnCommunicationMatrix m_Database;
        #endregion

        #region InitializeComponent()
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseContextMenu));
            this.m_toolStripTXStatusLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripActivateDatabase = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripExportDatabaseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAddMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.SuspendLayout();

            // 
            // m_toolStripTXStatusLayout
            // 
            this.m_toolStripTXStatusLayout.Name = "m_toolStripTXStatusLayout";
            resources.ApplyResources(this.m_toolStripTXStatusLayout, "m_toolStripTXStatusLayout");
            this.m_toolStripTXStatusLayout.Click += new System.EventHandler(this.OnMenuTXStatusLayout);
            // 
            // m_toolStripActivateDatabase
            // 
            this.m_toolStripActivateDatabase.Name = "m_toolStripActivateDatabase";
            resources.ApplyResources(this.m_toolStripActivateDatabase, "m_toolStripActivateDatabase");
            this.m_toolStripActivateDatabase.Click += new System.EventHandler(this.OnMenuActivateDatabase);
            // 
            // toolStripExportDatabaseMenuItem
            // 
            this.toolStripExportDatabaseMenuItem.Name = "toolStripExportDatabaseMenuItem";
            resources.ApplyResources(this.toolStripExportDatabaseMenuItem, "toolStripExportDatabaseMenuItem");
            this.toolStripExportDatabaseMenuItem.Click += new System.EventHandler(this.OnExportDatabaseClick);
            // 
            // toolStripAddMessage
            // 
            this.toolStripAddMessage.Name = "toolStripAddMessage";
            resources.ApplyResources(this.toolStripAddMessage, "toolStripAddMessage");
            this.toolStripAddMessage.Click += new System.EventHandler(this.OnAddMessageClick);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            resources.ApplyResources(this.toolStripSeparator, "toolStripSeparator");
            // 
            // Context
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_toolStripTXStatusLayout,
            this.m_toolStripActivateDatabase,
            this.toolStripExportDatabaseMenuItem,
            this.toolStripSeparator,
            this.toolStripAddMessage
            });
            this.Name = "contextDatabase";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion

        #region Constructor
        public DatabaseContextMenu(IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            if (container != null)
            {
                container.Add(this);
            }
        }
        #endregion

        #region Init Menu Item
        private void InitMenuItems()
        {
            m_toolStripActivateDatabase.Enabled = ConfigurationHelper.CanActivateDatabase(m_Database);
            m_toolStripActivateDatabase.Checked = m_Database.Active;
        }
        #endregion
        #region Context Menu Handlers
        private void OnExportDatabaseClick(object sender, EventArgs e)
        {
            try
            {
                if (m_Database != null)
                {
                    using SaveFileDialog dialog = new SaveFileDialog();
                    dialog.Title = SaveXmlDialogTitle;
                    dialog.Filter = SaveXmlFilter;
                    dialog.DefaultExt = SaveXmlExt;
                    dialog.RestoreDirectory = true;
                    dialog.SupportMultiDottedExtensions = false;

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        m_Database.ExportDatabase(dialog.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.SetStackTraceMessage("Error....:Error exporting database to XML " + ex.Message + ex.StackTrace);
                ErrorHandler.ShowError(Convert.ToInt32(CommonError.UNEXPECTED_ERROR), DialogFormat.OkOnly, ex.Message);
            }
        }

        private void OnMenuTXStatusLayout(object sender, EventArgs e)
        {
            if (m_Database != null)
            {
                m_Database.TXStatusViewVisible = true;
                if (!m_Database.TXStatusViewVisible)
                {
                    string[] args;
                    args = new string[1]; args[0] = _allMsg_ + m_Database.Name;
                    ErrorHandler.Show(
                            Convert.ToInt32(CommonError.Err_Database_TX_Status_Attribute_not_Defined_Msg_Send_On_ON_Change),
                            Severity.Information,
                            DialogFormat.OkOnly,
                            args);
                    ErrorHandler.AddToLogFile(
                            Convert.ToInt32(CommonError.Err_Database_TX_Status_Attribute_not_Defined_Msg_Send_On_ON_Change),
                            Severity.Information,
                            args);
                }
            }
        }
        private void OnMenuActivateDatabase(object sender, EventArgs e)
        {
            if (m_Database != null)
            {
                m_Database.Active = true;
            }
        }
        private void OnAddMessageClick(object sender, EventArgs e)
        {
            if (ConfigurationHelper.CanAddMessage(m_Database))
            {
                using UDDBWizard wizard = new UDDBWizard(m_Database);
                wizard.ShowDialog();
            }
            else
            {
                ErrorHandler.ShowError(Convert.ToInt32(CommonError.NoTX_RXOperationPossible),
                    DialogFormat.OkOnly, m_Database.Name);
            }
        }
        #endregion

        #region IContextMenuStrip Implementation
        object IContextMenuStrip.Tag
        {
            get
            {
                return m_Database;
            }
            set
            {
                m_Database = value as IBnCommunicationMatrix;
                Items.Clear();
                InitializeComponent();
                InitMenuItems();
            }
        }
        #endregion
    }
    #endregion
    #region MultipleMessageContextMenu
    internal class MultipleMessageContextMenu : System.Windows.Forms.ContextMenuStrip, IContextMenuStrip
    {

        #region Designer
        private System.Windows.Forms.ToolStripMenuItem menu_OpenSelectedTXLayouts;
        private System.Windows.Forms.ToolStripMenuItem menu_OpenSelectedRXLayouts;
        private System.Windows.Forms.ToolStripMenuItem menu_CloseSelectedTXLayouts;
        private System.Windows.Forms.ToolStripMenuItem menu_CloseSelectedRXLayouts;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        #endregion
        #region Constructor

        public MultipleMessageContextMenu(IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            if (container != null)
            {
                container.Add(this);
            }
        }
        #endregion

        #region IContextMenuStrip Implementation
        private IBnMessage[] m_Messages;
        #endregion

        #region InitializeComponent()
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultipleMessageContextMenu));
            this.menu_OpenSelectedTXLayouts = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_OpenSelectedRXLayouts = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_CloseSelectedTXLayouts = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_CloseSelectedRXLayouts = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.SuspendLayout();
            // 
            // menu_OpenSelectedTXLayouts
            // 
            this.menu_OpenSelectedTXLayouts.Name = "menu_OpenSelectedTXLayouts";
            resources.ApplyResources(this.menu_OpenSelectedTXLayouts, "menu_OpenSelectedTXLayouts");
            // 
            // menu_OpenSelectedRXLayouts
            // 
            this.menu_OpenSelectedRXLayouts.Name = "menu_OpenSelectedRXLayouts";
            resources.ApplyResources(this.menu_OpenSelectedRXLayouts, "menu_OpenSelectedRXLayouts");
            // 
            // menu_CloseSelectedTXLayouts
            // 
            this.menu_CloseSelectedTXLayouts.Name = "menu_CloseSelectedTXLayouts";
            resources.ApplyResources(this.menu_CloseSelectedTXLayouts, "menu_CloseSelectedTXLayouts");
            // 
            // menu_CloseSelectedRXLayouts
            // 
            this.menu_CloseSelectedRXLayouts.Name = "menu_CloseSelectedRXLayouts";
            resources.ApplyResources(this.menu_CloseSelectedRXLayouts, "menu_CloseSelectedRXLayouts");
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            resources.ApplyResources(this.toolStripSeparator, "toolStripSeparator");
            // 
            // Context
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_OpenSelectedRXLayouts,
            this.menu_CloseSelectedRXLayouts,
            this.toolStripSeparator,
            this.menu_OpenSelectedTXLayouts,
            this.menu_CloseSelectedTXLayouts});
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion

        #region Init Menu Item
        private void InitMenu()
        {
            menu_OpenSelectedTXLayouts.Click += new System.EventHandler(this.OnMenuOpenSelectedTXLayouts);
            menu_OpenSelectedRXLayouts.Click += new System.EventHandler(this.OnMenuOpenSelectedRXLayouts);
            menu_CloseSelectedTXLayouts.Click += new System.EventHandler(this.OnMenuCloseSelectedTXLayouts);
            menu_CloseSelectedRXLayouts.Click += new System.EventHandler(this.OnMenuCloseSelectedRXLayouts);
            EnableDisableContextMenuItems();
        }
        private void EnableDisableContextMenuItems()
        {
            menu_CloseSelectedRXLayouts.Enabled = false;
            menu_CloseSelectedTXLayouts.Enabled = false;
            menu_OpenSelectedRXLayouts.Enabled = false;
            menu_OpenSelectedTXLayouts.Enabled = false;
            IBusConfigurationInternal busConfiguration = ConfigurationHelper.GetBusConfiguration(m_Messages[0]) as IBusConfigurationInternal;
            UpdateMenuStripForRXMsg(busConfiguration);
            UpdateMenuStripForTXMsg(busConfiguration);
        }
        private void UpdateMenuStripForRXMsg(IBusConfigurationInternal busConfiguration)
        {
            foreach (IBnMessage bnMessage in m_Messages)
            {
                if (bnMessage.Direction == Direction.RX || bnMessage.Direction == Direction.RXTX)
                {
                    if ((bnMessage is IBnCANMessage && (bnMessage as IBnCANMessage).Active))
                    {
                        if (EnableOpenCloseRXStrips(busConfiguration, bnMessage))
                            break;
                    }
                    else if ((bnMessage is IBnLINMessage))
                    {
                        if (EnableOpenCloseRXStrips(busConfiguration, bnMessage))
                            break;
                    }
                }
            }
        }
        private bool EnableOpenCloseRXStrips(IBusConfigurationInternal busConfiguration, IBnMessage msg)
        {
            bool retVal = false;
            menu_OpenSelectedRXLayouts.Enabled = true;
            if (busConfiguration.LayoutGenerator.IsRXViewVisible(msg))
            {
                menu_CloseSelectedRXLayouts.Enabled = true;
                retVal = true;
            }
            return retVal;
        }
        private bool EnableOpenCloseTXStrips(IBusConfigurationInternal busConfiguration, IBnMessage msg)
        {
            bool retVal = false;
            this.menu_OpenSelectedTXLayouts.Enabled = true;
            if (busConfiguration.LayoutGenerator.IsTXViewVisible(msg))
            {
                this.menu_CloseSelectedTXLayouts.Enabled = true;
                retVal = true;
            }
            return retVal;
        }
        private void UpdateMenuStripForTXMsg(IBusConfigurationInternal busConfiguration)
        {
            foreach (IBnMessage bnMessage in m_Messages)
            {
                if (bnMessage.Direction == Direction.TX || bnMessage.Direction == Direction.RXTX)
                {
                    if ((bnMessage is IBnCANMessage && (bnMessage as IBnCANMessage).Active))
                    {
                        if (EnableOpenCloseTXStrips(busConfiguration, bnMessage))
                            break;
                    }
                    else if ((bnMessage is IBnLINMessage))
                    {
                        if (EnableOpenCloseTXStrips(busConfiguration, bnMessage))
                            break;
                    }
                }
            }
        }
        #endregion

        #region Menu Click
        private void OnMenuOpenSelectedTXLayouts(object sender, EventArgs e)
        {
            if (DialogResultCode.Yes == CanOpenLayouts())
            {
                foreach (IBnMessage bnMessage in m_Messages)
                {
                    if (bnMessage != null)
                    {
                        if (CanOpenLayout(bnMessage))
                            Openlayout(bnMessage, Direction.TX);
                    }
                }
                ShowErrorIfDynDeactiveMsg(m_Messages, Direction.TX);
            }
        }
        private void Openlayout(IBnMessage msg, Direction direction)
        {
            IBnMessage innerMsg = msg;
            if (msg is IAliasBusMessage)
            {
                innerMsg = (msg as IAliasBusMessage).InternalMessage as IBnMessage;
            }
            if ((direction == Direction.TX))
            {
                innerMsg.TXViewVisible = true;
            }
            else
            {
                innerMsg.RXViewVisible = true;
            }
        }
        private void OnMenuOpenSelectedRXLayouts(object sender, EventArgs e)
        {
            if (DialogResultCode.Yes == CanOpenLayouts())
            {
                foreach (IBnMessage bnMessage in m_Messages)
                {
                    if (bnMessage != null)
                    {
                        if (CanOpenLayout(bnMessage))
                            Openlayout(bnMessage, Direction.RX);
                    }
                }
                ShowErrorIfDynDeactiveMsg(m_Messages, Direction.RX);
            }
        }

        private DialogResultCode CanOpenLayouts()
        {
            DialogResultCode result = DialogResultCode.Yes;
            if (m_Messages.Length > 30)
            {
                result = ErrorHandler.ShowWarning(1151, DialogFormat.YesNo, null);
            }
            return result;
        }
        private bool CanOpenLayout(IBnMessage bnMessage)
        {
            bool retVal = true;
            if (bnMessage.MessageType == MessageType.Dynamic)
            {
                if (!((bnMessage as IBnCANMessage).Active))
                    retVal = false;
            }
            return retVal;
        }
        private void ShowErrorIfDynDeactiveMsg(IBnMessage[] messages, Direction direction)
        {
            string errMsgs = string.Empty;
            foreach (IBnMessage bnMsg in messages)
            {
                if (bnMsg.MessageType == MessageType.Dynamic)
                {
                    if (!((bnMsg as IBnCANMessage).Active))
                        errMsgs += bnMsg.Name + Environment.NewLine;
                }
            }
            if (errMsgs != string.Empty)
            {
                ErrorHandler.ShowWarning(1126, DialogFormat.OkOnly,
                    direction.ToString(), errMsgs);
            }
        }
        private void OnMenuCloseSelectedRXLayouts(object sender, EventArgs e)
        {
            foreach (IBnMessage msg in m_Messages)
            {
                if (msg != null)
                {
                    msg.RXViewVisible = false;
                }
            }
        }
        private void OnMenuCloseSelectedTXLayouts(object sender, EventArgs e)
        {
            foreach (IBnMessage msg in m_Messages)
            {
                if (msg != null)
                {
                    msg.TXViewVisible = false;
                }
            }
        }
        #endregion

        #region IContextMenuStrip Implementation
        object IContextMenuStrip.Tag
        {
            get
            {
                return m_Messages;
            }
            set
            {
                m_Messages = value as IBnMessage[];
                this.Items.Clear();
                InitializeComponent();
                InitMenu();
            }
        }
        #endregion

    }
    #endregion
}
