namespace MRPG.RougePuzzle
{
    /// <summary>
    /// Defines the various types of tiles that are possible on the RougePuzzle tile grid.
    /// </summary>
    public enum RougeMapTileType
    {
        /// <summary>A wall tile.</summary>
        Wall,

        /// <summary>A floor tile.</summary>
        Floor,

        /// <summary>A pit tile.</summary>
        Pit,
        
        /// <summary>A spike tile.</summary>
        Spike,

        /// <summary>A vine tile.</summary>
        Vine,

        /// <summary>A crumbling floor tile.</summary>
        Crumbling,

        /// <summary>An ice tile.</summary>
        Ice,

        /// <summary>A flame tile.</summary>
        Flame,

        /// <summary>A flame pillar tile.</summary>
        FlamePillar,

        /// <summary>A flame ignition tile.</summary>
        FlameIgnitionPoint,

        /// <summary>A color change tile.</summary>
        ColorChange,

        /// <summary>A fade tile.</summary>
        Fade,

        /// <summary>An exit tile.</summary>
        Exit
    }
}
