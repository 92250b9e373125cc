using MRPG.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Linq;
using System.Text;

#if WINDOWS || WINDOWS_PHONE
using Microsoft.Xna.Framework.Media;
#endif

namespace MRPG
{
    /// <summary>
    /// Draws text to the scene
    /// </summary>
    public class Text : MRPGDrawableObject
    {
        private SpriteFont font;

        private TextAlignment alignment;

        private bool printText;

        private int printCount;

        private int printCurrentCount;

        private int currentCharacter;

        private int startingCharacter;

        private bool wrapText; // Does the text need to be wrapped
        private float lineWidth; // The length of the line per char
        private float spaceWidth; // Width of a space per char

        private bool finishedPrinting;

        private string fullText;

        private string currentText;

        /// <summary>
        /// For the DialogueController to tell us not to print the text
        /// </summary>
        public bool PrintText
        {
            get
            {
                return printText;
            }
        }

        /// <summary>
        /// If the text has been fully printed out and can't be changed
        /// </summary>
        public bool FinishedPrinting
        {
            get
            {
                return finishedPrinting;
            }
        }

        /// <summary>
        /// Bring the printing to its end
        /// </summary>
        public void FinishPrinting()
        {
            finishedPrinting = true;
        }
 
        /// <summary>
        /// Creates a new text object
        /// </summary>
        /// <param name="Scene">Scene to add this text object to</param>
        /// <param name="spriteFont">String name for the font to load</param>
        /// <param name="align">Alignment of the text</param>
        /// <param name="pos">Position on the screen</param>
        /// <param name="pText">Whether or not to print out the text</param>
        /// <param name="pTextSpeed">Speed in which to print (lower is faster)</param>
        /// <param name="wText">Whether or not the text needs to be wrapped</param>
        /// <param name="textToWrite">String to write to this text object</param>
        public Text(Scene s, string spriteFont, TextAlignment align, Vector2 pos, bool pText, int pTextSpeed, bool wText, float lWidth, string textToWrite)
        {
            Owner = s;
            font = Owner.LoadSpriteFont(spriteFont);
            alignment = align;
            position = pos;
            rotation = 0f;
            scale = Vector2.One;
            color = Color.White;
            visibility = 1f;
            visible = true;
            printText = pText;
            currentCharacter = 0;
            startingCharacter = 0;
            printCount = pTextSpeed;
            printCurrentCount = pTextSpeed;
            wrapText = wText;
            lineWidth = lWidth;
            spaceWidth = font.MeasureString(" ").X;
            fullText = textToWrite;
            currentText = "";
            if (wrapText)
            {
                WrapText();
            }
            InitializeDraw();
        }

        /// <summary>
        /// Creates a new text object
        /// </summary>
        /// <param name="Scene">Scene to add this text object to</param>
        /// <param name="spriteFont">String name for the font to load</param>
        /// <param name="align">Alignment of the text</param>
        /// <param name="textToWrite">String to wrtie to this text object</param>
        public Text(Scene s, string spriteFont, TextAlignment align, string textToWrite)
            : this(s, spriteFont, align, Vector2.Zero, false, 0, false, 0, textToWrite)
        {
        }

        /// <summary>
        /// Creates a new text object
        /// </summary>
        /// <param name="Scene">Scene to add this text object to</param>
        /// <param name="spriteFont">String name for the font to load<</param>
        /// <param name="textToWrite">String to wrtie to this text object</param>
        public Text(Scene s, string spriteFont, string textToWrite)
            : this(s, spriteFont, TextAlignment.LeftTop, Vector2.Zero, false, 0, false, 0, textToWrite)
        {
        }

        /// <summary>
        /// Removes the current string from rendering and inserts a new one to show
        /// </summary>
        /// <param name="textToWrite">String to wrtie in this text object</param>
        public void NewText(string textToWrite)
        {
            fullText = textToWrite;
            currentText = "";
            if (wrapText)
            {
                WrapText();
            }
            SetStartingCharacter(0);
            currentCharacter = 0;
            if (printText)
            {
                finishedPrinting = false;
                printCurrentCount = printCount;
            }
        }

        /// <summary>
        /// Removes the current string from rendering and inserts a new one to show
        /// </summary>
        /// <param name="textToWrite">String to wrtie in this text object</param>
        /// <param name="startingCharacter">Character to print from</param>
        public void NewText(string textToWrite, int startingCharacter)
        {
            fullText = textToWrite;
            currentText = "";
            if (wrapText)
            {
                WrapText();
            }
            SetStartingCharacter(startingCharacter);
            currentCharacter = 0;
            finishedPrinting = false;
            printCurrentCount = printCount;
        }

        /// <summary>
        /// Wraps the text if needed
        /// </summary>
        public void WrapText()
        {
            if (wrapText)
            {
                string[] words = fullText.Split(' ');
                var b = new StringBuilder();

                float lineWidth = 0f;
                foreach (var word in words)
                {
                    Vector2 size = font.MeasureString(word);
                    if (lineWidth + size.X <= this.lineWidth)
                    {
                        b.Append(word + " ");
                        lineWidth += size.X + spaceWidth;
                    }
                    else
                    {
                        b.Append("\n" + word + " ");
                        lineWidth = size.X + spaceWidth;
                    }
                }
                fullText = b.ToString();
            }
        }
        
        /// <summary>
        /// Sets the starting character
        /// </summary>
        /// <param name="num">Starting Character</param>
        public void SetStartingCharacter(int num)
        {
            startingCharacter = num;
        }

        /// <summary>
        /// Process for text
        /// </summary>
        public override void Process()
        {
            if (printText == true && finishedPrinting == false)
            {
                if (printCurrentCount >= 0)
                {
                    printCurrentCount--;
                }
                if (printCurrentCount <= 0)
                {
                    printCurrentCount = printCount;
                    if (currentCharacter <= startingCharacter)
                    {
                        currentCharacter = startingCharacter;
                    }

                    currentCharacter++;
                    currentText = "";
                    currentText += fullText;
                    currentText = currentText.Substring(0, Math.Min(currentCharacter, currentText.Length));
                    if (currentCharacter >= fullText.Length - 1)
                    {
                        finishedPrinting = true;
                    }
                }
            }
            else
            {
                currentText = fullText == null ? "" : fullText;
            }
        }

        /// <summary>
        /// Draw for Text
        /// </summary>
        /// <param name="spriteBatch">A spritebatch for rendering</param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (visible == true)
            {
                if (alignment == TextAlignment.LeftTop)
                {
                    spriteBatch.DrawString(font, currentText, position, color, rotation, Vector2.Zero, scale, SpriteEffects.None, 0f);
                }
            }
        }

        public override void PreRender()
        {
        }
    }
}
