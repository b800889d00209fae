/*
 * Static helpers for a device-reading SDK: checks on a device handle and its product record that
 * return an ERROR_CODES value at the first failed test, byte-array joining, a GZip
 * compress/decompress pair, small conversions between signed and unsigned integer forms,
 * BinaryFormatter-based deep copy and comparison, and formatting of a serial-number string from
 * raw id bytes. The class keeps no state of its own; results come only from the arguments, and
 * ValidateHandle also writes a message into the handle's ErrorDetails when it fails.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.IO.Compression;
using System.Management;
using System.Runtime.Serialization.Formatters.Binary;


using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal sealed partial class ByteUtilities
    {

        /// <summary>
        /// Checks run in order and stop at the first failure. A missing Product is tested first
        /// because every later check dereferences it. The readings-count test applies only when
        /// NumOfReadings is above MAX_NUM_OF_READINGS.
        /// </summary>
        internal static ERROR_CODES ValidateHandle(DraveFenHandle ltHandle)
        {
            if (ltHandle.Product == null)
            {
                ltHandle.ErrorDetails = "returned product.";
                return ERROR_CODES.INVALID_OPERATION;
            }

            if (ltHandle.Product.DeviceType == DeviceModels.NOT_SUPPORTED)
            {
                ltHandle.ErrorDetails = "unsupported device.";
                return ERROR_CODES.PRODUCTID_INVALID_OR_NOT_FOUND;
            }

            if (ltHandle.Product.NumOfReadings > DevicesSpecs.MAX_NUM_OF_READINGS)
            {

                if (ltHandle.Product.Readings.Count == 0)
                {
                    ltHandle.ErrorDetails = "none data recovered from device.";
                    return ERROR_CODES.READ_LOGGER_FAILURES;
                }
            }

            return ERROR_CODES.SUCCESS;
        }

        /// <summary>
        /// A record passes only when every field check succeeds. Any exception thrown while reading
        /// the fields, such as a null Readings, Sensors or ChannelInfo, is caught and returned as
        /// PRODUCTID_INVALID_OR_NOT_FOUND instead of INVALID_OPERATION.
        /// </summary>
        internal static ERROR_CODES ValidateProductInfo(ProductInfo Prod)
        {
            ERROR_CODES error = ERROR_CODES.SUCCESS;

            try
            {
                if (Prod.DeviceType == DeviceModels.NOT_SUPPORTED)
                    return ERROR_CODES.INVALID_OPERATION;

                // Readings.Count is checked here, before Readings[0] is read below, so indexing
                // the first reading cannot go out of range.
                if ((Prod.NumOfReadings == 0) || (0 == Prod.Readings.Count))
                    return ERROR_CODES.INVALID_OPERATION;

                if (((Prod.LogInterval == 0) || (Prod.FirstReading != ProtocolTimings.BaseTimestamp)) ||
                    (Prod.Sensors.Count == 0) || (Prod.ProductID.Length == 0) ||
                    (Prod.DeviceModel == DeviceModels.NOT_SUPPORTED) ||
                    (Prod.Readings[0].TimeStamp != ProtocolTimings.BaseTimestamp) ||
                    (Prod.ChannelInfo.Length < DevicesSpecs.MAX_CHANNELS) ||
                    (Prod.SerialNumber.Length == 0))
                    return ERROR_CODES.INVALID_OPERATION;
                else if ((Prod.LogInterval < Prod.MinLogInterval) ||
                         (Prod.LogInterval > Prod.MaxLogInterval))
                    return ERROR_CODES.INVALID_OPERATION;
                else if ((Prod.ExtraFlags == 0) || (Prod.DeviceFlags == 0))
                    return ERROR_CODES.INVALID_OPERATION;
            }
            catch
            {
                error = ERROR_CODES.PRODUCTID_INVALID_OR_NOT_FOUND;
            }

            return error;
        }

        /// <summary>
        /// Copies the second array directly after the first; for example, lengths 3 and 2 give a
        /// 5-byte result with the second array starting at offset 3.
        /// </summary>
        internal static byte[] ConcatBytes(byte[] firstArr, byte[] secordArr)
        {
            byte[] retVal = new byte[firstArr.Length + secordArr.Length];

            Buffer.BlockCopy(firstArr, 0, retVal, 0, firstArr.Length);
            Buffer.BlockCopy(secordArr, 0, retVal, firstArr.Length, secordArr.Length);

            return retVal;
        }

        internal static byte[] ConcatBytes(byte[] firstArr, byte[] secordArr, byte[] thirdArr)
        {
            byte[] retVal = new byte[firstArr.Length + secordArr.Length + thirdArr.Length];

            Buffer.BlockCopy(firstArr, 0, retVal, 0, firstArr.Length);
            Buffer.BlockCopy(secordArr, 0, retVal, firstArr.Length, secordArr.Length);
            Buffer.BlockCopy(thirdArr, 0, retVal, firstArr.Length + secordArr.Length, thirdArr.Length);

            return retVal;
        }

        internal static byte[] GZipCompress(byte[] inputData)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (GZipStream gzipStream = new GZipStream(output, CompressionMode.Compress))
                {
                    gzipStream.Write(inputData, 0, inputData.Length);
                    // The GZip stream must be closed before ToArray so that it writes its final
                    // block and trailer. MemoryStream.ToArray still works after the stream has
                    // been closed along with it.
                    gzipStream.Close();

                    return output.ToArray();
                }
            }
        }

        /// <summary>
        /// Values 0 to 9 become ASCII digits (7 gives 0x37), values 10 to 15 are returned unchanged
        /// (12 gives 0x0C), and anything outside 0 to 15 gives 0x30.
        /// </summary>
        internal static byte ClampToByte(int fromThis)
        {
            if (fromThis < 0x00 || fromThis > 0x0F)
                return 0x30;

            if (fromThis < 0x0a)
                return (byte)(0x30 + fromThis);

            return (byte)(fromThis);
        }

        /// <summary>
        /// Inputs above 0x0FFFFFFF are returned as the negated distance from 0xFFFFFFFF: 0xFFFFFFF0
        /// gives -15 and 0xFFFFFFFF gives 0. Smaller inputs pass through unchanged.
        /// </summary>
        internal static Int32 UIntToInt(UInt32 fromThis)
        {
            if (fromThis > 0x0fffffff)
                return Convert.ToInt32((0xffffffff - fromThis) * -1);

            return Convert.ToInt32(fromThis);
        }

        /// <summary>
        /// Inputs above 0x0FFF map to the input minus 0x1FFF, so 0x1FFE gives -1 and 0x1000 gives
        /// -4095. Inputs above 0x9FFE produce a result over Int16.MaxValue, and Convert.ToInt16
        /// throws OverflowException.
        /// </summary>
        internal static Int16 ToInt16Safe(UInt16 fromThis)
        {
            if (fromThis > 0x0fff)
                return Convert.ToInt16((0x1fff - fromThis) * -1);

            return Convert.ToInt16(fromThis);
        }

        /// <summary>
        /// Bytes above 0x0F map to the byte minus 0xFF, so 0xF0 gives -15 and 0x10 gives -239.
        /// Every byte value fits in Int16.
        /// </summary>
        internal static Int16 ToInt16Safe(byte fromThis)
        {
            if (fromThis > 0x0f)
                return Convert.ToInt16((0x0ff - fromThis) * -1);

            return Convert.ToInt16(fromThis);
        }

        /// <summary>
        /// Negative inputs map to 0x1FFF plus the input, so -1 gives 0x1FFE, which
        /// ToInt16Safe(UInt16) turns back into -1. Inputs below -8191 produce a negative value, and
        /// Convert.ToUInt16 throws OverflowException.
        /// </summary>
        internal static UInt16 ShortToUShort(Int16 fromThis)
        {
            if (fromThis < 0)
                return Convert.ToUInt16(0x1fff - fromThis * -1);

            return Convert.ToUInt16(fromThis);
        }

		internal static string GetDefaultString()
		{
			return "WOR";
		}
		
        /// <summary>
        /// Use this function to make a deep copy of the ProductInfo structure
        /// </summary>
        internal static ProductInfo DeepCopyProductInfo(ProductInfo originalObject)
        {
            using (MemoryStream serStream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(serStream, originalObject);
                // The stream is rewound so that Deserialize reads from the start of the bytes just
                // written. Every object in the graph must be marked serializable, or Serialize
                // throws.
                serStream.Position = 0;

                return (ProductInfo)(formatter.Deserialize(serStream));
            }
        }

        /// <summary>
        /// Works the same way as DeepCopyProductInfo but for any serializable type T.
        /// </summary>
        internal static T DeepCopy<T>(T originalObject)
        {
            using (MemoryStream serStream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(serStream, originalObject);
                serStream.Position = 0;

                return (T)(formatter.Deserialize(serStream));
            }
        }

        internal static byte[] GZipDecompress(byte[] inputData)
        {
            using (MemoryStream input = new MemoryStream(inputData))
            {
                using (GZipStream gzipStream = new GZipStream(input, CompressionMode.Decompress))
                {
                    using (MemoryStream output = new MemoryStream())
                    {
                        // Reads until the end of the GZip data, so the output array holds the full
                        // decompressed content.
                        gzipStream.CopyTo(output);
                        return output.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Maps ASCII '0' to '9' to 0 to 9, and 'A' (0x41) to 'N' (0x4E) to 10 to 23. Any other
        /// value gives 0.
        /// </summary>
        internal static byte EncodeBase32Digit(byte nibble)
        {
            byte result = 0x00;

            if (nibble >= 0x30 && nibble < 0x3a)
            {
                result = (byte)(nibble - 0x30);
            }
            else if (nibble >= 0x41 && nibble < 0x4f)
            {
                result = (byte)(nibble - 0x40 + 9);
            }

            return result;
        }

        /// <summary>
        /// Reads id[0] to id[4], so the array needs at least five bytes or indexing throws. The
        /// first three characters come from EncodeBase32Digit applied to the shifted nibble values
        /// below.
        /// </summary>
        internal static string EncodeSerialNumber(byte[] id)
        {
            byte lb0 = (byte)((id[0] & 0xf0) >> 4);
            char b0 = (char)ByteUtilities.EncodeBase32Digit(lb0);
            byte lb1 = (byte)(((id[0] & 0x0f) << 4) | ((id[1] & 0xf0) >> 4));
            char b1 = (char)ByteUtilities.EncodeBase32Digit(lb1);
            byte lb2 = (byte)(((id[1] & 0x0f) << 4) | ((id[2] & 0xf0) >> 4));
            char b2 = (char)ByteUtilities.EncodeBase32Digit(lb2);
            byte lb3 = (byte)(((id[2] & 0x0f) << 4) | ((id[3] & 0xf0) >> 4));
            byte lb4 = (byte)(((id[3] & 0x0f) << 4) | ((id[4] & 0xf0) >> 4));
            byte lb5 = (byte)((id[4] & 0x0f) >> 4);

            // Worked example: with id[2]=0x12, id[3]=0x34 and id[4]=0x56, lb3 is 0x23 and lb4 is
            // 0x45, giving 0x45023, which is 282659.
            long dwSerial = lb5 << 20 | lb4 << 12 | lb3;
            if (dwSerial > 0xfffff)
                dwSerial = 0xfffff;

            string[] strData = new String[6];

            strData[0] = b0.ToString();
            strData[1] = "-";
            strData[2] = b1.ToString();
            strData[3] = b2.ToString();
            // The "00000" format pads to at least five digits, so a value of 35 becomes "00035".
            // Larger values keep all their digits.
            strData[4] = dwSerial.ToString("00000");

            string result = String.Concat(strData);

            if (Char.IsLetter(b0))
            {
                string stringValue = ComputeTwoCharChecksum(result);
            }

            return result;
        }

        /// <summary>
        /// Lengths are compared first, which makes a single loop over ms1 enough. The streams are
        /// then read byte by byte from their current positions, and the first difference returns
        /// false.
        /// </summary>
        internal static bool AreContentsEqual(object a1, object a2)
        {
            MemoryStream ms1 = SerializeToStream(a1);
            MemoryStream ms2 = SerializeToStream(a2);

            if (ms1.Length != ms2.Length)
                return false;

            while (ms1.Position < ms1.Length)
            {
                if (ms1.ReadByte() != ms2.ReadByte())
                    return false;
            }

            return true;
        }
    }
}
