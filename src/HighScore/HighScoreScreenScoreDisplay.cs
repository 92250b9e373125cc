using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MRPG;
using MRPG.Input;

namespace MRPG.HighScore
{
    /// <summary>
    /// Displays the high score for viewing.
    /// </summary>
    public class HighScoreScreenScoreDisplay : MRPGDrawableObject
    {
        #region Variables

        //The number of scores to display
        private int NumberOfScoresToDisplay;

        //The score type currently being looked at
        private int ScoreType;

        //The score point to display
        private int ScoreToDisplay;

        //The name font
        private SpriteFont NameFont;

        //The number font
        private SpriteFont NumberFont;

        //The title images, one per score type
        private List<SpriteSheet> TitleImage;

        //The title image position
        private Vector2 TitleImagePosition;

        //The list of positions for name display
        private List<Vector2> NamePositions;

        //The list of positions for number display
        private List<Vector2> NumberPositions;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a HighScoreScreenScoreDisplay object.
        /// </summary>
        /// <param name="s">The scene the object is added to.</param>
        /// <param name="titleImage">The title image of the object.</param>
        /// <param name="nameFont">The font to use for the name.</param>
        /// <param name="numberFont">The font to use for the number.</param>
        /// <param name="numScores">The number of scores to display.</param>
        /// <param name="scoreToDisplay">The score to display.</param>
        /// <param name="pos">The position of the object.</param>
        /// <param name="titlePosition">The position of the title.</param>
        /// <param name="nextOffset">The offset from one score to the next.</param>
        /// <param name="nameOffset">The offset from the name to zero.</param>
        /// <param name="numberOffset">The offset from the number to zero.</param>
        public HighScoreScreenScoreDisplay(Scene s, List<string> titleImage, string nameFont, string numberFont, int numScores, int scoreToDisplay, Vector2 pos, Vector2 titlePosition, Vector2 nextOffset, Vector2 nameOffset, Vector2 numberOffset)
        {
            Owner = s;

            NumberOfScoresToDisplay = numScores;
            ScoreType = 0;
            ScoreToDisplay = scoreToDisplay;

            
            NameFont = Owner.SceneContent.Load<SpriteFont>(nameFont);
            NumberFont = Owner.SceneContent.Load<SpriteFont>(numberFont);

            NamePositions = new List<Vector2>();
            NumberPositions = new List<Vector2>();

            // SetPositions assigns by index and reads NamePositions.Count, so both lists must hold
            // numScores placeholder entries before it runs.
            for (int i = 0; i < numScores; i++)
            {
                NamePositions.Add(Vector2.Zero);
                NumberPositions.Add(Vector2.Zero);
            }


            SetPositions(numScores, nextOffset, nameOffset, numberOffset);


            TitleImage = new List<SpriteSheet>();

            foreach (string s2 in titleImage)
            {
                // There is one title per score type, in the order given, each a single-frame
                // sheet.
                TitleImage.Add(new SpriteSheet(Owner.LoadTexture(s2), new SVector2(1)));
            }


            TitleImagePosition = titlePosition;

            position = pos;
            rotation = 0;
            scale = Vector2.One;

            visibility = 1;
            visible = true;

            color = Color.White;

            InitializeDraw();
        }
        #endregion

        #region Function Calls

        /// <summary>
        /// Sets the positions of the text.
        /// </summary>
        /// <param name="numScores">The number of scores to display.</param>
        /// <param name="nextOffset">The offset from one score to the next.</param>
        /// <param name="nameOffset">The offset from the name to zero.</param>
        /// <param name="numberOffset">The offset from the number to zero.</param>
        private void SetPositions(int numScores, Vector2 nextOffset, Vector2 nameOffset, Vector2 numberOffset)
        {
            // Rows are centred on nameOffset and numberOffset. With 5 scores counter is 2, so rows
            // sit at -2 to 2 steps and row 2 lands on the offset itself.
            int counter = numScores / 2;

            bool evenCount = false;

            // With an even count the middle falls between two rows. For 4 scores counter drops to
            // 1, so rows sit at -1 to 2 steps, and the half-step Y shift below turns that into
            // -1.5 to 1.5. The X steps get no half shift. A count of 0 takes this branch and the
            // loops do nothing.
            if (NamePositions.Count % 2 == 0)
            {
                evenCount = true;
                counter--;
            }

            if (evenCount)
            {
                for (int i = 0; i < numScores; i++)
                {
                    int positionByNextOffset = (i - counter);

                    NamePositions[i] = new Vector2(nameOffset.X + (nextOffset.X * positionByNextOffset), nameOffset.Y + (nextOffset.Y * positionByNextOffset) - (nextOffset.Y / 2));
                    NumberPositions[i] = new Vector2(numberOffset.X + (nextOffset.X * positionByNextOffset), numberOffset.Y + (nextOffset.Y * positionByNextOffset) - (nextOffset.Y / 2));
                }
            }
            else
            {
                for (int i = 0; i < numScores; i++)
                {
                    int positionByNextOffset = (i - counter);

                    NamePositions[i] = new Vector2(nameOffset.X + (nextOffset.X * positionByNextOffset), nameOffset.Y + (nextOffset.Y * positionByNextOffset));
                    NumberPositions[i] = new Vector2(numberOffset.X + (nextOffset.X * positionByNextOffset), numberOffset.Y + (nextOffset.Y * positionByNextOffset));
                }
            }
        }

        /// <summary>
        /// Controls the function of game components every tick.  This is separate from the update 
        /// code because it can be turned on and off at any time.  Because it is not essential to 
        /// continuing program flow, it should be carefully used, but it is useful for memory management
        /// as well as reducing the amount of checks the GPU needs to make every frame.
        /// </summary>
        public override void Process()
        {
            // Only the alpha player switches score types, with either the D-pad or the left stick.
            if (InputManager.ButtonPressed(Buttons.DPadRight, PlayerManager.AlphaPlayer) || InputManager.ButtonPressed(Buttons.LeftThumbstickRight, PlayerManager.AlphaPlayer))
            {
                ScoreType++;

                // The index wraps in both directions over the score types. With 3 types, right
                // from 2 goes to 0 and left from 0 goes to 2.
                if (LocalHighScore.Scores.Count - 1 < ScoreType)
                {
                    ScoreType = 0;
                }
            }

            if (InputManager.ButtonPressed(Buttons.DPadLeft, PlayerManager.AlphaPlayer) || InputManager.ButtonPressed(Buttons.LeftThumbstickLeft, PlayerManager.AlphaPlayer))
            {
                ScoreType--;

                if (ScoreType < 0)
                {
                    ScoreType = (LocalHighScore.Scores.Count - 1);
                }
            }
        }

        /// <summary>
        /// Draws the high score display
        /// </summary>
        /// <param name="spriteBatch">The sprite batch used to draw.</param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Only the title whose index equals ScoreType is drawn. A ScoreType with no matching
            // title draws none.
            for (int i = 0; i <= TitleImage.Count - 1; i++)
            {
                if (ScoreType == i)
                {
                    TitleImage[i].Draw(spriteBatch, 0, TitleImagePosition, Color.White, 0, Vector2.One);
                }
            }

            for (int i = 0; i < NumberOfScoresToDisplay; i++)
            {
                

                // Any failed lookup here falls back to the same "No Score" row as an empty slot.
                // That includes a ScoreType with no matching list and a ScoreToDisplay past the
                // end of PointValue.
                try
                {
                    // Entry i exists only when the list has at least i + 1 scores. Shorter lists
                    // show "No Score" rows for the rest.
                    if (LocalHighScore.Scores[ScoreType].Count >= i + 1)
                    {
                        Vector2 size = NameFont.MeasureString(LocalHighScore.Scores[ScoreType][i].PlayerName);
                        spriteBatch.DrawString(NameFont, LocalHighScore.Scores[ScoreType][i].PlayerName, new Vector2(NamePositions[i].X, NamePositions[i].Y), color);

                        size = NumberFont.MeasureString(LocalHighScore.Scores[ScoreType][i].PointValue[ScoreToDisplay].ToString());
                        // Numbers are right-aligned: subtracting the measured width makes the text
                        // end at NumberPositions[i].X. Names are drawn left-aligned at their
                        // position.
                        spriteBatch.DrawString(NumberFont, LocalHighScore.Scores[ScoreType][i].PointValue[ScoreToDisplay].ToString(), new Vector2(NumberPositions[i].X - size.X, NumberPositions[i].Y), color);
                    }
                    else
                    {
                        Vector2 size = NameFont.MeasureString("No Score");
                        spriteBatch.DrawString(NameFont, "No Score", new Vector2(NamePositions[i].X, NamePositions[i].Y), color);

                        size = NumberFont.MeasureString("0");
                        spriteBatch.DrawString(NumberFont, "0", new Vector2(NumberPositions[i].X - size.X, NumberPositions[i].Y), color);
                    }
                }
                catch
                {
                    Vector2 size = NameFont.MeasureString("No Score");
                    spriteBatch.DrawString(NameFont, "No Score", new Vector2(NamePositions[i].X, NamePositions[i].Y), color);

                    size = NumberFont.MeasureString("0");
                    spriteBatch.DrawString(NumberFont, "0", new Vector2(NumberPositions[i].X - size.X, NumberPositions[i].Y), color);
                }
            }
        }

        /// <summary>
        /// Codes extra details to make the object appear properly on the 
        /// Draw() function
        /// </summary>
        public override void PreRender()
        {

        }
        #endregion
    }
}
