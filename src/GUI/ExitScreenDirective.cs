/*
 * Shows a drawn prompt that queues a scene switch through GameManager when the alpha player
 * presses its button. Process builds a SceneToLoad carrying that player and player number 0 and
 * adds it to the load queue. It also adds the scene named by SceneToUnload to the unload queue.
 * Draw just renders the image.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MRPG.Input;

namespace MRPG.GUI
{
    public class ExitScreenDirective : MRPGDrawableObject
    {
        string SceneToUnload { get; set; }
        string SceneToLoad { get; set; }
        Microsoft.Xna.Framework.Input.Buttons button { get; set; }
        bool ActionDirectiveBool { get; set; }

        public ExitScreenDirective( Scene s, string sceneName, string sceneToLoad, bool adb, Microsoft.Xna.Framework.Input.Buttons continueButton, string image, Vector2 pos, float rot, Vector2 size)
        {
            Owner = s;
            SceneToUnload = sceneName;
            SceneToLoad = sceneToLoad;
            ActionDirectiveBool = adb;
            button = continueButton;
            sprite = new SpriteSheet(Owner.LoadTexture(image), new SVector2(1));
            position = pos;
            rotation = rot;
            scale = size;
            // The layer is fixed at 0, whatever the caller passes.
            layer = 0;
            color = Color.White;
            visibility = 1;
            visible = true;
            
            InitializeDraw();
        }
        public override void Process()
        {
            if (InputManager.ButtonPressed(button, PlayerManager.AlphaPlayer))
            {
                // Only the alpha player is passed on, paired with player number 0 in the parallel
                // list.
                List< Player > playersToLoad = new List< Player >() {PlayerManager.Players[(int)PlayerManager.AlphaPlayer]};List<int> playerNumberToLoad=new List<int>{0 };
                SceneToLoad sceneToLoad = new SceneToLoad(this.SceneToLoad, playersToLoad,playerNumberToLoad ,ActionDirectiveBool);
                GameManager.ScenesToLoad.Add(sceneToLoad);
                // The scene is looked up by Name. If no scene matches, FirstOrDefault gives null,
                // and that null is what gets queued.
                GameManager.ScenesToUnload.Add(GameManager.Scenes.FirstOrDefault(n => n.Name == SceneToUnload));
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (visible)
            {
                sprite.Draw(spriteBatch,
                    0,
                    position,
                    color * visibility,
                    rotation,
                    scale);
            }
        }
        public override void PreRender()
        { }
    }
}
