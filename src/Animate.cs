using System;
using Microsoft.Xna.Framework;

namespace MRPG
{
    /// <summary>
    /// Animates using a 2 dimensional array of animations
    /// first dimension is animation type: for example Sideways, Down, Up
    /// second dimension is animation: first...last frame of the animation: some animations are more frames than others
    /// 
    /// Example: int[][] animationSet = {{0,1,2},{3,4,5},{6,7,8}};
    /// This would be 3 animations with 3 frames each.  
    /// 
    /// Everything is listed off the sprite sheet as its index from upper left going right and then down the spritesheet
    /// spriteSheetFrameNumber is the FramesOnSheet.Y*FramesOnSheet.X or FramesOnSheet.X*FramesOnSheet.Y if Y is horizontal, X is vertical.
    /// 
    /// A spritesheet would be an 3x3 for the above example, but it could also be anything up to and including 9x1.
    /// 
    /// If you didn't want to draw the identity tile on the generated spritesheet of 9x1, then your animation entry would look something like
    /// 
    /// int[]{} animationSet = {{1,2},{4,5},{7,8}}
    /// </summary>
    public class Animate
    {
        private int framesPerSecond;
        private int countTo;
        private int count;
        private int currentAnimation;
        private int currentFrame;
        private int[][] AnimationSets;
        private bool animationRunning;
        private bool pauseAtEndofAnimation;
        private float speed;

        public int CurrentAnimation
        {
            get { return currentAnimation; }
        }

        public bool PauseAtEndOfAnimation
        {
            set { pauseAtEndofAnimation = value; }
        }

        public int[][] AnimationSetsReference
        {
            // This returns the live array, so edits to it change what this instance plays.
            get { return AnimationSets; }
        }

        public Animate(int[][] anims, int fps, bool pauseAtEnd)
        {
            AnimationSets = anims;
            framesPerSecond = fps;
            // Clamped to at least 1 so the division below never divides by zero.
            if (framesPerSecond < 1) framesPerSecond = 1;
            speed = 1;
            // countTo is how many AnimateSprite calls pass before the frame steps. For example, 12
            // fps at speed 1 gives 100 / 12 = 8 calls. Integer division means above 100 fps
            // countTo is 0, and the frame then steps on every call.
            countTo = 100 / (int)(framesPerSecond * speed);
            count = 0;
            pauseAtEndofAnimation = pauseAtEnd;

        }
        /// <summary>
        /// Returns an index in an X by Y spritesheet to use for animation purposes
        /// </summary>
        /// <returns>Integer to represent the frame to display on the sprite, not the 2-dimensional frame</returns>
        public int AnimateSprite()
        {
            if (animationRunning)
            {
                count++;
                // The frame only advances once enough calls have been counted. It wraps from the
                // last frame back to 0.
                if (count >= countTo)
                {
                    count = 0;
                    if (AnimationSets[currentAnimation].Length - 1 > currentFrame)
                    {
                        currentFrame++;
                    }
                    else
                    {
                        currentFrame = 0;
                    }
                }
                // This check runs after the step, so the last frame is still returned on the call
                // that stops playback. After Play() without a reset on the last frame, playback
                // stops again on the next call unless that call wraps.
                if (pauseAtEndofAnimation)
                {
                    if (IsLastFrame())
                    {
                        animationRunning = false;
                    }
                }
            }
            // Returns a sprite sheet index, not a frame number, and returns it even while paused.
            return AnimationSets[currentAnimation][currentFrame];
        }

        /// <summary>
        /// Play keeps from where it was last playing, playhead not reset
        /// </summary>
        public void Play()
        {
            animationRunning = true;
        }
        /// <summary>
        /// Play with postiin parameters:  
        /// </summary>
        /// <param name="animation">The animation index off the one row animation</param>
        /// <param name="reset">bool to reset or not</param>
        public void Play(int animation, bool reset)
        {
            currentAnimation = animation;
            if (reset)
                currentFrame = 0;
            animationRunning = true;
        }

        public void PlayRandomStart(int animation) 
        {
            currentAnimation = animation;
            // Starts somewhere inside the chosen set, so many sprites using the same animation do
            // not move in step.
            currentFrame = MMath.RandomInt(0, AnimationSets[currentAnimation].Length - 1);
            animationRunning = true;
        }
        /// <summary>
        /// Pause animation and head
        /// </summary>
        public void Pause()
        {
            animationRunning = false;
        }
        /// <summary>
        /// Stop the animation but head gets reset to 0
        /// </summary>
        public void Stop()
        {
            animationRunning = false;
            currentFrame = 0;
        }
        /// <summary>
        /// Attempts to create an accurate FPS rather than the user implementation of the fps which I have tampered with
        /// </summary>
        /// <param name="fps"></param>
        public void ChangeAnimationFramesPerSecond(int fps)
        {
            framesPerSecond = fps;
            if (framesPerSecond < 1) framesPerSecond = 1;
            // Unlike the constructor, this casts after dividing, so a fractional fps * speed still
            // counts. For example, 100 / 7.5 = 13.
            countTo = (int)(100 / (framesPerSecond * speed));
        }
        /// <summary>
        /// Slows down or speeds up the animation, fps is FPS to slow down or speed up
        /// </summary>
        /// <param name="spd"> the speed to slow down or speed up the sprite to</param>
        public void ChangeAnimationSpeed(float spd)
        {
            speed = spd;
            countTo = (int)(100 / (framesPerSecond * speed));
        }
        /// <summary>
        /// Allows for speeding up, slowing down of the sprite and changing the FPS to be more accurate
        /// </summary>
        /// <param name="fps">FPS to slow down or speed up to</param>
        /// <param name="spd">Speed to decrease or increase by</param>
        public void ChangeAnimationFramesPerSecondSpeed(int fps, float spd)
        {
            framesPerSecond = fps;
            if (framesPerSecond < 1) framesPerSecond = 1;
            speed = spd;
            countTo = (int)(100 / (framesPerSecond * speed));
        }
        /// <summary>
        /// Change animation
        /// </summary>
        /// <param name="animation">Animation index off 2 dimensional array of animations</param>
        /// <param name="resetAnimation">Reset head of animation</param>
        public void ChangeAnimation(int animation, bool resetAnimation)
        {
            currentAnimation = animation;
            // Without a reset, currentFrame is kept. It must still be a valid index in the new
            // set, or AnimateSprite throws.
            if (resetAnimation)
                currentFrame = 0;
        }

        /// <summary>
        /// Change what frame on the spritesheet to display
        /// </summary>
        /// <param name="frame">Frame to change to</param>
        public void ChangeCurrentFrame(int frame)
        {
            currentFrame = frame;
        }

        public bool IsLastFrame()
        {
            // Compares against the last index of the current set.
            return (AnimationSets[currentAnimation].Length - 1).Equals(currentFrame);
        }

        public bool IsPaused()
        {
            return !animationRunning;
        }
    }
}
