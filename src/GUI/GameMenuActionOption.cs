namespace MRPG.GUI
{
    /// <summary>The index of each list of actions in GameMenuItem.Actions.</summary>
    public enum GameMenuActionOption
    {
        /// <summary>Acts when the GameMenuItem is selected.</summary>
        Select,

        /// <summary>Acts when right is pressed on the GameMenuItem.</summary>
        Right,

        /// <summary>Acts when left is pressed on the GameMenuItem.</summary>
        Left,

        /// <summary>Acts when the GameMenuItem becomes the highlighted one.</summary>
        CondTrue,

        /// <summary>Acts when the GameMenuItem is not the highlighted one.</summary>
        CondFalse,

        /// <summary>Acts when the GameMenuItem is unselectable.</summary>
        CondUnknown
    }
}
