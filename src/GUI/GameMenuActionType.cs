namespace MRPG.GUI
{
    /// <summary>
    /// Defines all the actions for a GameMenuItem on selection.
    /// </summary>
    public enum GameMenuActionType
    {
        /// <summary>The action that ends the game.</summary>
        ENDGAME,

        /// <summary>The action to reset the game.</summary>
        RESETGAME,

        /// <summary>The action that displays the debug text.</summary>
        DISPLAYDEBUG,

        /// <summary>The action that displays the debug text button.</summary>
        DISPLAYDEBUGBUTTON,

        /// <summary>The action to purchase the game.</summary>
        PURCHASEGAME,

        /// <summary>The action to load a scene.</summary>
        LoadScene,

        /// <summary>The action to unload a scene.</summary>
        UnloadScene,

        /// <summary>The action to set a player's scene to active.</summary>
        SetPLayerActiveScene,

        /// <summary>The action to set a player's scene to inactive.</summary>
        SetPlayerInactiveScene,

        /// <summary>The action to revert a player's scene to inactive.</summary>
        RevertPlayerActiveScene,

        /// <summary>The action to process a scene singularly.</summary>
        SceneSingleProcess,

        /// <summary>The action to log in a player.</summary>
        LogPlayerIn,

        /// <summary>The action to log out a player.</summary>
        LogPlayerOut,

        /// <summary>The action to set a player to the alpha, beta, gamma, or delta spot.</summary>
        SetPlayerAlphaBetaGammaDelta,

        /// <summary>The action to add open a player to the next available alpha, beta, gamma, or delta spot, or nothing if none are avaialble.</summary>
        SetPlayerNextAvailableAlphaBetaGammaDelta,

        /// <summary>The action to select the device to save to.</summary>
        SelectSaveDevice,

        /// <summary>The action to reload a newly selected device.</summary>
        ReloadSaveDevice,

        /// <summary>The action to load the shared game data.</summary>
        LoadSharedData,

        /// <summary>The action to save the shared game data.</summary>
        SaveSharedData,

        /// <summary>The action to reset the shared game data.</summary>
        ResetSharedData,

        /// <summary>The action to load the high scores.</summary>
        LoadHighScores,

        /// <summary>The action to save the high scores.</summary>
        SaveHighScores,

        /// <summary>The action to load the associated player's data.</summary>
        LoadPlayerData,

        /// <summary>The action to save the associated player's data.</summary>
        SavePlayerData,

        /// <summary>The action to delete the associated player's data.</summary>
        DeletePlayerData,

        /// <summary>The action to hide the current menu.</summary>
        HideMenu,

        /// <summary>The action to reveal the referected menu.</summary>
        DisplayMenu,

        /// <summary>The action to set a playable player inactive to active.</summary>
        AddAllowedPlayer,

        /// <summary>The action to change which GameMenuItem is currently selectable.</summary>
        ChangeCurrentSelection,

        /// <summary>The action to move the selection of the current menu's cursor.</summary>
        MoveCursor,

        /// <summary>The action to move the current menu.</summary>
        MoveMenu,

        /// <summary>The action to play an animation for the menu item.</summary>
        PlayAnimation,

        /// <summary>The action to stop an animation for the menu item.</summary>
        StopAnimation,

        /// <summary>The action to change the animation for the menu item.</summary>
        ChangeAnimation,

        /// <summary>The action to change the scale for the menu.</summary>
        ChangeScale,

        /// <summary>The action to change whether the image is visible or not.</summary>
        ChangeVisible,

        /// <summary>The action to change the visibility for the menu.</summary>
        ChangeVisibility,

        /// <summary>The action to remove all image effects from the current menu item's image.</summary>
        RemoveAllImageEffects,

        /// <summary>The action to color a image.</summary>
        ColorImage,

        /// <summary>The action to fade a image.</summary>
        FadeImage,

        /// <summary>The action to play a sound.</summary>
        PlaySound,

        /// <summary>The action to stop a sound.</summary>
        StopSound,

        /// <summary>The action to play an music.</summary>
        PlayMusic,

        /// <summary>The action to pause an music.</summary>
        PauseMusic,

        /// <summary>The action to stop an music.</summary>
        StopMusic,

        /// <summary>The action to stop all sounds.</summary>
        StopAllSounds,

        /// <summary>The action to stop all music.</summary>
        StopAllMusic,

        /// <summary>The action to set the volume of all sound effects.</summary>
        SetGlobalSoundEffectsVolume,

        /// <summary>The action to set the volume of all music.</summary>
        SetGlobalMusicVolume,

        /// <summary>The action to increment the volume of all sound effects that the player sets (DON'T CHANGE THIS VOLUME).</summary>
        IncrementUserSoundEffectsVolume,

        /// <summary>The action to increment the volume of music that the player sets (DON'T CHANGE THIS VOLUME).</summary>
        IncrementUserMusicVolume
    }
}
