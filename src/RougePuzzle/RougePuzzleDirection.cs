namespace MRPG.RougePuzzle
{
    /// <summary>
    /// Enumerator defines direction type options for the Rouge Puzzle Game, VS "MRPG.Direction4".
    /// </summary>
    public enum RougePuzzleDirection
    {
        /// <summary>No direction.</summary>
        None,

        /// <summary>Wait.</summary>
        Stationary,

        /// <summary>Up.</summary>
        Up,

        /// <summary>Down.</summary>
        Down,

        /// <summary>Left.</summary>
        Left,

        /// <summary>Right.</summary>
        Right
    }
}
