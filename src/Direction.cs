namespace MRPG
{
    /// <summary>
    /// A enum to state what direction the value is, may be a 4 directional view.
    /// </summary>
    public enum Direction4
    {
        /// <summary>A direction noted as up.</summary>
        Up,

        /// <summary>A direction noted as down.</summary>
        Down,

        /// <summary>A direction noted as left.</summary>
        Left,

        /// <summary>A direction noted as right.</summary>
        Right
    }

    /// <summary>
    /// A enum to state what directon the value is, may be diagnal based.
    /// </summary>
    public enum Direction6
    {
        /// <summary>
        /// A direction noted as up.
        /// </summary>
        Up,

        /// <summary>
        /// A direction noted as down.
        /// </summary>
        Down,

        /// <summary>
        /// A direction noted as up-left.
        /// </summary>
        UpLeft,

        /// <summary>
        /// A direction noted as up-right.
        /// </summary>
        UpRight,

        /// <summary>
        /// A direction noted as down-left.
        /// </summary>
        DownLeft,

        /// <summary>
        /// A direction noted as down-right.
        /// </summary>
        DownRight
    }

    /// <summary>
    /// A enum to state what directon the value is, may use diagnal directions.
    /// </summary>
    public enum Direction8
    { 
        /// <summary>
        /// A direction noted as up.
        /// </summary>
        Up,

        /// <summary>
        /// A direction noted as down.
        /// </summary>
        Down,

        /// <summary>
        /// A direction noted as left.
        /// </summary>
        Left,

        /// <summary>
        /// A direction noted as right.
        /// </summary>
        Right,

        /// <summary>
        /// A direction noted as up-left.
        /// </summary>
        UpLeft,

        /// <summary>
        /// A direction noted as up-right.
        /// </summary>
        UpRight,

        /// <summary>
        /// A direction noted as down-left.
        /// </summary>
        DownLeft,

        /// <summary>
        /// A direction noted as down-right.
        /// </summary>
        DownRight
    }
}
