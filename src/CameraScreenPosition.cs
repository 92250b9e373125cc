namespace MRPG
{
    /// <summary>Defines the camera's position when there are multiple players on the screen.</summary>
    public enum CameraScreenPosition
    {
        /// <summary>When the players are only allowed to view fullscreen.</summary>
        Full,

        /// <summary>When the players are allowed to view the left half of the screen.</summary>
        Left,

        /// <summary>When the players are allowed to view the right half of the screen.</summary>
        Right,

        /// <summary>When the players are allowed to view the top half of the screen.</summary>
        Top,

        /// <summary>When the players are allowed to view the bottom half of the screen.</summary>
        Bottom,

        /// <summary>When the players are allowed to view the top-left corner of the screen.</summary>
        TopLeft,

        /// <summary>When the players are allowed to view the top-right corner of the screen.</summary>
        TopRight,

        /// <summary>When the players are allowed to view the bottom-left corner of the screen.</summary>
        BottomLeft,

        /// <summary>When the players are allowed to view the bottom-right corner of the screen.</summary>
        BottomRight
    }
}
