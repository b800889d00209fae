/*
 * Drives one port on a DraveFen handle. Each request is built by PacketBuilder as a SerialChannel,
 * passed to SendRequest with retries, timeout and flags, and its ReceiveBuffer is read before the
 * channel is disposed. SetBaudRate records the old and new speeds. When a reset time is given, a
 * timer calls OnSpeedReset, which swaps the two speeds back. Error codes, return codes and flags
 * all come from ConstantTable lookups.
 */
namespace Calibration
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    internal sealed class LedController : PortDriver, IDisposable
    {
        private DraveFen.SDK.DraveFenIO.DraveFenHandle comsHandle;
        private uint portNumber;
        /// <summary>
        /// The handle and port are assigned first, so they are already set when InitializeState
        /// runs.
        /// </summary>
        internal LedController(DraveFen.SDK.DraveFenIO.DraveFenHandle handle, uint port)
        {
            this.ComsHandle = handle;
            this.PortNumber = port;
            base.InitializeState();
        }

        internal DraveFen.SDK.DraveFenIO.DraveFenHandle ComsHandle
        {
            get { return this.comsHandle; }
            set { this.comsHandle = value; }
        }

        internal uint PortNumber
        {
            get { return this.portNumber; }
            set { this.portNumber = value; }
        }

        /// <summary>
        /// Resets LastCommError to a table value and stamps PortOpened with the current local time.
        /// </summary>
        internal override void SetEnabled(bool enabled = false)
        {
            this.LastCommError = (ReadingKind)ConstantTable.Get(8012);
            this.PortOpened = DateTime.Now;
        }

        ~LedController()
        {
            this.Dispose2(ConstantTable.Get(8016) != 0);
        }

        /// <summary>
        /// Suppressing finalization keeps the finalizer from reaching Dispose2 a second time.
        /// </summary>
        public override void Dispose()
        {
            this.Dispose2(ConstantTable.Get(8020) != 0);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Once Disposed is set, later calls from Dispose or the finalizer return here without
        /// further work.
        /// </summary>
        protected override void Dispose2(bool disposing)
        {
            if (base.Disposed)
            {
                return;
            }
            base.Disposed = ConstantTable.Get(8024) != 0;
        }

        internal override void ResetPort()
        {
        }

        internal override void ConnectPort()
        {
        }

        /// <summary>
        /// Every exit path disposes the channel. A send error calls UpdateErrorDetails and returns
        /// one code, success parses the reply into interfaceInfo, and any exception sets
        /// LastCommError and returns another code.
        /// </summary>
        internal override int GetInterfaceInfo(DraveFen.SDK.DraveFenIO.InterfaceInfo interfaceInfo, ushort retries = 2)
        {
            SerialChannel c = PacketBuilder.CreateInterfaceInfoPacket(base.LEDMode);
            try
            {
                this.SendRequest(c, retries, (uint)ConstantTable.Get(8028), (byte)ConstantTable.Get(8032));
                // Any non-default ReadingKind counts as a failed exchange.
                if (this.LastCommError != default(ReadingKind))
                {
                    this.UpdateErrorDetails(c);
                    c.Dispose();
                    return ConstantTable.Get(8036);
                }
                this.responseBytes = c.ReceiveBuffer;
                this.ParseInterfaceInfo(interfaceInfo, c);
                c.Dispose();
            }
            catch
            {
                this.LastCommError = (ReadingKind)ConstantTable.Get(8040);
                c.Dispose();
                return ConstantTable.Get(8044);
            }
            return ConstantTable.Get(8048);
        }

        internal override byte[] ReadBytes(byte block = 0, ushort retries = 2)
        {
            SerialChannel c = PacketBuilder.CreateReadPacket(block);
            this.SendRequest(c, retries, (uint)ConstantTable.Get(8052), Convert.ToByte((byte)ConstantTable.Get(8056)));
            // The bytes are copied out so the returned array does not depend on the channel after
            // it is disposed.
            List<byte> d = new List<byte>(c.ReceiveBuffer.Count);
            d.AddRange(c.ReceiveBuffer);
            c.Dispose();
            return d.ToArray();
        }

        internal override bool IsReady()
        {
            return ConstantTable.Get(8060) != 0;
        }

        internal override bool IsBusy()
        {
            return ConstantTable.Get(8064) != 0;
        }

        /// <summary>
        /// Returns the channel's own ReceiveBuffer list, and the caller keeps ownership of the
        /// channel.
        /// </summary>
        internal override List<byte> ExchangeFrame(SerialChannel channel, uint timeout, ushort retries, byte flags = 0)
        {
            this.SendRequest(channel, retries, timeout, flags);
            return channel.ReceiveBuffer;
        }

        internal override void SendRequest(SerialChannel channel, ushort retries, uint timeout = 0, byte flags = 0)
        {
        }

        internal override ReadingKind SetBaudRate(DraveFen.SDK.DraveFenIO.INTERFACE_SPEED speed, byte baudCode = 0, byte resetTime = 0)
        {
            // The speeds are swapped before the reply is checked, so a failed check leaves them
            // changed.
            this.PreviousSpeed = this.CurrentSpeed;
            this.CurrentSpeed = (int)speed;
            // A baudCode of zero means the code is derived from the requested speed.
            if (baudCode == 0)
            {
                baudCode = base.GetBaudCode(speed);
            }
            SerialChannel c = PacketBuilder.CreateBaudRatePacket(baudCode, resetTime);
            this.SendRequest(c, (ushort)ConstantTable.Get(8068), (uint)ConstantTable.Get(8072), (byte)ConstantTable.Get(8076));
            List<byte> d = new List<byte>(c.ReceiveBuffer.Count);
            d.AddRange(c.ReceiveBuffer);
            c.Dispose();
            // The reply must match the expected values at three table-given positions, or a
            // failure kind is returned.
            if (d[ConstantTable.Get(8080)] != ConstantTable.Get(8084) || d[ConstantTable.Get(8088)] != ConstantTable.Get(8092) || d[ConstantTable.Get(8096)] != ConstantTable.Get(8100))
            {
                return (ReadingKind)ConstantTable.Get(8104);
            }
            // A nonzero resetTime sets a deadline in ResetSpeed and starts a timer scaled by the
            // same value. Zero clears the deadline to DateTime.MinValue.
            if (resetTime != 0)
            {
                this.ResetSpeed = DateTime.Now.AddMilliseconds((double)(resetTime * ConstantTable.Get(8108)));
                System.Timers.Timer e = new System.Timers.Timer((double)(resetTime * ConstantTable.Get(8112)));
                e.Elapsed += this.OnSpeedReset;
                e.AutoReset = ConstantTable.Get(8116) != 0;
                e.Enabled = ConstantTable.Get(8120) != 0;
            }
            else
            {
                this.ResetSpeed = DateTime.MinValue;
            }
            return (ReadingKind)ConstantTable.Get(8124);
        }

        /// <summary>
        /// Swaps the current and previous speeds, so the speed from before SetBaudRate becomes
        /// current again. Does nothing once disposed.
        /// </summary>
        internal void OnSpeedReset(object sender, EventArgs args)
        {
            if (base.Disposed)
            {
                return;
            }
            int c = this.CurrentSpeed;
            int d = this.PreviousSpeed;
            this.CurrentSpeed = d;
            this.PreviousSpeed = c;
        }
    }
}
