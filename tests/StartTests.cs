using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using MRPG.GUI;
using Xunit;

namespace MRPG.Tests
{
    public class StartTests
    {
        [Fact]
        public void QueuedSceneIsBuiltActiveForItsPlayerAndUnloadedAway()
        {
            Scene built = null;
            bool active = false, stillThere = true;
            int scenesBefore = 0, scenesWithUnknown = -1;

            GameThread.Frames(1);
            GameThread.Run(g =>
            {
                scenesBefore = GameManager.Scenes.Count;
                GameManager.ScenesToLoad.Add(new SceneToLoad("Title"));
                GameManager.ScenesToLoad.Add(new SceneToLoad("NoSuchScene"));
            });
            GameThread.Run(g =>
            {
                built = GameManager.Scenes.Last();
                active = PlayerManager.PlayerAlpha.ActiveScenes.Contains(built);
                scenesWithUnknown = GameManager.Scenes.Count;
                GameManager.ScenesToUnload.Add(built);
            });
            GameThread.Run(g => stillThere = GameManager.Scenes.Contains(built) || PlayerManager.Players.Any(p => p.ActiveScenes.Contains(built) || p.InactiveScenes.Contains(built)));

            Assert.Equal("Title", built.Name);
            Assert.Equal(scenesBefore + 1, scenesWithUnknown);
            Assert.True(active);
            Assert.False(stillThere);
        }

        [Fact]
        public void ObjectsAreFoundByIdDetachedAndAppendedAgain()
        {
            Scene scene = null;
            Image image = null;
            MRPGObject found = null;
            bool detached = false, appended = false;

            GameThread.Run(g =>
            {
                scene = new Scene(ScenePlacementType.GUI);
                PlayerManager.PlayerAlpha.AddActiveScene(scene);
                image = new Image(scene, "Debug\\\\blank", Vector2.Zero, 0f, Vector2.One);
            });
            GameThread.Run(g =>
            {
                found = GameManager.SearchForObjectID(image.ID);
                GameManager.DetachObjectList(image.ID);
            });
            GameThread.Run(g =>
            {
                detached = !scene.SceneObjects.Contains(image) && !scene.DrawableSceneObjects.Contains(image);
                GameManager.AppendObjectList(image, null);
            });
            GameThread.Run(g =>
            {
                appended = scene.SceneObjects.Contains(image) && scene.DrawableSceneObjects.Contains(image);
                GameManager.ScenesToUnload.Add(scene);
            });

            Assert.Same(image, found);
            Assert.Null(GameManager.SearchForObjectID(-1));
            Assert.True(detached);
            Assert.True(appended);
        }

        [Fact]
        public void WholePercentGivesTheSameStyleAsTheFraction()
        {
            SafetyFillStyle style = new SafetyFillStyle { Percent_Above = new List<int> { 25, 50, 75 } };

            foreach (int percent in new[] { 10, 30, 60, 90 })
                Assert.Equal(style.StyleToUse(percent / 100f), style.StyleToUse(percent));
        }

        [Fact]
        public void CuePlaysAndUserVolumesReachTheCategories()
        {
            bool playing = false;
            float music = 0, effects = 0;
            FieldInfo volume = typeof(AudioCategory).GetField("_volume", BindingFlags.NonPublic | BindingFlags.Instance);

            GameThread.Run(g =>
            {
                AudioManager.UserMusicVolume = 40;
                AudioManager.UserSoundEffectVolume = 70;
                AudioManager.PlaySoundEffect("MenuSelect");
                playing = AudioManager.SoundEffectExists("MenuSelect");
            });
            GameThread.Run(g =>
            {
                music = ((float[])volume.GetValue(AudioManager.Engine.GetCategory("Music")))[0];
                effects = ((float[])volume.GetValue(AudioManager.Engine.GetCategory("SoundEffect")))[0];
                AudioManager.UserMusicVolume = 80;
                AudioManager.UserSoundEffectVolume = 80;
            });

            Assert.True(playing);
            Assert.Equal(0.4f, music, 3);
            Assert.Equal(0.7f, effects, 3);
        }

        [Fact]
        public void TildeTogglesTheDebugOverlay()
        {
            bool before = true, after = false;

            GameThread.Run(g => before = GameManager.DebugReference.DisplayDebugInformation);
            GameThread.Press(Keys.OemTilde);
            GameThread.Run(g => after = GameManager.DebugReference.DisplayDebugInformation);
            GameThread.Press(Keys.OemTilde);

            Assert.NotEqual(before, after);
        }
    }
}
