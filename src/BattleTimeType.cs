namespace MRPG
{
    /// <summary><para>It's your typical Final Fantasy battle conditions!</para>
    /// <para>Turn - Players take turns between phases.</para>
    /// <para>DynamicTurn - The turn is based off of the Time adjusted by Speed.</para>
    /// <para>ActiveTurn - Players can take turns at any time. In fact, as the clock is running, any non-taken turn will be stored as pending!</para>
    /// <para>ActiveDynamicTurn - "Whats does Time + Speed = " - Current Timetablet value. "Whats does Time + Speed = " - Current Timetablet value. "Whats does Time + Speed = " - Current Timetablet value.</para></summary>
    public enum BattleTimeType
    {
        /// <summary>Players and Enemies take turns between phases.</summary>
        Turn,

        /// <summary>The turn is based off of the Time adjusted by Speed.</summary>
        DynamicTurn,

        /// <summary>Players and Enemies can take turns at any time. In fact, as the clock is running, any non-taken turn will be stored as pending!</summary>
        ActiveTurn,

        /// <summary>"Whats does Time + Speed = " - Current Timetablet value. "Whats does Time + Speed = " - Current Timetablet value. "Whats does Time + Speed = " - Current Timetablet value.</summary>
        ActiveDynamicTurn
    }
}
