using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace Calibration
{
    /// <summary>
    /// Windows calls used to find and talk to the HID cradles: SetupAPI enumeration, the HID
    /// class driver, CreateFile and device-change notification.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>HIDP_CAPS; DescriptorLength is NumberInputValueCaps.</summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct DeviceInfo
        {
            internal short Usage, UsagePage, InputReportByteLength, OutputReportByteLength, FeatureReportByteLength;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
            internal short[] Reserved;
            internal short NumberLinkCollectionNodes, NumberInputButtonCaps, DescriptorLength, NumberInputDataIndices,
                NumberOutputButtonCaps, NumberOutputValueCaps, NumberOutputDataIndices,
                NumberFeatureButtonCaps, NumberFeatureValueCaps, NumberFeatureDataIndices;
        }

        /// <summary>HIDP_VALUE_CAPS, kept by the caller but not read.</summary>
        internal struct DeviceDetail
        {
        }

        /// <summary>HIDD_ATTRIBUTES.</summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct HidAttributes
        {
            internal int Size;
            internal ushort VendorID, ProductID, VersionNumber;
        }

        /// <summary>SP_DEVICE_INTERFACE_DATA.</summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct DeviceInterfaceData
        {
            internal int Size;
            internal Guid InterfaceClassGuid;
            internal int Flags;
            internal IntPtr Reserved;
        }

        /// <summary>DEV_BROADCAST_HDR.</summary>
        [StructLayout(LayoutKind.Sequential)]
        internal class BroadcastHeader
        {
            internal int Size, DeviceType, Reserved;
        }

        /// <summary>DEV_BROADCAST_DEVICEINTERFACE with its name.</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal class DeviceNameBuffer
        {
            internal int Size, DeviceType, Reserved;
            internal Guid ClassGuid;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
            internal char[] Name;
        }

        /// <summary>DEV_BROADCAST_DEVICEINTERFACE used as a notification filter.</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal class DeviceNotifyFilter
        {
            internal int Size, DeviceType, Reserved;
            internal Guid ClassGuid;
            internal short Name;
        }

        [DllImport("kernel32.dll", EntryPoint = "CreateFileW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern SafeFileHandle CreateFile(string fileName, uint desiredAccess, int shareMode, IntPtr securityAttributes, int creationDisposition, int flagsAndAttributes, IntPtr templateFile);

        [DllImport("setupapi.dll", EntryPoint = "SetupDiGetClassDevsW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr SetupDiGetClassDevs(ref Guid classGuid, IntPtr enumerator, IntPtr hwndParent, int flags);

        [DllImport("setupapi.dll", SetLastError = true)]
        internal static extern bool SetupDiEnumDeviceInterfaces(IntPtr deviceInfoSet, IntPtr deviceInfoData, ref Guid interfaceClassGuid, int memberIndex, ref DeviceInterfaceData deviceInterfaceData);

        [DllImport("setupapi.dll", EntryPoint = "SetupDiGetDeviceInterfaceDetailW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool SetupDiGetDeviceInterfaceDetail(IntPtr deviceInfoSet, ref DeviceInterfaceData deviceInterfaceData, IntPtr deviceInterfaceDetailData, int deviceInterfaceDetailDataSize, ref int requiredSize, IntPtr deviceInfoData);

        [DllImport("setupapi.dll", SetLastError = true)]
        internal static extern int SetupDiDestroyDeviceInfoList(IntPtr deviceInfoSet);

        [DllImport("user32.dll", EntryPoint = "RegisterDeviceNotificationW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient, IntPtr notificationFilter, int flags);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool UnregisterDeviceNotification(IntPtr handle);

        [DllImport("hid.dll", EntryPoint = "HidD_GetHidGuid")]
        internal static extern void GetHidGuid(ref Guid hidGuid);

        [DllImport("hid.dll", EntryPoint = "HidD_GetAttributes", SetLastError = true)]
        internal static extern bool GetAttributes(SafeFileHandle device, ref HidAttributes attributes);

        [DllImport("hid.dll", EntryPoint = "HidD_FlushQueue", SetLastError = true)]
        internal static extern bool usbAttach(SafeFileHandle device);

        [DllImport("hid.dll", EntryPoint = "HidD_GetPreparsedData", SetLastError = true)]
        internal static extern bool usbInitialize(SafeFileHandle device, ref IntPtr preparsedData);

        [DllImport("hid.dll", EntryPoint = "HidP_GetCaps", SetLastError = true)]
        internal static extern int usbQueryDeviceInfo(IntPtr preparsedData, ref DeviceInfo capabilities);

        [DllImport("hid.dll", EntryPoint = "HidP_GetValueCaps", SetLastError = true)]
        internal static extern int usbGetDescriptor(int reportType, byte[] valueCaps, ref int valueCapsLength, IntPtr preparsedData);

        [DllImport("hid.dll", EntryPoint = "HidD_FreePreparsedData", SetLastError = true)]
        internal static extern bool usbFree(IntPtr preparsedData);

        [DllImport("hid.dll", EntryPoint = "HidD_GetFeature", SetLastError = true)]
        internal static extern bool usbWriteQuery(SafeFileHandle device, byte[] reportBuffer, int reportBufferLength);

        [DllImport("hid.dll", EntryPoint = "HidD_SetFeature", SetLastError = true)]
        internal static extern bool usbWrite(SafeFileHandle device, byte[] reportBuffer, int reportBufferLength);

        [DllImport("hid.dll", EntryPoint = "HidD_GetNumInputBuffers", SetLastError = true)]
        internal static extern bool usbRead(SafeFileHandle device, ref int numberBuffers);

        [DllImport("hid.dll", EntryPoint = "HidD_SetOutputReport", SetLastError = true)]
        internal static extern bool usbWriteBuffer(SafeFileHandle device, byte[] reportBuffer, int reportBufferLength);

        [DllImport("hid.dll", EntryPoint = "HidD_SetOutputReport", SetLastError = true)]
        internal static extern bool usbWriteBufferOffset(SafeFileHandle device, byte[] reportBuffer, int reportBufferLength);

        [DllImport("hid.dll", EntryPoint = "HidD_SetNumInputBuffers", SetLastError = true)]
        internal static extern bool flushBuffer(SafeFileHandle device, int numberBuffers);
    }
}
