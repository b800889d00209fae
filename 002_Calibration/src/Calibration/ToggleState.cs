/*
 * Two-state enum in which implicit numbering makes Off 0 and On 1.
 */
namespace Calibration
{
    internal enum ToggleState
    {
        Off,
        On
    }
}
