using UnityEngine;
using System.Collections.Generic;
using System;

namespace Assets.Logic.InSceneSingletons
{
    /// <summary>
    /// Plays sounds on two round-robin pools of AudioSources and one music source, all added to
    /// this object.
    /// </summary>
    public class AudioPlayer : MonoBehaviour
    {
        /// <summary>
        /// Four low and five high priority sources; raising these adds that many AudioSource
        /// components in Init.
        /// </summary>
        private const int NUM_LP_AUDIO_SOURCES = 4;
        private const int NUM_HP_AUDIO_SOURCES = 5;

        public static AudioPlayer singleInstance = null;
        public List<AudioClip> SoundsList;

        private AudioSource[] oLowPrioritySoundPlayers;
        private AudioSource[] oHighPrioritySoundPlayers;
        private AudioSource oMusicPlayer;
        private int LastLowPriorityAudioSourceUsed = 0;
        private int LastHighPriorityAudioSourceUsed = 0;

        void Start()
        {
            // Start, not Awake, sets the instance, so other scripts calling it in their own Awake
            // find it null.
            singleInstance = this;
            singleInstance.Init();
            // Keeps the audio object, and so the music, alive across scene loads.
            DontDestroyOnLoad(this);
        }

        public void PlayMusic(SoundType eSound, float delay, float volume, bool loop)
        {
            if (oMusicPlayer.isPlaying == true)
            {
                StopMusic();
            }
            // The SoundType value is used as an index into SoundsList, so the list order must
            // match the enum.
            oMusicPlayer.clip = SoundsList[Convert.ToInt32(eSound)];
            oMusicPlayer.volume = volume;
            oMusicPlayer.loop = loop;
            // Delays under 0.2 seconds are dropped and the music starts at once.
            if (delay < 0.2f)
            {
                oMusicPlayer.Play();
            }
            else
            {
                oMusicPlayer.PlayDelayed(delay);
            }    
        }

        public void StopMusic()
        {
            // Loop is cleared and the clip removed so a later Play on this source cannot restart
            // the old track.
            oMusicPlayer.loop = false;
            oMusicPlayer.Stop();
            oMusicPlayer.clip = null;
        }

        /// <summary>
        /// Takes the next source in turn whether or not it is still playing, cutting off the oldest
        /// sound when all four are busy.
        /// </summary>
        public void PlayLowPrioritySound(SoundType eSound, float pitch = 1.0f)
        {
            oLowPrioritySoundPlayers[LastLowPriorityAudioSourceUsed].clip = SoundsList[Convert.ToInt32(eSound)];
            oLowPrioritySoundPlayers[LastLowPriorityAudioSourceUsed].pitch = pitch;
            oLowPrioritySoundPlayers[LastLowPriorityAudioSourceUsed].Play();
            LastLowPriorityAudioSourceUsed++;
            if (LastLowPriorityAudioSourceUsed >= NUM_LP_AUDIO_SOURCES)
            {
                LastLowPriorityAudioSourceUsed = 0;
            }
        }

        /// <summary>
        /// Like the low priority pool: takes the next high priority source even if busy, and keeps
        /// the previous pitch of that source.
        /// </summary>
        public void PlayHighPrioritySoundLight(SoundType eSound)
        {
            oHighPrioritySoundPlayers[LastHighPriorityAudioSourceUsed].clip = SoundsList[Convert.ToInt32(eSound)];
            oHighPrioritySoundPlayers[LastHighPriorityAudioSourceUsed].Play();
            LastHighPriorityAudioSourceUsed++;
            if (LastHighPriorityAudioSourceUsed >= NUM_HP_AUDIO_SOURCES)
            {
                LastHighPriorityAudioSourceUsed = 0;
            }
        }

        /// <summary>
        /// Prefers the next source in turn; if busy, uses the first idle one; if none is idle,
        /// falls back to the low priority pool, where delay is ignored.
        /// </summary>
        public void PlayHighPrioritySound(SoundType eSound, float delay = 0.0f, float pitch = 1.0f)
        {
            int iSpareSource = -1;
            if (oHighPrioritySoundPlayers[LastHighPriorityAudioSourceUsed].isPlaying == false)
            {
                oHighPrioritySoundPlayers[LastHighPriorityAudioSourceUsed].clip = SoundsList[Convert.ToInt32(eSound)];
                oHighPrioritySoundPlayers[LastHighPriorityAudioSourceUsed].pitch = pitch;
                // Delays under 0.1 seconds play at once.
                if (delay < 0.1f)
                {
                    oHighPrioritySoundPlayers[LastHighPriorityAudioSourceUsed].Play();
                }
                else
                {
                    oHighPrioritySoundPlayers[LastHighPriorityAudioSourceUsed].PlayDelayed(delay);
                }
                
                LastHighPriorityAudioSourceUsed++;
                if (LastHighPriorityAudioSourceUsed >= NUM_HP_AUDIO_SOURCES)
                {
                    LastHighPriorityAudioSourceUsed = 0;
                }
            }
            else
            {
                for (int i = 0; i < NUM_HP_AUDIO_SOURCES; i++)
                {
                    if (oHighPrioritySoundPlayers[i].isPlaying == false)
                    {
                        iSpareSource = i;
                        break;
                    }
                }
                if (iSpareSource >= 0)
                {
                    // The index moves to the idle source found, so rotation continues from after
                    // it.
                    LastHighPriorityAudioSourceUsed = iSpareSource;
                    oHighPrioritySoundPlayers[LastHighPriorityAudioSourceUsed].clip = SoundsList[Convert.ToInt32(eSound)];
                    oHighPrioritySoundPlayers[LastHighPriorityAudioSourceUsed].pitch = pitch;
                    if (delay < 0.1f)
                    {
                        oHighPrioritySoundPlayers[LastHighPriorityAudioSourceUsed].Play();
                    }
                    else
                    {
                        oHighPrioritySoundPlayers[LastHighPriorityAudioSourceUsed].PlayDelayed(delay);
                    }
                    LastHighPriorityAudioSourceUsed++;
                    if (LastHighPriorityAudioSourceUsed >= NUM_HP_AUDIO_SOURCES)
                    {
                        LastHighPriorityAudioSourceUsed = 0;
                    }
                }
                else
                {
                    PlayLowPrioritySound(eSound, pitch);
                }
            }
        }

        public void PlaySound(SoundType eSound, bool bHighPriority, float delay)
        {
            if (bHighPriority == true)
            {
                // Plays at normal pitch.
                PlayHighPrioritySound(eSound, delay, 1.0f);
            }
            else
            {
                PlayLowPrioritySound(eSound, 1.0f);
            }
        }

        public void PlaySound(SoundType eSound, bool bHighPriority, float delay, float pitch)
        {
            if (bHighPriority == true)
            {
                PlayHighPrioritySound(eSound, delay, pitch);
            }
            else
            {
                PlayLowPrioritySound(eSound, pitch);
            }
        }

        /// <summary>
        /// Sources are created in code, so their count follows the constants and not the scene.
        /// </summary>
        private void Init()
        {
            try
            {
                oLowPrioritySoundPlayers = new AudioSource[NUM_LP_AUDIO_SOURCES];
                oHighPrioritySoundPlayers = new AudioSource[NUM_HP_AUDIO_SOURCES];
            }
            catch (Exception Ex)
            {
                Debug.LogWarning("AudioPlayer.Init() Failed to initialize arrays! " + Ex.Message);
            }
            

            for (int i = 0; i < NUM_LP_AUDIO_SOURCES; i++)
            {
                oLowPrioritySoundPlayers[i] = gameObject.AddComponent<AudioSource>();
                if (oLowPrioritySoundPlayers[i] != null)
                {
                    // 255 is the lowest priority Unity gives an AudioSource, and both pools use
                    // it, so the pool name does not change how Unity culls them.
                    oLowPrioritySoundPlayers[i].priority = 255;
                }
                else
                {
                    Debug.LogWarning("oLowPrioritySoundPlayers[" + i + "] == null");
                }
            }

            for (int i = 0; i < NUM_HP_AUDIO_SOURCES; i++)
            {
                oHighPrioritySoundPlayers[i] = gameObject.AddComponent<AudioSource>();
                if (oHighPrioritySoundPlayers[i] != null)
                {
                    oHighPrioritySoundPlayers[i].priority = 255;
                }
                else
                {
                    Debug.LogWarning("oHighPrioritySoundPlayers[" + i + "] == null");
                }
            }
            //Music player
            oMusicPlayer = gameObject.AddComponent<AudioSource>();
        }
    }
}
