/*
 * Keeps the shared Interfaces list in step with the attached hardware and starts or stops the work
 * that runs on it. ResetInterfaces and StartWizardForm first wait for any running auto download to
 * finish, and both give up after AUTODOWNLOADINGTIMEOUT. RunDownload switches long-connected
 * entries to audit LED mode and resets HID entries whose logger is gone, sometimes starting a
 * DownLoadCradle thread. ScanUSB4LogTags matches COM port descriptions to entry names ignoring
 * case: it swaps matching HID entries for serial entries and drops serial entries whose port has
 * vanished. The static flags currentlydetecting and releasinginterfaces guard these list changes.
 */
using System;
using System.IO.Ports;
using System.Management;
using System.Threading;
using DraveFen.SDK;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using DraveFen.CustomControls;
using System.ComponentModel;
using DraveFenIO = DraveFen.SDK.DraveFenIO;


namespace DraveFen.DorveLia
{
	/// <summary>
	/// deals with interfaces, identify, allocated and relase the interfaces to the software.
	/// </summary>
	internal sealed partial class InterfaceController
	{
		/// <summary>
		/// Starts the resetting of interfaces to initial state. Used when forms are opening and closing.
		/// </summary>        
		internal void ResetInterfaces() 
		{
			// Once CloseDown is set, no reset happens.
			if (CloseDown == true) return;
			DateTime waitstart = DateTime.Now;
			// Polls every 100 ms, so the wait lasts at most about AUTODOWNLOADINGTIMEOUT/100 polls
			// before the reset goes ahead anyway.
			while (autodownloading == true)
			{
				Thread.Sleep(100);
				// The flag is refreshed on each poll, so ResetInterfaceList gets the form's state
				// as it was when the wait ended. It is false when there is no global form.
				if (GlobalFunctions.GlobalForm != null) autodownloadactive = GlobalFunctions.GlobalForm.autodownloadactive; else autodownloadactive = false;
				if (DateTime.Now.Subtract(waitstart).TotalMilliseconds > INTERFACECONTROLLER.AUTODOWNLOADINGTIMEOUT)
				{
					break;
				}
			}
			this.ResetInterfaceList(autodownloadactive);

			// Both guards are cleared after the rebuild so that the next ScanUSB4LogTags call can
			// run.
			releasinginterfaces = false;
			currentlydetecting = false;
			if(autodownloadactive == true && GlobalFunctions.GlobalForm != null) GlobalFunctions.GlobalForm.restartautodownload = true;
		}

		/// <summary>
		/// Releases the position.
		/// </summary>
		/// <param name="Position">The position.</param>
		internal void ReleasePosition(Int32 Position)
		{
			// A position at or past the end of the array is ignored.
			if (Position < this.activedownloads.Length)
			{
				this.activedownloads[Position] = false;
			}
		}

		/// <summary>
		/// Checks the attached USB interfaces, sets them to audit mode and starts a download thread where needed.
		/// </summary>
		internal static void RunDownload(object sender, DoWorkEventArgs e)
		{
			DownloadInitialisation(false, false);
			DraveFenIO.ERROR_CODES error;
			// Walks backwards and rechecks the count at each step, because ScanUSB4LogTags can
			// remove entries from the same list while this loop runs.
			for (Int32 i = InterfaceController.Instance.Interfaces.Count - 1; i >= 0; i--)
			{
				if (i >= InterfaceController.Instance.Interfaces.Count) break;
				TimeSpan delay = DateTime.Now.Subtract(InterfaceController.Instance.Interfaces[i].connectiontime);
				// Only entries connected for longer than WAITTIME ms are marked to clear their
				// previous download. LEDMode is skipped when the entry is already in audit mode.
				if (delay.TotalMilliseconds > INTERFACECONTROLLER.WAITTIME)
				{
					InterfaceController.Instance.Interfaces[i].clearpreviousdownload = true;
					if (InterfaceController.Instance.Interfaces[i].Handle.ledmode != DraveFenIO.LED_MODE.AUDIT) error = DraveFenIOService.LEDMode(InterfaceController.Instance.Interfaces[i].Handle, DraveFenIO.LED_MODE.AUDIT);
				}
				// Detection runs only for entries with a positive HIDCount.
				if (InterfaceController.Instance.Interfaces[i].HIDCount > 0)
				{
					// A NOT_DRAVEFEN result on an entry still marked DEVICE_DETECTED means a logger
					// seen earlier is no longer there. The entry is reset to available, closed and
					// its door powered off, and then a new cradle download thread is started.
					if (DraveFenIOService.DraveFenDetect(InterfaceController.Instance.Interfaces[i].Interface) == DraveFenIO.DRAVEFEN_DETECT.NOT_DRAVEFEN)
					{
						if (InterfaceController.Instance.Interfaces[i].Handle.status == DraveFenIO.INTERFACE_STATUS.PRESENT)
						{
							InterfaceController.Instance.Interfaces[i].Handle.status = DraveFenIO.INTERFACE_STATUS.AVAILABLE;
							InterfaceController.Instance.Interfaces[i].DownloadStatus = DraveFenIO.DOWNLOAD_STATUS.IDLE;
							error = DraveFenIOService.CloseInterface(InterfaceController.Instance.Interfaces[i].Interface);
							error = DraveFenIOService.PowerSwitchOff(InterfaceController.Instance.Interfaces[i].Handle.Door);
							// The thread gets the AttachedInterface as its argument and runs in
							// STA. It is a background thread, so it does not keep the process
							// alive at exit.
							Thread download = new Thread(new ParameterizedThreadStart(InterfaceController.DownLoadCradle));
							download.SetApartmentState(ApartmentState.STA);
							download.IsBackground = true;
							download.Start((Object)InterfaceController.Instance.Interfaces[i]);
						}
						else
						{
							// An entry that is not PRESENT is only marked available and idle,
							// shown with the InterfaceNA text as its battery voltage, and closed.
							// Its door is not powered off and no thread is started.
							InterfaceController.Instance.Interfaces[i].Handle.status = DraveFenIO.INTERFACE_STATUS.AVAILABLE;
							InterfaceController.Instance.Interfaces[i].DownloadStatus = DraveFenIO.DOWNLOAD_STATUS.IDLE;
							InterfaceController.Instance.Interfaces[i].Handle.BatteryVoltageString = InternalConstants.ResM.GetString("InterfaceNA");
							DraveFenIO.ERROR_CODES result = DraveFenIOService.CloseInterface(InterfaceController.Instance.Interfaces[i].Interface);
						}
					}
				}
			}
		}

		/// <summary>
		/// Scans USB for DraveFen serial devices
		/// </summary>
		internal static void ScanUSB4LogTags()
		{
			// This flag blocks re-entry. It is cleared at the end whatever CheckDevices returns,
			// and ResetInterfaces also clears it.
			if (!currentlydetecting)
			{
				currentlydetecting = true;
				List<DraveFen.SDK.DraveFenIO.PortInfo> ports = DraveFenIOService.GetCOMPorts();
				Int32 ErrorCase = 0;
				// The port list is acted on only when CheckDevices returns 0. ErrorCase is passed
				// by ref but not read afterwards.
				if (DraveFenIOService.CheckDevices(ports, ref ErrorCase, DraveFenIO.COMMPORT_TYPE.ALL) == 0)
				{
					foreach (DraveFen.SDK.DraveFenIO.PortInfo port in ports)
					{
						// LTSERIALPORT serves as the "no match" marker. The loop keeps the last
						// index whose name matches the port and whose HIDCount is non-zero.
						Int32 aviableposition = InterfaceController.LTSERIALPORT;
						for (Int32 i = 0; i < InterfaceController.Instance.Interfaces.Count; i++)
						{
							if (port.Description.ToUpper().Equals(InterfaceController.Instance.Interfaces[i].Name.ToUpper()))
							{
								if (InterfaceController.Instance.Interfaces[i].HIDCount != 0)
								{
									aviableposition = i;
								}
							}
						}
						if (aviableposition != InterfaceController.LTSERIALPORT)
						{
							// If a release is already running, this waits once for THREADWAITTIME
							// ms. If the flag is still set after that, the entry is left for a
							// later scan.
							if (InterfaceController.releasinginterfaces)
							{
								Thread.Sleep(INTERFACECONTROLLER.THREADWAITTIME);
							}
							if (!InterfaceController.releasinginterfaces)
							{
								InterfaceController.releasinginterfaces = true;
								// The old handle is closed and disposed before removal, unless it
								// is null or already disposed.
								if (InterfaceController.Instance.Interfaces[aviableposition].Handle != null)
								{
									if (!InterfaceController.Instance.Interfaces[aviableposition].Handle.Disposed)
									{
										DraveFenIOService.CloseInterface(InterfaceController.Instance.Interfaces[aviableposition].Handle);
										InterfaceController.Instance.Interfaces[aviableposition].Handle.Dispose();
									}
								}
								InterfaceController.Instance.Interfaces.RemoveAt(aviableposition);
								// Inserting at the same index keeps the positions of the other
								// entries unchanged. The new entry is named with the upper-cased
								// description and gets LTSERIALPORT as its third argument.
								InterfaceController.Instance.Interfaces.Insert(aviableposition, new AttachedInterface(port.Description.ToUpper(), port, InterfaceController.LTSERIALPORT));
								InterfaceController.releasinginterfaces = false;
							}
						}
						// Every matching entry that is not ComPortControlled and has a positive
						// HIDCount is put in audit mode, and its download start time is stamped.
						for (Int32 ii = 0; ii < InterfaceController.Instance.Interfaces.Count; ii++)
						{
							if (ii >= InterfaceController.Instance.Interfaces.Count)
							{
								break;
							}
							if (port.Description.ToUpper().Equals(InterfaceController.Instance.Interfaces[ii].Name.ToUpper()))
							{
								if (!InterfaceController.Instance.Interfaces[ii].ComPortControlled)
								{
									if (InterfaceController.Instance.Interfaces[ii].HIDCount > 0)
									{
										DraveFenIO.ERROR_CODES errorcheck1 = DraveFenIOService.LEDMode(InterfaceController.Instance.Interfaces[ii], DraveFenIO.LED_MODE.AUDIT);
										InterfaceController.Instance.Interfaces[ii].downloadstarttime = DateTime.Now;
									}
								}
							}
						}
					}
					// Goes backwards so that RemoveAt never shifts an entry not yet visited. An
					// entry missing from the port list is removed only if its HIDCount equals
					// LTSERIALPORT, as set at insertion.
					for (Int32 i = InterfaceController.Instance.Interfaces.Count - 1; i >= 0; i--)
					{
						if (i >= InterfaceController.Instance.Interfaces.Count)
						{
							break;
						}
						Boolean foundme = false;
						foreach (DraveFen.SDK.DraveFenIO.PortInfo port in ports)
						{
							if (InterfaceController.Instance.Interfaces[i].Name.ToUpper().Equals(port.Description.ToUpper()))
							{
								foundme = true;
							}
						}
						if (!foundme)
						{
							if (InterfaceController.Instance.Interfaces[i].HIDCount == InterfaceController.LTSERIALPORT)
							{
								if (InterfaceController.releasinginterfaces)
								{
									Thread.Sleep(INTERFACECONTROLLER.THREADWAITTIME);
								}
								// Same single wait as above. If the release is still busy, the
								// stale entry stays until the next scan.
								if (!InterfaceController.releasinginterfaces)
								{							
									InterfaceController.Instance.Interfaces.RemoveAt(i);
								}
							}
						}
					}
				}
				// Cleared on both paths, including when CheckDevices fails.
				currentlydetecting = false;
			}
		}

		/// <summary>
		/// Starts a background worker that detects any attached interfaces.
		/// </summary>
		internal static void StartWizardForm()
		{
			if (CloseDown == true) return;
			DateTime waitstart = DateTime.Now;
			// Same bounded wait for auto download as in ResetInterfaces.
			while (autodownloading)
			{
				Thread.Sleep(100);
				if (GlobalFunctions.GlobalForm != null) autodownloadactive = GlobalFunctions.GlobalForm.autodownloadactive; else autodownloadactive = false;
				if (DateTime.Now.Subtract(waitstart).TotalMilliseconds > INTERFACECONTROLLER.AUTODOWNLOADINGTIMEOUT)
				{
					break;
				}
			}
			// The SDK is started before the worker is created, with GrabCradles as its DoWork
			// handler, and the worker is then handed to ThreadController.
			DraveFen.SDK.SDKFunctions.Start();
			BackgroundWorker DetectTags = ThreadController.Instance().AddNewBackgroundWorker();
			DetectTags.DoWork += new DoWorkEventHandler(InterfaceController.GrabCradles);
			ThreadController.Instance().DetermineBackgroundWorkerEvents(DetectTags);
		}

		/// <summary>
		/// Terminates the wizard form by starting a thread that releases any used interfaces to avoid conflicts later on.
		/// </summary>
		internal static void TerminateWizardForm()
		{
			// WizardClosing is set before the worker is queued, so it is already true when the
			// DoWork overload of TerminateWizardForm runs.
			WizardClosing = true;
			BackgroundWorker DetectTags = ThreadController.Instance().AddNewBackgroundWorker();
			DetectTags.DoWork += new DoWorkEventHandler(InterfaceController.TerminateWizardForm);
			ThreadController.Instance().DetermineBackgroundWorkerEvents(DetectTags);
		}
	}
}
