// Stand-in for Master Audio (DarkTonic.MasterAudio), standing in for the sound device: it keeps
// which sounds play, which playlist runs and the volumes, for a caller to read back.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        /// <summary>The sounds started and not stopped, in the order they were played.</summary>
        public static List<string> playingSounds = new List<string>();
        public static string currentPlaylist;
        public static bool playlistPlaying;
        public static float PlaylistMasterVolume { get; set; }

        static MasterAudio()
        {
            Reset();
        }

        public static void PlaySound(string sType) { playingSounds.Add(sType); }
        public static void StopAllOfSound(string sType) { playingSounds.RemoveAll(s => s == sType); }

        public static void StartPlaylist(string playlistName)
        {
            currentPlaylist = playlistName;
            playlistPlaying = true;
        }

        public static void StopPlaylist() { playlistPlaying = false; }

        internal static void Reset()
        {
            playingSounds.Clear();
            currentPlaylist = null;
            playlistPlaying = false;
            PlaylistMasterVolume = 1;
        }
    }

    /// <summary>The player's sound settings, kept in saved data; null until set.</summary>
    public static class PersistentAudioSettings
    {
        const string MixerVolumeKey = "MA_mixerVolume";

        public static float? MixerVolume
        {
            get { return PlayerPrefs.HasKey(MixerVolumeKey) ? PlayerPrefs.GetFloat(MixerVolumeKey) : (float?)null; }
            set { PlayerPrefs.SetFloat(MixerVolumeKey, value.Value); }
        }
    }
}
