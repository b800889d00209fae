using System;
using System.Security.Cryptography;

namespace Calibration
{
    // Hash helpers written from their callers (ByteUtilities.ComputeKeyedHash / ComputeCheckBytes).

    /// <summary>Hidden key table: holds no data, every key is empty.</summary>
    internal sealed class KeyProvider
    {
        internal static byte[] GetKey(BrowsableFlagKind kind) => new byte[0];
    }

    internal sealed class HmacDigest : HMACSHA512
    {
        internal HmacDigest(byte[] key) : base(key) { }
    }

    internal sealed class HashParameters : DraveFen.SDK.DraveFenIO.HashAlgorithmParameters
    {
        internal HashParameters(int width, int polynomial, uint initial, uint xorOut, bool reflected)
            : base(width, polynomial, initial, xorOut, reflected) { }
    }

    /// <summary>A CRC of the width, polynomial, start value, final xor and bit order given.</summary>
    internal sealed class KeyedHasher
    {
        private readonly DraveFen.SDK.DraveFenIO.HashAlgorithmParameters p;

        internal KeyedHasher(DraveFen.SDK.DraveFenIO.HashAlgorithmParameters parameters) { p = parameters; }

        internal byte[] ComputeHash(byte[] data)
        {
            int width = p.Width;
            uint mask = width >= 32 ? uint.MaxValue : (1u << width) - 1;
            uint poly = (uint)p.Polynomial & mask;
            if (p.Reflected)
                poly = Reflect(poly, width);
            uint crc = p.Initial & mask;
            foreach (byte b in data)
            {
                if (p.Reflected)
                {
                    crc ^= b;
                    for (int i = 0; i < 8; i++)
                        crc = (crc & 1) != 0 ? (crc >> 1) ^ poly : crc >> 1;
                }
                else
                {
                    crc ^= (uint)b << (width - 8);
                    for (int i = 0; i < 8; i++)
                        crc = (crc & (1u << (width - 1))) != 0 ? (crc << 1) ^ poly : crc << 1;
                    crc &= mask;
                }
            }
            crc = (crc ^ p.XorOut) & mask;
            return new byte[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc };
        }

        private static uint Reflect(uint value, int width)
        {
            uint r = 0;
            for (int i = 0; i < width; i++, value >>= 1)
                r = (r << 1) | (value & 1);
            return r;
        }
    }
}
