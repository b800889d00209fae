/*
 * Helpers that classify device types, normalize a raw serial, derive hashes and check bytes, find
 * a byte pattern in a buffer, and decode one daily statistics record into temperature extremes,
 * alarm flags and durations. Every threshold, index, mask, factor and return flag is read from
 * ConstantTable by offset, so a method's behaviour depends on those table entries as much as on
 * its arguments. The methods are static and independent: none keeps state between calls, and each
 * hashing call builds its own hasher.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Management;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.IO;
namespace Calibration {
internal sealed partial class ByteUtilities {
/// <summary>
/// Compares the device type's integer value with 26 table entries; any match returns one
/// table-derived flag, and every other value returns a second one.
/// </summary>
internal static bool IsExtendedDevice(DraveFen.SDK.DraveFenIO.DEVICE_TYPE deviceType) {
if ((int)deviceType ==ConstantTable.GetInt32(0x189DC)||(int)deviceType ==ConstantTable.GetInt32(0x189E0)||(int)deviceType ==ConstantTable.GetInt32(0x189E4)||(int)deviceType ==ConstantTable.GetInt32(0x189E8)||(int)deviceType ==ConstantTable.GetInt32(0x189EC)||(int)deviceType ==ConstantTable.GetInt32(0x189F0)||(int)deviceType ==ConstantTable.GetInt32(0x189F4)||(int)deviceType ==ConstantTable.GetInt32(0x189F8)||(int)deviceType ==ConstantTable.GetInt32(0x189FC)||(int)deviceType ==ConstantTable.GetInt32(0x18A00)||(int)deviceType ==ConstantTable.GetInt32(0x18A04)||(int)deviceType ==ConstantTable.GetInt32(0x18A08)||(int)deviceType ==ConstantTable.GetInt32(0x18A0C)||(int)deviceType ==ConstantTable.GetInt32(0x18A10)||(int)deviceType ==ConstantTable.GetInt32(0x18A14)||(int)deviceType ==ConstantTable.GetInt32(0x18A18)||(int)deviceType ==ConstantTable.GetInt32(0x18A1C)||(int)deviceType ==ConstantTable.GetInt32(0x18A20)||(int)deviceType ==ConstantTable.GetInt32(0x18A24)||(int)deviceType ==ConstantTable.GetInt32(0x18A28)||(int)deviceType ==ConstantTable.GetInt32(0x18A2C)||(int)deviceType ==ConstantTable.GetInt32(0x18A30)||(int)deviceType ==ConstantTable.GetInt32(0x18A34)||(int)deviceType ==ConstantTable.GetInt32(0x18A38)||(int)deviceType ==ConstantTable.GetInt32(0x18A3C)||(int)deviceType ==ConstantTable.GetInt32(0x18A40))
return ConstantTable.GetInt32(0x18A44)!=0;
return ConstantTable.GetInt32(0x18A48)!=0;
}
/// <summary>
/// Same shape as IsExtendedDevice, but over four table entries and its own pair of result flags.
/// </summary>
internal static bool IsBasicDevice(DraveFen.SDK.DraveFenIO.DEVICE_TYPE deviceType) {
if ((int)deviceType ==ConstantTable.GetInt32(0x18A4C)||(int)deviceType ==ConstantTable.GetInt32(0x18A50)||(int)deviceType ==ConstantTable.GetInt32(0x18A54)||(int)deviceType ==ConstantTable.GetInt32(0x18A58))
return ConstantTable.GetInt32(0x18A5C)!=0;
return ConstantTable.GetInt32(0x18A60)!=0;
}
/// <summary>
/// The raw bytes are ASCII-decoded and passed through SanitizeAscii first. The result is replaced
/// by ComputeTwoCharChecksum's output only if all three tests pass: it is longer than a table
/// length, the upper-cased byte at a table index lies strictly inside a table range, and its length
/// equals a second table length. Otherwise the sanitized string is returned unchanged.
/// </summary>
internal static string NormalizeSerial(byte[] rawSerial) {
string serial=SanitizeAscii(System.Text.Encoding.ASCII.GetString(rawSerial));
if (serial.Length>ConstantTable.GetInt32(0x18A64)){
byte firstChar=System.Text.Encoding.ASCII.GetBytes(serial.ToUpper())[ConstantTable.GetInt32(0x18A68)];
if (firstChar>ConstantTable.GetInt32(0x18A6C)&&firstChar<ConstantTable.GetInt32(0x18A70)){
if (serial.Length==ConstantTable.GetInt32(0x18A74)){
serial=ComputeTwoCharChecksum(serial);
}
}
}
return serial;
}
internal static byte[] ComputeKeyedHash(byte[] data) {
// Four integer parameters and one boolean flag all come from the table, so changing any of those
// entries changes every hash this method produces.
HashParameters parameters=new HashParameters(ConstantTable.GetInt32(0x18A78),ConstantTable.GetInt32(0x18A7C),(uint)ConstantTable.GetInt32(0x18A80),(uint)ConstantTable.GetInt32(0x18A84),ConstantTable.GetInt32(0x18A88)!=0);
KeyedHasher hasher=new KeyedHasher(parameters);
byte[] hash=hasher.ComputeHash(data);
return hash;
}
/// <summary>
/// Keys an HmacDigest with the key KeyProvider returns for a table-selected kind and builds a small
/// table-sized result array from the digest.
/// </summary>
internal static byte[] ComputeCheckBytes(byte[] data){
HmacDigest digest=new HmacDigest(KeyProvider.GetKey((BrowsableFlagKind)ConstantTable.GetInt32(0x18A8C)));
byte[] hash=digest.ComputeHash(data);
byte[] result=ByteArrayFactory.Create(ConstantTable.GetInt32(0x18A90));
// If the digest length differs from the expected table length, two result slots get fixed table
// values and no hash byte is used.
if ((int)ArrayHelper.GetLength(hash)!=ConstantTable.GetInt32(0x18A94)){
result[ConstantTable.GetInt32(0x18A98)]=(byte)ConstantTable.GetInt32(0x18A9C);
result[ConstantTable.GetInt32(0x18AA0)]=(byte)ConstantTable.GetInt32(0x18AA4);
}
else{
// The first check byte is a table constant minus the modulo of two summed hash bytes. The second
// is chained from that first result byte plus a third hash byte. Convert.ToByte throws
// OverflowException if either difference falls outside 0 to 255.
result[ConstantTable.GetInt32(0x18AA8)]=System.Convert.ToByte(ConstantTable.GetInt32(0x18AAC)-(hash[ConstantTable.GetInt32(0x18AB0)]+hash[ConstantTable.GetInt32(0x18AB4)])%ConstantTable.GetInt32(0x18AB8));
result[ConstantTable.GetInt32(0x18ABC)]=System.Convert.ToByte(ConstantTable.GetInt32(0x18AC0)-(result[ConstantTable.GetInt32(0x18AC4)]+hash[ConstantTable.GetInt32(0x18AC8)])%ConstantTable.GetInt32(0x18ACC));
}
return result;
}
/// <summary>
/// Naive forward scan. At each buffer index whose byte equals the pattern's table-indexed byte, and
/// where the whole pattern still fits, it compares the pattern byte by byte. A pattern shorter than
/// that index throws on the first comparison.
/// </summary>
internal static int IndexOfSequence(byte[] pattern,byte[] buffer){
int position=ConstantTable.GetInt32(0x18AD0);
int index=ConstantTable.GetInt32(0x18AD4);
while (index<(int)ArrayHelper.GetLength(buffer)){
if (buffer[index]==pattern[ConstantTable.GetInt32(0x18AD8)]){
if (index+(int)ArrayHelper.GetLength(pattern)<=(int)ArrayHelper.GetLength(buffer)){
// The candidate start is recorded before the inner comparison, but only returned once the last
// pattern offset has matched.
position=index;
int offset=ConstantTable.GetInt32(0x18ADC);
while (offset<(int)ArrayHelper.GetLength(pattern)){
if (pattern[offset]!=buffer[offset+index])
break;
if (offset==(int)ArrayHelper.GetLength(pattern)-ConstantTable.GetInt32(0x18AE0))
return position;
offset+=ConstantTable.GetInt32(0x18AE4);
}
}
}
index+=ConstantTable.GetInt32(0x18AE8);
}
// With no full match, a table sentinel is returned rather than the last recorded candidate.
return ConstantTable.GetInt32(0x18AEC);
}
/// <summary>
/// Decodes the maximum block, its alarm block, the minimum block and its alarm block in that order,
/// all into a fresh TridDayStats.
/// </summary>
internal static DraveFen.SDK.DraveFenIO.TridDayStats ParseDayStats(byte[] record,bool detectBlank) {
DraveFen.SDK.DraveFenIO.TridDayStats stats=new DraveFen.SDK.DraveFenIO.TridDayStats();
// The byte tests are ANDed bitwise with detectBlank, so when detectBlank is false the decoded
// branch below always runs. When the test holds, the temperature becomes a table sentinel and
// MaxAttributes is left at its default.
if (((record[ConstantTable.GetInt32(0x18AF0)]!=ConstantTable.GetInt32(0x18AF4)?ConstantTable.GetInt32(0x18B00):record[ConstantTable.GetInt32(0x18AF8)]==ConstantTable.GetInt32(0x18AFC)?1:0)&(detectBlank?1:0))!=0){
stats.PeriodMaxTemp=ConstantTable.GetDouble(0x18B04);
}
else{
// The temperature is the sum of four parts: a base chosen by one masked bit, a masked byte times
// an integer factor, a shifted field, and a masked field times a fractional double factor.
stats.PeriodMaxTemp=((record[ConstantTable.GetInt32(0x18B0C)]&ConstantTable.GetInt32(0x18B10))>ConstantTable.GetInt32(0x18B14)?ConstantTable.GetInt32(0x18B1C):ConstantTable.GetInt32(0x18B18))+(record[ConstantTable.GetInt32(0x18B20)]&ConstantTable.GetInt32(0x18B24))*ConstantTable.GetInt32(0x18B28)+((record[ConstantTable.GetInt32(0x18B2C)]&ConstantTable.GetInt32(0x18B30))>>ConstantTable.GetInt32(0x18B34))+(record[ConstantTable.GetInt32(0x18B38)]&ConstantTable.GetInt32(0x18B3C))*ConstantTable.GetDouble(0x18B40);
if ((record[ConstantTable.GetInt32(0x18B48)]&ConstantTable.GetInt32(0x18B4C))>ConstantTable.GetInt32(0x18B50)){
// A further masked bit rescales the whole decoded value by a table factor.
stats.PeriodMaxTemp*=ConstantTable.GetDouble(0x18B54);
}
if ((record[ConstantTable.GetInt32(0x18B5C)]&ConstantTable.GetInt32(0x18B60))>ConstantTable.GetInt32(0x18B64)){
// Attribute bits are only ever ORed in, so flags accumulate from the struct's default value.
stats.MaxAttributes=(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)stats.MaxAttributes|ConstantTable.GetInt32(0x18B68));
}
if ((record[ConstantTable.GetInt32(0x18B6C)]&ConstantTable.GetInt32(0x18B70))>ConstantTable.GetInt32(0x18B74)){
stats.MaxAttributes=(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)stats.MaxAttributes|ConstantTable.GetInt32(0x18B78));
}
}
// When the guard bit is clear, the alarm flag and the duration take table defaults instead of
// being decoded.
if ((record[ConstantTable.GetInt32(0x18B7C)]&ConstantTable.GetInt32(0x18B80))!=0){
stats.UpperAlarmTriggered=(uint)(record[ConstantTable.GetInt32(0x18B84)]&ConstantTable.GetInt32(0x18B88))>(uint)ConstantTable.GetInt32(0x18B8C);
// The duration is four masked or shifted fields, each weighted by its own table multiplier.
// Convert.ToUInt16 throws if the sum leaves the 0 to 65535 range.
stats.DurationAboveUpperAlert=System.Convert.ToUInt16(((record[ConstantTable.GetInt32(0x18B90)]&ConstantTable.GetInt32(0x18B94))>>ConstantTable.GetInt32(0x18B98))*ConstantTable.GetInt32(0x18B9C)+(record[ConstantTable.GetInt32(0x18BA0)]&ConstantTable.GetInt32(0x18BA4))*ConstantTable.GetInt32(0x18BA8)+((record[ConstantTable.GetInt32(0x18BAC)]&ConstantTable.GetInt32(0x18BB0))>>ConstantTable.GetInt32(0x18BB4))*ConstantTable.GetInt32(0x18BB8)+(record[ConstantTable.GetInt32(0x18BBC)]&ConstantTable.GetInt32(0x18BC0)));
}
else{
stats.UpperAlarmTriggered=ConstantTable.GetInt32(0x18BC4)!=0;
stats.DurationAboveUpperAlert=(ushort)ConstantTable.GetInt32(0x18BC8);
}
// The minimum block mirrors the maximum block, but reads its own record offsets, masks, factors
// and sentinel.
if (((record[ConstantTable.GetInt32(0x18BCC)]!=ConstantTable.GetInt32(0x18BD0)?ConstantTable.GetInt32(0x18BDC):record[ConstantTable.GetInt32(0x18BD4)]==ConstantTable.GetInt32(0x18BD8)?1:0)&(detectBlank?1:0))!=0){
stats.PeriodMinTemp=ConstantTable.GetDouble(0x18BE0);
}
else{
stats.PeriodMinTemp=((record[ConstantTable.GetInt32(0x18BE8)]&ConstantTable.GetInt32(0x18BEC))>ConstantTable.GetInt32(0x18BF0)?ConstantTable.GetInt32(0x18BF8):ConstantTable.GetInt32(0x18BF4))+(record[ConstantTable.GetInt32(0x18BFC)]&ConstantTable.GetInt32(0x18C00))*ConstantTable.GetInt32(0x18C04)+((record[ConstantTable.GetInt32(0x18C08)]&ConstantTable.GetInt32(0x18C0C))>>ConstantTable.GetInt32(0x18C10))+(record[ConstantTable.GetInt32(0x18C14)]&ConstantTable.GetInt32(0x18C18))*ConstantTable.GetDouble(0x18C1C);
if ((record[ConstantTable.GetInt32(0x18C24)]&ConstantTable.GetInt32(0x18C28))>ConstantTable.GetInt32(0x18C2C)){
stats.PeriodMinTemp*=ConstantTable.GetDouble(0x18C30);
}
if ((record[ConstantTable.GetInt32(0x18C38)]&ConstantTable.GetInt32(0x18C3C))>ConstantTable.GetInt32(0x18C40)){
stats.MinAttributes=(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)stats.MinAttributes|ConstantTable.GetInt32(0x18C44));
}
if ((record[ConstantTable.GetInt32(0x18C48)]&ConstantTable.GetInt32(0x18C4C))>ConstantTable.GetInt32(0x18C50)){
stats.MinAttributes=(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)stats.MinAttributes|ConstantTable.GetInt32(0x18C54));
}
}
// Lower-alarm decoding mirrors the upper-alarm block, with its own table-driven fields and
// defaults.
if ((record[ConstantTable.GetInt32(0x18C58)]&ConstantTable.GetInt32(0x18C5C))!=0){
stats.LowerAlarmTriggered=(uint)(record[ConstantTable.GetInt32(0x18C60)]&ConstantTable.GetInt32(0x18C64))>(uint)ConstantTable.GetInt32(0x18C68);
stats.DurationBelowLowerAlert=System.Convert.ToUInt16(((record[ConstantTable.GetInt32(0x18C6C)]&ConstantTable.GetInt32(0x18C70))>>ConstantTable.GetInt32(0x18C74))*ConstantTable.GetInt32(0x18C78)+(record[ConstantTable.GetInt32(0x18C7C)]&ConstantTable.GetInt32(0x18C80))*ConstantTable.GetInt32(0x18C84)+((record[ConstantTable.GetInt32(0x18C88)]&ConstantTable.GetInt32(0x18C8C))>>ConstantTable.GetInt32(0x18C90))*ConstantTable.GetInt32(0x18C94)+(record[ConstantTable.GetInt32(0x18C98)]&ConstantTable.GetInt32(0x18C9C)));
}
else{
stats.LowerAlarmTriggered=ConstantTable.GetInt32(0x18CA0)!=0;
stats.DurationBelowLowerAlert=(ushort)ConstantTable.GetInt32(0x18CA4);
}
return stats;
}
}
}
