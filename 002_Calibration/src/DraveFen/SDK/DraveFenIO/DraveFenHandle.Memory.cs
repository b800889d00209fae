using System.Collections.Generic;

namespace DraveFen.SDK.DraveFenIO
{
    public partial class DraveFenHandle
    {
        // Logger status codes read by the download path (DraveFenHandle.TransferData); written from their
        // callers, their values are not in the project.
        private const byte dStatusTransferComplete = 0, dStatusLogging = 0, dStatusLoggingCompleteInMemory = 0,
            dStatusAborted = 0, dStatusAbortedInMemory = 0, loggerStatusReadOnceGo = 0,
            ROCU2_LOGGERSTATUS19_MASK = 0, LOGGING_WAIT_TO_START_19 = 0;
        private const ushort dataUnknown = 0;
        private const uint readIntervalInMin = 0;

        // Members the public API (DraveFenIO.cs) calls that no other part defines; written from their callers.

        /// <summary>Opens the attached device for Initialize and ReadProductInfo(type): the type is recorded and the device loaded.</summary>
        internal ERROR_CODES Open(DEVICE_TYPE deviceType, byte[] byteTable, byte[] auxTable, byte mode, byte options)
        {
            ErrorCode = CheckAccess();
            if (ErrorCode != ERROR_CODES.SUCCESS)
                return ErrorCode;
            Product.DeviceType = deviceType;
            return ErrorCode = LoadDevice(ref device);
        }

        /// <summary>LT_GetSDKMemory: a copy of the SDK memory page read with the device (the multi-measurement page is the secondary one).</summary>
        internal ERROR_CODES GetMemory(ushort Address, ref SDKMemory SDKMem)
        {
            ErrorCode = CheckAccess();
            if (ErrorCode != ERROR_CODES.SUCCESS)
                return ErrorCode;
            if (device == null)
                return ErrorCode = ERROR_CODES.NO_DRAVEFEN_ATTACHED;
            SDKMem = Calibration.ByteUtilities.DeepCopy<SDKMemory>(Address == Express.EXPRESS_DATA_LOGGER_MULTI_MEASUREMENT_DATA_SEGMENT ? device.SecondaryMemory : device.PrimaryMemory);
            return ErrorCode;
        }

        /// <summary>LT_GetSignatures: the signatures of the loaded file (ReadSignatures), else those held by the handle.</summary>
        internal ERROR_CODES GetSignatures(ref List<DigitalSignature> Signatures)
        {
            if (Payload != null)
                return ReadSignatures(new List<byte>(Payload), ref Signatures);
            Signatures = Calibration.ByteUtilities.DeepCopy<List<DigitalSignature>>(signatures);
            return ErrorCode = ERROR_CODES.SUCCESS;
        }

        /// <summary>LT_HasLogs: whether the logger holds readings, from its product info.</summary>
        internal ERROR_CODES ReadBuffer(ref bool HasLogs)
        {
            ProductInfo info = new ProductInfo();
            ErrorCode = ConfigureProduct(ref info, CurrentScale);
            if (ErrorCode == ERROR_CODES.SUCCESS)
                HasLogs = info.NumOfReadings > 0;
            return ErrorCode;
        }

        /// <summary>LT_Hibernate: a logger that can hibernate is set to sleep until its button starts it, and the setting written.</summary>
        internal ERROR_CODES ProgramDevice()
        {
            ErrorCode = CheckAccess(true);
            if (ErrorCode != ERROR_CODES.SUCCESS)
                return ErrorCode;
            if (device == null || device.FromFile)
                return ErrorCode = ERROR_CODES.FILE_NOT_SUPPORTED;
            if (!Product.DeviceFlags.HasFlag(DEVICE_FLAGS.CAN_HIBERNATE))
                return ErrorCode = ERROR_CODES.CANNOT_HIBERNATE;
            Product.StartMethod = START_METHOD.BUTTON_SLEEP;
            return Open(Product);
        }
    }
}
