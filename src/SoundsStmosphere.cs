/*
 * Fades crowd noise in while the bus door is open and out when it closes. During the same time,
 * playlist music is eased down to a fraction of its volume. The get-on and get-off methods each
 * play one pooled sound at once and a second one after a random delay. They do nothing on later
 * calls until OpenBusDoor clears their flags. The static Instance points at the component that ran
 * Awake most recently.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class SoundsStmosphere : MonoBehaviour {

	public static SoundsStmosphere Instance = null;
	public float doorOpenHumanSoundVolume;
	public bool isDoorOpen;
	public float soundVolumeLerpSpeed;
	public AudioSource humanSounds;
    public Vector2 randomGetOnSoundInterval;

    public bool hasPlayGetOnSound = false;
    public bool hasPlayGetOffSound = false;

    void Awake()
    {
    	Instance = this;
    }
    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isDoorOpen) { 
			// Using unscaled delta time makes the fade ignore Time.timeScale. With speed 2 and a
			// 0.016 s frame, the volume closes 3.2% of the remaining gap each frame.
			humanSounds.volume = Mathf.Lerp (humanSounds.volume, doorOpenHumanSoundVolume, soundVolumeLerpSpeed * Time.unscaledDeltaTime);
		} else {
			humanSounds.volume = Mathf.Lerp (humanSounds.volume, 0f, soundVolumeLerpSpeed * Time.unscaledDeltaTime);
		}
		if (fadeOutMusicWhenDoorOpen)
		{
			if(isDoorOpen)
			{
				fadeOutMusicCurrentVolume = Mathf.Lerp(fadeOutMusicCurrentVolume, fadeOutMusicOldVolume * fadeOutMusicVolumeRatio, soundVolumeLerpSpeed * Time.unscaledDeltaTime);
			}
			else
			{
				fadeOutMusicCurrentVolume = Mathf.Lerp(fadeOutMusicCurrentVolume, fadeOutMusicOldVolume, soundVolumeLerpSpeed * Time.unscaledDeltaTime);
			}
			// While fading is on, this line overwrites the playlist volume every frame. The value
			// that CloseBusDoor sets is therefore replaced on the next frame by the current,
			// lowered value, which then eases back up.
			MasterAudio.PlaylistMasterVolume = fadeOutMusicCurrentVolume;
		}
	}

    public List<AudioSource> getOnBusSounds = new List<AudioSource>();
    public List<AudioSource> useGetOnBusSounds = new List<AudioSource>();

    public List<AudioSource> getOffBusSounds = new List<AudioSource>();
    public List<AudioSource> useGetOffBusSounds = new List<AudioSource>();
    public int getOnCount = 2;
    public int getOffCount = 2;

    /// <summary>
    /// 上车声音的偏移大小
    /// </summary>
    public float getOnDistanceOffset = 1f;
    /// <summary>
    /// 下车声音的偏移大小
    /// </summary>
    public float getOffDistanceOffset = 0.5f;
    public void PlayRandomGetOnSounds()
    {
        if (hasPlayGetOnSound)
        {
            return;
        }
        hasPlayGetOnSound = true;
        Debug.Log("PlayRandomGetOnSounds" + Time.time);
        PlayRandomSoundInList(ref getOnBusSounds, ref useGetOnBusSounds);
        // The delay is drawn between randomGetOnSoundInterval.x and .y seconds, and DOTween plays
        // the second sound after it.
        DOVirtual.DelayedCall(UnityEngine.Random.Range(randomGetOnSoundInterval.x, randomGetOnSoundInterval.y), delegate
        {
            PlayRandomSoundInList(ref getOnBusSounds, ref useGetOnBusSounds);
        });
    }
    public void PlayRandomSoundInList(ref List<AudioSource> freeList, ref List<AudioSource> usedList)
    {
        // Once every source has been used, the used pool is moved back, so each source plays once
        // before any repeats. If both lists are empty, nothing plays.
        if (freeList.Count < 1)
        {
            freeList.AddRange(usedList);
            usedList.Clear();
        }
        if (freeList.Count > 0)
        {
            // Random.Range with ints excludes the upper bound, so taking the result modulo Count
            // yields an index from 0 to Count - 1.
            AudioSource source = freeList[Random.Range(0, freeList.Count * 100) % freeList.Count];
            freeList.Remove(source);
            usedList.Add(source);
            source.Play();
        }
    }
    public void PlayRandomGetOffSounds()
    {
        if (hasPlayGetOffSound)
        {
            return;
        }
        Debug.Log("PlayRandomGetOffSounds" + Time.time);
        hasPlayGetOffSound = true;
            PlayRandomSoundInList(ref getOffBusSounds, ref useGetOffBusSounds);
        // The get-off delay is also drawn from randomGetOnSoundInterval.
        DOVirtual.DelayedCall(UnityEngine.Random.Range(randomGetOnSoundInterval.x, randomGetOnSoundInterval.y), delegate
        {
            PlayRandomSoundInList(ref getOffBusSounds, ref useGetOffBusSounds);
        });
        
    }


    public void OpenBusDoor()
    {
        hasPlayGetOnSound = false;
        hasPlayGetOffSound = false;
        isDoorOpen = true;
        // This captures the music volume at the moment the door opens, unless the music is still
        // lowered by an earlier opening; closing the door restores it directly.
        if (fadeOutMusicCurrentVolume >= fadeOutMusicOldVolume)
        {
            // Example: with old 1 and current 0.4 after a quick close and reopen, the check fails
            // and 1 stays the baseline.
            fadeOutMusicOldVolume = MasterAudio.PlaylistMasterVolume;
            fadeOutMusicCurrentVolume = fadeOutMusicOldVolume;
        }
    }
    public float fadeOutMusicOldVolume = 1;
    public float fadeOutMusicCurrentVolume = 1;
    public float fadeOutMusicVolumeRatio = 0.25f;
    public float fadeOutMusicTime = 1f;
    public bool fadeOutMusicWhenDoorOpen = true;
    public void CloseBusDoor()
    {
        isDoorOpen = false;
        MasterAudio.PlaylistMasterVolume = fadeOutMusicOldVolume;
	}

	/// <summary>
	/// Sets both the baseline and the current music volume, so Update applies the new value at once
	/// while the door is closed.
	/// </summary>
	public void SetMusicVolue(float volume)
	{
		fadeOutMusicOldVolume = volume;
		fadeOutMusicCurrentVolume = volume;
	}
}
