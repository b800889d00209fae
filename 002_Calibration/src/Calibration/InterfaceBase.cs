using System;
using System.Collections.Generic;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    /// <summary>
    /// Base of the cradle transports: the cradle's firmware identity and speeds, and the calls
    /// each transport (USB, serial, LED) answers in its own way.
    /// </summary>
    internal abstract class InterfaceBase : BaseObject
    {
        internal ushort FirmwareVersion { get; set; }

        internal ushort RevisionMajor { get; set; }

        internal ushort RevisionMinor { get; set; }

        internal int CurrentSpeed { get; set; }

        internal int PreviousSpeed { get; set; }

        internal DateTime ResetSpeed { get; set; }

        internal abstract int GetCurrentSpeed();

        internal abstract int GetInterfaceInfo(InterfaceInfo info, ushort timeout = 2);

        internal abstract int GetMaxBaud();

        internal abstract int GetPreviousSpeed();

        internal abstract void Restart();

        internal abstract void SetEnabled(bool enable = false);

        internal abstract void ResetPort();

        internal abstract void ConnectPort();

        internal abstract byte[] ReadBytes(byte mode = 0, ushort timeout = 2);

        internal abstract bool IsReady();

        internal abstract List<byte> ExchangeFrame(SerialChannel channel, uint expectedLength, ushort timeout, byte command = 0);

        /// <summary>Sends the channel's frame and leaves the reply in its receive buffer.</summary>
        internal abstract void SendRequest(SerialChannel channel, ushort timeout, uint expectedLength = 0u, byte command = 0);

        internal abstract ReadingKind SetBaudRate(INTERFACE_SPEED speed, byte baudCode = 0, byte delay = 0);

        internal virtual bool IsBusy() => false;

        internal virtual bool IsConnected() => IsReady();

        internal virtual bool CheckLink() => IsReady();

        internal virtual void ProcessRawItem(RawItem item)
        {
        }

        internal virtual void UpdateErrorDetails(SerialChannel channel)
        {
            ErrorDetails = channel.ErrorDetails;
        }
    }
}
