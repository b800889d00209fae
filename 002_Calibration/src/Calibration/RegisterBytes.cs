/*
 * Static class holding forty shared fields: twenty-five bytes, three uints, five ushorts, five
 * ints and two SDK INTERFACE_SPEED values, each starting at its type's default and shared by all
 * code in the process.
 */
using SDK = DraveFen.SDK;

namespace Calibration
{
    internal static class RegisterBytes
    {
        internal static byte ByteSlot1;

        internal static byte ByteSlot2;

        internal static byte ByteSlot3;

        internal static byte ByteSlot4;

        internal static byte ByteSlot5;

        internal static byte ByteSlot6;

        internal static byte ByteSlot7;

        internal static byte ByteSlot8;

        internal static byte ByteSlot9;

        internal static byte ByteSlot10;

        internal static byte ByteSlot11;

        internal static byte ByteSlot12;

        internal static byte ByteSlot13;

        internal static byte ByteSlot14;

        internal static byte ByteSlot15;

        internal static byte ByteSlot16;

        internal static byte ByteSlot17;

        internal static byte ByteSlot18;

        internal static byte ByteSlot19;

        internal static byte ByteSlot20;

        /// <summary>
        /// The uint, ushort, int and interface-speed fields below are interleaved by type, so slot
        /// numbers count within each type and do not follow declaration order, for example
        /// UShortSlot2 sits between IntSlot5 and InterfaceSpeedB.
        /// </summary>
        internal static uint UIntSlot1;

        internal static uint UIntSlot2;

        internal static uint UIntSlot3;

        internal static ushort UShortSlot1;

        internal static int IntSlot1;

        internal static int IntSlot2;

        /// <summary>
        /// Enum fields start at the zero value of INTERFACE_SPEED, whether or not that value has a
        /// named member.
        /// </summary>
        internal static SDK.DraveFenIO.INTERFACE_SPEED InterfaceSpeedA;

        internal static int IntSlot3;

        internal static int IntSlot4;

        internal static int IntSlot5;

        internal static ushort UShortSlot2;

        internal static SDK.DraveFenIO.INTERFACE_SPEED InterfaceSpeedB;

        internal static ushort UShortSlot3;

        internal static ushort UShortSlot4;

        /// <summary>
        /// ByteSlot21 through ByteSlot25 continue the byte numbering from ByteSlot20 above.
        /// </summary>
        internal static byte ByteSlot21;

        internal static byte ByteSlot22;

        internal static byte ByteSlot23;

        internal static byte ByteSlot24;

        internal static byte ByteSlot25;

        internal static ushort UShortSlot5;
    }
}
