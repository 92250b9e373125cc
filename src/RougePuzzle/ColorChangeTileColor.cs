namespace MRPG.RougePuzzle
{
    /// <summary>The color a ColorChangeTile is of.</summary>
    public enum ColorChangeTileColor
    {
        /// <summary>The ColorChangeTile has no color.</summary>
        None,

        /// <summary>The ColorChangeTile is green.</summary>
        Green,

        /// <summary>The ColorChangeTile is red.</summary>
        Red,

        /// <summary>The ColorChangeTile is blue.</summary>
        Blue,

        /// <summary>The ColorChangeTile is yellow.</summary>
        Yellow,

        /// <summary>The ColorChangeTile is orange.</summary>
        Orange,

        /// <summary>The ColorChangeTile is purple.</summary>
        Purple
    }
}
