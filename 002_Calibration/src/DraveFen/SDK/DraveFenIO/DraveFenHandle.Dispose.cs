/*
 * Sends commands and block transfers through a channel and a device, stores each result in
 * ErrorCode, and releases the channel and poll timer through the dispose pattern. Both dispose
 * entry points get their flag from constant-table lookups.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Threading;
using System.Timers;
using Calibration;
using FTD2XX_NET;
using Timer = System.Timers.Timer;
namespace DraveFen.SDK.DraveFenIO {
	public partial class DraveFenHandle : BaseObject, IDisposable {
		#region Methods
        internal ERROR_CODES SendCommand(uint deviceDataType, List<byte> data, byte draveFenInformation)
        {
            // The byte is cast to RecordKind, a ushort comes from the constant table, and the
            // result is stored in ErrorCode as well as returned.
            ErrorCode = Channel.WriteData(deviceDataType, data, (RecordKind)draveFenInformation, (ushort)ConstantTable.Lookup(47752));
            return ErrorCode;
        }

        internal ERROR_CODES SendBuffer(uint address, List<byte> data)
        {
            try
            {

                ErrorCode = device.ReadBlock(Channel,
                                             data,
                                             address);
                return ErrorCode;
            }
            catch
            {
                return (ERROR_CODES)ConstantTable.Lookup(47756);
            }
        }

        public void Dispose()
        {
            Dispose(ConstantTable.Lookup(47760) != 0);
            // Stops the finalizer from running again after explicit disposal.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Once Disposed is set, later calls skip all cleanup.
            if (!Disposed)
            {
                // The null checks let disposal proceed when either member was never created.
                if (disposing)
                {
                    if (Channel != null)
                    {
                        Channel.Dispose();
                    }
                    if (PollTimer != null)
                    {
                        PollTimer.Dispose();
                    }
                }
                Disposed = ConstantTable.Lookup(47764) != 0;
            }
        }

        ~DraveFenHandle()
        {
            Dispose(ConstantTable.Lookup(47768) != 0);
        }
        #endregion
    }
}
