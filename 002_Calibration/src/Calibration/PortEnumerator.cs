/*
 * Collects descriptions of attached communication ports into a caller-supplied list of PortInfo.
 * It draws on three sources: FTDI devices through the FTD2XX_NET driver, serial port names from
 * System.IO.Ports that are probed through SerialLink, and HID devices found through native Windows
 * calls. EnumeratePorts picks the source from the requested port type; for the all-types request
 * it runs the FTDI, serial and HID enumerators in that order, appending to one list, then reports
 * the list size through count. Each enumerator catches every exception and returns a table-defined
 * code, so entries added before a failure stay in the list. A separate helper blocks while a
 * device handle reports itself locked.
 */
namespace Calibration
{
    static class PortEnumerator
    {
        /// <summary>
        /// Blocks the calling thread until handle.Locked reads false; the loop has no other exit,
        /// so something outside this method must clear the flag.
        /// </summary>
        internal static bool WaitWhileLocked(DraveFen.SDK.DraveFenIO.DraveFenHandle handle)
        {
            while (handle.Locked)
            {
                // When the Seconds of the span from the handle's last activity to now exceeds a
                // table threshold, CacheValid is set from a table flag and the thread pauses
                // before the lock is tested again.
                if (TimeSpanCalculator.Invoke(System.DateTime.Now, handle.LastActivityTime).Seconds > ConstantTable.Get(93956))
                {
                    handle.CacheValid = ConstantTable.Get(93960) != 0;
                    System.Threading.Thread.Sleep(ConstantTable.Get(93964));
                }
                if (handle.Locked)
                {
                    System.Threading.Thread.Sleep(ConstantTable.Get(93968));
                }
            }
            // The loop ends only on a false reading, but the flag is read once more here, so a
            // lock taken elsewhere in between is reported as true.
            return handle.Locked;
        }
        internal static DraveFen.SDK.DraveFenIO.DraveFenHandle CreateHandle()
        {
            DraveFen.SDK.DraveFenIO.DraveFenHandle handle = new DraveFen.SDK.DraveFenIO.DraveFenHandle();
            return handle;
        }
        /// <summary>
        /// Maps a port type to an enabled flag from the constant table. The enum value is shifted
        /// by a table offset; offsets 0, 3, 4, 5 and 6 each read their own flag, and any other
        /// offset reads a shared default. For example, a type whose value equals the offset plus 4
        /// reads the flag for case 4.
        /// </summary>
        internal static bool IsPortTypeEnabled(DraveFen.SDK.DraveFenIO.COMMPORT_TYPE portType)
        {
            bool enabled = ConstantTable.Get(93972) != 0;
            switch ((int)portType - ConstantTable.Get(93976))
            {
                case 0:
                    enabled = ConstantTable.Get(93980) != 0;
                    break;
                case 3:
                    enabled = ConstantTable.Get(93984) != 0;
                    break;
                case 4:
                    enabled = ConstantTable.Get(93988) != 0;
                    break;
                case 5:
                    enabled = ConstantTable.Get(93992) != 0;
                    break;
                case 6:
                    enabled = ConstantTable.Get(93996) != 0;
                    break;
                default:
                    enabled = ConstantTable.Get(94000) != 0;
                    break;
            }
            return enabled;
        }
        /// <summary>
        /// Fills ports for the requested type and returns an error code. count is set to the list
        /// size only when a branch reaches the end; early returns leave it at its initial table
        /// value. The list is appended to, not cleared.
        /// </summary>
        internal static DraveFen.SDK.DraveFenIO.ERROR_CODES EnumeratePorts(System.Collections.Generic.List<DraveFen.SDK.DraveFenIO.PortInfo> ports, ref int count, DraveFen.SDK.DraveFenIO.COMMPORT_TYPE portType, DraveFen.SDK.DraveFenIO.PORT_FLAGS flags)
        {
            count = ConstantTable.Get(94004);
            DraveFen.SDK.DraveFenIO.ERROR_CODES result;
            if (portType == DraveFen.SDK.DraveFenIO.COMMPORT_TYPE.ALL)
            {
                // Each failing enumerator overwrites this byte with its own table value rather
                // than adding to it, so after the three calls it holds the value from the last one
                // that failed, or the starting value if none did.
                byte failures = (byte)ConstantTable.Get(94008);
                result = EnumerateFtdiPorts(ports, flags);
                if (result != DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
                {
                    failures = (byte)ConstantTable.Get(94012);
                }
                // Serial scanning runs after FTDI on the same list, so any FTDI entries come
                // before the serial ones in the combined result.
                result = EnumerateSerialPorts(ports, flags, (ChannelMode)ConstantTable.Get(94016));
                if (result != DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
                {
                    failures = (byte)ConstantTable.Get(94020);
                }
                // result is overwritten by each call, so unless the check below applies, the HID
                // outcome alone decides what is returned.
                result = EnumerateHidPorts(ports);
                if (result != DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
                {
                    failures = (byte)ConstantTable.Get(94024);
                }
                // Only the failure pattern recorded in failures that equals this table value
                // replaces the HID result with a table error code; any other value returns the HID
                // result.
                if (failures == ConstantTable.Get(94028))
                {
                    result = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.Get(94032);
                }
            }
            else if ((int)portType == ConstantTable.Get(94036))
            {
                // The serial-based port types differ here only in the ChannelMode value taken from
                // the table.
                result = EnumerateSerialPorts(ports, flags, (ChannelMode)ConstantTable.Get(94040));
            }
            else if ((int)portType == ConstantTable.Get(94044))
            {
                result = EnumerateFtdiPorts(ports, flags);
            }
            else
            {
                if ((int)portType == ConstantTable.Get(94048))
                {
                    // Falls through to the count update below.
                    result = EnumerateSerialPorts(ports, flags, (ChannelMode)ConstantTable.Get(94052));
                }
                else if ((int)portType == ConstantTable.Get(94056))
                {
                    result = EnumerateSerialPorts(ports, flags, (ChannelMode)ConstantTable.Get(94060));
                }
                else
                {
                    // These two types return at once, before count is updated and without touching
                    // the list.
                    if ((int)portType == ConstantTable.Get(94064) || (int)portType == ConstantTable.Get(94068))
                    {
                        return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.Get(94072);
                    }
                    if ((int)portType == ConstantTable.Get(94076))
                    {
                        // This type enumerates nothing; the table code is returned after count is
                        // set from the unchanged list.
                        result = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.Get(94080);
                    }
                    else if ((int)portType == ConstantTable.Get(94084))
                    {
                        result = EnumerateHidPorts(ports);
                    }
                    else
                    {
                        // Unrecognised types return an error code immediately and leave count at
                        // its initial value.
                        return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.Get(94088);
                    }
                }
            }
            // Counts every entry in the list, including any the caller placed there before this
            // call.
            count = ports.Count;
            return result;
        }
        /// <summary>
        /// Lists serial port names and probes each one not found in RuntimeConfiguration.Entries;
        /// each name yields at most one entry, either a probed device description or a placeholder
        /// for an excluded name. Any exception ends the scan with the catch code while entries
        /// already added stay in the list.
        /// </summary>
        static DraveFen.SDK.DraveFenIO.ERROR_CODES EnumerateSerialPorts(System.Collections.Generic.List<DraveFen.SDK.DraveFenIO.PortInfo> ports, DraveFen.SDK.DraveFenIO.PORT_FLAGS flags, ChannelMode mode = ChannelMode.Standard)
        {
            try
            {
                string[] portNames = System.IO.Ports.SerialPort.GetPortNames();
                if (StringArrayLength.GetLength(portNames) != 0)
                {
                    uint index = (uint)ConstantTable.Get(94116);
                    while (index < StringArrayLength.GetLength(portNames))
                    {
                        bool excluded = (byte)ConstantTable.Get(94120) != 0;
                        // Every configured entry is compared with no early break, so a duplicate
                        // match just sets the same flag again.
                        foreach (string entry in RuntimeConfiguration.Entries)
                        {
                            string name = entry;
                            if (StringChecks.AreEqual(portNames[(int)index], name))
                            {
                                excluded = (byte)ConstantTable.Get(94124) != 0;
                            }
                        }
                        if (!excluded)
                        {
                            SerialLink link = new SerialLink(portNames[(int)index], (ushort)ConstantTable.Get(94128));
                            // The caller's flags decide which enable value is passed to the link
                            // before its error state is checked.
                            if (flags.HasFlag((DraveFen.SDK.DraveFenIO.PORT_FLAGS)ConstantTable.Get(94132)))
                            {
                                link.SetEnabled(ConstantTable.Get(94136) != 0);
                            }
                            else
                            {
                                link.SetEnabled(ConstantTable.Get(94140) != 0);
                            }
                            // Only a link whose last error is success is asked for interface info,
                            // and only a zero return from that query produces an entry; failed
                            // probes add nothing but still reach the reset below.
                            if (link.LastCommError == ReadingKind.USBIO_ERR_SUCCESS)
                            {
                                DraveFen.SDK.DraveFenIO.InterfaceInfo info = new DraveFen.SDK.DraveFenIO.InterfaceInfo();
                                if (link.GetInterfaceInfo(info, (ushort)ConstantTable.Get(94144)) == 0)
                                {
                                    DraveFen.SDK.DraveFenIO.PortInfo port = new DraveFen.SDK.DraveFenIO.PortInfo();
                                    // The firmware version picks the port type and base label: two
                                    // specific versions have their own pair, and any other version
                                    // takes the third.
                                    if (link.FirmwareVersion == ConstantTable.Get(94148))
                                    {
                                        port.PortType = (DraveFen.SDK.DraveFenIO.COMMPORT_TYPE)ConstantTable.Get(94152);
                                        port.DeviceType = StringTable.Get(11854);
                                    }
                                    else if (link.FirmwareVersion == ConstantTable.Get(94156))
                                    {
                                        port.PortType = (DraveFen.SDK.DraveFenIO.COMMPORT_TYPE)ConstantTable.Get(94160);
                                        port.DeviceType = StringTable.Get(11887);
                                    }
                                    else
                                    {
                                        port.PortType = (DraveFen.SDK.DraveFenIO.COMMPORT_TYPE)ConstantTable.Get(94164);
                                        port.DeviceType = StringTable.Get(11914);
                                    }
                                    // The label is rebuilt from five table-indexed slots holding
                                    // the base label, firmware version, a fixed string and the two
                                    // revision numbers, concatenated in slot order.
                                    string[] parts = ArrayFactory2.Create(ConstantTable.Get(94168));
                                    parts[ConstantTable.Get(94172)] = port.DeviceType;
                                    parts[ConstantTable.Get(94176)] = link.FirmwareVersion.ToString();
                                    parts[ConstantTable.Get(94180)] = StringTable.Get(240);
                                    parts[ConstantTable.Get(94184)] = link.RevisionMajor.ToString();
                                    parts[ConstantTable.Get(94188)] = link.RevisionMinor.ToString();
                                    port.DeviceType = StringJoiner.Concat(parts);
                                    port.Description = portNames[(int)index];
                                    // The port index is the name with a table string removed;
                                    // Convert.ToUInt32 throws if what remains is not a number,
                                    // which sends control to the catch.
                                    port.PortIndex = System.Convert.ToUInt32(portNames[(int)index].Replace(StringTable.Get(7268), ""));
                                    ports.Add(port);
                                }
                            }
                            // Reset then connect runs on every probed link, whether or not an
                            // entry was added.
                            link.ResetPort();
                            link.ConnectPort();
                        }
                        else
                        {
                            // Excluded names are still listed, without opening the port, using a
                            // fixed type and label.
                            DraveFen.SDK.DraveFenIO.PortInfo excludedPort = new DraveFen.SDK.DraveFenIO.PortInfo();
                            excludedPort.PortType = (DraveFen.SDK.DraveFenIO.COMMPORT_TYPE)ConstantTable.Get(94192);
                            excludedPort.DeviceType = StringTable.Get(11955);
                            excludedPort.Description = portNames[(int)index];
                            excludedPort.PortIndex = System.Convert.ToUInt32(portNames[(int)index].Replace(StringTable.Get(7268), ""));
                            ports.Add(excludedPort);
                        }
                        index = index + (uint)ConstantTable.Get(94196);
                    }
                }
                // The success code is returned even when no names exist or no probe succeeded.
                return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.Get(94200);
            }
            catch
            {
                return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.Get(94204);
            }
        }
        /// <summary>
        /// Queries the FTDI driver for attached devices, optionally rescanning or reloading first,
        /// and adds one entry per device whose ID matches a table value.
        /// </summary>
        static DraveFen.SDK.DraveFenIO.ERROR_CODES EnumerateFtdiPorts(System.Collections.Generic.List<DraveFen.SDK.DraveFenIO.PortInfo> ports, DraveFen.SDK.DraveFenIO.PORT_FLAGS flags)
        {
            try
            {
                FTD2XX_NET.FTDI ftdi = new FTD2XX_NET.FTDI();
                FTD2XX_NET.FTDI.FT_STATUS status = (FTD2XX_NET.FTDI.FT_STATUS)ConstantTable.Get(94208);
                uint deviceCount = (uint)ConstantTable.Get(94212);
                // Rescan and reload run only when their flags are set; their statuses are not
                // checked, so the device count query runs either way.
                if (flags.HasFlag((DraveFen.SDK.DraveFenIO.PORT_FLAGS)ConstantTable.Get(94216)))
                {
                    FTD2XX_NET.FTDI.FT_STATUS rescanStatus = ftdi.Rescan();
                }
                if (flags.HasFlag((DraveFen.SDK.DraveFenIO.PORT_FLAGS)ConstantTable.Get(94220)))
                {
                    FTD2XX_NET.FTDI.FT_STATUS reloadStatus = ftdi.Reload((ushort)ConstantTable.Get(94224), (ushort)ConstantTable.Get(94228));
                }
                status = ftdi.GetNumberOfDevices(ref deviceCount);
                if (status != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.Get(94232);
                }
                // Zero devices returns its own table code before any array is allocated, adding
                // nothing.
                if (deviceCount == 0u)
                {
                    return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.Get(94236);
                }
                // The array is sized from the count just read; a non-OK status from filling it
                // returns before any entry is added.
                FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[] devices = new FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[(int)deviceCount];
                status = ftdi.GetDeviceList(devices);
                if (status != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.Get(94240);
                }
                for (uint index = (uint)ConstantTable.Get(94244); index < deviceCount; index += (uint)ConstantTable.Get(94256))
                {
                    // Nodes with any other ID are skipped without affecting the return code.
                    if ((int)devices[(int)index].ID == ConstantTable.Get(94248))
                    {
                        DraveFen.SDK.DraveFenIO.PortInfo port = new DraveFen.SDK.DraveFenIO.PortInfo();
                        port.DeviceType = devices[(int)index].Type.ToString(StringTable.Get(2976));
                        port.SerialNumber = devices[(int)index].SerialNumber.ToString();
                        port.Description = devices[(int)index].Description.ToString();
                        // PortIndex holds the device location ID and DeviceID the raw ID, both
                        // converted to uint.
                        port.PortIndex = System.Convert.ToUInt32(devices[(int)index].LocId);
                        port.DeviceID = System.Convert.ToUInt32(devices[(int)index].ID);
                        port.PortType = (DraveFen.SDK.DraveFenIO.COMMPORT_TYPE)ConstantTable.Get(94252);
                        ports.Add(port);
                    }
                }
                // Returned even when no node matched the ID.
                return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.Get(94260);
            }
            catch
            {
                return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.Get(94264);
            }
        }
        /// <summary>
        /// Finds HID device paths, opens each, reads its attributes and adds an entry for each
        /// device whose vendor ID equals RuntimeConfiguration.ShortLimit, classed by masked product
        /// ID.
        /// </summary>
        static DraveFen.SDK.DraveFenIO.ERROR_CODES EnumerateHidPorts(System.Collections.Generic.List<DraveFen.SDK.DraveFenIO.PortInfo> ports)
        {
            // The sequencer serves as storage for the attributes structure passed by reference to
            // the native call.
            CommandSequencer sequencer = new CommandSequencer();
            ArrivalMonitor monitor = new ArrivalMonitor();
            try
            {
                System.Guid hidGuid = System.Guid.Empty;
                // GetDevicePaths replaces this array through its ref argument; if that call
                // returns false nothing is scanned and the success code is still returned.
                string[] devicePaths = ArrayFactory2.Create(ConstantTable.Get(94268));
                NativeMethods.GetHidGuid(ref hidGuid);
                if (monitor.GetDevicePaths(hidGuid, ref devicePaths))
                {
                    int index = ConstantTable.Get(94272);
                    // The bound is tested only after each pass, so the entry at the starting index
                    // is read before the length is compared.
                    do
                    {
                        if (devicePaths[index] != null)
                        {
                            // Access, share, creation and flag values all come from the table; an
                            // invalid handle skips the attribute read but is still closed below.
                            Microsoft.Win32.SafeHandles.SafeFileHandle deviceHandle = NativeMethods.CreateFile(devicePaths[index], (uint)ConstantTable.Get(94276), ConstantTable.Get(94280), System.IntPtr.Zero, ConstantTable.Get(94284), ConstantTable.Get(94288), System.IntPtr.Zero);
                            if (!deviceHandle.IsInvalid)
                            {
                                // Size must hold the structure's marshalled size before
                                // GetAttributes fills it, as the native HID attribute call
                                // expects.
                                sequencer.Attributes.Size = System.Runtime.InteropServices.Marshal.SizeOf(sequencer.Attributes);
                                if (NativeMethods.GetAttributes(deviceHandle, ref sequencer.Attributes) && sequencer.Attributes.VendorID == RuntimeConfiguration.ShortLimit)
                                {
                                    // The product ID is tested against two mask and value pairs in
                                    // order; the first match wins, and a device matching neither
                                    // gets a generic entry.
                                    if ((sequencer.Attributes.ProductID & ConstantTable.Get(94292)) == ConstantTable.Get(94296))
                                    {
                                        DraveFen.SDK.DraveFenIO.PortInfo port = new DraveFen.SDK.DraveFenIO.PortInfo();
                                        port.DeviceType = StringTable.Get(11968);
                                        port.SerialNumber = "";
                                        port.Description = devicePaths[index];
                                        port.PortIndex = (uint)ConstantTable.Get(94300);
                                        port.DeviceID = (uint)ConstantTable.Get(94304);
                                        port.PortType = (DraveFen.SDK.DraveFenIO.COMMPORT_TYPE)ConstantTable.Get(94308);
                                        ports.Add(port);
                                    }
                                    else if ((sequencer.Attributes.ProductID & ConstantTable.Get(94312)) == ConstantTable.Get(94316))
                                    {
                                        DraveFen.SDK.DraveFenIO.PortInfo port = new DraveFen.SDK.DraveFenIO.PortInfo();
                                        port.DeviceType = StringTable.Get(11968);
                                        port.SerialNumber = "";
                                        port.Description = devicePaths[index];
                                        port.PortIndex = (uint)ConstantTable.Get(94320);
                                        port.DeviceID = (uint)ConstantTable.Get(94324);
                                        port.PortType = (DraveFen.SDK.DraveFenIO.COMMPORT_TYPE)ConstantTable.Get(94328);
                                        ports.Add(port);
                                    }
                                    else
                                    {
                                        DraveFen.SDK.DraveFenIO.PortInfo port = new DraveFen.SDK.DraveFenIO.PortInfo();
                                        // The generic label joins two table strings with the
                                        // vendor and product IDs, each formatted in a table-given
                                        // base and upper-cased.
                                        port.DeviceType = StringJoiner4.Join(StringTable.Get(11983), System.Convert.ToString((int)sequencer.Attributes.VendorID, ConstantTable.Get(94332)).ToUpper(), StringTable.Get(11992), System.Convert.ToString((int)sequencer.Attributes.ProductID, ConstantTable.Get(94336)).ToUpper());
                                        port.SerialNumber = StringTable.Get(12003);
                                        port.Description = devicePaths[index];
                                        // PortIndex keeps only the product ID bits selected by a
                                        // table mask.
                                        port.PortIndex = (ushort)(sequencer.Attributes.ProductID & ConstantTable.Get(94340));
                                        port.DeviceID = (uint)ConstantTable.Get(94344);
                                        port.PortType = (DraveFen.SDK.DraveFenIO.COMMPORT_TYPE)ConstantTable.Get(94348);
                                        ports.Add(port);
                                    }
                                }
                            }
                            // Each opened handle is closed here, whether its attributes matched or
                            // not.
                            deviceHandle.Close();
                        }
                        index += ConstantTable.Get(94352);
                    }
                    while (index < (int)StringArrayLength.GetLength(devicePaths));
                }
                // Success is returned whether or not any device matched.
                return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.Get(94356);
            }
            catch
            {
                return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.Get(94360);
            }
        }
    }
}
