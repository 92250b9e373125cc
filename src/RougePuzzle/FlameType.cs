namespace MRPG.RougePuzzle
{
    /// <summary>
    /// Defines the Aspects of a given Flame tile's flame.
    /// </summary>
    public enum FlameType
    {
        /// <summary>No flame.</summary>
        None,
        
        /// <summary>Only flame is up (U).</summary>
        Up,
        
        /// <summary>Only flame is down (D).</summary>
        Down,
        
        /// <summary>Only flame is left (L).</summary>
        Left,
        
        /// <summary>Only flame is right (R).</summary>
        Right,
        
        /// <summary>Only flame is up and down ((U + D)).</summary>
        UpDown,

        /// <summary>Only flame is left and right ((L + R)).</summary>
        LeftRight,
        
        /// <summary>Only flame is up and left ((U + L)).</summary>
        UpLeft,
        
        /// <summary>Only flame is up and right ((U + R)).</summary>
        UpRight,
        
        /// <summary>Only flame is down and left ((D + L)).</summary>
        DownLeft,
        
        /// <summary>Only flame is down and right ((D + R)).</summary>
        DownRight,

        /// <summary>Only flame is up, down, and right ((U + D) + R).</summary>
        UpDownRight,

        /// <summary>Only flame is up, down, and left ((U + D) + L).</summary>
        UpDownLeft,

        /// <summary>Only flame is up, left, and right ((U + L) + R).</summary>
        UpLeftRight,

        /// <summary>Only flame is down, left, and right ((D + L) + R).</summary>
        DownLeftRight,

        /// <summary>Complete flame is up, down, left, and right ((U + D) + (L + R)).</summary>
        UpDownLeftRight
    }
}
