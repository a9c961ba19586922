namespace Static
{
    public static class Static_SettingsVariable
    {
        /// <summary>
        /// The pass and salt of the secured preference store; changing either makes every value
        /// stored before unreadable.
        /// </summary>
        public static string ZPlayerPrefabPass { get; } = "GalrerelTerminalPrefs";
        public static string ZPlayerPrefabSalt { get; } = "7Qm2xV9c";
    }
}
