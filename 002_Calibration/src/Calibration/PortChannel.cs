using System;
using System.Collections.Generic;
using DraveFen.SDK.DraveFenIO;
using FTD2XX_NET;

namespace Calibration
{
    /// <summary>
    /// The USB transport: a cradle behind FTDI's D2XX driver, found by the USB location id that
    /// PortEnumerator stores in PortIndex. Frames go through SerialChannel's USB path.
    /// </summary>
    internal sealed class PortChannel : PortDriver
    {
        private readonly uint locationId;

        internal PortChannel(PortInfo portInfo, ushort portIndex)
        {
            InitializeState();
            PortIndex = portIndex;
            locationId = portInfo.PortIndex;
            SerialNumber = portInfo.SerialNumber;
        }

        internal override void SetEnabled(bool enable = false)
        {
            if (FtdiDeviceHolder.Instance == null)
                FtdiDeviceHolder.Instance = new FTDI();
            LastCommError = FtdiDeviceHolder.Instance.OpenByLocation(locationId) == FTDI.FT_STATUS.FT_OK ? ReadingKind.USBIO_ERR_SUCCESS : ReadingKind.FAIL_OPEN_PORT;
            ValidHandle = LastCommError == ReadingKind.USBIO_ERR_SUCCESS;
            PortOpened = DateTime.Now;
        }

        internal override void ResetPort()
        {
            FtdiDeviceHolder.Instance?.Purge(3U);
        }

        internal override void ConnectPort()
        {
            FtdiDeviceHolder.Instance?.Close();
            ValidHandle = false;
        }

        internal override string GetDeviceName()
        {
            return SerialNumber;
        }

        internal override bool IsReady()
        {
            return ValidHandle;
        }

        internal override byte[] ReadBytes(byte mode = 0, ushort timeout = 2)
        {
            SerialChannel channel = PacketBuilder.CreateReadPacket(mode);
            SendRequest(channel, timeout, 256, 32);
            byte[] result = channel.ReceiveBuffer.ToArray();
            channel.Dispose();
            return result;
        }

        internal override List<byte> ExchangeFrame(SerialChannel channel, uint expectedLength, ushort timeout, byte command = 0)
        {
            SendRequest(channel, timeout, expectedLength, command);
            return channel.ReceiveBuffer;
        }

        internal override void SendRequest(SerialChannel channel, ushort timeout, uint expectedLength = 0u, byte command = 0)
        {
            ErrorDetails = string.Empty;
            if (!IsReady())
            {
                LastCommError = ReadingKind.ERROR_PORT_NOT_CONNECTED;
                return;
            }
            LastCommError = channel.Transfer(channel, timeout, INTERFACE_TYPE.USB, expectedLength, FtdiDeviceHolder.Instance, null, SerialNumber, command);
            if (LastCommError != ReadingKind.USBIO_ERR_SUCCESS)
                UpdateErrorDetails(channel);
        }

        internal override ReadingKind SetBaudRate(INTERFACE_SPEED speed, byte baudCode = 0, byte delay = 0)
        {
            PreviousSpeed = CurrentSpeed;
            CurrentSpeed = (int)speed;
            if (baudCode == 0)
                baudCode = GetBaudCode(speed);
            SerialChannel channel = PacketBuilder.CreateSpeedPacket(baudCode, delay);
            SendRequest(channel, 2, 0, 0);
            channel.Dispose();
            ResetSpeed = delay != 0 ? DateTime.Now.AddSeconds(delay) : DateTime.MinValue;
            return LastCommError;
        }
    }
}
