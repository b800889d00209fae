/*
 * Builds a device's configuration bytes from a ProductInfo and writes them into the session image
 * through SetByte, at addresses taken from the TableInitializer's address arrays. WriteRecord
 * first writes the control, display-channel, channel ID and start-limit bytes. It then builds a
 * DATA_FLAGS value and a ModuleFlags value from the product's flags, this session's
 * FirmwareVersion, FormatVersion and DataFlags, the local daylight-saving state and the
 * DeviceSettings2 permissions. It calls WriteCredentials with one data-flag bit and ends by
 * writing one byte of each flag value. GetErrorCode and ResetLimits return or assign fixed
 * ConstantTable values.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
  internal abstract partial class BranchInstruction : AbstractDeviceSession
  {
    /// <summary>
    /// Two descriptions of the device are read here: the product argument supplies the values being
    /// written, and handle.Product is checked separately in the permission branches below.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "As this class is inherited by other device classes, the common code must be included here")]
    internal virtual void WriteRecord(TableInitializer session, ProductInfo product, DraveFenHandle handle)
    {
      // DAControl is split into bytes, with the byte order chosen by whether a ConstantTable value
      // is nonzero. Each control address below receives one selected byte of that array.
      byte[] controlBytes = ByteUtilities.GetBytes((uint)product.DAControl, ConstantTable.Get(61716) != 0);
      // An address entry of zero means the slot is absent, so the write is skipped. The same check
      // guards the other optional writes.
      if (session.ControlAddress[ConstantTable.Get(61720)] != 0u)
        SetByte(session.ControlAddress[ConstantTable.Get(61724)], controlBytes[ConstantTable.Get(61728)]);
      if (session.ControlAddress2[ConstantTable.Get(61732)] != 0u)
        SetByte(session.ControlAddress2[ConstantTable.Get(61736)], controlBytes[ConstantTable.Get(61740)]);
      // The third control address is written only for the three firmware versions listed here.
      if (FirmwareVersion == ConstantTable.Get(61744) || FirmwareVersion == ConstantTable.Get(61748) || FirmwareVersion == ConstantTable.Get(61752))
      {
        if (session.ControlAddress3[ConstantTable.Get(61756)] != 0u)
          SetByte(session.ControlAddress3[ConstantTable.Get(61760)], controlBytes[ConstantTable.Get(61764)]);
      }
      // Unlike the control writes, this write has no zero-address check, and DisplayChannels is
      // truncated to a byte.
      if (FirmwareVersion == ConstantTable.Get(61768) || FirmwareVersion == ConstantTable.Get(61772) || FirmwareVersion == ConstantTable.Get(61776))
        SetByte(session.DisplayChannelsAddress[ConstantTable.Get(61780)], (byte)product.DisplayChannels);
      // dataFlags starts from a fixed value and gains bits through OR steps. The AND step for one
      // device model clears bits that were set before it, but any OR steps after it still add
      // their bits.
      DATA_FLAGS dataFlags = (DATA_FLAGS)ConstantTable.Get(61784);
      if (!product.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.Get(61788)) || product.DurationLimit != 0U)
        dataFlags = (DATA_FLAGS)((int)dataFlags | ConstantTable.Get(61792));
      // This depends on the local clock when the record is written, so the same product can
      // produce different flags at different times of year.
      if (TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now))
        dataFlags = (DATA_FLAGS)((int)dataFlags | ConstantTable.Get(61796));
      if (product.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.Get(61800)))
        dataFlags = (DATA_FLAGS)((int)dataFlags | ConstantTable.Get(61804));
      if ((int)product.DeviceModel == ConstantTable.Get(61808))
        dataFlags = (DATA_FLAGS)((int)dataFlags & ConstantTable.Get(61812));
      // When AllowRestricted is set, the new product's flag decides this bit. Otherwise the bit is
      // set only if handle.Product already has the flag, so it can be carried over but not newly
      // turned on.
      if (DeviceSettings2.Instance.AllowRestricted)
      {
        if (product.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.Get(61816)))
          dataFlags = (DATA_FLAGS)((int)dataFlags | ConstantTable.Get(61820));
      }
      else if (handle.Product.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.Get(61824)))
        dataFlags = (DATA_FLAGS)((int)dataFlags | ConstantTable.Get(61828));
      // Same pattern, except the choice depends on a bit in this session's current DataFlags
      // instead of on AllowRestricted alone.
      if (!DataFlags.HasFlag((DATA_FLAGS)ConstantTable.Get(61832)) || DeviceSettings2.Instance.AllowRestricted)
      {
        if (product.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.Get(61836)))
          dataFlags = (DATA_FLAGS)((int)dataFlags | ConstantTable.Get(61840));
      }
      else if (handle.Product.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.Get(61844)))
        dataFlags = (DATA_FLAGS)((int)dataFlags | ConstantTable.Get(61848));
      // For the firmware and format versions matched here, the permission pattern above applies.
      // For any other version, the bit comes from the measurement units of the sensor at a fixed
      // index.
      if (FirmwareVersion == ConstantTable.Get(61852) && FormatVersion > ConstantTable.Get(61856) || FirmwareVersion == ConstantTable.Get(61860) && FormatVersion > ConstantTable.Get(61864) || (FirmwareVersion > ConstantTable.Get(61868) && FirmwareVersion < ConstantTable.Get(61872) || FirmwareVersion == ConstantTable.Get(61876) || (FirmwareVersion == ConstantTable.Get(61880) || FirmwareVersion == ConstantTable.Get(61884))))
      {
        if (!DataFlags.HasFlag((DATA_FLAGS)ConstantTable.Get(61888)) || DeviceSettings2.Instance.AllowRestricted)
        {
          if (product.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.Get(61892)))
            dataFlags = (DATA_FLAGS)((int)dataFlags | ConstantTable.Get(61896));
        }
        else if (handle.Product.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.Get(61900)))
          dataFlags = (DATA_FLAGS)((int)dataFlags | ConstantTable.Get(61904));
      }
      else if ((int)product.Sensors[ConstantTable.Get(61908)].MeasurementUnits == ConstantTable.Get(61912))
        dataFlags = (DATA_FLAGS)((int)dataFlags | ConstantTable.Get(61916));
      // A SuperUser can set this flag and write both the masked channel ID and one byte of
      // MaxStartsConfig.
      if (DeviceSettings2.Instance.SuperUser)
      {
        if (product.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.Get(61920)))
          dataFlags = (DATA_FLAGS)((int)dataFlags | ConstantTable.Get(61924));
        if (session.ChannelIdAddress[ConstantTable.Get(61928)] != 0u)
          SetByte(session.ChannelIdAddress[ConstantTable.Get(61932)], (byte)(product.ChannelID & ConstantTable.Get(61936)));
        if (session.MaxStartsAddress[ConstantTable.Get(61940)] != 0u)
          SetByte(session.MaxStartsAddress[ConstantTable.Get(61944)], ByteUtilities.GetBytes(product.MaxStartsConfig, ConstantTable.Get(61948) != 0)[ConstantTable.Get(61952)]);
      }
      else
      {
        // A reseller's write of the channel ID is limited. It happens only when the connected
        // device's ID is zero or one fixed value, and the new ID is nonzero and differs from that
        // value.
        if (DeviceSettings2.Instance.AllowRestricted && handle.Product.ChannelID == DeviceSettings2.Instance.ResellerID)
        {
          try
          {
            if (handle.device.DataFlags.HasFlag((DATA_FLAGS)ConstantTable.Get(61956)))
              dataFlags = (DATA_FLAGS)((int)dataFlags | ConstantTable.Get(61960));
            if (handle.Product.ChannelID == 0 || handle.Product.ChannelID == ConstantTable.Get(61964))
            {
              if (product.ChannelID != 0)
              {
                if (product.ChannelID != ConstantTable.Get(61968) && session.ChannelIdAddress[ConstantTable.Get(61972)] != 0u)
                  SetByte(session.ChannelIdAddress[ConstantTable.Get(61976)], (byte)(product.ChannelID & ConstantTable.Get(61980)));
              }
            }
          }
          catch (Exception)
          {
          }
        }
        else if (DataFlags.HasFlag((DATA_FLAGS)ConstantTable.Get(61984)))
          dataFlags = (DATA_FLAGS)((int)dataFlags | ConstantTable.Get(61988));
      }
      // WriteCredentials receives only whether one dataFlags bit is set. It runs before either
      // flag byte is written.
      WriteCredentials(session, product, handle, dataFlags.HasFlag((DATA_FLAGS)ConstantTable.Get(61992)));
      // moduleFlags is built the same way, starting from a fixed value and combining bits by OR
      // and AND.
      ModuleFlags moduleFlags = (ModuleFlags)ConstantTable.Get(61996);
      if (product.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.Get(62000)))
        moduleFlags = (ModuleFlags)((int)moduleFlags | ConstantTable.Get(62004));
      if (product.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.Get(62008)))
      {
        if ((int)product.StartMethod != ConstantTable.Get(62012))
          moduleFlags = (ModuleFlags)((int)moduleFlags | ConstantTable.Get(62016));
      }
      if ((int)product.StartMethod == ConstantTable.Get(62020) || (int)product.StartMethod == ConstantTable.Get(62024) || (int)product.StartMethod == ConstantTable.Get(62028))
        moduleFlags = (ModuleFlags)((int)moduleFlags | ConstantTable.Get(62032));
      if (!handle.Product.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.Get(62036)))
        moduleFlags = (ModuleFlags)((int)moduleFlags | ConstantTable.Get(62040));
      // && binds tighter than ||, so SuperUser alone is enough to reach the first branch.
      if (DeviceSettings2.Instance.AllowRestricted && (handle.Product.ChannelID == DeviceSettings2.Instance.ResellerID && handle.Product.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.Get(62044))) || DeviceSettings2.Instance.SuperUser)
      {
        // Within the permitted branch, the product's flag chooses between clearing bits with a
        // mask and setting bits.
        if (product.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.Get(62048)))
          moduleFlags = (ModuleFlags)((int)moduleFlags & ConstantTable.Get(62052));
        else
          moduleFlags = (ModuleFlags)((int)moduleFlags | ConstantTable.Get(62056));
      }
      else
        moduleFlags = (ModuleFlags)((int)moduleFlags | ConstantTable.Get(62060));
      // Only one selected byte of each 32-bit flag value is stored, so bits outside that byte are
      // not written.
      if (session.ModuleFlagsAddress[ConstantTable.Get(62064)] != 0u)
        SetByte(session.ModuleFlagsAddress[ConstantTable.Get(62068)], ByteUtilities.GetBytes((uint)moduleFlags, ConstantTable.Get(62072) != 0)[ConstantTable.Get(62076)]);
      if (session.DataFlagsAddress[ConstantTable.Get(62080)] != 0u)
        SetByte(session.DataFlagsAddress[ConstantTable.Get(62084)], ByteUtilities.GetBytes((uint)dataFlags, ConstantTable.Get(62088) != 0)[ConstantTable.Get(62092)]);
    }

    /// <summary>
    /// Returns a fixed code whatever the session holds.
    /// </summary>
    internal virtual ERROR_CODES GetErrorCode(TableInitializer session)
    {
      return (ERROR_CODES)ConstantTable.Get(62096);
    }

    /// <summary>
    /// Resets both limits to fixed ConstantTable values, each truncated to a byte.
    /// </summary>
    internal virtual void ResetLimits()
    {
      MaxTransmit = (byte)ConstantTable.Get(62100);
      MaxReceive = (byte)ConstantTable.Get(62104);
    }
  }
}
