namespace MRPG
{
    /// <summary><para>JRPG - The classic turn based battle mode from JRPGs, including Terra Battle, Dragon Quest, Final Fantasy, Chrono Trigger. ect.</para>
    /// <para>Tactics - The typical grid turn by turn battle mode like Final Fantasy Tactics.</para>
    /// <para>Field3D - A field where the character can roam in all directions and collide to enemies on sight.</para>
    /// <para>Platform2D - A 2D plane where the player can traverse by jumping, sometimes wall jumping, based on gravity and sometimes glide.</para>
    /// <para>Platform3D - A 3D region where the character can roam in all directions while also jumping.</para>
    /// <para>Duel - A fighting environment where two players fight each other with "moves" that cost and decrease a fighting meter that decreases by the amount inflicted.</para>
    /// <para>Rouge - A field where the character can roam in all directions and collide to enemies on sight.</para></summary>
    public enum BattleType
    {
        /// <summary>
        /// The classic turn based battle mode from JRPGs, including Terra Battle, Dragon Quest, Final Fantasy, Chrono Trigger. ect.
        /// </summary>
        JRPG,

        /// <summary>
        /// The typical grid turn by turn battle mode like Final Fantasy Tactics.
        /// </summary>
        Tactics,

        /// <summary>
        /// A field where the character can roam in all directions and collide to enemies on sight.
        /// </summary>
        Field3D,

        /// <summary>
        /// A 2D plane where the player can traverse by jumping, sometimes wall jumping, based on gravity and sometimes glide.
        /// </summary>
        Platform2D,

        /// <summary>
        /// A 3D region where the character can roam in all directions while also jumping.
        /// </summary>
        Platform3D,

        /// <summary>
        /// A fighting environment where two players fight each other with "moves" that cost and decrease a fighting meter that decreases by the amount inflicted.
        /// </summary>
        Duel,

        /// <summary>
        /// A field where the character can roam in all directions and collide to enemies on sight.
        /// </summary>
        Rouge,

        /// <summary>
        /// A variant of tactics in that the grid can be 3D and allow players to go around it. Damage will be based off positions.
        /// </summary>
        Faux3DTurn,

        /// <summary>
        /// A variant of active time where the grid can be 3D and allow players to go around it. Damage will be based off positions.
        /// </summary>
        Faux3DActiveTime
    }
}
