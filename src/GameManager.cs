#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using System;

#if WINDOWS || WINDOWS_PHONE
using Microsoft.Xna.Framework.Media;
#endif
#endregion

namespace MRPG
{
    /// <summary>
    /// Holds the important process information for the game
    /// </summary>
    public static class GameManager
    {
        private static int AssignableID = 0;

        private static List<MRPGObject> ObjectList;

        /// <summary>
        /// Creates and instance of the Debug class for the game
        /// </summary>
        public static Debug DebugReference;
        /// <summary>
        /// Contains all the information about the game screen
        /// </summary>
        public static Game GameReference;
        
        /// <summary>
        /// The list of game Scenes
        /// </summary>
        public static List<Scene> Scenes = new List<Scene>();

        /// <summary>
        /// Holds a list of Scene names to be loaded in the next update
        /// </summary>
        public static List<SceneToLoad> ScenesToLoad = new List<SceneToLoad>();

        /// <summary>
        /// Holds a list of Scene to be unloaded in the next update
        /// </summary>
        public static List<Scene> ScenesToUnload = new List<Scene>();

        private static SortMRPGProcessPriority pp = new SortMRPGProcessPriority();
        private static SceneSorting ss = new SceneSorting();

        /// <summary>
        /// Processes all the object in every Scene
        /// </summary>
        /// <param name="gameTime">The current game time</param>
        public static void Process(GameTime gameTime)
        {
            foreach (Scene scene in Scenes)
            {
                scene.ResetProcess();
            }
            foreach (Scene scene in Scenes)
            {
               scene.Process();
            }
        }

        /// <summary>
        /// Draws every Scene
        /// </summary>
        /// <param name="gameTime">The current GameTime</param>
        /// <param name="spriteBatch">A SpriteBatch for rendering</param>
        public static void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Sort the Scenes
            Scenes.Sort(ss);

            foreach (Scene scene in Scenes)
            {
                scene.PreRender();
            }

            foreach (Scene scene in Scenes)
            {
                scene.Draw(spriteBatch);
            }
        }

        /// <summary>
        /// Gets the next avalible and assigables ID.  For MRPGO Obects only.
        /// </summary>
        /// <returns>ID</returns>
        public static int AssignID()
        {
            AssignableID++;
            return AssignableID;
        }

        
        /// <summary>
        /// Adds an array of MRPGObjects to their assigned scenes if they are not null
        /// </summary>
        /// <param name="mrpgo">ParamArray of Objects</param>
        public static void AppendObjectList(params MRPGObject[] mrpgo)
        {
            foreach (MRPGObject o in mrpgo)
            {
                if (o != null)
                {
                    o.Owner.AddObject(o);
                    if (o is MRPGDrawableObject)
                        o.Owner.AddDrawObject((MRPGDrawableObject)o);
                }
            }
        }

        /// <summary>
        /// Removes an array of MRPGObjects to their assigned scenes if they are not null
        /// </summary>
        /// <param name="id">ParamArray of Object IDs</param>
        public static void DetachObjectList(params int[] id)
        {
            foreach (int i in id)
            {
                MRPGObject o = SearchForObjectID(i);
                if (o != null)
                    o.Owner.objectsToRemove.Add(o);
            }
        }

        /// <summary>
        /// Searches the Scenes in the processed list for an object and returns it if it's found
        /// </summary>
        /// <param name="sceneName">The name of the scene to search</param>
        /// <param name="objectName">The name of the object to match</param>
        /// <returns>The first object with the given name</returns>
        public static MRPGObject SearchSceneForFirstObjectName(string sceneName, string objectName)
        {
            Scene s = null;

            foreach (Scene scene in Scenes)
            {
                if (scene.Name == sceneName)
                {
                    s = scene;
                    break;
                }
            }

            if (s != null)
            {
                MRPGObject found = null;
                foreach (MRPGObject o in s.SceneObjects)
                {
                    if (o.Name == objectName)
                    {
                        found = o;
                        break;
                    }
                }
                return found;
            }

            return null;
        }

        /// <summary>
        /// Searches the Scenes in the processed list for an object and returns it if it's found
        /// </summary>
        /// <param name="objectName">The name of the object to match</param>
        /// <returns>The first object with the given name</returns>
        public static MRPGObject SearchForFirstObjectName(string objectName)
        {

            foreach (Scene scene in Scenes)
            {
                foreach (MRPGObject o in scene.SceneObjects)
                {
                    if (o.Name == objectName)
                    {
                        return o;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Searches the Scenes in the processed list for an object and returns it if it's found
        /// </summary>
        /// <param name="id">The object ID to match</param>
        /// <returns>The first object with the given name</returns>
        public static MRPGObject SearchForObjectID(int id)
        {
            foreach (Scene scene in Scenes)
            {
                foreach (MRPGObject o in scene.SceneObjects)
                {
                    if (o.ID == id)
                    {
                        return o;
                    }
                }
            }

            return null;
        }
    }


    public class SceneToLoad
    {
        /// <summary>
        /// Scene code reference
        /// </summary>
        public string SceneCode;

        /// <summary>
        /// List of players who will get assigned to the scene
        /// </summary>
        public List<Player> AssociatedPlayers;

        /// <summary>
        /// List of the associated position in AssociatedPlayers to spawn at
        /// </summary>
        public List<int> SpawnPoints;

        /// <summary>
        /// Bool to assign to the ADB of the scene
        /// </summary>
        public bool ActionDirectiveBool;

        private string ActionDirectiveString;
        private List<int> players;
        private List<int> location;
        private bool p;

        public SceneToLoad(string sceneCode, List<Player> associatedPlayers, List<int> spawnPoints, bool adb)
        {
            SceneCode = sceneCode;
            AssociatedPlayers = associatedPlayers;
            SpawnPoints = spawnPoints;
            ActionDirectiveBool = adb;
        }

        /// <summary>
        /// A scene for the alpha player, at spawn point 0
        /// </summary>
        /// <param name="sceneCode">Scene code reference</param>
        public SceneToLoad(string sceneCode)
            : this(sceneCode, new List<Player> { PlayerManager.PlayerAlpha }, new List<int> { 0 }, false)
        {
        }
    }
}
