/*
 * Updates a logger profile's product settings through getter and setter helpers on the ProductInfo
 * that the profile returns. Flag and enum values come from ConstantTable, and the product ID text
 * comes from StringResources. Some bits are added on every call, and others only when a tested
 * flag is set or clear. A PDFInfo is created first when missing, because a later step reads its
 * options. Any exception is reported as text and swallowed, so steps that finished before the
 * failure stay applied.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DraveFen.SDK;
using DraveFen.SDK.DraveFenIO;
using Singletons;
using Telerik.Reporting.Processing;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia;

internal sealed partial class Functions
{
	/// <summary>
	/// profile is taken by ref but never reassigned here; every change goes to the ProductInfo
	/// fetched from it, which is looked up again before each step.
	/// </summary>
	internal static void ConvertTRIDProfile(ref LoggerProfile profile)
	{
		try
		{
			// Creates a PDFInfo when it is absent, so the PDF options step below has an object to
			// read and write.
			if (LoggerProfileProductInfoGetter.GetInfo(profile).PDFInfo == null)
			{
				LoggerProfileProductInfoGetter.GetInfo(profile).PDFInfo = PdfInfoFactory.Create();
			}
			// When the tested extra flag is clear, this adds a flag and writes a fixed day-alarm
			// hour byte; when the flag is already set, the stored hour is kept.
			if (!EnumFlagChecker.HasFlag(ProductInfoExtraFlagsGetter.GetExtraFlags(LoggerProfileProductInfoGetter.GetInfo(profile)), (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetEnumValue(154460)))
			{
				DraveFen.SDK.DraveFenIO.ProductInfo recordingInfo = LoggerProfileProductInfoGetter.GetInfo(profile);
				ProductInfoExtraFlagsSetter.SetExtraFlags(recordingInfo, ProductInfoExtraFlagsGetter.GetExtraFlags(recordingInfo) | (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetEnumValue(154464));
				ProductDayAlarmHourSetter.SetByteValue(LoggerProfileProductInfoGetter.GetInfo(profile), (byte)ConstantTable.GetEnumValue(154468));
			}
			// When this tested flag is clear, an extra flag and a day-alarm control bit are both
			// added; otherwise both are left as they are.
			if (!EnumFlagChecker.HasFlag(ProductInfoExtraFlagsGetter.GetExtraFlags(LoggerProfileProductInfoGetter.GetInfo(profile)), (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetEnumValue(154472)))
			{
				DraveFen.SDK.DraveFenIO.ProductInfo scheduleInfo = LoggerProfileProductInfoGetter.GetInfo(profile);
				ProductInfoExtraFlagsSetter.SetExtraFlags(scheduleInfo, ProductInfoExtraFlagsGetter.GetExtraFlags(scheduleInfo) | (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetEnumValue(154476));
				DraveFen.SDK.DraveFenIO.ProductInfo byteFlagsInfo = LoggerProfileProductInfoGetter.GetInfo(profile);
				// The OR is computed as an int, and the byte cast keeps only its low 8 bits.
				ProductDayAlarmControlSetter.SetFlagsByte(byteFlagsInfo, (byte)(ProductDayAlarmControlGetter.GetFlagsByte(byteFlagsInfo) | ConstantTable.GetEnumValue(154480)));
			}
			// These four flag additions run on every call; OR leaves bits that are already present
			// unchanged, so repeating the call changes nothing here.
			DraveFen.SDK.DraveFenIO.ProductInfo lcdInfo = LoggerProfileProductInfoGetter.GetInfo(profile);
			ProductInfoExtraFlagsSetter.SetExtraFlags(lcdInfo, ProductInfoExtraFlagsGetter.GetExtraFlags(lcdInfo) | (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetEnumValue(154484));
			DraveFen.SDK.DraveFenIO.ProductInfo precisionInfo = LoggerProfileProductInfoGetter.GetInfo(profile);
			ProductInfoExtraFlagsSetter.SetExtraFlags(precisionInfo, ProductInfoExtraFlagsGetter.GetExtraFlags(precisionInfo) | (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetEnumValue(154488));
			DraveFen.SDK.DraveFenIO.ProductInfo displayInfo = LoggerProfileProductInfoGetter.GetInfo(profile);
			ProductInfoExtraFlagsSetter.SetExtraFlags(displayInfo, ProductInfoExtraFlagsGetter.GetExtraFlags(displayInfo) | (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetEnumValue(154492));
			DraveFen.SDK.DraveFenIO.ProductInfo optionsInfo = LoggerProfileProductInfoGetter.GetInfo(profile);
			ProductInfoExtraFlagsSetter.SetExtraFlags(optionsInfo, ProductInfoExtraFlagsGetter.GetExtraFlags(optionsInfo) | (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetEnumValue(154496));
			// The code page is overwritten regardless of its previous value.
			ProductCodePageSetter.SetValue(LoggerProfileProductInfoGetter.GetInfo(profile), (uint)ConstantTable.GetEnumValue(154500));
			// DaControl is read here before the device-flags step below adds to it, so a bit added
			// there cannot enable this PDF option within the same call.
			if (EnumFlagChecker.HasFlag(ProductInfoDaControlGetter.GetDaControlFlags(LoggerProfileProductInfoGetter.GetInfo(profile)), (DraveFen.SDK.DraveFenIO.DACONTROL_FLAGS)ConstantTable.GetEnumValue(154504)))
			{
				DraveFen.SDK.DraveFenIO.PDFInfo pdfInfo = LoggerProfileProductInfoGetter.GetInfo(profile).PDFInfo;
				PdfOptionsSetter.SetPdfOptions(pdfInfo, PdfInfoOptionsGetter.GetPdfOptions(pdfInfo) | (DraveFen.SDK.DraveFenIO.PDF_OPTIONS)ConstantTable.GetEnumValue(154508));
			}
			// This runs before the three LControl checks, so any DaControl bit it adds is seen by
			// them.
			if (EnumFlagChecker.HasFlag(ProductInfoDeviceFlagsGetter.GetDeviceFlags(LoggerProfileProductInfoGetter.GetInfo(profile)), (DraveFen.SDK.DraveFenIO.DEVICE_FLAGS)ConstantTable.GetEnumValue(154512)))
			{
				DraveFen.SDK.DraveFenIO.ProductInfo deviceFlagsInfo = LoggerProfileProductInfoGetter.GetInfo(profile);
				ProductInfoDaControlSetter.SetDaControlFlags(deviceFlagsInfo, ProductInfoDaControlGetter.GetDaControlFlags(deviceFlagsInfo) | (DraveFen.SDK.DraveFenIO.DACONTROL_FLAGS)ConstantTable.GetEnumValue(154516));
			}
			if (EnumFlagChecker.HasFlag(ProductInfoDaControlGetter.GetDaControlFlags(LoggerProfileProductInfoGetter.GetInfo(profile)), (DraveFen.SDK.DraveFenIO.DACONTROL_FLAGS)ConstantTable.GetEnumValue(154520)))
			{
				DraveFen.SDK.DraveFenIO.ProductInfo firstControlInfo = LoggerProfileProductInfoGetter.GetInfo(profile);
				ProductInfoLControlSetter.SetLControl(firstControlInfo, ProductInfoLControlGetter.GetLControl(firstControlInfo) | (DraveFen.SDK.DraveFenIO.LCONTROL)ConstantTable.GetEnumValue(154524));
			}
			if (EnumFlagChecker.HasFlag(ProductInfoDaControlGetter.GetDaControlFlags(LoggerProfileProductInfoGetter.GetInfo(profile)), (DraveFen.SDK.DraveFenIO.DACONTROL_FLAGS)ConstantTable.GetEnumValue(154528)))
			{
				DraveFen.SDK.DraveFenIO.ProductInfo secondControlInfo = LoggerProfileProductInfoGetter.GetInfo(profile);
				ProductInfoLControlSetter.SetLControl(secondControlInfo, ProductInfoLControlGetter.GetLControl(secondControlInfo) | (DraveFen.SDK.DraveFenIO.LCONTROL)ConstantTable.GetEnumValue(154532));
			}
			if (EnumFlagChecker.HasFlag(ProductInfoDaControlGetter.GetDaControlFlags(LoggerProfileProductInfoGetter.GetInfo(profile)), (DraveFen.SDK.DraveFenIO.DACONTROL_FLAGS)ConstantTable.GetEnumValue(154536)))
			{
				DraveFen.SDK.DraveFenIO.ProductInfo thirdControlInfo = LoggerProfileProductInfoGetter.GetInfo(profile);
				ProductInfoLControlSetter.SetLControl(thirdControlInfo, ProductInfoLControlGetter.GetLControl(thirdControlInfo) | (DraveFen.SDK.DraveFenIO.LCONTROL)ConstantTable.GetEnumValue(154540));
			}
			// This last DaControl addition comes after the checks above, so it cannot trigger them
			// in the same call.
			if (EnumFlagChecker.HasFlag(ProductInfoDaControlGetter.GetDaControlFlags(LoggerProfileProductInfoGetter.GetInfo(profile)), (DraveFen.SDK.DraveFenIO.DACONTROL_FLAGS)ConstantTable.GetEnumValue(154544)))
			{
				DraveFen.SDK.DraveFenIO.ProductInfo daControlInfo = LoggerProfileProductInfoGetter.GetInfo(profile);
				ProductInfoDaControlSetter.SetDaControlFlags(daControlInfo, ProductInfoDaControlGetter.GetDaControlFlags(daControlInfo) | (DraveFen.SDK.DraveFenIO.DACONTROL_FLAGS)ConstantTable.GetEnumValue(154548));
			}
			// The product ID text is always replaced with the resource string, whatever it held
			// before.
			ProductIdSetter.SetText(LoggerProfileProductInfoGetter.GetInfo(profile), StringResources.GetString(160718));
			if (LoggerProfileProductInfoGetter.GetInfo(profile).PDFInfo == null)
			{
				LoggerProfileProductInfoGetter.GetInfo(profile).PDFInfo = PdfInfoFactory.Create();
			}
			// Both branches assign, so the device type is always replaced: a type equal to the
			// table value gets one replacement, and any other type gets the other.
			if ((int)DeviceTypeReader.GetDeviceType(LoggerProfileProductInfoGetter.GetInfo(profile)) == ConstantTable.GetEnumValue(154552))
			{
				ProductInfoDeviceTypeSetter.SetDeviceType(LoggerProfileProductInfoGetter.GetInfo(profile), (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetEnumValue(154556));
			}
			else
			{
				ProductInfoDeviceTypeSetter.SetDeviceType(LoggerProfileProductInfoGetter.GetInfo(profile), (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetEnumValue(154560));
			}
		}
		catch (Exception value)
		{
			// Only the exception text is reported; the caller gets no signal, and the profile
			// keeps whatever steps had completed.
			DiagnosticsTraceWriteLine.ReportError(ConvertObjectToString.GetExceptionText(value));
		}
	}
}
