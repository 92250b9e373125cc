namespace MRPG.RougePuzzle
{
    /// <summary>
    /// Defines the different types of flame pillars.
    /// </summary>
    public enum FlamePillarType
    {
        /// <summary>Not a pillar, only for referencing.</summary>
        None,

        /// <summary>When the pillar is always on (X).</summary>
        AlwaysOn,

        /// <summary>When the pillar starts off and becomes on (C)</summary>
        OnAfterLit,

        /// <summary>When the pillar is only on if it is lit (X) or (C).</summary>
        OnOnlyWhenLit
    }
}
