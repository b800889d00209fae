using System;
using System.Collections.Generic;
using DraveFen.SDK.DraveFenIO;
using System.Linq;

namespace Calibration
{
internal partial class AlertConfigWriter : BranchInstruction
{
protected bool HasValidLog;
protected bool HasAlternateLog;
protected bool IsLegacyFormat;
protected uint LastLogIndex;
protected uint NominalCapacity;
protected bool IsCalibrated2;
protected int CycleCount;
protected List<byte> LanguageBytes;
public AlertConfigWriter()
{
}
internal static uint ChipBaseOffset = (uint)ConstantTable.GetInt32(31132);
protected sealed override void InitializeDevice()
{
LogSize = (uint)ConstantTable.GetInt32(20104);
MaxLogInterval = (uint)ConstantTable.GetInt32(20108);
MaxRecordDelay = (uint)ConstantTable.GetInt32(20112);
PasswordBytes = (ushort)ConstantTable.GetInt32(20116);
UserInfoBytes = (ushort)ConstantTable.GetInt32(20120);
ChannelInfoBytes = (ushort)ConstantTable.GetInt32(20124);
ChipType = (AlarmSource)ConstantTable.GetInt32(20128);
NominalCapacity = (uint)ConstantTable.GetInt32(20132);
IsBusy2 = ConstantTable.GetInt32(20136) != 0;
LastLogIndex = (uint)ConstantTable.GetInt32(20140);
LanguageBytes = new List<byte>(ConstantTable.GetInt32(20144));
IsCalibrated2 = ConstantTable.GetInt32(20148) != 0;
CycleCount = ConstantTable.GetInt32(20152);
}
protected override bool SupportsExtendedRead()
{
return ConstantTable.GetInt32(20156) != 0;
}
protected virtual uint ReadRecordOffset(TableInitializer table)
{
return (uint)ConstantTable.GetInt32(20160);
}
protected override ushort GetMaxPayloadSize(TableInitializer table, ProductInfo productInfo)
{
// Each capacity is one byte from RawData scaled by a table factor; Convert.ToUInt16 throws
// OverflowException if the product falls outside ushort range.
ushort primaryCapacity = Convert.ToUInt16(RawData[Convert.ToInt32(table.PrimaryCapacityAddress[ConstantTable.GetInt32(20164)])] * ConstantTable.GetInt32(20168));
// With no primary capacity there is nothing to estimate from, so a fixed result is returned before
// any date or rate is read.
if (primaryCapacity == 0)
{
return (ushort)ConstantTable.GetInt32(20172);
}
ushort secondaryCapacity = Convert.ToUInt16(RawData[Convert.ToInt32(table.SecondaryCapacityAddress[ConstantTable.GetInt32(20176)])] * ConstantTable.GetInt32(20180));
// A zero or sentinel secondary capacity falls back to the primary one, so the final division never
// divides by zero here.
if (secondaryCapacity == 0 || secondaryCapacity == ConstantTable.GetInt32(20184))
{
secondaryCapacity = primaryCapacity;
}
DateTime startDate = DecodeDate(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.StartDateAddress[ConstantTable.GetInt32(20188)], table.StartDateAddress[ConstantTable.GetInt32(20192)], RawData))));

// The start date is first read with its bytes reversed; if that gives no date or one older than
// the allowed window, the same bytes are read again in stored order.
if (DateEquality.Invoke(startDate, DateTime.MinValue) || DateBefore.Invoke(startDate, DateMath.Invoke(DateTime.UtcNow, TimeSpan.FromDays(ConstantTable.GetDouble(20196)))))
{
startDate = DecodeDate(ByteUtilities.BytesToUInt32(SliceBuffer(table.StartDateAddress[ConstantTable.GetInt32(20204)], table.StartDateAddress[ConstantTable.GetInt32(20208)], RawData)));
}
// When neither byte order yields a usable start date, elapsed-time loss cannot be computed and the
// result is chosen from battery voltage alone, highest threshold first.
if (DateEquality.Invoke(startDate, DateTime.MinValue) || DateBefore.Invoke(startDate, DateMath.Invoke(DateTime.UtcNow, TimeSpan.FromDays(ConstantTable.GetDouble(20212)))))
{
if (productInfo.BatteryVoltage > ConstantTable.GetInt32(20220))
{
return (ushort)ConstantTable.GetInt32(20224);
}
if (productInfo.BatteryVoltage > ConstantTable.GetInt32(20228))
{
return (ushort)ConstantTable.GetInt32(20232);
}
return (ushort)ConstantTable.GetInt32(20236);
}
double primaryRate = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.PrimaryRateAddress[ConstantTable.GetInt32(20240)], table.PrimaryRateAddress[ConstantTable.GetInt32(20244)], RawData)));
double secondaryRate = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.SecondaryRateAddress[ConstantTable.GetInt32(20248)], table.SecondaryRateAddress[ConstantTable.GetInt32(20252)], RawData)));
// Sentinel raw rates are replaced by a default, with a separate default for one firmware version;
// any other raw rate is scaled down by a fixed divisor.
if (primaryRate == ConstantTable.GetDouble(20256) || primaryRate == ConstantTable.GetDouble(20264))
{
primaryRate = ConstantTable.GetDouble(20272);
if (FirmwareVersion == ConstantTable.GetInt32(20280))
{
primaryRate = ConstantTable.GetDouble(20284);
}
}
else
{
primaryRate /= ConstantTable.GetDouble(20292);
}
if (secondaryRate == ConstantTable.GetDouble(20300) || secondaryRate == ConstantTable.GetDouble(20308))
{
secondaryRate = ConstantTable.GetDouble(20316);
if (FirmwareVersion == ConstantTable.GetInt32(20324))
{
secondaryRate = ConstantTable.GetDouble(20328);
}
}
else
{
secondaryRate /= ConstantTable.GetDouble(20336);
}
// Primary loss is days since the start date, up to the download time, multiplied by the primary
// rate.
double primaryLoss = TimeSpanCalculator.Invoke(productInfo.Downloaded, startDate).TotalDays * primaryRate;
DateTime baseTime = GetBaseTime(table);
// A missing base time is taken as local now, while the start-date check above uses UtcNow.
if (DateEquality.Invoke(baseTime, DateTime.MinValue))
{
baseTime = DateTime.Now;
}
// The base time is moved to the start date only when both dates are set and the comparer orders
// them that way, so secondary loss never counts time the start date rules out.
if (DateTimeComparer.NotEqual(startDate, DateTime.MinValue))
{
if (DateTimeComparer.NotEqual(baseTime, DateTime.MinValue))
{
if (TimeComparer.Invoke(baseTime, startDate))
{
baseTime = startDate;
}
}
}
// This initial value is always replaced by the next line.
double secondaryLoss = ConstantTable.GetDouble(20344);
secondaryLoss = TimeSpanCalculator.Invoke(productInfo.Downloaded, baseTime).TotalDays * secondaryRate;
// Remaining capacity is the primary capacity less both losses, divided by the secondary capacity
// and scaled by a table factor. For example, with a factor of 100, capacities 100 and 100, and
// losses 20 and 10, the result is 70.
int remaining = Convert.ToInt32(ConstantTable.GetDouble(20352) * (primaryCapacity - primaryLoss - secondaryLoss) / secondaryCapacity);
// A negative estimate is clamped to a floor here, so Convert.ToUInt16 below only sees a value
// inside its range.
if (remaining < ConstantTable.GetInt32(20360))
{
remaining = ConstantTable.GetInt32(20364);
}
BattCapLossCalculated = ConstantTable.GetInt32(20368) != 0;

return Convert.ToUInt16(remaining);
}
protected override ushort CalibrateValue(TableInitializer table)
{
// Two calibration bytes are combined, the first shifted up, then divided by a scale and rounded.
var value = (ushort)Math.Round(((CalibrationBytes[ConstantTable.GetInt32(20372)] << ConstantTable.GetInt32(20376)) + CalibrationBytes[ConstantTable.GetInt32(20380)]) / ConstantTable.GetDouble(20384), ConstantTable.GetInt32(20392));
return value;
}
/// <summary>
/// The read, write, erase and status builders all copy the span from the start address up to the
/// end address, taken from RawData or, when accumulated is set, from AccumulatedData.
/// </summary>
internal override List<byte> BuildReadCommand(TableInitializer table, bool accumulated = false)
{
var result = new List<byte>();
var target = result;
var start = table.ReadStartAddress[ConstantTable.GetInt32(20396)];
var length = table.ReadEndAddress[ConstantTable.GetInt32(20400)] - table.ReadStartAddress[ConstantTable.GetInt32(20404)];

List<byte> source;

if (!accumulated)
{
source = RawData;
}
else
{
source = AccumulatedData;
}
target.AddRange(SliceBuffer(start, length, source));

return result;
}
internal override List<byte> BuildWriteCommand(TableInitializer table, bool accumulated = false)
{
var result = new List<byte>();
var target = result;
var start = table.WriteStartAddress[ConstantTable.GetInt32(20408)];
var length = table.WriteEndAddress[ConstantTable.GetInt32(20412)] - table.WriteStartAddress[ConstantTable.GetInt32(20416)];

List<byte> source;

if (!accumulated)
{
source = RawData;
}
else
{
source = AccumulatedData;
}
target.AddRange(SliceBuffer(start, length, source));

return result;
}
internal override List<byte> BuildEraseCommand(TableInitializer table, bool accumulated = false)
{
var result = new List<byte>();
var target = result;
var start = table.EraseStartAddress[ConstantTable.GetInt32(20420)];
var length = table.EraseEndAddress[ConstantTable.GetInt32(20424)] - table.EraseStartAddress[ConstantTable.GetInt32(20428)];

List<byte> source;

if (!accumulated)
{
source = RawData;
}
else
{
source = AccumulatedData;
}
target.AddRange(SliceBuffer(start, length, source));

return result;
}
internal override List<byte> BuildStatusCommand(TableInitializer table, bool accumulated = false)
{
var result = new List<byte>();
var target = result;
var start = table.StatusStartAddress[ConstantTable.GetInt32(20432)];
var length = table.StatusEndAddress[ConstantTable.GetInt32(20436)] - table.StatusStartAddress[ConstantTable.GetInt32(20440)];

List<byte> source;

if (!accumulated)
{
source = RawData;
}
else
{
source = AccumulatedData;
}
target.AddRange(SliceBuffer(start, length, source));

return result;
}
protected override bool IsValidResponse(TableInitializer table)
{
// The stored check bytes are tried first; only when they fail does ValidateCalibration decide, and
// with more log entries the result must also pass ShouldRetry.
HasValidLog = MatchesChecksum(table);
if (!HasValidLog)
{
HasValidLog = ValidateCalibration(table, ConstantTable.GetInt32(20444));
}
if (LogEntries.Count > ConstantTable.GetInt32(20448) && HasValidLog)
{
HasValidLog &= ShouldRetry(table);
}
// One device ID skips the signature check and takes a fixed result instead.
if ((int)DeviceID != ConstantTable.GetInt32(20452))
{
HasAlternateLog = HasValidSignature(table);
if (!HasAlternateLog)
{
ExtendedFlag = ConstantTable.GetInt32(20456) != 0;
}
}
else
{
HasAlternateLog = ConstantTable.GetInt32(20460) != 0;
}
if (LogEntries.Count > ConstantTable.GetInt32(20464))
{
HasAlternateLog &= IsCalibrated(table);
if (!HasAlternateLog)
{
ExtendedFlag = ConstantTable.GetInt32(20468) != 0;
}
}
// Either log validating is enough to accept the response.
if (HasAlternateLog || HasValidLog)
{
return ConstantTable.GetInt32(20472) != 0;
}
else
{
return ConstantTable.GetInt32(20476) != 0;
}
}
/// <summary>
/// The payload is two stored check bytes after the read range, then the computed check bytes of
/// that range, followed by the same pair for the write range.
/// </summary>
internal override List<byte> GetPayload2(TableInitializer table)
{
var result = new List<byte>(ConstantTable.GetInt32(20480));
result.Add(RawData[Convert.ToInt32(table.ReadEndAddress[ConstantTable.GetInt32(20484)])]);
result.Add(RawData[Convert.ToInt32(table.ReadEndAddress[ConstantTable.GetInt32(20488)]) + ConstantTable.GetInt32(20492)]);

var checkBytes = ByteUtilities.ComputeCheckBytes(BuildReadCommand(table, ConstantTable.GetInt32(20496) != 0).ToArray());
result.AddRange(checkBytes);
result.Add(RawData[Convert.ToInt32(table.WriteEndAddress[ConstantTable.GetInt32(20500)])]);
result.Add(RawData[Convert.ToInt32(table.WriteEndAddress[ConstantTable.GetInt32(20504)]) + ConstantTable.GetInt32(20508)]);
checkBytes = ByteUtilities.ComputeCheckBytes(BuildWriteCommand(table, ConstantTable.GetInt32(20512) != 0).ToArray());
result.AddRange(checkBytes);

return result;
}
protected override bool ValidateCalibration(TableInitializer table, int index)
{
return ConstantTable.GetInt32(20516) != 0;
}

private bool MatchesChecksum(TableInitializer table)
{
var checkBytes = ByteUtilities.ComputeCheckBytes(BuildReadCommand(table, ConstantTable.GetInt32(20520) != 0).ToArray());
// Both stored bytes after the read range must equal the computed check bytes in order; a match on
// the first alone is not accepted.
if (RawData[Convert.ToInt32(table.ReadEndAddress[ConstantTable.GetInt32(20524)])] == checkBytes[ConstantTable.GetInt32(20528)])
{
if (RawData[Convert.ToInt32(table.ReadEndAddress[ConstantTable.GetInt32(20532)] + (uint)ConstantTable.GetInt32(20536))] == checkBytes[ConstantTable.GetInt32(20540)])
{
return ConstantTable.GetInt32(20544) != 0;
}
}
return ConstantTable.GetInt32(20548) != 0;
}
}
}
