namespace MRPG.RougePuzzle
{
    /// <summary>
    /// The two-position state for switches, toggles and buttons. For a button, OffRight means
    /// pressed.
    /// </summary>
    public enum ButtonSwitchToggleState
    {
        /// <summary>
        /// The switch or toggle is on the left where it is not on the right. Also means that the button is not being pressed.
        /// </summary>
        OnLeft,

        /// <summary>
        /// The switch or toggle is on the right where it is not on the left. Also means that the button is being pressed.
        /// </summary>
        OffRight
    }
}
