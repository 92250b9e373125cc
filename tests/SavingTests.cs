/*
 * Saves settings and high scores through DataManager on a SharedSaveDevice, changes the values in
 * memory, loads them back and checks they return; the last test trims a fresh score table and then
 * puts the old one back.
 */
using System.Collections.Generic;
using System.Linq;
using EasyStorage;
using Microsoft.Xna.Framework;
using MRPG.HighScore;
using Xunit;

namespace MRPG.Tests
{
    public class SavingTests
    {
        /// <summary>
        /// Prompts for a device and runs one Update before handing it to DataManager, which every
        /// save and load here goes through.
        /// </summary>
        static void SelectDevice()
        {
            SharedSaveDevice device = new SharedSaveDevice();
            device.PromptForDevice();
            device.Update(new GameTime());
            DataManager.SaveDevice = device;
        }

        [Fact]
        public void SettingsSurviveASaveAndALoad()
        {
            GameThread.Run(g =>
            {
                SelectDevice();
                AudioManager.UserSoundEffectVolume = 13;
                AudioManager.UserMusicVolume = 57;
                DataManager.SaveSettings();
                // 80 differs from both saved values, so the asserts fail if the load leaves the
                // volumes untouched.
                AudioManager.UserSoundEffectVolume = 80;
                AudioManager.UserMusicVolume = 80;
                DataManager.LoadSettings();
            });

            Assert.Equal(13, AudioManager.UserSoundEffectVolume);
            Assert.Equal(57, AudioManager.UserMusicVolume);
        }

        [Fact]
        public void HighScoresSurviveASaveAndALoad()
        {
            GameThread.Run(g =>
            {
                SelectDevice();
                LocalHighScore.Scores[1].Add(new Score("Guest", "Guest.png", new List<int> { 4200 }));
                DataManager.SaveHighScores();
                // Every score type is emptied so only the load can refill type 1; type 0 is
                // expected to stay empty.
                foreach (List<Score> scores in LocalHighScore.Scores)
                    scores.Clear();
                DataManager.LoadHighScores();
            });

            Assert.Empty(LocalHighScore.Scores[0]);
            Score loaded = Assert.Single(LocalHighScore.Scores[1]);
            Assert.Equal("Guest", loaded.PlayerName);
            Assert.Equal(new List<int> { 4200 }, loaded.PointValue);
        }

        [Fact]
        public void TrimmingCutsEveryScoreTypeToItsFirstEntries()
        {
            List<int> counts = null, kept = null;
            GameThread.Run(g =>
            {
                List<List<Score>> saved = LocalHighScore.Scores;
                // A fresh table keeps earlier scores out of the counts; the saved one goes back at
                // the end.
                LocalHighScore.Scores = new List<List<Score>>();
                for (int type = 0; type < 3; type++)
                {
                    LocalHighScore.AddHighScoreType();
                    // Each type gets 40, 39, 38 and 37 in that order; trimming to 2 should keep 40
                    // and 39 in each, checked on type 2.
                    for (int i = 0; i < 4; i++)
                        LocalHighScore.LoadHighScore("Guest", "Guest.png", type, new List<int> { 40 - i });
                }
                LocalHighScore.TrimHighScoreList(2);
                counts = LocalHighScore.Scores.Select(s => s.Count).ToList();
                kept = LocalHighScore.Scores[2].Select(s => s.PointValue[0]).ToList();
                LocalHighScore.Scores = saved;
            });

            Assert.Equal(new List<int> { 2, 2, 2 }, counts);
            Assert.Equal(new List<int> { 40, 39 }, kept);
        }
    }
}
