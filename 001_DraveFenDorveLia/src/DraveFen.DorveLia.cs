using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace DraveFen.DorveLia
{
    /// <summary>
    /// Represents account profile for computer user.
    /// </summary>
    public sealed partial class UserProfile
    {
        /// <summary>
        /// Converts <see cref="LangID"/> to language name.
        /// </summary>
        /// <param name="LangID">A language ID which will be verified.</param>
        /// <returns>Language's name about language ID.</returns>
        private static string GetLanguage(uint LangID)
        {
            // IDs up to this bound go through the offset switch below. Above it, only two exact
            // IDs are recognised and everything else falls to the default at the end.
            if (LangID <= (uint)Singletons.IntTable.GetEnumValue(199744))
            {
                // The switch keys on the offset from a base ID. Offsets with no case (7, 9 to 11,
                // 13, 14, 19, 22 to 24, 26, and anything past 27) fall through to the single
                // exact-match check, then to the default.
                switch ((int)LangID - Singletons.IntTable.GetEnumValue(199748))
                {
                    case 0: return Singletons.StringTable.GetString(117637);
                    case 1: return Singletons.StringTable.GetString(117663);
                    case 2: return Singletons.StringTable.GetString(117674);
                    case 3: return Singletons.StringTable.GetString(117718);
                    case 4: return Singletons.StringTable.GetString(117729);
                    case 5: return Singletons.StringTable.GetString(19163);
                    case 6: return Singletons.StringTable.GetString(117806);
                    case 8: return Singletons.StringTable.GetString(117707);
                    case 12: return Singletons.StringTable.GetString(117740);
                    case 15: return Singletons.StringTable.GetString(117685);
                    case 16: return Singletons.StringTable.GetString(117751);
                    case 17: return Singletons.StringTable.GetString(117762);
                    case 18: return Singletons.StringTable.GetString(117773);
                    case 20: return Singletons.StringTable.GetString(117795);
                    case 21: return Singletons.StringTable.GetString(48461);
                    case 25: return Singletons.StringTable.GetString(117817);
                    case 27: return Singletons.StringTable.GetString(117828);
                }
                // This ID lies inside the bounded range but is not reached by the offset cases, so
                // it is matched on its own after the switch.
                if ((int)LangID == Singletons.IntTable.GetEnumValue(199752))
                    return Singletons.StringTable.GetString(117650);
            }
            else if ((int)LangID == Singletons.IntTable.GetEnumValue(199756))
            {
                return Singletons.StringTable.GetString(117696);
            }
            else if ((int)LangID == Singletons.IntTable.GetEnumValue(199760))
            {
                return Singletons.StringTable.GetString(117784);
            }
            // Any unmatched ID returns the same string entry as offset 5, so that entry is the
            // fallback language for unknown IDs.
            return Singletons.StringTable.GetString(19163);
        }             
    }

    /// <summary>
    /// Represents main window settings.
    /// </summary>
    [Serializable]
    public partial class MainWindowSettings
    {
        /// <summary>
        /// The constructor is internal, so code outside this assembly cannot create instances
        /// directly.
        /// </summary>
        internal MainWindowSettings() { }

        /// <summary>
        /// Gets or sets main window's width.
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// Gets or sets main window's height.
        /// </summary>
        public int Height { get; set; }
        /// <summary>
        /// Gets or sets main window's coordinate of Y axis.
        /// </summary>
        public int TopY { get; set; }
        /// <summary>
        /// Gets or sets main window's coordinate of X axis.
        /// </summary>
        public int LeftX { get; set; }
        /// <summary>
        /// Loads main window's defaults.
        /// </summary>
        internal void LoadDefaults()
        {
            // A zero width or height means no size was stored, so only then is the default 1049 x
            // 719 applied. A saved non-zero size is kept as it is.
            if (Width == 0) Width = 1049;
            if (Height == 0) Height = 719;
            if (TopY == 0) TopY = 0;
            if (LeftX == 0) LeftX = 0;
        }
    }

    /// <summary>
    /// Represents automation.
    /// </summary>
    [Serializable]
    public partial class Automation
    {
        /// <summary>
        /// The constructor is internal and sets nothing. Every option keeps its type default until
        /// LoadDefaults or a loaded profile fills it.
        /// </summary>
        internal Automation()
        {
        }

        /// <summary>
        /// Gets or sets a <see cref="Boolean"/> value that indicates to automatically download logged
        /// information when selecting logger from <see cref="DeviceDetailsCtrl"/>.
        /// </summary>
        public bool AutoDownload { get; set; } // auto download                   
        /// <summary>
        /// Gets or sets a <see cref="Boolean"/> value that indicates to automatically configure
        /// selecting logger from <see cref="DeviceDetailsCtrl"/>.
        /// </summary>
        public bool AutoConfigure { get; set; } // auto configure                   
        /// <summary>
        /// Gets or sets a <see cref="Boolean"/> value that indicates to automatically display downloaded file
        /// selecting logger from <see cref="DeviceDetailsCtrl"/>.
        /// </summary>
        public bool AutoDisplay { get; set; } // auto view details report          
        /// <summary>
        /// Gets or sets a <see cref="Boolean"/> value that indicates to display latest version of file
        /// when start application.
        /// </summary>
        public bool DisplayLatest { get; set; } // display latest file             
        /// <summary>
        /// Gets or sets a <see cref="Boolean"/> value that indicates to automatically save calibration
        /// when download.
        /// </summary>
        public bool AutoSaveCalCert { get; set; } // auto generate cal cert          
        /// <summary>
        /// Gets or sets a <see cref="Boolean"/> value that indicates to automatically save files to location 
        /// or permit saving of read-only files.
        /// </summary>
        public bool AutoSaveReadOnly { get; set; }
        /// <summary>
        /// Gets or sets a <see cref="Boolean"/> value that indicates to always create a new session.
        /// </summary>
        public bool CreateAlways { get; set; }
        /// <summary>
        /// Gets or sets a <see cref="Boolean"/> value that indicates to automatically email
        /// when start session(s).
        /// </summary>
        public bool AutoEmail { get; set; } // auto email                               
        /// <summary>
        /// Gets or sets a <see cref="Boolean"/> value that indicates whether to request e-mail or not.
        /// </summary>
        public bool RequestEmail { get; set; } // request email before session begins       
        public bool AutoFTP { get; set; } // auto ftp                                 
        public bool RequestFTP { get; set; } // request ftp
        public bool DisableFTPControls { get; set; } // disables ftp controls                   
        public bool DisableSMTPControls { get; set; } // disables smtp controls                
        public bool NoConfigWarning { get; set; } // does not display config warning         
        public bool BlockLowBattery { get; set; } // blocks low battery alerts               
        public bool SMTPLogon { get; set; } // smtp logon
        public bool SMTPSSL { get; set; } // enable smtp ssl                        
        public bool SMTPOAuth2 { get; set; } // smtp authentication                    
        public bool EmailLTFile { get; set; }
        public bool EmailCSVFile { get; set; }
        public bool EmailPDFFile { get; set; }
        public bool EmailHtmlFile { get; set; }
        public bool EmailTextFile { get; set; }
        public bool EmailMacFile { get; set; }
        public bool EmailLogging { get; set; } // email log file                     
        public bool EmailErrors { get; set; } // email error file                   
        public bool EmailPending { get; set; } // pending email                     
        /// <summary>
        /// These strings stay null on an instance until LoadDefaults runs with a new file or a
        /// loaded profile sets them.
        /// </summary>
        public string SMTPServer { get; set; } // smtp server
        public string SMTPUserName { get; set; } // smtp username
        public string SMTPPassword { get; set; } // smtp password
        public string SMTPOAuth2RefreshToken { get; set; } // refresh token about google account
        public string EmailName { get; set; } // Email name
        public string EmailAddress { get; set; } // Email address
        public string EmailSubject { get; set; }
        public string EmailRecipients { get; set; } // Email recepients
        /// <summary>
        /// The ushort type limits the port to 0 to 65535. The new-file default is 25.
        /// </summary>
        public ushort SMTPPort { get; set; } // smtp server port
        public bool FTPCreateFolder { get; set; } // create ftp directories
        public bool FTPIESettings { get; set; } // enables ie proxy settings
        public bool FTPSSLMode { get; set; } // enables ftp ssl mode
        public bool FTPTLS1Mode { get; set; } // enables ftp tls1 mode
        public bool FTPSFTPMode { get; set; }
        public bool FTPLogon { get; set; } // network logon
        public bool FTPLTFile { get; set; }
        public bool FTPCSVFile { get; set; }
        public bool FTPPDFFile { get; set; }
        public bool FTPHtmlFile { get; set; }
        public bool FTPTextFile { get; set; }
        public bool FTPMacFile { get; set; }
        public bool FTPLogging { get; set; }
        public bool FTPErrors { get; set; }
        public bool FTPPending { get; set; }
        public string FTPPrivateKey { get; set; } // Private key for sftp connection
        public string FTPPrivateKeyPassword { get; set; }
        public bool FTPProxyLogon { get; set; } // requires logon to ftp proxy
        public string FTPServer { get; set; } // Output FTP server
        public string FTPUserName { get; set; } // Output FTP username
        public string FTPPassword { get; set; } // Output FTP password
        public string FTPFolder { get; set; } // Output FTP folder
        public string FTPProxyServer { get; set; } // Proxy FTP server
        public string FTPProxyUserName { get; set; } // Proxy FTP username
        public string FTPProxyPassword { get; set; } // Proxy FTP password
        /// <summary>
        /// The ushort type limits both FTP ports to 0 to 65535. Both default to 21 for a new file.
        /// </summary>
        public ushort FTPPort { get; set; }  // output ftp server port
        public ushort FTPProxyPort { get; set; } // proxy ftp server port
        public bool FTPUsePrivateKey { get; set; } // Use private key for sftp
        public int FTPMethod { get; set; } // FTP method                   

        /// <summary>
        /// Loads automation's defaults.
        /// </summary>
        /// <param name="NewFile">A flag determined new profile file or not.</param>
        internal void LoadDefaults(bool NewFile = false)
        {
            // Only a new profile file resets every option. For an existing file the stored values
            // are kept untouched, and only the pending queues below are ensured.
            if (NewFile)
            {
                AutoDownload = false; // auto download
                AutoConfigure = false; // auto configure
                AutoDisplay = false; // auto view details report
                AutoSaveCalCert = false; // auto generate cal cert
                AutoSaveReadOnly = false; // save to read-only location
                CreateAlways = false;
                AutoEmail = false; // auto email
                DisableFTPControls = false; // disables ftp controls
                DisableSMTPControls = false; // disables smtp controls
                NoConfigWarning = false;  // configuration warning
                BlockLowBattery = false; // bock low battery alerts
                AutoFTP = false; // auto ftp
                RequestFTP = false; // request ftp for ftp delivery
                // Folder creation is the only FTP flag that defaults to true, so uploads to a new
                // profile may create missing remote directories.
                FTPCreateFolder = true; // create ftp directory
                FTPIESettings = false; // use default proxy
                FTPSSLMode = false; // enables ssl mode
                FTPTLS1Mode = false; // enables tls1 mode
                FTPSFTPMode = false;
                FTPLogon = false; // logon to ftp/ftps
                FTPLTFile = false; // dravefen files
                FTPCSVFile = false; // comma-separated values
                FTPPDFFile = false; // pdf files
                FTPHtmlFile = false; // web pages
                FTPTextFile = false; // text files
                FTPMacFile = false; // mac files
                FTPLogging = false; // log file
                FTPErrors = false; // error file
                FTPPending = false;
                FTPPrivateKey = string.Empty;
                FTPPrivateKeyPassword = string.Empty;
                FTPProxyLogon = false; // proxy logon
                FTPServer = string.Empty; // destinatio ftp server
                FTPUserName = string.Empty; // destination ftp user name
                FTPPassword = string.Empty; // destination ftp user password
                FTPFolder = string.Empty; // destination ftp folder
                FTPProxyServer = string.Empty; // proxy ftp server
                FTPProxyUserName = string.Empty; // proxy user name
                FTPProxyPassword = string.Empty; // proxy user password
                // The destination and the proxy both start on port 21.
                FTPPort = 21; // destination server port
                FTPProxyPort = 21; // destination proxy port
                FTPUsePrivateKey = false;
                AutoSaveReadOnly = false;
                AutoSaveCalCert = false;
                AutoSaveReadOnly = false;
                EmailName = string.Empty;
                EmailAddress = string.Empty;
                EmailSubject = string.Empty;
                EmailRecipients = string.Empty;
                AutoEmail = false;
                SMTPLogon = false; // smtp log on
                SMTPOAuth2RefreshToken = string.Empty;
                SMTPSSL = false; // enables smtp ssl mode
                SMTPOAuth2 = false;
                EmailLogging = false; // email logging
                EmailErrors = false; // email errors
                SMTPServer = string.Empty; // smtp server
                SMTPUserName = string.Empty; // smtp username
                SMTPPassword = string.Empty; // smtp password
                EmailLTFile = false; // email lt files
                EmailCSVFile = false; // email csv files
                EmailPDFFile = false; // email pdf files
                EmailHtmlFile = false; // email hmtl files
                EmailTextFile = false; // email text files
                EmailMacFile = false; // email mac files
                // SMTP starts on port 25, with SSL, logon and OAuth2 all off.
                SMTPPort = 25; // smtp server port
                DisplayLatest = false; // display latest file
            }
            // This runs for new and existing files alike. The queues have no initializer and stay
            // null until assigned, so this makes them non-null without clearing entries that are
            // already queued.
            if (PendingEmails == null) PendingEmails = new List<string>();
            if (PendingUploads == null) PendingUploads = new List<string>();
        }

        /// <summary>
        /// These are public fields rather than properties, and are the only members given a value
        /// outside the NewFile branch. Items stay in the queue across loads until removed
        /// elsewhere.
        /// </summary>
        public List<string> PendingEmails;
        public List<string> PendingUploads;
    }
}
