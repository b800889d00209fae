/*
 * Builds byte frames for a serial link and returns each one inside a new SerialChannel. Every
 * layout detail comes from ConstantTable: the header size, which header slots get which bytes, the
 * fixed command bytes, a byte-order flag and a size added when the channel is made. CreateFrame
 * and CreateDefaultFrame build header-only frames. The eleven address-and-payload builders append
 * the payload to the header before the check bytes. The one-line members at the end adapt simpler
 * arguments, such as a register number, a mode or a single length byte, into calls to these
 * builders.
 */
using System;

namespace Calibration
{
    internal static class PacketBuilder
    {
        /// <summary>
        /// Builds a header-only frame, so the check bytes cover just the header. The header holds a
        /// fixed byte from the table, the errorCode byte, four bytes taken from the converted
        /// address and two from the converted length.
        /// </summary>
        internal static SerialChannel CreateFrame(uint address, ushort length, ErrorCode2 errorCode)
        {
            // The table entry only feeds the bool flag of ToBytes (nonzero means true), so
            // changing that entry changes how address is split into bytes without touching this
            // code.
            byte[] addressBytes = ByteUtilities.ToBytes(address, ConstantTable.GetValue(47860) != 0);
            byte[] lengthBytes = ByteUtilities.ToBytes(length, ConstantTable.GetValue(47864) != 0);
            // The header length is a table value, and every slot index below is also a table
            // value. Each index must fall inside this array or the store throws
            // IndexOutOfRangeException.
            byte[] header = ByteArrayFactory.Create(ConstantTable.GetValue(47868));
            // Casting to byte keeps only the low 8 bits of the table value.
            header[ConstantTable.GetValue(47872)] = (byte)ConstantTable.GetValue(47876);
            // The enum is cast to byte, so only the low 8 bits of its underlying value reach the
            // frame.
            header[ConstantTable.GetValue(47880)] = (byte)errorCode;
            // The next four stores pick addressBytes entries by table index. An index past the end
            // of what ToBytes returned throws, and any address byte not picked is left out of the
            // frame.
            header[ConstantTable.GetValue(47884)] = addressBytes[ConstantTable.GetValue(47888)];
            header[ConstantTable.GetValue(47892)] = addressBytes[ConstantTable.GetValue(47896)];
            header[ConstantTable.GetValue(47900)] = addressBytes[ConstantTable.GetValue(47904)];
            header[ConstantTable.GetValue(47908)] = addressBytes[ConstantTable.GetValue(47912)];
            // Only two lengthBytes entries are copied. For example, length 300 is split by ToBytes
            // and the two chosen entries are placed in the header; the frame carries no other
            // length field.
            header[ConstantTable.GetValue(47916)] = lengthBytes[ConstantTable.GetValue(47920)];
            header[ConstantTable.GetValue(47924)] = lengthBytes[ConstantTable.GetValue(47928)];
            // The check bytes are computed only after every header slot has been filled. Computing
            // them earlier would leave a check value that does not match the bytes sent.
            byte[] check = ByteUtilities.ComputeCheckBytes(header);
            // The channel's constructor argument is a fixed table value here, not derived from the
            // frame length as in the payload builders.
            SerialChannel channel = new SerialChannel((uint)ConstantTable.GetValue(47932));
            // Frame is header followed by check bytes. Each call makes a new header and a new
            // channel, so callers do not share frame arrays between calls.
            channel.Frame = ByteUtilities.ConcatBytes(header, check);
            return channel;
        }

        /// <summary>
        /// Makes a header-only frame that sets just two slots: a fixed table byte and the caller's
        /// value, which defaults to 0. Any slot not written keeps whatever ByteArrayFactory.Create
        /// put there, and those bytes are still covered by the check.
        /// </summary>
        internal static SerialChannel CreateDefaultFrame(byte value = 0)
        {
            byte[] header = ByteArrayFactory.Create(ConstantTable.GetValue(48180));
            header[ConstantTable.GetValue(48184)] = (byte)ConstantTable.GetValue(48188);
            // The value byte is written before the check bytes are computed, so different values
            // give different check bytes. For example, value 0 and value 1 give frames that differ
            // in at least this slot.
            header[ConstantTable.GetValue(48192)] = value;
            byte[] check = ByteUtilities.ComputeCheckBytes(header);
            byte[] frame = ByteUtilities.ConcatBytes(header, check);
            // As in CreateFrame, the size argument is a fixed table value that does not depend on
            // the frame content.
            SerialChannel channel = new SerialChannel((uint)ConstantTable.GetValue(48196));
            channel.Frame = frame;
            return channel;
        }

        /// <summary>
        /// This is the pattern shared by all eleven address-and-payload builders. It makes a header
        /// with two fixed bytes, four address bytes and two payload-length bytes, then appends the
        /// payload and adds check bytes over header plus payload. The builders differ only in which
        /// table keys they read.
        /// </summary>
        internal static SerialChannel CreateRequestFrame(byte[] address, byte[] payload)
        {
            // The (ushort) cast keeps only the low 16 bits in an unchecked context. A 70,000-byte
            // payload would therefore be recorded as 4,464 while still being appended in full.
            byte[] lengthBytes = ByteUtilities.ToBytes((ushort)ArrayHelper.GetLength(payload), ConstantTable.GetValue(48336) != 0);
            byte[] header = ByteArrayFactory.Create(ConstantTable.GetValue(48340));
            header[ConstantTable.GetValue(48344)] = (byte)ConstantTable.GetValue(48348);
            header[ConstantTable.GetValue(48352)] = (byte)ConstantTable.GetValue(48356);
            // The four address entries are chosen by table index, so address must hold at least as
            // many bytes as the highest index plus one. If it is shorter, the store throws before
            // any frame is built.
            header[ConstantTable.GetValue(48360)] = address[ConstantTable.GetValue(48364)];
            header[ConstantTable.GetValue(48368)] = address[ConstantTable.GetValue(48372)];
            header[ConstantTable.GetValue(48376)] = address[ConstantTable.GetValue(48380)];
            header[ConstantTable.GetValue(48384)] = address[ConstantTable.GetValue(48388)];
            // These two header slots take two of the length bytes, so a receiver can tell where
            // the payload ends and the check bytes begin.
            header[ConstantTable.GetValue(48392)] = lengthBytes[ConstantTable.GetValue(48396)];
            header[ConstantTable.GetValue(48400)] = lengthBytes[ConstantTable.GetValue(48404)];
            // The payload follows the header unchanged, so an empty payload gives a body equal to
            // the header.
            byte[] body = ByteUtilities.ConcatBytes(header, payload);
            // The check covers the whole body, payload included, unlike CreateFrame, where it
            // covers only the header.
            byte[] check = ByteUtilities.ComputeCheckBytes(body);
            // The size is the body length plus a table value. For example, a 10-byte header with a
            // 1-byte payload gives 11 plus that value. Convert.ToUInt32 throws OverflowException
            // on a negative or too-large sum rather than wrapping.
            SerialChannel channel = new SerialChannel(Convert.ToUInt32(ArrayHelper.GetLength(body) + ConstantTable.GetValue(48408)));
            // The frame sent is body followed by check bytes, in that order.
            channel.Frame = ByteUtilities.ConcatBytes(body, check);
            return channel;
        }

        /// <summary>
        /// Same steps as CreateRequestFrame, but every layout value comes from its own set of table
        /// keys. The fixed bytes, slot positions, flag and added size may therefore differ from the
        /// request builder's, even though the code is alike.
        /// </summary>
        internal static SerialChannel CreateReplyFrame(byte[] address, byte[] payload)
        {
            byte[] lengthBytes = ByteUtilities.ToBytes((ushort)ArrayHelper.GetLength(payload), ConstantTable.GetValue(48412) != 0);
            byte[] header = ByteArrayFactory.Create(ConstantTable.GetValue(48416));
            header[ConstantTable.GetValue(48420)] = (byte)ConstantTable.GetValue(48424);
            header[ConstantTable.GetValue(48428)] = (byte)ConstantTable.GetValue(48432);
            header[ConstantTable.GetValue(48436)] = address[ConstantTable.GetValue(48440)];
            header[ConstantTable.GetValue(48444)] = address[ConstantTable.GetValue(48448)];
            header[ConstantTable.GetValue(48452)] = address[ConstantTable.GetValue(48456)];
            header[ConstantTable.GetValue(48460)] = address[ConstantTable.GetValue(48464)];
            header[ConstantTable.GetValue(48468)] = lengthBytes[ConstantTable.GetValue(48472)];
            header[ConstantTable.GetValue(48476)] = lengthBytes[ConstantTable.GetValue(48480)];
            byte[] body = ByteUtilities.ConcatBytes(header, payload);
            byte[] check = ByteUtilities.ComputeCheckBytes(body);
            SerialChannel channel = new SerialChannel(Convert.ToUInt32(ArrayHelper.GetLength(body) + ConstantTable.GetValue(48484)));
            channel.Frame = ByteUtilities.ConcatBytes(body, check);
            return channel;
        }

        /// <summary>
        /// Same construction as CreateRequestFrame, reading its own table keys. Editing an entry in
        /// this block affects only frames made here and through any member that forwards to this
        /// method.
        /// </summary>
        internal static SerialChannel CreateAckFrame(byte[] address, byte[] payload)
        {
            byte[] lengthBytes = ByteUtilities.ToBytes((ushort)ArrayHelper.GetLength(payload), ConstantTable.GetValue(48488) != 0);
            byte[] header = ByteArrayFactory.Create(ConstantTable.GetValue(48492));
            header[ConstantTable.GetValue(48496)] = (byte)ConstantTable.GetValue(48500);
            header[ConstantTable.GetValue(48504)] = (byte)ConstantTable.GetValue(48508);
            header[ConstantTable.GetValue(48512)] = address[ConstantTable.GetValue(48516)];
            header[ConstantTable.GetValue(48520)] = address[ConstantTable.GetValue(48524)];
            header[ConstantTable.GetValue(48528)] = address[ConstantTable.GetValue(48532)];
            header[ConstantTable.GetValue(48536)] = address[ConstantTable.GetValue(48540)];
            header[ConstantTable.GetValue(48544)] = lengthBytes[ConstantTable.GetValue(48548)];
            header[ConstantTable.GetValue(48552)] = lengthBytes[ConstantTable.GetValue(48556)];
            byte[] body = ByteUtilities.ConcatBytes(header, payload);
            byte[] check = ByteUtilities.ComputeCheckBytes(body);
            SerialChannel channel = new SerialChannel(Convert.ToUInt32(ArrayHelper.GetLength(body) + ConstantTable.GetValue(48560)));
            channel.Frame = ByteUtilities.ConcatBytes(body, check);
            return channel;
        }

        /// <summary>
        /// Same header, payload and check steps as CreateRequestFrame, with its own table keys for
        /// every slot, fixed byte and size.
        /// </summary>
        internal static SerialChannel CreateNotifyFrame(byte[] address, byte[] payload)
        {
            byte[] lengthBytes = ByteUtilities.ToBytes((ushort)ArrayHelper.GetLength(payload), ConstantTable.GetValue(48604) != 0);
            byte[] header = ByteArrayFactory.Create(ConstantTable.GetValue(48608));
            header[ConstantTable.GetValue(48612)] = (byte)ConstantTable.GetValue(48616);
            header[ConstantTable.GetValue(48620)] = (byte)ConstantTable.GetValue(48624);
            header[ConstantTable.GetValue(48628)] = address[ConstantTable.GetValue(48632)];
            header[ConstantTable.GetValue(48636)] = address[ConstantTable.GetValue(48640)];
            header[ConstantTable.GetValue(48644)] = address[ConstantTable.GetValue(48648)];
            header[ConstantTable.GetValue(48652)] = address[ConstantTable.GetValue(48656)];
            header[ConstantTable.GetValue(48660)] = lengthBytes[ConstantTable.GetValue(48664)];
            header[ConstantTable.GetValue(48668)] = lengthBytes[ConstantTable.GetValue(48672)];
            byte[] body = ByteUtilities.ConcatBytes(header, payload);
            byte[] check = ByteUtilities.ComputeCheckBytes(body);
            SerialChannel channel = new SerialChannel(Convert.ToUInt32(ArrayHelper.GetLength(body) + ConstantTable.GetValue(48676)));
            channel.Frame = ByteUtilities.ConcatBytes(body, check);
            return channel;
        }

        /// <summary>
        /// Same construction as CreateRequestFrame. CreateBaudRateFrame and its two forwarders
        /// reach this method with a four-byte address and a one-byte payload.
        /// </summary>
        internal static SerialChannel CreatePingFrame(byte[] address, byte[] payload)
        {
            byte[] lengthBytes = ByteUtilities.ToBytes((ushort)ArrayHelper.GetLength(payload), ConstantTable.GetValue(48768) != 0);
            byte[] header = ByteArrayFactory.Create(ConstantTable.GetValue(48772));
            header[ConstantTable.GetValue(48776)] = (byte)ConstantTable.GetValue(48780);
            header[ConstantTable.GetValue(48784)] = (byte)ConstantTable.GetValue(48788);
            header[ConstantTable.GetValue(48792)] = address[ConstantTable.GetValue(48796)];
            header[ConstantTable.GetValue(48800)] = address[ConstantTable.GetValue(48804)];
            header[ConstantTable.GetValue(48808)] = address[ConstantTable.GetValue(48812)];
            header[ConstantTable.GetValue(48816)] = address[ConstantTable.GetValue(48820)];
            header[ConstantTable.GetValue(48824)] = lengthBytes[ConstantTable.GetValue(48828)];
            header[ConstantTable.GetValue(48832)] = lengthBytes[ConstantTable.GetValue(48836)];
            byte[] body = ByteUtilities.ConcatBytes(header, payload);
            byte[] check = ByteUtilities.ComputeCheckBytes(body);
            SerialChannel channel = new SerialChannel(Convert.ToUInt32(ArrayHelper.GetLength(body) + ConstantTable.GetValue(48840)));
            channel.Frame = ByteUtilities.ConcatBytes(body, check);
            return channel;
        }

        /// <summary>
        /// Same construction as CreateRequestFrame, driven by its own block of table keys.
        /// </summary>
        internal static SerialChannel CreatePongFrame(byte[] address, byte[] payload)
        {
            byte[] lengthBytes = ByteUtilities.ToBytes((ushort)ArrayHelper.GetLength(payload), ConstantTable.GetValue(48844) != 0);
            byte[] header = ByteArrayFactory.Create(ConstantTable.GetValue(48848));
            header[ConstantTable.GetValue(48852)] = (byte)ConstantTable.GetValue(48856);
            header[ConstantTable.GetValue(48860)] = (byte)ConstantTable.GetValue(48864);
            header[ConstantTable.GetValue(48868)] = address[ConstantTable.GetValue(48872)];
            header[ConstantTable.GetValue(48876)] = address[ConstantTable.GetValue(48880)];
            header[ConstantTable.GetValue(48884)] = address[ConstantTable.GetValue(48888)];
            header[ConstantTable.GetValue(48892)] = address[ConstantTable.GetValue(48896)];
            header[ConstantTable.GetValue(48900)] = lengthBytes[ConstantTable.GetValue(48904)];
            header[ConstantTable.GetValue(48908)] = lengthBytes[ConstantTable.GetValue(48912)];
            byte[] body = ByteUtilities.ConcatBytes(header, payload);
            byte[] check = ByteUtilities.ComputeCheckBytes(body);
            SerialChannel channel = new SerialChannel(Convert.ToUInt32(ArrayHelper.GetLength(body) + ConstantTable.GetValue(48916)));
            channel.Frame = ByteUtilities.ConcatBytes(body, check);
            return channel;
        }

        /// <summary>
        /// Same construction as CreateRequestFrame. The payload is appended after the header and is
        /// covered by the check bytes like any other payload.
        /// </summary>
        internal static SerialChannel CreateLoginFrame(byte[] address, byte[] payload)
        {
            byte[] lengthBytes = ByteUtilities.ToBytes((ushort)ArrayHelper.GetLength(payload), ConstantTable.GetValue(48920) != 0);
            byte[] header = ByteArrayFactory.Create(ConstantTable.GetValue(48924));
            header[ConstantTable.GetValue(48928)] = (byte)ConstantTable.GetValue(48932);
            header[ConstantTable.GetValue(48936)] = (byte)ConstantTable.GetValue(48940);
            header[ConstantTable.GetValue(48944)] = address[ConstantTable.GetValue(48948)];
            header[ConstantTable.GetValue(48952)] = address[ConstantTable.GetValue(48956)];
            header[ConstantTable.GetValue(48960)] = address[ConstantTable.GetValue(48964)];
            header[ConstantTable.GetValue(48968)] = address[ConstantTable.GetValue(48972)];
            header[ConstantTable.GetValue(48976)] = lengthBytes[ConstantTable.GetValue(48980)];
            header[ConstantTable.GetValue(48984)] = lengthBytes[ConstantTable.GetValue(48988)];
            byte[] body = ByteUtilities.ConcatBytes(header, payload);
            byte[] check = ByteUtilities.ComputeCheckBytes(body);
            SerialChannel channel = new SerialChannel(Convert.ToUInt32(ArrayHelper.GetLength(body) + ConstantTable.GetValue(48992)));
            channel.Frame = ByteUtilities.ConcatBytes(body, check);
            return channel;
        }

        /// <summary>
        /// Same construction as CreateRequestFrame, using its own table keys for the header layout
        /// and the added channel size.
        /// </summary>
        internal static SerialChannel CreateLogoutFrame(byte[] address, byte[] payload)
        {
            byte[] lengthBytes = ByteUtilities.ToBytes((ushort)ArrayHelper.GetLength(payload), ConstantTable.GetValue(48996) != 0);
            byte[] header = ByteArrayFactory.Create(ConstantTable.GetValue(49000));
            header[ConstantTable.GetValue(49004)] = (byte)ConstantTable.GetValue(49008);
            header[ConstantTable.GetValue(49012)] = (byte)ConstantTable.GetValue(49016);
            header[ConstantTable.GetValue(49020)] = address[ConstantTable.GetValue(49024)];
            header[ConstantTable.GetValue(49028)] = address[ConstantTable.GetValue(49032)];
            header[ConstantTable.GetValue(49036)] = address[ConstantTable.GetValue(49040)];
            header[ConstantTable.GetValue(49044)] = address[ConstantTable.GetValue(49048)];
            header[ConstantTable.GetValue(49052)] = lengthBytes[ConstantTable.GetValue(49056)];
            header[ConstantTable.GetValue(49060)] = lengthBytes[ConstantTable.GetValue(49064)];
            byte[] body = ByteUtilities.ConcatBytes(header, payload);
            byte[] check = ByteUtilities.ComputeCheckBytes(body);
            SerialChannel channel = new SerialChannel(Convert.ToUInt32(ArrayHelper.GetLength(body) + ConstantTable.GetValue(49068)));
            channel.Frame = ByteUtilities.ConcatBytes(body, check);
            return channel;
        }

        /// <summary>
        /// Same construction as CreateRequestFrame. The four write forwarders below all land here,
        /// so editing its table entries changes every one of those frames.
        /// </summary>
        internal static SerialChannel CreateDataFrame(byte[] address, byte[] payload)
        {
            byte[] lengthBytes = ByteUtilities.ToBytes((ushort)ArrayHelper.GetLength(payload), ConstantTable.GetValue(49072) != 0);
            byte[] header = ByteArrayFactory.Create(ConstantTable.GetValue(49076));
            header[ConstantTable.GetValue(49080)] = (byte)ConstantTable.GetValue(49084);
            header[ConstantTable.GetValue(49088)] = (byte)ConstantTable.GetValue(49092);
            header[ConstantTable.GetValue(49096)] = address[ConstantTable.GetValue(49100)];
            header[ConstantTable.GetValue(49104)] = address[ConstantTable.GetValue(49108)];
            header[ConstantTable.GetValue(49112)] = address[ConstantTable.GetValue(49116)];
            header[ConstantTable.GetValue(49120)] = address[ConstantTable.GetValue(49124)];
            header[ConstantTable.GetValue(49128)] = lengthBytes[ConstantTable.GetValue(49132)];
            header[ConstantTable.GetValue(49136)] = lengthBytes[ConstantTable.GetValue(49140)];
            byte[] body = ByteUtilities.ConcatBytes(header, payload);
            byte[] check = ByteUtilities.ComputeCheckBytes(body);
            SerialChannel channel = new SerialChannel(Convert.ToUInt32(ArrayHelper.GetLength(body) + ConstantTable.GetValue(49144)));
            channel.Frame = ByteUtilities.ConcatBytes(body, check);
            return channel;
        }

        /// <summary>
        /// Same construction as CreateRequestFrame. CreateRegisterWriteFrame and CreateVerifyFrame
        /// call it with an address made from a register number.
        /// </summary>
        internal static SerialChannel CreateStatusFrame(byte[] address, byte[] payload)
        {
            byte[] lengthBytes = ByteUtilities.ToBytes((ushort)ArrayHelper.GetLength(payload), ConstantTable.GetValue(49340) != 0);
            byte[] header = ByteArrayFactory.Create(ConstantTable.GetValue(49344));
            header[ConstantTable.GetValue(49348)] = (byte)ConstantTable.GetValue(49352);
            header[ConstantTable.GetValue(49356)] = (byte)ConstantTable.GetValue(49360);
            header[ConstantTable.GetValue(49364)] = address[ConstantTable.GetValue(49368)];
            header[ConstantTable.GetValue(49372)] = address[ConstantTable.GetValue(49376)];
            header[ConstantTable.GetValue(49380)] = address[ConstantTable.GetValue(49384)];
            header[ConstantTable.GetValue(49388)] = address[ConstantTable.GetValue(49392)];
            header[ConstantTable.GetValue(49396)] = lengthBytes[ConstantTable.GetValue(49400)];
            header[ConstantTable.GetValue(49404)] = lengthBytes[ConstantTable.GetValue(49408)];
            byte[] body = ByteUtilities.ConcatBytes(header, payload);
            byte[] check = ByteUtilities.ComputeCheckBytes(body);
            SerialChannel channel = new SerialChannel(Convert.ToUInt32(ArrayHelper.GetLength(body) + ConstantTable.GetValue(49412)));
            channel.Frame = ByteUtilities.ConcatBytes(body, check);
            return channel;
        }

        /// <summary>
        /// Same construction as CreateRequestFrame. Both erase forwarders pass a two-byte payload
        /// built from a ushort.
        /// </summary>
        internal static SerialChannel CreateResetFrame(byte[] address, byte[] payload)
        {
            byte[] lengthBytes = ByteUtilities.ToBytes((ushort)ArrayHelper.GetLength(payload), ConstantTable.GetValue(49416) != 0);
            byte[] header = ByteArrayFactory.Create(ConstantTable.GetValue(49420));
            header[ConstantTable.GetValue(49424)] = (byte)ConstantTable.GetValue(49428);
            header[ConstantTable.GetValue(49432)] = (byte)ConstantTable.GetValue(49436);
            header[ConstantTable.GetValue(49440)] = address[ConstantTable.GetValue(49444)];
            header[ConstantTable.GetValue(49448)] = address[ConstantTable.GetValue(49452)];
            header[ConstantTable.GetValue(49456)] = address[ConstantTable.GetValue(49460)];
            header[ConstantTable.GetValue(49464)] = address[ConstantTable.GetValue(49468)];
            header[ConstantTable.GetValue(49472)] = lengthBytes[ConstantTable.GetValue(49476)];
            header[ConstantTable.GetValue(49480)] = lengthBytes[ConstantTable.GetValue(49484)];
            byte[] body = ByteUtilities.ConcatBytes(header, payload);
            byte[] check = ByteUtilities.ComputeCheckBytes(body);
            SerialChannel channel = new SerialChannel(Convert.ToUInt32(ArrayHelper.GetLength(body) + ConstantTable.GetValue(49488)));
            channel.Frame = ByteUtilities.ConcatBytes(body, check);
            return channel;
        }

        /// <summary>
        /// Same construction as CreateRequestFrame. CreateModeFrame is the only member here that
        /// calls it.
        /// </summary>
        internal static SerialChannel CreateSyncFrame(byte[] address, byte[] payload)
        {
            byte[] lengthBytes = ByteUtilities.ToBytes((ushort)ArrayHelper.GetLength(payload), ConstantTable.GetValue(49492) != 0);
            byte[] header = ByteArrayFactory.Create(ConstantTable.GetValue(49496));
            header[ConstantTable.GetValue(49500)] = (byte)ConstantTable.GetValue(49504);
            header[ConstantTable.GetValue(49508)] = (byte)ConstantTable.GetValue(49512);
            header[ConstantTable.GetValue(49516)] = address[ConstantTable.GetValue(49520)];
            header[ConstantTable.GetValue(49524)] = address[ConstantTable.GetValue(49528)];
            header[ConstantTable.GetValue(49532)] = address[ConstantTable.GetValue(49536)];
            header[ConstantTable.GetValue(49540)] = address[ConstantTable.GetValue(49544)];
            header[ConstantTable.GetValue(49548)] = lengthBytes[ConstantTable.GetValue(49552)];
            header[ConstantTable.GetValue(49556)] = lengthBytes[ConstantTable.GetValue(49560)];
            byte[] body = ByteUtilities.ConcatBytes(header, payload);
            byte[] check = ByteUtilities.ComputeCheckBytes(body);
            SerialChannel channel = new SerialChannel(Convert.ToUInt32(ArrayHelper.GetLength(body) + ConstantTable.GetValue(49564)));
            channel.Frame = ByteUtilities.ConcatBytes(body, check);
            return channel;
        }

        // The callers' names for the builders above. A frame's command bytes come from the table
        // entries of the builder it goes through, so each name keeps to one builder.
        internal static SerialChannel CreateWriteFrame(byte[] address, byte[] payload) => CreateDataFrame(address, payload);
        /// <summary>
        /// Gives the same frame as CreateWriteFrame for the same arguments, because both forward
        /// directly to CreateDataFrame.
        /// </summary>
        internal static SerialChannel CreateMemoryWriteFrame(byte[] address, byte[] payload) => CreateDataFrame(address, payload);
        internal static SerialChannel CreateBlockWriteFrame(byte[] address, byte[] payload) => CreateDataFrame(address, payload);
        internal static SerialChannel CreateConfigWriteFrame(byte[] address, byte[] payload) => CreateDataFrame(address, payload);
        /// <summary>
        /// The command and setup names both build request frames, so the two produce identical
        /// bytes for identical inputs.
        /// </summary>
        internal static SerialChannel CreateCommandFrame(byte[] address, byte[] payload) => CreateRequestFrame(address, payload);
        internal static SerialChannel CreateSetupFrame(byte[] address, byte[] payload) => CreateRequestFrame(address, payload);
        /// <summary>
        /// The parameter is named length, but it is passed through as the whole payload array, so
        /// its size sets the header's length field.
        /// </summary>
        internal static SerialChannel CreateQueryFrame(byte[] address, byte[] length) => CreateRequestFrame(address, length);
        /// <summary>
        /// Wraps the single length byte as a one-byte payload. For example, length 32 gives payload
        /// {32}, header length field 1, and a body of the header plus one byte.
        /// </summary>
        internal static SerialChannel CreateMemoryReadFrame(byte[] address, byte length) => CreateQueryFrame(address, new byte[] { length });
        /// <summary>
        /// Builds the same bytes as CreateMemoryReadFrame for the same arguments.
        /// </summary>
        internal static SerialChannel CreateExtendedReadFrame(byte[] address, byte length) => CreateQueryFrame(address, new byte[] { length });
        /// <summary>
        /// ToBytes with flag false turns the ushort into the payload, which is then put through
        /// CreateResetFrame. With that two-byte conversion the header length field would read 2
        /// whatever the value of length.
        /// </summary>
        internal static SerialChannel CreateEraseBlockFrame(byte[] address, ushort length) => CreateResetFrame(address, ByteUtilities.ToBytes(length, false));
        /// <summary>
        /// Produces exactly the same frame as CreateEraseBlockFrame for the same arguments.
        /// </summary>
        internal static SerialChannel CreateEraseBlock64KFrame(byte[] address, ushort length) => CreateResetFrame(address, ByteUtilities.ToBytes(length, false));
        /// <summary>
        /// The register byte widens to a uint address, so register 18 becomes address 18 and is
        /// split by CreateFrame's ToBytes call. The header then carries ErrorCode2.Standard.
        /// </summary>
        internal static SerialChannel CreateEraseTagFrame(byte register, ushort length) => CreateFrame(register, length, ErrorCode2.Standard);
        internal static SerialChannel CreateRegisterReadFrame(byte register, ushort length) => CreateFrame(register, length, ErrorCode2.Standard);
        /// <summary>
        /// The only forwarder that lets the caller choose the ErrorCode2 byte written into the
        /// header.
        /// </summary>
        internal static SerialChannel CreateTypedReadFrame(uint address, ushort length, ErrorCode2 kind) => CreateFrame(address, length, kind);
        /// <summary>
        /// This overload is chosen when the third argument is a bool. It builds the same frame as
        /// calling CreateFrame with ErrorCode2.Standard.
        /// </summary>
        internal static SerialChannel CreateFrame(uint address, ushort length, bool extended) => CreateFrame(address, length, ErrorCode2.Standard);
        /// <summary>
        /// The register is widened to uint and split by ToBytes with flag false to form the address
        /// array. CreateStatusFrame then reads four entries from it by table index.
        /// </summary>
        internal static SerialChannel CreateRegisterWriteFrame(byte register, byte[] payload) => CreateStatusFrame(ByteUtilities.ToBytes((uint)register, false), payload);
        /// <summary>
        /// The payload is always two bytes: value, then 1 or 0 from enable. For example, value 7
        /// with enable true gives payload {7, 1} and a length field of 2.
        /// </summary>
        internal static SerialChannel CreateVerifyFrame(byte register, byte value, bool enable) => CreateStatusFrame(ByteUtilities.ToBytes((uint)register, false), new byte[] { value, (byte)(enable ? 1 : 0) });
        /// <summary>
        /// The mode byte becomes CreateDefaultFrame's value slot, so frames differ only in that
        /// slot and in the check bytes.
        /// </summary>
        internal static SerialChannel CreateReadPacket(byte mode) => CreateDefaultFrame(mode);
        internal static SerialChannel CreateLegacyReadFrame(byte mode) => CreateDefaultFrame(mode);
        /// <summary>
        /// The delay byte lands in the same slot that the mode forwarders use. The frame records
        /// nothing about which method built it.
        /// </summary>
        internal static SerialChannel CreateWakeFrame(byte delay) => CreateDefaultFrame(delay);
        /// <summary>
        /// Uses the default value 0, so this frame equals CreateReadPacket(0).
        /// </summary>
        internal static SerialChannel CreateChipInfoFrame() => CreateDefaultFrame();
        /// <summary>
        /// The LED_MODE enum is cast to byte, so only its low 8 bits reach the frame, and the three
        /// LED_MODE forwarders give identical frames for the same mode.
        /// </summary>
        internal static SerialChannel CreateInfoFrame(DraveFen.SDK.DraveFenIO.LED_MODE mode) => CreateDefaultFrame((byte)mode);
        internal static SerialChannel CreateInterfaceInfoPacket(DraveFen.SDK.DraveFenIO.LED_MODE mode) => CreateDefaultFrame((byte)mode);
        internal static SerialChannel CreateStatusPacket(DraveFen.SDK.DraveFenIO.LED_MODE mode) => CreateDefaultFrame((byte)mode);
        /// <summary>
        /// The mode fills address entry 0 and the other three entries are 0. Which header slots
        /// receive them depends on the table indexes. busy becomes a one-byte payload of 1 or 0.
        /// </summary>
        internal static SerialChannel CreateModeFrame(byte mode, bool busy) => CreateSyncFrame(new byte[] { mode, 0, 0, 0 }, new byte[] { (byte)(busy ? 1 : 0) });
        /// <summary>
        /// baudCode fills address entry 0 of a four-byte array, padded with zeros. seconds becomes
        /// the single payload byte, so the length field records 1.
        /// </summary>
        internal static SerialChannel CreateBaudRateFrame(byte baudCode, byte seconds) => CreatePingFrame(new byte[] { baudCode, 0, 0, 0 }, new byte[] { seconds });
        /// <summary>
        /// Gives the same frame as CreateBaudRateFrame, which in turn calls CreatePingFrame.
        /// </summary>
        internal static SerialChannel CreateBaudRatePacket(byte baudCode, byte seconds) => CreateBaudRateFrame(baudCode, seconds);
        /// <summary>
        /// Produces the same bytes as CreateBaudRatePacket and CreateBaudRateFrame for equal
        /// arguments.
        /// </summary>
        internal static SerialChannel CreateSpeedPacket(byte baudCode, byte seconds) => CreateBaudRateFrame(baudCode, seconds);
    }
}
