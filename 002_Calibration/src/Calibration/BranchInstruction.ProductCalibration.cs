/*
 * Reads calibration values and a log write address out of a device session's memory image, and
 * turns check bytes into 16-bit values. The ReadUInt16 overloads parse a response, compute check
 * bytes from it and join two of them into one number. ReadProductCalibration fills a
 * ProductCalibration from LogEntries and from RawData slices located by the TableInitializer map,
 * choosing fields by DeviceID and FirmwareVersion. CalculateWriteAddress derives an address from
 * CalibrationBytes, LTStatus and the map, returning MemorySize where no address applies. All
 * indices, shifts, thresholds and codes come from ConstantTable, so the map and session state must
 * be loaded before any of these methods run.
 */
using DraveFenIO = DraveFen.SDK.DraveFenIO;
namespace Calibration
{
  using DraveFen.SDK;
  using System;
  using System.Collections.Generic;
  internal abstract partial class BranchInstruction : AbstractDeviceSession
  {
    /// <summary>
    /// Parses into the shared ByteListHolder.Current buffer, then adds one check byte shifted left
    /// by a table constant to a second check byte.
    /// </summary>
    internal ushort ReadUInt16(TableInitializer map, bool extended = false)
    {
      List<byte> response = ParseResponse(map, extended, ByteListHolder.Current);
      byte[] checkBytes = ByteUtilities.ComputeCheckBytes(response.ToArray());
      return (ushort)((checkBytes[ConstantTable.GetInt32(58420)] << ConstantTable.GetInt32(58424)) + checkBytes[ConstantTable.GetInt32(58428)]);
    }

    /// <summary>
    /// Same combination as the other overload, but the caller supplies the buffer, and the extended
    /// flag is true only when the table constant is nonzero.
    /// </summary>
    internal ushort ReadUInt16(TableInitializer map, List<byte> buffer)
    {
      List<byte> response = ParseResponse(map, ConstantTable.GetInt32(58432) != 0, buffer);
      byte[] checkBytes = ByteUtilities.ComputeCheckBytes(response.ToArray());
      return (ushort)((checkBytes[ConstantTable.GetInt32(58436)] << ConstantTable.GetInt32(58440)) + checkBytes[ConstantTable.GetInt32(58444)]);
    }

    /// <summary>
    /// Compares the code against six table constants in order and takes the first match. An
    /// unmatched code gets the same string as the first branch.
    /// </summary>
    protected string GetErrorDescription(ushort errorCode)
    {
      string description = "";
      if (errorCode == ConstantTable.GetInt32(58448))
      {
        description = StringTable.GetString(10421);
      }
      else if (errorCode == ConstantTable.GetInt32(58452))
      {
        description = StringTable.GetString(10432);
      }
      else if (errorCode == ConstantTable.GetInt32(58456))
      {
        description = StringTable.GetString(10443);
      }
      else if (errorCode == ConstantTable.GetInt32(58460))
      {
        description = StringTable.GetString(10452);
      }
      else if (errorCode == ConstantTable.GetInt32(58464))
      {
        description = StringTable.GetString(10461);
      }
      else if (errorCode == ConstantTable.GetInt32(58468))
      {
        description = StringTable.GetString(10474);
      }
      else
      {
        description = StringTable.GetString(10421);
      }
      return description;
    }

    /// <summary>
    /// Everything is built in a local object, and the ref parameter is assigned only at the end. If
    /// any read throws first, the caller's calibration keeps its old value.
    /// </summary>
    internal DraveFenIO.ERROR_CODES ReadProductCalibration(TableInitializer map, ref DraveFenIO.ProductCalibration calibration)
    {
      DraveFenIO.ERROR_CODES result = (DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(58472);
      DraveFenIO.ProductCalibration data = new DraveFenIO.ProductCalibration();
      data.FirmwareVersion = FirmwareVersion;
      // Temperature corrections are copied only when the selected entry has more correction items
      // than the table threshold. Otherwise, for a device whose ID differs from the table
      // constant, only the install key and calibration date are read.
      if (LogEntries[ConstantTable.GetInt32(58476)].CorrectionItems.Count > ConstantTable.GetInt32(58480))
      {
        data.CorrectionsTemperature = LogEntries[ConstantTable.GetInt32(58484)].CorrectionItems;
        data.InstallKey = CalInstallKey;
        data.CalVersion = CalVersion;
        data.CorrectionScale = (DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(58488);
        if ((int)DeviceID != ConstantTable.GetInt32(58492))
        {
          // The date is the RawData slice between the two CalibrationDateAddress bounds, read as a
          // 32-bit value and decoded.
          byte[] dateBytes = SliceBuffer(map.CalibrationDateAddress[ConstantTable.GetInt32(58496)], map.CalibrationDateAddress[ConstantTable.GetInt32(58500)], RawData);
          data.CalibrationDate = DecodeDate(ByteUtilities.BytesToUInt32(dateBytes));
          // If the decoded date equals MinValue, or DateBefore holds against now combined by
          // DateMath with the table's day span, or TimeComparer holds against BaseTimestamp, the
          // bytes are read as the opposite byte order. They are reversed in place and decoded once
          // more, with no further check.
          if (DateEquality.Invoke(data.CalibrationDate, System.DateTime.MinValue) || (DateBefore.Invoke(data.CalibrationDate, DateMath.Invoke(System.DateTime.UtcNow, System.TimeSpan.FromDays(ConstantTable.GetDouble(58504)))) || TimeComparer.Invoke(data.CalibrationDate, ProtocolTimings.BaseTimestamp)))
          {
            Array.Reverse((Array)dateBytes);
            data.CalibrationDate = DecodeDate(ByteUtilities.BytesToUInt32(dateBytes));
          }
        }
      }
      else if ((int)DeviceID != ConstantTable.GetInt32(58512))
      {
        data.InstallKey = CalInstallKey;
        byte[] installDateBytes = SliceBuffer(map.CalibrationDateAddress[ConstantTable.GetInt32(58516)], map.CalibrationDateAddress[ConstantTable.GetInt32(58520)], RawData);
        data.CalibrationDate = DecodeDate(ByteUtilities.BytesToUInt32(installDateBytes));
      }
      // A device whose ID differs from this constant takes the temperature calibration path. A
      // matching ID takes the humidity path in the else branch.
      if ((int)DeviceID != ConstantTable.GetInt32(58524))
      {
        data.CalSetTemperature = LogEntries[ConstantTable.GetInt32(58528)].CalibrationItems;
        data.CalibrationScale = (DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(58532);
        // ADC and battery calibration fields are read only when the firmware version equals this
        // one value exactly.
        if (FirmwareVersion == ConstantTable.GetInt32(58536))
        {
          data.ADCCalCount = (ushort)ByteUtilities.BytesToUInt32(SliceBuffer(map.AdcCalCountAddress[ConstantTable.GetInt32(58540)], map.AdcCalCountAddress[ConstantTable.GetInt32(58544)], RawData));
          data.BattCalTempco = RawData[System.Convert.ToInt32(map.BattCalTempcoAddress[ConstantTable.GetInt32(58548)])];
          data.BattCalCount = RawData[System.Convert.ToInt32(map.BattCalCountAddress[ConstantTable.GetInt32(58552)])];
        }
        // The conversion set, its scale and its count are filled only when the entry holds more
        // entries than the threshold, and are otherwise left at their defaults.
        if (LogEntries[ConstantTable.GetInt32(58556)].ConversionSet.NumberEntries > ConstantTable.GetInt32(58560))
        {
          data.ConversionSet = LogEntries[ConstantTable.GetInt32(58564)].ConversionSet;
          data.ConversionScale = (DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(58568);
          data.ConversionCalCount = (ushort)ByteUtilities.BytesToUInt32(SliceBuffer(map.ConversionCalCountAddress[ConstantTable.GetInt32(58572)], map.ConversionCalCountAddress[ConstantTable.GetInt32(58576)], RawData));
        }
      }
      else
      {
        // Each of the two checked humidity tables that is non-null adds three count and value
        // items, in order 1, 2, 3, plus its calibration temperature. A null table leaves its set
        // empty.
        DraveFen.SDK.DraveFenIO.HumidityTable[] tables = LogEntries[ConstantTable.GetInt32(58580)].GetHumidityTables();
        data.CalibrationScale = LogEntries[ConstantTable.GetInt32(58584)].SensorScale;
        data.HumCalTempScale = (DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(58588);
        if (tables[ConstantTable.GetInt32(58592)] != null)
        {
          DraveFenIO.CalibrationItem item1 = new DraveFenIO.CalibrationItem(tables[ConstantTable.GetInt32(58596)].RHCount1, tables[ConstantTable.GetInt32(58600)].RHValue1);
          DraveFenIO.CalibrationItem item2 = new DraveFenIO.CalibrationItem(tables[ConstantTable.GetInt32(58604)].RHCount2, tables[ConstantTable.GetInt32(58608)].RHValue2);
          DraveFenIO.CalibrationItem item3 = new DraveFenIO.CalibrationItem(tables[ConstantTable.GetInt32(58612)].RHCount3, tables[ConstantTable.GetInt32(58616)].RHValue3);
          data.CalSetHumidity1.Add(item1);
          data.CalSetHumidity1.Add(item2);
          data.CalSetHumidity1.Add(item3);
          data.HumidityCalTemp1 = tables[ConstantTable.GetInt32(58620)].CalTemp;
          byte[] humidityDateBytes = SliceBuffer(map.HumCalibrationDateAddress[ConstantTable.GetInt32(58624)], map.HumCalibrationDateAddress[ConstantTable.GetInt32(58628)], RawData);
          data.HumCalibrationDate = DecodeDate(ByteUtilities.BytesToUInt32(humidityDateBytes));
          // Unlike the temperature date, the byte-order retry here also needs two chosen bytes of
          // the slice to be nonzero. If either is zero, the first decoding stands even when it
          // fails the date tests.
          if (humidityDateBytes[ConstantTable.GetInt32(58632)] != 0 && humidityDateBytes[ConstantTable.GetInt32(58636)] != 0 && (DateEquality.Invoke(data.HumCalibrationDate, System.DateTime.MinValue) || (DateBefore.Invoke(data.HumCalibrationDate, DateMath.Invoke(System.DateTime.UtcNow, System.TimeSpan.FromDays(ConstantTable.GetDouble(58640)))) || TimeComparer.Invoke(data.HumCalibrationDate, ProtocolTimings.BaseTimestamp))))
          {
            Array.Reverse((Array)humidityDateBytes);
            data.HumCalibrationDate = DecodeDate(ByteUtilities.BytesToUInt32(humidityDateBytes));
          }
          // The humidity install key is set only when the table checked above exists.
          data.InstallKeyHumidity = CalInstallKey;
        }
        if (tables[ConstantTable.GetInt32(58648)] != null)
        {
          DraveFenIO.CalibrationItem item4 = new DraveFenIO.CalibrationItem(tables[ConstantTable.GetInt32(58652)].RHCount1, tables[ConstantTable.GetInt32(58656)].RHValue1);
          DraveFenIO.CalibrationItem item5 = new DraveFenIO.CalibrationItem(tables[ConstantTable.GetInt32(58660)].RHCount2, tables[ConstantTable.GetInt32(58664)].RHValue2);
          DraveFenIO.CalibrationItem item6 = new DraveFenIO.CalibrationItem(tables[ConstantTable.GetInt32(58668)].RHCount3, tables[ConstantTable.GetInt32(58672)].RHValue3);
          data.CalSetHumidity2.Add(item4);
          data.CalSetHumidity2.Add(item5);
          data.CalSetHumidity2.Add(item6);
          data.HumidityCalTemp2 = tables[ConstantTable.GetInt32(58676)].CalTemp;
        }
        data.TableControl = RawData[System.Convert.ToInt32(map.TableControlAddress[ConstantTable.GetInt32(58680)])];
        // Masking with the table constant keeps only the selected bits of the version byte.
        data.HumCalVersion = (byte)(RawData[System.Convert.ToInt32(map.HumCalVersionAddress[ConstantTable.GetInt32(58684)])] & ConstantTable.GetInt32(58688));
      }
      // The returned object is a deep copy, so later changes to the local data cannot reach the
      // caller.
      calibration = ByteUtilities.DeepCopy<DraveFenIO.ProductCalibration>(data);
      return result;
    }

    /// <summary>
    /// MemorySize stands for "no usable address". Extended firmware computes from LogRegion
    /// entries; other firmware uses the current and limit counters.
    /// </summary>
    internal virtual uint CalculateWriteAddress(TableInitializer map, ref DraveFenIO.ProductInfo productInfo)
    {
      uint current, limit, address;
      if (FirmwareVersion >= ConstantTable.GetInt32(58692))
      {
        if (ByteUtilities.IsExtendedFirmware(FirmwareVersion))
        {
          // Two calibration bytes joined by shift and add give the block count. A count above one
          // table constant is replaced by another before it multiplies the LogRegion entry.
          int blockCount = (CalibrationBytes[ConstantTable.GetInt32(58696)] << ConstantTable.GetInt32(58700)) + CalibrationBytes[ConstantTable.GetInt32(58704)];
          if (blockCount > ConstantTable.GetInt32(58708))
          {
            blockCount = ConstantTable.GetInt32(58712);
          }
          return System.Convert.ToUInt32(map.LogRegion[ConstantTable.GetInt32(58716)] + map.LogRegion[ConstantTable.GetInt32(58720)] * blockCount);
        }
      }
      // Extended firmware below the version threshold uses a single byte as the block index and
      // adds a fixed table offset.
      if (ByteUtilities.IsExtendedFirmware(FirmwareVersion))
      {
        int blockIndex = CalibrationBytes[ConstantTable.GetInt32(58724)];
        return System.Convert.ToUInt32(map.LogRegion[ConstantTable.GetInt32(58728)] + map.LogRegion[ConstantTable.GetInt32(58732)] * blockIndex + ConstantTable.GetInt32(58736));
      }
      // When HasSufficientLogBuffer reports true, MemorySize is returned without reading any
      // counter bytes.
      if (HasSufficientLogBuffer(map))
      {
        return MemorySize;
      }
      // current and limit are each two calibration bytes joined the same way as the block count
      // above.
      current = System.Convert.ToUInt32((CalibrationBytes[ConstantTable.GetInt32(58740)] << ConstantTable.GetInt32(58744)) + CalibrationBytes[ConstantTable.GetInt32(58748)]);
      limit = System.Convert.ToUInt32((CalibrationBytes[ConstantTable.GetInt32(58752)] << ConstantTable.GetInt32(58756)) + CalibrationBytes[ConstantTable.GetInt32(58760)]);
      // When this status flag is set, the stored limit is ignored and a table constant is used
      // instead.
      if (LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt32(58764)))
      {
        limit = (uint)ConstantTable.GetInt32(58768);
      }
      // Since && binds tighter than ||, MemorySize is returned when either of two flags is set,
      // when current is below limit, or when the two are equal and current exceeds a table
      // constant.
      if (LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt32(58772)) || (LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt32(58776)) || current < limit || current == limit && current > (uint)ConstantTable.GetInt32(58780)))
      {
        return MemorySize;
      }
      // With current 3, LogSize 16 and a start address of 256, this gives 48 + 256 + 16·m, where m
      // is the table multiplier. Any result at or past MemorySize also falls back to MemorySize.
      address = current * LogSize + map.LogStartAddress[ConstantTable.GetInt32(58784)] + LogSize * (uint)ConstantTable.GetInt32(58788);
      if (address < MemorySize)
      {
        return address;
      }
      return MemorySize;
    }

    /// <summary>
    /// Because % binds tighter than -, each byte is a table constant minus (sum modulo another
    /// constant), truncated to a byte. The second byte chains on the first, so the order of the two
    /// steps matters.
    /// </summary>
    private List<byte> BuildCheckBytes(TableInitializer map)
    {
      byte first = (byte)(ConstantTable.GetInt32(58792) - (ByteTable[System.Convert.ToInt32(map.CheckByteAddress[ConstantTable.GetInt32(58796)])] + ByteTable[System.Convert.ToInt32(map.CheckSourceAddress[ConstantTable.GetInt32(58800)])]) % ConstantTable.GetInt32(58804));
      byte second = (byte)(ConstantTable.GetInt32(58808) - (first + ByteTable[System.Convert.ToInt32(map.CheckByteAddress[ConstantTable.GetInt32(58812)])]) % ConstantTable.GetInt32(58816));
      List<byte> result = new List<byte>(ConstantTable.GetInt32(58820));
      result.Add(first);
      result.Add(second);
      return result;
    }
  }
}
