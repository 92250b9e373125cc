/*
 * Timer bar that drains its value at a fixed rate and draws a fill image clipped to the displayed
 * level. Process lowers current by GaugeSpeed every TickCount calls, moves the displayed value
 * toward current by displaySpeed, and fades the layered fill images in or out according to the
 * style index from SafetyFillStyle. PreRender composes the fill layers, the cutout image and a
 * black strip into a render target. Draw then draws that result through the Clip effect, followed
 * by the gauge frame image. PreRender must run before the first Draw, because the composed image
 * exists only after it.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using MRPG.Input;

namespace MRPG.GUI
{
    public class TimerBarGauge : Gauge
    {
        #region Fields
        ////  Tick Information
        private readonly int TickCount;
        /// <summary>
        /// Process calls left before the next drain; it is reset to TickCount each time it reaches
        /// zero.
        /// </summary>
        private int Count;

        //	Sprite Batch and View Matrix
        private SpriteBatch sBatch;
        private Matrix viewMatrix;

        //	Images used
        private RenderTarget2D NewImage;        //  the desired image that will be used for the gauge fill
        private Texture2D BlackImage;           //  used to blocked out stuff will fill it in during custom effects
        private Texture2D GaugeFillCutoutImage; //  the image that is used inbetween imageFill and the cutout of the actual gague image
        private SpriteSheet GaugeFillFinalImage; ////// Not sure, but it is the actual "fill" image I think - the cutout thing I think
        private List<SpriteSheet> FillImage;   //  The carving of the image(s) that will be drawn
        private List<float> FillImageVisibility;
        private bool CutFillForPosition;

        private int GaugeSpeed;
        
        private Animate Animation;              //  The animation system for the gauge image
        private Animate FillAnimation;          //  The animation system for the gauge fill image(s)
        private Effect Clip;                    

        //  To track the fill style of the gauge
        SafetyFillStyle safetyStyle = new SafetyFillStyle();
       
        /// <summary>
        /// Index from SafetyFillStyle; fill images at or above this index fade in and those below
        /// it fade out.
        /// </summary>
        private int currentStyle;

        /// <summary>
        /// Value shown on screen, trailing current by at most displaySpeed per Process call.
        /// </summary>
        private int currentDisplay;
        private int displaySpeed;
        /// <summary>
        /// Number of rows of the composed image covered in black from the top, derived from the
        /// displayed value.
        /// </summary>
        int cutPosition;
        #endregion Fields

        #region Constructor

        public TimerBarGauge(Scene s, String gaugeCutoutImage, Vector2 pos,
            String gaugeImage, SVector2 framesOnSheet, int[][] animations,
            int fps, bool startOnCreation,
            List<String> fillImage, SVector2 framesOnSheetFill, int[][] animationsFill,
            int fpsFill, bool startOnCreationFill,
            List<int> safetyStylePercents, bool cutFillForPosition, 
            int min, int max, int time, int gaugeSpeed, int gaugeFillSpeed, float startPercent)
        {
            Owner = s;
            
            // Separate SpriteBatch for PreRender, so the render target is drawn with its own Begin
            // and End.
            sBatch = new SpriteBatch(GameProperties.GraphicsDeviceReference);
            
            BlackImage = Owner.LoadTexture("Images\\\\Default\\\\blackPixel");
            GaugeFillCutoutImage = Owner.LoadTexture(gaugeCutoutImage);
            // The render target matches the cutout image's size, and every layer is stretched to
            // that size in PreRender.
            NewImage = new RenderTarget2D(GameProperties.GraphicsDeviceReference, GaugeFillCutoutImage.Width, GaugeFillCutoutImage.Height);
            Clip = Owner.SceneContent.Load<Effect>("Effects\\\\ClipBlack");

            //  Load the Gauge Image Sprite Sheet and Animation Set
            sprite = new SpriteSheet(Owner.LoadTexture(gaugeImage), framesOnSheet);
            Animation = new Animate(animations, fps, false);

            //  Set the Safety Fill Style
            FillImage = new List<SpriteSheet>();
            FillImageVisibility = new List<float>();
            // Each fill image becomes a layer that starts fully visible; layer order follows the
            // given list.
            for (int ind = 0; ind <= fillImage.Count - 1; ind++)
            {
                FillImage.Add(new SpriteSheet(Owner.LoadTexture(fillImage[ind]), new SVector2(framesOnSheetFill.X, framesOnSheetFill.Y)));
                FillImageVisibility.Add(1.0f);
            }

            safetyStyle = new SafetyFillStyle();
            safetyStyle.Percent_Above = new List<int>();
            foreach (int percent in safetyStylePercents)
            {
                safetyStyle.Percent_Above.Add(percent);
            }

            FillAnimation = new Animate(animationsFill, fpsFill, false);
            minimum = min;
            maximum = max;

            position = pos;
            visible = true;
            visibility = 1.0f;
            scale = Vector2.One;
            color = Color.White;
            layer = 10;

            // Example: min 0, max 200 and startPercent 0.5 give 100; the displayed value starts
            // equal, so there is no opening slide.
            current = (int)((max - min) * startPercent);
            currentDisplay = current;
            displaySpeed = gaugeFillSpeed;
            GaugeSpeed = gaugeSpeed;
            
            // time is the number of Process calls per drain step.
            TickCount = time;
            Count = TickCount;
            InitializeDraw();
        }

        #endregion //Constructor

        #region Methods

        public override void Process()
        {

            #region Tick

            // Example: time 60 and gaugeSpeed 2 lower current by 2 every 60 calls, clamped by
            // AlterCurrentValue; a time of 0 or less drains on every call.
            Count--;
            if (Count <= 0)
            {
                Count = TickCount;
                AlterCurrentValue(-GaugeSpeed);
            }
            

            #endregion Tick

            #region Process

            // cutPosition changes only while the displayed value differs from current; a 200 pixel
            // cutout with 150 displayed blacks out the top 50 rows.
            if (currentDisplay != current)
            {
                // The displayed value steps by displaySpeed and snaps when it would pass current:
                // display 50, current 40, speed 3 gives 47, 44, 41, then 40.
                if (currentDisplay > current)
                {
                    currentDisplay -= displaySpeed;
                    if (currentDisplay < current)
                    {
                        currentDisplay = current;
                    }
                }
                else if (currentDisplay < current)
                {
                    currentDisplay += displaySpeed;
                    if (currentDisplay > current)
                    {
                        currentDisplay = current;
                    }
                }
                //  Change the Position of the Gauge Cutout
                cutPosition = GaugeFillCutoutImage.Height - currentDisplay;
            }

            //  Constrain the variables
            if (current >= maximum)
            {
                current = maximum;
            }
            if (current <= minimum)
            {
                current = minimum;
            }

            //  Calculate Which Style to Use
            currentStyle = safetyStyle.StyleToUse(this.Percent);
            // Visibility moves by 0.02 per call, so a full fade takes about 50 Process calls;
            // values are clamped to 0 and 1.
            for (int ind = 0; ind <= FillImageVisibility.Count - 1; ind++)
            {
                if (ind >= currentStyle)
                {
                    FillImageVisibility[ind] += .02f;
                    if (FillImageVisibility[ind] >= 1.0f)
                    {
                        FillImageVisibility[ind] = 1;
                    }
                }
                else
                {
                    FillImageVisibility[ind] -= .02f;
                    if (FillImageVisibility[ind] <= 0)
                    {
                        FillImageVisibility[ind] = 0;
                    }
                }
            }

            

            #endregion Process
        }   //	End of the Process Method

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The view matrix of the camera currently being drawn is applied to both passes,
            // placing the gauge in that camera's space.
            viewMatrix = Owner.Cameras[Owner.CurrentCameraDrawing].ViewMatrix;

            //	First set of effects to draw the clipping effect.  
            spriteBatch.End();
            // Ends the caller's batch and restarts it in Immediate mode with Clip so the effect
            // applies to this draw; the batch is left begun with no effect and this view matrix,
            // not in the state the caller began it.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, Clip, viewMatrix);

            // GaugeFillFinalImage is null until PreRender has run.
            GaugeFillFinalImage.Draw(spriteBatch, 0, position,
                color, rotation, scale);

            //	Second set of effects for drawing the gauge image.
            spriteBatch.End();
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, viewMatrix);

            sprite.Draw(spriteBatch, 0, position,
                color, rotation, scale);

        }   //	End of the Draw Method

        public override void PreRender()
        {
            GameProperties.GraphicsDeviceReference.SetRenderTarget(NewImage);

            GameProperties.GraphicsDeviceReference.Clear(Color.Black);

            sBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null);

            // Layers are drawn from last to first, so index 0 ends up on top; each uses its first
            // source rectangle, stretched to the target size, at its current visibility.
            for (int ind = FillImage.Count - 1; ind >= 0; ind--)
            {
                sBatch.Draw(FillImage[ind].SourceImage, new Rectangle(0, 0, GaugeFillCutoutImage.Width, GaugeFillCutoutImage.Height),FillImage[ind].SourceRectangles[0],
                    Color.White * FillImageVisibility[ind], 0, new Vector2(0), SpriteEffects.None, 0f);
            }
            sBatch.Draw(GaugeFillCutoutImage, new Rectangle(0, 0, GaugeFillCutoutImage.Width, GaugeFillCutoutImage.Height), null,
                Color.White, 0f, new Vector2(0), SpriteEffects.None, 0f);
            // The black strip, cutPosition tall from the top, is drawn last and covers everything
            // above the displayed level.
            sBatch.Draw(BlackImage, new Rectangle(0, 0, GaugeFillCutoutImage.Width, cutPosition),Color.Black);                

            sBatch.End();

            GameProperties.GraphicsDeviceReference.SetRenderTarget(null);
            GameProperties.GraphicsDeviceReference.Clear(Color.Black);

            // A new SpriteSheet over the render target is made on every PreRender call.
            GaugeFillFinalImage = new SpriteSheet(NewImage, new SVector2(1));
        }   //  End of the PreRender Method

        /// <summary>
        /// True only once both the value and its displayed level have reached the minimum, so the
        /// timer is not reported empty while the bar is still sliding down.
        /// </summary>
        public bool AbsoluteZeroTime()
        {
            if (current <= minimum && currentDisplay <= minimum)
            {
                return true;
            }
            return false;
        }

        #endregion Methods

    }   //  End of the Timerbar Gauge Class
}
