/*
 * A Telerik RadForm base that holds the state shared by the application's forms and links two
 * configuration pages, a readings page (config1) and an alarm tabs page (config2). Its static
 * fields are shared by every form built on it, while its instance fields belong to one window. The
 * constructor sets the thread cultures, builds the designer controls and then loads the tooltip
 * settings and two starting flags from the constant table. The event handlers pass each change on
 * one page to the other page, so the two stay consistent.
 */
using DraveFen.CustomControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using System.Resources;
using static System.Net.Mime.MediaTypeNames;
using System.Security.Cryptography.X509Certificates;
using DraveFen.SDK;
using System.Net.NetworkInformation;
using System.Security.Policy;
using RenreTor;
using DraveFenIO = DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    /// <summary>
    /// This class inherits from  RadForm class, this class contains properties and methods which are common to
    /// All the forms in the application
    /// </summary>
    public partial class BaseForm : RadForm
    {        
        
        /// <summary>
        /// Static, so every form built on this class sees the same logger list.
        /// </summary>
        internal static List<InterfaceProduct> loggers;
        //Values shared with boot update
        protected Timer stepcomplete;
        protected Timer monitorusb;
        protected Timer updatetimer;
        protected ReadingsUserData config1;
        protected AlarmTabsData config2;
        protected UpdateControl Updater;
        protected NorriLiaUSB[] devices;
        protected bool configcontinue, finalscreen;
        protected bool repeatconfigure;
        protected bool interfacesdisabled;       
        protected bool wizardform;
        protected bool quickconfigform;
        protected bool firmwareavailable;
        protected bool skipupdate;
        protected bool updated;
        protected bool abortclose;
        protected bool bootmodefound;
        protected byte configtype;
        protected byte delaycounter;

        protected string currentpassword;

        protected static DateTime getinfostart; //Do not reset to min value!!
        protected DateTime starttime, updatestart;
        
        /// <summary>
        /// These counters are static and shared by all forms, so a change made in one open window
        /// is seen by the others.
        /// </summary>
        protected static int operations, processed, interfacecount, selectedlogger, refreshcount, wificount;
        protected static int delayvalue;
        /// <summary>
        /// Static flags are shared by all open forms, like the counters above.
        /// </summary>
        protected static bool waiting, gettinginfo, waitinginfo, displayconfig, complete, cancelclicked, quickconfigure, resetwarning;
        protected static bool pollinterfaces, multialarm, showwizard, startconfigure;

        //Added to allow more than 1 firmware update window to be displayed simultaneously
        protected static bool firmwarescancomplete;
        internal static bool FormClose;
        internal static bool gettingssids;
        
        internal bool PasswordVerified;
        internal bool AllowClose; //replaces DialogResults/Close_Manual to work with wizard forms
        internal string ProfileName;
        internal bool Processing;

        protected delegate void Task1FinishDelegate(int id, string response);
        protected Task1FinishDelegate task1finished;

        protected delegate void Task2FinishDelegate(string value, int colindex);
        protected Task2FinishDelegate task2finished;

        protected delegate void StopProgress();
        protected StopProgress stopprogress;
        protected static bool filewrite, download;
        protected bool configscreen, downloadscreen, nopasswordchange;


        //Used to assert Compact logger is android device
        protected DraveFenIO.DEVICE_TYPE firstType;        
        
        private System.ComponentModel.IContainer components;
        private ToolTip ConfigTTControl;

        //Constructor
        public BaseForm()
        {            
            // Setting the cultures before InitializeComponent means the designer code, which
            // builds the controls, formats and loads resources with these cultures.
            System.Threading.Thread.CurrentThread.CurrentCulture = InternalConstants.Culture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = InternalConstants.WindowsCulture;
            InitializeComponent();
            // The tooltip delay is taken from the constant table as it is, and the next flags
            // count any nonzero table value as true.
            ConfigTTControl.AutoPopDelay = Singletons.ConstantTable.GetEnumValue(5992);
            ConfigTTControl.IsBalloon = Singletons.ConstantTable.GetEnumValue(5996) != 0;
            ConfigTTControl.ShowAlways = Singletons.ConstantTable.GetEnumValue(6000) != 0;
            // Processing and bootmodefound start from the table, using the same nonzero-is-true
            // rule.
            Processing = Singletons.ConstantTable.GetEnumValue(6004) != 0;
            bootmodefound = Singletons.ConstantTable.GetEnumValue(6008) != 0;
        }

        /// <summary>
        /// The file-generation setting and the download password cannot both be on: turning on file
        /// generation clears the password, and the handler below does the reverse.
        /// </summary>
        protected void Alarms_FileGenerationChanged(object sender, EventArgs e)
        {
            // Nothing happens until the alarm tabs page has been assigned.
            if(config2 != null)
                if (config2.GeneratingFiles) config1.ClearDownloadPassword();        
        }

        protected void Alarms_CSVHelpClicked(object sender, EventArgs e)
        {
            GlobalSettings.ShowHelp((HELP_TOPICS)Singletons.ConstantTable.GetEnumValue(2336));
        }

        /// <summary>
        /// Example: if the readings page reports CH2 only, CH1 controls are disabled and CH2
        /// controls stay enabled; if it reports neither single channel, both sets stay enabled.
        /// </summary>
        protected void Readings_ChannelSelectionChanged(object sender, EventArgs e)
        {
            // The alarm tabs follow the channels the readings page logs.
            config2.EnableCH1Controls(!config1.IsCH2Only());
            config2.EnableCH2Controls(!config1.IsCH1Only());
        }

        /// <summary>
        /// Turning on the download password disables file generation on the alarm tabs.
        /// </summary>
        protected void Readings_DownloadPWChanged(object sender, EventArgs e)
        {
            if (config1 != null)
                if (config1.DownloadPW) config2.DisableFiles();
        }

        /// <summary>
        /// The alarm tabs get the log interval again each time the readings page changes it.
        /// </summary>
        protected void Readings_LogIntervalChanged(object sender, EventArgs e)
        {
            config2.UpdateLogInterval(config1.LogInterval);
        }
        /// <summary>
        /// The value returned by config1.UpgradeLogger() is passed straight to
        /// config2.UpdateControls.
        /// </summary>
        protected void Readings_UpdateChanged(object sender, EventArgs e)
        {
            config2.UpdateControls(config1.UpgradeLogger());
        }
    }

}
