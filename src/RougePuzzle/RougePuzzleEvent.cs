/*
 * Fires a one-time move from a puzzle scene into another scene named at construction. On
 * activation it adds a SceneToLoad to GameManager.ScenesToLoad for the alpha player at spawn point
 * 0 with the action directive flag set. A Dialogue event also switches the player's activity off
 * in the controller's scene. An Exit event instead adds that scene to GameManager.ScenesToUnload.
 */
using System.Collections.Generic;
using System.Linq;

namespace MRPG.RougePuzzle
{
    public class RougePuzzleEvent
    {
        private RougePuzzleController Controller;
        private RougePuzzleEventType Type;

        private bool Activated;
        private string Scene;

        public RougePuzzleEvent(RougePuzzleController controller, RougePuzzleEventType type, string scene)
        {
            Controller = controller;
            Type = type;
            this.Scene = scene;
        }

        public void Activate()
        {
            // Activated is set before the switch, so even a type with no case uses up the event,
            // and every later call does nothing.
            if (Activated == false)
            {
                Activated = true;
                switch (Type)
                {
                    default:
                        {
                            break;
                        }

                    case RougePuzzleEventType.Dialogue:
                        {
                            // Finds the player's active scene by matching its name to the
                            // controller's owner; the scene stays loaded and only the player's
                            // activity in it is switched off.
                            PlayerManager.PlayerAlpha.ChangeSceneActivity(PlayerManager.PlayerAlpha.ActiveScenes.FirstOrDefault(n => n.Name == Controller.Owner.Name), false);
                            List<Player> alpha = new List<Player>();
                            alpha.Add(PlayerManager.PlayerAlpha);
                            List<int> spawnPoints = new List<int>();
                            spawnPoints.Add(0);
                            SceneToLoad sceneToLoad = new SceneToLoad(this.Scene, alpha, spawnPoints, true);
                            GameManager.ScenesToLoad.Add(sceneToLoad);
                            break;
                        }

                    case RougePuzzleEventType.Exit:
                        {
                            GameManager.ScenesToUnload.Add(Controller.Owner);
                            List<Player> alpha = new List<Player>();
                            alpha.Add(PlayerManager.PlayerAlpha);
                            List<int> spawnPoints = new List<int>();
                            spawnPoints.Add(0);
                            SceneToLoad sceneToLoad = new SceneToLoad(this.Scene, alpha, spawnPoints, true);
                            GameManager.ScenesToLoad.Add(sceneToLoad);
                            break;
                        }
                }
            }
        }
    }
}
