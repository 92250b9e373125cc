namespace MRPG.GUI
{
    /// <summary>
    /// Actions a GameMenuItem can take: highlighting, selecting, unhighlighting, adjusting an
    /// altered setting, or becoming unselectable.
    /// </summary>
    public enum GMIA
    {
        /// <summary>Highlight the GameMenuItem.</summary>
        Highlight,

        /// <summary>Highlight and Select the GameMenuItem.</summary>
        Selection,

        /// <summary>Increase an altered setting.</summary>
        IncreaseAlter,

        /// <summary>Decrease an altered setting.</summary>
        DecreaseAlter,

        /// <summary>Unhighlight the GameMenuItem.</summary>
        Unhighlight,
        
        /// <summary>Prevent the GameMenuItem from having selectability.</summary>
        Unselectable
    }
}
