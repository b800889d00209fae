using System;
using System.Collections.Generic;
using System.Linq;
using Calibration;
using System.Runtime.InteropServices;

namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>
    /// A Selection of methods for interfacing to the DraveFen Data Loggers
    /// This provides both Object and Functional methods for opening one or more
    /// DraveFenHandle objects.
    /// The functional approach keeps the object opened, this enables the device
    /// to started and stopped without the need to open and close the device.
    /// The object model is designed to use the using() {} sequence of commands
    /// and this has the SDK open and close the device on each request.
    /// 
    /// The user does not have to select between USB and HID as the first instance
    /// of the a compatible logger is opened.. 
    /// </summary>
    [ComVisible(true)]
    public static class DraveFenIO
    {
        /// <summary>
        /// Handle Open and pass a valid handle on success
        /// </summary>
        /// <returns>An instance of a DraveFenHandle</returns>
        public static DraveFenHandle LT_OpenAccess()
        {
            // No port or device type is chosen by the caller. PortEnumerator decides which logger
            // the new handle refers to.
            return PortEnumerator.CreateHandle();
        }

        /// <summary>
        /// Add a signature - a signature can only be added to an LTD2 device 
        /// Once a signature is added it cannot be removed - the only way to 
        /// remove a signature is to reset the data. Upto five signatures can be added
        /// any attempt to add more signatures than this will fail.
        /// If all 5 signatures are present they must be removed in order, last in, first out.
        /// The LTD3 device does not support signatures.
        /// </summary>
        /// <param name="Handle">An instance of the DraveFen Handle class</param>
        /// <param name="Signature">The name of the person or company signing off the logger</param>
        public static ERROR_CODES LT_AddSignature(DraveFenHandle Handle, DigitalSignature Signature)
        {
            // A null handle is reported as NO_DRAVEFEN_ATTACHED, with no device access. Most entry
            // points below follow the same rule.
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 

            return Handle.ValidateSignature(Signature);
        }

        /// <summary>
        /// Add a signature - a signature can only be added to an LTD2 device 
        /// Once a signature is added it cannot be removed - the only way to 
        /// remove a signature is to reset the data. Upto five signatures can be added
        /// any attempt to add more signatures than this will fail.
        /// If all 5 signatures are present they must be removed in order, last in, first out.
        /// The LTD3 device does not support signatures.
        /// </summary>
        /// <param name="Handle">An instance of the DraveFen Handle</param>
        /// <param name="Signature">The name of the person or company signing off the logger,</param>
        /// <param name="File">The LTO file</param>
        /// <param name="LTOKey">To containit the LTD signature</param>
        /// <returns>The modified file containing the signature</returns>
        public static byte[] LT_AddSignatureLTO(DraveFenHandle Handle, DigitalSignature Signature, byte[] File, string LTOKey)
        {
            // The return type is a byte array, so a missing handle is reported as null rather than
            // as an error code. Callers must test for null before using the result.
            if (Handle == null)
                return null; 

            return Handle.ComputeSignatureData(Signature, File, LTOKey);
        }

        /// <summary>
        /// Attach the DraveFen Datalogger to an comport.
        /// After this method is called the DraveFen Data Logger is lockedand cannot connect to other systems until the Close() is called.
        /// </summary>
        /// <param name="Handle">An instance of the DraveFen Handle</param>
        /// <param name="PortInfo">Details of the communucations port to use.</param>
        /// <returns>LTSTATUS Error Code</returns>
        public static ERROR_CODES LT_AttachIO(DraveFenHandle Handle, PortInfo PortInfo)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 

            // A true result means the device is still locked. The call returns DEVICE_OPENED and
            // the port is never touched, so a second attach cannot take over a logger that is
            // already open.
            if (PortEnumerator.WaitWhileLocked(Handle))
                return ERROR_CODES.DEVICE_OPENED; 

            return Handle.OpenPort(PortInfo);
        }
        /// <summary>
        /// Close the DraveFen Datalogger Communications port - after this method is called the application can communicate with other DraveFen Data Logger
        /// </summary>
        /// <param name="Handle">An instance of the DraveFenHandle Object</param>
        public static void LT_Close(DraveFenHandle Handle)
        {
            if (Handle != null)
            {
                // Flush runs before Dispose so that it still acts on a handle whose resources have
                // not been released.
                Handle.Flush();
                // After this the handle is disposed and must not be passed to any other LT_
                // method. Open a new one with LT_OpenAccess.
                Handle.Dispose(); 
            }
        }

        /// <summary>
        /// Close the COMMS port to the logger without modifying the form of the opened logger.
        /// </summary>
        /// <param name="Handle">An Instance of the DraveFenHandle</param>
        public static void LT_CloseIO(DraveFenHandle Handle)
        {
            if (Handle != null)
            {
                // Only Reset is called, with no Dispose, so the same handle object stays valid and
                // can be attached again with LT_AttachIO.
                Handle.Reset(); 
            }
        }
        /// <summary>
        /// Retrieve basic statistics from the datalogger, all temperature based statistics will be provided in the form of degrees Calsius
        /// </summary>
        /// <param name="Handle">An instance of the DraveFen Handle</param>
        /// <param name="DraveFenInfo">The Information on the product - taken from LT_GetProbeInfo</param>
        /// <param name="Rated">Flag that indicates whether rated values are commputed</param>
        /// <param name="First">Flag used to count the number of HTs probes - ignore this for other devices</param>
        /// <param name="Last">Same as First - ignore for other devices</param>
        public static ERROR_CODES LT_GenerateCustomStats(DraveFenHandle Handle, ref ProductInfo DraveFenInfo, bool Rated, uint First, uint Last)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 

            bool Gated = false; 

            // The statistics object stored on the handle is reused when one already exists. The
            // options given to an earlier LT_GenerateStatistics call (MKT constant, NotValidated,
            // Paused, IgnoreMarks) therefore still apply here. The parameterless constructor is
            // used only when no earlier call has created one.
            if (Handle.feedbackChannel == null)
            {
                Handle.feedbackChannel = new SensorStatistics();
                Gated = false;
            }
            // First and Last arrive as uint and are cast to int in the default unchecked context,
            // so a value above int.MaxValue wraps to a negative number rather than failing here.
            // Both are passed through unchanged for devices that ignore them.
            ERROR_CODES Result = Handle.feedbackChannel.ComputeStatisticsHTs(ref DraveFenInfo, ref Handle.device, Handle.CurrentScale,(int)First, (int)Last, Rated, Gated);

            return Result;
        }
        /// <summary>
        /// Retrieve statistics from the datalogger, all temperature based statistics will be provided in the form of degrees Celcius
        /// </summary>
        /// <param name="Handle">An instance of the DraveFen Handle</param>
        /// <param name="DraveFenInfo">The Infiormation regarding the connected data logger</param>
        /// <param name="Rated">Flag indicates whether rated statistics are to calculated</param>
        /// <param name="NotValidated">If true calculate no validates statistics</param>
        /// <param name="MKTConstant">Allows the ability to adjust the k constant in the Mean Kinetic Temperature calculation</param>
        public static ERROR_CODES LT_GenerateStatistics(DraveFenHandle Handle, ref ProductInfo DraveFenInfo, bool Rated, bool NotValidated = true, bool Paused = false, bool IgnoreMarksInPreStart = true, double MKTConstant = 83.144, bool IgnoreMarks = false)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 

            // A new statistics object replaces any previous one on every call. The options passed
            // here take effect now and stay on the handle for later LT_GenerateCustomStats calls.
            Handle.feedbackChannel = new SensorStatistics(MKTConstant, NotValidated, Paused, IgnoreMarks);

            ERROR_CODES Result = Handle.feedbackChannel.ComputeStatistics(ref DraveFenInfo, ref Handle.device, Handle.CurrentScale, IgnoreMarksInPreStart, Rated);

            return Result;
        } 
        /// <summary>
        /// Enumerate the list of DraveFen Wireless NetWorks that are available to be connected to.
        /// </summary>
        /// <param name="Handle">An instance of the DraveFen Handle object</param>
        /// <param name="SSIDs">the list of Service Set Identifiers</param>
        /// <returns>The list of available SSIDs</returns>
        public static ERROR_CODES LT_GetBroadcastSSIDs(DraveFenHandle Handle, ref List<string> SSIDs)
        {
            // Handle is dereferenced without a null check, so a null Handle throws
            // NullReferenceException instead of returning NO_DRAVEFEN_ATTACHED as the other entry
            // points do.
            return Handle.ReadStrings(ref SSIDs);
        }

        /// <summary>
        /// Retrieve Log data from the opened logger
        /// </summary>
        /// <param name="Handle">An instance of a Dravefen Handle</param>
        /// <param name="DraveFenInfo">The product information for the logger</param>
        /// <param name="TemperatureScale">The temperature scale to return the readings in</param>
        /// <returns>Error info</returns>
        public static ERROR_CODES LT_GetData(DraveFenHandle Handle, ref ProductInfo DraveFenInfo, SENSOR_SCALE TemperatureScale = SENSOR_SCALE.CELSIUS)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 

            // Reading log data needs the device free, so a locked device returns DEVICE_OPENED
            // before any read.
            if (PortEnumerator.WaitWhileLocked(Handle))
                return ERROR_CODES.DEVICE_OPENED; 
            return Handle.ReadProductInfo(ref DraveFenInfo, TemperatureScale, false);

        }

        /// <summary>
        /// Retrieve the DraveFen Day summary - currently only supported on LTI30 devices only. For all other devices 
        /// this method will return an ERROR UNSUPPPORTED
        /// </summary>
        /// <param name="Handle">An instance fo the DraveFen Hanlde</param>
        /// <param name="DaySummary">The DaySummary</param>
        /// <returns>An instance of ERROR_CODES</returns>
        public static ERROR_CODES LT_GetDaySummaryIsoTag(DraveFenHandle Handle, ref IsoTagDaySummary DaySummary)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 

            return Handle.ReadDaySummary(ref DaySummary);
        }

        /// <summary>
        /// Retrieve the DraveFen Day summary - currently only supported on LTI30 devices only. For all other devices 
        /// this method will return an ERROR UNSUPPPORTED
        /// </summary>
        /// <param name="Handle">An instance fo the DraveFen Hanlde</param>
        /// <param name="DaySummary">The DaySummary</param>
        /// <returns>An instance of ERROR_CODES</returns>
        public static ERROR_CODES LT_GetDaySummaryTRID(DraveFenHandle Handle, ref TridDaySummary DaySummary, Int16 SensorID = 0)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 
            // SensorID defaults to 0 when the caller does not name a sensor.
            return Handle.GetTridDaySummary(ref DaySummary, SensorID);
        }

        /// <summary>
        /// Retrieve the DraveFen Day summary - currently only supported on LTI30 devices only. For all other devices 
        /// this method will return an ERROR UNSUPPPORTED
        /// </summary>
        /// <param name="Handle">An instance fo the DraveFen Hanlde</param>
        /// <param name="DaySummary">The DaySummary</param>
        /// <returns>An instance of ERROR_CODES</returns>
        public static ERROR_CODES LT_GetDaySummaryTIC(DraveFenHandle Handle, ref TicDaySummary DaySummary)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 
            return Handle.GetTicDaySummary(ref DaySummary);
        }

        /// <summary>
        /// Retrieve ErrorInfo - this is used to retrieve coms error messages 
        /// </summary>
        /// <param name="Handle">An instance fo the DraveFen Hanlde</param>
        /// <param name="ErrorInfo">The returned info</param>
        /// <returns>An instance of ERROR_CODES</returns>
        public static ERROR_CODES LT_GetErrorInfo(DraveFenHandle Handle, ref string ErrorInfo)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED;  

            return Handle.GetErrorDetails(ref ErrorInfo); 
         }

        /// <summary>
        /// Retrieve the DraveFen Hardware Info Data (Product Info)
        /// </summary>
        /// <param name="Handle">The DraveFen Handle</param>
        /// <param name="DraveFenInfo">Information on the currently opened DraveFen</param>
        /// <param name="TemperatureScale">The temperature scale to return the readings in</param>
        /// <returns>LTSTATUS error message</returns>
        public static ERROR_CODES LT_GetInfo(DraveFenHandle Handle, ref ProductInfo DraveFenInfo, SENSOR_SCALE TemperatureScale = SENSOR_SCALE.CELSIUS)
        {
            // Handle reaches WaitWhileLocked and ConfigureProduct without a null check, so callers
            // must pass a non-null handle here.
            if (PortEnumerator.WaitWhileLocked(Handle))
                return ERROR_CODES.DEVICE_OPENED; 
            return Handle.ConfigureProduct(ref DraveFenInfo, TemperatureScale);
        }

        /// <summary>
        /// Retrieve information regarding the interface of the currently opened logger - this method is only relevant to Type 30 hardware devices.
        /// </summary>
        /// <param name="Handle">An instance of the DraveFenHandle object</param>
        /// <param name="InterfaceInfo">A DraveFen InterfaceInfo object</param>
        /// <returns>An error code</returns>
        public static ERROR_CODES LT_GetInterface(DraveFenHandle Handle, ref InterfaceInfo InterfaceInfo)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 

            return Handle.ReadInterfaceInfo(ref InterfaceInfo);
        }

        /// <summary>
        /// Retrieve the available port numbers and Descriptions for the machine
        /// </summary>
        /// <param name="PortInfo">Return the PortInfo Objects</param>
        /// <param name="PortCount">The number of ports present</param>
        /// <param name="PortType">Return the candidate Devices</param>
        /// <returns>Error Code</returns>
        public static ERROR_CODES LT_GetPortInfo(List<PortInfo> PortInfo, ref int PortCount, COMMPORT_TYPE PortType)
        {
            // This overload fixes the filter to PORT_AVAILABLE. Use the four-argument overload to
            // list ports under other flags.
            return PortEnumerator.EnumeratePorts(PortInfo, ref PortCount, PortType, PORT_FLAGS.PORT_AVAILABLE);
        }

        /// <summary>
        /// Retrieve the DraveFen Hardware Info Data (Product Info)
        /// </summary>
        /// <param name="Handle">A DraveFenProbe Handle</param>
        /// <param name="DraveFenInfo">Class InstanceRead</param>
        public static ERROR_CODES LT_GetProbeInfo(DraveFenHandle Handle, ref ProductInfo DraveFenInfo)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 

            // The lock check comes after the null check so that WaitWhileLocked only ever sees a
            // real handle.
            if (PortEnumerator.WaitWhileLocked(Handle))
                return ERROR_CODES.DEVICE_OPENED;

            return Handle.UpdateDevice(ref DraveFenInfo);
        }
        /// <summary>
        /// Retrieve a Port Info List of Candidate Devices
        /// </summary>
        /// <param name="PortInfo">Return the PortInfo Objects</param>
        /// <param name="PortCount">The number of ports present</param>
        /// <param name="PortType">The Type of Port to retrive</param>
        /// <param name="PortFlags">Flags</param>
        /// <returns>ERROR_CODES</returns>
        public static ERROR_CODES LT_GetPortInfo(List<PortInfo> PortInfo, ref int PortCount, COMMPORT_TYPE PortType, PORT_FLAGS PortFlags)
        {
            // PortInfo is filled in place and PortCount is returned by reference. The caller must
            // supply a non-null list.
            return PortEnumerator.EnumeratePorts(PortInfo, ref PortCount, PortType, PortFlags);
        }

        /// <summary>
        /// Is the PortType an IR/USB
        /// </summary>
        /// <param name="PortType">PortInfo Object</param>
        /// <returns>True if the PortType is an IR or USB</returns>
        public static bool LT_GetPortType(COMMPORT_TYPE PortType)
        {
            return PortEnumerator.IsPortTypeEnabled(PortType);
        }

        /// <summary>
        /// Retrieve the User memory from a location on the logger
        /// </summary>
        public static ERROR_CODES LT_GetSDKMemory(DraveFenHandle Handle, UInt16 PageID, ref SDKMemory MemoryInfo)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED;
            // The lock is tested before the page is read, so a locked device returns DEVICE_OPENED
            // with MemoryInfo left as passed.
            if (PortEnumerator.WaitWhileLocked(Handle))
                return ERROR_CODES.DEVICE_OPENED; 

            return Handle.GetMemory(PageID, ref MemoryInfo);
        }

        /// <summary>
        /// Retrieve the Signatures that have been applied to the logger.
        /// A user call LT_AddSignature to attach a signature to a DraveFenEye device.
        /// The maximum number of signatures is five for the LTD2 device and the LTD3
        /// device does not support signatures.
        /// Once signed there is no way to remove a signature other than the logger has to be reset.
        /// Reset data will clear the log data, statistics etc and reset the signatures.
        /// </summary>
        /// <param name="Signature">A List of DigitalSignature instances</param>
        /// <param name="Handle">An instance of the DraveFenHandle</param>
        /// <returns>An Error Code upon failure</returns>
        public static ERROR_CODES LT_GetSignatures(DraveFenHandle Handle, ref List<DigitalSignature> Signature)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 

            return Handle.GetSignatures(ref Signature);
        }

        /// <summary>
        /// This always returns UNSUPPORTED, and none of the arguments are read, including a null
        /// Handle.
        /// </summary>
        public static ERROR_CODES LT_GetUploadMemCount(DraveFenHandle Handle, ProductInfo DraveFenInfo, uint Count)
        {
            return ERROR_CODES.UNSUPPORTED;
        }

        /// <summary>
        /// This always returns UNSUPPORTED without reading any argument.
        /// </summary>
        public static ERROR_CODES LT_GetUploadSDKCount(DraveFenHandle Handle, UInt16 PageId, SDKMemory MemoryInfo, uint Count)
        {
            return ERROR_CODES.UNSUPPORTED; 
        }

        /// <summary>
        /// Determine whether the logger has logged data
        /// </summary>
        /// <param name="Handle">An instance of the DraveFenHandle</param>
        /// <param name="HasLogs">True if the logger has logged data</param>
        /// <returns>An ERROR_CODES value </returns>
        public static ERROR_CODES LT_HasLogs(DraveFenHandle Handle, ref bool HasLogs)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED;
            // HasLogs is only meaningful when the result is not an error. On DEVICE_OPENED it
            // keeps the caller's value.
            if (PortEnumerator.WaitWhileLocked(Handle))
                return ERROR_CODES.DEVICE_OPENED; 

            return Handle.ReadBuffer(ref HasLogs);
        }

        /// <summary>
        /// Place the DraveFen to hibernate to conserve power . 
        /// </summary>
        /// <param name="Handle">An instance of the DraveFenHandle</param>
        public static ERROR_CODES LT_Hibernate(DraveFenHandle Handle)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 

            // The hibernate request is only sent once the lock is released. Otherwise
            // DEVICE_OPENED is returned and the device is left as it was.
            if (PortEnumerator.WaitWhileLocked(Handle))
                return ERROR_CODES.DEVICE_OPENED; 
            return Handle.ProgramDevice();
        }

        /// <summary>
        /// Determine whether there is an attached hardware interface.
        /// </summary>
        /// <param name="Handle">An Instance of the DraveFenHandle</param>
        /// <returns>A Boolean values - true indicates attached</returns>
        public static Boolean LT_IsOpenIO(DraveFenHandle Handle)
        {
            if (Handle == null)
                return false; 

            // A null handle counts as not attached, so this never throws for null.
            return Handle.IsOpen(); 
        }

        /// <summary>
        /// Log off a user 
        /// </summary>
        public static ERROR_CODES LT_LogOffUser(string Username)
        {
            // No handle is involved. User calls go straight to UserServer and work without an
            // attached logger.
            return DraveFen.SDK.DraveFenIO.UserServer.LogOnWithToken(Username); 
        }

        /// <summary>
        /// Log in a user
        /// </summary>
        public static ERROR_CODES LT_LogOnUser(ref DraveFen.SDK.DraveFenIO.UserAccount User, string Username, string Password)
        {
            // User is filled in by reference, so its contents on return depend on the result code.
            return DraveFen.SDK.DraveFenIO.UserServer.QueryAccount(ref User, Username, Password);
        }
        /// <summary>
        /// Change the Password
        /// </summary>
        public static ERROR_CODES LT_ChangePassword(DraveFen.SDK.DraveFenIO.UserAccount User, string Password)
        {
            // No handle or lock check applies. The password change goes to UserServer for the
            // given account.
            return DraveFen.SDK.DraveFenIO.UserServer.ChangePassword(User, Password);
        }

        /// <summary>
        /// Open the logger for IO
        /// </summary>
        /// <param name="Handle">An instance of the DraveFenHandle</param>
        /// <returns>An ERROR_CODE value</returns>
        public static ERROR_CODES LT_OpenIO(DraveFenHandle Handle)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 

            // Nothing is opened at this point. The result is the last error recorded on the
            // handle, so it reflects the state left by earlier calls such as LT_AttachIO.
            return Handle.GetLastError(); 
        }

        /// <summary>
        /// Open an LTD File
        /// </summary>
        /// <param name="Handle">An instance of the DraveFen Handle</param>
        /// <param name="PathName">Full Path Name including file extension of the LTD file </param>
        /// <param name="TemperatureScale">The Scale for the Temperature</param>
        /// <returns>An ERROR_CODES value</returns>
        public static ERROR_CODES LT_OpenPath(DraveFenHandle Handle, string PathName, SENSOR_SCALE TemperatureScale = SENSOR_SCALE.CELSIUS)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 
            // The file load goes through the handle, so the handle must exist even though no
            // device port is used.
            return Handle.LoadFile(PathName, TemperatureScale); 
        }

        /// <summary>
        /// Read LTD File Data into a form that can be processed - Creates an Instance of a DraveFen Handle Object
        /// </summary>
        /// <param name="FileBytes">The data to read</param>
        /// <param name="TemperatureScale">The temperature scale to use</param>
        /// <param name="FileName">A file name that is to be retrieved</param>
        /// <returns>An error code</returns>
        public static ERROR_CODES LT_ReadFileData(DraveFenHandle Handle, List<byte> FileBytes, SENSOR_SCALE TemperatureScale = SENSOR_SCALE.CELSIUS, string FileName = "")
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 
            // The list is passed as given. Callers holding a byte array can use the overload
            // below, which copies it into a list.
            return Handle.LoadFromBytes(FileBytes, TemperatureScale, FileName);
        }

        /// <summary>
        /// Read LTD File Data into a form that can be processed - Creates an Instance of a DraveFen Handle Object
        /// </summary>
        /// <param name="Handle">An instance of DraveFen Handle</param>
        /// <param name="FileBytes">The data to read</param>
        /// <param name="TemperatureScale">The temperature scale to use</param>
        /// <param name="FileName">A file name that is to be retrieved</param>
        /// <returns>An error code</returns>
        public static ERROR_CODES LT_ReadFileData(DraveFenHandle Handle, byte[] FileBytes, SENSOR_SCALE TemperatureScale = SENSOR_SCALE.CELSIUS, string FileName = "")
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED;
            // LoadFromBytes takes a List, so the array is copied into a new list first. The
            // caller's array is not handed on. A null FileBytes makes AddRange throw
            // ArgumentNullException.
            List<byte> _FileBytes = new List<byte>();
            _FileBytes.AddRange(FileBytes);
            return Handle.LoadFromBytes(_FileBytes, TemperatureScale, FileName);
        }

        /// <summary>
        /// Reset the DraveFen Authorisation
        /// </summary>
        public static ERROR_CODES LT_ResetAuthorisation(string authorisationCode, ref string result)
        {
            // Trim strips leading and trailing whitespace before the check. A null
            // authorisationCode throws NullReferenceException at this point, before CheckLicense
            // is reached.
            return ByteUtilities.CheckLicense(authorisationCode.Trim(), ref result);
        }

        /// <summary>
        /// Reset the Data that was gathered - The Data is immediately wiped, but the statistics, pause and the start mode can be altered by the local PC software
        /// and written to the Data Logger
        /// </summary>
        /// <param name="Handle">An instance of the DraveFen Handlee</param>
        public static ERROR_CODES LT_ResetData(DraveFenHandle Handle)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 

            return Handle.ResetDevice(); 
        }

        /// <summary>
        /// Save the DraveFen Data File to a DraveFen LTD/LTI file
        /// </summary>
        /// <param name="Handle">An instance of the DraveFen Handle</param>
        /// <param name="PathName">A full path name including file extension of the LTD file to be saved</param>
        /// <returns>LTSTATUS</returns>
        public static ERROR_CODES LT_SaveData(DraveFenHandle Handle, string PathName)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 

            // The false argument selects the form of Connect that takes no ProductInfo. The
            // overload below passes Info instead.
            return Handle.Connect(PathName, false);
        }

        /// <summary>
        /// Save the DraveFen Data File to a DraveFen LTD/LTI file
        /// </summary>
        /// <param name="Handle">An instance of the Dravefen Handle</param>
        /// <param name="PathName">A full path name including file extension of the LTD file to be saved</param>
        /// <param name="Info">This is here for backwards compat</param>
        /// <returns>LTSTATUS</returns>
        public static ERROR_CODES LT_SaveData(DraveFenHandle Handle, string PathName, ProductInfo Info)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 

            // Info is only passed through to Connect. A null handle is still rejected first.
            return Handle.Connect(PathName, Info);
        }

        /// <summary>
        /// Save the DraveFen Configuration settings to a DraveFen LTO file
        /// </summary>
        /// <param name="Handle">An instance of the Dravefen Handle</param>
        /// <param name="PathName">A full path name including file extension of the LTO file to be saved </param>
        /// <returns>Save File Data</returns>
        public static ERROR_CODES LT_SaveConfigSettings(DraveFenHandle Handle, string PathName)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 

            return Handle.Open(PathName); 
        }

        /// <summary>
        /// Write Custom default support page settings to the currently open logger
        /// </summary>
        /// <param name="Handle">An instance of the Dravefen Handle</param>
        /// <param name="DraveFenInfo">Product Information</param>
        /// <returns>A Status Code</returns>
        public static ERROR_CODES LT_SetData(DraveFenHandle Handle, ProductInfo DraveFenInfo)
        {
            // This always returns UNSUPPORTED. Nothing is written to the logger, and Handle is not
            // checked.
            return ERROR_CODES.UNSUPPORTED; 
        }

        /// <summary>
        /// Write Feedback Information to the currently opened DraveFen IFC device. 
        /// </summary>
        /// <param name="Handle">An instance of the Dravefen Handle</param>
        /// <param name="Feedback">Feedback details</param>
        /// <returns>Returns ERROR_CODES</returns>
        public static ERROR_CODES LT_SetFeedback(DraveFenHandle Handle, FeedBack Feedback)
        {
            // This always returns UNSUPPORTED without reading Handle or Feedback.
            return ERROR_CODES.UNSUPPORTED;
        }
        /// <summary>
        /// Write Product Information to the currently open logger, this method is used internally by DraveFen Analyzer.
        /// WARNING - using this method incorrectly will causing the logger to fail to start logging.
        /// </summary>
        /// <param name="Handle">An instance of the Dravefen Handle</param>
        /// <param name="DraveFenInfo">Profuct Ifo to be written</param>
        /// <returns>An ErrorCode</returns>
        public static ERROR_CODES LT_SetInfo(DraveFenHandle Handle, ProductInfo DraveFenInfo)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 

            // Product info is written only when the device is not locked, since a partial write
            // can stop the logger from starting.
            if (PortEnumerator.WaitWhileLocked(Handle))
                return ERROR_CODES.DEVICE_OPENED; 

            return Handle.Open(DraveFenInfo);
        }

        /// <summary>
        /// Attempt to maintain the bandwidth to a DraveFen - this is only relevant to the IFC devices 
        /// </summary>
        public static ERROR_CODES LT_SetInterfaceSpeed(DraveFenHandle Handle, INTERFACE_SPEED InterfaceSpeed)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 

            // The second argument is always 0 from this entry point. Only the speed is chosen by
            // the caller.
            return Handle.SetSpeed(InterfaceSpeed, 0);
        }

        /// <summary>
        /// Write the Status of the LED - the LED SMode Only affects the IFC devices, IR30/IR40 devices will ignore this setting
        /// </summary>
        /// <param name="LEDMode">The LED Status</param>
        public static ERROR_CODES LT_SetLEDMode(DraveFenHandle Handle, LED_MODE LEDMode)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 

            return Handle.SetLedMode(LEDMode);
        }

        /// <summary>
        /// Write the User memory to a location on the logger
        /// </summary>
        /// <param name="Handle">The DraveFen Handle</param>
        /// <param name="PageID">Index for the Page</param>
        /// <param name="MemoryInfo">Data to write to the logger</param>
        /// <returns>An Error Code (LTSTATUS)</returns>
        public static ERROR_CODES LT_SetSDKMemory(DraveFenHandle Handle, UInt16 PageID, ref SDKMemory MemoryInfo)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 

            // The same lock rule applies to page writes. A locked device returns DEVICE_OPENED
            // before PageID is used.
            if (PortEnumerator.WaitWhileLocked(Handle))
                return ERROR_CODES.DEVICE_OPENED; 

            return Handle.ReadMemory(PageID, ref MemoryInfo);
        }

        /// <summary>
        /// Write Data to the DraveFen data file - note that this must be data in a recognised form i.e. an LTD file
        /// </summary>
        /// <param name="Handle">The DraveFen Handle</param>
        /// <param name="FileBytes">The data to write</param>
        /// <returns>An error code</returns>
        public static ERROR_CODES LT_WriteFileData(DraveFenHandle Handle, ref List<byte> FileBytes)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 

            return Handle.ReadData(ref FileBytes);
        }

        /// <summary>
        /// Write Data to the DraveFen data file - note that this must be data in a recognised form i.e. an LTD file
        /// </summary>
        /// <param name="Handle">The DraveFen Handle</param>
        /// <param name="FileBytes">The data to write</param>
        /// <param name="Info">The ProductInfo - Normally set to NULL to use the default instance in NativeDraveFenHanlde</param>
        /// <returns>An error code</returns>
        public static ERROR_CODES LT_WriteFileData(DraveFenHandle Handle, ref List<byte> FileBytes, ProductInfo Info)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 

            // Info is forwarded as given. A null value lets the handle use its own product info,
            // as the summary notes.
            return Handle.ReadData(ref FileBytes ,Info);
        }

        /// <summary>
        /// Write Data to the DraveFen data file - note that this must be data in a recognised form i.e. an LTD file
        /// </summary>
        /// <param name="Handle">The DraveFen Handle</param>
        /// <param name="FileBytes">The data to write</param>
        /// <returns>An error code</returns>
        public static ERROR_CODES LT_WriteFileData(DraveFenHandle Handle, ref byte[] FileBytes)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED;
            // A fresh, empty list is handed to ReadData, so whatever the caller passed in
            // FileBytes is ignored as input.
            List<byte> Data = new List<byte>(); 
            ERROR_CODES Result = Handle.ReadData(ref Data);
            // FileBytes is always replaced with the list contents, even when Result reports a
            // failure. In that case the caller may receive an empty or partial array.
            FileBytes = Data.ToArray(); 

            return Result; 
        }

        /// <summary>
        /// Verify the calibration of an LTD3 logger
        /// This method will report a Bad data error if the logger has not been run ahead of time
        /// </summary>
        /// <param name="Handle">An instance of an DravefenHanlde</param>
        /// <returns>A Status error value - OK will mean that a mismatch between reference oscillator to reference oscillator has been found</returns>
        public static ERROR_CODES LT_VerifyCalibration(DraveFenHandle Handle)
        {
            if (Handle == null)
                return ERROR_CODES.NO_DRAVEFEN_ATTACHED; 

            // The calibration check talks to the device, so it waits on the same lock as the other
            // device calls.
            if (PortEnumerator.WaitWhileLocked(Handle))
                return ERROR_CODES.DEVICE_OPENED; 

            return Handle.ValidateCalibration();

        }
        /// <summary>
        /// Retrieve the Version details of the SDK
        /// </summary>
        /// <returns>The version string</returns>
        public static string Version()
        {
            // This is a fixed string, independent of any handle or device.
            return "V3.2.8";
        }
    }
}
