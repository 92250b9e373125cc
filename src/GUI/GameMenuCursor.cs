/*
 * Animated cursor sprite that belongs to a GameMenu and glides toward target points given relative
 * to that menu. The constructor takes the scene from the menu, loads the sprite sheet and adds the
 * cursor to the menu's MenuCursors list, so a new cursor needs no separate registration. Each
 * Process call steps the relative position toward the target, rebuilds the screen position from
 * the menu's current position, advances the animation and runs the image effects. Draw then uses
 * the frame chosen in Process.
 */
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MRPG.Input;

namespace MRPG.GUI
{
    public class GameMenuCursor : MRPGDrawableObject
    {
        #region Fields

        public GameMenu MenuOwner;
        private Animate Animation;

        private int frameToDraw;    //	Keeps track of the current frame of animation and is drawn

        /// <summary>
        /// Offset from the menu's position; Process rebuilds the screen position from it on every
        /// call, so the cursor follows the menu.
        /// </summary>
        private Vector2 RelativePosition;
        /// <summary>
        /// Target in the same menu-relative coordinates as RelativePosition, not screen
        /// coordinates; it starts equal to it, so a new cursor stays still.
        /// </summary>
        private Vector2 positionToMoveTo;
        private bool moving;
        private float movementSpeed;

        #endregion Fields

        #region Constructors

        public GameMenuCursor(GameMenu menuOwner, string image, SVector2 imageTiles, int[][] animations, int animationSpeed, bool pauseAtAnimationEnd, Vector2 relativePosition, float speed)
        {
            MenuOwner = menuOwner;
            Owner = MenuOwner.Owner;
            sprite = new SpriteSheet(Owner.LoadTexture(image), imageTiles);
            RelativePosition = relativePosition;
            position = relativePosition + menuOwner.Position;
            positionToMoveTo = relativePosition;
            rotation = 0;
            scale = Vector2.One;
            visible = true;
            visibility = 1;

            Animation = new Animate(animations, animationSpeed, pauseAtAnimationEnd);
            movementSpeed = speed;
            moving = false;
            MenuOwner.MenuCursors.Add(this);

            InitializeDraw();

            return;
        }

        #endregion Constructors

        #region Methods

        #region Public Methods

        /// <summary>
        /// Aside from animation this method handles all movement of the cursor
        /// </summary>
        public override void Process()
        {
            #region Cursor Moving

            //  Update Cursor to look nice when moving
            if (this.positionToMoveTo != this.RelativePosition)
            {
                // Each axis steps toward the target by movementSpeed and snaps to it when the step
                // would overshoot. Example: X at 10, target 25, speed 4 gives 14, 18, 22, then 25.
                if (this.positionToMoveTo.X > this.RelativePosition.X)
                {
                    this.RelativePosition.X += this.movementSpeed;
                    if (this.positionToMoveTo.X <= this.RelativePosition.X)
                        this.RelativePosition.X = this.positionToMoveTo.X;
                }
                else if (this.positionToMoveTo.X < this.RelativePosition.X)
                {
                    this.RelativePosition.X -= this.movementSpeed;
                    if (this.positionToMoveTo.X >= this.RelativePosition.X)
                        this.RelativePosition.X = this.positionToMoveTo.X;
                }

                if (this.positionToMoveTo.Y > this.RelativePosition.Y)
                {
                    this.RelativePosition.Y += this.movementSpeed;
                    if (this.positionToMoveTo.Y <= this.RelativePosition.Y)
                        this.RelativePosition.Y = this.positionToMoveTo.Y;
                }
                else if (this.positionToMoveTo.Y < this.RelativePosition.Y)
                {
                    this.RelativePosition.Y -= this.movementSpeed;
                    if (this.positionToMoveTo.Y >= this.RelativePosition.Y)
                        this.RelativePosition.Y = this.positionToMoveTo.Y;
                }
            }

            // Recomputed even when the cursor is not moving, so it keeps tracking a menu that
            // moves.
            position = RelativePosition + MenuOwner.Position;

            #endregion Cursor Moving

            #region Animation

            // The frame index chosen here is the one Draw uses until the next Process call.
            frameToDraw = Animation.AnimateSprite();

            #endregion Animation

            #region Effects

            foreach (ImageEffect effect in Effects)
            {
                effect.Process();
            }

            #endregion Effects

            return;
        }   //	End of the Process Method

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (visible)
                sprite.Draw(spriteBatch, frameToDraw, (position + PositionAdjust), Color.White * visibility, rotation, scale);
        }   //  End of the Draw Method

        public override void PreRender()
        {
            return;
        }

        /// <summary>
        /// pos must be menu-relative; the move happens over later Process calls, not at once.
        /// </summary>
        public void MoveToPosition(Vector2 pos)
        {
            positionToMoveTo = pos;
            moving = true;
        }

        #endregion //Public Methods

        #endregion Methods

    }   //	End of the GameMenuCursor Class
}
