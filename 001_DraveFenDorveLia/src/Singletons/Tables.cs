// Hidden tables of the obfuscated build: their data is not in the project. They hold none:
// a string getter gives its key as decimal text, a number getter 0, a resource name finds nothing.
global using Singletons;
global using A = Singletons;
using System.Globalization;
using System.Resources;

namespace Singletons
{
    internal static class ConstantTable
    {
        internal static int GetEnumValue(int key) => 0;
        internal static double GetDoubleValue(int key) => 0;
        internal static double GetDouble(int key) => 0;
        internal static int GetScaledInt(int key) => 0;
        internal static double GetNumber(int key) => 0;
        internal static float GetFloatValue(int key) => 0;
        internal static float GetRealValue(int key) => 0;
    }

    internal static class IntTable
    {
        internal static int GetEnumValue(int key) => 0;
        internal static double GetDoubleValue(int key) => 0;
        internal static double GetDouble(int key) => 0;
        internal static int GetScaledInt(int key) => 0;
        internal static float GetScaleValue(int key) => 0;
    }

    internal static class StringTable { internal static string GetString(int key) => key.ToString(); }
    internal static class StringResources { internal static string GetString(int key) => key.ToString(); }
    internal static class Literals { internal static string Get(int key) => key.ToString(); }
    internal static class ObfTexts { internal static string TranslateCustomObfString(int key) => key.ToString(); }
    internal static class Loc { internal static string GetString(string name) => name; }
    internal static class ResUtil { internal static string GetString(AnalyzerResources key) => ((int)key).ToString(); }
    internal static class ResourcesApp { internal static string GetString(Languages.MsgID key) => ((int)key).ToString(); }

    /// <summary>Keys of ResUtil's table, as the callers name them.</summary>
    internal enum AnalyzerResources { Res_36 = 36, Res_64 = 64, Res_84 = 84, Res_86 = 86, Res_87, Res_88, Res_89, Res_90, Res_94 = 94, Res_95, Res_96, Res_97, Res_98, Res_358 = 358, Res_536 = 536, Res_537 }

    internal static class Languages
    {
        /// <summary>Keys of ResourcesApp's table, as the callers name them.</summary>
        internal enum MsgID { _Unknown_Device, _A15N, _LT5000, _LT8500P, _LTAEV20, _LTDAEV20, _LTDA_0, _LTDA_1, _LTDTEV20, _LTDT_0, _LTEEV20, _LTH, _LTHD, _LTI, _LTID, _LTIEV20, _LTIW, _LTIWEV20, _LTI_Single_Use, _LTP500P, _LTP8000, _LTRH, _LTRHD, _UTR1B_Single_Use, _UTR1_Icon, _UTR1_Plus }
    }

    internal static class ResourceKeys
    {
        /// <summary>A resource read through a hidden key: the key names no entry, so the manager finds nothing.</summary>
        internal static string GetString(this ResourceManager rm, int key) => rm.GetString(StringTable.GetString(key));
    }

    internal static class ResourceManagerProvider { internal static ResourceManager GetCurrentResourceManager() => DraveFen.DorveLia.Resources.Resources.ResourceManager; }
    internal static class ResourceUtils { internal static string GetCachedString(ResourceManager rm, string name, CultureInfo culture) => rm.GetString(name, culture); }
}

namespace Protection
{
    internal static class StringTable { internal static string Get(int key) => key.ToString(); }
    internal static class ResourceStore { internal static ResourceManager GetResourceManager() => DraveFen.DorveLia.Resources.Resources.ResourceManager; }
    internal static class ResourceStrings { internal static string GetString(ResourceManager rm, string name, CultureInfo culture) => rm.GetString(name, culture); }
}
