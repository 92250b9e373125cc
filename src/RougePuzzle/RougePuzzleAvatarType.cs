namespace MRPG.RougePuzzle
{
    /// <summary>
    /// The avatar type order values for the RougePuzzle.
    /// </summary>
    public enum RougePuzzleAvatarType
    {
        /// <summary>The RougePuzzlePlayerAvatar type.</summary>
        Hero,

        /// <summary>The RougePuzzleBlockAvatar type.</summary>
        Block,

        /// <summary>The RougePuzzleFlamePillarAvatar type.</summary>
        FlamePillar,

        /// <summary>The RougePuzzleMonsterAvatar Straight Sides moving monster type.</summary>
        MonsterSS,

        /// <summary>The RougePuzzleMonsterAvatar Up Down moving monster type.</summary>
        MonsterUD,
        
        /// <summary>The RougePuzzleMonsterAvatar Left Right moving monster type.</summary>
        MonsterLR,
        
        /// <summary>The RougePuzzleMonsterAvatar Clockwise moving monster type.</summary>
        MonsterCW,
        
        /// <summary>The RougePuzzleMonsterAvatar Counter Clockwise moving monster type.</summary>
        MonsterCC,

        /// <summary>The RougePuzzleBoss01Avatar type.</summary>
        Boss01 = 11,

        /// <summary>No avatar.</summary>
        None
    }
}
