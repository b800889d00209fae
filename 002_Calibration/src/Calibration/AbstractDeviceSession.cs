/*
 * Base class for a device session: it stores the identity a device reports (firmware, hardware
 * revision, packet size limits, device type, name) and declares virtual hooks for connecting,
 * building commands, parsing replies and reading data, which derived device classes override. The
 * defaults do one of four things: nothing, return a new empty byte list or null, build an array
 * through ByteArrayFactory, or return a ConstantTable lookup by a fixed key cast to the return
 * type. The boolean hooks treat any nonzero table value as true. A derived constructor can call
 * PreInitialize before setting its identity properties and InitializeDevice after.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FTD2XX_NET;

namespace Calibration
{
    internal abstract class AbstractDeviceSession : DraveFen.SDK.DraveFenIO.BaseObject
    {
        /// <summary>
        /// Backing fields for the identity properties below; the setters store values as given,
        /// with no range or consistency checks.
        /// </summary>
        private ushort firmwareVersion;
        private ushort revisionMajor;
        private ushort revisionMinor;
        /// <summary>
        /// Held as a byte, so packet size limits can only range from 0 to 255.
        /// </summary>
        private byte maxTransmit;
        private byte maxReceive;
        private DraveFen.SDK.DraveFenIO.DEVICE_TYPE deviceId;
        private string productName;

        #region "Constructors"

        /// <summary>
        /// New instance initializer.
        /// </summary>
        protected AbstractDeviceSession()
            : base()
        {
        }

        #endregion

        #region "Create Instance Helpers"

        /// <summary>
        /// Firmware version from Product ID command.
        /// </summary>
        internal ushort FirmwareVersion
        {
            get { return firmwareVersion; }
            set { firmwareVersion = value; }
        }

        /// <summary>
        /// Hardware revision major from Product ID command.
        /// </summary>
        internal ushort RevisionMajor
        {
            get { return revisionMajor; }
            set { revisionMajor = value; }
        }

        /// <summary>
        /// Hardware revision minor from Product ID command.
        /// </summary>
        internal ushort RevisionMinor
        {
            get { return revisionMinor; }
            set { revisionMinor = value; }
        }

        /// <summary>
        /// Hardware revision build; nothing in the project sets it.
        /// </summary>
        internal ushort RevisionBuild { get; set; }

        /// <summary>
        /// Maximum size the data packet can be from the host to the data logger.
        /// </summary>
        internal byte MaxTransmit
        {
            get { return maxTransmit; }
            set { maxTransmit = value; }
        }

        /// <summary>
        /// Maximum size the data packet can be from the data logger to the host.
        /// </summary>
        internal byte MaxReceive
        {
            get { return maxReceive; }
            set { maxReceive = value; }
        }

        /// <summary>
        /// Product type (ID) of device.
        /// </summary>
        internal DraveFen.SDK.DraveFenIO.DEVICE_TYPE DeviceID
        {
            get { return deviceId; }
            set { deviceId = value; }
        }

        /// <summary>
        /// Product Name.
        /// </summary>
        internal string ProductName
        {
            get { return productName; }
            set { productName = value; }
        }
        #endregion
        #region "Create Instance Private Class helpers"

        /// <summary>
        /// Initialize private state for this instance.
        /// </summary>
        protected virtual void InitializeDevice()
        {
        }

        /// <summary>
        /// A derived constructor calls this before it sets ProductName, DeviceID or MemorySize, so
        /// an override must not rely on those values yet.
        /// </summary>
        protected virtual void PreInitialize()
        {
        }

        #endregion
        #region "Internal Methods"

        /// <summary>
        /// The result comes from ConstantTable, not from this class, and a derived class may
        /// override it with a different key.
        /// </summary>
        protected virtual bool SupportsExtendedRead()
        {
            return ConstantTable.GetValue(74280) != 0;
        }

        /// <summary>
        /// Ignores both arguments; the table value is cast straight to ERROR_CODES, and the cast
        /// succeeds even if the number matches no named member.
        /// </summary>
        protected virtual DraveFen.SDK.DraveFenIO.ERROR_CODES CheckConnection(TableInitializer session, DraveFen.SDK.DraveFenIO.DraveFenHandle handle)
        {
            return ((DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetValue(74284));
        }

        /// <summary>
        /// Ignores both arguments; if the table value is above 65535, the explicit cast keeps only
        /// the low 16 bits in an unchecked context (70000 becomes 4464).
        /// </summary>
        protected virtual ushort GetMaxPayloadSize(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            return ((ushort)ConstantTable.GetValue(74288));
        }

        /// <summary>
        /// Unlike most state checks here this one is internal, so code outside derived classes can
        /// call it.
        /// </summary>
        internal virtual bool IsMeasuring()
        {
            return ConstantTable.GetValue(74292) != 0;
        }

        protected virtual bool CanHandleMessage(TableInitializer session)
        {
            return ConstantTable.GetValue(74296) != 0; ;
        }

        /// <summary>
        /// Reset, busy, connected and synchronized checks each read their own table key and take no
        /// arguments, so the default answer never changes with session state.
        /// </summary>
        protected virtual bool RequiresReset()
        {
            return ConstantTable.GetValue(74300) != 0;
        }

        protected virtual bool IsBusy()
        {
            return ConstantTable.GetValue(74304) != 0;
        }

        protected virtual bool IsConnected()
        {
            return ConstantTable.GetValue(74308) != 0;
        }

        protected virtual bool IsSynchronized()
        {
            return ConstantTable.GetValue(74312) != 0;
        }

        /// <summary>
        /// The argument is passed by ref so an override can change the caller's copy; the default
        /// leaves it as it was.
        /// </summary>
        protected virtual void PopulateProductInfo(ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
        }

        /// <summary>
        /// Function handles filling out any unique information that the derived classes use for determining how the hardware
        /// reacts to the set sample mode command.
        /// </summary>
        protected virtual void ApplyReadingsConfig(ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
        }

        /// <summary>
        /// Which event should be used to start loggin for the derived device.
        /// </summary>
        /// <returns>The event type to use.</returns>
        internal virtual DraveFen.SDK.DraveFenIO.START_METHOD GetStartMethod()
        {
            // The table value is cast to START_METHOD without any check that it names a defined
            // member.
            return ((DraveFen.SDK.DraveFenIO.START_METHOD)ConstantTable.GetValue(74316));
        }

        /// <summary>
        /// Each Build*Command default returns a new empty list on every call, so a caller can
        /// append to it without affecting other calls; the session and forPassword arguments are
        /// ignored.
        /// </summary>
        internal virtual System.Collections.Generic.List<byte> BuildReadCommand(TableInitializer session, bool forPassword)
        {
            return new List<byte>();
        }

        internal virtual System.Collections.Generic.List<byte> BuildWriteCommand(TableInitializer session, bool forPassword)
        {
            return new List<byte>();
        }

        internal virtual System.Collections.Generic.List<byte> BuildEraseCommand(TableInitializer session, bool forPassword)
        {
            return new List<byte>();
        }

        internal virtual System.Collections.Generic.List<byte> BuildStatusCommand(TableInitializer session, bool forPassword)
        {

            return new List<byte>();
        }
        

        /// <summary>
        /// The default discards the interval; only an override keeps it.
        /// </summary>
        internal virtual void SetSampleInterval(int interval)
        {
        }

        /// <summary>
        /// Response validity, retry and calibration checks each ignore the session and return a
        /// fixed table-driven answer.
        /// </summary>
        protected virtual bool IsValidResponse(TableInitializer session)
        {
            return ConstantTable.GetValue(74320) != 0;
        }

        protected virtual bool ShouldRetry(TableInitializer session)
        {
            return ConstantTable.GetValue(74324) != 0;
        }

        protected virtual bool IsCalibrated(TableInitializer session)
        {
            return ConstantTable.GetValue(74328) != 0;
        }

        /// <summary>
        /// The default leaves the caller's sensor unchanged.
        /// </summary>
        internal virtual void ReadSensorData(TableInitializer session, ref DraveFen.SDK.DraveFenIO.ProductSensor sensor)
        {
        }

        /// <summary>
        /// The default connect and disconnect notifications do nothing, so overriding them is
        /// optional.
        /// </summary>
        internal virtual void OnConnected(TableInitializer session)
        {
        }

        internal virtual void OnDisconnected(TableInitializer session)
        {
        }

        /// <summary>
        /// Builds the array through ByteArrayFactory from a table value and ignores the session.
        /// </summary>
        internal virtual byte[] GetPayload(TableInitializer session)
        {
            return ByteArrayFactory.Create(ConstantTable.GetValue(74332));
        }

        /// <summary>
        /// forPassword is optional and defaults to false; the default ignores it and the session.
        /// </summary>
        internal virtual byte[] GetFramedPayload(TableInitializer session, bool forPassword = false)
        {
            return ByteArrayFactory.Create(ConstantTable.GetValue(74336));
        }

        /// <summary>
        /// Functiion that sets up the sensor/channel types for the device.
        /// </summary>
        /// <param name="sensor">The sensor/channel object that is being setup.</param>
        internal virtual void UpdateSensor(ref DraveFen.SDK.DraveFenIO.ProductSensor sensor)
        {
        }

        /// <summary>
        /// The default ignores its byte argument, so each byte classifier gives the same answer for
        /// every value passed in.
        /// </summary>
        internal virtual bool IsFlagSet(byte value)
        {
            return ConstantTable.GetValue(74340) != 0;
        }

        internal virtual bool IsErrorByte(byte value)
        {
            return ConstantTable.GetValue(74344) != 0;
        }

        internal virtual bool IsAckByte(byte value)
        {
            return ConstantTable.GetValue(74348) != 0;
        }

        internal virtual bool IsEndByte(byte value)
        {
            return ConstantTable.GetValue(74352) != 0;
        }

        /// <summary>
        /// Ignores the session; any nonzero table value reports pending data.
        /// </summary>
        protected virtual bool HasPendingData(TableInitializer session)
        {
            return ConstantTable.GetValue(74356) != 0;
        }

        /// <summary>
        /// Takes productInfo by value, unlike RefreshProductInfo, which takes it by ref.
        /// </summary>
        internal virtual void ApplyProductInfo(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo current)
        {
        }

        internal virtual void RefreshProductInfo(TableInitializer session, ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
        }

        internal virtual void LogProductInfo(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
        }

        /// <summary>
        /// force is optional and defaults to false; the default sends nothing.
        /// </summary>
        internal virtual void SendProductInfo(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo, bool force = false)
        {
        }

        protected virtual void OnProductInfoReceived(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo, DraveFen.SDK.DraveFenIO.DraveFenHandle handle)
        {
        }

        /// <summary>
        /// Returns null rather than an empty list, unlike the Build*Command defaults, so callers
        /// must check for null; buffer is optional and defaults to null.
        /// </summary>
        internal virtual System.Collections.Generic.List<byte> ParseResponse(TableInitializer session, bool forPassword, List<byte> buffer = null)
        {
            return null;
        }

        /// <summary>
        /// Also returns null by default; driver, length and session are ignored.
        /// </summary>
        internal virtual System.Collections.Generic.List<byte> BuildRequestPacket(PortDriver driver, int length, TableInitializer session)
        {
            return null;
        }

        /// <summary>
        /// Each ERROR_CODES default ignores its arguments and returns a table value under its own
        /// key.
        /// </summary>
        protected virtual DraveFen.SDK.DraveFenIO.ERROR_CODES ResolveHandle(TableInitializer session, DraveFen.SDK.DraveFenIO.DraveFenHandle handle)
        {
            return ((DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetValue(74360));
        }

        /// <summary>
        /// The default neither reads data nor changes productInfo.
        /// </summary>
        protected virtual DraveFen.SDK.DraveFenIO.ERROR_CODES ParseProductInfo(TableInitializer session, ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo, List<byte> data)
        {
            return ((DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetValue(74364));
        }

        protected virtual DraveFen.SDK.DraveFenIO.ERROR_CODES ReadProductInfo(TableInitializer session, ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            return ((DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetValue(74368));
        }

        /// <summary>
        /// firstOption and secondOption have no effect in the default.
        /// </summary>
        internal virtual DraveFen.SDK.DraveFenIO.ERROR_CODES ConnectDevice(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo, DraveFen.SDK.DraveFenIO.DraveFenHandle handle, bool firstOption, bool secondOption)
        {
            return ((DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetValue(74372));
        }

        internal virtual DraveFen.SDK.DraveFenIO.ERROR_CODES ProcessCommand(byte command, TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            return ((DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetValue(74376));
        }

        internal virtual DraveFen.SDK.DraveFenIO.ERROR_CODES ValidateProductInfo(ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            return ((DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetValue(74380));
        }

        internal virtual DraveFen.SDK.DraveFenIO.ERROR_CODES StartSession(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo, DraveFen.SDK.DraveFenIO.DraveFenHandle handle)
        {
            return ((DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetValue(74384));
        }

        internal virtual DraveFen.SDK.DraveFenIO.ERROR_CODES SendCommandByte(TableInitializer session, byte commandByte)
        {
            return ((DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetValue(74388));
        }

        internal virtual DraveFen.SDK.DraveFenIO.ERROR_CODES GetLastError(TableInitializer session)
        {
            return ((DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetValue(74392));
        }

        /// <summary>
        /// The default leaves received as the caller passed it and adds nothing to timedPackets.
        /// </summary>
        internal virtual DraveFen.SDK.DraveFenIO.ERROR_CODES ReadDataRecords(TableInitializer session, PortDriver driver, DraveFen.SDK.DraveFenIO.DraveFenHandle handle, ref List<byte> received, List<Tuple<TimeSpan, byte[]>> timedPackets)
        {
            return ((DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetValue(74396));
        }


        #endregion
    }
}
