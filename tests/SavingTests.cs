using System.Collections.Generic;
using EasyStorage;
using Microsoft.Xna.Framework;
using MRPG.HighScore;
using Xunit;

namespace MRPG.Tests
{
    public class SavingTests
    {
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
                foreach (List<Score> scores in LocalHighScore.Scores)
                    scores.Clear();
                DataManager.LoadHighScores();
            });

            Assert.Empty(LocalHighScore.Scores[0]);
            Score loaded = Assert.Single(LocalHighScore.Scores[1]);
            Assert.Equal("Guest", loaded.PlayerName);
            Assert.Equal(new List<int> { 4200 }, loaded.PointValue);
        }
    }
}
