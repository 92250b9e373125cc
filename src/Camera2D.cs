/*
 * Camera2D builds a view matrix from a followed world position and draws its owning scene's
 * drawable objects through it, into a viewport that covers the whole screen, one half or one
 * quarter. The constructors pick the viewport and camera size from the screen position. Update has
 * to run before DrawScene so that viewMatrix reflects the current position, rotation and zoom.
 * DrawScene then points the graphics device at this viewport and draws every object in
 * Owner.DrawableSceneObjects with that matrix. SetCameraSizePosition recomputes the viewport and
 * cameraSize from cameraScreenPosition and the current screen size.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MRPG 
{
    public class Camera2D
    {
        #region Fields
        //The owner of the camera
        private Scene Owner;

        //The screen position of the camera
        private CameraScreenPosition cameraScreenPosition;

        //The viewport showing the screen
        private Viewport view;

        //The matrix containing the view of the camera
        private Matrix viewMatrix;

        //The players associated with this camera
        private List<AssociatedPlayer> associatedPlayers;

        //The size of the camera's screen
        private SVector2 cameraSize;

        //The position of the camera
        private Vector2 cameraPosition;

        //The rotation of the camera
        private float cameraRotation;

        //The zoom of the camera
        private float cameraZoom;

        //Whether or not the camera is locked within a certain area
        private bool cameraBoundary;

        //The minimum position of the camera [if there is a boundary]
        private Vector2 cameraPositionMin;

        //The maximum position of the camera [if there is a boundary]
        private Vector2 cameraPositionMax;

        //If the camera can move
        private bool staticCamera;

        //The maximum speed of the camera
        private float cameraSpeedMax;

        //The minimum speed of the camera
        private float cameraSpeedMin;

        /// <summary>
        /// Per-unit-distance factor for the interpolation in Update. At 0.001 the camera closes
        /// half the gap when the target is 500 units away, and snaps straight to it at 1000 units
        /// or more.
        /// </summary>
        private float cameraFollowPower;

        private bool follow;

        private bool followFirstPlayer;
        #endregion

        #region Accessors and Mutators

        /// <summary>
        /// Rebuilt on every Update call. Before the first Update it holds the field's default
        /// value.
        /// </summary>
        public Matrix ViewMatrix
        {
            get { return viewMatrix; }
        }

        /// <summary>
        /// The camera's rotation in degrees.
        /// </summary>
        public float CameraRotation
        {
            // Stored in radians and exposed in degrees. Setting 90 stores about 1.5708, and
            // reading it back gives 90 again.
            get { return (float)(cameraRotation / (Math.PI / 180)); }
            set { cameraRotation = (float)(value * (Math.PI / 180)); }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a camera 2D object
        /// </summary>
        /// <param name="owner">The owner of the camera</param>
        public Camera2D(Scene owner)
        {
            Owner = owner;

            // This constructor always produces a full-screen camera, so no switch on the screen
            // position is needed.
            cameraScreenPosition = CameraScreenPosition.Full;
            view = new Viewport(0, 0, GameProperties.ScreenWidth, GameProperties.ScreenHeight);

            cameraSize = new SVector2(GameProperties.ScreenWidth, GameProperties.ScreenHeight);
            cameraPosition = Vector2.Zero;
            cameraZoom = 1;
            cameraRotation = 0;

            staticCamera = false;

            associatedPlayers = new List<AssociatedPlayer>();
            // Player1 is associated by default in both constructors.
            associatedPlayers.Add(AssociatedPlayer.Player1);

            cameraFollowPower = (float).001;
        }

        /// <summary>
        /// Initializes a camera 2D object in one of 4 different screen positions.
        /// </summary>
        /// <param name="owner">The owner of the camera</param>
        /// <param name="screenPosition">The position of the camera</param>
        public Camera2D(Scene owner, CameraScreenPosition screenPosition)
        {
            Owner = owner;

            cameraScreenPosition = screenPosition;

            // Full and the four quarters are set here directly. Left, Right, Top and Bottom fall
            // to the default branch. For example, Left on a 1280x720 screen gives a viewport of
            // 0,0,640,720.
            switch (cameraScreenPosition)
            {
                case CameraScreenPosition.Full:
                    cameraSize = new SVector2(GameProperties.ScreenWidth, GameProperties.ScreenHeight);
                    view = new Viewport(0, 0, GameProperties.ScreenWidth, GameProperties.ScreenHeight);
                    break;

                case CameraScreenPosition.TopLeft:
                    cameraSize = new SVector2(GameProperties.ScreenWidth / 2, GameProperties.ScreenHeight / 2);
                    view = new Viewport(0, 0, GameProperties.ScreenWidth / 2, GameProperties.ScreenHeight / 2);
                    break;

                case CameraScreenPosition.TopRight:
                    cameraSize = new SVector2(GameProperties.ScreenWidth / 2, GameProperties.ScreenHeight / 2);
                    view = new Viewport(GameProperties.ScreenWidth / 2, 0, GameProperties.ScreenWidth / 2, GameProperties.ScreenHeight / 2);
                    break;

                case CameraScreenPosition.BottomLeft:
                    cameraSize = new SVector2(GameProperties.ScreenWidth / 2, GameProperties.ScreenHeight / 2);
                    view = new Viewport(0, GameProperties.ScreenHeight / 2, GameProperties.ScreenWidth / 2, GameProperties.ScreenHeight / 2);
                    break;

                case CameraScreenPosition.BottomRight:
                    cameraSize = new SVector2(GameProperties.ScreenWidth / 2, GameProperties.ScreenHeight / 2);
                    view = new Viewport(GameProperties.ScreenWidth / 2, GameProperties.ScreenHeight / 2, GameProperties.ScreenWidth / 2, GameProperties.ScreenHeight / 2);
                    break;

                default:
                    // SetCameraSizePosition writes view from cameraScreenPosition, so
                    // cameraScreenPosition must already be assigned at this point.
                    SetCameraSizePosition();
                    cameraSize = new SVector2(view.Width, view.Height);
                    break;
            };

            cameraPosition = Vector2.Zero;
            cameraZoom = 1;
            cameraRotation = 0;

            staticCamera = false;

            associatedPlayers = new List<AssociatedPlayer>();
            associatedPlayers.Add(AssociatedPlayer.Player1);

            cameraFollowPower = (float).001;
        }
        #endregion

        #region Function Calls
        /// <summary>
        /// Updates the camera's position and view.
        /// </summary>
        /// <param name="positionToMoveTo">Position to move to</param>
        public void Update(Vector2 positionToMoveTo)
        {
            // A static camera skips the interpolation but still rebuilds the matrix, so changes to
            // zoom or rotation still take effect.
            if (!staticCamera)
            {
                //Interpolate the camera position to the player's position.  This can be changed later.
                Vector2 pos = Vector2.Lerp(cameraPosition, positionToMoveTo, MathHelper.Min(1, cameraFollowPower * Vector2.Distance(cameraPosition, positionToMoveTo)));
                cameraPosition = new Vector2(pos.X, pos.Y);

                //Calculate the view matrix

                float scale = GameProperties.ScreenWidth;

                float denominator = GameProperties.DesignScreenWidth;


                // This ratio maps design-resolution units to real pixels. For example, 1920 / 1280
                // gives 1.5.
                scale /= denominator;
                // Split viewports that are half the screen wide get half the scale so the same
                // world width fits in them. Top and Bottom keep the full width, so they divide by
                // 1.
                switch (cameraScreenPosition)
                {
                    case CameraScreenPosition.Full:
                    case CameraScreenPosition.Top:
                    case CameraScreenPosition.Bottom:
                        denominator = 1;
                        break;

                    case CameraScreenPosition.Left:
                    case CameraScreenPosition.Right:
                    case CameraScreenPosition.TopLeft:
                    case CameraScreenPosition.TopRight:
                    case CameraScreenPosition.BottomLeft:
                    case CameraScreenPosition.BottomRight:
                        denominator = 2;
                        break;
                }
                // Example: TopLeft at a screen width of 1920 with a design width of 1280 gives 1.5
                // / 2 = 0.75. A zoom of 2 then makes the scale 1.5.
                scale /= denominator;

                scale *= cameraZoom;


                // This is the world point at the viewport's top-left corner: the camera position
                // minus half the viewport measured in world units. A 960x540 view at scale 1.5
                // gives half-extents of 320 by 180.
                Vector2 newPos = new Vector2(cameraPosition.X - cameraSize.X / scale / 2, cameraPosition.Y - cameraSize.Y / scale / 2);

                // The order matters. First the camera point moves to the origin, then the rotation
                // is applied about it, then the half-extent shift (320, 180) is added, and finally
                // the scale. The scale turns (320, 180) into (480, 270), the centre of a 960x540
                // viewport, so the followed point is drawn centred.
                viewMatrix = Matrix.Identity * Matrix.CreateTranslation(new Vector3(-cameraPosition, 0)) * Matrix.CreateRotationZ(cameraRotation) * Matrix.CreateTranslation(new Vector3(cameraPosition - newPos, 0)) * Matrix.CreateScale(new Vector3(scale));
            }
            else
            {
                // This is the same matrix calculation as the moving branch, without the
                // interpolation. Any change to one branch has to be mirrored in the other.
                float scale = GameProperties.ScreenWidth;

                float denominator = GameProperties.DesignScreenWidth;


                scale /= denominator;
                switch (cameraScreenPosition)
                {
                    case CameraScreenPosition.Full:
                    case CameraScreenPosition.Top:
                    case CameraScreenPosition.Bottom:
                        denominator = 1;
                        break;

                    case CameraScreenPosition.Left:
                    case CameraScreenPosition.Right:
                    case CameraScreenPosition.TopLeft:
                    case CameraScreenPosition.TopRight:
                    case CameraScreenPosition.BottomLeft:
                    case CameraScreenPosition.BottomRight:
                        denominator = 2;
                        break;
                }
                scale /= denominator;

                scale *= cameraZoom;


                Vector2 newPos = new Vector2(cameraPosition.X - cameraSize.X / scale / 2, cameraPosition.Y - cameraSize.Y / scale / 2);

                viewMatrix = Matrix.Identity * Matrix.CreateTranslation(new Vector3(-cameraPosition, 0)) * Matrix.CreateRotationZ(cameraRotation) * Matrix.CreateTranslation(new Vector3(cameraPosition - newPos, 0)) * Matrix.CreateScale(new Vector3(scale));
            }
        }

        /// <summary>
        /// Draws the scene to the screen
        /// </summary>
        /// <param name="spriteBatch">The spritebatch used to draw the entire game</param>
        public void DrawScene(SpriteBatch spriteBatch)
        {
            // The viewport is assigned before Begin, so drawing is clipped to this camera's region
            // and positioned relative to it.
            GameProperties.GraphicsDeviceReference.Viewport = this.view;
            // Deferred mode draws sprites in submission order, so the order of
            // DrawableSceneObjects decides which sprites are drawn on top. viewMatrix is applied
            // to every sprite in the batch.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, viewMatrix);

            foreach (MRPGDrawableObject go in Owner.DrawableSceneObjects)
            {
                go.Draw(spriteBatch);
            }

            // End sends the batched sprites to the device. Each camera's batch has to end before
            // another camera sets a different viewport.
            spriteBatch.End();
        }

        /// <summary>
        /// Sets the camera's size and position
        /// </summary>
        public void SetCameraSizePosition()
        {

            // view is a struct field, so its members are changed in place. A value with no
            // matching case leaves view as it was, and cameraSize is still taken from it below.
            switch (cameraScreenPosition)
            {
                case CameraScreenPosition.Full:
                    view.Height = GameProperties.ScreenHeight;
                    view.Width = GameProperties.ScreenWidth;

                    view.X = 0;
                    view.Y = 0;
                    break;

                case CameraScreenPosition.Left:
                    view.Height = GameProperties.ScreenHeight;
                    view.Width = GameProperties.ScreenWidth / 2;

                    view.X = 0;
                    view.Y = 0;
                    break;

                case CameraScreenPosition.Right:
                    view.Height = GameProperties.ScreenHeight;
                    view.Width = GameProperties.ScreenWidth / 2;

                    view.X = GameProperties.ScreenWidth / 2;
                    view.Y = 0;
                    break;

                case CameraScreenPosition.Top:
                    view.Height = GameProperties.ScreenHeight / 2;
                    view.Width = GameProperties.ScreenWidth;

                    view.X = 0;
                    view.Y = 0;
                    break;

                case CameraScreenPosition.Bottom:
                    view.Height = GameProperties.ScreenHeight / 2;
                    view.Width = GameProperties.ScreenWidth;

                    view.X = 0;
                    view.Y = GameProperties.ScreenHeight / 2;
                    break;

                case CameraScreenPosition.TopLeft:
                    view.Height = GameProperties.ScreenHeight / 2;
                    view.Width = GameProperties.ScreenWidth / 2;

                    view.X = 0;
                    view.Y = 0;
                    break;

                case CameraScreenPosition.TopRight:
                    view.Height = GameProperties.ScreenHeight / 2;
                    view.Width = GameProperties.ScreenWidth / 2;

                    view.X = GameProperties.ScreenWidth / 2;
                    view.Y = 0;
                    break;

                case CameraScreenPosition.BottomLeft:
                    view.Height = GameProperties.ScreenHeight / 2;
                    view.Width = GameProperties.ScreenWidth / 2;

                    view.X = 0;
                    view.Y = GameProperties.ScreenHeight / 2;
                    break;


                case CameraScreenPosition.BottomRight:
                    view.Height = GameProperties.ScreenHeight / 2;
                    view.Width = GameProperties.ScreenWidth / 2;

                    view.X = GameProperties.ScreenWidth / 2;
                    view.Y = GameProperties.ScreenHeight / 2;
                    break;
            }
            // cameraSize has to match the viewport, because Update divides it by the scale to find
            // the visible world extent.
            cameraSize = new SVector2(view.Width, view.Height);
        }
        #endregion
    }
}
