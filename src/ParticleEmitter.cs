/*
 * Spawns, ages and draws a pool of particles that share one sprite sheet. Construction loads the
 * sheet and creates the starting batch. Each Process call can follow a mounted object, advances
 * particle animations, lowers every particle's lifetime and runs its effects, removes expired
 * particles by descending index, then counts down a spawn timer and tops up the pool toward the
 * maximum. Draw combines each particle's own frame, position, tint, rotation and scale with the
 * emitter's values. New particles copy the template effects, so each one runs its own effect
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace MRPG
{
    public class ParticleEmitter : MRPGDrawableObject
    {
        /// <summary>
        /// When false, Process and Draw both skip all particle work.
        /// </summary>
        private bool Active { get; set; }
        bool Animated { get; set; }
        int StartingNumberOfParticles { get; set; }
        int MaxNumberOfParticles { get; set; }
        int ParticleBatchSizeMin { get; set; }
        int ParticleBatchSizeMax { get; set; }
        /// <summary>
        /// Number of Process calls between spawn batches. ParticleBatchCreationCount counts down
        /// from this value.
        /// </summary>
        int ParticleBatchCreationTime { get; set; }
        int ParticleBatchCreationCount { get; set; }
        /// <summary>
        /// Half-width and half-height of the rectangle around the emitter where new particles
        /// appear.
        /// </summary>
        Vector2 ParticleBatchCreationRange { get; set; }
        float ParticleBatchCreationRotation { get; set; }
        float ParticleBatchCreationRotationRange { get; set; }
        int ParticleLifeTime { get; set; }
        List<ImageEffect> ParticleEffects { get; set; }
        List<Particle> Particles { get; set; }
        /// <summary>
        /// Indices of expired particles collected during one Process pass and removed after the
        /// pass.
        /// </summary>
        List<int> ParticleToRemove { get; set; }
        ParticleToRemoveReverseSorting SortRemove { get; set; }
        /// <summary>
        /// When non-null, the emitter's position is recomputed from this object on every Process
        /// call, so the emitter follows it.
        /// </summary>
        public MRPGDrawableObject ObjectMount;
        public Vector2 MountOffset;
        //Animation
        private Animate ParticleAnimation { get; set; }

        public ParticleEmitter(
            Scene s, 
            string image,
            SVector2 framesOnSheet,
            int[][] animations,
            int fps,
            bool startOnCreation,
            Vector2 pos,
            int lay,
            Vector2 size,
            float rot,
            int life,
            int maxParticles,
            int startParticles,
            int particleBatchMin,
            int particleBatchMax,
            int particleBatchCreationTime,
            Vector2 particleBatchCreationRange,
            float particleRotation,
            float particleRotationRange,
            List<ImageEffect> particleEffects
            )
        {
            Owner = s;
            sprite = new SpriteSheet(Owner.LoadTexture(image), framesOnSheet);
            // This overload builds an Animate from the given frames and fps and turns Animated on.
            // The other overload leaves Animated off.
            ParticleAnimation = new Animate(animations, fps,  true);
            position = pos;
            rotation = rot;
            scale = size;
            layer = lay;
            color = Color.White;
            visibility = 1;
            visible = true;
            MaxNumberOfParticles = maxParticles;
            StartingNumberOfParticles = startParticles;
            ParticleBatchSizeMin = particleBatchMin;
            ParticleBatchSizeMax = particleBatchMax;
            ParticleBatchCreationTime = particleBatchCreationTime;
            // The counter starts at a full interval, so the first batch after the initial one
            // waits that many calls.
            ParticleBatchCreationCount = particleBatchCreationTime;
            ParticleBatchCreationRange = particleBatchCreationRange;
            ParticleBatchCreationRotation = particleRotation;
            ParticleBatchCreationRotationRange = particleRotationRange;
            ParticleLifeTime = life;
            ParticleEffects = particleEffects;
            Particles = new List<Particle>();
            ParticleToRemove = new List<int>();
            Animated = true;
            Active = true;
            ObjectMount = null;
            MountOffset = Vector2.Zero;
            SortRemove = new ParticleToRemoveReverseSorting();
            InitializeDraw();
            // Runs after InitializeDraw and after every field it reads is set, including
            // ParticleEffects and ParticleBatchCreationRange.
            CreateInitialParticles();
        }

        public ParticleEmitter(
            Scene s,
            string image,
            SVector2 framesOnSheet,
            Vector2 pos,
            int lay,
            Vector2 size,
            float rot,
            int life,
            int maxParticles,
            int startParticles,
            int particleBatchMin,
            int particleBatchMax,
            int particleBatchCreationTime,
            Vector2 particleBatchCreationRange,
            float particleRotation,
            float particleRotationRange,
            List<ImageEffect> particleEffects
            )
        {
            Owner = s;
            sprite = new SpriteSheet(Owner.LoadTexture(image), framesOnSheet);
            position = pos;
            rotation = rot;
            scale = size;
            layer = lay;
            color = Color.White;
            visibility = 1;
            visible = true;
            MaxNumberOfParticles = maxParticles;
            StartingNumberOfParticles = startParticles;
            ParticleBatchSizeMin = particleBatchMin;
            ParticleBatchSizeMax = particleBatchMax;
            ParticleBatchCreationTime = particleBatchCreationTime;
            ParticleBatchCreationCount = particleBatchCreationTime;
            ParticleBatchCreationRange = particleBatchCreationRange;
            ParticleBatchCreationRotation = particleRotation;
            ParticleBatchCreationRotationRange = particleRotationRange;
            ParticleLifeTime = life;
            ParticleEffects = particleEffects;
            Particles = new List<Particle>();
            ParticleToRemove = new List<int>();
            Animated = false;
            Active = true;
            ObjectMount = null;
            MountOffset = Vector2.Zero;
            SortRemove = new ParticleToRemoveReverseSorting();
            InitializeDraw();
            CreateInitialParticles();
        }

        void CreateInitialParticles()
        {
            // A starting count of zero or less creates nothing up front.
            if (StartingNumberOfParticles > 0)
            {
                CreateParticles(StartingNumberOfParticles);
            }
        }
        void CreateParticles(int numberToCreate)
        {
            for (int i = 0; i <= numberToCreate; i++)
            {
                Random rnd = new Random(int.Parse(Guid.NewGuid().ToString().Substring(0, 8), System.Globalization.NumberStyles.HexNumber));
                // Picks a random integer point around the emitter, with exclusive upper bounds.
                // Position (100, 50) with range (10, 5) gives X in 90..109 and Y in 45..54. The
                // local named position hides the field, hence this.position.
                Vector2 position = new Vector2(
                    rnd.Next((int)(-ParticleBatchCreationRange.X) + (int)(this.position.X), (int)ParticleBatchCreationRange.X + (int)(this.position.X)),
                    rnd.Next((int)(-ParticleBatchCreationRange.Y) + (int)(this.position.Y), (int)ParticleBatchCreationRange.Y + (int)(this.position.Y)));

                // Built with the emitter's scale, the configured lifetime and a white tint.
                Particle newParticle = new Particle(position, Vector2.Zero, scale, 0,1, ParticleLifeTime, 0, Color.White);
                foreach (ImageEffect effect in ParticleEffects)
                {
                    // Each template effect is rebuilt bound to the new particle, copying its type,
                    // flag and directive values. Effects therefore run per particle instead of
                    // sharing state.
                    newParticle.Effects.Add(new ImageEffect(newParticle,
                        effect.Type,
                        effect.Active,
                        effect.ActionDirectiveBool,
                        effect.ActionDirectiveInteger,
                        effect.ActionDirectiveFloat,effect.ActionDirectiveFloat_2,effect.ActionDirectiveFloat_3,effect.ActionDirectiveFloat_4,
                        effect.ActionDirectiveVector2,
                        effect.ActionDirectiveString,
                        effect.ActionDirectiveColor));
                }
                Particles.Add(newParticle);
            }
        }
        public override void Process()
        {
            //Mounted to an object
            if (ObjectMount != null)
            {
                position = ObjectMount.Position + ObjectMount.PositionAdjust + MountOffset;
            }

            if (Active)
            {
                //Animate
                if (Animated)
                {
                    foreach (Particle p in Particles)
                    {
                        if (p.Animation != null)
                        {
                            // The frame drawn for a particle comes from that particle's own
                            // Animation, not the emitter's.
                            p.Frame = p.Animation.AnimateSprite();
                        }
                    }
                }
                //Move Particles
                for (int i=0;i<Particles.Count;i++)
                {
                    // Lifetime drops by one per Process call. A particle created with life 3 runs
                    // its effects on two calls and is removed on the third.
                    Particles[i].LifeTimeRemaining--;
                    //If it's still alive, process it
                    if (Particles[i].LifeTimeRemaining > 0)
                    {
                        foreach (ImageEffect effect in Particles[i].Effects)
                        {
                            effect.Process();
                        }
                    }
                    else
                    {
                        // Removal waits until after the loop, because deleting inside this index
                        // loop would shift later particles.
                        ParticleToRemove.Add(i);
                    }
                }
                // Descending order keeps the indices valid. For expired [1, 3], removing 3 first
                // leaves index 1 pointing at the same particle.
                ParticleToRemove.Sort(SortRemove);
                foreach (int id in ParticleToRemove)
                {
                    Particles[id].Delete= true;
                    Particles.RemoveAt(id);
                }
                ParticleToRemove = new List<int>();

                ParticleBatchCreationCount--;
                // With an interval of 3 the counter goes 3, 2, 1, 0, and a batch fires on the
                // third call. Adding the interval back keeps the period even if the counter went
                // below zero.
                if (ParticleBatchCreationCount <= 0)
                {
                    ParticleBatchCreationCount += ParticleBatchCreationTime;
                    int howManyToCreate = 0;
                    if (Particles.Count < MaxNumberOfParticles)
                    {
                        // When fewer free slots remain than the batch maximum, exactly the free
                        // slots are filled. Max 20 with 18 alive and batch max 5 creates 2.
                        if (MaxNumberOfParticles - Particles.Count < ParticleBatchSizeMax)
                        {
                            howManyToCreate = MaxNumberOfParticles - Particles.Count;
                        }
                        else
                        {
                            Random rnd = new Random(int.Parse(Guid.NewGuid().ToString().Substring(0, 8), System.Globalization.NumberStyles.HexNumber));
                            // Next's upper bound is exclusive, so min 2 and max 5 draw from 1 to
                            // 5. Abs makes a negative draw, possible when the minimum is 0 or
                            // less, into a positive count.
                            howManyToCreate = Math.Abs(rnd.Next(ParticleBatchSizeMin - 1, ParticleBatchSizeMax + 1));
                        }
                    }
                    // Stays 0 when the pool is already at or above MaxNumberOfParticles.
                    if (howManyToCreate > 0)
                    {
                        CreateParticles(howManyToCreate);
                    }
                }
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Active && visible)
            {
                foreach (var particle in Particles)
	            {
                    // Per-particle values are combined with the emitter's: the tint is multiplied
                    // by both visibilities, rotations are added, and scales are multiplied
                    // component-wise.
                    sprite.Draw(spriteBatch,
                        particle.Frame,
                        particle.Position + particle.PositionAdjust,
                        particle.ParticleColor * particle.Visibility * visibility,
                        particle.Rotation + rotation,
                        particle.Scale * scale);
	            } 
            }
        }
        public override void PreRender()
        { }
    }
    /// <summary>
    /// Comparer that orders integers from largest to smallest, used to sort removal indices.
    /// </summary>
    public class ParticleToRemoveReverseSorting : IComparer<int>
    {
        public int Compare(int a, int b)
        {
            if (a > b)
            {
                return -1;
            }
            if (a < b)
            {
                return 1;
            }
            else { return 0; }
        }
    }
}
