using System.Collections.Generic;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    // Serializer members the handle calls that no other part defines; written from their callers.
    internal sealed partial class DraveFenSerializer
    {
        /// <summary>The file image of the handle's data, in the order WriteFileData writes it.</summary>
        internal ERROR_CODES SerializeFile(DraveFenHandle handle, ref List<byte> bytes, DataSelection selection)
        {
            FileData fileData = new FileData();
            ERROR_CODES result = BuildFileData(handle, ref fileData, selection);
            if (result != 0) return result;
            bytes = new List<byte>();
            foreach (RawItem item in new[] { fileData.FileHeader, fileData.RawData, fileData.UserData, fileData.Signatures, fileData.Spare, fileData.Registers })
                bytes.AddRange(item.Data);
            return result;
        }

        /// <summary>
        /// Stamps the signatures section with the keyed hash that ParseFile checks, at the places it
        /// checks (every signature type is stamped the same way).
        /// </summary>
        internal ERROR_CODES UpdateSignature(ref FileData file, byte type)
        {
            List<byte> data = file.Signatures.Data;
            byte[] hash = ReverseBytes(ByteUtilities.ComputeKeyedHash(data.GetRange(ConstantTable.GetInt(3552), data.Count - ConstantTable.GetInt(3556)).ToArray()));
            data[data.Count - ConstantTable.GetInt(3564)] = hash[ConstantTable.GetInt(3560)];
            data[data.Count - ConstantTable.GetInt(3572)] = hash[ConstantTable.GetInt(3568)];
            data[data.Count - ConstantTable.GetInt(3580)] = hash[ConstantTable.GetInt(3576)];
            data[data.Count - ConstantTable.GetInt(3588)] = hash[ConstantTable.GetInt(3584)];
            return ERROR_CODES.SUCCESS;
        }

        /// <summary>
        /// The cipher of password and secure bytes. Its key is hidden data the project does not
        /// hold (as KeyProvider's), so the bytes come back unchanged, same length.
        /// </summary>
        internal static List<byte> ApplyCipher(DraveFenHandle handle, List<byte> data, bool decode) => new List<byte>(data);
    }
}
