/*
 * Returns an ALERT_CONTROL array's length as nuint; a null array throws NullReferenceException.
 */
using SDK = DraveFen.SDK;

namespace Calibration
{
    internal sealed class AlertControlArrayLength
    {
        internal static nuint GetLength(SDK.DraveFenIO.ALERT_CONTROL[] array)
        {
            return (nuint)array.Length;
        }
    }
}
