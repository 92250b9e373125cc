namespace MRPG
{
    /// <summary>
    /// Image effect types.
    /// </summary>
    public enum ImageEffectType
    {
        /// <summary>Change the layer once after a given delay.</summary>
        ChangeLayerOnce,

        /// <summary>The press start fade effect.</summary>
        PressStartFade,

        /// <summary>A linear image fade.</summary>
        LinearFade,

        /// <summary>A linear image scale.</summary>
        LinearScale,

        /// <summary>A position clockwise circle effect.</summary>
        PositionClockwiseCircle,

        /// <summary>A counter clockwise circle effect.</summary>
        PositionCounterClockWiseCircle,

        /// <summary>A sinusoidal image wave in the x-plane.</summary>
        PositionXWave,

        /// <summary>A sinusoidal image wave in the y-plane.</summary>
        PositionYWave,

        /// <summary>A slow moving sinusoidal image wave in the x-plane.</summary>
        PositionXSlow,

        /// <summary>A sinusoidal image swoop in the y-plane.</summary>
        PositionYSwoop,

        /// <summary>A fast image vibration for a random velocity and direction.</summary>
        PositionRandomVelocityDirection,

        /// <summary>A fast image vibration for a random velocity.</summary>
        PositionRandomVelocity,

        /// <summary>A fast image vibration for random direction.</summary>
        PositionRandomDirection,

        /// <summary>One random animation frame.</summary>
        AnimationSingleRandom
    }
}
