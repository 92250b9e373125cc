/*
 * Drives the running game from xUnit tests: each GameThread.Run hands a lambda to a step of the
 * game, and because the asserts read variables those lambdas set, they depend on each Run having
 * finished before it returns. Work queued in one step, such as scenes to load or unload, is
 * checked in a later step. Tests that build scenes remove or unload them before they end. The
 * animation, fill-style and script tests call their classes directly, without the game thread. The
 * audio tests read private fields by reflection to see what reached the XACT categories and cues.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using MRPG.GUI;
using MRPG.Script;
using Xunit;

namespace MRPG.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Queues a known and an unknown scene code together. The test expects only the known one
        /// to be built, to become active for PlayerAlpha, and to leave every list once unloaded.
        /// </summary>
        [Fact]
        public void QueuedSceneIsBuiltActiveForItsPlayerAndUnloadedAway()
        {
            Scene built = null;
            bool active = false, stillThere = true;
            int scenesBefore = 0, scenesWithUnknown = -1;

            GameThread.Frames(1);
            GameThread.Run(g =>
            {
                // Taken in the same step that queues the loads, so the later count can show that
                // two queued codes added just one scene.
                scenesBefore = GameManager.Scenes.Count;
                GameManager.ScenesToLoad.Add(new SceneToLoad("Title"));
                // NoSuchScene names no scene. Queued after Title, it must add nothing and must not
                // keep Title from being the last scene built.
                GameManager.ScenesToLoad.Add(new SceneToLoad("NoSuchScene"));
            });
            GameThread.Run(g =>
            {
                // Last() relies on the loaded scene being appended at the end of
                // GameManager.Scenes.
                built = GameManager.Scenes.Last();
                active = PlayerManager.PlayerAlpha.ActiveScenes.Contains(built);
                scenesWithUnknown = GameManager.Scenes.Count;
                // The check runs in the following step, after the unload queue has had a step to
                // be processed.
                GameManager.ScenesToUnload.Add(built);
            });
            // An unloaded scene must be gone from GameManager.Scenes and from both the active and
            // inactive lists of every player, not only PlayerAlpha.
            GameThread.Run(g => stillThere = GameManager.Scenes.Contains(built) || PlayerManager.Players.Any(p => p.ActiveScenes.Contains(built) || p.InactiveScenes.Contains(built)));

            Assert.Equal("Title", built.Name);
            // Two codes queued, one scene added: for example, 3 scenes before gives 4 after.
            Assert.Equal(scenesBefore + 1, scenesWithUnknown);
            Assert.True(active);
            Assert.False(stillThere);
        }

        /// <summary>
        /// Follows one image through lookup by ID, detaching, appending, and a detach made while
        /// its scene is inactive.
        /// </summary>
        [Fact]
        public void ObjectsAreFoundByIdDetachedAndAppendedAgain()
        {
            Scene scene = null;
            Image image = null;
            MRPGObject found = null, none = null;
            bool detached = false, appended = false, detachedWhileInactive = false;

            GameThread.Run(g =>
            {
                scene = new Scene(ScenePlacementType.GUI);
                PlayerManager.PlayerAlpha.AddActiveScene(scene);
                // Made after the scene is active for PlayerAlpha; the lookup runs a step later.
                image = new Image(scene, "Debug\\\\blank", Vector2.Zero, 0f, Vector2.One);
            });
            GameThread.Run(g =>
            {
                found = GameManager.SearchForObjectID(image.ID);
                // No object is expected to have ID -1, so the search must return null rather than
                // throw.
                none = GameManager.SearchForObjectID(-1);
                GameManager.DetachObjectList(image.ID);
            });
            GameThread.Run(g =>
            {
                // Detaching must clear the image from both the plain and the drawable object
                // lists.
                detached = !scene.SceneObjects.Contains(image) && !scene.DrawableSceneObjects.Contains(image);
                // Passing null rather than a scene must still put the image back into its own
                // scene's lists, as the next step checks.
                GameManager.AppendObjectList(image, null);
            });
            GameThread.Run(g =>
            {
                appended = scene.SceneObjects.Contains(image) && scene.DrawableSceneObjects.Contains(image);
                // With the scene off PlayerAlpha's active list, the detach below is made while the
                // scene is inactive. Re-adding the scene next step must not bring the image back.
                PlayerManager.PlayerAlpha.ActiveScenes.Remove(scene);
                GameManager.DetachObjectList(image.ID);
            });
            GameThread.Run(g => PlayerManager.PlayerAlpha.AddActiveScene(scene));
            GameThread.Run(g =>
            {
                detachedWhileInactive = !scene.SceneObjects.Contains(image);
                GameManager.ScenesToUnload.Add(scene);
            });

            Assert.Same(image, found);
            Assert.Null(none);
            Assert.True(detached);
            Assert.True(appended);
            Assert.True(detachedWhileInactive);
        }

        /// <summary>
        /// Two scenes share the name Twins, and each holds two images named Twin. The search must
        /// return the first image of the first scene.
        /// </summary>
        [Fact]
        public void SearchByNameFindsTheFirstSceneAndObjectOfThatName()
        {
            Scene first = null;
            Image firstImage = null;
            MRPGObject found = null;

            GameThread.Run(g =>
            {
                // The assignment inside the array keeps a reference to the first scene, which is
                // built before the second.
                foreach (Scene scene in new[] { first = new Scene(ScenePlacementType.GUI), new Scene(ScenePlacementType.GUI) })
                {
                    scene.Name = "Twins";
                    for (int i = 0; i < 2; i++)
                        new Image(scene, "Debug\\\\blank", Vector2.Zero, 0f, Vector2.One).Name = "Twin";
                }
                // Read from objectsToAdd because the images were made in this same step. Index 0
                // is the first Twin of the first scene.
                firstImage = (Image)first.objectsToAdd[0];
            });
            GameThread.Run(g =>
            {
                found = GameManager.SearchSceneForFirstObjectName("Twins", "Twin");
                // Removes both Twins scenes from GameManager.Scenes, so later tests don't find
                // them.
                GameManager.Scenes.RemoveAll(s => s.Name == "Twins");
            });

            Assert.Same(firstImage, found);
        }

        /// <summary>
        /// One set of two frames at 5 frames per second without looping, then slowed to a tenth of
        /// its speed.
        /// </summary>
        [Fact]
        public void AnimationSlowedBelowOneFramePerTickStillAdvances()
        {
            Animate animation = new Animate(new int[][] { new int[] { 0, 1 } }, 5, false);
            animation.Play();
            animation.ChangeAnimationSpeed(0.1f);

            // Each AnimateSprite call is one tick, and its result is the frame shown.
            List<int> frames = Enumerable.Range(0, 200).Select(i => animation.AnimateSprite()).ToList();

            // Expected trace: frame 0 for the first 199 ticks and frame 1 on the 200th, so the
            // slowed animation still turns its frame instead of staying on 0.
            Assert.Equal(199, frames.Count(f => f == 0));
            Assert.Equal(1, frames.Last());

            Animate unclamped = new Animate(new int[][] { new int[] { 0, 1 } }, 5, false);
            unclamped.Play();
            // Zero frames per second must still let frame 1 appear within 200 ticks.
            unclamped.ChangeAnimationFramesPerSecond(0);
            Assert.Contains(1, Enumerable.Range(0, 200).Select(i => unclamped.AnimateSprite()));
        }

        /// <summary>
        /// One particle is given an animation and one an effects list, and an emitter must start
        /// with particles.
        /// </summary>
        [Fact]
        public void ParticleKeepsTheAnimationAndTheEffectsItIsGiven()
        {
            Animate animation = new Animate(new int[][] { new int[] { 3 } }, 1, false);
            List<ImageEffect> effects = new List<ImageEffect>();

            Particle animated = new Particle(Vector2.Zero, Vector2.Zero, Vector2.One, 0, 1, 10, animation, 0, Color.White);
            // No animation is passed here. The particle is expected to make its own, whose first
            // set has 9 frames.
            Particle withEffects = new Particle(Vector2.Zero, Vector2.Zero, Vector2.One, 0, 1, 10, 0, Color.White, effects);

            int started = 0;
            GameThread.Run(g =>
            {
                Scene scene = new Scene(ScenePlacementType.GUI);
                ParticleEmitter emitter = new ParticleEmitter(scene, "Debug\\\\blank", new SVector2(1), Vector2.Zero, 0, Vector2.One, 0f, 10, 40, 5, 1, 3, 10, new Vector2(100, 100), 0f, 0f, effects);
                // Particles is a non-public property, so it is read by reflection. The count is
                // taken right after construction.
                started = ((List<Particle>)typeof(ParticleEmitter).GetProperty("Particles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(emitter)).Count;
                GameManager.Scenes.Remove(scene);
            });

            Assert.Same(animation, animated.Animation);
            Assert.Same(effects, withEffects.Effects);
            Assert.Equal(9, withEffects.Animation.AnimationSetsReference[0].Length);
            // At least 5 particles must exist as soon as the emitter is built.
            Assert.True(started >= 5);
        }

        /// <summary>
        /// Checks the view matrix of a full-screen camera after chasing a far target, of a
        /// left-half camera, and of a rotated camera.
        /// </summary>
        [Fact]
        public void CameraReachesAFarTargetAndAHalfScreenCameraCentresAndScalesToItsHalf()
        {
            Matrix far = Matrix.Identity, left = Matrix.Identity, turned = Matrix.Identity;

            GameThread.Run(g =>
            {
                Camera2D camera = new Camera2D(null);
                // Ten updates toward x 3000 must be enough to settle on the target to one decimal
                // place.
                for (int i = 0; i < 10; i++)
                    camera.Update(new Vector2(3000, 0));
                far = camera.ViewMatrix;
                Camera2D half = new Camera2D(null, CameraScreenPosition.Left);
                half.Update(Vector2.Zero);
                left = half.ViewMatrix;
                Camera2D rotated = new Camera2D(null);
                rotated.CameraRotation = 90;
                for (int i = 0; i < 10; i++)
                    rotated.Update(new Vector2(3000, 0));
                turned = rotated.ViewMatrix;
            });

            // Design-to-screen scale. With a screen as wide as the design width it is 1, so the
            // far camera's X translation is half the width minus 3000.
            float scale = (float)GameProperties.ScreenWidth / GameProperties.DesignScreenWidth;
            Assert.Equal(GameProperties.ScreenWidth / 2f - 3000 * scale, far.Translation.X, 1);
            // A left-half camera centres on a quarter of the screen width and half its height, and
            // scales to half the full-screen scale.
            Assert.Equal(new Vector3(GameProperties.ScreenWidth / 4, GameProperties.ScreenHeight / 2, 0), left.Translation);
            Assert.Equal(scale / 2, left.M11, 4);
            // A rotation of 90 must still bring the followed point to the screen centre.
            Vector2 centre = Vector2.Transform(new Vector2(3000, 0), turned);
            Assert.Equal(GameProperties.ScreenWidth / 2f, centre.X, 1);
            Assert.Equal(GameProperties.ScreenHeight / 2f, centre.Y, 1);
        }

        [Fact]
        public void WholePercentGivesTheSameStyleAsTheFraction()
        {
            // Three thresholds give four bands: below 25, 25 to 50, 50 to 75, and above 75.
            SafetyFillStyle style = new SafetyFillStyle { Percent_Above = new List<int> { 25, 50, 75 } };

            // 10, 30, 60 and 90 land one in each band. StyleToUse must treat the fraction 0.3 and
            // the whole 30 alike.
            foreach (int percent in new[] { 10, 30, 60, 90 })
                Assert.Equal(style.StyleToUse(percent / 100f), style.StyleToUse(percent));
        }

        /// <summary>
        /// Plays MenuSelect with user volumes of 40 and 70, checks that the categories hold 0.4 and
        /// 0.7, and checks that the cue is disposed once the sound leaves the list.
        /// </summary>
        [Fact]
        public void CuePlaysAndUserVolumesReachTheCategories()
        {
            bool playing = false, released = false;
            float music = 0, effects = 0;
            AudioSoundEffect played = null;
            // _volume is a private float array on AudioCategory; only element 0 is compared.
            FieldInfo volume = typeof(AudioCategory).GetField("_volume", BindingFlags.NonPublic | BindingFlags.Instance);

            GameThread.Run(g =>
            {
                AudioManager.UserMusicVolume = 40;
                AudioManager.UserSoundEffectVolume = 70;
                AudioManager.PlaySoundEffect("MenuSelect");
                playing = AudioManager.SoundEffectExists("MenuSelect");
                played = AudioManager.FindAudio("MenuSelect");
            });
            GameThread.Run(g =>
            {
                // Read a step after the volumes were set. 40 is expected as 0.4 and 70 as 0.7: the
                // user volume divided by 100.
                music = ((float[])volume.GetValue(AudioManager.Engine.GetCategory("Music")))[0];
                effects = ((float[])volume.GetValue(AudioManager.Engine.GetCategory("SoundEffect")))[0];
                AudioManager.UserMusicVolume = 80;
                AudioManager.UserSoundEffectVolume = 80;
            });
            // Waits until the finished sound is no longer in AudioManager's list.
            GameThread.Until(() => !AudioManager.AudioSoundEffectList.Contains(played));
            // cue is a private field. Once the sound has left the list, its cue must be disposed.
            GameThread.Run(g => released = ((Cue)typeof(AudioSoundEffect).GetField("cue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(played)).IsDisposed);

            Assert.True(playing);
            Assert.Equal(0.4f, music, 3);
            Assert.Equal(0.7f, effects, 3);
            Assert.True(released);
        }

        /// <summary>
        /// The emitter is at (300, 400) and the listener at the origin, a 3-4-5 triangle, so the
        /// cue's Distance must be 500.
        /// </summary>
        [Fact]
        public void PlayedThreeDSoundIsPlacedByItsEmitterAndListener()
        {
            float distance = 0;

            GameThread.Run(g =>
            {
                Scene scene = new Scene(ScenePlacementType.GUI);
                Image emitter = new Image(scene, "Debug\\\\blank", new Vector2(300, 400), 0f, Vector2.One);
                Image listener = new Image(scene, "Debug\\\\blank", Vector2.Zero, 0f, Vector2.One);
                AudioSoundEffect sound = new AudioSoundEffect("Placed", "MenuSelect", emitter, listener);
                sound.Play();
                // Process is called straight after Play, so the cue's 3D variables are set before
                // they are read.
                sound.Process();
                distance = ((Cue)typeof(AudioSoundEffect).GetField("cue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sound)).GetVariable("Distance");
                GameManager.Scenes.Remove(scene);
            });

            Assert.Equal(500, distance, 3);
        }

        /// <summary>
        /// Two Debug commands separated by a semicolon; the first value itself holds a colon.
        /// </summary>
        [Fact]
        public void ScriptDebugCommandPrintsItsWholeValue()
        {
            StringWriter printed = new StringWriter();
            TextWriter console = System.Console.Out;
            // Console output goes to a StringWriter. The finally block puts the old writer back
            // even if the script throws.
            System.Console.SetOut(printed);
            try { ScriptRead.ReadScript("Debug:at 12:30;Debug:done"); }
            finally { System.Console.SetOut(console); }

            // Only the first colon splits the command from its value, so "at 12:30" prints whole,
            // and each line ends in the platform newline.
            Assert.Equal("at 12:30" + System.Environment.NewLine + "done" + System.Environment.NewLine, printed.ToString());
        }

        /// <summary>
        /// One press must flip the overlay flag; the second press returns it to how it was.
        /// </summary>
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
