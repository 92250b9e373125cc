namespace MRPG
{
    /// <summary>
    /// An enumeration containing the placement of scenes from deepest to closest to the screen.
    /// </summary>
    public enum ScenePlacementType
    {
        /// <summary>
        /// The scene will appear beneath everything else.
        /// </summary>
        Back = -1,

        /// <summary>
        /// The scene will appear beneath gui elements.
        /// </summary>
        Game,

        /// <summary>
        /// The scene will appear beneath battle elements.
        /// </summary>
        GameGUI,

        /// <summary>
        /// The scene will appear beneath battle gui elements.
        /// </summary>
        Battle,

        /// <summary>
        /// The scene will appear beneath generic gui elements.
        /// </summary>
        BattleGUI,

        /// <summary>
        /// The scene will appear beneath the front elements.
        /// </summary>
        GUI,

        /// <summary>
        /// The scene will appear beneath the top layer elements.
        /// </summary>
        Front
    }
}
