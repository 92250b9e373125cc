using Microsoft.Xna.Framework.Audio;

namespace MRPG
{
    /// <summary>An object that holds the emitters and listeners for the AudioMusic and any specific management of them.</summary>
    public class AudioMusic
    {
        /// <summary>The name of the audio object.</summary>
        public string Name;

        /// <summary>The emitter object for 3D SoundEffects</summary>
        AudioEmitter emitter = new AudioEmitter();

        /// <summary>The listener object for 3D SoundEffects.</summary>
        AudioListener listener = new AudioListener();

        /// <summary>The cue pointing to the audio object.</summary>
        Cue cue;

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

        /// <summary>Constructor for a music Object.</summary>
        /// <param name="name">The Name to be given to the object.</param>
        /// <param name="audioReference">The Name of the reference to the Audio file.</param>
        public AudioMusic(string name, string audioReference)
        {
            // The cue is looked up from the music sound bank, so audioReference must name a cue in
            // that bank.
            Name = name;

            // Get the Sound Cue from the Sound Bank.
            cue = AudioManager.MusicSoundBank.GetCue(audioReference);

            Delete = false;

            // The music starts as soon as the object is built. Play is only needed after a Pause
            // or when the cue has stopped.
            cue.Play();
        }

        /// <summary>
        /// Starts the music.
        /// </summary>
        public void Play()
        {
            if (!cue.IsPlaying)
            {
                cue.Play();
            }

            // A cue left paused by Pause is resumed from where it stopped rather than restarted.
            if (cue.IsPaused)
            {
                cue.Resume();
            }
        }

        /// <summary>
        /// Pauses the music.
        /// </summary>
        public void Pause()
        {
            // Pause only acts on a cue that is running and not already paused, so repeated calls
            // do nothing.
            if (cue.IsPlaying && !cue.IsPaused)
            {
                cue.Pause();
            }
        }
    }
}
