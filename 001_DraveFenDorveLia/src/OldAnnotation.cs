/*
 * Holds one annotation point: an unsigned x position, a timestamp, a double y value and text, all
 * reset by the constructor. Private helpers turn byte lists into these field types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DraveFen.DorveLia
{
    internal sealed class OldAnnotation
    {
        internal OldAnnotation()
        {
            SetDefaults();
        }

        internal UInt32 XAxis { get; set; }
        internal DateTime XTime { get; set; }
        internal double YValue { get; set; }
        internal string Text { get; set; }

        private void SetDefaults()
        {
            XAxis = 0;
            XTime = DateTime.MinValue;
            YValue = 0.00;
            Text = string.Empty;
        }

        private UInt32 GetXAxis(List<byte> Bytes)
        {
            // Reads the first four bytes as big-endian, so bytes 00 00 01 02 give 258.
            return (UInt32)((Bytes[0] << 24) + (Bytes[1] << 16) + (Bytes[2] << 8) + Bytes[3]);
        }

        private double GetYValue(List<byte> Bytes)
        {
            // The eight bytes are read as little-endian. On a big-endian machine they are reversed
            // first, and List.Reverse reorders the caller's list in place.
            if (BitConverter.IsLittleEndian)
            {
                return BitConverter.ToDouble(Bytes.ToArray(), 0);
            }
            Bytes.Reverse();
            return BitConverter.ToDouble(Bytes.ToArray(), 0);
        }

        private string GetText(List<byte> Bytes)
        {
            // Encoding.Default is the system code page on .NET Framework but UTF-8 on .NET Core.
            return Encoding.Default.GetString(Bytes.ToArray());
        }
    }
}
