// Stand-in for Microsoft.Xna.Framework.GamerServices (Xbox sign-in and marketplace, a host
// service that MonoGame does not have and that is not rebuilt here). Nobody is ever signed in,
// the game is always in trial (unpaid) and the marketplace sells nothing. Only a test may change
// the trial answer, through Guide.SimulateTrialMode.
using System.IO;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The system guide: trial state and marketplace
    /// </summary>
    public static class Guide
    {
        /// <summary>
        /// Set only by a test; the game itself always runs unpaid
        /// </summary>
        public static bool SimulateTrialMode = true;

        /// <summary>
        /// Whether the game runs as a trial (unpaid)
        /// </summary>
        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        /// <summary>
        /// There is no marketplace here: nothing can be bought
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
            throw new GamerServicesNotAvailableException();
        }
    }

    /// <summary>
    /// Thrown when a service of the guide cannot be reached
    /// </summary>
    public class GamerServicesNotAvailableException : System.Exception
    {
    }

    /// <summary>
    /// A gamer; the signed in gamers are always none
    /// </summary>
    public abstract class Gamer
    {
        /// <summary>
        /// The signed in gamers, by player: nobody is signed in
        /// </summary>
        public static SignedInGamerCollection SignedInGamers = new SignedInGamerCollection();

        /// <summary>
        /// The gamer's name
        /// </summary>
        public string Gamertag { get; protected set; }
    }

    /// <summary>
    /// The signed in gamers, looked up by player
    /// </summary>
    public class SignedInGamerCollection
    {
        public SignedInGamer this[PlayerIndex index] { get { return null; } }
        public SignedInGamer this[int index] { get { return null; } }
    }

    /// <summary>
    /// A gamer signed in on this machine
    /// </summary>
    public class SignedInGamer : Gamer
    {
        public bool IsSignedInToLive { get; private set; }
        public GamerPrivileges Privileges { get; private set; }
        public GamerProfile GetProfile() { return new GamerProfile(); }
    }

    /// <summary>
    /// What a gamer is allowed to do
    /// </summary>
    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; private set; }
    }

    /// <summary>
    /// A gamer's profile; it has no picture here
    /// </summary>
    public class GamerProfile
    {
        public Stream GetGamerPicture() { throw new GamerServicesNotAvailableException(); }
    }
}
