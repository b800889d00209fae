/*
 * Pushes a language-specific resource embedded in the assembly to a device over its channel and
 * checks that it was accepted. The sequence is: announce with a one-byte write, send the payload,
 * read it back and compare, and optionally run a descriptor step. It then sends a start command
 * and polls the device status until it reports completion. Each step returns its error code at
 * once on failure, and any exception ends the sequence as ERROR_READING.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Threading;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
	internal partial class AlertConfigWriter : BranchInstruction
	{
		/// <summary>
		/// Always returns false to the base class; no instance state is consulted.
		/// </summary>
		protected override bool IsSynchronized()
		{
			return false;
		}

		/// <summary>
		/// Runs the complete send, verify and start exchange for one device and returns the first
		/// non-success code it meets, or SUCCESS. If no embedded resource matches the device's
		/// language, nothing is sent and SUCCESS is returned.
		/// </summary>
		internal ERROR_CODES VerifyActivation(TableInitializer session, DraveFenHandle LTHandle, ProductInfo deviceProductInfo)
		{
			ERROR_CODES returnValue = ERROR_CODES.SUCCESS;
			uint pdfLanguage = deviceProductInfo.PDFInfo.PDFLanguage;
			bool bFinished = false;
			short countRepeat = 0;
			var assembly = System.Reflection.Assembly.GetExecutingAssembly();
			try
			{
				// Find which PDF to use
				string[] resources = assembly.GetManifestResourceNames();
				string sPdfResourceDir = "GarreNex_RCP.LTIO302_";

				string sLanguage;
				// Maps the device's language setting to a two-letter suffix; any value not listed
				// falls through to "US". For example, LANGUAGE_FR gives the resource prefix
				// followed by "FR".
				switch (pdfLanguage)
				{
					case SW_CONSTANTS.PDF_LANGUAGE.LANGUAGE_US:
					default: sLanguage = "US";
						break;
					case SW_CONSTANTS.PDF_LANGUAGE.LANGUAGE_UK: sLanguage = "UK";
						break;
					case SW_CONSTANTS.PDF_LANGUAGE.LANGUAGE_FR: sLanguage = "FR";
						break;
					case SW_CONSTANTS.PDF_LANGUAGE.LANGUAGE_DE: sLanguage = "DE";
						break;
					case SW_CONSTANTS.PDF_LANGUAGE.LANGUAGE_ES: sLanguage = "ES";
						break;
				}

				string sPDFfile = string.Concat(sPdfResourceDir, sLanguage);

				using (var rcpFile = Assembly.GetExecutingAssembly().GetManifestResourceStream(sPDFfile))
				{
					// A null stream means the assembly has no resource by that name, so every
					// device step below is skipped.
					if (rcpFile != null)
					{
						byte[] rcpBytes = new byte[rcpFile.Length];
						// The buffer is sized from the stream length and filled by a single Read
						// call.
						int npos = rcpFile.Read(rcpBytes, 0, rcpBytes.Length);
						List<byte> PDFDataAll = new List<byte>();
						// A single 0x52 byte is written to an address taken from session.Values
						// before the payload itself is sent.
						PDFDataAll.Add(0x52);
						returnValue = LTHandle.Channel.WriteData(session.Values[ConstantTable.GetInt32(29584)], PDFDataAll, (RecordKind)ConstantTable.GetInt32(29588), (ushort)ConstantTable.GetInt32(29592));
						if (returnValue != ERROR_CODES.SUCCESS)
						{
							return returnValue;
						}

						// send the PDF
						uint iOutAddr = 0;
						List<byte> PDFData = new List<byte>(rcpBytes);
						returnValue = LTHandle.Channel.WriteData(iOutAddr, PDFData, (RecordKind)ConstantTable.GetInt32(29600), (ushort)ConstantTable.GetInt32(29604));
						if (returnValue != ERROR_CODES.SUCCESS)
						{
							return returnValue;
						}

						// check for PDF sent
						uint iRlen = (uint)rcpBytes.Length;
						int nbBytesRead = rcpBytes.Length;
						List<byte> byteValue1 = new List<byte>(rcpBytes.Length);
						// The readback length equals the payload length, so each sent byte has a
						// counterpart to compare against.
						byteValue1 = LTHandle.Channel.ReadData(iOutAddr, iRlen, (StepCode)ConstantTable.GetInt32(29608), (byte)ConstantTable.GetInt32(29612), (ushort)ConstantTable.GetInt32(29616));

						if (returnValue != ERROR_CODES.SUCCESS)
						{
							return returnValue;
						}

						bool bChecksumOk = true;
						// Every byte is compared, and any mismatch clears the flag. A reply
						// shorter than the payload makes the list indexer throw, which is handled
						// by the catch below.
						for (int i = 0; (i < nbBytesRead); i += 1)
						{
							if (PDFData[i] != byteValue1[i])
							{
								bChecksumOk = false;
							}
						}

						if (!bChecksumOk)
						{
							returnValue = ERROR_CODES.VERIFYING_DATA;
							return returnValue;
						}

						// The descriptor step runs only when the language value equals one
						// particular table constant; for all other languages the code goes
						// straight to the start command.
						if ((int)pdfLanguage == ConstantTable.GetInt32(29640))
						{
							using (var descriptorFile = Assembly.GetExecutingAssembly().GetManifestResourceStream(StringTable.GetString(4387)))
							{
								if (descriptorFile != null)
								{
									byte[] descriptorBytes = new byte[descriptorFile.Length];
									int nDescriptorRead = descriptorFile.Read(descriptorBytes, ConstantTable.GetInt32(29644), descriptorBytes.Length);
									List<byte> descriptorData = new List<byte>(descriptorBytes);
									byte expectedStatus = (byte)ConstantTable.GetInt32(29648);

									// Chooses between two nine-byte command lists. The first byte
									// of either list becomes expectedStatus, which the poll loop
									// then waits to see at the status position.
									if (SupportsExtendedTiming())
									{
										byte timingByte = (byte)ConstantTable.GetInt32(29652);
										expectedStatus = (byte)ConstantTable.GetInt32(29656);
										List<byte> byteValue = new List<byte>()
										{
											expectedStatus,
											(byte)ConstantTable.GetInt32(29660),
											(byte)ConstantTable.GetInt32(29664),
											(byte)ConstantTable.GetInt32(29668),
											(byte)ConstantTable.GetInt32(29672),
											timingByte,
											(byte)ConstantTable.GetInt32(29676),
											(byte)ConstantTable.GetInt32(29680),
											(byte)ConstantTable.GetInt32(29684)
										};

										returnValue = LTHandle.Channel.WriteData(session.Values[ConstantTable.GetInt32(29688)], byteValue, (RecordKind)ConstantTable.GetInt32(29692), (ushort)ConstantTable.GetInt32(29696));
										if (returnValue != ERROR_CODES.SUCCESS)
										{
											return returnValue;
										}
									}
									else
									{
										expectedStatus = (byte)ConstantTable.GetInt32(29700);
										List<byte> byteValue2 = new List<byte>()
										{
											expectedStatus,
											(byte)ConstantTable.GetInt32(29704),
											(byte)ConstantTable.GetInt32(29708),
											(byte)ConstantTable.GetInt32(29712),
											(byte)ConstantTable.GetInt32(29716),
											(byte)ConstantTable.GetInt32(29720),
											(byte)ConstantTable.GetInt32(29724),
											(byte)ConstantTable.GetInt32(29728),
											(byte)ConstantTable.GetInt32(29732)
										};

										returnValue = LTHandle.Channel.WriteData(session.Values[ConstantTable.GetInt32(29736)], byteValue2, (RecordKind)ConstantTable.GetInt32(29740), (ushort)ConstantTable.GetInt32(29744));
										if (returnValue != ERROR_CODES.SUCCESS)
										{
											return returnValue;
										}
									}

									// read status
									bFinished = false;
									countRepeat = 0x00;
									// Sleeps 100 ms before each read. The loop stops when the
									// expected status appears or when the counter, advanced by a
									// table-defined step, reaches 300.
									while (!bFinished && (countRepeat < 0x12C))
									{
										Thread.Sleep(0x64);

										List<byte> byteStatus = LTHandle.Channel.ReadData(session.Values[ConstantTable.GetInt32(29760)], (uint)ConstantTable.GetInt32(29764), (StepCode)ConstantTable.GetInt32(29768), (byte)ConstantTable.GetInt32(29772), (ushort)ConstantTable.GetInt32(29776));
										if (returnValue != ERROR_CODES.SUCCESS)
										{
											return returnValue;
										}

										// Completion is recognised only when the byte at one table
										// index matches expectedStatus. Once it does, a nonzero
										// byte at a second index ends the method with a
										// table-defined error code.
										if (byteStatus[ConstantTable.GetInt32(29780)] == expectedStatus)
										{
											bFinished = true;
											if (byteStatus[ConstantTable.GetInt32(29788)] != 0)
											{
												returnValue = (ERROR_CODES)ConstantTable.GetInt32(29792);
												return returnValue;
											}
										}

										countRepeat = (short)(countRepeat + ConstantTable.GetInt32(29796));
									} /*while*/

									// If the loop ran out of attempts without seeing the expected
									// status, the device is treated as refusing.
									if (!bFinished)
									{
										returnValue = ERROR_CODES.DEVICE_REFUSES;
										return returnValue;
									}

									if (SupportsExtendedTiming())
									{
										// With extended timing the descriptor goes to a fixed
										// table address.
										returnValue = LTHandle.Channel.WriteData((uint)ConstantTable.GetInt32(29804), descriptorData, (RecordKind)ConstantTable.GetInt32(29808), (ushort)ConstantTable.GetInt32(29812));
										if (returnValue != ERROR_CODES.SUCCESS)
										{
											return returnValue;
										}
									}
									else
									{
										// Otherwise the target address depends on capacity:
										// devices whose MaxReadings is at or below a table
										// threshold get one address, and larger devices get the
										// other.
										uint descriptorAddr = (uint)(deviceProductInfo.MaxReadings <= (uint)ConstantTable.GetInt32(29816) ? ConstantTable.GetInt32(29824) : ConstantTable.GetInt32(29820));
										returnValue = LTHandle.Channel.WriteData(descriptorAddr, descriptorData, (RecordKind)ConstantTable.GetInt32(29828), (ushort)ConstantTable.GetInt32(29832));
										if (returnValue != ERROR_CODES.SUCCESS)
										{
											return returnValue;
										}
									}
								}
							}
						}

						// A one-byte start command is sent after the payload, and after the
						// descriptor when that step ran.
						List<byte> startData = new List<byte>() { (byte)ConstantTable.GetInt32(29836) };
						returnValue = LTHandle.Channel.WriteData(session.Values[ConstantTable.GetInt32(29840)], startData, (RecordKind)ConstantTable.GetInt32(29844), (ushort)ConstantTable.GetInt32(29848));
						if (returnValue != ERROR_CODES.SUCCESS)
						{
							return returnValue;
						}

						// bFinished and countRepeat are reset here so the start-status loop
						// always polls, whatever the descriptor loop left in them.
						bFinished = false;
						countRepeat = 0x00;
						// Both the sleep length and the attempt limit for this loop come from the
						// table rather than from literals.
						while (!bFinished && (countRepeat < ConstantTable.GetInt32(29924)))
						{
							Thread.Sleep(ConstantTable.GetInt32(29852));

							List<byte> PDFStatusData = LTHandle.Channel.ReadData(session.Values[ConstantTable.GetInt32(29856)], (uint)ConstantTable.GetInt32(29860), (StepCode)ConstantTable.GetInt32(29864), (byte)ConstantTable.GetInt32(29868), (ushort)ConstantTable.GetInt32(29872));
							if (returnValue != ERROR_CODES.SUCCESS)
							{
								return returnValue;
							}

							// A reply is accepted as complete only when its status byte matches
							// the table value. In addition, the error byte must be zero, one
							// further byte must equal a table value, and three other bytes must
							// all be zero; any deviation returns DEVICE_REFUSES or a table-defined
							// code.
							if (PDFStatusData[ConstantTable.GetInt32(29876)] == ConstantTable.GetInt32(29880))
							{
								bFinished = true;
								if (PDFStatusData[ConstantTable.GetInt32(29888)] != 0)
								{
									returnValue = (ERROR_CODES)ConstantTable.GetInt32(29892);
									return returnValue;
								}

								if ((PDFStatusData[ConstantTable.GetInt32(29896)] != ConstantTable.GetInt32(29900))
								|| (PDFStatusData[ConstantTable.GetInt32(29904)] != 0)
								|| (PDFStatusData[ConstantTable.GetInt32(29908)] != 0)
								|| (PDFStatusData[ConstantTable.GetInt32(29912)] != 0))
								{
									returnValue = ERROR_CODES.DEVICE_REFUSES;
									return returnValue;
								}
							}

							countRepeat = (short)(countRepeat + ConstantTable.GetInt32(29920));
						} /*while*/

						if (!bFinished)
						{
							returnValue = ERROR_CODES.DEVICE_REFUSES;
							return returnValue;
						}
					}
				}
			}
			catch
			{
				// Any exception, including a reply too short for the indexes read above, replaces
				// the result with ERROR_READING. Codes returned earlier inside the try are
				// unaffected.
				returnValue = ERROR_CODES.ERROR_READING;
			} /*try*/

			// Reached after a successful start poll, after a skipped sequence, or after the catch.
			return returnValue;
		}

	}
}
