namespace MRPG.Input
{
    /// <summary>
    /// Names one side of a controller, left or right, for input checks.
    /// </summary>
    public enum ControllerSide
    {
        Left,

        Right
    }

    /// <summary>The directions to check on a thumb stick.</summary>
    public enum ThumbstickDirection
    {
        /// <summary>The direction of up.</summary>
        Up,

        /// <summary>The direction of down.</summary>
        Down,

        /// <summary>The direction of left.</summary>
        Left,

        /// <summary>The direction of right.</summary>
        Right
    }

}
