/*
 * LoadScene stores the target name and switches to a loading scene. The Loading component there
 * either loads loadName asynchronously after one second and shows its progress, or counts keepTime
 * down and then fades over with FadeEffect.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class Loading : MonoBehaviour {
	public static string loadName;
	AsyncOperation async;
	
	public bool isAsync = true;
	private int progress;
	public float value;

	public float keepTime;
	private float totleTime;

	private bool isStart;

	public Text LoadingText;
	public Image LoadingImage;
	
	void Start () {
		TimeManager.scale = 1;
		totleTime = keepTime;
		if (isAsync) {
			Invoke ("StartLoadScene",1);
		} 
	}

	void StartLoadScene(){
		isStart = true;
		StartCoroutine(loadScene());
	}

	IEnumerator loadScene() {
		
		
		async = Application.LoadLevelAsync(loadName);
		
		yield return async;
	}
	
	
	
	void OnGUI()
	{
	}
	void Update(){
		if (isAsync) {
			if (isStart) {
				// async is read only after isStart is set, because the coroutine creates it before
				// its first yield. The percentage truncates, so a progress of 0.456 shows 45%.
				progress = (int)(async.progress*100);
				value = async.progress;
				if (LoadingText != null) {
					LoadingText.text = progress + "%";
				}
				LoadingImage.fillAmount = async.progress;
			}
		} 
		else {
			// This runs every frame once the time runs out, and FadeEffect ignores the repeats
			// while its overlay exists.
			if (keepTime <= 0) {
				FadeEffect.DoChangeScene(loadName, 0.5f, 0.2f);
			} 
			else {
				keepTime -= Time.deltaTime;
				value = (1-keepTime/totleTime);
				LoadingText.text = (int)(value*100) + "%";
			}
		}
	}


	public static void LoadScene(string sceneName,string loadingScene){
		loadName = sceneName;
		ChangeScene.StartChange (loadingScene,2);
	}
}
