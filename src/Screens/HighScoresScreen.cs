#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MRPG.GUI;
using MRPG.HighScore;
#endregion

namespace MRPG.Screens
{
    /// <summary>
    /// The high scores scene: the scores of each score type, B goes back to the title
    /// </summary>
    public static class HighScoresScreen
    {
        /// <summary>
        /// Builds the high scores scene
        /// </summary>
        public static Scene Create()
        {
            Scene scene = new Scene(ScenePlacementType.GUI);
            scene.Name = "HighScores";
            scene.Cameras.Add(new Camera2D(scene));

            new Image(scene, "Images\\\\HighScores\\\\background", Vector2.Zero, 0f, Vector2.One).Layer = -1;
            new HighScoreScreenScoreDisplay(scene, new List<string> { "Images\\\\HighScores\\\\titleType1", "Images\\\\HighScores\\\\titleType2" }, "Fonts\\\\fontGame", "Fonts\\\\fontGame",
                LocalHighScore.MaxHighScores, 0, Vector2.Zero, new Vector2(0, -440), new Vector2(0, 70), new Vector2(-500, 0), new Vector2(500, 0));
            new ExitScreenDirective(scene, "HighScores", "Title", false, Buttons.B, "Images\\\\HighScores\\\\backPrompt", new Vector2(0, 470), 0f, Vector2.One);
            return scene;
        }
    }
}
