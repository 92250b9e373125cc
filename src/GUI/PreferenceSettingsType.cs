namespace MRPG.GUI
{
    /// <summary>
    /// The different types of preference settings types for the game.
    /// </summary>
    public enum PreferenceSettingsType
    {
        /// <summary>
        /// An integer holding the SFX volume in percent form (0 - 100).
        /// </summary>
        SoundEffectsVolumePercent,

        /// <summary>
        /// A GameMenuItem with different FONT styles appearing based upon the volume in percent form (0 - 100).
        /// </summary>
        SoundEffectsVolumeBar,

        /// <summary>
        /// An integer holding the volume of music in percent form (0 - 100).
        /// </summary>
        MusicVolumePercent,

        /// <summary>
        /// A GameMenuItem with different FONT styles appearing based upon the volume in percent form (0 - 100).
        /// </summary>
        MusicVolumeBar,

        /// <summary>
        /// An integer holding the windows screen size in percent form (0 - 100).
        /// </summary>
        WindowSizePerent,

        /// <summary>
        /// An enumerator object holding the player's current difficulty setting.
        /// </summary>
        GameDifficulty
    }
}
