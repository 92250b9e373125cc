namespace MRPG
{
    /// <summary>
    /// PlayerOne through PlayerFour to see which player a specific character belongs to.
    /// </summary>
    public enum AssociatedPlayer
    {
        /// <summary>PlayerOne as an enumeration.</summary>
        Player1,

        /// <summary>PlayerTwo as an enumeration.</summary>
        Player2,

        /// <summary>PlayerThree as an enumeration.</summary>
        Player3,

        /// <summary>PlayerFour as an enumeration.</summary>
        Player4
    }
}
