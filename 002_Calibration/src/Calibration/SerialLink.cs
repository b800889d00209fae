using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Ports;
using System.Management;
using System.Timers;

	namespace Calibration
	{
		internal sealed class SerialLink : PortDriver
		{
			internal SerialLink(string name, ushort portIndex = 0)
			{
				InitializeState();
				PortIndex = portIndex;
				PortName = name;
				ReplyDelay = 200;
				VoltsOK = true;
				serialPort = new SerialPort(PortName, 19200, Parity.None, 8, StopBits.One);
				serialPort.DtrEnable = false;
				serialPort.RtsEnable = false;
				serialPort.ReadTimeout = 200;
				serialPort.WriteTimeout = 200;
				serialPort.DiscardNull = true;
				serialPort.ReadBufferSize = 256;
			}
			protected internal string PortName
			{
				get { return portName; }
				set { portName = value; }
			}
			protected internal uint ReplyDelay
			{
				get { return replyDelay; }
				set { replyDelay = value; }
			}
			protected internal bool VoltsOK
			{
				get { return voltsOK; }
				set { voltsOK = value; }
			}
			internal override void SetEnabled(bool wakeUp = false)
			{
				try
				{
					ByteUtilities.AddIfAbsent(PortName);
					ushort attempts = 0;
					LastCommError = ReadingKind.USBIO_ERR_SUCCESS;
					// Calling this on a port that is already open reports Failed and changes
					// nothing, so callers must reset the port before enabling it again.
					if (!serialPort.IsOpen)
					{
						System.Threading.Thread.Sleep(200);
						serialPort.Open();
						// After 21 extra 50 ms checks the port is closed and disposed, so this
						// SerialLink cannot be reopened afterwards.
						while (!serialPort.IsOpen)
						{
							System.Threading.Thread.Sleep(50);
							
							attempts = Convert.ToUInt16(attempts + 1);
							if (attempts > 20)
							{
								serialPort.Close();
								serialPort.Dispose();
								LastCommError = ReadingKind.FAIL_OPEN_PORT;
								return;
							}
						}
						PortOpened = DateTime.Now;
					}
					else
					{
						LastCommError = ReadingKind.Failed;
						return;
					}
					// Pause after opening before anything is written.
					System.Threading.Thread.Sleep(200);
					attempts = 0;

					try
					{
						if (wakeUp)
						{
							// Wake-up sends two frames in turn; any reply containing "Waat" within
							// the polling window aborts with Failed and the port is left open.
							string[] commands = new string[] { String.Concat((char)2), String.Concat((char)20,(char)32,(char)16,(char)4,(char)3,(char)0,(char)0,(char)0,(char)0,(char)1,(char)21,(char)64,(char)7,(char)3,(char)18,(char)3,(char)3) };
							string reply = "";
							for (int index = 0; index < commands.Length; index++)
							{
								string command = commands[index];
								serialPort.Write(command + serialPort.NewLine);
								reply = "";
								int maxPolls = 5;
								int poll = 0;
								// Each frame gets five 200 ms polls, so about one second of
								// replies is gathered before the next frame; the reply text is
								// used only for the "Waat" check.
								while (poll < maxPolls)
								{
									System.Threading.Thread.Sleep(200);
									reply += serialPort.ReadExisting();
									if (reply.IndexOf("Waat") >= 0)
									{
										LastCommError = ReadingKind.Failed;
										return;
									}
									poll += 1;
								}
							}
							
						}
					}
					catch
					{
						LastCommError = ReadingKind.CommError;
						return;
					}
				}
				catch (System.AccessViolationException)
				{
					LastCommError = ReadingKind.CommError;
					serialPort.Dispose();
					return;
				}
				catch (Exception ex)
				{
					ErrorDetails = ex.ToString();
					LastCommError = ReadingKind.CommError;
					try
					{
						System.Threading.Thread.Sleep(100);
						if (serialPort.IsOpen)
						{
							serialPort.DiscardInBuffer();
							serialPort.DiscardOutBuffer();
							System.Threading.Thread.Sleep(100);
							serialPort.Close();
						}
						System.Threading.Thread.Sleep(100);
						serialPort.Dispose();
						return;
					}
					catch
					{
						return;
					}
				}
				return;
			}
			/// <summary>
			/// The port is checked twice with a pause between, and closed again if it still reports
			/// open after the first close.
			/// </summary>
			internal override void ResetPort()
			{
				ByteUtilities.RemovePath(PortName);
				if (serialPort.IsOpen)
				{
					serialPort.Close();
				}
				System.Threading.Thread.Sleep(50);
				if (serialPort.IsOpen)
				{
					serialPort.Close();
					System.Threading.Thread.Sleep(30);
				}
			}
			/// <summary>
			/// Disposes the port and leaves the field null; any later call that uses serialPort
			/// will then throw.
			/// </summary>
			internal override void ConnectPort()
			{
				serialPort.Dispose();
				serialPort = null;
			}
			/// <summary>
			/// Returns 1 on success and 0 on any failure, with the reason left in LastCommError.
			/// </summary>
			internal override int GetInterfaceInfo(DraveFen.SDK.DraveFenIO.InterfaceInfo info, ushort command = 2)
			{
				SerialChannel channel = PacketBuilder.CreateStatusPacket(LEDMode);
				try
				{
					if (!serialPort.IsOpen)
					{
						LastCommError = ReadingKind.ERROR_PORT_NOT_CONNECTED;
						return 0;
					}
					// Bring the port back to CurrentSpeed in case an automatic revert left it at
					// another rate.
					if (serialPort.BaudRate != CurrentSpeed)
					{
						serialPort.BaudRate = Convert.ToInt32(CurrentSpeed);
					}
					SendRequest(channel, command, 256, 10);
					if (LastCommError == ReadingKind.USBIO_ERR_SUCCESS)
					{
						responseBytes = channel.ReceiveBuffer;
						// The first reply byte must be 1; the second byte sets VoltsOK, where zero
						// means the battery voltage is not OK.
						if (channel.ReceiveBuffer[0] == 1)
						{
							VoltsOK = channel.ReceiveBuffer[1] != 0;
						}
						else
						{
							LastCommError = ReadingKind.Failed;
							channel.Dispose();
							return 0;
						}
						ParseInterfaceInfo(info, channel);
						channel.Dispose();
					}
					else
					{
						channel.Dispose();
						return 0;
					}
				}
				catch
				{
					LastCommError = ReadingKind.Failed;
					channel.Dispose();
					return 0;
				}
				return 1;
			}
			internal override void ProcessRawItem(DraveFen.SDK.DraveFenIO.RawItem item)
			{
				base.ProcessRawItem(item);
			}
			internal override byte[] ReadBytes(byte block = 0, ushort command = 2)
			{
				SerialChannel channel = PacketBuilder.CreateReadPacket(block);
				try
				{
					if (!serialPort.IsOpen)
					{
						LastCommError = ReadingKind.ERROR_PORT_NOT_CONNECTED;
						// On failure a zeroed 256-byte block is returned, so callers must check
						// LastCommError to tell it apart from real data.
						return new byte[256];
					}
					// Reads are sent with flag 32, where status requests use 10.
					SendRequest(channel, command, 256, Convert.ToByte(32));
					List<byte> result = new List<byte>(channel.ReceiveBuffer.Count);
					result.AddRange(channel.ReceiveBuffer);
					channel.Dispose();
					return result.ToArray();
				}
				catch
				{
					LastCommError = ReadingKind.Failed;
					channel.Dispose();
					return new byte[256];
				}
			}
			internal override bool IsReady()
			{
				return false;
			}
			internal override bool IsConnected()
			{
				if (!serialPort.IsOpen)
				{
					return false;
				}
				return true;
			}
			internal override System.Collections.Generic.List<byte> ExchangeFrame(SerialChannel channel, uint length, ushort command, byte flags = 0)
			{
				try
				{
					if (!serialPort.IsOpen)
					{
						LastCommError = ReadingKind.ERROR_PORT_NOT_CONNECTED;
						return channel.ReceiveBuffer;
					}
					SendRequest(channel, command, length, flags);
					return channel.ReceiveBuffer;
				}
				catch
				{
					LastCommError = ReadingKind.Failed;
					return channel.ReceiveBuffer;
				}
			}
			internal override bool CheckLink()
			{
				SerialChannel channel = PacketBuilder.CreateStatusPacket(LEDMode);
				try
				{
					if (serialPort.BaudRate != CurrentSpeed)
					{
						serialPort.BaudRate = Convert.ToInt32(CurrentSpeed);
						
					}
					// Only an exception counts as a lost link; a failure status stored in
					// LastCommError by SendCommand still returns true.
					SendRequest(channel, 3, 0, 4);
					channel.Dispose();
					return true;
				}
				catch
				{
					LastCommError = ReadingKind.CommError;
					channel.Dispose();
					return false;
				}
			}
			/// <summary>
			/// Clears the error state first so every result reflects only this transfer.
			/// </summary>
			internal override void SendRequest(SerialChannel channel, ushort command, uint responseLength = 0u, byte flags = 0)
			{
				LastCommError = ReadingKind.USBIO_ERR_SUCCESS;
				ErrorDetails = string.Empty;
				LastCommError = channel.Transfer(channel, command, DraveFen.SDK.DraveFenIO.INTERFACE_TYPE.SERIALRS232, responseLength, null, serialPort, "", flags);
			}
			internal override ReadingKind SetBaudRate(DraveFen.SDK.DraveFenIO.INTERFACE_SPEED speed, byte baudCode = 0, byte revertSeconds = 0)
			{
				if (baudCode == 0)
				{
					baudCode = GetBaudCode(speed);
				}
				SerialChannel channel = PacketBuilder.CreateSpeedPacket(baudCode, revertSeconds);
				try
				{
					SendRequest(channel, 226, 0, 0);
					List<byte> result = new List<byte>(channel.ReceiveBuffer.Count);
					result.AddRange(channel.ReceiveBuffer);
					channel.Dispose();
					// The port rate, then CurrentSpeed, change only after the reply starts 11, 0,
					// 32; on any other reply or a failed switch both keep the old rate.
					if (result[0] != 11 || result[1] != 0 || result[2] != 32)
					{
						return ReadingKind.Failed;
					}
					// Switch to the new rate only after the reply has been read at the old rate.
					serialPort.BaudRate = Convert.ToInt32(speed);
					PreviousSpeed = CurrentSpeed;
					CurrentSpeed = (int)speed;
					System.Threading.Thread.Sleep(200);
				}
				catch
				{
					channel.Dispose();
					return ReadingKind.Failed;
				}
				// A nonzero revertSeconds starts a one-shot timer that swaps back to
				// PreviousSpeed; for example 30 gives a 30 000 ms timer and ResetSpeed set 30 s
				// ahead.
				if (revertSeconds != 0)
				{
					ResetSpeed = DateTime.Now.AddMilliseconds(revertSeconds * 1000);
					// The timer object is kept only by its Elapsed subscription.
					System.Timers.Timer revertTimer = new System.Timers.Timer(revertSeconds * 1000);
					revertTimer.Elapsed += new ElapsedEventHandler(RestoreSpeed);
					revertTimer.AutoReset = false;
					revertTimer.Enabled = true;
				}
				else
				{
					ResetSpeed = DateTime.MinValue;
				}
				return ReadingKind.USBIO_ERR_SUCCESS;
			}
			/// <summary>
			/// Runs on a timer thread. It swaps CurrentSpeed and PreviousSpeed, so a second call
			/// would switch the rate forward again.
			/// </summary>
			internal void RestoreSpeed(object sender, EventArgs e)
			{
				int current = CurrentSpeed;
				int previous = PreviousSpeed;
				try
				{
					serialPort.BaudRate = Convert.ToInt32(previous);
					CurrentSpeed = previous;
					PreviousSpeed = current;
				}
				catch
				{
					LastCommError = ReadingKind.CommError;
				}
				System.Threading.Thread.Sleep(200);
			}
			protected override void Dispose2(bool disposing)
			{
				if (!Disposed)
				{
					if (disposing && serialPort != null)
					{
						serialPort.Dispose();
						serialPort = null;
					}
					Disposed = true;
				}
			}
			private string portName;
			private uint replyDelay;
			private bool voltsOK;
			protected internal System.IO.Ports.SerialPort serialPort;
		}
	}
