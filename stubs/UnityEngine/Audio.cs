// Stand-in for the Unity engine's audio. There is no sound device: each PlayOneShot, Play and Stop
// writes one line to standard output with the clip's name and its volume times the listener's.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }

        public static AudioClip Create(string theName, int theSamples, int theChannels, int theFrequency, bool theStream)
        {
            return new AudioClip { name = theName, samples = theSamples, frequency = theFrequency };
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public int timeSamples;
        bool isPlaying;
        double itsPlayTime;

        public void PlayOneShot(AudioClip theClip, float theVolume)
        {
            Say("PlayOneShot", theClip, theVolume * volume);
        }

        public void Play()
        {
            isPlaying = true;
            itsPlayTime = 0;
            Say("Play", clip, volume);
        }

        public void Stop()
        {
            isPlaying = false;
            Say("Stop", clip, volume);
        }

        // The play position follows game time and wraps at the clip's length.
        internal void Advance(float theDeltaTime)
        {
            if (isPlaying && clip != null)
            {
                itsPlayTime += theDeltaTime;
                timeSamples = (int)(itsPlayTime * clip.frequency % clip.samples);
            }
        }

        static void Say(string theAction, AudioClip theClip, float theVolume)
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "sound {0} {1} {2:0.###}", theAction, theClip?.name, theVolume * AudioListener.volume));
        }
    }
}
