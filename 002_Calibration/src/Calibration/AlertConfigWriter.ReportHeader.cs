/*
 * Reads offsets out of a raw device response and writes report header settings back into the same
 * RawData buffer at positions taken from a TableInitializer layout. ParseResponse decodes five
 * 32-bit values, then caps DataOffsetC and may round it down to a multiple of a block count.
 * ApplyProductName copies a description name into ProductName and the product's ProductID for one
 * model. WriteReportHeader reads the flag byte from RawData, masks options by revision, firmware
 * and that flag, clamps and encodes chart limits, and then writes the password, brand, logo, time
 * zone, flags, language and CSV fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    partial class AlertConfigWriter : BranchInstruction
    {
        #region Private Methods

        /// <summary>
        /// Each value comes from a slice of RawData bounded by two entries of its layout field, and
        /// its bytes are reversed before conversion to UInt32.
        /// </summary>
        internal override void ParseResponse(TableInitializer layout)
        {
            DataOffsetA = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(layout.DataAField[ConstantTable.GetInt32(27000)], layout.DataAField[ConstantTable.GetInt32(27004)], RawData)));
            AuxiliaryOffset = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(layout.AuxiliaryField[ConstantTable.GetInt32(27008)], layout.AuxiliaryField[ConstantTable.GetInt32(27012)], RawData)));
            DataOffsetC = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(layout.DataCField[ConstantTable.GetInt32(27016)], layout.DataCField[ConstantTable.GetInt32(27020)], RawData)));
            DataOffsetD = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(layout.DataDField[ConstantTable.GetInt32(27024)], layout.DataDField[ConstantTable.GetInt32(27028)], RawData)));
            DataOffsetE = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(layout.DataEField[ConstantTable.GetInt32(27032)], layout.DataEField[ConstantTable.GetInt32(27036)], RawData)));

            // The cap comes before the block rounding, so the rounding works on the capped value.
            if (DataOffsetC > MaxBuffer)
            {
                DataOffsetC = MaxBuffer;
            }
            // The block count uses integer division, so any fractional part of the quotient is
            // dropped before the subtraction; a result of zero would make the modulo below throw
            // DivideByZeroException.
            uint blockCount = ((uint)ConstantTable.GetInt32(27040) / LogSize) - (uint)ConstantTable.GetInt32(27044);
            // Rounding happens only when the remainder exceeds the threshold. For example, with a
            // block count of 10 and a value of 37, the remainder is 7; if 7 exceeds the threshold,
            // the value becomes 30.
            if (((DataOffsetC % blockCount) > (uint)ConstantTable.GetInt32(27048)))
            {
                DataOffsetC = (DataOffsetC / blockCount) * blockCount;
            }
        }

        private void ApplyProductName(ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            if (productInfo.PDFInfo != null)
            {
                // Only one model value triggers the copy; other models, or a null PDFInfo, leave
                // both ProductName and ProductID unchanged.
                if (((int)productInfo.PDFInfo.PDFModelName == ConstantTable.GetInt32(27052)))
                {
                    ProductName = productInfo.PDFInfo.PDFDescName;
                    productInfo.ProductID = ProductName;
                }
            }
        }

        private void WriteReportHeader(DraveFen.SDK.DraveFenIO.PDFInfo pdfInfo, TableInitializer layout, DraveFen.SDK.DraveFenIO.SENSOR_SCALE sensorScale, DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            // The flag byte is read before it is rewritten near the end of this method, so
            // isFlagSet reflects the buffer's earlier contents.
            PermissionFlags2 flags = (PermissionFlags2)RawData[Convert.ToInt32(layout.FlagsField[ConstantTable.GetInt32(27056)])];
            bool isFlagSet = (flags.HasFlag((PermissionFlags2)ConstantTable.GetInt32(27060)));
            // This mask always applies; the revision, firmware and flag checks below can only
            // clear further bits of the options.
            pdfInfo.PDFOptions = (DraveFen.SDK.DraveFenIO.PDF_OPTIONS)((int)pdfInfo.PDFOptions & ConstantTable.GetInt32(27064));

            // Revision 0 with one firmware value forces the time zone and also masks both PDF
            // options and file control.
            if (RevisionMajor == 0)
            {
                if (FirmwareVersion == ConstantTable.GetInt32(27068))
                {
                    pdfInfo.TimeZone = ConstantTable.GetInt32(27072);
                    pdfInfo.PDFOptions = pdfInfo.PDFOptions = (DraveFen.SDK.DraveFenIO.PDF_OPTIONS)((int)pdfInfo.PDFOptions & ConstantTable.GetInt32(27076));
                    pdfInfo.FileControl = pdfInfo.FileControl = (DraveFen.SDK.DraveFenIO.USB_FILE_CONTROL)((int)pdfInfo.FileControl & ConstantTable.GetInt32(27080));
                }
            }

            if (isFlagSet)
            {
                pdfInfo.PDFOptions = pdfInfo.PDFOptions = (DraveFen.SDK.DraveFenIO.PDF_OPTIONS)((int)pdfInfo.PDFOptions & ConstantTable.GetInt32(27084));
            }


            // Enum values are cast to byte, so only their low eight bits reach the buffer.
            SetByte(layout.PdfOptionsField[ConstantTable.GetInt32(27100)], (byte)pdfInfo.PDFOptions);
            SetByte(layout.YAxisScalingField[ConstantTable.GetInt32(27104)], (byte)pdfInfo.ChartYAxisScaling);
            SetByte(layout.ChartOptionsField[ConstantTable.GetInt32(27108)], (byte)pdfInfo.ChartOptions);


            // Y-axis limits are clamped and encoded only for this one scaling mode; in other modes
            // the limit fields are not written.
            if (((int)pdfInfo.ChartYAxisScaling == ConstantTable.GetInt32(27112)))
            {
                /* Guarding Clauses to catch Upper range and Lower range values from exceeding the ProductInfo Range */
                if ((int)DeviceID != ConstantTable.GetInt32(27116) && (int)DeviceID != ConstantTable.GetInt32(27120)
                    && (int)DeviceID != ConstantTable.GetInt32(27124))
                {
                    // The rated bounds come from entries of productInfo.Sensors, so those indices
                    // must exist in the list.
                    double uRange = productInfo.Sensors[ConstantTable.GetInt32(27128)].UpperRated;
                    double lRange = productInfo.Sensors[ConstantTable.GetInt32(27132)].LowerRated;
                    // Both limits are clamped into the range lRange to uRange. For example, with
                    // uRange 100 and lRange -40, a max of 120 becomes 100 and a min of -50 becomes
                    // -40.
                    if (pdfInfo.ChartYAxisMax > uRange)
                    {
                        pdfInfo.ChartYAxisMax = uRange;
                    }
                    if (pdfInfo.ChartYAxisMax < lRange)
                    {
                        pdfInfo.ChartYAxisMax = lRange;
                    }
                    if (pdfInfo.ChartYAxisMin > uRange)
                    {
                        pdfInfo.ChartYAxisMin = uRange;
                    }
                    if (pdfInfo.ChartYAxisMin < lRange)
                    {
                        pdfInfo.ChartYAxisMin = lRange;
                    }
                    /** The following check is added to check if the value of Y-Max and Y-Min is the same
                     * some dummy values are added to both Y-Max and Y-Min such that there is a considerable 
                     * difference
                     */
                    if (Math.Abs(pdfInfo.ChartYAxisMax - pdfInfo.ChartYAxisMin) < ConstantTable.GetDouble(27136))
                    {
                        // The max is raised when there is room below uRange minus a margin;
                        // otherwise the min is lowered instead, which can take it below lRange.
                        if (pdfInfo.ChartYAxisMax < (uRange - ConstantTable.GetDouble(27144)))
                        {
                            pdfInfo.ChartYAxisMax += ConstantTable.GetDouble(27152);
                        }
                        else
                        {
                            pdfInfo.ChartYAxisMin -= ConstantTable.GetDouble(27160);
                        }

                    }
                }

                // Each limit is converted from sensorScale to a fixed target scale and multiplied
                // by a factor. The cast to short then drops any fraction before ShortToUShort.
                ushort yMax = ByteUtilities.ShortToUShort((short)((ScaleConversion.ConvertScale(pdfInfo.ChartYAxisMax, sensorScale, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(27168), (short)ConstantTable.GetInt32(27172))) * ConstantTable.GetDouble(27176)));
                ushort yMin = ByteUtilities.ShortToUShort((short)((ScaleConversion.ConvertScale(pdfInfo.ChartYAxisMin, sensorScale, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(27184), (short)ConstantTable.GetInt32(27188))) * ConstantTable.GetDouble(27192)));
                // As in ParseResponse, the bytes are reversed before they are written.
                WriteBytes(layout.YAxisMaxField[ConstantTable.GetInt32(27200)], ByteUtilities.ReverseBytes(ByteUtilities.GetBytes(yMax, ConstantTable.GetInt32(27204) != 0)));
                WriteBytes(layout.YAxisMinField[ConstantTable.GetInt32(27208)], ByteUtilities.ReverseBytes(ByteUtilities.GetBytes(yMin, ConstantTable.GetInt32(27212) != 0)));
            }
            // Encoding.UTF8.GetBytes throws ArgumentNullException if PDFPassword or Brandname is
            // null.
            List<byte> draveFenPDFPassword = new List<byte>(Encoding.UTF8.GetBytes(pdfInfo.PDFPassword));
            List<byte> draveFenBrandName = new List<byte>(Encoding.UTF8.GetBytes(pdfInfo.Brandname));
            // At most one fill byte is appended, and only when the text is shorter than the field
            // size; longer text goes to WriteBytes unchanged.
            if (draveFenPDFPassword.Count < layout.PdfPasswordField[ConstantTable.GetInt32(27216)])
            {
                draveFenPDFPassword.Add((byte)ConstantTable.GetInt32(27220));
            }

            if (draveFenBrandName.Count < layout.BrandNameField[ConstantTable.GetInt32(27224)])
            {
                draveFenBrandName.Add((byte)ConstantTable.GetInt32(27228));
            }
            WriteBytes(layout.PdfPasswordField[ConstantTable.GetInt32(27232)], draveFenPDFPassword.ToArray());
            // The brand name is written only when it is longer than a constant length; otherwise
            // the field keeps its earlier bytes.
            if (pdfInfo.Brandname.Length > ConstantTable.GetInt32(27236))
            {
                WriteBytes(layout.BrandNameField[ConstantTable.GetInt32(27240)], draveFenBrandName.ToArray());
            }
            WriteBytes(layout.MktDeltaHField[ConstantTable.GetInt32(27244)], ByteUtilities.ReverseBytes(ByteUtilities.GetBytes(pdfInfo.MKTDeltaH, ConstantTable.GetInt32(27248) != 0)));
            SetByte(layout.LogoIdField[ConstantTable.GetInt32(27252)], pdfInfo.LogoId);
            SetByte(layout.LogoFileTypeField[ConstantTable.GetInt32(27256)], pdfInfo.LogoFileType);
            WriteBytes(layout.LogoAddressField[ConstantTable.GetInt32(27260)], ByteUtilities.ReverseBytes(ByteUtilities.GetBytes(pdfInfo.PDFLogoAddr, ConstantTable.GetInt32(27264) != 0)));
            WriteBytes(layout.LogoSizeField[ConstantTable.GetInt32(27268)], ByteUtilities.ReverseBytes(ByteUtilities.GetBytes(pdfInfo.PDFLogoSize, ConstantTable.GetInt32(27272) != 0)));
            if (isFlagSet)
            {
                pdfInfo.FileControl = (DraveFen.SDK.DraveFenIO.USB_FILE_CONTROL)((int)pdfInfo.FileControl | ConstantTable.GetInt32(27276));
            }
            SetByte(layout.FileControlField[ConstantTable.GetInt32(27280)], (byte)(int)pdfInfo.FileControl);
            // The new flag byte starts from one of two constants chosen by isFlagSet, and the time
            // zone branches below then clear or set bits in it.
            PermissionFlags2 newFlags = (isFlagSet ? (PermissionFlags2)ConstantTable.GetInt32(27288) : (PermissionFlags2)ConstantTable.GetInt32(27284));
            // When the flag is set on any device other than one ID, the time zone is a fixed
            // constant. Otherwise PDFExtraFlags chooses between the configured TimeZone and the
            // machine's current UTC offset.
            if (isFlagSet && (int)DeviceID != ConstantTable.GetInt32(27292))
            {
                SetByte(layout.TimeZoneField[ConstantTable.GetInt32(27296)], ByteUtilities.ClampToByte(ConstantTable.GetInt32(27300)));
                newFlags &= (PermissionFlags2)ConstantTable.GetInt32(27304);
            }
            else
            {
                if (!pdfInfo.PDFExtraFlags.HasFlag((DraveFen.SDK.DraveFenIO.PDF_EXTRA_FLAGS)ConstantTable.GetInt32(27308)))
                {
                    SetByte(layout.TimeZoneField[ConstantTable.GetInt32(27312)], ByteUtilities.ClampToByte(pdfInfo.TimeZone / ConstantTable.GetInt32(27316)));
                    newFlags &= (PermissionFlags2)ConstantTable.GetInt32(27320);
                }
                else
                {
                    // The offset is taken for the current moment, so it includes any daylight
                    // saving time in effect when the header is written.
                    TimeSpan TS = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);
                    // The cast to int drops fractional minutes before scaling. For example,
                    // UTC+5:30 gives 330 minutes.
                    int ll34 = (int)TS.TotalMinutes * ConstantTable.GetInt32(27324);
                    SetByte(layout.TimeZoneField[ConstantTable.GetInt32(27328)], ByteUtilities.ClampToByte(ll34 / ConstantTable.GetInt32(27332)));
                    newFlags |= (PermissionFlags2)ConstantTable.GetInt32(27336);
                }
            }

            // The flag byte is written only after every time zone branch has adjusted newFlags.
            SetByte(layout.FlagsField[ConstantTable.GetInt32(27340)], (byte)newFlags);
            // The legacy encoding stores the language as two bytes: one at the language field and
            // one at a constant offset from it.
            if (UsesLegacyEncoding())
            {

                List<byte> languageCode = EncodeLanguage((DraveFen.SDK.DraveFenIO.PDF_LANGUAGE)(int)pdfInfo.PDFLanguage);

                SetByte(layout.LanguageField[ConstantTable.GetInt32(27344)], languageCode[ConstantTable.GetInt32(27348)]);
                SetByte((uint)((int)layout.LanguageField[ConstantTable.GetInt32(27352)] + ConstantTable.GetInt32(27356)), languageCode[ConstantTable.GetInt32(27360)]);
            }
            // CSV options are written only when the product's extra flags carry this bit.
            if (productInfo.ExtraFlags.HasFlag((DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(27364)))
            {
                SetByte(layout.CsvOptionsField[ConstantTable.GetInt32(27368)], pdfInfo.CSVOptions);
            }
            #endregion
        }
    }
}
