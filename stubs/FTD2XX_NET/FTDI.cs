// Stand-in for FTDI's FTD2XX_NET wrapper of the D2XX driver (a device: plain stand-in).
// It reports the devices named by the setting FTD2XX_DEVICES ("serial,description,id,locid;..."; none by default).
// An FTDI object opened on one of them takes every write (kept in Written) and answers reads with the bytes in Queued;
// with nothing queued a read gives no bytes, as a silent device does.
using System;
using System.Collections.Generic;

namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS
        {
            FT_OK, FT_INVALID_HANDLE, FT_DEVICE_NOT_FOUND, FT_DEVICE_NOT_OPENED, FT_IO_ERROR, FT_INSUFFICIENT_RESOURCES,
            FT_INVALID_PARAMETER, FT_INVALID_BAUD_RATE, FT_DEVICE_NOT_OPENED_FOR_ERASE, FT_DEVICE_NOT_OPENED_FOR_WRITE,
            FT_FAILED_TO_WRITE_DEVICE, FT_EEPROM_READ_FAILED, FT_EEPROM_WRITE_FAILED, FT_EEPROM_ERASE_FAILED,
            FT_EEPROM_NOT_PRESENT, FT_EEPROM_NOT_PROGRAMMED, FT_INVALID_ARGS, FT_OTHER_ERROR
        }

        public enum FT_DEVICE
        {
            FT_DEVICE_BM, FT_DEVICE_AM, FT_DEVICE_100AX, FT_DEVICE_UNKNOWN, FT_DEVICE_2232, FT_DEVICE_232R,
            FT_DEVICE_2232H, FT_DEVICE_4232H, FT_DEVICE_232H, FT_DEVICE_X_SERIES
        }

        public class FT_DEVICE_INFO_NODE
        {
            public uint Flags;
            public FT_DEVICE Type;
            public uint ID;
            public uint LocId;
            public string SerialNumber;
            public string Description;
            public IntPtr ftHandle;
        }

        public static readonly List<FT_DEVICE_INFO_NODE> Devices = Named(Environment.GetEnvironmentVariable("FTD2XX_DEVICES"));
        public static readonly Queue<byte> Queued = new Queue<byte>();
        public static readonly List<byte> Written = new List<byte>();

        static List<FT_DEVICE_INFO_NODE> Named(string setting)
        {
            var list = new List<FT_DEVICE_INFO_NODE>();
            foreach (string item in (setting ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] f = item.Split(',');
                list.Add(new FT_DEVICE_INFO_NODE
                {
                    Type = FT_DEVICE.FT_DEVICE_232H,
                    SerialNumber = f[0],
                    Description = f.Length > 1 ? f[1] : "",
                    ID = f.Length > 2 ? Convert.ToUInt32(f[2], 16) : 0x04036014,
                    LocId = f.Length > 3 ? Convert.ToUInt32(f[3]) : (uint)list.Count + 1
                });
            }
            return list;
        }

        FT_DEVICE_INFO_NODE opened;

        FT_STATUS Attached => opened != null ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_OPENED;

        public FT_STATUS OpenByLocation(uint location)
        {
            opened = Devices.Find(d => d.LocId == location);
            return opened != null ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_FOUND;
        }

        public FT_STATUS OpenBySerialNumber(string serialnumber)
        {
            opened = Devices.Find(d => d.SerialNumber == serialnumber);
            return opened != null ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_FOUND;
        }

        public FT_STATUS Rescan() => FT_STATUS.FT_OK;

        public FT_STATUS Reload(ushort VendorID, ushort ProductID) => FT_STATUS.FT_OK;

        public FT_STATUS GetNumberOfDevices(ref uint devcount)
        {
            devcount = (uint)Devices.Count;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
        {
            for (int i = 0; i < devicelist.Length && i < Devices.Count; i++)
                devicelist[i] = Devices[i];
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Purge(uint purgemask) => Attached;

        public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            numBytesWritten = 0;
            if (Attached != FT_STATUS.FT_OK)
                return Attached;
            lock (Written)
                for (int i = 0; i < numBytesToWrite && i < dataBuffer.Length; i++, numBytesWritten++)
                    Written.Add(dataBuffer[i]);
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetRxBytesAvailable(ref uint RxQueue)
        {
            lock (Queued)
                RxQueue = Attached == FT_STATUS.FT_OK ? (uint)Queued.Count : 0;
            return Attached;
        }

        public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            numBytesRead = 0;
            if (Attached != FT_STATUS.FT_OK)
                return Attached;
            lock (Queued)
                while (numBytesRead < numBytesToRead && numBytesRead < dataBuffer.Length && Queued.Count > 0)
                    dataBuffer[numBytesRead++] = Queued.Dequeue();
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Close()
        {
            opened = null;
            return FT_STATUS.FT_OK;
        }
    }
}
