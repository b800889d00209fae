/*
 * Reads a device's PDF report settings out of RawData into an SDK product record, reads a block of
 * bytes from a port driver into ByteTable, and sets a sensor's flags from status fields. Each
 * setting's position in RawData comes from an entry of the TableInitializer. Single bytes are read
 * directly, and wider values come from a sliced range. EncodeBranch reports through its return
 * value whether the driver returned as many bytes as LastLogIndex asks for. UpdateSensor combines
 * revision numbers, LControl and AlertStatus into SensorFlags and AlarmFlags.
 */
namespace Calibration
{
    
    
    internal partial class AlertConfigWriter : BranchInstruction
    {
        
        /// <summary>
        /// Takes info by ref so that assigning PDFInfo, including a newly created one, reaches the
        /// caller's variable. The same reference is later handed to ApplyProductName.
        /// </summary>
        private void PopulatePdfInfo(TableInitializer table, ref DraveFen.SDK.DraveFenIO.ProductInfo info)
        {
            // A PDFInfo is created only when none exists. An existing one keeps whatever this
            // method does not assign, such as chart limits when the scaling check fails and
            // PDFExtraFlags bits that are only ever ORed in.
            if ((info.PDFInfo == null))
            {
                info.PDFInfo = new DraveFen.SDK.DraveFenIO.PDFInfo();
            }
            // Single-byte fields read RawData at the offset held in one element of their table
            // entry. The sbyte cast makes bytes above 127 negative before scaling, so 0xFE becomes
            // -2 and is then multiplied by the constant.
            info.PDFInfo.TimeZone = (((sbyte)(RawData[System.Convert.ToInt32(table.TimeZone[ConstantTable.GetInt32(25216)])])) * ConstantTable.GetInt32(25220));
            info.PDFInfo.PDFOptions = ((DraveFen.SDK.DraveFenIO.PDF_OPTIONS)(RawData[System.Convert.ToInt32(table.PdfOptions[ConstantTable.GetInt32(25224)])]));
            info.PDFInfo.ChartYAxisScaling = ((DraveFen.SDK.DraveFenIO.PDF_CHART_SCALING)(RawData[System.Convert.ToInt32(table.ChartScaling[ConstantTable.GetInt32(25228)])]));
            info.PDFInfo.ChartOptions = ((DraveFen.SDK.DraveFenIO.PDF_CHART_OPTIONS)(RawData[System.Convert.ToInt32(table.ChartOptions[ConstantTable.GetInt32(25232)])]));
            // Multi-byte fields pass a start and a length from the entry's two elements to
            // SliceBuffer. The slice goes through ReverseBytes before BytesToUInt32.
            info.PDFInfo.MKTDeltaH = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.MktDeltaH[ConstantTable.GetInt32(25236)], table.MktDeltaH[ConstantTable.GetInt32(25240)], RawData)));
            info.PDFInfo.LogoId = RawData[System.Convert.ToInt32(table.LogoId[ConstantTable.GetInt32(25244)])];
            info.PDFInfo.LogoFileType = RawData[System.Convert.ToInt32(table.LogoFileType[ConstantTable.GetInt32(25248)])];
            // Logo address and size are narrowed to ushort. In the default unchecked context, bits
            // above 16 are dropped, so 0x12345 becomes 0x2345.
            info.PDFInfo.PDFLogoAddr = ((ushort)(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.LogoAddress[ConstantTable.GetInt32(25252)], table.LogoAddress[ConstantTable.GetInt32(25256)], RawData)))));
            info.PDFInfo.PDFLogoSize = ((ushort)(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.LogoSize[ConstantTable.GetInt32(25260)], table.LogoSize[ConstantTable.GetInt32(25264)], RawData)))));
            info.PDFInfo.FileControl = ((DraveFen.SDK.DraveFenIO.USB_FILE_CONTROL)(RawData[System.Convert.ToInt32(table.FileControl[ConstantTable.GetInt32(25268)])]));
            info.PDFInfo.CSVOptions = ((byte)(RawData[System.Convert.ToInt32(table.CsvOptions[ConstantTable.GetInt32(25272)])]));
            // Chart limits are read only for this one scaling mode; otherwise ChartYAxisMax and
            // ChartYAxisMin keep their prior values.
            if ((info.PDFInfo.ChartYAxisScaling == ((DraveFen.SDK.DraveFenIO.PDF_CHART_SCALING)(ConstantTable.GetInt32(25276)))))
            {
                double maxValue = (ScaleConversion.ToDoubleXor16(((ushort)(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.ChartMax[ConstantTable.GetInt32(25280)], table.ChartMax[ConstantTable.GetInt32(25284)], RawData)))))) / ConstantTable.GetDouble(25288));
                double minValue = (ScaleConversion.ToDoubleXor16(((ushort)(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.ChartMin[ConstantTable.GetInt32(25296)], table.ChartMin[ConstantTable.GetInt32(25300)], RawData)))))) / ConstantTable.GetDouble(25304));
                info.PDFInfo.ChartYAxisMax = ScaleConversion.ConvertScale(maxValue, ((DraveFen.SDK.DraveFenIO.SENSOR_SCALE)(ConstantTable.GetInt32(25312))), SelectedScale, ((short)(ConstantTable.GetInt32(25316))));
                info.PDFInfo.ChartYAxisMin = ScaleConversion.ConvertScale(minValue, ((DraveFen.SDK.DraveFenIO.SENSOR_SCALE)(ConstantTable.GetInt32(25320))), SelectedScale, ((short)(ConstantTable.GetInt32(25324))));
            }
            // Text fields are cut at the first zero byte. When TrimAtZeroByte yields null, the
            // property is left unchanged. ASCII decoding turns any byte above 0x7F into '?'.
            byte[] textBytes = ByteUtilities.TrimAtZeroByte(SliceBuffer(table.PdfPassword[ConstantTable.GetInt32(25328)], table.PdfPassword[ConstantTable.GetInt32(25332)], RawData));
            if ((textBytes != null))
            {
                info.PDFInfo.PDFPassword = System.Text.Encoding.ASCII.GetString(textBytes);
            }
            textBytes = ByteUtilities.TrimAtZeroByte(SliceBuffer(table.BrandName[ConstantTable.GetInt32(25336)], table.BrandName[ConstantTable.GetInt32(25340)], RawData));
            if ((textBytes != null))
            {
                info.PDFInfo.Brandname = System.Text.Encoding.ASCII.GetString(textBytes);
            }
            // Each tested bit of this byte ORs one bit into PDFExtraFlags. Bits are never cleared
            // here, so ones set before the call survive.
            PermissionFlags2 extraFlags = ((PermissionFlags2)(RawData[System.Convert.ToInt32(table.ExtraFlags[ConstantTable.GetInt32(25344)])]));
            if (((System.Enum)(extraFlags)).HasFlag((System.Enum)((PermissionFlags2)(ConstantTable.GetInt32(25348)))))
            {
                info.PDFInfo.PDFExtraFlags = ((DraveFen.SDK.DraveFenIO.PDF_EXTRA_FLAGS)(((int)(info.PDFInfo.PDFExtraFlags)) | ConstantTable.GetInt32(25352)));
            }
            if (((System.Enum)(extraFlags)).HasFlag((System.Enum)((PermissionFlags2)(ConstantTable.GetInt32(25356)))))
            {
                info.PDFInfo.PDFExtraFlags = ((DraveFen.SDK.DraveFenIO.PDF_EXTRA_FLAGS)(((int)(info.PDFInfo.PDFExtraFlags)) | ConstantTable.GetInt32(25360)));
            }
            // Unlike the other slices, the model name's length is the end offset minus the start
            // offset, both taken from separate table entries.
            info.PDFInfo.PDFModelName = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.ModelNameStart[ConstantTable.GetInt32(25364)], table.ModelNameEnd[ConstantTable.GetInt32(25368)] - table.ModelNameStart[ConstantTable.GetInt32(25364)], RawData)));
            textBytes = ByteUtilities.TrimAtZeroByte(SliceBuffer(table.DescriptionName[ConstantTable.GetInt32(25372)], table.DescriptionName[ConstantTable.GetInt32(25376)], RawData));
            if ((textBytes != null))
            {
                info.PDFInfo.PDFDescName = System.Text.Encoding.ASCII.GetString(textBytes);
            }
            // Runs after all PDF fields are filled, on the same info reference.
            ApplyProductName(ref info);
        }
        
        /// <summary>
        /// Returns one constant when the driver delivered fewer than LastLogIndex bytes and another
        /// otherwise. Only the first firmware-version branch retries a short read.
        /// </summary>
        internal override bool EncodeBranch(PortDriver driver, TableInitializer table, bool force = false)
        {
            // Capacity comes from LastLogIndex before the else branch may recompute it, so it
            // serves only as an initial size hint.
            ByteTable = new System.Collections.Generic.List<byte>(((int)(LastLogIndex)));
            if ((driver.FirmwareVersion == ConstantTable.GetInt32(25380)))
            {
                ByteTable.AddRange(driver.ReadData(((uint)(ConstantTable.GetInt32(25384))), LastLogIndex, ((StepCode)(ConstantTable.GetInt32(25388))), ((byte)(ConstantTable.GetInt32(25392))), ((ushort)(ConstantTable.GetInt32(25396)))));
                // A short first read triggers a single retry after a pause.
                if ((ByteTable.Count < ((long)(LastLogIndex))))
                {
                    System.Threading.Thread.Sleep(ConstantTable.GetInt32(25400));
                    // Clearing first keeps the partial bytes from the first read from being
                    // prefixed to the retry.
                    ByteTable.Clear();
                    ByteTable.AddRange(driver.ReadData(((uint)(ConstantTable.GetInt32(25404))), LastLogIndex, ((StepCode)(ConstantTable.GetInt32(25408))), ((byte)(ConstantTable.GetInt32(25412))), ((ushort)(ConstantTable.GetInt32(25416)))));
                }
            }
            else
            {
                // The length is the sum of two DataLength elements; for example, 0x100 and 0x40
                // request 0x140 bytes.
                LastLogIndex = (table.DataLength[ConstantTable.GetInt32(25420)] + table.DataLength[ConstantTable.GetInt32(25424)]);
                ByteTable.AddRange(driver.ReadData(((uint)(ConstantTable.GetInt32(25428))), LastLogIndex, ((StepCode)(ConstantTable.GetInt32(25432))), ((byte)(ConstantTable.GetInt32(25436))), ((ushort)(ConstantTable.GetInt32(25440)))));
            }
            // This check sees the final read of either branch, so a retry that is still short also
            // takes the first return.
            if ((ByteTable.Count < ((long)(LastLogIndex))))
            {
                return (ConstantTable.GetInt32(25444) != 0);
            }
            return (ConstantTable.GetInt32(25448) != 0);
        }
        
        /// <summary>
        /// sensor is passed by ref so that the flag assignments reach the caller's value.
        /// </summary>
        internal override void UpdateSensor(ref DraveFen.SDK.DraveFenIO.ProductSensor sensor)
        {
            if ((((int)(ErrorCode)) == ConstantTable.GetInt32(25452)))
            {
                sensor.SensorFlags = ((DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)(ConstantTable.GetInt32(25456)));
            }
            // SensorFlags is assigned outright here, and the following checks then OR single bits
            // onto it.
            sensor.SensorFlags = ((DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)(ConstantTable.GetInt32(25460)));
            // True when both the major and minor revisions exceed their thresholds, or the major
            // revision exceeds a second threshold, or FirmwareVersion exceeds its threshold.
            if ((((RevisionMajor > ConstantTable.GetInt32(25464)) 
                        && (RevisionMinor > ConstantTable.GetInt32(25468))) 
                        || ((RevisionMajor > ConstantTable.GetInt32(25472)) 
                        || (FirmwareVersion > ConstantTable.GetInt32(25476)))))
            {
                sensor.SensorFlags = ((DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)(((int)(sensor.SensorFlags)) | ConstantTable.GetInt32(25480)));
            }
            // The bit is added when LControl lacks the tested flag, not when it has it.
            if (!((System.Enum)(LControl)).HasFlag((System.Enum)((DraveFen.SDK.DraveFenIO.LCONTROL)(ConstantTable.GetInt32(25484)))))
            {
                sensor.SensorFlags = ((DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)(((int)(sensor.SensorFlags)) | ConstantTable.GetInt32(25488)));
            }
            // If any of the three status flags is set, AlarmFlags is replaced with a fixed value.
            // If none is set, it keeps the value it came in with.
            if ((((System.Enum)(AlertStatus)).HasFlag((System.Enum)((ControlFlags)(ConstantTable.GetInt32(25492)))) 
                        || (((System.Enum)(AlertStatus)).HasFlag((System.Enum)((ControlFlags)(ConstantTable.GetInt32(25496)))) 
                        || ((System.Enum)(AlertStatus)).HasFlag((System.Enum)((ControlFlags)(ConstantTable.GetInt32(25500)))))))
            {
                sensor.AlarmFlags = ((DraveFen.SDK.DraveFenIO.ALARM_FLAGS)(ConstantTable.GetInt32(25504)));
            }
            // The next two checks only OR bits in, so they add to whichever value AlarmFlags holds
            // after the step above.
            if (((System.Enum)(AlertStatus)).HasFlag((System.Enum)((ControlFlags)(ConstantTable.GetInt32(25508)))))
            {
                sensor.AlarmFlags = ((DraveFen.SDK.DraveFenIO.ALARM_FLAGS)(((int)(sensor.AlarmFlags)) | ConstantTable.GetInt32(25512)));
            }
            if (((System.Enum)(AlertStatus)).HasFlag((System.Enum)((ControlFlags)(ConstantTable.GetInt32(25516)))))
            {
                sensor.AlarmFlags = ((DraveFen.SDK.DraveFenIO.ALARM_FLAGS)(((int)(sensor.AlarmFlags)) | ConstantTable.GetInt32(25520)));
            }
        }
    }
}
