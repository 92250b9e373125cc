namespace MRPG.Dialogue
{
    /// <summary>
    /// Enum representing the different actions for a dialogue box object to take on individual segments.
    /// </summary>
    public enum DialogueActionType
    {
        /// <summary>The action type for writing a line of text.</summary>
        WriteText,

        /// <summary>The action type for setting a specific avatar to dark.</summary>
        AvatarSetDark,

        /// <summary>The action type for setting a specific avatar to full color.</summary>
        AvatarSetFullColor,

        /// <summary>The action type for setting the visibility of a background image.</summary>
        ScenerySetVisibility,

        /// <summary>The action type for starting a fade on a background image.</summary>
        SceneryFade,

        /// <summary>The action type for changing the rate of fade for a background image.</summary>
        ScenerySetFadeSpeed,

        /// <summary>The action type for setting the dialogue box to full visible.</summary>
        DialogueBoxFullVisible,

        /// <summary>The action type for setting the dialogue text to full visible.</summary>
        DialogueTextFullVisible,

        /// <summary>The action type for setting the only active window.</summary>
        SetOnlyActiveWindow,

        /// <summary>The action type for changing the current section of the text.</summary>
        ChangeCurrentSection,

        /// <summary>The action type for resetting the visiblity of the main puzzle.</summary>
        ROUGEPUZZLESetBlockVisibility,

        /// <summary>The action type for conclusing the dialogue.</summary>
        ENDDIALOGUE,

        /// <summary>The action type for deleting the current dialogue box.</summary>
        DELETEDIALOGUE,

        /// <summary>The action type for unloading the given scene.</summary>
        UNLOADSCENE,

        /// <summary>The action type for loading the given scene.</summary>
        LOADSCENE,

        /// <summary>The action type for changing the currently active scene for the owner of the DialogueBox.</summary>
        CHANGEACTIVESCENE,

        /// <summary>The action type for reverting the playber to their last active scene.</summary>
        REVERTTOLASTACTIVESCENE
    }
}
