using System;
using System.Management;

namespace DraveFen.DorveLia
{    
    internal sealed class Diagnostics
    {
        /// <summary>
        /// Get Version of Windows OS platform
        /// </summary>
        /// <value>Major Version</value>
        internal static int OSVersion
        {
            get { return Environment.OSVersion.Version.Major; }
        }

        /// <summary>
        /// Private function to convert numbers to bytes
        /// </summary>
        /// <param name="Integer">Integer to convert</param>
        /// <returns>Integer as an array of bytes</returns>
        static byte[] IntegerToByte(UInt32 Integer,Boolean UInt32=false)
        {
            if (Integer < 0xFFFF && !UInt32)
            {
                byte[] X = new byte[2];
                X[0] = (byte)((Integer & 0xFF00) >> 8);
                X[1] = (byte)(Integer & 0xFF);
                return X;
            }
            else
            {
                byte[] X = new byte[4];
                X[0] = (byte)((Integer & 0xFF000000) >> 24);
                X[1] = (byte)((Integer & 0xFF0000) >> 16);
                X[2] = (byte)((Integer & 0xFF00) >> 8);
                X[3] = (byte)(Integer & 0xFF);
                return X;
            }

        }


    }
}
