using System;
using System.Runtime.InteropServices;

namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>Parameters of a CRC: width in bits, polynomial, start value, final xor, bit order.</summary>
    [Serializable]
    [ComVisible(true)]
    public class HashAlgorithmParameters
    {
        public HashAlgorithmParameters(int width, int polynomial, uint initial, uint xorOut, bool reflected)
        {
            Width = width;
            Polynomial = polynomial;
            Initial = initial;
            XorOut = xorOut;
            Reflected = reflected;
        }

        public int Width { get; }
        public int Polynomial { get; }
        public uint Initial { get; }
        public uint XorOut { get; }
        public bool Reflected { get; }
    }
}
