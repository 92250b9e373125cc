namespace MRPG.GUI
{
    /// <summary>
    /// Defines all the types of DisplayHide actions to a GameMenuItem on selection.
    /// </summary>
    public enum GameMenuDisplayHideType
    {
        /// <summary>The action that displays or hides a menu with a fade effect.</summary>
        Fade
    }
}
