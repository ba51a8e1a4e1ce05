/*
 * Half a second after start, silences an AudioSource if the Master Audio mixer volume reads zero.
 * If no source is set, it looks one up on the same object.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class SoundVolumeCheck : MonoBehaviour {
	/// <summary>
	/// 目标声音
	/// </summary>
	public AudioSource targetAudioSource;

	public void Reset () {
		Init ();
	}

	/// <summary>
	/// 初始化
	/// </summary>
	[ContextMenu("Init")]
	void Init(){
		targetAudioSource = gameObject.GetComponent<AudioSource> ();
	}

	void Start () {
		// Invoke finds the method by this name, so renaming CheckAudioSoundVolume means it is no
		// longer called.
		Invoke ("CheckAudioSoundVolume", 0.5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// 检查声音音量，静音视为关闭声音文件的播放
	/// </summary>
	[ContextMenu("CheckAudioSoundVolume")]
	public void CheckAudioSoundVolume(){
		if (targetAudioSource == null) {
			Init();
		}
		if (targetAudioSource != null) {
			if(PersistentAudioSettings.MixerVolume == 0){
				targetAudioSource.maxDistance = 0;
				targetAudioSource.Stop();
				targetAudioSource.loop = false;
				targetAudioSource.mute = true;
			}
		}
	}
}
