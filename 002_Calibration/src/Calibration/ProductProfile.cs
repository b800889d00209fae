/*
 * Describes one product model to the calibration base class and fills in its hooks. The
 * constructor loads fixed device parameters from ConstantTable and StringTable. ApplyAlertLimits
 * narrows a sensor's alert bounds using raw alert values read from RawData. OnLogOpened tidies the
 * product's alert arrays: it compacts them, clamps them to device limits and merges in masked bits
 * from the open handle. It then writes each alert's control byte, delay and threshold into byte
 * positions given by the session's tables. CanHandleMessage answers from one permission byte in
 * RawData.
 */
namespace Calibration {
  internal sealed class ProductProfile : DeviceConfig {
    internal ProductProfile() {
      // The base setup calls run before any product value is assigned. Every value set below is
      // looked up by key, so a product's limits are changed in the tables rather than in this
      // code.
      PreInitialize();
      InitializeDevice();
      MinLogInterval = (uint)ConstantTable.GetInt(34288);
      DeviceModel = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetInt(34292);
      DeviceID = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetInt(34296);
      ProductName = StringTable.GetString(4978);
      MaxBuffer = (uint)ConstantTable.GetInt(34300);
      MemorySize = (uint)ConstantTable.GetInt(34304);
      LowerTempLimit = (DraveFen.SDK.DraveFenIO.TEMP_LIMITS)ConstantTable.GetInt(34308);
      UpperTempLimit = (DraveFen.SDK.DraveFenIO.TEMP_LIMITS)ConstantTable.GetInt(34312);
    }
    /// <summary>
    /// Both alerts start at the sensor's hard limits and can only move inward. Each flagged alert
    /// entry can lower UpperAlert or raise LowerAlert. Entries that are not flagged only record a
    /// raw marker in USricRawAlerts at the same index.
    /// </summary>
    protected override void ApplyAlertLimits(TableInitializer session, ref DraveFen.SDK.DraveFenIO.ProductSensor sensor, DraveFen.SDK.DraveFenIO.ProductInfo product) {
      sensor.UpperAlert = sensor.UpperLimit;
      sensor.LowerAlert = sensor.LowerLimit;
      int index = ConstantTable.GetInt(33788);
      while (index < (int)AlertControlArrayLength.GetLength(product.AlertControl)) {
        if (((System.Enum)product.AlertControl[index]).HasFlag((System.Enum)(DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt(33792))) {
          // Each alert entry's raw value sits at a base offset from Table003 plus index times a
          // fixed stride. Entry 2 therefore starts two strides past the base.
          uint address = (uint)((long)(ulong)session.Table003[ConstantTable.GetInt(33796)] + index * ConstantTable.GetInt(33800));
          // The slice is byte-reversed before it is read as a UInt32. Convert.ToUInt16 throws
          // OverflowException if that number exceeds 65535, so the slice must hold a value that
          // fits in 16 bits. The result is then converted and divided by a table scale.
          double value = ScaleConversion.ToDoubleXor16(System.Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(address, session.Table003[ConstantTable.GetInt(33804)], RawData))))) / ConstantTable.GetDouble(33808);
          // Upper-type entries keep the smallest value seen. For example, with UpperLimit 80,
          // values 50 and 60 leave UpperAlert at 50. Every other flagged entry keeps the largest
          // value for LowerAlert instead.
          if (((System.Enum)product.AlertControl[index]).HasFlag((System.Enum)(DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt(33816))) {
            if (value < sensor.UpperAlert) {
              sensor.UpperAlert = value;
            }
          } else if (value > sensor.LowerAlert) {
            sensor.LowerAlert = value;
          }
        } else if (((System.Enum)product.AlertControl[index]).HasFlag((System.Enum)(DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt(33820))) {
          USricRawAlerts[index] = ConstantTable.GetInt(33824);
        } else {
          USricRawAlerts[index] = ConstantTable.GetInt(33828);
        }
        index += ConstantTable.GetInt(33832);
      }
      // The final bounds check guarantees that neither alert ends up outside the sensor's limits,
      // whatever the loop produced.
      if (sensor.UpperAlert > sensor.UpperLimit) {
        sensor.UpperAlert = sensor.UpperLimit;
      }
      if (sensor.LowerAlert < sensor.LowerLimit) {
        sensor.LowerAlert = sensor.LowerLimit;
      }
    }
    /// <summary>
    /// Works in a fixed order: compact, clamp, merge, then write. Because of this, the bits merged
    /// from the handle land on the shifted positions. The thresholds that get written are already
    /// inside the device limits.
    /// </summary>
    protected override void OnLogOpened(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo product, DraveFen.SDK.DraveFenIO.DraveFenHandle handle) {
      // The mask limits which of the handle's alert-control bits are carried over in the merge
      // step.
      DraveFen.SDK.DraveFenIO.ALERT_CONTROL mask = (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt(33836);
      int firstIndex = ConstantTable.GetInt(33840);
      int count = ConstantTable.GetInt(33844);
      int target;
      ushort raw;
      int scan = ConstantTable.GetInt(33848);
      // The scan records the index of the first flagged entry and counts every flagged entry.
      // firstIndex keeps its start value while no flagged entry is found.
      while (scan < (int)AlertControlArrayLength.GetLength(product.AlertControl)) {
        if (((System.Enum)product.AlertControl[scan]).HasFlag((System.Enum)(DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt(33852))) {
          if (firstIndex == ConstantTable.GetInt(33856)) {
            firstIndex = scan;
          }
          count += ConstantTable.GetInt(33860);
        }
        scan += ConstantTable.GetInt(33864);
      }
      target = ConstantTable.GetInt(33868);
      int source, clearIndex;
      // When the first flagged entry is past the start, control, delay and threshold are copied
      // down together from that entry onward. This keeps all three arrays aligned by index.
      if (firstIndex > ConstantTable.GetInt(33872)) {
        for (source = firstIndex; source < ConstantTable.GetInt(33884); source += ConstantTable.GetInt(33880)) {
          product.AlertControl[target] = product.AlertControl[source];
          product.AlertDelay[target] = product.AlertDelay[source];
          product.AlertThreshold[target] = product.AlertThreshold[source];
          target += ConstantTable.GetInt(33876);
        }
        // From index count upward, each control value is ANDed with a table mask, so only the bits
        // in that mask survive.
        for (clearIndex = count; clearIndex < ConstantTable.GetInt(33896); clearIndex += ConstantTable.GetInt(33892)) {
          product.AlertControl[clearIndex] = (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)((int)product.AlertControl[clearIndex] & ConstantTable.GetInt(33888));
        }
      }
      int clampIndex = ConstantTable.GetInt(33900);
      while (clampIndex < (int)AlertControlArrayLength.GetLength(product.AlertControl)) {
        // The right side is computed as int and then cast to uint. If MaxReadings is below the
        // offset, the negative result becomes a very large uint, and no delay is clamped.
        if (product.AlertDelay[clampIndex] > (uint)((int)product.MaxReadings - ConstantTable.GetInt(33904))) {
          product.AlertDelay[clampIndex] = (ushort)((int)product.MaxReadings - ConstantTable.GetInt(33908));
        }
        // The device's temperature limits are converted into SelectedScale before the comparison.
        // Thresholds are stored in the user's scale, not the device's.
        if (product.AlertThreshold[clampIndex] > ScaleConversion.ConvertScale((int)UpperTempLimit, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt(33912), SelectedScale, (short)ConstantTable.GetInt(33916))) {
          product.AlertThreshold[clampIndex] = (int)ScaleConversion.ConvertScale((int)UpperTempLimit, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt(33920), SelectedScale, (short)ConstantTable.GetInt(33924));
        }
        if (product.AlertThreshold[clampIndex] < ScaleConversion.ConvertScale((int)LowerTempLimit, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt(33928), SelectedScale, (short)ConstantTable.GetInt(33932))) {
          product.AlertThreshold[clampIndex] = (int)ScaleConversion.ConvertScale((int)LowerTempLimit, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt(33936), SelectedScale, (short)ConstantTable.GetInt(33940));
        }
        clampIndex += ConstantTable.GetInt(33944);
      }
      int mergeIndex = ConstantTable.GetInt(33948);
      while (mergeIndex < (int)AlertControlArrayLength.GetLength(product.AlertControl)) {
        ref DraveFen.SDK.DraveFenIO.ALERT_CONTROL control = ref product.AlertControl[mergeIndex];
        // Here & binds tighter than |, so only the handle's bits inside mask are ORed in. Bits
        // already set in the product are never cleared.
        control = control | handle.Product.AlertControl[mergeIndex] & mask;
        mergeIndex += ConstantTable.GetInt(33952);
      }
      // Each of the six alert slots has its own table. The control value is truncated to one byte,
      // so only its low eight bits are stored.
      SetByte(session.Table001[ConstantTable.GetInt(33956)], (byte)(int)product.AlertControl[ConstantTable.GetInt(33960)]);
      SetByte(session.Table005[ConstantTable.GetInt(33964)], (byte)(int)product.AlertControl[ConstantTable.GetInt(33968)]);
      SetByte(session.Table009[ConstantTable.GetInt(33972)], (byte)(int)product.AlertControl[ConstantTable.GetInt(33976)]);
      SetByte(session.Table013[ConstantTable.GetInt(33980)], (byte)(int)product.AlertControl[ConstantTable.GetInt(33984)]);
      SetByte(session.Table017[ConstantTable.GetInt(33988)], (byte)(int)product.AlertControl[ConstantTable.GetInt(33992)]);
      SetByte(session.Table020[ConstantTable.GetInt(33996)], (byte)(int)product.AlertControl[ConstantTable.GetInt(34000)]);
      // Delays are written as two bytes. They are reversed after UShortToBytes, so the byte order
      // on the device depends on both that call's flag and the reversal.
      WriteBytes(session.Table002[ConstantTable.GetInt(34004)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(product.AlertDelay[ConstantTable.GetInt(34008)], ConstantTable.GetInt(34012) != 0)));
      WriteBytes(session.Table006[ConstantTable.GetInt(34016)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(product.AlertDelay[ConstantTable.GetInt(34020)], ConstantTable.GetInt(34024) != 0)));
      WriteBytes(session.Table010[ConstantTable.GetInt(34028)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(product.AlertDelay[ConstantTable.GetInt(34032)], ConstantTable.GetInt(34036) != 0)));
      WriteBytes(session.Table014[ConstantTable.GetInt(34040)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(product.AlertDelay[ConstantTable.GetInt(34044)], ConstantTable.GetInt(34048) != 0)));
      WriteBytes(session.Table018[ConstantTable.GetInt(34052)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(product.AlertDelay[ConstantTable.GetInt(34056)], ConstantTable.GetInt(34060) != 0)));
      WriteBytes(session.Table021[ConstantTable.GetInt(34064)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(product.AlertDelay[ConstantTable.GetInt(34068)], ConstantTable.GetInt(34072) != 0)));
      // The threshold is converted from SelectedScale to a fixed scale and multiplied by a table
      // factor. It is then cast to short, and the bits are reinterpreted as ushort, so negative
      // thresholds are stored as two's-complement values.
      raw = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(product.AlertThreshold[ConstantTable.GetInt(34076)], SelectedScale, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt(34080), (short)ConstantTable.GetInt(34084)) * ConstantTable.GetDouble(34088)));
      WriteBytes(session.Table003[ConstantTable.GetInt(34096)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(raw, ConstantTable.GetInt(34100) != 0)));
      raw = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(product.AlertThreshold[ConstantTable.GetInt(34104)], SelectedScale, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt(34108), (short)ConstantTable.GetInt(34112)) * ConstantTable.GetDouble(34116)));
      WriteBytes(session.Table007[ConstantTable.GetInt(34124)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(raw, ConstantTable.GetInt(34128) != 0)));
      raw = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(product.AlertThreshold[ConstantTable.GetInt(34132)], SelectedScale, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt(34136), (short)ConstantTable.GetInt(34140)) * ConstantTable.GetDouble(34144)));
      WriteBytes(session.Table011[ConstantTable.GetInt(34152)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(raw, ConstantTable.GetInt(34156) != 0)));
      raw = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(product.AlertThreshold[ConstantTable.GetInt(34160)], SelectedScale, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt(34164), (short)ConstantTable.GetInt(34168)) * ConstantTable.GetDouble(34172)));
      WriteBytes(session.Table015[ConstantTable.GetInt(34180)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(raw, ConstantTable.GetInt(34184) != 0)));
      raw = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(product.AlertThreshold[ConstantTable.GetInt(34188)], SelectedScale, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt(34192), (short)ConstantTable.GetInt(34196)) * ConstantTable.GetDouble(34200)));
      WriteBytes(session.Table019[ConstantTable.GetInt(34208)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(raw, ConstantTable.GetInt(34212) != 0)));
      raw = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(product.AlertThreshold[ConstantTable.GetInt(34216)], SelectedScale, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt(34220), (short)ConstantTable.GetInt(34224)) * ConstantTable.GetDouble(34228)));
      WriteBytes(session.Table022[ConstantTable.GetInt(34236)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(raw, ConstantTable.GetInt(34240) != 0)));
      // The calibration date update runs only after all six alert slots have been written.
      UpdateCalibratedOnDate(session, product, ConstantTable.GetInt(34244) != 0);
    }
    /// <summary>
    /// Sets the major revision, the version string and the configured reading count from the lookup
    /// tables.
    /// </summary>
    protected override void ApplyReadingsConfig(ref DraveFen.SDK.DraveFenIO.ProductInfo product) {
      RevisionMajor = (ushort)ConstantTable.GetInt(34248);
      product.Version = StringTable.GetString(4969);
      product.NumReadingsConfig = (uint)ConstantTable.GetInt(34252);
      DraveFen.SDK.DraveFenIO.ProductInfo clearTarget = product;
      // Here DeviceFlags on clearTarget is ANDed with a table mask, which keeps only the mask's
      // bits. The copy on the next line gets further bits ORed in.
      clearTarget.DeviceFlags = (DraveFen.SDK.DraveFenIO.DEVICE_FLAGS)((int)clearTarget.DeviceFlags & ConstantTable.GetInt(34256));
      DraveFen.SDK.DraveFenIO.ProductInfo setTarget = product;
      setTarget.DeviceFlags = (DraveFen.SDK.DraveFenIO.DEVICE_FLAGS)((int)setTarget.DeviceFlags | ConstantTable.GetInt(34260));
      DraveFen.SDK.DraveFenIO.ProductInfo extraTarget = product;
      // Each ExtraFlags update only ORs bits in and never clears existing ones.
      extraTarget.ExtraFlags = (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)((int)extraTarget.ExtraFlags | ConstantTable.GetInt(34264));
      DraveFen.SDK.DraveFenIO.ProductInfo extraTarget2 = product;
      extraTarget2.ExtraFlags = (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)((int)extraTarget2.ExtraFlags | ConstantTable.GetInt(34268));
    }
    /// <summary>
    /// Reads one byte of RawData at the position stored in IndexTable. The answer is one of two
    /// fixed table booleans, chosen by a single permission flag.
    /// </summary>
    protected override bool CanHandleMessage(TableInitializer session) {
      PermissionFlags2 flags = (PermissionFlags2)RawData[System.Convert.ToInt32(session.IndexTable[ConstantTable.GetInt(34272)])];
      if (((System.Enum)flags).HasFlag((System.Enum)(PermissionFlags2)ConstantTable.GetInt(34276))) {
        return ConstantTable.GetInt(34280) != 0;
      }
      return ConstantTable.GetInt(34284) != 0;
    }
  }
}
