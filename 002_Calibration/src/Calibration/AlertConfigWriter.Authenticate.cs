/*
 * Performs the device authentication write sequence for AlertConfigWriter and answers capability
 * checks keyed on FirmwareVersion, RevisionMajor, RevisionMinor and FormatVersion. Every
 * threshold, address index, mask, error code and returned bool comes from ConstantTable.Get, so
 * behaviour is set by that table rather than by literals here. Authenticate talks to the device
 * through the given PortDriver and TableInitializer and may update StoppedLogging, which is also
 * its own guard. The capability methods only read instance state and do no I/O.
 */
using System.Collections.Generic;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal partial class AlertConfigWriter : BranchInstruction
    {
        /// <summary>
        /// Runs only when logging is not stopped and LTStatus carries the looked-up flag. Otherwise
        /// it returns the table-supplied code on the last line without touching the driver. Any
        /// failed driver write is returned at once, so the later writes in the sequence are
        /// skipped.
        /// </summary>
        internal override DraveFen.SDK.DraveFenIO.ERROR_CODES Authenticate(PortDriver driver, TableInitializer table, bool clearAll = false)
        {
            if (!this.StoppedLogging && this.LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(28336)))
            {
                // These three firmware values take a single-byte WriteData path. On success,
                // control leaves the if and reaches the final return, so this path yields the same
                // table code as the guarded-out case rather than SUCCESS. StoppedLogging is left
                // unchanged.
                if (this.FirmwareVersion == ConstantTable.Get(28340) || this.FirmwareVersion == ConstantTable.Get(28344) || this.FirmwareVersion == ConstantTable.Get(28348))
                {
                    List<byte> list = new List<byte> { (byte)ConstantTable.Get(28352) };
                    ERROR_CODES error_codes = driver.WriteData(table.Values[ConstantTable.Get(28356)], list, (RecordKind)ConstantTable.Get(28360), (ushort)ConstantTable.Get(28364));
                    if (error_codes != ERROR_CODES.SUCCESS)
                    {
                        return error_codes;
                    }
                }
                else
                {
                    // This is a read-modify-write: the current flag byte is read back first, so
                    // only the bits kept by the mask change when it is written to the status
                    // address.
                    byte[] buffer = driver.ReadBytes((byte)ConstantTable.Get(28368), (ushort)ConstantTable.Get(28372));
                    ModuleFlags flags = (ModuleFlags)buffer[ConstantTable.Get(28376)];
                    flags = (ModuleFlags)((int)flags & ConstantTable.Get(28380));
                    // The second mask is ANDed onto the result of the first, so clearAll can only
                    // clear further bits and never restore any.
                    if (clearAll)
                    {
                        flags = (ModuleFlags)((int)flags & ConstantTable.Get(28384));
                    }
                    ERROR_CODES error_codes2 = driver.WriteConfigByte(table.StatusAddresses[ConstantTable.Get(28388)], (byte)flags, (ushort)ConstantTable.Get(28392));
                    if (error_codes2 != ERROR_CODES.SUCCESS)
                    {
                        return error_codes2;
                    }
                    // The control-byte write and the StoppedLogging update happen only above this
                    // firmware threshold. At or below it, only the status write is done and
                    // StoppedLogging keeps its value.
                    if (this.FirmwareVersion > ConstantTable.Get(28396))
                    {
                        error_codes2 = driver.WriteConfigByte(table.ControlAddresses[ConstantTable.Get(28400)], (byte)(clearAll ? ConstantTable.Get(28408) : ConstantTable.Get(28404)), (ushort)ConstantTable.Get(28412));
                        if (error_codes2 != ERROR_CODES.SUCCESS)
                        {
                            return error_codes2;
                        }
                        // StoppedLogging feeds the guard at the top, so this assignment decides
                        // whether a repeat call does the writes again.
                        this.StoppedLogging = ConstantTable.Get(28416) != 0;
                    }
                    // Reached only after every write succeeded, so this is SUCCESS.
                    return error_codes2;
                }
            }
            return (ERROR_CODES)ConstantTable.Get(28420);
        }
        /// <summary>
        /// The result is whether a table constant is non-zero. The FormatVersion test applies only
        /// to the two listed firmware values; all others get the fallback constant.
        /// </summary>
        public override bool SupportsExtendedStatus()
        {
            if (this.FirmwareVersion == ConstantTable.Get(28424) || this.FirmwareVersion == ConstantTable.Get(28428))
            {
                if (this.FormatVersion >= ConstantTable.Get(28432))
                {
                    return ConstantTable.Get(28436) != 0;
                }
            }
            return ConstantTable.Get(28440) != 0;
        }
        public override bool SupportsSecureLogging()
        {
            if (this.FirmwareVersion == ConstantTable.Get(28444))
            {
                // && binds tighter than ||, so this reads (major equals A and minor at least B) or
                // major above C. For example, with A=1, B=2 and C=1, revisions 1.3 and 2.0 pass
                // while 1.1 does not.
                if (this.RevisionMajor == ConstantTable.Get(28448) && this.RevisionMinor >= ConstantTable.Get(28452) || this.RevisionMajor > ConstantTable.Get(28456))
                {
                    return ConstantTable.Get(28460) != 0;
                }
            }
            return ConstantTable.Get(28464) != 0;
        }
        /// <summary>
        /// Each firmware value has its own revision threshold, and firmware matched by no branch
        /// falls to the last constant.
        /// </summary>
        protected override bool UsesLegacyEncoding()
        {
            if (this.FirmwareVersion == ConstantTable.Get(28468))
            {
                if (this.RevisionMajor == ConstantTable.Get(28472) && this.RevisionMinor > ConstantTable.Get(28476) || this.RevisionMajor > ConstantTable.Get(28480))
                {
                    return ConstantTable.Get(28484) != 0;
                }
                return ConstantTable.Get(28488) != 0;
            }
            else if (this.FirmwareVersion == ConstantTable.Get(28492))
            {
                // Two separate major/minor minimums are accepted, plus any major above a third
                // limit.
                if (this.RevisionMajor == ConstantTable.Get(28496) && this.RevisionMinor >= ConstantTable.Get(28500) || (this.RevisionMajor == ConstantTable.Get(28504) && this.RevisionMinor >= ConstantTable.Get(28508) || this.RevisionMajor > ConstantTable.Get(28512)))
                {
                    return ConstantTable.Get(28516) != 0;
                }
                return ConstantTable.Get(28520) != 0;
            }
            else if (this.FirmwareVersion == ConstantTable.Get(28524))
            {
                // Here the major revision is compared with a literal 0 rather than a table value.
                if (this.RevisionMajor == 0 && this.RevisionMinor >= ConstantTable.Get(28528) || this.RevisionMajor > ConstantTable.Get(28532))
                {
                    return ConstantTable.Get(28536) != 0;
                }
                return ConstantTable.Get(28540) != 0;
            }
            else if (this.FirmwareVersion == ConstantTable.Get(28544))
            {
                return ConstantTable.Get(28548) != 0;
            }
            else if (this.FirmwareVersion == ConstantTable.Get(28552) || this.FirmwareVersion == ConstantTable.Get(28556))
            {
                return ConstantTable.Get(28560) != 0;
            }
            else if (this.FirmwareVersion == ConstantTable.Get(28564))
            {
                return ConstantTable.Get(28568) != 0;
            }
            return ConstantTable.Get(28572) != 0;
        }
        /// <summary>
        /// This has the same branch shape as UsesLegacyEncoding but reads its own constants, so the
        /// two answers can differ for one device, and editing one leaves the other as it is.
        /// </summary>
        protected override bool SupportsExtendedTiming()
        {
            if (this.FirmwareVersion == ConstantTable.Get(28576))
            {
                if (this.RevisionMajor == ConstantTable.Get(28580) && this.RevisionMinor >= ConstantTable.Get(28584) || this.RevisionMajor > ConstantTable.Get(28588))
                {
                    return ConstantTable.Get(28592) != 0;
                }
                return ConstantTable.Get(28596) != 0;
            }
            else if (this.FirmwareVersion == ConstantTable.Get(28600))
            {
                if (this.RevisionMajor == ConstantTable.Get(28604) && this.RevisionMinor >= ConstantTable.Get(28608) || (this.RevisionMajor == ConstantTable.Get(28612) && this.RevisionMinor >= ConstantTable.Get(28616) || this.RevisionMajor > ConstantTable.Get(28620)))
                {
                    return ConstantTable.Get(28624) != 0;
                }
                return ConstantTable.Get(28628) != 0;
            }
            else if (this.FirmwareVersion == ConstantTable.Get(28632))
            {
                if (this.RevisionMajor == 0 && this.RevisionMinor >= ConstantTable.Get(28636) || this.RevisionMajor > ConstantTable.Get(28640))
                {
                    return ConstantTable.Get(28644) != 0;
                }
                return ConstantTable.Get(28648) != 0;
            }
            else if (this.FirmwareVersion == ConstantTable.Get(28652))
            {
                return ConstantTable.Get(28656) != 0;
            }
            else if (this.FirmwareVersion == ConstantTable.Get(28660) || this.FirmwareVersion == ConstantTable.Get(28664))
            {
                return ConstantTable.Get(28668) != 0;
            }
            return ConstantTable.Get(28672) != 0;
        }
    }
}
