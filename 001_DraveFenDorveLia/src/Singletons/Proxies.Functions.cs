// Call proxies of the obfuscated code in Functions (profile conversion, name tokens): each stands for one call.
using System;
using DraveFen.SDK.DraveFenIO;

namespace Singletons
{
	// Functions.ConvertTRIDProfile
	internal static class ProductDayAlarmHourSetter { internal static void SetByteValue(ProductInfo info, byte value) => info.DayAlarmHour = value; }
	internal static class ProductDayAlarmControlSetter { internal static void SetFlagsByte(ProductInfo info, byte value) => info.DayAlarmControl = value; }
	internal static class ProductDayAlarmControlGetter { internal static byte GetFlagsByte(ProductInfo info) => info.DayAlarmControl; }
	internal static class ProductCodePageSetter { internal static void SetValue(ProductInfo info, uint value) => info.CodePage = value; }
	internal static class ProductIdSetter { internal static void SetText(ProductInfo info, string text) => info.ProductID = text; }

	// Functions.NameStringReplace: sensor 0 takes the first asset text, others the second (as ReportData.GetRecorderInfo)
	internal static class ProductUserInfoGetter { internal static string GetText(ProductInfo info) => info.UserInfo; }
	internal static class ProductUserInfo2Getter { internal static string GetText(ProductInfo info) => info.UserInfo2; }
	internal static class SensorUserInfoGetter { internal static string GetText(ProductInfo info, short index) => info.Sensors[index].UserInfo; }
	internal static class ProductRecordStartGetter { internal static DateTime GetEventTime(ProductInfo info) => info.RecordStart; }
}
