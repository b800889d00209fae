/*
 * Reads the password, user-info and calibration correction sections out of the device image held
 * in RawData, taking every address from the lookup tables passed in. Each text field is read only
 * when a marker byte at its table address is nonzero; the bytes are then sliced, cut at the first
 * zero byte and decoded. Correction items are decoded from fixed-stride records and appended to
 * the chosen sensor's log entry.
 */
using DraveFen.SDK.DraveFenIO;
using System;
using System.Text;
namespace Calibration
{
internal partial class AlertConfigWriter : BranchInstruction
{
#region Implementation
protected override void ReadPasswords(TableInitializer tables, ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
{
if (RawData[(int)tables.PasswordAddresses[ConstantTable.GetInt(22336)]] != 0)
{
// The password is always decoded as UTF-8, whatever the product's code page.
productInfo.Password = System.Text.Encoding.UTF8.GetString(ByteUtilities.TrimAtZeroByte(SliceBuffer(tables.PasswordAddresses[ConstantTable.GetInt(22340)], tables.PasswordAddresses[ConstantTable.GetInt(22344)], RawData)));
}
if (RawData[(int)tables.UserInfoAddresses[ConstantTable.GetInt(22348)]] != 0)
{
// On the legacy path, user info is decoded with productInfo.CodePage, so CodePage must already be
// set before this method runs.
if (UsesLegacyEncoding())
{
System.Text.Encoding c = System.Text.Encoding.GetEncoding((int)productInfo.CodePage);
productInfo.UserInfo = c.GetString(ByteUtilities.TrimAtZeroByte(SliceBuffer(tables.UserInfoAddresses[ConstantTable.GetInt(22352)], tables.UserInfoAddresses[ConstantTable.GetInt(22356)], RawData)));
}
else
{
productInfo.UserInfo = System.Text.Encoding.UTF8.GetString(ByteUtilities.TrimAtZeroByte(SliceBuffer(tables.UserInfoAddresses[ConstantTable.GetInt(22360)], tables.UserInfoAddresses[ConstantTable.GetInt(22364)], RawData)));
}
}
if (RawData[(int)tables.UserInfo2Addresses[ConstantTable.GetInt(22368)]] != 0)
{
// The second user-info field is read only for multi-sensor products, and its length comes from
// productInfo.MaxUserInfo rather than from the table.
if (MultiSensor)
{
if (UsesLegacyEncoding())
{
System.Text.Encoding d = System.Text.Encoding.GetEncoding((int)productInfo.CodePage);
productInfo.UserInfo2 = d.GetString(ByteUtilities.TrimAtZeroByte(SliceBuffer(tables.UserInfo2Addresses[ConstantTable.GetInt(22372)], productInfo.MaxUserInfo, RawData)));
return;
}
productInfo.UserInfo2 = System.Text.Encoding.UTF8.GetString(ByteUtilities.TrimAtZeroByte(SliceBuffer(tables.UserInfo2Addresses[ConstantTable.GetInt(22376)], productInfo.MaxUserInfo, RawData)));
}
}
}
protected override bool ReadCorrectionItems(TableInitializer tables, byte sensorType, int sensorIndex)
{
// CalInstallKey is stored even when the method returns early below.
CalInstallKey = RawData[System.Convert.ToInt32(tables.CalInstallKeyAddresses[ConstantTable.GetInt(22380)])];
if (RawData[System.Convert.ToInt32(tables.CalibrationAddresses[ConstantTable.GetInt(22384)])] == 0)
{
return ConstantTable.GetInt(22388) != 0;
}
// The header byte is split into parts; one part gives CalVersion and another gives the record
// count that bounds the loop.
byte[] calibrationHeader = ByteUtilities.SplitIntoBytes(RawData[System.Convert.ToInt32(tables.CalibrationAddresses[ConstantTable.GetInt(22392)])]);
CalVersion = calibrationHeader[ConstantTable.GetInt(22396)];
try
{
for (int it = ConstantTable.GetInt(22400); it < calibrationHeader[ConstantTable.GetInt(22440)]; it += ConstantTable.GetInt(22436))
{
// Each record's address is the table base plus the loop counter times a fixed stride.
uint address = System.Convert.ToUInt32(tables.CorrectionItemAddresses[ConstantTable.GetInt(22404)] + it * ConstantTable.GetInt(22408));
short rawReading = ByteUtilities.ToInt16Safe(System.Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(address, (uint)ConstantTable.GetInt(22412), RawData))));
byte rawCorrection = RawData[System.Convert.ToInt32(address + (uint)ConstantTable.GetInt(22416))];
double reading = System.Convert.ToDouble(rawReading) / ConstantTable.GetDouble(22420);
double correction = System.Convert.ToDouble(ByteUtilities.ToInt16Safe(rawCorrection)) / ConstantTable.GetDouble(22428);
DraveFen.SDK.DraveFenIO.CorrectionItem item = new DraveFen.SDK.DraveFenIO.CorrectionItem(reading, correction);
// Items appended before an exception stay in the list, because the catch below does not remove
// them.
LogEntries[sensorIndex].CorrectionItems.Add(item);
}
}
catch
{
return ConstantTable.GetInt(22444) != 0;
}
return ConstantTable.GetInt(22448) != 0;
}
/// <summary>
/// The tables and productInfo are ignored here; this returns the stored MemorySize, and overrides
/// can use the arguments.
/// </summary>
protected virtual uint GetMemorySize(TableInitializer tables, DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
{
return MemorySize;
}
#endregion
}//class
}//namespace
