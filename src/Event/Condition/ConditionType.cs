namespace MRPG.Event.Condition
{
    /// <summary>The different types of Conditions that can be used for our Conditional events.</summary>
    public enum ConditionType
    {
        /// <summary>The type of condition specifying that the condition value is a bool.</summary>
        Bool,

        /// <summary>The type of condition specifying that the condition value is a number.</summary>
        Number,

        /// <summary>The type of condition specifying that the condition value is a number range.</summary>
        NumberRange,

        /// <summary>The type of condition specifying that the condition value is a percentage.</summary>
        Percent
    }
}
