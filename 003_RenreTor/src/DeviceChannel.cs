// DeviceChannel, written from its calls in NorriLiaUSB: the transport to a logger over FTDI's D2XX wrapper (FTD2XX_NET),
// the device being named by its serial number (NorriLiaUSB.FilePath). A frame is a CommandOpcode and its data.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using FTD2XX_NET;

namespace DeviceLink
{
    internal class DeviceChannel
    {
        internal static byte[] Frame(CommandOpcode opcode, params byte[] data) => new[] { (byte)opcode }.Concat(data).ToArray();

        internal byte[] BuildPollFrame(bool identify) => Frame(identify ? CommandOpcode.Identify : CommandOpcode.Ping);

        internal byte[] BuildKeyFrame(byte[] key) => Frame(CommandOpcode.Unlock, key);

        internal byte[] BuildResetFrame() => Frame(CommandOpcode.Reboot);

        internal byte[] BuildCloseFrame() => Frame(CommandOpcode.Lock);

        internal byte[] ReadRecord(byte record, string path) => ContinueRead(Frame(CommandOpcode.Query, record), path);

        internal byte[] ReadFileBlock(string line, string path, bool verify) =>
            ContinueRead(Frame(verify ? CommandOpcode.VerifyImage : CommandOpcode.Flash, Encoding.ASCII.GetBytes(line)), path);

        // Sends the frame and gathers the reply until the device stays silent for 100 ms: null when the device
        // cannot be opened or written, no bytes when it does not answer.
        internal byte[] ContinueRead(byte[] frame, string path)
        {
            FTDI ftdi = new FTDI();
            if (ftdi.OpenBySerialNumber(path) != FTDI.FT_STATUS.FT_OK)
                return null;
            try
            {
                uint count = 0;
                if (ftdi.Purge(3U) != FTDI.FT_STATUS.FT_OK || ftdi.Write(frame, frame.Length, ref count) != FTDI.FT_STATUS.FT_OK)
                    return null;
                List<byte> reply = new List<byte>();
                for (int idle = 0; idle < 100; idle++)
                {
                    uint available = 0;
                    ftdi.GetRxBytesAvailable(ref available);
                    if (available == 0)
                    {
                        Thread.Sleep(1);
                        continue;
                    }
                    byte[] buffer = new byte[available];
                    ftdi.Read(buffer, available, ref count);
                    reply.AddRange(buffer.Take((int)count));
                    idle = 0;
                }
                return reply.ToArray();
            }
            finally
            {
                ftdi.Close();
            }
        }
    }
}
