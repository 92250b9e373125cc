using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using EasyStorage;
using MRPG;
using MRPG.Input;
using MRPG.HighScore;

namespace MRPG
{
    /// <summary>
    /// Used for saving and loading games
    /// </summary>
    public static class DataManager
    {
        /// <summary>
        /// StorageDevice for the game to read and save data
        /// </summary>
        public static IAsyncSaveDevice SaveDevice;

        /// <summary>
        /// File name for the main game settings, change from back of file
        /// </summary>
        public static string FileNameSettings = "JemboreeSettings";

        /// <summary>
        /// File name for the local high score, change from the back of the file
        /// </summary>
        public static string FileNameHighScores = "JemboreeHighScores";

        /// <summary>
        /// File name for the local save file(s), change from the back of the file
        /// </summary>
        public static string FileNameGameSave = "JemboreeGame";

        /// <summary>
        /// Container (folder) name for data, change from the back of new project
        /// </summary>
        public static string DataContainerName = "JemboreeSaveData";

        /// <summary>
        /// Loads the existing settings file if it exist
        /// </summary>
        public static void LoadSettings()
        {
            // Any exception that reaches this call is swallowed, so a missing device or a failed
            // read leaves the current volumes as they were.
            try
            {
                // The settings only load when the file exists; unlike saving, IsReady is not
                // checked here.
                if (SaveDevice.FileExists(DataContainerName, FileNameSettings))
                {
                    SaveDevice.Load(DataContainerName, FileNameSettings, LoadSettingsAction);
                }
            }
            catch { }
        }

        /// <summary>
        /// The action delegate that the storage device will use for
        /// loading the settings data.
        /// </summary>
        static FileAction LoadSettingsAction = delegate(Stream stream)
        {
            // The format is one integer per line, sound effect volume first and music volume
            // second; this order must match SaveSettingsAction.
            using (StreamReader reader = new StreamReader(stream))
            {
                // Any game name other than "Jemboree" reads nothing, so the volumes keep their
                // current values.
                switch (GameProperties.GameName)
                {
                    case "Jemboree":
                        AudioManager.UserSoundEffectVolume = int.Parse(reader.ReadLine());
                        // If this second parse fails, the sound effect volume set on the line
                        // above has already changed.
                        AudioManager.UserMusicVolume = int.Parse(reader.ReadLine());
                        break;
                }
            }
        };

        /// <summary>
        /// Saves the settings file
        /// </summary>
        public static void SaveSettings()
        {
            try
            {
                // When the device is not ready the save is skipped silently and not retried.
                if (SaveDevice.IsReady)
                {
                    // Save the data container on the storage device.
                    SaveDevice.SaveAsync(DataContainerName, FileNameSettings, SaveSettingsAction);
                }
            }
            catch { }
        }

        /// <summary>
        /// The action delegate that the storage device will use for
        /// saving the settings data.
        /// </summary>
        static FileAction SaveSettingsAction = delegate(Stream stream)
        {
            using (StreamWriter writer = new StreamWriter(stream))
            {
                // For any other game name the settings file is written with no lines.
                switch (GameProperties.GameName)
                {
                    case "Jemboree":
                        writer.WriteLine("" + AudioManager.UserSoundEffectVolume);
                        writer.WriteLine("" + AudioManager.UserMusicVolume);
                        break;
                }
            }
        };

        /// <summary>
        /// Deletes the existing settings file if it exist
        /// </summary>
        public static void DeleteSettings()
        {
            try
            {
                if (SaveDevice.IsReady)
                {
                    if (SaveDevice.FileExists(DataContainerName, FileNameSettings))
                    {
                        SaveDevice.Delete(DataContainerName, FileNameSettings);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Loads the existing high scores file if it exist
        /// </summary>
        public static void LoadHighScores()
        {
            try
            {
                if (SaveDevice.FileExists(DataContainerName, FileNameHighScores))
                {
                    SaveDevice.Load(DataContainerName, FileNameHighScores, LoadHighScoresAction);
                }
            }
            catch { }
        }

        /// <summary>
        /// The action delegate that the storage device will use for
        /// loading the high scores data.
        /// </summary>
        static FileAction LoadHighScoresAction = delegate(Stream stream)
        {
            using (StreamReader reader = new StreamReader(stream))
            {
                // count is the score type index; it starts at 0 and rises by one at each
                // "NextScoreType" marker, so after a full read it equals the number of lists
                // SaveHighScoresAction wrote.
                int count = 0;
                // The loop below runs from 0 to numValues inclusive, so each entry reads
                // HighScoreParameters integers; a value of 3, for example, reads three lines.
                int numValues = LocalHighScore.HighScoreParameters - 1;
                bool readingHighScores = true;
                string s = "";

                while (readingHighScores)
                {
                    try
                    {
                        s = reader.ReadLine();
                        // Each entry is "HighScore", then the player name, the texture and the
                        // integers, in the same order SaveHighScoresAction writes them.
                        if (s == "HighScore")
                        {
                            string name = reader.ReadLine();
                            string tex = reader.ReadLine();
                            List<int> numbers = new List<int>();
                            for (int i = 0; i <= numValues; i++)
                            {
                                int j = int.Parse(reader.ReadLine());
                                numbers.Add(j);
                            }
                            LocalHighScore.LoadHighScore(name, tex, count, numbers);
                        }
                        else if (s == "NextScoreType")
                        {
                            count++;
                        }
                        else
                        {
                            // Any other line ends the read, including null once the stream runs
                            // out.
                            readingHighScores = false;
                        }
                    }
                    catch
                    {
                        // A bad integer or an early end of data stops reading, and entries loaded
                        // before that point are kept.
                        readingHighScores = false;
                    }
                }
            }
        };

        /// <summary>
        /// Saves the high scores file
        /// </summary>
        public static void SaveHighScores()
        {
            try
            {
                if (SaveDevice.IsReady)
                {
                    // Save the data container on the storage device.
                    SaveDevice.SaveAsync(DataContainerName, FileNameHighScores, SaveHighScoresAction);
                }
            }
            catch { }
        }

        /// <summary>
        /// The action delegate that the storage device will use for
        /// saving the high scores data.
        /// </summary>
        static FileAction SaveHighScoresAction = delegate(Stream stream)
        {
            using (StreamWriter writer = new StreamWriter(stream))
            {
                for (int i = 0; i <= LocalHighScore.Scores.Count - 1; i++)
                {
                    foreach (Score s in LocalHighScore.Scores[i])
                    {
                        writer.WriteLine("HighScore");
                        writer.WriteLine(s.PlayerName);
                        writer.WriteLine(s.Texture);
                        // Loading reads exactly HighScoreParameters integers per entry, so
                        // PointValue must hold that many or every later entry is read out of step.
                        foreach (int j in s.PointValue)
                        {
                            writer.WriteLine("" + j.ToString());
                        }
                    }
                    // This marker is written after every list, even an empty one, so the loader's
                    // index stays in step with the list order.
                    writer.WriteLine("NextScoreType");
                }
            }
        };

        /// <summary>
        /// Checks if any game saves exists
        /// </summary>
        public static bool GameSaveExists()
        {
            try
            {
                // With a null device no save can exist, so false is returned without touching
                // storage.
                if (SaveDevice != null)
                {
                    if (SaveDevice.FileExists(DataContainerName, FileNameGameSave))
                    {
                        //An existing data file was found.
                        return true;
                    }
                    else
                    {
                        //No existing data file was found.
                        return false;
                    }
                }
                return false;
            }
            //If anything bad occurs, return false
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Removes all existing saves, only use if all other save systems have been removed
        /// </summary>
        public static void EraseAllGameSaves()
        {
            try
            {
                // Both loops spin on the calling thread, first until the device is not busy and
                // then until it is ready.
                while (SaveDevice.IsBusy) { }
                while (!SaveDevice.IsReady) { }
                if (SaveDevice.IsReady && SaveDevice.FileExists(DataContainerName, FileNameGameSave))
                {
                    SaveDevice.Delete(DataContainerName, FileNameGameSave);
                }
            }
            catch { }
        }
    }
}
