// Call proxies of the obfuscated code in Functions (profile conversion, name tokens): each stands for one call.
using System;
using DraveFen.SDK.DraveFenIO;

namespace Singletons
{
	// Functions.ConvertTRIDProfile
	internal static class SingletonHolder12 { internal static void SetByteValue(ProductInfo info, byte value) => info.DayAlarmHour = value; }
	internal static class InstanceHolder322 { internal static void SetFlagsByte(ProductInfo info, byte value) => info.DayAlarmControl = value; }
	internal static class StaticHolder0632 { internal static byte GetFlagsByte(ProductInfo info) => info.DayAlarmControl; }
	internal static class SingletonHolder572 { internal static void SetValue(ProductInfo info, uint value) => info.CodePage = value; }
	internal static class SingletonHolder0482 { internal static void SetText(ProductInfo info, string text) => info.ProductID = text; }

	// Functions.NameStringReplace: sensor 0 takes the first asset text, others the second (as ReportData.GetRecorderInfo)
	internal static class Marker059 { internal static string GetText(ProductInfo info) => info.UserInfo; }
	internal static class StaticHolder0942 { internal static string GetText(ProductInfo info) => info.UserInfo2; }
	internal static class SingletonHolder0634 { internal static string GetText(ProductInfo info, short index) => info.Sensors[index].UserInfo; }
	internal static class InstanceHolder79 { internal static DateTime GetEventTime(ProductInfo info) => info.RecordStart; }
}
