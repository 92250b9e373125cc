using Microsoft.Xna.Framework;

namespace MRPG.Screens
{
    /// <summary>
    /// The title scene
    /// </summary>
    public static class TitleScreen
    {
        /// <summary>
        /// Builds the title scene
        /// </summary>
        public static Scene Create()
        {
            Scene scene = new Scene(ScenePlacementType.GUI);
            scene.Name = "Title";
            scene.Cameras.Add(new Camera2D(scene));
            return scene;
        }
    }
}
