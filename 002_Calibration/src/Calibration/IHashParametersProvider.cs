/*
 * Interface exposing read-only SDK hash algorithm parameters, hidden from property grids and
 * editor completion.
 */
using System.ComponentModel;
using SDK = DraveFen.SDK;

namespace Calibration
{
    internal interface IHashParametersProvider
    {
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        SDK.DraveFenIO.HashAlgorithmParameters HashParameters { get; }
    }
}
