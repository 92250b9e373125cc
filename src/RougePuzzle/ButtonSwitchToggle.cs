namespace MRPG.RougePuzzle
{
    /// <summary>
    /// The kind of special tile: none, or a button, switch or toggle of a color.
    /// </summary>
    public enum ButtonSwitchToggle
    {
        /// <summary>
        /// Not a Button, Switch or a Toggle.
        /// </summary>
        None,

        /// <summary>
        /// The special tile is a button for the given color.
        /// </summary>
        Button,

        /// <summary>
        /// The special tile is a switch for the given color.
        /// </summary>
        Switch,

        /// <summary>
        /// The special tile is a toggle of the given color.
        /// </summary>
        Toggle
    }
}
