using MRPG.DataAccess;

namespace MRPG.Screens
{
    /// <summary>
    /// Builds the scene that a scene code names
    /// </summary>
    public static class SceneFactory
    {
        /// <summary>
        /// Builds the scene for a scene code
        /// </summary>
        /// <param name="sceneCode">The code of the scene to build</param>
        /// <returns>The new scene, or null when no scene has that code</returns>
        public static Scene CreateScene(string sceneCode)
        {
            switch (sceneCode)
            {
                case "Title":
                    return TitleScreen.Create();
                case "EnigmaDungeonsLevelSelect":
                    return LevelSelectScreen.Create();
                case "HighScores":
                    return HighScoresScreen.Create();
                case "Dialogue01":
                    return DialogueScreen.Create();
            }
            if (LevelLoader.LevelCodes().Contains(sceneCode))
                return LevelLoader.Load(sceneCode);
            return null;
        }
    }
}
