using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace MRPG
{
    /// <summary>The class that manages all of our audio objects.</summary>
    static public class AudioManager
    {
        /// <summary>The AudioEngine that is initialized in the GameManager.InitializeRPG method.</summary>
        static public AudioEngine Engine;

        /// <summary>The SoundEffect (.xwb) WaveBank that is initialized in the GameManager.InitializeRPG method.</summary>
        static public WaveBank SoundEffectWaveBank;

        /// <summary>The SoundEffect (.xsb) SoundBank that is initialized in the GameManager.InitializeRPG method.</summary>
        static public SoundBank SoundEffectSoundBank;

        /// <summary>The AudioMusic (.xwb) WaveBank that is initialized in the GameManager.InitializeRPG method.</summary>
        static public WaveBank MusicWaveBank;

        /// <summary>The AudioMusic (.xsb) SoundBank that is initialized in the GameManager.InitializeRPG method.</summary>
        static public SoundBank MusicSoundBank;

        /// <summary>A list of the various soundeffects that are currently playing on the system.</summary>
        static public List<AudioSoundEffect> AudioSoundEffectList = new List<AudioSoundEffect>();

        /// <summary>A list of the various music that are currently playing on the system.</summary>
        static public List<AudioMusic> AudioMusicList = new List<AudioMusic>();

        /// <summary>An int that defines the user's volume constant for sound effects.</summary>
        static public int UserSoundEffectVolume = 80;

        /// <summary>An int that defines the user's volume constant for music.</summary>
        static public int UserMusicVolume = 80;

        /// <summary>A float that defines the global volume constant for sound effects.</summary>
        static public float GlobalSoundEffectVolume = 1.0f;

        /// <summary>A float that defines the global volume constant for music.</summary>
        static public float GlobalMusicVolume = 1.0f;

        /// <summary>A function that initializes the audio engine.</summary>
        /// <param name="engine">The .xgs settings file.</param>
        /// <param name="seWBank">The SoundEffect .xwb file.</param>
        /// <param name="seSBank">The SoundEffect .xsb file.</param>
        /// <param name="mWBank">The AudioMusic .xwb file.</param>
        /// <param name="mSBank">The AudioMusic .xsb file.</param>
        static public void InitializeAudioEngine(string engine, string seWBank, string seSBank, string mWBank, string mSBank)
        {
            // The engine is created first because every bank constructor takes it.
            Engine = new AudioEngine(engine);
            SoundEffectWaveBank = new WaveBank(Engine, seWBank);
            SoundEffectSoundBank = new SoundBank(Engine, seSBank);
            MusicWaveBank = new WaveBank(Engine, mWBank);
            MusicSoundBank = new SoundBank(Engine, mSBank);
        }

        /// <summary>The method to process the various AudioSoundEffect and AudioMusic objects currently in play.</summary>
        static public void Process()
        {
            // Remove all sounds that are marked for deletion
            List<AudioSoundEffect> tempAudioSoundEffectList = new List<AudioSoundEffect>();

            // Deleted entries are gathered first and removed in a second pass, since removing from
            // AudioSoundEffectList inside a foreach over it would throw.
            for (int i = 0; i < AudioSoundEffectList.Count; i++)
            {
                if (AudioSoundEffectList[i].Delete)
                {
                    tempAudioSoundEffectList.Add(AudioSoundEffectList[i]);
                }
            }

            foreach (AudioSoundEffect a in tempAudioSoundEffectList)
            {
                for (int i = 0; i < AudioSoundEffectList.Count; i++)
                {
                    if (a == AudioSoundEffectList[i])
                    {
                        AudioSoundEffectList.RemoveAt(i);
                    }
                }
            }

            // Process SoundEffect objects
            foreach (AudioSoundEffect a in AudioSoundEffectList)
            {
                // Process can set Delete and dispose the cue, but that entry stays in the list
                // until the next call removes it.
                a.Process();
            }

            // Update Engine Sound Effect Volume Variables
            AudioCategory tempSoundEffect = Engine.GetCategory("SoundEffect");
            // Final volume is the user percent times the global factor. For example, user 80 and
            // global 1.0 give 0.8, and user 80 with global 0.5 gives 0.4. The category names must
            // match those defined in the .xgs settings file.
            tempSoundEffect.SetVolume((AudioManager.UserSoundEffectVolume * 0.01f) * AudioManager.GlobalSoundEffectVolume);

            // Music is scaled the same way through its own category.
            AudioCategory tempMusic = Engine.GetCategory("Music");
            tempMusic.SetVolume((AudioManager.UserMusicVolume * 0.01f) * AudioManager.GlobalMusicVolume);

            // Update Audio Engine
            Engine.Update();
        }

        /// <summary>Plays a new sound effect.</summary>
        /// <param name="audioReference">The Name of the reference to the Audio file.</param>
        static public void PlaySoundEffect(string audioReference)
        {
            // Name and cue reference are the same string, so every name lookup below matches on
            // the cue name. Several effects can share a name.
            AudioSoundEffect audioSoundEffect = new AudioSoundEffect(audioReference, audioReference);

            // The 2D constructor already starts the cue, so Play only acts if the cue has stopped
            // or is paused.
            audioSoundEffect.Play();

            // The effect is tracked until its cue stops and Process removes it.
            AudioSoundEffectList.Add(audioSoundEffect);
        }

        /// <summary>Returns if the sound effect exists or not.</summary>
        /// <param name="audioReference">The Name of the reference to the Sound Effect file.</param>
        static public bool SoundEffectExists(string audioReference)
        {
            // This is true for any entry with the name, including one already marked Delete that
            // has not yet been removed.
            bool output = false;

            foreach (AudioSoundEffect a in AudioSoundEffectList)
            {
                if (a.Name == audioReference)
                {
                    output = true;
                }
            }

            return output;
        }

        /// <summary>Pauses a looping sound.</summary>
        /// <param name="audioReference">The Name of the reference to the Sound Effect file.</param>
        static public void PauseSoundEffect(string audioReference)
        {
            // Every entry with a matching name is paused, not just the first.
            foreach (AudioSoundEffect a in AudioSoundEffectList)
            {
                if (a.Name == audioReference)
                {
                    a.Pause();
                }
            }
        }

        /// <summary>Replays a looping sound (assuming paused).</summary>
        /// <param name="audioReference">The Name of the reference to the Sound Effect file.</param>
        static public void ResumeSoundEffect(string audioReference)
        {
            // Every entry with a matching name has Play called on it, which resumes a paused cue.
            foreach (AudioSoundEffect a in AudioSoundEffectList)
            {
                if (a.Name == audioReference)
                {
                    a.Play();
                }
            }
        }

        /// <summary>
        /// A function that finds a specific sound effect in the audiosoundeffect list by string.
        /// </summary>
        /// <param name="audioReference">The name of the sound effect to search for.</param>
        /// <returns>Returns the audiosoundeffect or a null object.</returns>
        static public AudioSoundEffect FindAudio(string audioReference)
        {
            // The loop does not stop at the first match, so with duplicate names the last entry in
            // list order is returned. It returns null when nothing matches.
            AudioSoundEffect found = null;
            foreach (AudioSoundEffect a in AudioSoundEffectList)
            {
                if (a.Name == audioReference)
                {
                    found = a;
                }
            }
            return found;
        }

        ////////////////////////////
        ///////// Music  ///////////
        ////////////////////////////

        /// <summary>
        /// Replays a looping music track (assuming paused).
        /// </summary>
        /// <param name="audioReference">The Name of the reference to the Audio file.</param>
        static public void PlayMusic(string audioReference)
        {
            // A new track is created only when no entry has this name. Otherwise every matching
            // entry gets Play, so one name never adds a second entry here.
            bool found = false;
            foreach (AudioMusic a in AudioMusicList)
            {
                if (a.Name == audioReference)
                {
                    found = true;
                    a.Play();
                }
            }
            if (!found)
            {
                AudioMusic audioMusic = new AudioMusic(audioReference, audioReference);
                audioMusic.Play();
                AudioMusicList.Add(audioMusic);
            }
        }

        /// <summary>Pauses a looping music track.</summary>
        /// <param name="audioReference">The Name of the reference to the Audio file.</param>
        static public void PauseMusic(string audioReference)
        {
            foreach (AudioMusic a in AudioMusicList)
            {
                if (a.Name == audioReference)
                {
                    a.Pause();
                }
            }
        }

        /// <summary>Stops all current music.</summary>
        static public void StopAllMusic()
        {
            // This only sets Delete on each track. The entries are not removed from AudioMusicList
            // here.
            foreach (AudioMusic m in AudioMusicList)
            {
                m.Delete = true;
            }
        }

        /// <summary>Sets the user volume for SoundEffects.</summary>
        /// <param name="percent">The int percent to set the current sound effects to (as an integer from 0 to 100).</param>
        static public void SetUserSoundEffectVolume(int percent)
        {
            // This clamps to 0..100. For example, 150 becomes 100 and -5 becomes 0.
            UserSoundEffectVolume = Math.Min(100, percent);
            UserSoundEffectVolume = Math.Max(UserSoundEffectVolume, 0);
        }

        /// <summary>Sets the user volume for AudioMusic.</summary>
        /// <param name="percent">The int percent to set the current music to (as an integer from 0 to 100).</param>
        static public void SetUserMusicVolume(int percent)
        {
            UserMusicVolume = Math.Min(100, percent);
            UserMusicVolume = Math.Max(UserMusicVolume, 0);
        }

        /// <summary>Sets the global volume for all SoundEffects.</summary>
        /// <param name="percent">The int percent to set the current sound effects to (as an integer from 0 to 100).</param>
        static public void SetGlobalSoundEffectVolume(int percent)
        {
            // This setter does not clamp. 50 gives 0.5 and 150 gives 1.5, which Process multiplies
            // into the category volume.
            GlobalSoundEffectVolume = percent * 0.01f;
        }

        /// <summary>Sets the global volume for all AudioMusic.</summary>
        /// <param name="percent">The int percent to set the current music to (as an integer from 0 to 100).</param>
        static public void SetGlobalMusicVolume(int percent)
        {
            GlobalMusicVolume = percent * 0.01f;
        }
    }
}
