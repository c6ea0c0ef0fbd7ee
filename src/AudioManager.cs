/*
 * Plays the wolf's sound effects through a static instance that other scripts call by method.
 * Attack and howl share one AudioSource, death plays as a one-shot, and footsteps come from the
 * FootAudio list on a timer. Update switches the footstep interval between walking and running by
 * reading PlayerMove's IsRun each frame.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Player
{
    public class AudioManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so if several AudioManagers exist, the last one to wake is the one callers
        /// reach.
        /// </summary>
        public static AudioManager instance;
        /// <summary>
        /// Clips are picked by position: 0 is attack, 1 is howl and 2 is death, so the list needs
        /// at least three entries.
        /// </summary>
        public List<AudioClip> Audios = new List<AudioClip>();

        public FootAudio footAudio;
        float NextTime;
        [Header("AudioSourse")]
       public AudioSource WolfDieAudioSource;
        public AudioSource WolfNotWalkSourse;
        public AudioSource WolfAnotherAudioSource;
       public AudioSource WolfAndEatAudioSource;
        private void Awake()
        {
            instance = this;
        }
        void Start()
        {
            WolfDieAudioSource = WolfDieAudioSource.GetComponent<AudioSource>();
            WolfNotWalkSourse = WolfNotWalkSourse.GetComponent<AudioSource>();
            WolfAnotherAudioSource = WolfAnotherAudioSource.GetComponent<AudioSource>();
        }
        public void WolfAttack()
        {
            WolfAnotherAudioSource.clip = Audios[0];
            WolfAnotherAudioSource.Play();
        }
        public void WolfHowl()
        {
            WolfAnotherAudioSource.clip = Audios[1];
            WolfAnotherAudioSource.Play();
        }
        public void WolfDie()
        {
            // PlayOneShot at 0.2 volume leaves the source's own clip alone and lets the death
            // sound overlap whatever is already playing on it.
            WolfDieAudioSource.PlayOneShot(Audios[2], 0.2f);
    
        }
        public void BearHowl()
        {

        }
        public void WolfWalk()
        {
            // The timer only advances while WolfWalk is called each frame; with DelayTime 0.5 at
            // 60 fps, a step plays about every 30 frames.
            NextTime += Time.deltaTime;
            int index = Random.Range(0, footAudio.foot.Count);
            if (NextTime >= footAudio.DelayTime)
            {
                WolfNotWalkSourse.clip = footAudio.foot[index];
                WolfNotWalkSourse.Play();
                NextTime = 0;
            }

        }
        public void WolfNotWalk()
        {
            // Only the clip is cleared and NextTime keeps its value, so the first step after
            // moving again can come sooner than a full DelayTime.
            WolfNotWalkSourse.clip = null;
        }
        void Update()
        {
            // Runs every frame and overwrites any inspector DelayTime: 0.18 s between steps while
            // running, 0.5 s otherwise.
            if (PlayerMove.instance.IsRun)
            {
                footAudio.DelayTime = 0.18f;
                return;
            }
            footAudio.DelayTime = 0.5f;
        }
    }
    [System.Serializable]
    public class FootAudio
    {
        public float DelayTime;
        public List<AudioClip> foot = new List<AudioClip>();
    }
}
