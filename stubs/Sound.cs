// Stand-in for the Eazy Sound Manager library (Hellmade.Sound). There is no speaker here: a sound
// played is logged with its clip and volume.
using UnityEngine;

namespace Hellmade.Sound
{
    public static class EazySoundManager
    {
        public static void PlaySound(AudioClip clip, float volume)
        {
            Debug.Log("sound: " + (clip == null ? "none" : clip.name) + " at volume " + volume);
        }
    }
}
