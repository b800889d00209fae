/*
 * Loads a device image into this handle from a file on disk (LoadFile) or from a byte list
 * (LoadFromBytes), and reads product data from a connected device (ReadProduct). Both load paths
 * parse the bytes with a DraveFenSerializer into a FileData and pass it to ParseFileData, which
 * fills Product, deviceTypeCode and signatures. Depending on the file version, ParseFileData
 * either deserializes a ProductInfo directly or parses blocks and replays them through
 * device.ReadLoggerData. Results come back as ERROR_CODES and are mirrored in the shared ErrorCode
 * and ErrorDetails fields, while Payload keeps the raw bytes of an accepted image. ReadProduct
 * reuses the Product, device, Channel, CachedBytes and disposed state left by earlier calls, so
 * its path depends on whether an image was loaded first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Linq;
using System.Runtime.CompilerServices;
using Calibration;

namespace DraveFen.SDK.DraveFenIO
{
    public partial class DraveFenHandle : BaseObject, IDisposable
    {
        /// <summary>
        /// Handles a state change notification.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Arguments</param>
        internal void HandleStateChanged(object sender, EventArgs e)
        {
            // CacheValid is set from a ConstantTable flag before the channel reads again. The
            // sender and e arguments are not used.
            CacheValid = ConstantTable.GetInt32(45392) != 0;
            Channel.ReadBytes();
        }

        /// <summary>
        /// Enables or disables the channel from a ConstantTable flag. If the last communication
        /// error is USBIO_ERR_SUCCESS, it returns a ConstantTable code and leaves ErrorCode
        /// unchanged. Otherwise it refreshes the communication error, stores a different
        /// ConstantTable code in ErrorCode and returns that code.
        /// </summary>
        internal ERROR_CODES GetLastError()
        {
            Channel.SetEnabled(ConstantTable.GetInt32(45396) != 0);
            if (Channel.LastCommError == ReadingKind.USBIO_ERR_SUCCESS)
            {
                return (ERROR_CODES)ConstantTable.GetInt32(45400);
            }
            UpdateCommError();
            ErrorCode = (ERROR_CODES)ConstantTable.GetInt32(45404);
            return ErrorCode;
        }

        internal ERROR_CODES LoadFile(string FileName, SENSOR_SCALE Scale)
        {
            try
            {
                // A missing file returns early, and neither ErrorCode nor ErrorDetails is touched.
                if (!File.Exists(FileName))
                {
                    return (ERROR_CODES)ConstantTable.GetInt32(45408);
                }
                FileData ffile = new FileData();
                string Details = "";
                DraveFenSerializer Image = new DraveFenSerializer();
                // The serializer fills ffile and Details by reference. Details is copied to
                // ErrorDetails even when loading fails, so callers can read the reason.
                ErrorCode = Image.LoadSignatureFile(FileName, ref ffile, ref Details, this);
                ErrorDetails = Details;
                if (ErrorCode != ERROR_CODES.SUCCESS) return ErrorCode;

                ErrorCode = ParseFileData(ffile, Scale, Image);
                // Besides SUCCESS, one more ConstantTable code counts as a usable load. Only then
                // are filePath, the validation result and Payload set. ValidateUser's result
                // replaces the parse code in ErrorCode.
                if (ErrorCode == ERROR_CODES.SUCCESS || (int)ErrorCode == ConstantTable.GetInt32(45412))
                {
                    filePath = FileName;
                    ErrorCode = UserServer.ValidateUser(FileName);
                    // Payload is read again from disk as raw bytes, apart from what the serializer
                    // parsed.
                    Payload = File.ReadAllBytes(FileName);
                }
                return ErrorCode;
            }
            catch (Exception ex)
            {
                // Any exception is written with its full text to the session log and mapped to a
                // fixed error code, so it does not reach the caller.
                ByteUtilities.AppendSessionLog(StringJoiner4.Join(ByteUtilities.GetDefaultString(), StringTable.GetString(7464), ByteUtilities.GetDefaultString(), ex.ToString()));
                ErrorDetails = StringTable.GetString(7517);
                return (ERROR_CODES)ConstantTable.GetInt32(45416);
            }
        }

        /// <summary>
        /// Processes the parsed file data into runtime values.
        /// </summary>
        /// <param name="File">FileData produced by the serializer</param>
        /// <param name="Scale">Sensor Scale to use</param>
        /// <param name="Image">Serializer instance</param>
        /// <returns>Error code</returns>
        private ERROR_CODES ParseFileData(FileData File, SENSOR_SCALE Scale, DraveFenSerializer Image)
        {
            try
            {

                // currentScale is stored before parsing, so it changes even when parsing fails.
                currentScale = Scale;
                // Versions inside an inclusive ConstantTable range carry a serialized ProductInfo
                // in RawData. All other versions go through ParseFileBlock and ReadLoggerData.
                if (File.FileVersion >= ConstantTable.GetInt32(45420) && File.FileVersion <= ConstantTable.GetInt32(45424))
                {
                    try
                    {
                        // A deserialization failure is caught and turned into its own error code,
                        // leaving Product as it was.
                        Product = ByteUtilities.Deserialize<ProductInfo>(File.RawData.Data.ToArray(), ConstantTable.GetInt32(45428) != 0);
                    }
                    catch
                    {
                        ErrorCode = (ERROR_CODES)ConstantTable.GetInt32(45432);
                        return ErrorCode;
                    }

                    // The value stored here decides whether ReadProduct later returns straight
                    // through ApplyProductScale.
                    disposed = ConstantTable.GetInt32(45436) != 0;
                }
                else
                {
                    ErrorCode = ParseFileBlock(ref Product, File, Image);
                    if (ErrorCode != ERROR_CODES.SUCCESS) return ErrorCode;
                    // device.FromFile is set before ReadLoggerData runs. While it is true,
                    // ReadProduct skips authentication, reconnection and SetBusy.
                    device.FromFile = ConstantTable.GetInt32(45440) != 0;
                    ErrorCode = device.ReadLoggerData(Session, ref Product, Channel, this, ConstantTable.GetInt32(45444) != 0, ConstantTable.GetInt32(45448) != 0, ConstantTable.GetInt32(45452) != 0, ConstantTable.GetInt32(45456) != 0);
                }

                // This runs after both branches, so deviceTypeCode always follows the Product just
                // parsed.
                deviceTypeCode = (UInt32)Product.DeviceType;

                // Signatures are parsed only when the signature section count exceeds a
                // ConstantTable threshold. Otherwise the earlier signatures list stays.
                if (File.Signatures.Count > ConstantTable.GetInt32(45460))
                {
                    signatures = Image.ParseSignatures(File.Signatures.Data);
                }

                return ErrorCode;
            }
            catch
            {
                // Any other exception becomes a fixed code, with a message string stored in
                // ErrorDetails.
                ErrorDetails = StringTable.GetString(7592);
                return (ERROR_CODES)ConstantTable.GetInt32(45464);
            }
        }

        internal ERROR_CODES LoadFromBytes(List<byte> ChunkData, SENSOR_SCALE Scale, string FileName)
        {
            try
            {
                // The chunk is copied, so ParseFile is given its own list rather than the
                // caller's, while Payload later takes ChunkData itself.
                List<byte> c = new List<byte>(ChunkData);
                FileData ffile = new FileData();
                string Details = "";
                DraveFenSerializer Image = new DraveFenSerializer();
                ErrorCode = Image.ParseFile(c, ref ffile, ref Details);
                ErrorDetails = Details;
                if (ErrorCode != ERROR_CODES.SUCCESS)
                {
                    return ErrorCode;
                }

                ErrorCode = ParseFileData(ffile, Scale, Image);

                // Same acceptance rule as LoadFile, but filePath is not set on this path.
                if (ErrorCode == ERROR_CODES.SUCCESS || (int)ErrorCode == ConstantTable.GetInt32(45468))
                {
                    Payload = ChunkData.ToArray();
                    if (StringEquality.Compare(FileName, ""))
                    {
                        ErrorCode = UserServer.ValidateUser(FileName);
                    }
                }
                return ErrorCode;
            }
            catch
            {
                ErrorDetails = StringTable.GetString(7517);
                return (ERROR_CODES)ConstantTable.GetInt32(45472);
            }
        }

        /// <summary>
        /// Parses a chunk only to pull out its signatures. The caller gets a deep copy, so edits to
        /// Signatures leave this.signatures unchanged. When the count is at or below the threshold,
        /// Signatures keeps whatever the caller passed in.
        /// </summary>
        internal ERROR_CODES ReadSignatures(List<byte> ChunkData, ref List<DigitalSignature> Signatures)
        {
            List<byte> c = new List<byte>(ChunkData);
            FileData ffile = new FileData();
            string Details = "";
            DraveFenSerializer Image = new DraveFenSerializer();
            ErrorCode = Image.ParseFile(c, ref ffile, ref Details);
            ErrorDetails = Details;

            if (ffile.Signatures.Count > ConstantTable.GetInt32(45476))
            {
                this.signatures = Image.ParseSignatures(ffile.Signatures.Data);
                Signatures = ByteUtilities.DeepCopy<List<DigitalSignature>>(this.signatures);
            }

            return ErrorCode;
        }


        /// <summary>
        /// Fills productInfo either from a live device through ConnectDevice and ReadLoggerData or
        /// from state left by a file load. Product then holds a deep copy of the result.
        /// </summary>
        internal ERROR_CODES ReadProduct(ref ProductInfo productInfo, bool uploadFromDevice, bool ConfigRef, SENSOR_SCALE Scale,
                                            bool SkipShutDown = false, bool SkipReset = false)
        {
            // ShutDownAftererror can be changed for some devices below. It decides whether one
            // ReadLoggerData result code is rewritten.
            bool ShutDownAftererror = ConstantTable.GetInt32(45480) != 0;
            currentScale = Scale;
            if (disposed)
            {
                return ApplyProductScale(ref productInfo, Scale);
            }

            if (RuntimeConfiguration.FeatureEnabled) ByteUtilities.ResetCultureCache();

            // ConnectDevice runs for one Product device type, when SkipShutDown is requested, or
            // for another type that was not loaded from a file. Otherwise only the stored Version
            // is copied. After connecting, SkipShutDown is overwritten from ConstantTable, so the
            // caller's value does not reach ReadLoggerData on this path.
            if ((int)Product.DeviceType == ConstantTable.GetInt32(45484) || SkipShutDown || ((int)Product.DeviceType == ConstantTable.GetInt32(45488) && !device.FromFile))
            {
                ErrorCode = ConnectDevice(ref productInfo, ConstantTable.GetInt32(45492) != 0, ConfigRef);
                SkipShutDown = ConstantTable.GetInt32(45496) != 0;
                if (ErrorCode != ERROR_CODES.SUCCESS)
                {
                    UpdateCommError();
                    return ErrorCode;
                }
            }
            else
            {
                productInfo.Version = Product.Version;
            }

            // For the matching model or either device ID, a false ConfigRef is replaced from
            // ConstantTable, and ShutDownAftererror is changed along with it.
            if ((int)device.DeviceModel == ConstantTable.GetInt32(45500) || (int)device.DeviceID == ConstantTable.GetInt32(45504) || (int)device.DeviceID == ConstantTable.GetInt32(45508))
            {
                if (!ConfigRef)
                {
                    ConfigRef = ConstantTable.GetInt32(45512) != 0;
                    ShutDownAftererror = ConstantTable.GetInt32(45516) != 0;
                }
            }

            bool checkRange;
            // For two models checkRange comes from a ConstantTable flag. For any other model it is
            // true only when the model matches a third value.
            if ((int)device.DeviceModel != ConstantTable.GetInt32(45520) && (int)device.DeviceModel != ConstantTable.GetInt32(45524))
            {
                checkRange = (int)device.DeviceModel == ConstantTable.GetInt32(45528);
            }
            else
            {
                checkRange = ConstantTable.GetInt32(45532) != 0;
            }

            if (checkRange && ConfigRef)
            {
                // Two CachedBytes entries are checked against bounds. A low value in the first
                // entry or a high value in the second stops the call with an error before any
                // logger data is read.
                if (CachedBytes[ConstantTable.GetInt32(45536)] < ConstantTable.GetInt32(45540) || CachedBytes[ConstantTable.GetInt32(45544)] > ConstantTable.GetInt32(45548))
                {
                    ErrorCode = (ERROR_CODES)ConstantTable.GetInt32(45552);
                    return ErrorCode;
                }
            }

            bool reconnect;
            if ((int)device.DeviceModel == ConstantTable.GetInt32(45556) || (int)device.DeviceModel == ConstantTable.GetInt32(45560) || (int)device.DeviceModel == ConstantTable.GetInt32(45564))
            {
                // For three models, reconnect is true when uploadFromDevice equals a ConstantTable
                // flag. Other models use a fixed flag.
                reconnect = uploadFromDevice == (ConstantTable.GetInt32(45568) != 0);
            }
            else
            {
                reconnect = ConstantTable.GetInt32(45572) != 0;
            }

            if (reconnect && ConfigRef)
            {
                if (!device.FromFile)
                {
                    device.Authenticate(Channel, Session, ConstantTable.GetInt32(45576) != 0);
                    // The code from this ConnectDevice is overwritten by the ReadLoggerData call
                    // that follows.
                    ErrorCode = ConnectDevice(ref productInfo, ConstantTable.GetInt32(45580) != 0, ConstantTable.GetInt32(45584) != 0);
                }
            }

            if (Channel.FirmwareVersion == ConstantTable.GetInt32(45588))
            {
                if (!device.FromFile)
                {
                    if ((int)device.DeviceID != ConstantTable.GetInt32(45592) && (int)device.DeviceID != ConstantTable.GetInt32(45596))
                    {
                        Channel.SetBusy(ConstantTable.GetInt32(45600) != 0);
                    }
                }
            }

            ErrorCode = device.ReadLoggerData(Session, ref productInfo, Channel, this, ConfigRef, uploadFromDevice, SkipShutDown, SkipReset);

            // When ShutDownAftererror is set, one specific read code is remapped and the channel's
            // last error is overwritten too.
            if ((int)ErrorCode == ConstantTable.GetInt32(45604) && ShutDownAftererror)
            {
                ErrorCode = (ERROR_CODES)ConstantTable.GetInt32(45608);
                Channel.LastCommError = (ReadingKind)ConstantTable.GetInt32(45612);
            }

            // When a repeat is requested, the interface status is queried first. If the required
            // flag is missing, the call returns RefreshErrorState's result and Product is not
            // updated. Otherwise the read runs once more and ReadRepeat is reset.
            if (device.ReadRepeat)
            {
                Channel.GetInterfaceInfo(interfaceInfo, (ushort)ConstantTable.GetInt32(45616));
                if (!interfaceInfo.StatusFlags.HasFlag((INTERFACE_STATUS)ConstantTable.GetInt32(45620)))
                {
                    return RefreshErrorState();
                }
                ErrorCode = device.ReadLoggerData(Session, ref productInfo, Channel, this, ConfigRef, uploadFromDevice, SkipShutDown, SkipReset);
                device.ReadRepeat = ConstantTable.GetInt32(45624) != 0;
            }

            // A deep copy is stored, so later edits to the caller's productInfo do not change
            // Product.
            Product = ByteUtilities.DeepCopyProductInfo(productInfo);

            if (Channel.LastCommError != ReadingKind.USBIO_ERR_SUCCESS)
            {
                if (ErrorCode == ERROR_CODES.SUCCESS)
                {
                    // A channel error after a successful read becomes an error only when no file
                    // is loaded. With a file, the success stands.
                    if (!HasFile)
                    {
                        UpdateCommError();
                        ErrorCode = (ERROR_CODES)ConstantTable.GetInt32(45628);
                    }
                }
            }

            deviceTypeCode = (UInt32)Product.DeviceType;
            return ErrorCode;
        }


    }
}
