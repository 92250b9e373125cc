/*
 * A puzzle-board piece that glides between screen positions. A caller sets PositionToMoveTo and
 * Moving; each Process call then steps X and Y toward the target by MovementSpeed times
 * SpeedMultiply, snapping once within snapDistance. On arrival it clears Moving and pauses the
 * animation. The piece keeps both a screen position and a tile position (MapPosition, plus
 * MapPositionPotential for a candidate tile), along with state flags such as SlidingOnIce, Alive
 * and StayThisTurn. Clearing Alive makes Process fade the piece out. Two comparers order pieces by
 * PuzzleMovementPriority, ascending or descending.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MRPG.RougePuzzle
{
    public class RougePuzzleAvatar : MRPGDrawableObject
    {
        private Animate animation;
        public Animate Animation
        {
            get { return animation; }
            set { animation = value; }
        }

        private bool moving;
        public bool Moving
        {
            get 
            {
                return moving;
            }
            set
            {
                moving = value;
            }
        }

        private RougePuzzleDirection direction;
        public RougePuzzleDirection Direction
        {
            get
            {
                return direction;
            }
            set
            {
                direction = value;
            }
        }

        /// <summary>
        /// Hides the base Position with a direct read and write of the position field, so setting
        /// it jumps the piece at once instead of moving it.
        /// </summary>
        public new Vector2 Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }

        private float movementSpeed;
        public float MovementSpeed
        {
            get
            {
                return movementSpeed;
            }
            set
            {
                movementSpeed = value;
            }
        }

        /// <summary>
        /// Neither constructor sets this, so it starts at 0. It must be set before a move for the
        /// step to be nonzero; otherwise only the snap can close the gap.
        /// </summary>
        private float speedMultiply;
        public float SpeedMultiply
        {
            get { return speedMultiply; }
            set { speedMultiply = value; }
        }

        /// <summary>
        /// Distance at or below which an axis jumps straight to the target instead of stepping.
        /// </summary>
        private float snapDistance;

        private RougePuzzleAvatarType typeOfAvatar;
        public RougePuzzleAvatarType Type
        {
            get { return typeOfAvatar; }
        }

        /// <summary>
        /// Only the second constructor sets this; the first leaves the enum's default value.
        /// </summary>
        private RougePuzzleColor colorOfAvatar;
        public RougePuzzleColor ColorOfAvatar
        {
            get { return colorOfAvatar; }
        }

        private SVector2 mapPosition;
        public SVector2 MapPosition
        {
            get { return mapPosition; }
            set { mapPosition = value; }
        }

        private SVector2 mapPositionPotential;
        public SVector2 MapPositionPotential
        {
            get { return mapPositionPotential; }
            set { mapPositionPotential = value; }
        }

        /// <summary>
        /// Write-only. Process reads it as the target while Moving is true.
        /// </summary>
        private Vector2 positionToMoveTo;
        public Vector2 PositionToMoveTo
        {
            set { positionToMoveTo = value; }
        }

        private bool slidingOnIce;
        public bool SlidingOnIce
        {
            get
            {
                return slidingOnIce;
            }
            set
            {
                slidingOnIce = value;
            }
        }

        private bool alive;
        public bool Alive
        {
            get
            {
                return alive;
            }
            set
            {
                alive = value;
            }
        }


        /// <summary>
        /// Set only through SetMovementPriority and read by the two comparers below.
        /// </summary>
        private int puzzleMovementPriority;
        public int PuzzleMovementPriority
        {
            get { return puzzleMovementPriority; }
        }

        private bool stayThisTurn;
        public bool StayThisTurn
        {
            get
            {
                return stayThisTurn;
            }
            set
            {
                stayThisTurn = value;
            }
        }

        /// <summary>
        /// Both map positions start at mapPos, and colorOfAvatar is left unset.
        /// </summary>
        public RougePuzzleAvatar(Scene s, RougePuzzleAvatarType avatarType, string image, SVector2 imageTiles, Vector2 pos, SVector2 mapPos, float speed, float snap, int[][] animations)
        {
            Owner = s;

            // loads the texture
            sprite = new SpriteSheet(Owner.LoadTexture(image), imageTiles);

            position = pos;
            visibility = 1f;
            visible = true;
            rotation = 0f;
            scale = Vector2.One;
            animation = new Animate(animations, 10, false);
            movementSpeed = speed;
            snapDistance = snap;
            moving = false;
            typeOfAvatar = avatarType;
            mapPosition = mapPos;
            mapPositionPotential = mapPos;
            slidingOnIce = false;
            alive = true;

            InitializeDraw();
        }

        public RougePuzzleAvatar(Scene s, RougePuzzleAvatarType avatarType, RougePuzzleColor color, string image, SVector2 imageTiles, Vector2 pos, SVector2 mapPos, float speed, float snap, int[][] animations)
        {
            Owner = s;

            // loads the texture
            sprite = new SpriteSheet(Owner.LoadTexture(image), imageTiles);

            position = pos;
            visibility = 1f;
            visible = true;
            rotation = 0f;
            scale = Vector2.One;
            animation = new Animate(animations, 10, false);
            movementSpeed = speed;
            snapDistance = snap;
            moving = false;
            typeOfAvatar = avatarType;
            colorOfAvatar = color;
            mapPosition = mapPos;
            mapPositionPotential = mapPos;
            slidingOnIce = false;
            alive = true;

            InitializeDraw();
        }

        public override void Process()
        {
            // Each axis is handled separately, so on a diagonal target one axis may arrive before
            // the other. Example on X with speed 2, multiplier 1.5 and snap 4, going from 0 to 10:
            // X becomes 3, then 6, then the remaining 4 is within the snap and X lands on 10.
            if (moving == true)
            {
                // move to right
                if (position.X < positionToMoveTo.X)
                {
                    // snap
                    float distanceSnap = positionToMoveTo.X - position.X;
                    if (distanceSnap <= snapDistance)
                    {
                        position.X = positionToMoveTo.X;
                    }
                    else
                    {
                        // A step larger than the remaining distance would overshoot; the check
                        // that follows pulls X back onto the target.
                        position.X += (movementSpeed * speedMultiply);
                    }

                    // set to exact position
                    if (position.X >= positionToMoveTo.X)
                    {
                        position.X = positionToMoveTo.X;
                    }
                }
                // move to left
                else
                {
                    // snap
                    float distanceSnap = position.X - positionToMoveTo.X;
                    // This branch also takes the equal case: a distance of 0 is within any
                    // non-negative snap, so an axis already on target stays there.
                    if (distanceSnap <= snapDistance)
                    {
                        position.X = positionToMoveTo.X;
                    }
                    else
                    {
                        position.X -= (movementSpeed * speedMultiply);
                    }

                    // set to exact position
                    if (position.X <= positionToMoveTo.X)
                    {
                        position.X = positionToMoveTo.X;
                    }
                }

                // move down
                if (position.Y < positionToMoveTo.Y)
                {
                    // snap
                    float distanceSnap = positionToMoveTo.Y - position.Y;
                    if (distanceSnap <= snapDistance)
                    {
                        position.Y = positionToMoveTo.Y;
                    }
                    else
                    {
                        position.Y += (movementSpeed * speedMultiply);
                    }

                    // set to exact position
                    if (position.Y >= positionToMoveTo.Y)
                    {
                        position.Y = positionToMoveTo.Y;
                    }
                }
                // move up
                else
                {
                    // snap
                    float distanceSnap = position.Y - positionToMoveTo.Y;
                    if (distanceSnap <= snapDistance)
                    {
                        position.Y = positionToMoveTo.Y;
                    }
                    else
                    {
                        position.Y -= (movementSpeed * speedMultiply);
                    }

                    // set to exact position
                    if (position.Y <= positionToMoveTo.Y)
                    {
                        position.Y = positionToMoveTo.Y;
                    }
                }



                // if they match
                if (position.Equals(positionToMoveTo))
                {
                    // Arrival needs both coordinates to equal the target exactly, which the snaps
                    // and clamps make reachable. Movement then stops and the animation is paused.
                    moving = false;
                    animation.Pause();
                }
            }

            // A dead piece fades by 0.01 per call and holds at 0, so from full opacity it
            // disappears after 100 calls. It still moves if Moving is set.
            if (alive == false)
            {
                visibility -= 0.01f;

                if (visibility <= 0)
                {
                    visibility = 0;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (visible == true)
            {
                // The frame comes from the animation, and the rotation and scale fields are not
                // used here. The tint is white scaled by visibility, which is what shows the death
                // fade.
                sprite.Draw(spriteBatch, animation.AnimateSprite(), position, Color.White * visibility, 0f, Vector2.One);
            }
        }

        public override void PreRender()
        {
        }

        public void SetMovementPriority(int priority)
        {
            puzzleMovementPriority = priority;
        }
    }

    /// <summary>
    /// Orders pieces by ascending PuzzleMovementPriority. List.Sort is not stable, so pieces with
    /// equal priority may come out in any order.
    /// </summary>
    public class SortRougePuzzleAvatarMovePriority : IComparer<RougePuzzleAvatar>
    {
        public int Compare(RougePuzzleAvatar a, RougePuzzleAvatar b)
        {
            if (a.PuzzleMovementPriority > b.PuzzleMovementPriority)
            {
                return 1;
            }
            else if (a.PuzzleMovementPriority < b.PuzzleMovementPriority)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Same ordering reversed, with the highest priority first.
    /// </summary>
    public class SortRougePuzzleAvatarMovePriorityReverse : IComparer<RougePuzzleAvatar>
    {
        public int Compare(RougePuzzleAvatar a, RougePuzzleAvatar b)
        {
            if (a.PuzzleMovementPriority > b.PuzzleMovementPriority)
            {
                return -1;
            }
            else if (a.PuzzleMovementPriority < b.PuzzleMovementPriority)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }
}
