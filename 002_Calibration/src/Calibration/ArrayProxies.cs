using System;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    // Call proxies of the obfuscated build: each stands for one call (array creation or length).

    internal static class TableAllocator
    {
        internal static uint[] Allocate(int length) => new uint[length];
    }

    internal static class ByteArrayFactory
    {
        internal static byte[] Create(int length) => new byte[length];
    }

    internal static class ArrayFactory
    {
        internal static int[] Create(int length) => new int[length];
    }

    internal static class CharArrays
    {
        internal static char[] Create(int length) => new char[length];
    }

    internal static class ArrayFactory2
    {
        internal static string[] Create(int length) => new string[length];
    }

    internal static class SensorReadingArrayFactory
    {
        internal static SensorReading[] Create(int length) => new SensorReading[length];
    }

    internal static class CalibrationTableFactory
    {
        internal static HumidityTable[] Create(int length) => new HumidityTable[length];
    }

    internal static class AlarmSettingsFactory
    {
        internal static TicAlarmSettings[] Create(int length) => new TicAlarmSettings[length];
    }

    internal static class AlarmStatsFactory
    {
        internal static TicAlarmStats[] Create(int length) => new TicAlarmStats[length];
    }

    internal static class AlertThresholdTable
    {
        internal static double[] Create(int length) => new double[length];
    }

    internal static class AlertDelayTable
    {
        internal static ushort[] Create(int length) => new ushort[length];
    }

    internal static class AlertControlTable
    {
        internal static ALERT_CONTROL[] Create(int length) => new ALERT_CONTROL[length];
    }

    internal static class ArrayHelper
    {
        internal static int GetLength(Array array) => array.Length;
    }

    internal static class ArrayLengths
    {
        internal static int GetLength(Array array) => array.Length;
    }

    /// <summary>Sub-range helpers over arrays.</summary>
    internal static class ArrayHelper2
    {
        /// <summary>A copy of count elements starting at offset.</summary>
        internal static T[] Slice<T>(T[] source, int offset, int count)
        {
            T[] result = new T[count];
            Array.Copy(source, offset, result, 0, count);
            return result;
        }

        /// <summary>Reverses count elements starting at offset, in place, and returns the array.</summary>
        internal static T[] ReverseEndianness<T>(T[] data, int offset, int count)
        {
            Array.Reverse(data, offset, count);
            return data;
        }
    }

    internal static class AsyncStateReader
    {
        internal static byte[] ToByteArray(object state) => (byte[])state;
    }

    /// <summary>Hidden table of device ids, called with a number key; it holds no data.</summary>
    internal static class DeviceIdTable
    {
        internal static DEVICE_TYPE Get(int key) => default(DEVICE_TYPE);
    }
}
