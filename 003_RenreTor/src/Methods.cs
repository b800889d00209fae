using System;
using System.Linq;
using System.Threading;
using System.IO;
using System.Security.Cryptography;
using DeviceLink;

namespace RenreTor
{
    public static class Methods
    {
        /// <summary>
        /// Get the attributes of the deivce provided.
        /// This method can only function in one of two situations.
        /// 
        /// 1) if the device has already been masked as Interface or NonInterface.
        /// [See GetDevicesNoInfo and Interface / NonInterface masking methods for details]
        /// Or
        /// 2) if the device is currently opened by the unmanaged code's session layer
        /// [see LT_USB_Monitor_IO::GetDevices for details].
        /// 
        /// If gathering attributes from a mix of interface and non interface devices or
        /// it is possible that some interface devices are already opened by session layers
        /// other than the Loggerlink interface DLL unmanaged or managed code you should mask
        /// the devices prior to extracting the attributes.
        /// This may be avoid by using the second parameter in the call to LT_USB_Monitor_IO::GetDevices
        /// to extract attributes after masking devices has occured.
        /// </summary>
        /// <param name="Device">
        /// Device to extract attributes from.
        /// </param>
        /// <returns>
        /// RESULT code.
        /// </returns>
        public static RESULT GetDeviceAttributes(ref NorriLiaUSB Device)
        {
            // Any exception from the device layer is turned into RESULT_EXCEPTION_CRASH, so
            // callers only ever get a RESULT code and never an exception.
            try
            {
                RESULT Result = DeviceUpdateHelper.ReadDeviceIdentity(Device);

                if (Result != RESULT.OK)
                {
                    return Result;
                }
                else
                {
                    return RESULT.OK;
                }
            }
            catch
            {
                return RESULT.RESULT_EXCEPTION_CRASH;
            }
        }

        /// <summary>
        /// Get all devices attached to the system.
        /// 
        /// If a device is attached that has an inappropriate VID / PID (wrong type of device)
        /// it will be masked as a Non Interface device.
        /// 
        /// If a device is attached that has the correct VID / PID and responds to a get
        /// attributes command it will be masked as an Interface device
        /// unless it is already opened by a session layer.
        /// 
        /// If a device is attached that has the correct VID / PID and does not respond to
        /// a get attributes command it will be masked as a Non Interface device.
        /// 
        /// After Interface / NonInterface masking has occured attributes
        /// will be extracted from each device already masked as Interface
        /// [see also LT_USB_Monitor_IO::GetDeviceAttributes].
        /// 
        /// Any devices not already masked as Interface or NonInterface
        /// e.g those that have been opened by a session layer prior to
        /// calling this method will have GetDeviceAttributes called
        /// immediately.
        /// </summary>
        /// <param name="Devices">
        /// Array of NorriLiaUSB instances passed by reference.
        /// Will be nullified and re-assigned to point to a new array with 
        /// element cound equal to the number of valid devices found.
        /// </param>
        /// <param name="Quick">
        /// When set to false will call GetDeviceAttributes internally after
        /// Interface / NonInterface masking is complete.
        /// [see LT_USB_Product_Update_IO::GetDeviceAttributes and Interface / NonInterface masking methods for details]
        /// Defaults to false.
        /// </param>
        /// <param name="Interfaces">
        /// When set to true devices whose VID / PID match the Loggerlink interface
        /// VID / PID will be masked as Interface devices [see also LT_Product_Update_IO::GetDeviceAttributes].
        /// Defaults to true.
        /// </param>
        /// <returns>
        /// RESULT code.
        /// </returns>
        public static RESULT GetDevices(ref NorriLiaUSB[] Devices, bool Quick = false, bool Interfaces = true)
        {
            try
            {
                // Enumeration replaces the caller's array. An enumeration failure is returned as
                // is, before any device is touched.
                RESULT Result = DeviceUpdateHelper.EnumerateDevices(ref Devices, Interfaces);

                if (Result != RESULT.OK)
                {
                    return Result;
                }
                else
                {
                    //avoid locking the system up immediately -- Sleep(20).
                    Thread.Sleep(20);

                    // Each InitializeDevice result overwrites the previous one and none is
                    // checked. Once enumeration succeeds the call reports RESULT_OK even if some
                    // devices failed to initialise.
                    for (int i = 0; i < Devices.Length; i += 1)
                        Result = DeviceUpdateHelper.InitializeDevice(ref Devices[i], Quick);

                    return RESULT.OK;
                }
            }
            catch
            {
                return RESULT.RESULT_EXCEPTION_CRASH;
            }
        }

        /// <summary>
        /// Get all devices attached to the system without attempting to extract attributes
        /// [see LT_USB_Product_Update_IO::GetDeviceAttributes for details].
        /// </summary>
        /// <param name="Devices">
        /// Array of NorriLiaUSB instances passed by reference.
        /// Will be nullified and re-assigned to point to a new array with 
        /// element cound equal to the number of valid devices found.
        /// </param>
        /// <param name="Interfaces">
        /// When set to true devices whose VID / PID match the Loggerlink interface
        /// VID / PID will be masked as Interface devices.
        /// Defaults to true.
        /// </param>
        /// <returns>
        /// RESULT code.
        /// </returns>
        public static RESULT GetDevicesNoInfo(ref NorriLiaUSB[] Devices, bool Interfaces = true)
        {
            try
            {
                // No attribute reads or initialisation happen here, so a device held open by
                // another session is left as enumerated.
                return DeviceUpdateHelper.EnumerateDevices(ref Devices, Interfaces);
            }
            catch
            {
                return RESULT.RESULT_EXCEPTION_CRASH;
            }
        }

        /// <summary>
        /// Get a clone array containing devices updated.
        /// Intended to be used with the Programmer which calls this method on Timer
        /// when it detects the Updater is working.
        /// [see LT_USB_Product_Update_IO::LTProgress for details]
        /// </summary>
        /// <returns>
        /// Array of PROGRESS where each ordinal position in the progress array equates
        /// to the relevant NorriLiaUSD device that has been passed to UpdateDevices.
        /// [see LT_USB_Product_Update_IO.UpdateDevices and LT_USB_Product_Update_IO.RecoverDevices for details]
        /// 
        /// If an array of NorriLiaUSD devices has not been passed to UpdateDevices a new
        /// array is instantiated containing elements with the value PROGRESS.NOUPDATE.
        /// </returns>
        public static PROGRESS[] GetProgress()
        {
            PROGRESS[] ProgressList;

            // When no device set is held, callers get a single NOT_UPDATING entry rather than an
            // empty array, so the result always has at least one element.
            if (DeviceUpdateHelper.Devices == null || DeviceUpdateHelper.Devices.Length == 0)
            {
                ProgressList = new PROGRESS[1];
                ProgressList[0] = PROGRESS.NOUPDATE;

                return ProgressList;
            }
            else
            {
                ProgressList = new PROGRESS[DeviceUpdateHelper.Devices.Length];

                // Each slot matches the same index in the array last passed to UpdateDevices or
                // RecoverDevices. An empty slot reports PROGRESS.NULL rather than being skipped,
                // so positions stay aligned.
                for (int i = DeviceUpdateHelper.Devices.Length - 1; i >= 0; i -= 1)
                {
                    if (DeviceUpdateHelper.Devices[i] != null)
                    {
                        // A device counts as updating only when it holds more than one firmware
                        // line. This uses the same threshold that UpdateDevices uses to decide
                        // which devices to verify.
                        if (DeviceUpdateHelper.Devices[i].FileStrings.Count > 1)
                        {
                            ProgressList[i] = DeviceUpdateHelper.Devices[i].CurrentProgress;
                        }
                        else
                        {
                            ProgressList[i] = PROGRESS.NOUPDATE;
                        }
                    }
                    else
                    {
                        ProgressList[i] = PROGRESS.NULL;
                    }
                }

                return ProgressList;
            }
        }

        /// <summary>
        /// Load a DraveFen HAPL firmware update file into a device.
        /// </summary>
        /// <param name="FirmwareFilePath">
        /// Path to a DraveFen firmware update file.</param>
        /// <param name="Device">
        /// Device to load firmware into.</param>
        /// <returns>
        /// RESULT code.
        /// </returns>
        public static RESULT LoadFirmwareFile(String FirmwareFilePath, ref NorriLiaUSB Device)
        {
            // No exception handling is done here. Any exception from loading the file reaches the
            // caller.
            return DeviceUpdateHelper.LoadFileStrings(FirmwareFilePath, ref Device);
        }

        /// <summary>
        /// Set the firmware of a device into application mode [see LT_USB_Product_Update_IO::NorriLiaUSB for details].
        /// </summary>
        /// <param name="Device">Device to affect.</param>
        /// <returns>RESULT code.</returns>
        public static RESULT SetApplicationMode(NorriLiaUSB Device)
        {
            // Switching to application mode is only valid from boot mode. A device already in
            // application mode is reported as an error, not treated as done.
            if (!Device.InBootMode)
                return RESULT.NOT_IN_BOOTLOADER;

            return DeviceUpdateHelper.VerifyFirmwareFile(Device);
        }

        /// <summary>
        /// Set the firmware of a device into bootloader mode [see LT_USB_Product_Update_IO::NorriLiaUSB for details].
        /// </summary>
        /// <param name="Device">
        /// Device to affect.</param>
        /// <returns>
        /// RESULT code.</returns>
        public static RESULT SetBootloaderMode(NorriLiaUSB Device)
        {
            // The reverse check applies here. A device already in boot mode is rejected.
            if (Device.InBootMode)
                return RESULT.RESULT_BOOT_NOT_IN_APPLICATION_MODE;

            return DeviceUpdateHelper.VerifyImage(Device);
        }
        /// <summary>
        /// Update the firmware of a device that has already been connected 
        /// to the bootloader where device connection was achieved by this DLL.
        /// </summary>
        /// <param name="Device">
        /// Device to affect.
        /// </param>
        /// <returns>
        /// RESULT code.
        /// </returns>
        public static RESULT UpdateDevice(NorriLiaUSB Device)
        {
            // Two preconditions apply: the device must be in boot mode and must hold at least one
            // firmware line. Otherwise an error is returned before anything is sent.
            if (!Device.InBootMode)
                return RESULT.NOT_IN_BOOTLOADER;
            else if (Device.FileStrings.Count == 0)
                return RESULT.NO_FIRMWARE_FILE;

            // Programmed is set to true whatever RunUpdate returns, so it shows that an update was
            // attempted, not that it succeeded.
            RESULT Result = Device.RunUpdate();
            Device.Programmed = true;

            return Result;
        }

        /// <summary>
        /// Update the firmware of multiple devices simultaneously.
        /// </summary>
        /// <param name="Devices">
        /// Array of devices to affect.
        /// </param>
        /// <returns>
        /// Array of RESULT codes where each ordinal position equates to
        /// the affected device's position in the Devices array.
        /// </returns>
        public static RESULT[] UpdateDevices(ref NorriLiaUSB[] Devices)
        {
            // Order matters here. The results array and the helper's device slots are sized to the
            // caller's array before the copy, so that index i means the same device in the input,
            // in DeviceUpdateHelper.Devices and in the returned results.
            DeviceUpdateHelper.DeviceResults = new RESULT[Devices.Length];
            DeviceUpdateHelper.ResetDevices(Devices.Length);

            Array.Copy(Devices, DeviceUpdateHelper.Devices, Devices.Length);

            DeviceUpdateHelper.RequiredDeviceCount = Devices.Length;
            
            for (int i = 0; i < DeviceUpdateHelper.Devices.Length; i += 1)
            {
                // Pending memory updates are written for every device before any image is loaded
                // or verified. Their per-device result is not stored, so a failure here does not
                // show up in the returned array.
                if (DeviceUpdateHelper.Devices[i] != null && DeviceUpdateHelper.Devices[i].MemoryUpdates.Count > 0)
                {
                    RESULT InternalResult = DeviceUpdateHelper.WriteMemoryUpdates(DeviceUpdateHelper.Devices[i]);
                }
            }

            for (int i = 0; i < DeviceUpdateHelper.Devices.Length; i += 1)
            {
                // A device without a PCBA first gets LoadImage. Its result goes into the device's
                // slot and may be overwritten by the verify step below. HavePCBA is set only on
                // RESULT_OK, so a failed load skips verification for that device.
                if (DeviceUpdateHelper.Devices[i] != null && !DeviceUpdateHelper.Devices[i].HavePCBA)
                {
                    DeviceUpdateHelper.DeviceResults[i] = DeviceUpdateHelper.LoadImage(DeviceUpdateHelper.Devices[i]);

                    if (DeviceUpdateHelper.DeviceResults[i] == RESULT.OK)
                        DeviceUpdateHelper.Devices[i].HavePCBA = true;
                }

                if (DeviceUpdateHelper.Devices[i] != null)
                {
                    // Only devices in application mode that hold more than one firmware line and
                    // have a PCBA are verified and marked WAITING. All other devices keep whatever
                    // result and progress they already had.
                    if (!DeviceUpdateHelper.Devices[i].IsBootMode)
                    {
                        if (DeviceUpdateHelper.Devices[i].FileStrings.Count > 1)
                        {
                            if (DeviceUpdateHelper.Devices[i].HavePCBA)
                            {
                                DeviceUpdateHelper.DeviceResults[i] = DeviceUpdateHelper.VerifyImage(DeviceUpdateHelper.Devices[i]);

                                if (DeviceUpdateHelper.DeviceResults[i] == RESULT.OK)
                                    DeviceUpdateHelper.Devices[i].Progress = PROGRESS.WAITING;
                            }
                        }
                    }
                }
            }

            // The state must be Updating before polling starts, so the poller sees the update
            // phase from its first tick.
            DeviceUpdateHelper.currentState = UpdateStep.Updating;

            DeviceUpdateHelper.StartPolling();

            return DeviceUpdateHelper.DeviceResults;
        }

        /// <summary>
        /// Recover multiple devices simultaneously that have already been reset into boot mode.
        /// </summary>
        /// <param name="Devices">
        /// Array of devices to affect.
        /// </param>
        /// <returns>
        /// Array of RESULT codes where each ordinal position equates to
        /// the affected device's position in the Devices array.
        /// </returns>
        public static RESULT[] RecoverDevices(ref NorriLiaUSB[] Devices)
        {
            DeviceUpdateHelper.DeviceResults = new RESULT[Devices.Length];
            DeviceUpdateHelper.ResetDevices(Devices.Length);

            Array.Copy(Devices, DeviceUpdateHelper.Devices, Devices.Length);

            DeviceUpdateHelper.RequiredDeviceCount = Devices.Length;
            
            // Same index alignment as UpdateDevices. Recovery skips the memory-update pass and
            // goes straight to image loading.
            for (int i = 0; i < DeviceUpdateHelper.Devices.Length; i += 1)
            {
                if (DeviceUpdateHelper.Devices[i] != null && !DeviceUpdateHelper.Devices[i].HavePCBA)
                {
                    DeviceUpdateHelper.DeviceResults[i] = DeviceUpdateHelper.LoadImage(DeviceUpdateHelper.Devices[i]);

                    if (DeviceUpdateHelper.DeviceResults[i] == RESULT.OK)
                        DeviceUpdateHelper.Devices[i].HavePCBA = true;
                }

                if (DeviceUpdateHelper.Devices[i] != null)
                {
                    // Only devices already in boot mode are recovered. On a successful verify
                    // their progress becomes SETTING_APPLICATION_MODE, and on a failed one
                    // FAILED_SETTING_APPLICATION_MODE. Devices in application mode are left
                    // untouched.
                    if (DeviceUpdateHelper.Devices[i].IsBootMode)
                    {
                        if (DeviceUpdateHelper.Devices[i].HavePCBA)
                        {
                            DeviceUpdateHelper.DeviceResults[i] = DeviceUpdateHelper.VerifyFirmwareFile(DeviceUpdateHelper.Devices[i]);

                            if (DeviceUpdateHelper.DeviceResults[i] == RESULT.OK)
                                DeviceUpdateHelper.Devices[i].Progress = PROGRESS.SETTING_APPLICATION_MODE;
                            else
                                DeviceUpdateHelper.Devices[i].Progress = PROGRESS.FAILED_SETTING_APPLICATION_MODE;
                        }
                    }
                }
            }

            // The state becomes Recovering once every device has been processed. This method
            // returns without calling StartPolling.
            DeviceUpdateHelper.currentState = UpdateStep.Recovering;

            return DeviceUpdateHelper.DeviceResults;
        }
    }
}
