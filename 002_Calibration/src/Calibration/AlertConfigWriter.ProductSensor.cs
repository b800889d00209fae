using System;
using System.Collections.Generic;
namespace Calibration
{
    internal partial class AlertConfigWriter : BranchInstruction
    {
        internal override void ReadProductSensor(TableInitializer session, ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo, int sensorIndex)
        {
            var ps = new DraveFen.SDK.DraveFenIO.ProductSensor();
            ps.DeviceType = LogEntries[sensorIndex].SensorType;
            ps.Identifier = (Convert.ToUInt16(sensorIndex));
            ps.NumDecimalPoints = (short)ConstantTable.Get(0x63B4);
            ps.MeasurementUnits = (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.Get(0x63B8);
            ps.UpperRated = ScaleConversion.ConvertScale((int)(UpperTempLimit),(DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.Get(0x63BC),ps.MeasurementUnits,ps.NumDecimalPoints);
            ps.LowerRated = ScaleConversion.ConvertScale((int)(LowerTempLimit),(DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.Get(0x63C0),ps.MeasurementUnits,ps.NumDecimalPoints);
            var originalSensorUnits = (int)productInfo.DeviceType == ConstantTable.Get(0x63C4) ? ConstantTable.Get(0x63CC) : ConstantTable.Get(0x63C8);
            ps.UpperLimit = ScaleConversion.ConvertScale(LogEntries[sensorIndex].UpperLimit,(DraveFen.SDK.DraveFenIO.SENSOR_SCALE)originalSensorUnits,ps.MeasurementUnits,ps.NumDecimalPoints);
            ps.LowerLimit = ScaleConversion.ConvertScale(LogEntries[sensorIndex].LowerLimit,(DraveFen.SDK.DraveFenIO.SENSOR_SCALE)originalSensorUnits,ps.MeasurementUnits,ps.NumDecimalPoints);
            if (ByteUtilities.IsExtendedDevice(DeviceID))
            {
                USricRawAlerts = ArrayFactory.Create(ConstantTable.Get(0x63D0));
                USricRawAlerts[ConstantTable.Get(0x63D4)]=(Int16)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table003[ConstantTable.Get(0x63D8)],session.Table003[ConstantTable.Get(0x63DC)],RawData)));
                USricRawAlerts[ConstantTable.Get(0x63E0)]=(Int16)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table007[ConstantTable.Get(0x63E4)],session.Table007[ConstantTable.Get(0x63E8)],RawData)));
                USricRawAlerts[ConstantTable.Get(0x63EC)]=(Int16)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table011[ConstantTable.Get(0x63F0)],session.Table011[ConstantTable.Get(0x63F4)],RawData)));
                USricRawAlerts[ConstantTable.Get(0x63F8)]=(Int16)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table015[ConstantTable.Get(0x63FC)],session.Table015[ConstantTable.Get(0x6400)],RawData)));
                USricRawAlerts[ConstantTable.Get(0x6404)]=(Int16)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table019[ConstantTable.Get(0x6408)],session.Table019[ConstantTable.Get(0x640C)],RawData)));
                USricRawAlerts[ConstantTable.Get(0x6410)]=(Int16)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table022[ConstantTable.Get(0x6414)],session.Table022[ConstantTable.Get(0x6418)],RawData)));
                ps.MaxConsecAlertDelay = (UInt16)productInfo.MaxReadings;
                ps.MaxNonConsecAlertDelay = (UInt16)productInfo.MaxReadings;
            }
            else
            {
                UsricRawHigh = (Int16)ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table003[ConstantTable.Get(0x641C)],session.Table003[ConstantTable.Get(0x6420)],RawData)))));
                UsricRawLow = (Int16)ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table007[ConstantTable.Get(0x6424)],session.Table007[ConstantTable.Get(0x6428)],RawData)))));
                ps.MaxConsecAlertDelay=((UInt16)ConstantTable.Get(0x642C));
                ps.MaxNonConsecAlertDelay=((UInt16)ConstantTable.Get(0x6430));
            }

            UpdateSensor(ref ps);

            if(productInfo.DAControl.HasFlag((DraveFen.SDK.DraveFenIO.DACONTROL_FLAGS)ConstantTable.Get(0x6434)))
            {
                ps.SensorFlags |= (DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)ConstantTable.Get(0x6438);
            }
            ApplyAlertLimits(session, ref ps, productInfo);
            byte[] bCalibratedOn = SliceBuffer(session.CalibrationDateTable[ConstantTable.Get(0x643C)],session.CalibrationDateTable[ConstantTable.Get(0x6440)],RawData);
            ps.CalibratedOn = DecodeDate(ByteUtilities.BytesToUInt32(bCalibratedOn));


            ps.CalInstallKey=RawData[Convert.ToInt32(session.InstallKeyTable[ConstantTable.Get(0x6444)])];
            productInfo.Sensors.Clear();
            productInfo.Sensors.Add(ps);
        }
        internal override DraveFen.SDK.DraveFenIO.START_METHOD GetStartMethod()
        {
            return (DraveFen.SDK.DraveFenIO.START_METHOD)ConstantTable.Get(0x6448);
        }
        internal override bool IsAckByte(byte value)
        {
            return (value > ConstantTable.Get(0x644C) ? 1 : 0) == ConstantTable.Get(0x6450);
        }

        protected override bool IsReadingDue(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            var retVal = ConstantTable.Get(0x6454) != 0;
            if ((!LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(0x6458))) && (!LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(0x645C))))
            {
                if (DataOffsetE <= (uint)ConstantTable.Get(0x6460) || DataOffsetA >= DataOffsetE)
                {
                    if (!LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(0x6464)))
                    {
                        retVal = DataOffsetE == DataOffsetA;
                    }
                    else
                    {
                        retVal = ConstantTable.Get(0x6468) != 0;
                    }
                }
                else
                {
                    retVal = ConstantTable.Get(0x646C) != 0;
                }
            }
            else
            {
                retVal = ConstantTable.Get(0x646C) != 0;
            }

            return retVal;
        }

        internal override bool HasSufficientLogBuffer(TableInitializer session)
        {
            if (LogBufferSize < MaxBuffer)
            {
                return ConstantTable.Get(0x6470) != 0;
            }
            else
            {
                return ConstantTable.Get(0x6474) != 0;
            }
        }

        protected override void OnProductInfoReceived(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo, DraveFen.SDK.DraveFenIO.DraveFenHandle handle)
        {
            if ((int)productInfo.DeviceType == ConstantTable.Get(0x6478) || (int)productInfo.DeviceType == ConstantTable.Get(0x647C))
            {
                var rxBuffer = new List<byte>() { (byte)ConstantTable.Get(0x6480), (byte)ConstantTable.Get(0x6484), (byte)ConstantTable.Get(0x6488), (byte)ConstantTable.Get(0x648C) };
                var bw = (Int16)ConstantTable.Get(0x6490);
                var readPowerReg_Status = SendCommandWithRetry((byte)ConstantTable.Get(0x6494), ref rxBuffer, session, handle, bw);
                if (readPowerReg_Status == 0)
                {
                    CalibrationBytes = handle.Channel.ReadBytes((byte)ConstantTable.Get(0x6498), (ushort)ConstantTable.Get(0x649C));
                    CalibrationBytes = ArrayHelper2.Slice<byte>(CalibrationBytes, ConstantTable.Get(0x64A0), ConstantTable.Get(0x64A4));
                    productInfo.BatteryVoltage = CalibrateValue(session);
                    if (productInfo.BatteryVoltage < ConstantTable.Get(0x64A8))
                    {
                        productInfo.Battery = ((UInt16)ConstantTable.Get(0x64AC));
                    }
                }
                else
                {
                    productInfo.Battery = ((UInt16)ConstantTable.Get(0x64B0));
                }
            }
        }
        internal override bool VerifySignature(TableInitializer session)
        {
            var ms = ParseResponse(session, ConstantTable.Get(0x64B4) != 0, ByteListHolder.Current);
            byte[] calc = ByteUtilities.ComputeCheckBytes(ms.ToArray());
            if (RawData[Convert.ToInt32(session.SignatureTable[ConstantTable.Get(0x64B8)])] == calc[ConstantTable.Get(0x64BC)] && RawData[Convert.ToInt32(session.SignatureTable[ConstantTable.Get(0x64C0)] + (uint)ConstantTable.Get(0x64C4))] == calc[ConstantTable.Get(0x64C8)])
            {
                return ConstantTable.Get(0x64CC) != 0;
            }
            else
            {
                if (FromFile)
                {
                    var off = ms.Count - (int)(session.SignatureTable[ConstantTable.Get(0x64D0)] - session.SignedRegionTable[ConstantTable.Get(0x64D4)]);
                    var sflip = ByteUtilities.RebuildPayload(session, ms.GetRange(off, (int)session.SignedRegionTable[ConstantTable.Get(0x64D8)]));
                    for (int k = ConstantTable.Get(0x64DC); k < session.SignedRegionTable[ConstantTable.Get(0x64E4)]; k += ConstantTable.Get(0x64E0))
                    {
                        ms[off + k] = sflip[k];
                    }
                    calc = ByteUtilities.ComputeCheckBytes(ms.ToArray());
                    if (RawData[Convert.ToInt32(session.SignatureTable[ConstantTable.Get(0x64E8)])] == calc[ConstantTable.Get(0x64EC)] && RawData[Convert.ToInt32(session.SignatureTable[ConstantTable.Get(0x64F0)] + (uint)ConstantTable.Get(0x64F4))] == calc[ConstantTable.Get(0x64F8)])
                    {
                        return ConstantTable.Get(0x64FC) != 0;
                    }
                }
                return ConstantTable.Get(0x6500) != 0;
            }
        }
        internal override List<byte> ParseResponse(TableInitializer session, bool useAccumulated = false, List<byte> buffer = null)
        {
            if (buffer != null)
            {
                return BuildPayload(session, buffer);
            }
            else if (useAccumulated)
            {
                return BuildPayload(session, AccumulatedData);
            }
            return BuildPayload(session, RawData);
        }
    }
}
