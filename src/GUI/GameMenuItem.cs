/*
 * Holds one animated sprite entry of a GameMenu, together with six action lists that the menu runs
 * on highlight, selection and Left or Right input. Construction registers the item in its menu.
 * Each frame, Process places the item at the menu's position plus its own offsets, so moving the
 * menu moves the item. The Visibility that the menu fades is folded into the draw color.
 */
#region Using Statements
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace MRPG.GUI
{
    /// <summary>
    /// A class to represent items in a game menu.
    /// </summary>
    public class GameMenuItem : MRPGDrawableObject
    {
        #region Variables
        //Attributes.
        public GameMenu MenuOwner;

        public Animate Animation;
        private int frameToDraw;

        public List<GameMenuItemAction>[] Actions;

        public bool Highlighted;
        public bool Selectable;

        public GameMenuSelectabilityDependancyType SelectabilityType;

        public Vector2 RelativePosition;
        #endregion

        #region Methods
        //Constructors.
        public GameMenuItem(GameMenu menuOwner, string image, SVector2 framesOnSheet, int[][] animations, int framesPerSecond, Vector2 relPos, int lay)
        {
            MenuOwner = menuOwner;
            Owner = menuOwner.Owner;

            // One list per GameMenuActionOption, read by casting the option to an index. The six
            // slots cover the Right, Left, Select, CondTrue, CondFalse and CondUnknown options
            // that GameMenu and SetSelectable read.
            Actions = new List<GameMenuItemAction>[6];
            for (int i = 0; i < Actions.Length; i++)
            {
                Actions[i] = new List<GameMenuItemAction>();
            }

            this.sprite = new SpriteSheet(Owner.LoadTexture(image), framesOnSheet);
            RelativePosition = relPos;
            this.position = menuOwner.Position + RelativePosition;
            this.rotation = 0.0f;
            this.scale = Vector2.One;
            this.layer = lay;
            this.color = Color.White;
            this.visibility = 1.0f;
            this.visible = true;
            Animation = new Animate(animations, framesPerSecond, true);
            Highlighted = false;
            Selectable = true;
            SelectabilityType = GameMenuSelectabilityDependancyType.None;

            // Registering here fixes the item's index in MenuItems, which CurrentSelection and
            // ChangeCurrentSelection refer to.
            menuOwner.MenuItems.Add(this);

            InitializeDraw();
        }

        public void SetSelectable()
        {
            switch (SelectabilityType)
            {
                case GameMenuSelectabilityDependancyType.None:
                    Selectable = true;
                    break;
                case GameMenuSelectabilityDependancyType.TrialMode:
                    // TrialMode items are selectable only in the trial, and NonTrialMode items
                    // only outside it.
                    Selectable = Guide.IsTrialMode;
                    break;
                case GameMenuSelectabilityDependancyType.NonTrialMode:
                    Selectable = !Guide.IsTrialMode;
                    break;
                case GameMenuSelectabilityDependancyType.GameSave:
                    Selectable = DataManager.GameSaveExists();
                    break;
                case GameMenuSelectabilityDependancyType.NotYetImplemented:
                    Selectable = false;
                    break;
            }
            // An unselectable item runs its CondUnknown actions on behalf of PlayerAlpha, which is
            // how it gets its unavailable look.
            if (!Selectable)
            {
                foreach (GameMenuItemAction act in this.Actions[(int)GameMenuActionOption.CondUnknown])
                {
                    act.Act(PlayerManager.PlayerAlpha);
                }
            }
        }

        //Overridden methods.
        //Overrides the MRPG process method.
        public override void Process()
        {
            // The frame and position update only while the menu is Active, so a deactivated menu
            // fades out in place, holding its last frame.
            if (MenuOwner.Active)
            {
                frameToDraw = Animation.AnimateSprite();
                position = MenuOwner.Position + RelativePosition + PositionAdjust;

                foreach (ImageEffect ie in Effects)
                {
                    ie.Process();
                }
            }
        }
        //Overrides the MRPG Draw method.
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (visible)
            {
                // Multiplying the color by visibility is what makes the menu's fade show on
                // screen.
                sprite.Draw(spriteBatch, frameToDraw, position, color * visibility, rotation, scale);
            }
        }
        //Overriden the MRPG PreRender method.
        public override void PreRender()
        {
        }       
        #endregion
    }
}
