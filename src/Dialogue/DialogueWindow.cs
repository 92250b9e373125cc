/*
 * Shows a dialogue box sprite with a Text object for its lines and, when built with a controller,
 * a continue prompt image. The first constructor registers the window in the controller's
 * DialogueWindows and starts everything hidden. The second builds a free-standing, visible box
 * with no controller and no prompt. Each Process call sets the prompt's visibility from three
 * things: ActiveInput, whether this is the controller's current window, and the controller's
 * ShowContinueButton flag. Printing state lives in the Text object, which the window only forwards
 * to.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MRPG.Dialogue
{
    public class DialogueWindow : MRPGDrawableObject
    {
        private DialogueController Controller;
        public Image ContinueButton;

        /// <summary>
        /// When false, Process hides the continue prompt whatever the controller says.
        /// </summary>
        public bool ActiveInput;

        private Vector2[,] TextPosition; // position of the text
        public Text text;

        /// <summary>
        /// Reads straight from the inner Text, just as FinishPrinting writes to it, so the window
        /// keeps no printing state of its own.
        /// </summary>
        public bool FinishedPrinting
        {
            get
            {
                return text.FinishedPrinting;
            }
        }

        public void FinishPrinting()
        {
            text.FinishPrinting();
        }

        /// <summary>
        /// Adds itself to the controller's list during construction, so the controller can reach it
        /// by index. The box, text and prompt all begin hidden.
        /// </summary>
        public DialogueWindow(Scene s, DialogueController control, string image, string font, string continueButton, Vector2 pos, Vector2 textPos, Vector2 continueButtonPosition, float textWritingSpaceWidth, int textSpeed) // pos is for the window, textPos is for the internal text
        {
            Owner = s;
            Controller = control;
            Controller.DialogueWindows.Add(this);

            ActiveInput = false;

            sprite = new SpriteSheet(Owner.LoadTexture(image), new SVector2(1, 1));

            position = pos;
            rotation = 0f;
            scale = Vector2.One;
            color = Color.White;
            visibility = 1f;
            visible = false;
            layer = 10;
            color = Color.White;

            // Text starts empty and hidden on layer 20, above the box's layer 10.
            text = new Text(s, font, TextAlignment.LeftTop, textPos, true, textSpeed, true, textWritingSpaceWidth, "");
            text.Layer = layer + 10;
            text.Visible = false;

            // The prompt's layer is the window's Layer plus 5. It begins hidden; only Process
            // turns it on.
            ContinueButton = new Image(s,continueButton,continueButtonPosition,0,Vector2.One);
            ContinueButton.Layer = Layer + 5;
            ContinueButton.Visible = false;

            InitializeDraw();
        }

        /// <summary>
        /// Standalone variant: no controller registration and no prompt. The box is visible at once
        /// while its text stays hidden.
        /// </summary>
        public DialogueWindow(Scene s, string image, string font, Vector2 pos, Vector2 textPos, float textWritingSpaceWidth, int textSpeed) // pos is for the window, textPos is for the internal text
        {
            Owner = s;
            Controller = null;

            ActiveInput = false;

            sprite = new SpriteSheet(Owner.LoadTexture(image), new SVector2(1, 1));

            position = pos;
            rotation = 0f;
            scale = Vector2.One;
            color = Color.White;
            visibility = 1f;
            visible = true;
            layer = 10;

            text = new Text(s, font, TextAlignment.LeftTop, textPos, true, textSpeed, true, textWritingSpaceWidth, "");
            text.Layer = layer + 10;
            text.Visible = false;

            ContinueButton = null;

            InitializeDraw();
        }

        public override void Process()
        {
            if (ActiveInput == true)
            {
                // With ActiveInput on but no controller or no prompt, the prompt is left as it
                // was.
                if (Controller != null && ContinueButton != null)
                {
                    // Only the window at the controller's CurrentWindow index may show its prompt;
                    // every other registered window hides its own.
                    if (Controller.DialogueWindows[Controller.CurrentWindow] == this)
                    {
                        if (Controller.ShowContinueButton == true)
                        {
                            ContinueButton.Visible = true;
                        }
                        else
                        {
                            ContinueButton.Visible = false;
                        }
                    }
                    else
                    {
                        ContinueButton.Visible = false;
                    }
                }
            }
            else
            {
                if (ContinueButton != null)
                {
                    ContinueButton.Visible = false;
                }
            }
        }

        /// <summary>
        /// Only the box sprite is drawn here; the text and prompt are separate objects not drawn by
        /// this method.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (visible == true)
            {
                (sprite).Draw(spriteBatch, 0, position, color, rotation, scale);
            }
        }

        public override void PreRender()
        {
        }
    }
}
