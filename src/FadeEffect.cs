/*
 * Drives a full-screen Image overlay created from the FadeCanvas resource. The overlay fades to
 * opaque, optionally loads a scene, waits keeptime, fades back and then destroys itself. The
 * static single field gates entry, so DoFade, BackLastScene and DoChangeScene do nothing while an
 * overlay still exists. Both scene-changing paths mark the overlay with DontDestroyOnLoad so it
 * outlives the load, and they store the current scene in LastSceneName before switching.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FadeEffect : MonoBehaviour
{
	public Image fader;
	public GameObject mobj;
	public string mfun;
	public float ftime;
	public float keeptime;
	public static FadeEffect single;

	public string SceneName;
	public static string LastSceneName;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void Change1(){
		// The overlay covers the screen while the level loads, and the fade back starts after
		// keeptime. SetUpdate(true) runs the tween on unscaled time, so a zero time scale cannot
		// stall it.
		Application.LoadLevel(SceneName);
		fader.DOFade(0, ftime).SetEase(Ease.Linear).SetUpdate(true).OnComplete(FadeOver2).SetDelay(keeptime);
	}

	void FadeOver2(){

		if (mobj != null) {
			mobj.SendMessage (mfun);
		} 
		Destroy (gameObject);
	}

	void FadeOver(){
		// With or without mobj the overlay fades back and is destroyed, which frees single for
		// later DoFade or scene-change calls.
		fader.DOFade(0, ftime).SetEase(Ease.Linear).SetUpdate(true).OnComplete(FadeOver2).SetDelay(keeptime);
	}

	public void StartFade(){
		fader.color = new Color (0, 0, 0, 0);
		fader.DOFade (1f, ftime).SetEase (Ease.Linear).SetUpdate (true).OnComplete (FadeOver);
	}

	public void StartFadeChangeScene(){
		fader.color = new Color (0, 0, 0, 0);
		fader.DOFade (1f, ftime).SetEase (Ease.Linear).SetUpdate (true).OnComplete (Change1);
	}

	public static void DoFade(float ftime,GameObject messobj = null, string messfun ="", float keeptime = 0){
		if (FadeEffect.single == null) {
			FadeEffect.single = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("FadeCanvas"))).GetComponent<FadeEffect>();
			FadeEffect.single.ftime = ftime;
			FadeEffect.single.keeptime = keeptime;
			FadeEffect.single.mobj = messobj;
			FadeEffect.single.mfun = messfun;
			FadeEffect.single. StartFade ();
		}

	}

	public static void BackLastScene(float ftime = 0.5f,float keeptime = 0.2f){
		if (FadeEffect.single == null) {
			FadeEffect.single = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("FadeCanvas"))).GetComponent<FadeEffect>();
			UnityEngine.Object.DontDestroyOnLoad(FadeEffect.single);
			FadeEffect.single.ftime = ftime;


			FadeEffect.single.keeptime = keeptime;
			// The target is the previously stored name, and the current scene then becomes the
			// stored one, so two calls in a row go back and forth between the same two scenes.
			FadeEffect.single.SceneName = LastSceneName;
			FadeEffect.LastSceneName = Application.loadedLevelName;

			FadeEffect.single. StartFadeChangeScene ();
		}
	}

	public static void DoChangeScene(string sceneName = "", float ftime = 0.5f,float keeptime = 0.2f){
		if (FadeEffect.single == null) {
			FadeEffect.single = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("FadeCanvas"))).GetComponent<FadeEffect>();
			UnityEngine.Object.DontDestroyOnLoad(FadeEffect.single);
			FadeEffect.single.ftime = ftime;


			FadeEffect.single.keeptime = keeptime;
			FadeEffect.single.SceneName = sceneName;
			FadeEffect.LastSceneName = Application.loadedLevelName;

			FadeEffect.single. StartFadeChangeScene ();
		}
	}
}
