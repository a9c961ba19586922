namespace Static
{
    public static class Static_SettingsVariable
    {
        /// <summary>
        /// The pass and salt of the secured preference store; changing either makes every value
        /// stored before unreadable.
        /// </summary>
        public static string ZPlayerPrefsPass { get; } = "GalrerelTerminalPrefs";
        public static string ZPlayerPrefsSalt { get; } = "7Qm2xV9c";
    }
}
