/*
 * Queues deferred sound requests in playDefferedSFX. Each add method takes a slot from
 * getNextAvailableSound, overwrites its name, type, float value and trackable flag, and clears
 * hasBeenPLayed. Entries already flagged hasBeenPLayed are reused before the list grows.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GenericActionGameDisplay
{
    public class SoundEffectsManager
    {
        public class soundData
        {
            public enum soundEffectType { SFX, Music, Voice};
            String mySoundName;
            public String soundName
            {
                get { return mySoundName; }
                set { mySoundName = value; }
            }
            public bool isTrackAble = false;
            public soundEffectType soundType = soundEffectType.SFX;
            public float variableFloat = 0;
            public bool hasBeenPLayed = false;
        }

        public List<soundData> playDefferedSFX = new List<soundData>();

        /// <summary>
        /// Holds the entry filled by the latest add call; its initial instance is never put in the
        /// list.
        /// </summary>
        soundData s = new soundData();

        public void addSFX(String soundName, soundData.soundEffectType type, bool isTrackAble)
        {
            s = getNextAvailableSound();
            s.soundName = soundName;
            s.soundType = type;
            s.variableFloat = 0;
            s.isTrackAble = isTrackAble;
            s.hasBeenPLayed = false;
        }

        /// <summary>
        /// Training voices are always queued as Voice and trackable, with variableFloat 0.
        /// </summary>
        public void addTrainingVoice(String soundName)
        {
            s = getNextAvailableSound();
            s.soundName = soundName;
            s.soundType = soundData.soundEffectType.Voice;
            s.variableFloat = 0;
            s.isTrackAble = true;
            s.hasBeenPLayed = false;
        }

        public void addSFXFloat(String soundName, float volume, bool isTrackAble)
        {
            s = getNextAvailableSound();
            s.soundName = soundName;
            s.soundType = soundData.soundEffectType.SFX;
            // Only this method stores a nonzero variableFloat; the other add methods reset it to
            // 0.
            s.variableFloat = volume;
            s.isTrackAble = isTrackAble;
            s.hasBeenPLayed = false;
        }

        /// <summary>
        /// Returns the first played entry in list order. If there is none, including when the list
        /// is empty, a fresh entry is appended and returned.
        /// </summary>
        private soundData getNextAvailableSound()
        {
            foreach (soundData sd in playDefferedSFX)
                if (sd.hasBeenPLayed)
                    return sd;

            //none found, add a new one
            soundData sdNotExisting = new soundData();
            playDefferedSFX.Add(sdNotExisting);
            return sdNotExisting;
        }
    }
}
