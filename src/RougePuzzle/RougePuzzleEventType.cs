namespace MRPG.RougePuzzle
{
    /// <summary>
    /// The type of event for a Rouge puzzle RougePuzzleAvatarEvent onto colliding with the player.
    /// </summary>
    public enum RougePuzzleEventType
    {
        /// <summary>A dialogue sprite object.</summary>
        Dialogue,

        /// <summary>A exit scene object.</summary>
        Exit
    }
}
