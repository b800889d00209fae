/*
 * Splits a byte buffer into length-prefixed typed frames, looks up a frame's payload position by
 * type, and writes the frames back into a buffer. Each frame on the wire is a length byte, a type
 * byte, then length minus two payload bytes, and a zero length byte ends the sequence. ParseFrames
 * fills the list that TryLocateFrame and WriteFrames then walk in the same order. A small
 * connection holder keeps a socket with its receive and pending byte storage.
 */
using DraveFen.SDK.DraveFenIO;
using System;
using System.Collections.Generic;
using System.Management;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
namespace Calibration
{
	internal sealed class Frame
	{
		/// <summary>
		/// Counts the whole frame, including its own byte and the type byte, so the payload is
		/// Length minus 2.
		/// </summary>
		internal short Length;
		internal short TypeCode;
		internal List<byte> Payload;
		public Frame()
		{
			this.Length = 0;
			this.TypeCode = 0;
			this.Payload = new List<byte>();
		}
	}
	internal sealed class FrameList : List<Frame>
	{
		public int BytesWritten;
		public FrameList()
		{
			this.BytesWritten = 0;
		}
		/// <summary>
		/// Offset is measured from the first frame, not from the buffer, and is reset to 0 even
		/// when nothing matches; length is left unchanged on a miss.
		/// </summary>
		public bool TryLocateFrame(NetworkInfo.NETWORK_LKV_TYPE frameType, ref int offset, ref short length)
		{
			bool found = false;
			offset = 0;
			try
			{
				foreach (Frame frame in this)
				{
					if (frame.TypeCode == (short)frameType)
					{
						found = true;
						length = (short)(frame.Length - 2);
						// Skips the length and type bytes, e.g. frames of length 5 then 4 give
						// offset 7 and length 2 for the second one.
						offset += 2;
						break;
					}
					offset += frame.Length;
				}
			}
			catch (Exception ex)
			{
				ByteUtilities.AppendSessionLog(StringJoiner2.Join(ByteUtilities.GetDefaultString(), ex.ToString()));
				found = false;
			}
			return found;
		}
		/// <summary>
		/// Running past the buffer end throws and returns false, but frames added before that stay
		/// in the list.
		/// </summary>
		public bool ParseFrames(List<byte> buffer, int start)
		{
			bool result = true;
			try
			{
				bool done = false;
				int index = start;
				while (!done)
				{
					Frame frame = new Frame();
					frame.Length = buffer[index];
					if (frame.Length == 0)
					{
						done = true;
					}
					else
					{
						index += 1;
						frame.TypeCode = buffer[index];
						index += 1;
						for (int i = 0; i < frame.Length - 2; i += 1)
						{
							frame.Payload.Add(buffer[index + i]);
						}
						this.Add(frame);
						index += frame.Length - 2;
					}
				}
			}
			catch (Exception ex)
			{
				ByteUtilities.AppendSessionLog(StringJoiner2.Join(ByteUtilities.GetDefaultString(), ex.ToString()));
				result = false;
			}
			return result;
		}
		/// <summary>
		/// Overwrites existing positions through the indexer, so the buffer must already be long
		/// enough; no terminating zero byte is written.
		/// </summary>
		public bool WriteFrames(List<byte> buffer, int start)
		{
			bool result = true;
			try
			{
				int index = start;
				foreach (Frame frame in this)
				{
					buffer[index] = (byte)frame.Length;
					index += 1;
					buffer[index] = (byte)frame.TypeCode;
					index += 1;
					foreach (byte value in frame.Payload)
					{
						buffer[index] = value;
						index += 1;
					}
				}
				this.BytesWritten = index - start;
			}
			catch (Exception ex)
			{
				ByteUtilities.AppendSessionLog(StringJoiner2.Join(ByteUtilities.GetDefaultString(), ex.ToString()));
				result = false;
			}
			return result;
		}
	}
	internal sealed class ConnectionState
	{
		internal Socket ClientSocket;
		/// <summary>
		/// Static, so it is shared by every instance.
		/// </summary>
		internal static int ActiveCount;
		internal byte[] ReceiveBuffer = new byte[1024];
		internal List<byte> PendingBytes = new List<byte>();
	}
}
