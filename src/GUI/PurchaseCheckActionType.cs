namespace MRPG.GUI
{
    /// <summary>
    /// The different types of states that affect the GameMenu.
    /// </summary>
    public enum PurchaseCheckActionType
    {
        /// <summary>The action type of no action</summary>
        Nothing,

        /// <summary>The action type to unlock an unselectable GameMenuItem that is pointing to this.</summary>
        PurchaseUnselectable,

        /// <summary>The action type to unlock an unselectable GameMenuItem that is pointing to this and display a picture.</summary>
        PurchaseUnselectableImageDisplay,

        /// <summary>The action type to display a picture.</summary>
        ImageDisplay,

        /// <summary>The action type to load the thank you scene.</summary>
        ThankYouScene
    }
}
