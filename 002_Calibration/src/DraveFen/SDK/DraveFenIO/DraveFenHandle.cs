/*
 * Holds the state of one handle to a device port or data file and keeps its result in the shared
 * ErrorCode and ErrorDetails members. The constructor resets every field and then gives the handle
 * an ID from a counter shared by all instances. OpenPort picks a channel class from the port type,
 * disables the channel and reads interface details, turning any comm error into an ERROR_CODES
 * value. The signature methods check every DigitalSignature field, add the signature to the
 * signatures list, and then either re-serialize flash data or send the signature to UserServer.
 * ApplyProductScale returns a copy of the product, converted to another scale on request.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Runtime.InteropServices;
using DraveFen.SDK.Properties;
using Microsoft.Win32;
using Calibration;

namespace DraveFen.SDK.DraveFenIO
{
#pragma warning disable 169
    [ComVisible(true)]
    public partial class DraveFenHandle : BaseObject,IDisposable
    {
        /// <summary>
        /// Backing field for HandleID; it is zeroed in InitializeDefaults and then set by the
        /// constructor.
        /// </summary>
        private int handleId;

        public int HandleID
        {
            get { return handleId; }
            private set { handleId = value; }
        }

        /// <summary>
        /// Shared by every instance and raised with Interlocked.Increment, so two handles built on
        /// different threads still get different IDs.
        /// </summary>
        private static int instanceCounter;

        /// <summary>
        /// InitializeDefaults makes this a one-shot timer (AutoReset false) that starts disabled,
        /// and routes its Elapsed event to the same HandleStateChanged handler used for system
        /// clock changes.
        /// </summary>
        internal Timer PollTimer = new Timer();

        private bool hasFile;

        public bool HasFile
        {
            get { return hasFile; }
        }

        private DateTime lastActivityTime;

        internal DateTime LastActivityTime
        {
            get { return lastActivityTime; }
            set { lastActivityTime = value; }
        }

        private bool needsRefresh;

        internal bool NeedsRefresh
        {
            get { return needsRefresh; }
            set { needsRefresh = value; }
        }

        /// <summary>
        /// OpenPort clears this on every path, and Locked exposes it read-only.
        /// </summary>
        internal bool CacheValid;

        public bool Locked
        {
            get { return CacheValid; }
        }

        private string filePath;

        public string FilePath
        {
            get { return filePath; }
        }

        /// <summary>
        /// Set only through SetFilePath; ValidateSignature falls back to it when FilePath is empty.
        /// </summary>
        private string alternateFilePath;

        internal DateTime selectionStart;

        public DateTime SelectionStart
        {
            get { return selectionStart; }
        }

        internal DateTime selectionEnd;

        public DateTime SelectionEnd
        {
            get { return selectionEnd; }
        }

        private UInt16 selectionFlags;

        public UInt16 SelectionFlags
        {
            get { return selectionFlags; }
        }

        private UInt32 deviceTypeCode;

        public UInt32 FileFlags
        {
            get { return deviceTypeCode; }
        }

        /// <summary>
        /// This public flag and the private disposed field below are separate fields;
        /// InitializeDefaults sets both to false.
        /// </summary>
        public bool Disposed;

        private bool disposed;

        private bool isCached;

        public bool ValidFirmware
        {
            get { return isCached; }
        }

        private bool isInitialized;

        private SENSOR_SCALE currentScale;

        public SENSOR_SCALE CurrentScale
        {
            get { return currentScale; }
        }

        internal ProductInfo Product;

        internal InterfaceInfo interfaceInfo;

        internal TableInitializer Session;

        internal List<DigitalSignature> signatures;

        internal List<ProductSensor> sensors;

        internal SensorStatistics feedbackChannel;

        internal PortDriver Channel;

        internal PortInfo portInfo;

        internal BranchInstruction device;

        internal List<Byte> CachedBytes;

        internal byte[] FallbackData;

        internal byte[] Payload;

        /// <summary>
        /// The handle ID must be assigned after InitializeDefaults, because that method sets
        /// HandleID back to 0. The culture change applies to the whole calling thread, not only to
        /// this object.
        /// </summary>
        public DraveFenHandle()
        {
            InitializeDefaults();
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;

            HandleID = System.Threading.Interlocked.Increment(ref instanceCounter);
        }

        /// <summary>
        /// Each call adds one more HandleStateChanged subscription to both PollTimer.Elapsed and
        /// SystemEvents.TimeChanged, since += never replaces an existing handler.
        /// </summary>
        private void InitializeDefaults()
        {
            ErrorCode = ERROR_CODES.SUCCESS;
            ErrorDetails = string.Empty;
            IgnoreUserExit = false;
            IsFeedback = false;
            disposed = false;
            Feedback = new FeedBack();
            hasFile = false;
            CacheValid = false;
            needsRefresh = false;
            filePath = string.Empty;
            alternateFilePath = string.Empty;
            selectionStart = DateTime.MinValue;
            selectionEnd = DateTime.MinValue;
            selectionFlags = 0;
            deviceTypeCode = 0;
            Disposed = false;
            isCached = false;
            isInitialized = false;
            currentScale = SENSOR_SCALE.SCALE_NONE;
            Product = new ProductInfo();
            interfaceInfo = new InterfaceInfo();
            // Session refers to the shared ConfigHolder.Instance object rather than a new one per
            // handle.
            Session = ConfigHolder.Instance;
            signatures = new List<DigitalSignature>();
            sensors = new List<ProductSensor>();
            CachedBytes = new List<Byte>();
            PollTimer.Elapsed += new ElapsedEventHandler(HandleStateChanged);
            PollTimer.AutoReset = false;
            PollTimer.Enabled = false;
            HandleID = 0;
            SystemEvents.TimeChanged += new EventHandler(HandleStateChanged);
        }

        /// <summary>
        /// Passes a fresh ProductInfo and the current scale, with false, to ConfigureProduct; the
        /// filled object is then discarded and only the code is kept.
        /// </summary>
        private ERROR_CODES ReadProductInfo()
        {
            ProductInfo tmpProd = new ProductInfo();
            ErrorCode = ConfigureProduct(ref tmpProd, CurrentScale, false);
            return ErrorCode;
        }

        /// <summary>
        /// Returns null unless FirmwareVersion starts with "1.3.7" and the signature has non-zero
        /// flags and user ID, non-empty user name, issuer and signature, and a timestamp later than
        /// DateTime.MinValue. A null FirmwareVersion would throw on StartsWith.
        /// </summary>
        internal byte[] ComputeSignatureData(DigitalSignature ds,byte[] FlashData, string FirmwareVersion)
        {
            if (FirmwareVersion.StartsWith("1.3.7"))
            {
                if (ds.SignatureFlags > 0)
                {
                    if (ds.UserID > 0)
                    {
                        if (ds.UserName.Length > 0)
                        {
                            if (ds.Issuer.Length > 0)
                            {
                                if (ds.Signature.Length > 0)
                                {
                                    if (ds.TimeStamp > DateTime.MinValue)
                                    {
                                        // The flash bytes are copied into a list so LoadFromBytes
                                        // can parse them with no scale and an empty string.
                                        // ERROR_INVALID_DATA is accepted as well as SUCCESS.
                                        List<Byte> SignatureData = new List<byte>(FlashData.Length);
                                        SignatureData.AddRange(FlashData);
                                        ERROR_CODES SignatureError = LoadFromBytes(SignatureData, SENSOR_SCALE.SCALE_NONE, "");
                                        if (SignatureError == ERROR_CODES.SUCCESS || SignatureError == ERROR_CODES.ERROR_INVALID_DATA)
                                        {
                                            // The signature is added before serializing, so the
                                            // handle passed to the serializer already carries it.
                                            // It stays in the list even if serialization fails and
                                            // null is returned.
                                            signatures.Add(ds);
                                            Payload = ByteBufferHolder.Instance;
                                            DraveFenSerializer Serializer = new DraveFenSerializer();
                                            // The same list is cleared and reused as the output
                                            // buffer for SerializeFile.
                                            SignatureData.Clear();
                                            SignatureError = Serializer.SerializeFile(this, ref SignatureData, DataSelectionHolder.Current);
                                            // ERROR_INSUFFICIENT_DATA still counts as success and
                                            // yields the serialized bytes.
                                            if (SignatureError == ERROR_CODES.SUCCESS || SignatureError == ERROR_CODES.ERROR_INSUFFICIENT_DATA)
                                            {
                                                return SignatureData.ToArray();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The logon check comes first and returns ERROR_PROTECTED before any signature field is
        /// looked at. After that the signature must pass the same field checks as
        /// ComputeSignatureData.
        /// </summary>
        internal ERROR_CODES ValidateSignature(DigitalSignature ds)
        {
            if (global::Calibration.Session.Instance.RequiredLogOn)
            {
                if (!global::Calibration.Session.Instance.LoggedOn)
                {
                    ErrorCode = ERROR_CODES.ERROR_PROTECTED;
                    return ErrorCode;
                }
            }
            if (ds.SignatureFlags > 0)
            {
                if (ds.UserID > 0)
                {
                    if (ds.UserName.Length > 0)
                    {
                        if (ds.Issuer.Length > 0)
                        {
                            if (ds.Signature.Length > 0)
                            {
                                if (ds.TimeStamp > DateTime.MinValue)
                                {
                                    if (FilePath != string.Empty)
                                    {
                                        signatures.Add(ds);
                                        Payload = ByteBufferHolder.Instance;
                                        // The signature is sent to the server whatever Connect
                                        // returns. The last argument tells the server whether
                                        // Connect reported FILE_OPEN. For example, if Connect
                                        // returns FILE_OPEN, the server gets true and this method
                                        // returns FILE_OPEN, because any non-SUCCESS connect code
                                        // outranks the server's result.
                                        ErrorCode = Connect(FilePath, true);
                                        // The device is identified by ChannelInfo, or by
                                        // SerialNumber when ChannelInfo is empty.
                                        ERROR_CODES ServerError = UserServer.SubmitSignature(ds, FilePath, (Product.ChannelInfo != string.Empty ? Product.ChannelInfo : Product.SerialNumber), Product.UserInfo, ErrorCode == ERROR_CODES.FILE_OPEN);
                                        if (ErrorCode != ERROR_CODES.SUCCESS)
                                        {
                                            return ErrorCode;
                                        }
                                        else
                                        {
                                            ErrorCode = ServerError;
                                            return ErrorCode;
                                        }
                                    }
                                    else if (alternateFilePath != string.Empty)
                                    {
                                        // With only the alternate path set, the signature is
                                        // stored but nothing is opened or submitted, and ErrorCode
                                        // is returned as it already stood.
                                        signatures.Add(ds);
                                        Payload = ByteBufferHolder.Instance;
                                        return ErrorCode;
                                    }
                                    else
                                    {
                                        ErrorCode = ERROR_CODES.ERROR_PROTECTED;
                                        ErrorDetails = "Invalid file name";
                                        return ErrorCode;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached when any signature field check fails.
            ErrorCode = ERROR_CODES.ERROR_INVALID_DATA;
            return ErrorCode;
        }

        /// <summary>
        /// Names shorter than 8 characters are rejected without touching ErrorCode. For example,
        /// "a.dat" (5 characters) returns ERROR_INVALID_PARAMETERS.
        /// </summary>
        internal ERROR_CODES SubmitSignature(string FileName, DigitalSignature ds, bool IsFirstOpen)
        {
            if (FileName.Length < 8)
            {
                return ERROR_CODES.ERROR_INVALID_PARAMETERS;
            }
            ErrorCode = UserServer.SubmitSignature(ds, FileName, (Product.ChannelInfo != string.Empty ? Product.ChannelInfo : Product.SerialNumber), Product.UserInfo, IsFirstOpen);
            return ErrorCode;
        }

        /// <summary>
        /// Uses the same 8-character minimum as SubmitSignature, and changes only the alternate
        /// path, never FilePath.
        /// </summary>
        internal ERROR_CODES SetFilePath(string FileName)
        {
            if (FileName.Length < 8)
            {
                return ERROR_CODES.ERROR_INVALID_PARAMETERS;
            }
            alternateFilePath = FileName;
            return ERROR_CODES.SUCCESS;
        }

        /// <summary>
        /// When this handle has no usable product yet, it adopts a deep copy of the caller's
        /// product, but only if the first sensor measures in Celsius. After that, only a copy is
        /// converted, so this.Product keeps its stored scale while the caller receives the
        /// converted values.
        /// </summary>
        internal ERROR_CODES ApplyProductScale(ref ProductInfo ProductParameters, SENSOR_SCALE ScaleRequest)
        {
            if (this.Product == null || this.Product.DeviceType == DEVICE_TYPE.UNDEFINED)
            {
                if (ProductParameters.Sensors.Count > 0)
                {
                    if (ProductParameters.Sensors[0].MeasurementUnits == SENSOR_SCALE.CELSIUS)
                    {
                        this.Product = ByteUtilities.DeepCopyProductInfo(ProductParameters);
                    }
                }
            }
            if (this.Product != null)
            {
                if (this.Product.DeviceType != DEVICE_TYPE.UNDEFINED)
                {
                    ProductInfo PInfo = ByteUtilities.DeepCopyProductInfo(this.Product);
                    // With SCALE_NONE, the caller gets an unconverted copy, currentScale is left
                    // unchanged, and the returned code is whatever ErrorCode already held.
                    if (ScaleRequest != SENSOR_SCALE.SCALE_NONE)
                    {
                        ErrorCode = ByteUtilities.ConvertProductScale(ref PInfo, ScaleRequest);
                        // currentScale takes the requested scale even when ConvertProductScale
                        // reports an error.
                        currentScale = ScaleRequest;
                    }
                    ProductParameters = ByteUtilities.DeepCopyProductInfo(PInfo);
                    return ErrorCode;
                }
            }
            ErrorCode = ERROR_CODES.ERROR_NOT_SUPPORTED;
            return ErrorCode;
        }

        internal ERROR_CODES OpenPort(PortInfo EnumeratedPort)
        {
            // LastActivityTime is stamped, and the port description is kept, before the port type
            // is checked.
            CacheValid = false;
            LastActivityTime = DateTime.Now;
            portInfo = EnumeratedPort;
            switch (EnumeratedPort.PortType)
            {
                // Serial and IRDA ports both use SerialLink built from the description and port
                // index; they differ only in the recorded interface type.
                case COMMPORT_TYPE.SERIAL:
                    Channel = new SerialLink(EnumeratedPort.Description, Convert.ToUInt16(EnumeratedPort.PortIndex));
                    interfaceInfo.DeviceType = INTERFACE_TYPE.SERIALRS232;
                    break;

                case COMMPORT_TYPE.USB:
                    Channel = new PortChannel(EnumeratedPort, 0x666);
                    interfaceInfo.DeviceType = INTERFACE_TYPE.USB;
                    interfaceInfo.SerialNumber = Channel.GetDeviceName();
                    break;

                case COMMPORT_TYPE.IRDA: // FTDI IR cradle (serial)
                    Channel = new SerialLink(EnumeratedPort.Description, Convert.ToUInt16(EnumeratedPort.PortIndex));
                    interfaceInfo.DeviceType = INTERFACE_TYPE.FTDI;
                    break;

                case COMMPORT_TYPE.ETHERNET:
                    Channel = new UsbInterface(EnumeratedPort, false);
                    interfaceInfo.DeviceType = INTERFACE_TYPE.ETHERNET;
                    break;

                // For an unknown port type, Channel keeps whatever it held before and no open is
                // attempted.
                default:
                    interfaceInfo.DeviceType = INTERFACE_TYPE.UNDEFINED;
                    CacheValid = false;
                    ErrorCode = ERROR_CODES.ERROR_NOT_SUPPORTED;
                    return ErrorCode;
            }
            // LastCommError is checked after each channel call. On the first failure,
            // UpdateCommError runs and the mapped code is returned without going further.
            Channel.SetEnabled(false);
            if (Channel.LastCommError != ReadingKind.USBIO_ERR_SUCCESS)
            {
                UpdateCommError();
                ErrorCode = MapCommError(Channel.LastCommError);
                return ErrorCode;
            }
            // Fills interfaceInfo from the channel, passing 1000 as the ushort argument.
            Channel.GetInterfaceInfo(interfaceInfo, (ushort)1000);
            if (Channel.LastCommError != ReadingKind.USBIO_ERR_SUCCESS)
            {
                UpdateCommError();
                ErrorCode = MapCommError(Channel.LastCommError);
                return ErrorCode;
            }
            CacheValid = false;
            return ERROR_CODES.SUCCESS;
        }

        /// <summary>
        /// The detail text is the permission resource string followed by the name of the required
        /// flag.
        /// </summary>
        private ERROR_CODES SetAuthorityError(AUTHORITY_FLAGS RequiredAccess)
        {
            ErrorCode = ERROR_CODES.ERROR_ACCESS_DENIED;
            ErrorDetails = Properties.Resources.ERROR_PERMISSION + RequiredAccess.ToString();
            return ErrorCode;
        }

        /// <summary>
        /// Only two comm errors map to their own codes, ERROR_PORT_NOT_CONNECTED to
        /// ERROR_NOT_SUPPORTED and ERROR_PORT_UNAVAILABLE to itself. Every other value, even one
        /// that is not an error, becomes ERROR_DEVICE.
        /// </summary>
        private ERROR_CODES MapCommError(ReadingKind commError)
        {
            if (commError == ReadingKind.ERROR_PORT_NOT_CONNECTED)
            {
                return ERROR_CODES.ERROR_NOT_SUPPORTED;
            }
            else if (commError == ReadingKind.ERROR_PORT_UNAVAILABLE)
            {
                return ERROR_CODES.ERROR_PORT_UNAVAILABLE;
            }
            else
            {
                return ERROR_CODES.ERROR_DEVICE;
            }
        }
    }

#pragma warning restore 169
}
