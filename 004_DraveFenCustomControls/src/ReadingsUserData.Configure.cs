namespace DraveFen.CustomControls
{
    // Settings of the readings page that 001's configure window sets and reads.
    public partial class ReadingsUserData
    {
        /// <summary>How the start time is given (0: now), and the unit text of the start delay.</summary>
        public int TimeMode { get; set; }
        public string RDelay { get; set; } = "";

        /// <summary>Version of the settings this page writes; a logger with a lower supported version cannot take them.</summary>
        public int SettingsVersion { get; set; }
    }
}
