namespace MRPG.GUI
{
    /// <summary>
    /// Defines different types of selectability for the GameMenu.
    /// </summary>
    public enum GameMenuSelectabilityDependancyType
    {
        /// <summary>No check on selectability.</summary>
        None,

        /// <summary>Check whether or not the game is in trial mode.</summary>
        TrialMode,

        /// <summary>Check whether or not the game is in non-trial mode.</summary>
        NonTrialMode,

        /// <summary>Check whether or not the game is in game save mode.</summary>
        GameSave,

        /// <summary>Check to say if the function in this demo has yet been implemented.</summary>
        NotYetImplemented
    }
}
