/*
 * Enum of four sequential values, 0 to 3; the first three are hidden from property grids and
 * editor completion, while Sha512 is not.
 */
using System.ComponentModel;

namespace Calibration
{
    internal enum BrowsableFlagKind
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        Default,
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        Secondary,
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        Tertiary,
        Sha512
    }
}
