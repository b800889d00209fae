/*
 * Finds new cradle interfaces and drops ones that have gone away, keeping Instance.Interfaces in
 * step with the ports that InterfacePresent reports. USB ports are scanned and unknown ones
 * connected. Unless called from the timer, serial ports are also scanned: new ones are connected,
 * their LEDs set and possibly a download thread started, and serial entries no longer listed are
 * closed and removed. Depending on StartupWindow.SelectedInterface, USB is then either scanned
 * again or every USB entry is closed and removed. The static flags currentlydetecting,
 * releasinginterfaces, firstscan and CloseDown are shared across calls.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using FTD2XX_NET;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
	internal sealed partial class InterfaceController
	{
		internal static void DetectCradles(bool Timer = false, bool Wizard = false)
		{
			// Once shutdown has begun, no scan runs and no ports are opened.
			if (CloseDown)
			{
				return;
			}
			// Stops a second call from starting a scan while one is under way; the flag is cleared
			// at the end, even after a caught exception.
			if (!currentlydetecting)
			{
				currentlydetecting = true;
				try
				{
					ERROR_CODES errorCode = ERROR_CODES.SUCCESS;
					List<PortInfo> allPorts = new List<PortInfo>();
					int portCount = 0;
					if (DriverPresent)
					{
						errorCode = InterfacePresent(allPorts, ref portCount, COMMPORT_TYPE.USB);
						if (ERROR_CODES.SUCCESS == errorCode)
						{
							// A port counts as known when its serial number equals an entry's
							// Header, so repeated scans never connect the same port twice.
							foreach (PortInfo usbPort in allPorts)
							{
								bool known = false;
								for (int i = 0; i < Instance.Interfaces.Count; i++)
								{
									if (usbPort.SerialNumber == Instance.Interfaces[i].Header)
									{
										known = true;
									}
								}
								if (!known)
								{
									ConnectPort(usbPort.SerialNumber, usbPort, 5);
								}
							}
						}
					}
					// Timer calls skip serial connection and removal and leave firstscan
					// unchanged.
					if (!Timer)
					{
						allPorts.Clear();
						portCount = 0;
						errorCode = InterfacePresent(allPorts, ref portCount, COMMPORT_TYPE.SERIAL);
						if (ERROR_CODES.SUCCESS == errorCode)
						{
							foreach (PortInfo serialPort in allPorts)
							{
								bool known = false;
								for (int j = 0; j < Instance.Interfaces.Count; j++)
								{
									if (serialPort.SerialNumber == Instance.Interfaces[j].Header)
									{
										known = true;
									}
								}
								if (!known)
								{
									ConnectPort(serialPort.SerialNumber, serialPort, 2);
									// Finds the entry ConnectPort just added, which is open but
									// not yet Connected; marking it Connected stops later scans
									// from setting it up again.
									for (int k = 0; k < Instance.Interfaces.Count; k++)
									{
										if (serialPort.SerialNumber == Instance.Interfaces[k].Header && !Instance.Interfaces[k].Connected && Instance.Interfaces[k].IsOpen)
										{
											errorCode = LedsOff(k, LED_MODE.BLINK_GREEN, false);
											// If the blink call succeeds but this is the first
											// scan or the port index is not 0, the LEDs go solid
											// green. If the volume or download check fails
											// instead, the blink setting is left in place.
											if (ERROR_CODES.SUCCESS == errorCode && !firstscan && Instance.Interfaces[k].Port.PortIndex == 0u)
											{
												if (Instance.GetVolume() && Instance.DownloadEnabled)
												{
													// An STA background thread runs the download without
													// holding up the scan or keeping the process alive
													// at exit.
													Thread thread = new Thread(new ParameterizedThreadStart(DownLoadCradle));
													thread.SetApartmentState(ApartmentState.STA);
													thread.IsBackground = true;
													thread.Start(Instance.Interfaces[k]);
												}
											}
											else if (ERROR_CODES.SUCCESS == errorCode)
											{
												LedsOff(k, LED_MODE.GREEN, false);
											}
											Instance.Interfaces[k].Connected = true;
										}
									}
								}
							}
							if (CloseDown)
							{
								return;
							}
							// Walking backwards keeps RemoveAt from shifting entries not yet
							// visited. With three entries, index runs 2, 1, 0, and removing at 2
							// leaves 0 and 1 in place.
							int index = Instance.Interfaces.Count - 1;
							while (index >= 0 && index < Instance.Interfaces.Count)
							{
								bool present = false;
								foreach (PortInfo currentPort in allPorts)
								{
									if (Instance.Interfaces[index].Header == currentPort.SerialNumber)
									{
										present = true;
									}
								}
								// Only serial entries are checked, because allPorts now holds
								// serial ports only and every USB entry would look absent.
								if (!present && Instance.Interfaces[index].Port.PortType == COMMPORT_TYPE.SERIAL)
								{
									debugLogger.writeLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ": Closing FTDI port");
									// If another removal still holds the flag after a one-second
									// wait, this entry is skipped until a later scan.
									if (releasinginterfaces)
									{
										Thread.Sleep(1000);
									}
									if (!releasinginterfaces)
									{
										releasinginterfaces = true;
										// During shutdown the handle is not closed, but the entry
										// is still removed.
										if (Instance.Interfaces[index].Handle != null && !Instance.Interfaces[index].Handle.Disposed && !CloseDown)
										{
											DraveFenIOService.CloseInterface(Instance.Interfaces[index].Handle);
											Instance.Interfaces[index].Handle.Dispose();
										}
										Instance.Interfaces.RemoveAt(index);
										releasinginterfaces = false;
									}
								}
								index--;
							}
						}
						firstscan = false;
					}
					if (StartupWindow.SelectedInterface && !Wizard)
					{
						allPorts.Clear();
						portCount = 0;
						errorCode = InterfacePresent(allPorts, ref portCount, COMMPORT_TYPE.USB);
						if (ERROR_CODES.SUCCESS == errorCode)
						{
							foreach (PortInfo pinfo in allPorts)
							{
								bool known = false;
								for (int k = 0; k < Instance.Interfaces.Count; k++)
								{
									if (pinfo.SerialNumber == Instance.Interfaces[k].Header)
									{
										known = true;
									}
								}
								if (!known && !CloseDown)
								{
									ConnectPort(pinfo.SerialNumber, pinfo, 5);
								}
							}
						}
					}
					// With no interface selected, every USB entry is closed and removed, using a
					// 500 ms wait on the same flag.
					if (!StartupWindow.SelectedInterface)
					{
						int k;
						for (k = Instance.Interfaces.Count - 1; k >= 0; k += -1)
						{
							if (Instance.Interfaces[k].Port.PortType == COMMPORT_TYPE.USB || Instance.Interfaces[k].Port.PortType == COMMPORT_TYPE.USB)
							{
								if (releasinginterfaces)
								{
									Thread.Sleep(500);
								}
								if (!releasinginterfaces)
								{
									releasinginterfaces = true;
									if (Instance.Interfaces[k].Handle != null && !Instance.Interfaces[k].Handle.Disposed && !CloseDown)
									{
										DraveFenIOService.CloseInterface(Instance.Interfaces[k].Handle);
										Instance.Interfaces[k].Handle.Dispose();
									}
									Instance.Interfaces.RemoveAt(k);
									releasinginterfaces = false;
								}
							}
						}
					}
				}
				catch (Exception arg)
				{
					debugLogger.writeLine(string.Concat(new string[]
					{
						"Error detecting FTDI Interface:",
						DateTime.Now.ToString(),
						": ",
						arg.ToString(),
						"\r\n"
					}));
					// Clears the flag so a failure partway through a removal doesn't block later
					// removals.
					releasinginterfaces = false;
				}
				currentlydetecting = false;
			}
		}
	}
}
