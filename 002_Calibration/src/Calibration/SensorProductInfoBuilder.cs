using System;
using System.IO;
using System.Linq;
using System.Text;
using DraveFen.SDK;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal class SensorProductInfoBuilder : AlertConfigWriter
    {
        public SensorProductInfoBuilder()
        {
        }

        protected override bool SupportsExtendedRead()
        {
            return ConstantTable.GetInt32(19004) != 0;
        }

        protected override bool LoadCalibrationItems(TableInitializer tables, int sensorIndex, bool reload = false)
        {
            bool flag = this.ReadCorrectionItems(tables, (byte)ConstantTable.GetInt32(19008), sensorIndex);
            if (flag)
            {
                flag = this.ReadCorrectionItems(tables, (byte)ConstantTable.GetInt32(19012), ConstantTable.GetInt32(19016));
            }
            return flag;
        }

        protected override UInt32 GetMemorySize(TableInitializer tables, ProductInfo productInfo)
        {
            DeviceStatusRecord obj = default(DeviceStatusRecord);
            if (RawData.Count > ConstantTable.GetInt32(19020))
            {
                ParseResponse(tables);
            }
            else
            {
                obj = new DeviceStatusRecord(CalibrationBytes);
                DataOffsetA = obj.LogBufPtr;
                DataOffsetC = obj.LogBufSize;
                DataOffsetE = obj.LogStartPos;
            }

            if (IsReadingDue(tables, productInfo))
            {
                return MemorySize;
            }

            UInt32 size = DataOffsetA * LogSize + DataOffsetA / ((UInt32)(ConstantTable.GetInt32(19024) - (int)LogSize) / LogSize) * LogSize + LogSize * (UInt32)ConstantTable.GetInt32(19028);
            if (size < (UInt32)ConstantTable.GetInt32(19032))
            {
                size = (UInt32)ConstantTable.GetInt32(19036);
            }
            size += (UInt32)ConstantTable.GetInt32(19040) - size % (UInt32)ConstantTable.GetInt32(19044) + (UInt32)ConstantTable.GetInt32(19048);
            if (size > MemorySize)
            {
                size = MemorySize;
            }
            return size;
        }

        internal override SensorReading DecodeReading(UInt32 address, READING_ATTRIBUTES attributes, ref ProductInfo productInfo, ushort reading1F = 0)
        {
            SensorReading SensorReading1F = new SensorReading();

            READING_ATTRIBUTES MYATTRIBUTE = attributes;
            ushort U1F_submerged = (ushort)ConstantTable.GetInt32(19052);
            ushort U2F_imprison = (ushort)ConstantTable.GetInt32(19056);

            double SensorReading1F_tmp = ConstantTable.GetDouble(19060);
            double SensorReading2F_tmp = ConstantTable.GetDouble(19068);
            ushort U1F_2F = (ushort)ConstantTable.GetInt32(19076);

            if (reading1F == 0)
            {
                SensorReading1F.TimeStamp = productInfo.LastReading; //Time as datetime (DateTime)
                U1F_submerged = Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(address + (uint)ConstantTable.GetInt32(19080), (uint)ConstantTable.GetInt32(19084), ChannelTable))));
                U2F_imprison = Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(address, (uint)ConstantTable.GetInt32(19088), ChannelTable))));
            }
            else
            {
                SensorReading1F.TimeStamp = DateTime.UtcNow; //Time as datetime (DateTime)
                U1F_submerged = reading1F;
                U2F_imprison = reading1F;
                while (U2F_imprison > ConstantTable.GetInt32(19096))
                {
                    U2F_imprison = (UInt16)(U2F_imprison - ConstantTable.GetInt32(19092));
                }
                if (U2F_imprison == 0)
                {
                    U2F_imprison = (ushort)ConstantTable.GetInt32(19100);
                }
                SensorReading1F.Comment = ErrorFormatter.Concat(U1F_submerged.ToString(), StringTable.GetString(470), U2F_imprison.ToString());
            }

            if (U2F_imprison != ConstantTable.GetInt32(19104) && U2F_imprison != 0)
            {
                if ((U2F_imprison & ConstantTable.GetInt32(19108)) > ConstantTable.GetInt32(19112))
                {
                    MYATTRIBUTE = (READING_ATTRIBUTES)((int)MYATTRIBUTE | ConstantTable.GetInt32(19116));
                }

                if ((U2F_imprison & ConstantTable.GetInt32(19120)) > ConstantTable.GetInt32(19124))
                {
                    MYATTRIBUTE = (READING_ATTRIBUTES)((int)MYATTRIBUTE | ConstantTable.GetInt32(19128));
                }

                if ((U2F_imprison & ConstantTable.GetInt32(19132)) > ConstantTable.GetInt32(19136))
                {
                    MYATTRIBUTE = (READING_ATTRIBUTES)((int)MYATTRIBUTE | ConstantTable.GetInt32(19140));
                }
                if ((U2F_imprison & ConstantTable.GetInt32(19144)) > ConstantTable.GetInt32(19148))
                {
                    MYATTRIBUTE = (READING_ATTRIBUTES)((int)MYATTRIBUTE | ConstantTable.GetInt32(19152));
                }
            }

            READING_ATTRIBUTES alert_attributes_to_copy_into_alert_record1F = attributes | MYATTRIBUTE; //These attributes will get written to the alert record.
            READING_ATTRIBUTES alert_attributes_to_copy_into_alert_record2F = attributes | MYATTRIBUTE; //These attributes will get written to the alert record.
            if ((U2F_imprison & ConstantTable.GetInt32(19156)) == ConstantTable.GetInt32(19160))
            {
                SensorReading1F_tmp = ConstantTable.GetDouble(19164);
                alert_attributes_to_copy_into_alert_record1F = (READING_ATTRIBUTES)((int)alert_attributes_to_copy_into_alert_record1F | ConstantTable.GetInt32(19172) | ConstantTable.GetInt32(19176));
                alert_attributes_to_copy_into_alert_record1F = (READING_ATTRIBUTES)((int)alert_attributes_to_copy_into_alert_record1F & ConstantTable.GetInt32(19180));
                alert_attributes_to_copy_into_alert_record1F = (READING_ATTRIBUTES)((int)alert_attributes_to_copy_into_alert_record1F & ConstantTable.GetInt32(19184));
                SensorReading1F.UsricRaw.Add(U1F_submerged & ConstantTable.GetInt32(19188));
                SensorReading1F.Reading.Add(SensorReading1F_tmp);
                SensorReading1F.ReadingAttributes.Add(alert_attributes_to_copy_into_alert_record1F);
                SensorReading1F.UsricRaw.Add(U2F_imprison & ConstantTable.GetInt32(19192));
                SensorReading1F.Reading.Add(SensorReading1F_tmp);
                SensorReading1F.ReadingAttributes.Add(alert_attributes_to_copy_into_alert_record1F);

                SensorReading1F.Reading.Add(SensorReading1F_tmp);
                SensorReading1F.ReadingAttributes.Add((READING_ATTRIBUTES)ConstantTable.GetInt32(19196));
            }

            U1F_2F = Convert.ToUInt16(U1F_submerged & ConstantTable.GetInt32(19200));
            if (U1F_2F > LogEntries[ConstantTable.GetInt32(19204)].UpperLimitADC)
            {
                U1F_2F = LogEntries[ConstantTable.GetInt32(19208)].UpperLimitADC;
            }
            if (U1F_2F < LogEntries[ConstantTable.GetInt32(19212)].LowerLimitADC)
            {
                U1F_2F = LogEntries[ConstantTable.GetInt32(19216)].LowerLimitADC;
            }
            if (this.ExtendedFlag == true)
            {
                //Calculate from transfer function
                SensorReading1F_tmp = LogEntries[ConstantTable.GetInt32(19220)].DecodeValue(U1F_2F, SelectedScale);
            }
            else
            {
                //Else use extrapolation method
                SensorReading1F_tmp = LogEntries[ConstantTable.GetInt32(19224)].DecodeFiltered(U1F_2F, SelectedScale, ConstantTable.GetInt32(19228) != 0);
            }

            if (U1F_2F > ConstantTable.GetInt32(19232) || U1F_2F == 0)
            {
                alert_attributes_to_copy_into_alert_record1F = (READING_ATTRIBUTES)((int)alert_attributes_to_copy_into_alert_record1F | ConstantTable.GetInt32(19236));
                SensorReading1F_tmp = ConstantTable.GetDouble(19240);
            }
            else if (reading1F == 0)
            {
                for (int index = ConstantTable.GetInt32(19248); index < (int)AlertControlArrayLength.GetLength(productInfo.AlertControl); index += ConstantTable.GetInt32(19272))
                {
                    if (productInfo.AlertControl[index].HasFlag((ALERT_CONTROL)ConstantTable.GetInt32(19252)) == true)
                    {
                        //if above
                        if (SensorReading1F_tmp >= productInfo.AlertThreshold[index])
                        {
                            if (productInfo.AlertControl[index].HasFlag((ALERT_CONTROL)ConstantTable.GetInt32(19256)) == true)
                            {
                                alert_attributes_to_copy_into_alert_record1F = (READING_ATTRIBUTES)((int)alert_attributes_to_copy_into_alert_record1F | ConstantTable.GetInt32(19260)); //raise an alert
                            }
                        }
                    }
                    //if below
                    else if (SensorReading1F_tmp <= productInfo.AlertThreshold[index])
                    {
                        if (productInfo.AlertControl[index].HasFlag((ALERT_CONTROL)ConstantTable.GetInt32(19264)) == true)
                        {
                            alert_attributes_to_copy_into_alert_record1F = (READING_ATTRIBUTES)((int)alert_attributes_to_copy_into_alert_record1F | ConstantTable.GetInt32(19268)); //raise alert
                        }
                    }
                }
            }
            SensorReading1F.UsricRaw.Add((int)Math.Round(LogEntries[ConstantTable.GetInt32(19276)].DecodeFiltered(U1F_2F, SelectedScale, ConstantTable.GetInt32(19280) != 0)));
            SensorReading1F.Reading.Add(SensorReading1F_tmp);
            SensorReading1F.ReadingAttributes.Add(alert_attributes_to_copy_into_alert_record1F);

            U1F_2F = Convert.ToUInt16(U2F_imprison & ConstantTable.GetInt32(19284));
            if (U1F_2F > LogEntries[ConstantTable.GetInt32(19288)].UpperLimitADC)
            {
                U1F_2F = LogEntries[ConstantTable.GetInt32(19292)].UpperLimitADC;
            }
            if (U1F_2F < LogEntries[ConstantTable.GetInt32(19296)].LowerLimitADC)
            {
                U1F_2F = LogEntries[ConstantTable.GetInt32(19300)].LowerLimitADC;
            }
            if (ExtendedFlag == true)
            {
                //Calculate from transfer function
                SensorReading2F_tmp = LogEntries[ConstantTable.GetInt32(19304)].DecodeValue(U1F_2F, (SENSOR_SCALE)ConstantTable.GetInt32(19308), ScaleConversion.ConvertScale(SensorReading1F_tmp, SelectedScale, (SENSOR_SCALE)ConstantTable.GetInt32(19312), (short)ConstantTable.GetInt32(19316)));
            }
            else
            {
                //Else use extrapolation method
                SensorReading2F_tmp = LogEntries[ConstantTable.GetInt32(19320)].DecodeFiltered(U1F_2F, (SENSOR_SCALE)ConstantTable.GetInt32(19324), ConstantTable.GetInt32(19328) != 0);
            }

            if (SensorReading2F_tmp > ConstantTable.GetDouble(19332))
            {
                SensorReading2F_tmp = ConstantTable.GetDouble(19340);
            }
            if (SensorReading2F_tmp < ConstantTable.GetDouble(19348))
            {
                SensorReading2F_tmp = ConstantTable.GetDouble(19356);
            }
            if (U1F_2F > ConstantTable.GetInt32(19364) || U1F_2F == 0) //above range or =0
            {
                alert_attributes_to_copy_into_alert_record2F = (READING_ATTRIBUTES)((int)alert_attributes_to_copy_into_alert_record1F | ConstantTable.GetInt32(19368));
                SensorReading2F_tmp = ConstantTable.GetDouble(19372);
            }
            else if (reading1F == 0)
            {
                for (int index = ConstantTable.GetInt32(19380); index < (int)AlertControlArrayLength.GetLength(productInfo.AlertControl2); index += ConstantTable.GetInt32(19404))
                {
                    if (productInfo.AlertControl2[index].HasFlag((ALERT_CONTROL)ConstantTable.GetInt32(19384)) == true)
                    {
                        //if above
                        if (SensorReading2F_tmp >= productInfo.AlertThreshold2[index])
                        {
                            if (productInfo.AlertControl2[index].HasFlag((ALERT_CONTROL)ConstantTable.GetInt32(19388)) == true)
                            {
                                alert_attributes_to_copy_into_alert_record2F = (READING_ATTRIBUTES)((int)alert_attributes_to_copy_into_alert_record2F | ConstantTable.GetInt32(19392)); //raise an alert
                            }
                        }
                    }
                    //if below
                    else if (SensorReading2F_tmp <= productInfo.AlertThreshold2[index])
                    {
                        if (productInfo.AlertControl2[index].HasFlag((ALERT_CONTROL)ConstantTable.GetInt32(19396)) == true)
                        {
                            alert_attributes_to_copy_into_alert_record2F = (READING_ATTRIBUTES)((int)alert_attributes_to_copy_into_alert_record2F | ConstantTable.GetInt32(19400)); //raise alert
                        }
                    }
                }
            }

            if (ExtendedFlag == true)
            {
                //add raw usric code
                SensorReading1F.UsricRaw.Add((int)Math.Round(LogEntries[ConstantTable.GetInt32(19408)].DecodeValue(U1F_2F, (SENSOR_SCALE)ConstantTable.GetInt32(19412), SensorReading1F_tmp) * ConstantTable.GetDouble(19416)));
            }
            else
            {
                SensorReading1F.UsricRaw.Add((int)Math.Round(LogEntries[ConstantTable.GetInt32(19424)].DecodeFiltered(U1F_2F, SelectedScale, ConstantTable.GetInt32(19428) != 0)));
            }
            SensorReading1F.Reading.Add(SensorReading2F_tmp);
            SensorReading1F.ReadingAttributes.Add(alert_attributes_to_copy_into_alert_record2F);


            if (Double.IsNaN(SensorReading2F_tmp) || Double.IsNaN(SensorReading1F_tmp))
            {
                SensorReading1F.Reading.Add(ConstantTable.GetDouble(19432));
                SensorReading1F.ReadingAttributes.Add((READING_ATTRIBUTES)ConstantTable.GetInt32(19440));
            }
            else
            {
                double tmp_deriv = ByteUtilities.CalculateResistance(SensorReading2F_tmp, SensorReading1F_tmp, SelectedScale);
                SensorReading1F.Reading.Add(ScaleConversion.ConvertScale(tmp_deriv, (SENSOR_SCALE)ConstantTable.GetInt32(19444), SelectedScale, (short)ConstantTable.GetInt32(19448)));
                if (SensorReading1F.Reading[ConstantTable.GetInt32(19452)] > SensorReading1F.Reading[ConstantTable.GetInt32(19456)])
                {
                    SensorReading1F.Reading[ConstantTable.GetInt32(19460)] = SensorReading1F.Reading[ConstantTable.GetInt32(19464)];
                }
            }

            return SensorReading1F;
        }

        internal override void ReadProductSensor(TableInitializer tables, ref ProductInfo productInfo, int sensorIndex)
        {
            ProductSensor ProductSensor2F = new ProductSensor();

            ProductSensor2F.DeviceType = LogEntries[ConstantTable.GetInt32(19468)].SensorType;
            ProductSensor2F.Identifier = (UInt16)ConstantTable.GetInt32(19472);
            ProductSensor2F.NumDecimalPoints = (Int16)ConstantTable.GetInt32(19476);
            ProductSensor2F.MeasurementUnits = (SENSOR_SCALE)ConstantTable.GetInt32(19480);
            ProductSensor2F.UpperRated = ScaleConversion.ConvertScale((int)UpperTempLimit, (SENSOR_SCALE)ConstantTable.GetInt32(19484), ProductSensor2F.MeasurementUnits, ProductSensor2F.NumDecimalPoints);
            ProductSensor2F.LowerRated = ScaleConversion.ConvertScale((int)LowerTempLimit, (SENSOR_SCALE)ConstantTable.GetInt32(19488), ProductSensor2F.MeasurementUnits, ProductSensor2F.NumDecimalPoints);
            ProductSensor2F.UpperLimit = ScaleConversion.ConvertScale(LogEntries[sensorIndex].UpperLimit, (SENSOR_SCALE)ConstantTable.GetInt32(19492), ProductSensor2F.MeasurementUnits, ProductSensor2F.NumDecimalPoints);
            ProductSensor2F.LowerLimit = ScaleConversion.ConvertScale(LogEntries[sensorIndex].LowerLimit, (SENSOR_SCALE)ConstantTable.GetInt32(19496), ProductSensor2F.MeasurementUnits, ProductSensor2F.NumDecimalPoints);
            this.USricRawAlerts = ArrayFactory.Create(ConstantTable.GetInt32(19500));
            this.USricRawAlerts[ConstantTable.GetInt32(19504)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(tables.Table003[ConstantTable.GetInt32(19508)], tables.Table003[ConstantTable.GetInt32(19512)], RawData)));
            this.USricRawAlerts[ConstantTable.GetInt32(19516)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(tables.Table007[ConstantTable.GetInt32(19520)], tables.Table007[ConstantTable.GetInt32(19524)], RawData)));
            this.USricRawAlerts[ConstantTable.GetInt32(19528)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(tables.Table011[ConstantTable.GetInt32(19532)], tables.Table011[ConstantTable.GetInt32(19536)], RawData)));
            this.USricRawAlerts[ConstantTable.GetInt32(19540)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(tables.Table015[ConstantTable.GetInt32(19544)], tables.Table015[ConstantTable.GetInt32(19548)], RawData)));
            this.USricRawAlerts[ConstantTable.GetInt32(19552)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(tables.Table019[ConstantTable.GetInt32(19556)], tables.Table019[ConstantTable.GetInt32(19560)], RawData)));
            this.USricRawAlerts[ConstantTable.GetInt32(19564)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(tables.Table022[ConstantTable.GetInt32(19568)], tables.Table022[ConstantTable.GetInt32(19572)], RawData)));
            ProductSensor2F.MaxConsecAlertDelay = (UInt16)productInfo.MaxReadings;     //Consecutive time an alarm condition must exist before an alarm is indicated.
            ProductSensor2F.MaxNonConsecAlertDelay = (UInt16)productInfo.MaxReadings;  //Cumulative time a device can be in an alarm condition.

            this.UpdateSensor(ref ProductSensor2F);
            if (productInfo.DAControl.HasFlag((DACONTROL_FLAGS)ConstantTable.GetInt32(19576)) == true)
            {
                ProductSensor2F.SensorFlags = (SENSOR_FLAGS)((int)ProductSensor2F.SensorFlags | ConstantTable.GetInt32(19580));
            }

            ApplyAlertLimits(tables, ref ProductSensor2F, productInfo);

            byte[] tmp_date = SliceBuffer(tables.CalibrationDateTable[ConstantTable.GetInt32(19584)],
                                          tables.CalibrationDateTable[ConstantTable.GetInt32(19588)], RawData);

            ProductSensor2F.CalibratedOn = DecodeDate(ByteUtilities.BytesToUInt32(tmp_date));
            ProductSensor2F.CalInstallKey = this.RawData[Convert.ToInt32(tables.InstallKeyTable[ConstantTable.GetInt32(19592)])];

            productInfo.Sensors.Clear();
            productInfo.Sensors.Add(ProductSensor2F);

            //This is the config for the second sensor
            ProductSensor pcprodCheckSensors = new ProductSensor();
            pcprodCheckSensors.DeviceType = LogEntries[ConstantTable.GetInt32(19596)].SensorType;
            pcprodCheckSensors.Identifier = (UInt16)ConstantTable.GetInt32(19600);
            pcprodCheckSensors.NumDecimalPoints = (Int16)ConstantTable.GetInt32(19604);
            pcprodCheckSensors.MeasurementUnits = (SENSOR_SCALE)ConstantTable.GetInt32(19608);
            pcprodCheckSensors.UpperRated = ConstantTable.GetDouble(19612);
            pcprodCheckSensors.LowerRated = ConstantTable.GetDouble(19620);
            pcprodCheckSensors.UpperLimit = LogEntries[ConstantTable.GetInt32(19628)].UpperLimit;
            pcprodCheckSensors.LowerLimit = LogEntries[ConstantTable.GetInt32(19632)].LowerLimit;

            this.USricRawAlerts2 = ArrayFactory.Create(ConstantTable.GetInt32(19636));
            this.USricRawAlerts2[ConstantTable.GetInt32(19640)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(tables.Table025[ConstantTable.GetInt32(19644)], tables.Table025[ConstantTable.GetInt32(19648)], RawData)));
            this.USricRawAlerts2[ConstantTable.GetInt32(19652)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(tables.Table029[ConstantTable.GetInt32(19656)], tables.Table029[ConstantTable.GetInt32(19660)], RawData)));
            this.USricRawAlerts2[ConstantTable.GetInt32(19664)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(tables.SecondaryAlertTable3[ConstantTable.GetInt32(19668)], tables.SecondaryAlertTable3[ConstantTable.GetInt32(19672)], RawData)));
            this.USricRawAlerts2[ConstantTable.GetInt32(19676)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(tables.SecondaryAlertTable4[ConstantTable.GetInt32(19680)], tables.SecondaryAlertTable4[ConstantTable.GetInt32(19684)], RawData)));
            this.USricRawAlerts2[ConstantTable.GetInt32(19688)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(tables.SecondaryAlertTable5[ConstantTable.GetInt32(19692)], tables.SecondaryAlertTable5[ConstantTable.GetInt32(19696)], RawData)));
            this.USricRawAlerts2[ConstantTable.GetInt32(19700)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(tables.SecondaryAlertTable6[ConstantTable.GetInt32(19704)], tables.SecondaryAlertTable6[ConstantTable.GetInt32(19708)], RawData)));
            pcprodCheckSensors.MaxConsecAlertDelay = (UInt16)productInfo.MaxReadings;
            pcprodCheckSensors.MaxNonConsecAlertDelay = (UInt16)productInfo.MaxReadings;

            this.UpdateSensor(ref pcprodCheckSensors);
            if (productInfo.DAControl.HasFlag((DACONTROL_FLAGS)ConstantTable.GetInt32(19712)) == true)
            {
                pcprodCheckSensors.SensorFlags = (SENSOR_FLAGS)((int)pcprodCheckSensors.SensorFlags | ConstantTable.GetInt32(19716));
            }
            this.ApplySecondaryAlertLimits(tables, ref pcprodCheckSensors, productInfo);
            tmp_date = SliceBuffer(tables.SecondaryDateTable[ConstantTable.GetInt32(19720)],
                                   tables.SecondaryDateTable[ConstantTable.GetInt32(19724)], RawData);
            pcprodCheckSensors.CalibratedOn = DecodeDate(ByteUtilities.BytesToUInt32(tmp_date));
            pcprodCheckSensors.CalInstallKey = this.RawData[Convert.ToInt32(tables.SecondaryInstallKeyTable[ConstantTable.GetInt32(19728)])];
            productInfo.Sensors.Add(pcprodCheckSensors);

            //add the virtual sensor 
            ProductSensor ProductSensor3F = new ProductSensor();
            ProductSensor3F.DeviceType = (SENSOR_TYPE)ConstantTable.GetInt32(19732);
            ProductSensor3F.Identifier = (UInt16)ConstantTable.GetInt32(19736);
            ProductSensor3F.NumDecimalPoints = (Int16)ConstantTable.GetInt32(19740);
            ProductSensor3F.MeasurementUnits = (SENSOR_SCALE)ConstantTable.GetInt32(19744);
            productInfo.Sensors.Add(ProductSensor3F);
        }

        protected override bool RequiresReset()
        {
            return ConstantTable.GetInt32(19748) != 0;
        }

        protected override bool IsSynchronized()
        {
            return ConstantTable.GetInt32(19752) != 0;
        }

        protected override void PopulateProductInfo(ref ProductInfo productInfo)
        {
            RevisionMajor = (UInt16)ConstantTable.GetInt32(19756);

            ProductSensor ProductSensor2F = new ProductSensor();
            ProductSensor2F.DeviceType = (SENSOR_TYPE)ConstantTable.GetInt32(19760);
            ProductSensor2F.Identifier = (UInt16)ConstantTable.GetInt32(19764);
            ProductSensor2F.NumDecimalPoints = (Int16)ConstantTable.GetInt32(19768);
            ProductSensor2F.MaxConsecAlertDelay = (UInt16)ConstantTable.GetInt32(19772);
            ProductSensor2F.MaxNonConsecAlertDelay = (UInt16)ConstantTable.GetInt32(19776);
            ProductSensor2F.MeasurementUnits = (SENSOR_SCALE)ConstantTable.GetInt32(19780);
            ProductSensor2F.UpperRated = (Int32)UpperTempLimit;
            ProductSensor2F.LowerRated = (Int32)LowerTempLimit;
            ProductSensor2F.UpperLimit = (Int32)UpperTempLimit;
            ProductSensor2F.LowerLimit = (Int32)LowerTempLimit;
            ProductSensor2F.SensorFlags = (SENSOR_FLAGS)ConstantTable.GetInt32(19784);
            ProductSensor2F.UpperAlert = ConstantTable.GetDouble(19788);
            ProductSensor2F.LowerAlert = ConstantTable.GetDouble(19796);

            productInfo.Sensors.Clear();
            productInfo.Sensors.Add(ProductSensor2F);

            ProductSensor pcprodCheckSensors = new ProductSensor();
            pcprodCheckSensors.DeviceType = (SENSOR_TYPE)ConstantTable.GetInt32(19804);
            pcprodCheckSensors.Identifier = (UInt16)ConstantTable.GetInt32(19808);
            pcprodCheckSensors.NumDecimalPoints = (Int16)ConstantTable.GetInt32(19812);
            pcprodCheckSensors.MaxConsecAlertDelay = (UInt16)ConstantTable.GetInt32(19816);
            pcprodCheckSensors.MaxNonConsecAlertDelay = (UInt16)ConstantTable.GetInt32(19820);
            pcprodCheckSensors.MeasurementUnits = (SENSOR_SCALE)ConstantTable.GetInt32(19824);
            pcprodCheckSensors.UpperRated = ConstantTable.GetDouble(19828);
            pcprodCheckSensors.LowerRated = ConstantTable.GetDouble(19836);
            pcprodCheckSensors.UpperLimit = ConstantTable.GetDouble(19844);
            pcprodCheckSensors.LowerLimit = ConstantTable.GetDouble(19852);
            pcprodCheckSensors.SensorFlags = (SENSOR_FLAGS)ConstantTable.GetInt32(19860);
            pcprodCheckSensors.UpperAlert = ConstantTable.GetDouble(19864);
            pcprodCheckSensors.LowerAlert = ConstantTable.GetDouble(19872);
            productInfo.Sensors.Add(pcprodCheckSensors);

            ProductSensor ProductSensor3F = new ProductSensor();
            ProductSensor3F.DeviceType = (SENSOR_TYPE)ConstantTable.GetInt32(19880);
            ProductSensor3F.Identifier = (UInt16)ConstantTable.GetInt32(19884);
            ProductSensor3F.NumDecimalPoints = (Int16)ConstantTable.GetInt32(19888);
            ProductSensor3F.MaxConsecAlertDelay = (UInt16)ConstantTable.GetInt32(19892);
            ProductSensor3F.MaxNonConsecAlertDelay = (UInt16)ConstantTable.GetInt32(19896);
            ProductSensor3F.MeasurementUnits = (SENSOR_SCALE)ConstantTable.GetInt32(19900);
            ProductSensor3F.UpperRated = (Int32)UpperTempLimit;
            ProductSensor3F.LowerRated = (Int32)LowerTempLimit;
            ProductSensor3F.UpperLimit = (Int32)UpperTempLimit;
            ProductSensor3F.LowerLimit = (Int32)LowerTempLimit;
            ProductSensor3F.SensorFlags = (SENSOR_FLAGS)ConstantTable.GetInt32(19904);
            ProductSensor3F.UpperAlert = ConstantTable.GetDouble(19908);
            ProductSensor3F.LowerAlert = ConstantTable.GetDouble(19916);
            productInfo.Sensors.Add(ProductSensor3F);

            productInfo.AlertControl2 = AlertControlTable.Create(ConstantTable.GetInt32(19924));
            productInfo.AlertDelay2 = AlertDelayTable.Create(ConstantTable.GetInt32(19928));
            productInfo.AlertThreshold2 = AlertThresholdTable.Create(ConstantTable.GetInt32(19932));

            productInfo.DeviceType = DeviceID;
            productInfo.DeviceModel = DeviceModel;
            productInfo.ProductID = ProductName;
            productInfo.MaxChannelInfo = ChannelInfoBytes;
            productInfo.MaxUserInfo = UserInfoBytes;
            productInfo.MaxPassword = PasswordBytes;
            productInfo.MaxDurationLimit = (UInt32)ConstantTable.GetInt32(19936);
            productInfo.MaxStartDelay = (UInt32)ConstantTable.GetInt32(19940);
            productInfo.MinLogInterval = MinLogInterval;
            productInfo.MaxLogInterval = MaxLogInterval;
            productInfo.MaxRecordDelay = MaxRecordDelay;
            productInfo.MaxReadings = MaxBuffer - (UInt32)ConstantTable.GetInt32(19944);
            productInfo.NumReadingsConfig = (UInt32)ConstantTable.GetInt32(19948);
            productInfo.MaxNumberSensors = (UInt16)ConstantTable.GetInt32(19952);

            productInfo.Battery = (UInt16)ConstantTable.GetInt32(19956);
            productInfo.BatteryVoltage = (UInt16)ConstantTable.GetInt32(19960);
            productInfo.DaysRemainLife = ConstantTable.GetInt32(19964);
            productInfo.LogInterval = (UInt32)ConstantTable.GetInt32(19968);
            productInfo.StartMethod = (START_METHOD)ConstantTable.GetInt32(19972);
            productInfo.StartMethodSupported = (START_METHOD)ConstantTable.GetInt32(19976);
            productInfo.DeviceFlags = (DEVICE_FLAGS)ConstantTable.GetInt32(19980);
            productInfo.ExtraFlags = (EXTRA_FLAGS)ConstantTable.GetInt32(19984);
            productInfo.AlertControl[ConstantTable.GetInt32(19988)] = (ALERT_CONTROL)ConstantTable.GetInt32(19992);

            productInfo.AlertThreshold[ConstantTable.GetInt32(19996)] = ConstantTable.GetDouble(20000);
            productInfo.AlertThreshold[ConstantTable.GetInt32(20008)] = ConstantTable.GetDouble(20012);

            productInfo.PDFInfo = new PDFInfo();
            productInfo.PDFInfo.FileControl = (USB_FILE_CONTROL)ConstantTable.GetInt32(20020);
            productInfo.PDFInfo.PDFExtraFlags = (PDF_EXTRA_FLAGS)ConstantTable.GetInt32(20024);
            productInfo.PDFInfo.PDFLanguage = (UInt32)ConstantTable.GetInt32(20028);

            this.ApplyReadingsConfig(ref productInfo);
        }

    }
}
