#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace MRPG
{
    /// <summary>
    /// Used to hold global properties of the game
    /// </summary>
    public static class GameProperties
    {
        /// <summary>
        /// The name of the game
        /// </summary>
        public static string GameName = "Jemboree";

        /// <summary>
        /// Original (and prefix) screen width of the game
        /// </summary>
        public static readonly int DesignScreenWidth = 1920;
        
        /// <summary>
        /// Original (and prefix) screen height of the game
        /// </summary>
        public static readonly int DesignScreenHeight = 1080;

        /// <summary>
        /// The width of the current primary display
        /// </summary>
        public static readonly int ScreenWidth = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
        /// <summary>
        /// The height of the current primary display
        /// </summary>
        public static readonly int ScreenHeight = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;

        /// <summary>
        /// The maximum number of players that can join the game
        /// </summary>
        public static readonly int MaxNumPlayers = 1;

        /// <summary>
        /// Whether or not players get to have different screens
        /// </summary>
        public static readonly bool SeparatePlayerScreens = false;

        /// <summary>
        /// How combat is handled in the game
        /// </summary>
        public static readonly BattleType TypeOfBattle = BattleType.JRPG;

        /// <summary>
        /// How combat is handled
        /// </summary>
        public static readonly BattleTimeType TypeOfBattleTime = BattleTimeType.Turn;

        /// <summary>
        /// Enemies fight on a different screen
        /// </summary>
        public static readonly bool SeparateBattleScreen = true;

        /// <summary>
        /// Maximum number of player that can be part of a battle party
        /// </summary>
        public static readonly int MaxBattlePartySize = 4;

        /// <summary>
        /// Maximum number of player that can be part of a party
        /// </summary>
        public static readonly int MaxPartySize = 4;

        /// <summary>
        /// The gfraphics device for the game
        /// </summary>
        public static GraphicsDevice GraphicsDeviceReference;
        /// <summary>
        /// GraphicsDeviceReference stays null until this is called, so it must run before anything
        /// reads the reference.
        /// </summary>
        public static void SetGraphicsDeviceReference(GraphicsDevice reference)
        {
            GraphicsDeviceReference = reference;
        }
    }
}
