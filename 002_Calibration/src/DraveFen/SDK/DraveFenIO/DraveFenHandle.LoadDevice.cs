/*
 * Gates device access on session authority and channel state, identifies a connected device from
 * its status block and firmware-specific memory, and drives the communication channel. LoadDevice
 * reads a status record through Channel, picks address tables from the firmware version, and reads
 * product, type and option bytes from the matching region. It then builds the device object
 * through CreateRequest and fills in revision and serial data. Channel errors are copied into
 * ErrorCode through UpdateCommError and MapCommError, or through ResolveErrorCode, so ErrorCode
 * matches the code that was returned. Initialize wraps Open and hands back a copy of the resulting
 * product info.
 */
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.SDK.DraveFenIO
{
    public partial class DraveFenHandle : BaseObject, System.IDisposable
    {
        /// <summary>
        /// Returns the first failing result among the authority, channel and interface checks, or a
        /// success code from ConstantTable; checkWrite adds a write-permission test.
        /// </summary>
        private ERROR_CODES CheckAccess(bool checkWrite = false)
        {
            // A logged-on session without a backing file needs a specific authority flag; sessions
            // that are not logged on skip this test.
            if (Calibration.Session.Instance.LoggedOn)
            {
                if (!HasFile && !Calibration.Session.Instance.Authority.HasFlag((AUTHORITY_FLAGS)Calibration.ConstantTable.GetValue(39732)))
                {
                    return SetAuthorityError((AUTHORITY_FLAGS)Calibration.ConstantTable.GetValue(39736));
                }
            }
            // The left operand takes a constant when nobody is logged on, otherwise compares
            // HasFile with a constant; ANDing with checkWrite means only write checks can reach
            // the write-authority test.
            if (((!Calibration.Session.Instance.LoggedOn ? Calibration.ConstantTable.GetValue(39744) : ((HasFile ? 1 : 0) == Calibration.ConstantTable.GetValue(39740) ? 1 : 0)) & (checkWrite ? 1 : 0)) != 0)
            {
                if (!Calibration.Session.Instance.Authority.HasFlag((AUTHORITY_FLAGS)Calibration.ConstantTable.GetValue(39748)))
                {
                    return SetAuthorityError((AUTHORITY_FLAGS)Calibration.ConstantTable.GetValue(39752));
                }
            }
            // With a live channel the comm error state is cleared first, so any nonzero
            // LastCommError seen afterwards comes from the interface query below.
            if (Channel != null)
            {
                if (!Channel.Disposed)
                {
                    Channel.LastCommError = (Calibration.ReadingKind)Calibration.ConstantTable.GetValue(39756);
                    Channel.ErrorDetails = string.Empty;
                    // No device loaded yet: isInitialized is reset and the interface is queried; a
                    // comm failure is mapped into ErrorCode and returned before the status flag is
                    // examined.
                    if (device == null)
                    {
                        isInitialized = Calibration.ConstantTable.GetValue(39760) != 0;
                        Channel.GetInterfaceInfo(interfaceInfo, (ushort)Calibration.ConstantTable.GetValue(39764));
                        if (Channel.LastCommError != 0)
                        {
                            UpdateCommError();
                            ErrorCode = MapCommError(Channel.LastCommError);
                            return ErrorCode;
                        }
                        if (!interfaceInfo.StatusFlags.HasFlag((INTERFACE_STATUS)Calibration.ConstantTable.GetValue(39768)))
                        {
                            return RefreshErrorState();
                        }
                        return (ERROR_CODES)Calibration.ConstantTable.GetValue(39780);
                    }
                    // Devices loaded from a file skip the interface query, so only hardware-backed
                    // devices are checked against interface status.
                    if (!device.FromFile)
                    {
                        Channel.GetInterfaceInfo(interfaceInfo, (ushort)Calibration.ConstantTable.GetValue(39772));
                        if (!interfaceInfo.StatusFlags.HasFlag((INTERFACE_STATUS)Calibration.ConstantTable.GetValue(39776)))
                        {
                            return RefreshErrorState();
                        }
                    }
                    return (ERROR_CODES)Calibration.ConstantTable.GetValue(39780);
                }
            }
            // Reached when Channel is null or disposed; RefreshErrorState supplies the result
            // unless the handle itself is disposed.
            if (!disposed)
            {
                return RefreshErrorState();
            }
            return (ERROR_CODES)Calibration.ConstantTable.GetValue(39780);
        }

        /// <summary>
        /// Assigns loadedDevice only after the status record yields valid tables; every earlier
        /// return leaves it untouched, and a null from CreateRequest leaves it null.
        /// </summary>
        internal ERROR_CODES LoadDevice(ref Calibration.BranchInstruction loadedDevice)
        {
            // Channel is used without a null check, so a null Channel throws here; callers must
            // have a connected channel before calling.
            byte[] status = Channel.ReadBytes((byte)Calibration.ConstantTable.GetValue(39784), (ushort)Calibration.ConstantTable.GetValue(39788));
            if (Channel.LastCommError != 0 || status == null)
            {
                UpdateCommError();
                ErrorCode = MapCommError(Channel.LastCommError);
                return ErrorCode;
            }
            // For chips other than the one compared here, the raw block is cut down with Slice
            // before being parsed.
            if ((int)Channel.ChipID != Calibration.ConstantTable.GetValue(39792))
            {
                status = Calibration.ArrayHelper2.Slice<byte>(status, Calibration.ConstantTable.GetValue(39796), Calibration.ConstantTable.GetValue(39800));
            }
            else if ((int)Calibration.ArrayHelper.GetLength(status) < Calibration.ConstantTable.GetValue(39804))
            {
                ErrorCode = (ERROR_CODES)Calibration.ConstantTable.GetValue(39808);
                ErrorDetails = ((Calibration.ReadingKind)Calibration.ConstantTable.GetValue(39812)).ToString();
            }
            // The record supplies firmware, revisions, product ID, log buffer size and PCBA serial
            // bytes used throughout the rest of the method.
            Calibration.DeviceStatusRecord record = new Calibration.DeviceStatusRecord(status);
            bool tablesValid = Calibration.ConstantTable.GetValue(39816) != 0;
            // TableInitializer picks address tables for this firmware and major revision and
            // reports through tablesValid whether any exist; without them no later read can be
            // addressed, so the method stops.
            Calibration.TableInitializer tables = new Calibration.TableInitializer(record.Firmware, record.MajorRev, ref tablesValid, (byte)Calibration.ConstantTable.GetValue(39820), (byte)Calibration.ConstantTable.GetValue(39824));
            if (!tablesValid)
            {
                ErrorCode = (ERROR_CODES)Calibration.ConstantTable.GetValue(39828);
                return ErrorCode;
            }
            // Defaults kept when no firmware branch overrides them: product ID from the status
            // record, and the flag, type code and option byte from constants.
            ushort productId = record.ProductID;
            bool flagSet = Calibration.ConstantTable.GetValue(39832) != 0;
            byte typeCode = (byte)Calibration.ConstantTable.GetValue(39836);
            byte optionByte = (byte)Calibration.ConstantTable.GetValue(39840);
            System.Collections.Generic.List<byte> data = new System.Collections.Generic.List<byte>();
            // Firmware bands choose where identity bytes live: the extended table above one
            // threshold, the legacy table inside a window, session-wide addresses otherwise; one
            // excluded version keeps the defaults.
            if (record.Firmware > Calibration.ConstantTable.GetValue(39844))
            {
                data = Channel.ReadData(tables.ExtendedAddresses[Calibration.ConstantTable.GetValue(39848)], (uint)Calibration.ConstantTable.GetValue(39852), (Calibration.StepCode)Calibration.ConstantTable.GetValue(39856), (byte)Calibration.ConstantTable.GetValue(39860), (ushort)Calibration.ConstantTable.GetValue(39864));
                // A nonzero ResolveErrorCode result means the read failed and ErrorCode already
                // holds the reason.
                if (Calibration.ByteUtilities.ResolveErrorCode(this) != 0)
                {
                    return ErrorCode;
                }
                productId = data[Calibration.ConstantTable.GetValue(39868)];
                optionByte = data[Calibration.ConstantTable.GetValue(39872)];
            }
            else if (record.Firmware > Calibration.ConstantTable.GetValue(39876) && record.Firmware < Calibration.ConstantTable.GetValue(39880))
            {
                data = Channel.ReadData(tables.LegacyAddresses[Calibration.ConstantTable.GetValue(39884)], (uint)Calibration.ConstantTable.GetValue(39888), (Calibration.StepCode)Calibration.ConstantTable.GetValue(39892), (byte)Calibration.ConstantTable.GetValue(39896), (ushort)Calibration.ConstantTable.GetValue(39900));
                if (Calibration.ByteUtilities.ResolveErrorCode(this) != 0)
                {
                    return ErrorCode;
                }
                // Product ID is assembled from two data bytes by shift-and-add, then masked.
                productId = System.Convert.ToUInt16((data[Calibration.ConstantTable.GetValue(39904)] << Calibration.ConstantTable.GetValue(39908)) + data[Calibration.ConstantTable.GetValue(39912)] & Calibration.ConstantTable.GetValue(39916));
                optionByte = data[Calibration.ConstantTable.GetValue(39920)];
            }
            else if (record.Firmware != Calibration.ConstantTable.GetValue(39924))
            {
                // A zero primary address means no session address is set for this slot, so the
                // fallback table is used instead.
                uint address = Session.PrimaryAddresses[Calibration.ConstantTable.GetValue(39928)];
                if (address == 0u)
                {
                    address = Session.FallbackAddresses[Calibration.ConstantTable.GetValue(39932)];
                }
                data = Channel.ReadData(address, (uint)Calibration.ConstantTable.GetValue(39936), (Calibration.StepCode)Calibration.ConstantTable.GetValue(39940), (byte)Calibration.ConstantTable.GetValue(39944), (ushort)Calibration.ConstantTable.GetValue(39948));
                if (Calibration.ByteUtilities.ResolveErrorCode(this) != 0)
                {
                    return ErrorCode;
                }
                // Product ID is overridden only when this table entry is nonzero; the data word is
                // split into bytes and a single byte kept.
                if (tables.PrimaryAddresses[Calibration.ConstantTable.GetValue(39952)] != 0u)
                {
                    byte[] parts = Calibration.ByteUtilities.SplitIntoBytes(data[Calibration.ConstantTable.GetValue(39956)]);
                    productId = parts[Calibration.ConstantTable.GetValue(39960)];
                }
                // Two specific firmware versions store both the type code and the flag bit, at
                // different offsets; every other version yields only a type code.
                if (record.Firmware == Calibration.ConstantTable.GetValue(39964))
                {
                    flagSet = (data[Calibration.ConstantTable.GetValue(39968)] & Calibration.ConstantTable.GetValue(39972)) > Calibration.ConstantTable.GetValue(39976);
                    typeCode = data[Calibration.ConstantTable.GetValue(39980)];
                }
                else if (record.Firmware == Calibration.ConstantTable.GetValue(39984))
                {
                    typeCode = data[Calibration.ConstantTable.GetValue(39988)];
                    flagSet = (data[Calibration.ConstantTable.GetValue(39992)] & Calibration.ConstantTable.GetValue(39996)) > Calibration.ConstantTable.GetValue(40000);
                }
                else
                {
                    typeCode = data[Calibration.ConstantTable.GetValue(40004)];
                }
                optionByte = data[Calibration.ConstantTable.GetValue(40008)];
            }
            uint logSize = record.LogBufSize;
            // CreateRequest chooses the device object from these fields; a null result returns its
            // own error code.
            loadedDevice = CreateRequest(record.Firmware, record.MajorRev, productId, typeCode, logSize, optionByte, flagSet);
            if (loadedDevice == null)
            {
                return (ERROR_CODES)Calibration.ConstantTable.GetValue(40016);
            }
            // Firmware, revisions and product ID are set again after construction so the object
            // reflects the values read here.
            loadedDevice.FirmwareVersion = record.Firmware;
            loadedDevice.RevisionMajor = record.MajorRev;
            loadedDevice.RevisionMinor = record.MinorRev;
            loadedDevice.ProductID = productId;
            // One firmware version gets its revision fields normalized after they are assigned.
            if (record.Firmware == Calibration.ConstantTable.GetValue(40020))
            {
                Calibration.ByteUtilities.NormalizeDeviceRevision(ref loadedDevice);
            }
            // Serial numbers are read only for firmware outside this range; versions inside it
            // keep whatever CreateRequest set.
            if (record.Firmware < Calibration.ConstantTable.GetValue(40024) || record.Firmware > Calibration.ConstantTable.GetValue(40028))
            {
                // When this table entry matches, the serial is rebuilt as a prefix of its nibble
                // string plus the decimal form of one serial byte.
                if ((int)tables.SerialAddresses[Calibration.ConstantTable.GetValue(40032)] == Calibration.ConstantTable.GetValue(40036))
                {
                    byte[] serial;
                    if (record.Firmware == Calibration.ConstantTable.GetValue(40044))
                    {
                        // This firmware takes the serial from the PCBA bytes already in the status
                        // record instead of reading log memory.
                        serial = record.PCBASerial;
                    }
                    else
                    {
                        serial = ReadLog(tables.SerialAddresses[Calibration.ConstantTable.GetValue(40048)], (byte)tables.SerialAddresses[Calibration.ConstantTable.GetValue(40052)]);
                    }
                    loadedDevice.SerialNumber = Calibration.ByteUtilities.EncodeNibbles(serial, Calibration.ConstantTable.GetValue(40056) != 0);
                    // Example: a byte value of 7 gives "7"; if that length matches the test below,
                    // a table string is joined in front before the suffix is appended.
                    string suffix = System.Convert.ToInt32(serial[Calibration.ConstantTable.GetValue(40060)]).ToString();
                    if (suffix.Length == Calibration.ConstantTable.GetValue(40064))
                    {
                        suffix = Calibration.StringJoiner2.Join(Calibration.StringTable.GetString(4048), suffix);
                    }
                    loadedDevice.SerialNumber = Calibration.StringJoiner2.Join(loadedDevice.SerialNumber.Substring(Calibration.ConstantTable.GetValue(40068), Calibration.ConstantTable.GetValue(40072)), suffix);
                }
                else
                {
                    // Otherwise the full nibble encoding of the log read becomes the serial, with
                    // no suffix.
                    loadedDevice.SerialNumber = Calibration.ByteUtilities.EncodeNibbles(ReadLog(tables.SerialAddresses[Calibration.ConstantTable.GetValue(40076)], (byte)tables.SerialAddresses[Calibration.ConstantTable.GetValue(40080)]), Calibration.ConstantTable.GetValue(40084) != 0);
                }
            }
            return (ERROR_CODES)Calibration.ConstantTable.GetValue(40088);
        }

        /// <summary>
        /// Reconnects the port through ConnectPort; with a null Channel it does nothing.
        /// </summary>
        internal void Flush()
        {
            if (Channel != null)
            {
                Channel.ConnectPort();
            }
        }

        /// <summary>
        /// Unlike Flush, this does not check Channel for null.
        /// </summary>
        internal void Reset()
        {
            Channel.ResetPort();
        }

        /// <summary>
        /// Returns Open's code; product receives a deep copy of Product even when Open fails, so
        /// check the returned code before using it.
        /// </summary>
        internal ERROR_CODES Initialize(ref ProductInfo product, DEVICE_TYPE deviceType, byte[] byteTable, byte[] auxTable, byte mode, byte options)
        {
            ErrorCode = Open(deviceType, byteTable, auxTable, mode, options);
            product = Calibration.ByteUtilities.DeepCopyProductInfo(Product);
            return ErrorCode;
        }
    }
}
