namespace Calibration
{
    internal enum PhaseCode
    {
        /// <summary>
        /// Values run 0 to 16 with no gaps; zero is the default value, so fields start at Phase0.
        /// </summary>
        Phase0 = 0,
        Phase1 = 1,
        Phase2 = 2,
        Phase3 = 3,
        Phase4 = 4,
        Phase5 = 5,
        Phase6 = 6,
        Phase7 = 7,
        Phase8 = 8,
        Phase9 = 9,
        Phase10 = 10,
        Phase11 = 11,
        Phase12 = 12,
        Phase13 = 13,
        Phase14 = 14,
        Phase15 = 15,
        Phase16 = 16
    }
}
