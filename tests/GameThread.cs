using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MRPG;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MRPG.Tests
{
    /// <summary>
    /// Runs the one real game of the test run, started as Program.Main starts it, on a thread of its own
    /// (its OpenGL context and SDL loop live there); the first work waits for the title it queues at start.
    /// A test hands it work that runs inside a frame's Update.
    /// </summary>
    public static class GameThread
    {
        /// <summary>
        /// Filled by tests on their own thread and drained by Driver on the game thread.
        /// </summary>
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        /// <summary>
        /// MonoGame's private key list. If the field is missing or renamed, GetField returns null
        /// and Hold and Release throw.
        /// </summary>
        static readonly FieldInfo keyboardKeys = typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static);
        static JemboreeGame game;
        static bool started;

        /// <summary>
        /// Hands the queued work to the game, one piece a frame
        /// </summary>
        class Driver : GameComponent
        {
            public Driver(Game g) : base(g) { }

            public override void Update(GameTime gameTime)
            {
                Action action;
                // At most one action a frame, so every Run call costs exactly one frame and Until
                // counts frames.
                if (work.TryTake(out action))
                    action();
            }
        }

        static GameThread()
        {
            // Set before the game is created, so its saved data goes to a per-process temp folder
            // and not the user's.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "jemboree-tests-" + Environment.ProcessId));
            Thread thread = new Thread(() =>
            {
                game = new JemboreeGame();
                // Frames run back to back, not at a fixed rate, which keeps waits short.
                game.IsFixedTimeStep = false;
                game.Components.Add(new Driver(game));
                game.Run();
            });
            // Lets the test process exit while game.Run is still looping.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Runs the action on the game's thread, inside the next frame's Update, and waits for it
        /// </summary>
        public static void Run(Action<JemboreeGame> action)
        {
            if (!started)
            {
                // Set before Until, because Until calls Run itself and would otherwise recurse.
                started = true;
                Until(() => GameManager.ScenesToLoad.Count == 0);
            }
            Exception failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    // The exception is caught here so the game loop survives. It is rethrown on
                    // the test thread with the original as its inner exception.
                    try { action(game); }
                    catch (Exception e) { failure = e; }
                    done.Set();
                });
                if (!done.Wait(TimeSpan.FromSeconds(60)))
                    throw new TimeoutException("The game did not run a frame");
            }
            if (failure != null)
                throw new Exception("On the game thread: " + failure.Message, failure);
        }

        /// <summary>
        /// Lets the game run the given number of frames
        /// </summary>
        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Run(g => { });
        }

        /// <summary>
        /// Runs frames until the condition, read on the game's thread, holds; fails after a hundred
        /// </summary>
        public static void Until(System.Func<bool> condition)
        {
            bool met = false;
            for (int i = 0; i < 100 && !met; i++)
                Run(g => met = condition());
            Assert.True(met, "The condition did not hold within 100 frames");
        }

        /// <summary>
        /// Holds keys down on the keyboard from this frame on (the keyboard pad turns its keys into pad buttons)
        /// </summary>
        public static void Hold(params Keys[] keys)
        {
            // The list is changed inside a frame, so it never races the game's own keyboard read.
            Run(g => ((List<Keys>)keyboardKeys.GetValue(null)).AddRange(keys));
        }

        /// <summary>
        /// Releases keys from this frame on
        /// </summary>
        public static void Release(params Keys[] keys)
        {
            Run(g => ((List<Keys>)keyboardKeys.GetValue(null)).RemoveAll(key => System.Array.IndexOf(keys, key) >= 0));
        }

        /// <summary>
        /// Presses and releases keys, leaving the keyboard pad time to pass them on as buttons
        /// </summary>
        public static void Press(params Keys[] keys)
        {
            Hold(keys);
            // The keyboard pad needs several frames to turn held keys into pad buttons and to
            // release them.
            Frames(4);
            Release(keys);
            Frames(4);
        }
    }
}
