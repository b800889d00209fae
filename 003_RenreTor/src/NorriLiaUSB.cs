/*
 * Models one USB-attached device during a firmware update and drives that update over a
 * DeviceChannel. The constructor seeds identifiers, versions, the serial and the firmware and
 * bootloader byte arrays from ProtocolConstants and ResourceLoader, and read-only properties
 * expose them. RunUpdate runs a fixed sequence on one channel: poll, send a key cut from the poll
 * reply, read update records, send each FileStrings entry with retries, send a reset frame with
 * retries, then send a close frame, recording each stage in Progress. FileStrings must be filled
 * before RunUpdate is called, and Dispose releases the timeout timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Security.Cryptography;
using DeviceLink;

namespace RenreTor
{
    /// <summary>
    /// State of one device: fields are internal so code in the same assembly can set them directly,
    /// while outside callers only read them through the getter-only properties below.
    /// </summary>
    public class NorriLiaUSB : IDisposable
    {
        string productModel;
        string filePath;
        string updateType;

        internal bool Assigned = false;
        internal bool IsBootMode = false;
        internal bool Update = false;
        internal bool BadFirmware = false;
        internal bool Programmed = false;
        internal bool HavePCBA = false;

        internal int FirmwareVer;
        internal int BootloaderVer;

        internal string LastError;

        internal PROGRESS Progress;

        internal int PID;
        internal int VID;
        internal int IndexID;
        internal ushort ProductID;

        internal uint FirmwareKey;

        internal byte[] deviceSerial;

        public byte[] Firmware;
        public byte[] BootLoader;

        System.Timers.Timer TimerTimeout;

        /// <summary>
        /// Entries sent one by one, in list order, through Channel.ReadFileBlock in the programming
        /// stage of RunUpdate; an empty list skips that stage entirely.
        /// </summary>
        public List<string> FileStrings = new List<string>();
        /// <summary>
        /// Address and byte pairs kept with the device; RunUpdate does not read this list.
        /// </summary>
        public List<MemUpdate> MemoryUpdates = new List<MemUpdate>();

        /// <summary>
        /// Set once cleanup has run so that later Dispose calls return at once.
        /// </summary>
        bool disposed = false;

        //--------------------------------------------------------------------------------------------------//

        public NorriLiaUSB(bool Bootmode = false)
        {
            Assigned = false;
            ProductID = (ushort)ProtocolConstants.GetInt(3108);
            IndexID = ProtocolConstants.GetInt(3112);
            FirmwareKey = (uint)ProtocolConstants.GetInt(3116);
            LastError = string.Empty;
            Progress = PROGRESS.NONE;

            // The Bootmode argument only changes the starting Progress; IsBootMode keeps its false
            // default.
            if (Bootmode) Progress = PROGRESS.BOOTMODE;

            FilePath = string.Empty;
            FirmwareVer = ProtocolConstants.GetInt(3132);
            BootloaderVer = ProtocolConstants.GetInt(3136);
            ProductModel = string.Empty;
            UpdateType = string.Empty;
            PID = ProtocolConstants.GetInt(3140);
            VID = ProtocolConstants.GetInt(3144);
            // The serial and both images are loaded by resource numbers taken from
            // ProtocolConstants, so their contents and lengths depend on those resources.
            deviceSerial = ResourceLoader.LoadBytes(ProtocolConstants.GetInt(3148));
            Firmware = ResourceLoader.LoadBytes(ProtocolConstants.GetInt(3152));
            BootLoader = ResourceLoader.LoadBytes(ProtocolConstants.GetInt(3156));
        }

        /// <summary>
        /// Each of these properties returns the matching internal field; only the three string
        /// properties at the end also have setters.
        /// </summary>
        public bool InBootMode
        {
            get { return IsBootMode; }
        }

        public bool Updateable
        {
            get { return Update; }
        }

        public int Firmware_Version
        {
            get { return FirmwareVer; }
        }

        public int Bootloader_Version
        {
            get { return BootloaderVer; }
        }

        public PROGRESS CurrentProgress
        {
            get { return Progress; }
        }

        public int USBPID
        {
            get { return PID; }
        }

        public int USBVID
        {
            get { return VID; }
        }

        public int PRODUCT_ID
        {
            get { return ProductID; }
        }

        public byte[] DeviceSerial
        {
            get { return deviceSerial; }
        }

        public uint HardwareID
        {
            get { return FirmwareKey; }
        }

        public string ProductModel
        {
            get { return productModel; }
            set { productModel = value; }
        }

        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }

        public string UpdateType
        {
            get { return updateType; }
            set { updateType = value; }
        }
        //--------------------------------------------------------------------------------------------------//

        // dispose methods
        // deconstructor for this class
        ~NorriLiaUSB()
        {
            // The finalizer passes true, so the timer branch in Dispose(bool) runs on finalization
            // as well as on an explicit Dispose.
            Dispose(true);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(Boolean Disposing)
        {
            // Guard makes Dispose idempotent whether reached from Dispose() or the finalizer.
            if (disposed) return;

            if (Disposing)
                if (TimerTimeout != null)
                {
                    // The timer is stopped before it is disposed, then nulled so a second pass
                    // skips this block.
                    TimerTimeout.Enabled = false;
                    TimerTimeout.Dispose();
                    TimerTimeout = null;
                }

            disposed = true;
        }

        //--------------------------------------------------------------------------------------------------//

        internal RESULT RunUpdate()
        {
            // Stays USB_FAILED only if a loop finishes without assigning another value.
            RESULT Result = RESULT.USB_FAILED;
            int step = 0;
            int i;
            DeviceChannel Channel;
            byte[] Bytes;
            byte[] Key;

            try
            {
                Channel = new DeviceChannel();
                Progress = PROGRESS.PROGRESS_COMMTEST;
                // step 1:
                // poll the device and check validity of the reply
                Bytes = Channel.ContinueRead(Channel.BuildPollFrame(ProtocolConstants.GetInt(2840) != 0), FilePath);
                // Every reply goes through the same checks in this order: null gives FW_FILE_BAD,
                // empty gives FW_FILE_NOT_FOUND, fewer than 0x4000 (16384) bytes gives
                // FW_FILE_TOO_SMALL, and a nonzero byte at 0x30 gives INVALID_FILE; the length
                // check comes first so indexing 0x30 cannot go out of range.
                if (Bytes == null)
                {
                    return RESULT.FW_FILE_BAD;
                }

                if (Bytes.Length == 0)
                {
                    return RESULT.FW_FILE_NOT_FOUND;
                }

                if (Bytes.Length < 0x4000)
                {
                    return RESULT.FW_FILE_TOO_SMALL;
                }

                // check field IDs
                if (Bytes[0x30] != 0)
                {
                    return RESULT.INVALID_FILE;
                }

                // Offset 0x80 plus count 0x3F80 (16256) ends exactly at 0x4000, the minimum length
                // checked above, so the cut stays inside any reply that passed.
                Key = ArraySegmenter.Segment<byte>(Bytes, 0x80, 0x4000 - 0x80);

                // - send the key taken from the reply
                Bytes = Channel.ContinueRead(Channel.BuildKeyFrame(Key), FilePath);

                if (Bytes == null)
                {
                    return RESULT.FW_FILE_BAD;
                }
                if (Bytes.Length == 0)
                {
                    return RESULT.FW_FILE_NOT_FOUND;
                }

                if (Bytes.Length < 0x4000)
                {
                    return RESULT.FW_FILE_TOO_SMALL;
                }

                // check field IDs
                if (Bytes[0x30] != 0)
                {
                    return RESULT.INVALID_FILE;
                }

                // step 2:
                // read the update records
                for (; step < ProtocolConstants.GetInt(2940); step += ProtocolConstants.GetInt(2936))
                {
                    // Each failing check only records a result code instead of returning, so the
                    // loop can try again; whether it ends early depends on the constants compared
                    // with step below.
                    Bytes = Channel.ReadRecord(FirmwareUpdateConstants.LookupByte19, FilePath);
                    if (Bytes == null)
                    {
                        Result = RESULT.FW_FILE_BAD;
                    }

                    else if (Bytes.Length == 0)
                    {
                        Result = RESULT.FW_FILE_NOT_FOUND;
                    }

                    else if (Bytes.Length < 0x4000)
                    {
                        Result = RESULT.FW_FILE_TOO_SMALL;
                    }

                    else if (Bytes[0x30] != 0)
                    {
                        Result = RESULT.INVALID_FILE;
                    }

                    else
                    {
                        // On a valid record step is overwritten with a constant, which with the
                        // loop bound decides whether reading stops here.
                        step = ProtocolConstants.GetInt(2924);
                    }

                    // Returns the last recorded error and marks Progress as FAILURE when step
                    // reaches this constant.
                    if (step == ProtocolConstants.GetInt(2928))
                    {
                        Progress = PROGRESS.FAILURE;
                        return Result;
                    }
                }

                Progress = PROGRESS.PROGRAMMING;
                int j = 0;

                while (j < FileStrings.Count)
                {
                    i = 0;
                    Result = RESULT.NO_REPLY;
                    for (; i < 3; i++)
                    {
                        // Each entry gets up to three attempts; Result starts at NO_REPLY for
                        // every entry and is overwritten by the check that fails, while a valid
                        // reply sets i to a constant that can end the attempts early.
                        Bytes = Channel.ReadFileBlock(FileStrings[j], FilePath, false);
                        if (Bytes == null)
                        {
                            Result = RESULT.FW_FILE_BAD;
                        }

                        else if (Bytes.Length == 0)
                        {
                            Result = RESULT.FW_FILE_NOT_FOUND;
                        }

                        else if (Bytes.Length < 0x4000)
                        {
                            Result = RESULT.FW_FILE_TOO_SMALL;
                        }

                        else if (Bytes[0x30] != 0)
                        {
                            Result = RESULT.INVALID_FILE;
                        }

                        else
                        {
                            i = ProtocolConstants.GetInt(2988);
                        }

                        // Waits 200 ms before the next attempt when i matches this constant.
                        if (i == ProtocolConstants.GetInt(2992))
                        {
                            Thread.Sleep(200);
                        }

                        if (i == ProtocolConstants.GetInt(3000))
                        {
                            Progress = PROGRESS.FAILURE;
                            return Result;
                        }
                    }
                    // Percentage is computed on every tenth index, for example j = 20 of 200
                    // entries gives 20 * 100 / 200 = 10; zero is skipped so PROGRAMMING is not
                    // overwritten at the start, and a nonzero value is scaled by a constant and
                    // cast to PROGRESS.
                    if (j % 10 == 0)
                    {
                        int MemoryStatus = (j * 100) / FileStrings.Count;
                        if (MemoryStatus > 0)
                        {
                            Progress = (PROGRESS)(MemoryStatus * ProtocolConstants.GetInt(3028));
                        }
                    }
                    // Index advances by a constant step rather than by one, so which entries are
                    // sent depends on that value.
                    j += ProtocolConstants.GetInt(3032);
                }

                // Reset frame gets up to five attempts with the same reply checks; the first valid
                // reply is the only place Result becomes OK.
                for (i = 0; i < 5; i++)
                {
                    Bytes = Channel.ContinueRead(Channel.BuildResetFrame(), FilePath);
                    if (Bytes == null)
                    {
                        Result = RESULT.FW_FILE_BAD;
                    }

                    else if (Bytes.Length == 0)
                    {
                        Result = RESULT.FW_FILE_NOT_FOUND;
                    }

                    else if (Bytes.Length < 0x4000)
                    {
                        Result = RESULT.FW_FILE_TOO_SMALL;
                    }

                    else if (Bytes[0x30] != 0)
                    {
                        Result = RESULT.INVALID_FILE;
                    }

                    else
                    {
                        Result = RESULT.OK;
                        i = ProtocolConstants.GetInt(3064);
                    }

                    if (i == ProtocolConstants.GetInt(3068))
                    {
                        Progress = PROGRESS.FAILURE;
                        return Result;
                    }
                }

                Progress = PROGRESS.PROGRESS_VERIFY;
                // The close reply is stored but not checked, so the returned value is whatever the
                // reset loop left in Result.
                Bytes = Channel.ContinueRead(Channel.BuildCloseFrame(), FilePath);
            }
            catch
            {
                // Any exception, including one from building the channel, ends with BAD_ARGUMENT
                // and leaves Progress at its last stage instead of FAILURE.
                Result = RESULT.BAD_ARGUMENT;
            }

            return Result;
        }

        /// <summary>
        /// Pairs an address with a list of byte values; the constructor stores the given list
        /// reference itself, so later changes to that list show here.
        /// </summary>
        public class MemUpdate
        {
            public MemUpdate(int AddressParam, List<byte> ValueParam)
            {
                Address = AddressParam;
                Values = ValueParam;
            }

            internal int Address { get; set; }
            internal List<byte> Values { get; set; }
        }
    }
}
