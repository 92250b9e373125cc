using System.Collections.Generic;

using Microsoft.Xna.Framework;

namespace MRPG
{
    /// <summary>Class to hold all playable players' data.</summary>
    public class Player
    {
        /// <summary>Bool to say if the playable player is active.</summary>
        public bool Active;

        /// <summary>Holds the players index.</summary>
        public PlayerIndex XboxPlayer;

        /// <summary>List of scene names that the player is active in.</summary>
        public List<Scene> ActiveScenes;

        /// <summary>List of scene names that the player is not active in.</summary>
        public List<Scene> InactiveScenes;

        /// <summary>Default Constructor for the Player object.</summary>
        public Player()
        {
            Active = false;

            XboxPlayer = PlayerIndex.One;

            // Both scene lists are created here, so scenes can be added straight after
            // construction.
            ResetScenes();
        }

        /// <summary>Method to Activate a player to be singled out change in the game.</summary>
        /// <param name="playerIndex">The player for Xbox.</param>
        public void ActivatePlayer(PlayerIndex playerIndex)
        {
            Active = true;

            XboxPlayer = playerIndex;
        }

        /// <summary>Method used to add an active scene to the Player object.</summary>
        /// <param name="scene">The scene to add.</param>
        public void AddActiveScene(Scene scene)
        {
            ActiveScenes.Add(scene);
        }

        /// <summary>
        /// Method to move a player's scene from active to inactive or vice versa.
        /// </summary>
        /// <param name="scene">The scene to alter.</param>
        /// <param name="active">A bool to say to set the scene active or inactive.</param>
        public void ChangeSceneActivity(Scene scene, bool active)
        {
            // Remove does nothing when the scene is absent, and Add does not check for duplicates.
            // Moving a scene that is already in the target list adds it a second time.
            if (active)
            {
                InactiveScenes.Remove(scene);
                ActiveScenes.Add(scene);
            }
            else
            {
                ActiveScenes.Remove(scene);
                InactiveScenes.Add(scene);
            }
        }

        /// <summary>Method to change to the last inactive scene.</summary>
        public void ChangeToLastInactiveScene()
        {
            // Takes the most recently added inactive scene. With three inactive scenes, i ends at
            // 2, the last entry. With none, i is -1 and the lookup throws.
            int i = InactiveScenes.Count;

            i--;

            Scene active = InactiveScenes[i];

            ActiveScenes.Add(active);
            // Remove drops the first equal entry, which is not index i if the same scene appears
            // earlier in the list.
            InactiveScenes.Remove(active);
        }

        /// <summary>Method to clear the list of scene names.</summary>
        public void ResetScenes()
        {
            // The old lists are replaced rather than cleared, so a reference to a list taken
            // earlier keeps its old contents.
            ActiveScenes = new List<Scene>();

            InactiveScenes = new List<Scene>();
        }

        /// <summary>Method to clear the list of active scene names.</summary>
        public void ResetAllActiveScenes()
        {
            ActiveScenes = new List<Scene>();
        }

        /// <summary>Method to clear the list of inactive scene names.</summary>
        public void ResetAllInactiveScenes()
        {
            InactiveScenes = new List<Scene>();
        }
    }
}
