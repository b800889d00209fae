/*
 * Opens, reconnects and configures a device link for a partial DraveFenHandle, and builds a
 * profile object from three identifying bytes. Open checks access and device state, may verify the
 * attached device against loaded info, waits while the handle is locked, connects through
 * device.ConnectDevice and registers the account. FetchData reconnects and hands back register
 * snapshots taken before and after a buffer refresh. The methods share the ErrorCode field, which
 * most of them overwrite and which later checks read, as well as the device, Channel and Product
 * members. Flags, thresholds, delays and result codes are read from ConstantTable rather than
 * written inline.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using FTD2XX_NET;
using System.Diagnostics;
using System.Threading;
using Calibration;

namespace DraveFen.SDK.DraveFenIO
{
    public partial class DraveFenHandle : BaseObject, IDisposable
    {
        #region Methods

#pragma warning disable 219, 162
        internal ERROR_CODES Open(ProductInfo devSelObject)
        {
            // Starting value of the flag that decides whether the device-detection block runs; the
            // checks below may replace it.
            bool skipDeviceCheck = ConstantTable.GetValue(46752) != 0;

            if (RuntimeConfiguration.FeatureEnabled)
                ByteUtilities.ResetCultureCache();

            #region Check Communications
            // The access check's result stays in ErrorCode, and the device and product checks
            // below read that stored value.
            ErrorCode = CheckAccess(ConstantTable.GetValue(46756) != 0);
            if (ErrorCode != ERROR_CODES.SUCCESS)
                return ErrorCode;
            #endregion

            #region DraveFen File stream
            // Check if the DraveFen is being read from a file stream
            if (device != null && device.FromFile == true)
            {
                // A device backed by a file stream is turned away here, before any detection or
                // connection work starts.
                ErrorCode = (ERROR_CODES)ConstantTable.GetValue(46760);
                return ErrorCode;
            }
            #endregion

            #region     Check Device Used
            // The else binds to the inner if, so skipDeviceCheck is reassigned only when the
            // device is missing and ErrorCode is either SUCCESS or the one tolerated table code.
            if (device == null)
                if (
                    ErrorCode != ERROR_CODES.SUCCESS &&
                    (int)ErrorCode != ConstantTable.GetValue(46764))
                    return ErrorCode;
                else
                    skipDeviceCheck = ConstantTable.GetValue(46768) != 0;

            // Same test as for a missing device, but triggered by an ERROR device type on Product.
            if (Product.DeviceType == DEVICE_TYPE.ERROR)
                if (
                    ErrorCode != ERROR_CODES.SUCCESS &&
                    (int)ErrorCode != ConstantTable.GetValue(46772))
                    return ErrorCode;
                else
                    skipDeviceCheck = ConstantTable.GetValue(46776) != 0;

            #endregion

            #region Device Detection
            bool deviceVerified = false;
            if (skipDeviceCheck == false)
            {
                // Detection runs only when the interface status has the flag named by the table
                // value.
                if (interfaceInfo.StatusFlags.HasFlag((INTERFACE_STATUS)ConstantTable.GetValue(46780)))
                {
                    BranchInstruction tmpInfo = ReadingSummaryHolder.Current;

                    // LoadDevice fills tmpInfo by reference, starting from
                    // ReadingSummaryHolder.Current, and any failure ends Open before connecting.
                    ErrorCode = LoadDevice(ref tmpInfo);
                    if (ErrorCode != ERROR_CODES.SUCCESS)
                        return ErrorCode;

                    // Super users are checked on DeviceID alone. For other users, a firmware range
                    // test and a serial comparison together decide whether Open aborts.
                    if (DeviceSettings2.Instance.SuperUser)
                    {
                        if (tmpInfo.DeviceID != device.DeviceID)
                        {
                            ErrorCode = (ERROR_CODES)ConstantTable.GetValue(46784);
                            ErrorDetails = StringTable.GetString(8569);
                            return ErrorCode;
                        }
                    }
                    else if (
                        !(((tmpInfo.FirmwareVersion >= ConstantTable.GetValue(46788)) &&
                           (tmpInfo.FirmwareVersion <= ConstantTable.GetValue(46792))) ||
                          (StringEquality.Compare(device.SerialNumber, tmpInfo.SerialNumber) == false)))
                    {
                        ErrorCode = (ERROR_CODES)ConstantTable.GetValue(46796);
                        ErrorDetails = StringTable.GetString(8672);

                        // abort mission
                        return ErrorCode;
                    }

                    // Reached only after the loaded info has passed the check that applies to the
                    // current user.
                    deviceVerified = true;
                }
            }

            // If detection was skipped or did not verify the device, a ReadData request built from
            // table arguments is sent on Channel instead.
            if (deviceVerified == false)
                Channel.ReadData(
                    (uint)ConstantTable.GetValue(46800),
                    (uint)ConstantTable.GetValue(46804),
                    (StepCode)ConstantTable.GetValue(46808),
                    (byte)ConstantTable.GetValue(46812),
                    (ushort)ConstantTable.GetValue(46816));
            #endregion

            #region     Reset and wipe
            // The loop runs a fixed number of steps set by the table, sleeping in a step only
            // while Locked is true. The wait is therefore bounded and does not watch Locked
            // continuously.
            for (int index = ConstantTable.GetValue(46820); index < ConstantTable.GetValue(46832); index += ConstantTable.GetValue(46828))
            {
                if (Locked == true)
                    Thread.Sleep(ConstantTable.GetValue(46824));
            }

            // The try covers the optional delay and the connect call. Any exception is written to
            // Trace and turned into a table error code, and Open returns at once.
            try
            {
                if (ByteUtilities.IsBasicDevice(devSelObject.DeviceType))
                {
                    Thread.Sleep(ConstantTable.GetValue(46836));
                }


                // ConnectDevice receives this handle along with the session and selection, plus
                // two boolean flags from the table.
                ErrorCode = device.ConnectDevice(Session, devSelObject, this, ConstantTable.GetValue(46840) != 0, ConstantTable.GetValue(46844) != 0);
            }
            
            catch (Exception ex)
                {
                Trace.WriteLine(ex.ToString());
                ErrorCode = (ERROR_CODES)ConstantTable.GetValue(46848);
                return ErrorCode;
            }
            

            // The account is registered only after a successful connect, and its result replaces
            // ErrorCode.
            if (ErrorCode == ERROR_CODES.SUCCESS)
            {
                ErrorCode = UserServer.RegisterAccount(devSelObject.ChannelInfo, devSelObject.UserInfo);
            }
            #endregion

            // Six device types from the table get an extra delay before returning, whatever
            // ErrorCode holds at that point.
            if ((int)devSelObject.DeviceType == ConstantTable.GetValue(46852) ||
                (int)devSelObject.DeviceType == ConstantTable.GetValue(46856) ||
                (int)devSelObject.DeviceType == ConstantTable.GetValue(46860) ||
                (int)devSelObject.DeviceType == ConstantTable.GetValue(46864) ||
                (int)devSelObject.DeviceType == ConstantTable.GetValue(46868) ||
                (int)devSelObject.DeviceType == ConstantTable.GetValue(46872))
                Thread.Sleep(ConstantTable.GetValue(46876));

            return ErrorCode;
        }



        /// <summary>
        /// Reconnects and, on success, fills both ref arrays. If the connect fails with any other
        /// code, the caller's arrays are left as they were.
        /// </summary>
        internal ERROR_CODES FetchData(ProductInfo devSelObject, ref byte[] oldRegisters, ref byte[] newRegisters)
        {
            #region     Check Device Used
            // Unlike Open, there is no else branch here, so a tolerated code simply falls through
            // to the connect.
            if (device == null)
                if (ErrorCode != ERROR_CODES.SUCCESS && (int)ErrorCode != ConstantTable.GetValue(46880))
                    return ErrorCode;


            if (Product.DeviceType == DEVICE_TYPE.ERROR)
                if (ErrorCode != ERROR_CODES.SUCCESS && (int)ErrorCode != ConstantTable.GetValue(46884))
                    return ErrorCode;

            #endregion

            #region     Reset and wipe
            try
            {
                ErrorCode = device.ConnectDevice(Session, devSelObject, this, ConstantTable.GetValue(46888) != 0, ConstantTable.GetValue(46892) != 0);
                // Besides SUCCESS, one more table code still counts as good enough to read the
                // registers.
                if ((ErrorCode == ERROR_CODES.SUCCESS)||((int)ErrorCode == ConstantTable.GetValue(46896)))
                {
                    // The old snapshot must be taken before RefreshBuffers runs. The new one is
                    // taken after, so the two arrays show the state on either side of the refresh.
                    oldRegisters = device.AccumulatedData.ToArray();

                    device.RefreshBuffers();

                    newRegisters = ByteUtilities.CloneBytes(device.NewRegisters);
                }
            }

            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                ErrorCode = (ERROR_CODES)ConstantTable.GetValue(46900);
                return ErrorCode;
            }
            #endregion

            return ErrorCode;
        }
        #endregion

        /// <summary>
        /// A null or disposed Channel returns RefreshErrorState without trying to change the speed.
        /// </summary>
        internal ERROR_CODES SetSpeed(INTERFACE_SPEED speedin, byte deviceId = 0)
        {
            if (Channel == null || Channel.Disposed == true)
                return RefreshErrorState();

            ReadingKind retValue = Channel.SetBaudRate(speedin, deviceId, (byte)ConstantTable.GetValue(46904));

            // When SetBaudRate fails, UpdateCommError runs before ErrorCode is set. The success
            // path returns a table code and leaves the ErrorCode field as it was.
            if (retValue != ReadingKind.USBIO_ERR_SUCCESS)
            {
                UpdateCommError();

                ErrorCode = (ERROR_CODES)ConstantTable.GetValue(46908);
                return ErrorCode;
            }


            return (ERROR_CODES)ConstantTable.GetValue(46912);
        }


        internal ERROR_CODES SetLedMode(LED_MODE mode)
        {
            // The LED mode is written only when the firmware version is above one table value or
            // equal to another. Either way the same code is returned.
            if (Channel.FirmwareVersion > ConstantTable.GetValue(46916) || Channel.FirmwareVersion == ConstantTable.GetValue(46920))
            {
                Channel.LEDMode = mode;
            }

            return (ERROR_CODES)ConstantTable.GetValue(46924);
        }



        /// <summary>
        /// Picks a profile type from b0 minus a table base, for example b0 equal to the base plus 5
        /// selects the dated, extended or lite branch. Only cases 2, 4 and 5 also look at b2 or b1.
        /// </summary>
        internal BranchInstruction CreateRequest(byte b0, byte b1, uint b2)
        {
            // isCached is set on entry and reset only on the path that returns null.
            this.isCached = ConstantTable.GetValue(46928) != 0;

            switch (b0 - ConstantTable.GetValue(46932))
            {
                case 0:
                    return (new StandardDeviceProfile(b2));
                case 1:
                    return (new MinimalProfile());
                case 2:
                    if (b2 < (uint)ConstantTable.GetValue(46936))
                        return new BasicDeviceProfile2();
                    else
                        return (new CompactDeviceProfile());
                case 3:
                    return (new DraveFenDeviceV2(ConstantTable.GetValue(46968) != 0));
                case 4:
                    if (b1 > ConstantTable.GetValue(46940))
                        return (new ExtendedLoggerProfile());
                    else
                        return (new DefaultProductInfoParser());
                case 5:
                    // The b2 thresholds are tested in order, so a value above the first one always
                    // gives DatedDeviceProfile, and the second test only matters below it.
                    if (b2 > (uint)ConstantTable.GetValue(46944))
                        return (new DatedDeviceProfile(ConstantTable.GetValue(46948) != 0));
                    if (b2 > (uint)ConstantTable.GetValue(46952))
                        return (new ExtendedDeviceProfile2(ConstantTable.GetValue(46956) != 0, ConstantTable.GetValue(46960) != 0));
                    return (new LiteProductConfig(ConstantTable.GetValue(46964) != 0));
                case 6:
                    return (new SecondaryDeviceConfig());
                case 7:
                    return (new ProductProfileStandard());
                case 8:
                    return (new BasicDeviceProfile());
                case 9:
                    return (new RecordingDeviceProfile());
                case 10:
                    return (new TicProductInfo());
                case 11:
                    return (new LogProfile());
                case 15:
                    return (new ExtendedDeviceConfig());
                case 17:
                    return (new SensorProductHandler());
                case 18:
                    return (new DraveFenDeviceBase2());
                case 19:
                    return (new SecondaryDeviceProfile3());
            }

            // Offsets 12 to 14, 16 and everything outside 0 to 19 end up here and return null.
            this.isCached = ConstantTable.GetValue(46972) != 0;

            return null;
        }
    }
}
