// Obfuscator call proxies of the BaseForm files: each is one call of the project.
using DraveFen.DorveLia;
using DraveFen.SDK.DraveFenIO;

namespace Singletons
{
	internal static class ProductModelIsSpecified { internal static bool IsSupported(ProductInfo info) => BaseProfiles.GetModel(info) != MODEL.Unspecified; }
	internal static class ConfigureControlNotAppliedWarning { internal static void ShowWarning(ConfigureControl control) => control.NotAppliedImage(); }
	internal static class InterfaceStatusUpdater { internal static void SetLedMode(LED_MODE mode) => InterfaceController.UpdateInterfaceStatus(mode); }
}
