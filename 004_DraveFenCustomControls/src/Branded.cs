namespace DraveFen.CustomControls
{
    /// <summary>Branding numbers the controls compare their Branding argument with.</summary>
    internal static class Branded
    {
        internal const int BrateriaDataOnly = 1;
    }
}
