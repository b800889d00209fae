namespace Calibration
{
    // Device handlers that the factories (DraveFenHandle.OpenProduct/.15) name and the project lacks: each
    // is its family's base handler (the family of the handlers beside it in the factory).
    internal sealed class CompactDeviceProfile : ProductInfoReader { }
    internal sealed class DefaultProductInfoParser : AlertConfigurator { }
    internal sealed class AlternateDeviceProfile2 : AlertConfigurator { }
    internal sealed class StandardDeviceProfile2 : AlertConfigurator { }
    internal sealed class SensorProductHandler : SensorProductInfoBuilder { }
}
