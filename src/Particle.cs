using MRPG.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;

#if WINDOWS || WINDOWS_PHONE
using Microsoft.Xna.Framework.Media;
#endif

namespace MRPG
{
    /// <summary>
    /// A particle used in the ParticleSystem
    /// </summary>
    public class Particle : MRPGDrawableObject
    {
        /// <summary>
        /// Particle Velocity
        /// </summary>
        public Vector2 Velocity;
       
        /// <summary>
        /// Particle Scale
        /// </summary>
        public Vector2 Scale;
        
        /// <summary>
        /// Total life of the particle in ticks
        /// </summary>
        public int LifeTimeRemaining;

        /// <summary>
        /// Particle frames
        /// </summary>
        public Animate Animation;

        /// <summary>
        /// Partcile current animation frame
        /// </summary>
        public int Frame;
       
        /// <summary>
        /// Partcile color
        /// </summary>
        public Color ParticleColor;

        /// <summary>
        /// Whether or not the particle should be deleted
        /// </summary>
        public bool Delete;

        /// <summary>
        /// Creates a new Particle
        /// </summary>
        /// <param name="position">Initial position</param>
        /// <param name="velocity">Particle velocity</param>
        /// <param name="scale">Particle scale</param>
        /// <param name="rotation">Particle rotation</param>
        /// <param name="visibility">Particle visibility</param>
        /// <param name="life">Particle life in ticks</param>
        /// <param name="animation">Animation to use for the particle</param>
        /// <param name="startingFrame">Initial frame to use</param>
        /// <param name="particleColor">Particle color</param>
        /// <param name="effect">ImageEffect to use for the particles</param>
        public Particle(Vector2 position, Vector2 velocity, Vector2 scale, float rotation, float visibility, int life, Animate animation, int startingFrame, Color particleColor, List<ImageEffect> effect)
        {
            Effects = new List<ImageEffect>();
            Position = position;
            Velocity = velocity;
            Scale = scale;
            Rotation = rotation;
            Visibility = visibility;
            LifeTimeRemaining = life;
            Animation = animation;
            if (Animation == null)
            {
                int[][] x = new int[1][] { new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 } };
                Animation = new Animate(x, 24, false);
            }
            Animation.Play();
            Frame = startingFrame;
            ParticleColor = particleColor;
            visible = true;
            if (effect != null)
            {
                this.Effects = effect;
            }
        }

        /// <summary>
        /// Creates a new Particle
        /// </summary>
        /// <param name="position">Initial position</param>
        /// <param name="velocity">Particle velocity</param>
        /// <param name="scale">Particle scale</param>
        /// <param name="rotation">Particle rotation</param>
        /// <param name="visibility">Particle visibility</param>
        /// <param name="life">Particle life in ticks</param>
        /// <param name="startingFrame">Initial frame to use</param>
        /// <param name="particleColor">Particle color</param>
        /// <param name="effect">ImageEffect to use for the particles</param>
        public Particle(Vector2 position, Vector2 velocity, Vector2 scale, float rotation, float visibility, int life, int startingFrame, Color particleColor, List<ImageEffect> effect)
            : this(position, velocity, scale, rotation ,visibility, life, null, startingFrame, particleColor, effect)
        {
        }

        /// <summary>
        /// Creates a new Particle
        /// </summary>
        /// <param name="position">Initial position</param>
        /// <param name="velocity">Particle velocity</param>
        /// <param name="scale">Particle scale</param>
        /// <param name="rotation">Particle rotation</param>
        /// <param name="visibility">Particle visibility</param>
        /// <param name="life">Particle life in ticks</param>
        /// <param name="animation">Animation to use for the particle</param>
        /// <param name="startingFrame">Initial frame to use</param>
        /// <param name="particleColor">Particle color</param>
        public Particle(Vector2 position, Vector2 velocity, Vector2 scale, float rotation, float visibility, int life, Animate animation, int startingFrame, Color particleColor)
            : this(position, velocity, scale, rotation, visibility, life, animation, startingFrame, particleColor, null)
        {
        }

        /// <summary>
        /// Creates a new Particle
        /// </summary>
        /// <param name="position">Initial position</param>
        /// <param name="velocity">Particle velocity</param>
        /// <param name="scale">Particle scale</param>
        /// <param name="rotation">Particle rotation</param>
        /// <param name="visibility">Particle visibility</param>
        /// <param name="life">Particle life in ticks</param>
        /// <param name="startingFrame">Initial frame to use</param>
        /// <param name="particleColor">Particle color</param>
        public Particle(Vector2 position, Vector2 velocity, Vector2 scale, float rotation, float visibility, int life, int startingFrame, Color particleColor)
            : this(position, velocity, scale, rotation, visibility, life, null, startingFrame, particleColor, null)
        {
        }

        /// <summary>
        /// Process for Particle objects
        /// </summary>
        public override void Process()
        {
            if (Delete == true)
            {
                Owner.objectsToRemove.Add(this);
            }
        }

        /// <summary>
        /// Draw for Particle objects
        /// </summary>
        /// <param name="spriteBatch"></param>
        public override void Draw(SpriteBatch spriteBatch)
        {
        }

        public override void PreRender()
        {
        }
    }
}
