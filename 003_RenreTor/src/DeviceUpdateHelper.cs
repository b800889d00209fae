// DeviceUpdateHelper, written from its calls in Methods: the device list, the steps sent to each device through
// DeviceChannel, and the poll that updates a device once it answers from its boot loader.
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using FTD2XX_NET;
using RenreTor;

namespace DeviceLink
{
    internal static class DeviceUpdateHelper
    {
        internal static NorriLiaUSB[] Devices;
        internal static RESULT[] DeviceResults;
        internal static int RequiredDeviceCount;
        internal static UpdateStep currentState;

        internal static RESULT EnumerateDevices(ref NorriLiaUSB[] Devices, bool Interfaces)
        {
            FTDI ftdi = new FTDI();
            uint count = 0;
            if (ftdi.GetNumberOfDevices(ref count) != FTDI.FT_STATUS.FT_OK)
                return RESULT.HID_SCAN_FAILURE;
            FTDI.FT_DEVICE_INFO_NODE[] nodes = new FTDI.FT_DEVICE_INFO_NODE[count];
            if (count > 0 && ftdi.GetDeviceList(nodes) != FTDI.FT_STATUS.FT_OK)
                return RESULT.HID_SCAN_FAILURE;
            Devices = nodes.Select(node => new NorriLiaUSB
            {
                Assigned = true,
                FilePath = node.SerialNumber,
                ProductModel = node.Description,
                VID = (int)(node.ID >> 16),
                PID = (int)(node.ID & 0xffff),
                deviceSerial = Encoding.ASCII.GetBytes(node.SerialNumber)
            }).ToArray();
            return RESULT.OK;
        }

        internal static RESULT InitializeDevice(ref NorriLiaUSB Device, bool Quick) => Quick ? RESULT.OK : ReadDeviceIdentity(Device);

        // The identify reply holds the mode (non-zero: boot loader), the firmware and the boot loader versions.
        internal static RESULT ReadDeviceIdentity(NorriLiaUSB Device)
        {
            DeviceChannel channel = new DeviceChannel();
            byte[] reply = channel.ContinueRead(channel.BuildPollFrame(true), Device.FilePath);
            if (reply == null)
                return RESULT.DEVICE_NOT_FOUND;
            if (reply.Length < 3)
                return RESULT.GETATTR_FAILURE;
            Device.IsBootMode = reply[0] != 0;
            Device.FirmwareVer = reply[1];
            Device.BootloaderVer = reply[2];
            Device.Update = true;
            return RESULT.OK;
        }

        internal static RESULT LoadFileStrings(string FirmwareFilePath, ref NorriLiaUSB Device)
        {
            if (!File.Exists(FirmwareFilePath))
                return RESULT.FW_FILE_NOT_FOUND;
            Device.FileStrings = File.ReadAllLines(FirmwareFilePath).Where(line => line.Trim().Length > 0).ToList();
            return Device.FileStrings.Count == 0 ? RESULT.NO_FIRMWARE_FILE : RESULT.OK;
        }

        // Restarts the device into its boot loader (SetBootloaderMode).
        internal static RESULT VerifyImage(NorriLiaUSB Device) => Send(Device, DeviceChannel.Frame(CommandOpcode.Reboot, 1), RESULT.SET_BOOTMODE_FAIL);

        // Restarts the device into its application (SetApplicationMode).
        internal static RESULT VerifyFirmwareFile(NorriLiaUSB Device) => Send(Device, DeviceChannel.Frame(CommandOpcode.Reboot, 0), RESULT.SET_APPMODE_FAIL);

        // Reads the device's board (PCBA) details.
        internal static RESULT LoadImage(NorriLiaUSB Device) => Send(Device, DeviceChannel.Frame(CommandOpcode.Status), RESULT.GETPCBA_FAILURE);

        internal static RESULT WriteMemoryUpdates(NorriLiaUSB Device)
        {
            foreach (NorriLiaUSB.MemUpdate update in Device.MemoryUpdates)
            {
                byte[] data = new[] { (byte)(update.Address >> 8), (byte)update.Address }.Concat(update.Values).ToArray();
                RESULT result = Send(Device, DeviceChannel.Frame(CommandOpcode.Flash, data), RESULT.MEM_UPDATE_FAILED);
                if (result != RESULT.OK)
                    return result;
            }
            return RESULT.OK;
        }

        static RESULT Send(NorriLiaUSB Device, byte[] frame, RESULT failure)
        {
            byte[] reply = new DeviceChannel().ContinueRead(frame, Device.FilePath);
            return reply == null ? RESULT.DEVICE_NOT_FOUND : reply.Length == 0 ? failure : RESULT.OK;
        }

        internal static void ResetDevices(int count) => Devices = new NorriLiaUSB[count];

        // Every second for up to a minute: a WAITING device that answers from its boot loader is updated.
        internal static void StartPolling()
        {
            NorriLiaUSB[] devices = Devices;
            RESULT[] results = DeviceResults;
            new Thread(() =>
            {
                for (int tick = 0; tick < 60 && devices.Any(d => d != null && d.Progress == PROGRESS.WAITING); tick++)
                {
                    Thread.Sleep(1000);
                    for (int i = 0; i < devices.Length; i++)
                        if (devices[i] != null && devices[i].Progress == PROGRESS.WAITING && ReadDeviceIdentity(devices[i]) == RESULT.OK && devices[i].IsBootMode)
                        {
                            results[i] = Methods.UpdateDevice(devices[i]);
                            devices[i].Progress = results[i] == RESULT.OK ? PROGRESS.UPDATED : PROGRESS.FAILURE;
                        }
                }
                foreach (NorriLiaUSB device in devices.Where(d => d != null && d.Progress == PROGRESS.WAITING))
                    device.Progress = PROGRESS.FAILURE;
                currentState = UpdateStep.Idle;
            }) { IsBackground = true }.Start();
        }
    }
}
