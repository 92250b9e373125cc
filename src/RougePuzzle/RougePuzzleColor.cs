namespace MRPG.RougePuzzle
{
    /// <summary>
    /// Defines the different colors of the RougePuzzle.
    /// </summary>
    public enum RougePuzzleColor
    {
        /// <summary>Color is normal.</summary>
        Normal, 

        /// <summary>Color is red.</summary>
        Red,

        /// <summary>Color is blue.</summary>
        Blue,

        /// <summary>Color is green.</summary>
        Green,

        /// <summary>Color is yellow.</summary>
        Yellow,

        /// <summary>Color is purple.</summary>
        Purple
    }
}
