using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace MRPG
{
    /// <summary>An object that holds the emitters and listeners for the SoundEffect and any specific management of them.</summary>
    public class AudioSoundEffect
    {
        /// <summary>The name of the audio object.</summary>
        public string Name;

        /// <summary>The emitter object for 3D SoundEffects</summary>
        AudioEmitter emitter = new AudioEmitter();

        /// <summary>The listener object for 3D SoundEffects.</summary>
        AudioListener listener = new AudioListener();

        /// <summary>The cue pointing to the audio object.</summary>
        Cue cue;

        /// <summary>The bool to say whether the audio is 3D or not.</summary>
        bool Is3D;

        /// <summary>The bool to say whether the object can be removed or not.</summary>
        public bool Delete;

        /// <summary>
        /// A reference to the MRPGDrawableObject that will determine where the emitter will be, used in 3D SoundEffects.
        /// </summary>
        MRPGDrawableObject MRPGEmitter;

        /// <summary>
        /// A reference to the MRPGDrawableObject that will determine where the listener will be, used in 3D SoundEffects.
        /// </summary>
        MRPGDrawableObject MRPGListener;

        /// <summary>Constructor for a 2D SoundEffect Object.</summary>
        /// <param name="name">The Name to be given to the object.</param>
        /// <param name="audioReference">The Name of the reference to the Audio file.</param>
        public AudioSoundEffect(string name, string audioReference)
        {
            Name = name;

            // Get the Sound Cue from the Sound Bank.
            cue = AudioManager.SoundEffectSoundBank.GetCue(audioReference);

            // A 2D effect never calls Apply3D, and the listener and emitter stay unused.
            Is3D = false;

            Delete = false;

            // The cue starts playing as soon as the object is built, even before the caller's
            // Play.
            cue.Play();
        }

        /// <summary>Constructor for a 3D SoundEffect Object.</summary>
        /// <param name="name">The Name to be given to the object.</param>
        /// <param name="audioReference">The Name of the reference to the Audio file.</param>
        /// <param name="mrpgEmitter">An MRPGDrawableObject to refer to as the emitter.</param>
        /// <param name="mrpgListener">An MRPGDrawableObject to refer to as the listener.</param>
        public AudioSoundEffect(string name, string audioReference, MRPGDrawableObject mrpgEmitter, MRPGDrawableObject mrpgListener)
        {
            Name = name;

            // Get the Sound Cue from the Sound Bank.
            cue = AudioManager.SoundEffectSoundBank.GetCue(audioReference);

            // The 3D constructor does not start the cue. Play must be called, which applies 3D
            // before the first play.
            Is3D = true;

            MRPGEmitter = mrpgEmitter;

            MRPGListener = mrpgListener;
        }

        /// <summary>
        /// Starts the sound effect.
        /// </summary>
        public void Play()
        {
            // Play on a cue that is already playing does nothing, so repeated calls are harmless.
            if (!cue.IsPlaying)
            {
                // A 3D cue is positioned only if Apply3D comes before its first Play
                if (Is3D)
                    cue.Apply3D(listener, emitter);
                cue.Play();
            }

            // A paused cue is resumed from where it stopped instead of being started again.
            if (cue.IsPaused)
            {
                cue.Resume();
            }
        }

        /// <summary>
        /// Pauses the sound effect.
        /// </summary>
        public void Pause()
        {
            // The guard keeps repeated Pause calls from re-pausing a cue that is already paused.
            if (!cue.IsPaused)
            {
                cue.Pause();
            }
        }

        /// <summary>
        /// Returns whether the sound effect is currently playing or not.
        /// </summary>
        public bool Playing
        {
            get
            {
                return cue.IsPlaying;
            }
        }

        /// <summary>
        /// Returns whether the sound effect is currently paused or not.
        /// </summary>
        public bool Paused
        {
            get
            {
                return cue.IsPaused;
            }
        }

        /// <summary>The Process method to handle the current state of the Object.</summary>
        public void Process()
        {
            // Positions are refreshed every frame from the two objects while the cue plays. Only X
            // and Y are used, and Z is fixed at 0.
            if (cue.IsPlaying && Is3D)
            {
                // Any exception here, such as from a null MRPGEmitter or MRPGListener, is
                // swallowed. The cue then keeps its last 3D settings.
                try
                {
                    listener.Position = new Vector3(MRPGListener.Position.X, MRPGListener.Position.Y, 0);
                    emitter.Position = new Vector3(MRPGEmitter.Position.X, MRPGEmitter.Position.Y, 0);
                    cue.Apply3D(listener, emitter);
                }
                catch
                {

                }
            }

            // Once the cue stops, it is disposed and flagged. After this the cue must not be used,
            // and AudioManager drops the object on its next Process.
            if (cue.IsStopped)
            {
                Delete = true;
                cue.Dispose();
            }
        }
    }
}
