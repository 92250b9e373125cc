/*
 * Keeps in-memory high-score tables for several score types, each addressed by its index in
 * Scores. Every entry carries a list of integers, so one table can be ranked by any of them.
 * Callers create a table with AddHighScoreType, append entries with SetHighScore or LoadHighScore,
 * order a table with SortHighScoreList, and cut all tables with TrimHighScoreList. Appending
 * neither sorts nor caps, so sorting before trimming is what makes the trim drop the lowest
 * entries. All state is static and shared across the game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;


namespace MRPG.HighScore
{
    public static class LocalHighScore
    {
        /// <summary>
        /// Number of leading slots that NewHighScore examines.
        /// </summary>
        public static int MaxHighScores = 10;

        public static List<List<Score>> Scores = new List<List<Score>>();

        /// <summary>
        /// Zero until set. SetHighScoreParameters accepts only the first nonzero value.
        /// </summary>
        private static int highScoreParameters = 0;
        public static int HighScoreParameters
        {
            get { return highScoreParameters; }
        }

        public static int HighScoreCount
        {
            get 
            {
                return Scores.Count;
            }
        }

        public static void AddHighScoreType()
        {
            Scores.Add(new List<Score>());
        }

        public static void SetHighScoreParameters(int parameters)
        {
            // A call with 0 leaves it unset, so a later call can still set it. Once a nonzero
            // value is stored, every further call is ignored.
            if (highScoreParameters == 0)
            {
                highScoreParameters = parameters;
            }
        }

        /// <summary>
        /// Returns true in three cases: the table is empty, it has fewer than MaxHighScores
        /// entries, or any of its first MaxHighScores entries has a value at scorePosition no
        /// greater than score. Example: with 10 entries whose lowest value is 50, a score of 50
        /// qualifies and 49 does not. scoreType must index an existing table.
        /// </summary>
        public static bool NewHighScore(int scoreType, int score, int scorePosition)
        {
            bool newScore = false;

            if (Scores[scoreType].Count == 0)
            {
                newScore = true;
            }

            for (int j = 0; j < MaxHighScores; j++)
            {
                if (j < Scores[scoreType].Count)
                {
                    if (score >= Scores[scoreType][j].PointValue[scorePosition])
                    {
                        newScore = true;
                    }
                }
                else 
                {
                    newScore = true;
                }
            }

            return newScore;
        }

        public static void SetHighScore(Player player, int scoreType, List<int> score)
        {
            // Try to get the player's gamer profile and gamer picture.
            GamerProfile gamerProfile;
            Stream picture;
            // Any failure in the profile and picture lookup is swallowed, so it never stops the
            // score from being stored.
            try
            {
                gamerProfile = Gamer.SignedInGamers[(int)player.XboxPlayer].GetProfile();
                picture = gamerProfile.GetGamerPicture();

                try
                {
                    Texture2D.FromStream(GameProperties.GraphicsDeviceReference, picture);
                }
                catch // if for some crazy reason the texture does not load
                {
                }

                // Close the stream once we've read the data from it.
                picture.Close();
            }
            catch
            {

            }


            // find user name or use guest instead
            string name = "";

            // Any exception from the gamertag lookup, such as no signed-in gamer at that index,
            // falls back to "Guest". The texture reference then becomes the name plus ".png".
            try
            {
                name = Gamer.SignedInGamers[(int)player.XboxPlayer].Gamertag;
            }
            catch
            {
                name = "Guest";
            }

            // create score objet
            Score s = new Score(name, name + ".png", score);
            // Appended unsorted; ordering and capping are separate calls.
            Scores[scoreType].Add(s);
        }

        public static void LoadHighScore(string name, string texture, int scoreType, List<int> score)
        {
            Score s = new Score(name, texture, score);
            Scores[scoreType].Add(s);
        }

        /// <summary>
        /// Removes from the tail of every table, so which entries survive depends on the order each
        /// table is in at the time.
        /// </summary>
        public static void TrimHighScoreList(int numberOfHighScores)
        {
            foreach (List<Score> scoreList in Scores)
            {
                while (scoreList.Count > numberOfHighScores)
                {
                    scoreList.RemoveAt(scoreList.Count - 1);
                }
            }
        }

        /// <summary>
        /// Orders entries highest first by the value at CompareBy. With the default of 1, each
        /// entry needs at least two values. Ties return 0, and List.Sort may reorder tied entries.
        /// </summary>
        public class SortHighScores : IComparer<Score> 
        { 
            #region IComparer<Score> Members

            public int Compare(Score a, Score b) 
            {
                if (a.PointValue[CompareBy] > b.PointValue[CompareBy]) 
                {
                    return -1; 
                }
                else if (a.PointValue[CompareBy] < b.PointValue[CompareBy])  
                {
                    return 1;
                } 
                else
                {
                    return 0; 
                }
            }
           public int CompareBy = 1;
            
           #endregion 
        } 

        /// <summary>
        /// Sorts one table in descending order by the value at index valueToCompare.
        /// </summary>
        public static void SortHighScoreList(int scoreType, int valueToCompare)
        {
            SortHighScores S = new SortHighScores();
            S.CompareBy = valueToCompare;

            Scores[scoreType].Sort(S);
        }
    }
}
