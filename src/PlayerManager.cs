using MRPG.GUI;

using Microsoft.Xna.Framework;

namespace MRPG
{
    /// <summary>
    /// Static class that handles all players for the game.
    /// </summary>
    public static class PlayerManager
    {
        /// <summary>An array of Players that is all players in the game.</summary>
        public static Player[] Players = new Player[4];
        
        /// <summary>Specifies the alphaPlayer of the array Players.</summary>
        static int Alpha = 0;

        /// <summary>Method that initializes all players of the game to not active.</summary>
        public static void InitializePlayers()
        {
            // Every slot of the array starts null. This must run before any other member here is
            // used.
            for (int p = 0; p <= 3; p++)
            {
                Players[p] = new Player();
            }

            // Slot n-1 holds controller n. IntToPlayer relies on this mapping and PlayerToInt
            // returns it.
            Players[0].XboxPlayer = PlayerIndex.One;
            Players[1].XboxPlayer = PlayerIndex.Two;
            Players[2].XboxPlayer = PlayerIndex.Three;
            Players[3].XboxPlayer = PlayerIndex.Four;
        }

        /// <summary>Property used to return the alphaPlayer (The player that will be allowed to use the game).</summary>
        public static Player PlayerAlpha
        {
            get { return Players[Alpha]; }
        }

        /// <summary>Method to return a player from an int.</summary>
        /// <param name="player">The integer valuee of the player.</param>
        public static Player IntToPlayer(int player)
        {
            try
            {
                // Numbers are 1-based, so 1 gives Players[0] and 4 gives Players[3].
                return Players[player - 1];
            }
            catch
            {
                // Any number outside 1 to 4 falls back to the first player instead of throwing.
                return Players[0];
            }
        }

        /// <summary>Method to return an int from a player.</summary>
        /// <param name="p">The player to evaluate.</param>
        public static int PlayerToInt(Player p)
        {
            // The number comes from the controller index, not the array position. An unmatched
            // index gives 1.
            if (p.XboxPlayer == PlayerIndex.One)
                return 1;
            else if (p.XboxPlayer == PlayerIndex.Two)
                return 2;
            else if (p.XboxPlayer == PlayerIndex.Three)
                return 3;
            else if (p.XboxPlayer == PlayerIndex.Four)
                return 4;
            else
                return 1;
        }

        /// <summary>
        /// Returns the PlayerIndex of the alphaPlayer (PlayerOne, PlayerTwo, ect.)
        /// </summary>
        public static PlayerIndex AlphaPlayer
        {
            get
            {
                return Players[Alpha].XboxPlayer;
            }
        }

        /// <summary>
        /// Increments the alphaPlayer allowed to use the game.
        /// </summary>
        /// <param name="num">The number to increment the alphaPlayer.</param>
        public static void ChangeAlphaPlayer(int num)
        {
            // The value is stored as given rather than added to the current one. Nothing checks
            // the range, so a value outside 0 to 3 makes PlayerAlpha and AlphaPlayer throw.
            Alpha = num;
        }

        /// <summary>
        /// Sets a player to active or inactive.
        /// </summary>
        /// <param name="player">The player to set.</param>
        /// <param name="active">Specify whether to set active or not.</param>
        public static void SetPlayerActive(Player player, bool active)
        {
            player.Active = active;
        }

        /// <summary>
        /// Sets all players in the player list to inactive.
        /// </summary>
        public static void SetAllPlayersInactive()
        {
            // This throws if InitializePlayers has not run, because the slots are still null.
            foreach (Player p in Players)
            {
                p.Active = false;
            }
        }
    }
}
