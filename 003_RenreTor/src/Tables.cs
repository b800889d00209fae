// Hidden table and call proxies of 003: the table holds no data; each proxy is one call.
using System;

namespace DeviceLink
{
    internal static class ProtocolConstants
    {
        internal static int GetInt(int key) => 0;
    }

    internal static class ResourceLoader
    {
        internal static byte[] LoadBytes(int length) => new byte[length];
    }

    internal static class ArraySegmenter
    {
        internal static T[] Segment<T>(T[] source, int offset, int count)
        {
            T[] part = new T[count];
            Array.Copy(source, offset, part, 0, count);
            return part;
        }
    }

    // The device a component acts on (IDeviceSource.Device); no caller reads a member of it.
    internal sealed class DeviceInfo
    {
    }
}
