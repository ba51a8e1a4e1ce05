/*
 * Fades a full-screen texture in, loads a named scene once it is fully opaque, then fades the
 * texture back out and destroys itself. StartChange creates at most one persistent "changer"
 * object from a Resources prefab and sets its fade speed and target scene. Update moves the alpha
 * using real time. OnGUI draws the texture at that alpha on every GUI pass.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class ChangeScene : MonoBehaviour 
{
    public Texture image;
    public bool isOut = true;
    public float nowalpha = 0f;
    public static string lastSceneName = string.Empty;

    private double lastTime;
    public float addtime = 5f;
    public string loadName = string.Empty;

    public UnityEvent blackTriggerEvent = new UnityEvent();
    public UnityEvent blackFinishEvent = new UnityEvent();
    public bool hasPlayBalckTriggerEvent = false;

	// Use this for initialization
	void Start ()
	{
        lastTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () 
	{
        // Real time is used instead of scaled time so the fade still runs when Time.timeScale is
        // zero; with addtime 2, the full fade-in takes about half a second.
        float tTime = Time.realtimeSinceStartup - (float)lastTime;

        if (isOut)
        {
            nowalpha += tTime * addtime;
            if(nowalpha >= 1)
            {
                nowalpha = 1;
                isOut = false;
                // The scene being left is recorded before the load replaces it, so any code can
                // read it through the static field.
                lastSceneName = Application.loadedLevelName;
                // Clears every DOTween tween before the scene changes.
                DOTween.Clear(false);
                Application.LoadLevel(loadName);
            }
        }
        else
        {
            nowalpha -= tTime * addtime;

            // blackFinishEvent fires only once, because the object is destroyed right after it.
            if (nowalpha <= 0)
            {
                blackFinishEvent.Invoke();
                Destroy(gameObject);
            }
        }

        lastTime = Time.realtimeSinceStartup;
	}

    public void OnGUI()
    {
        GUI.depth = 0;

        Color savedColor = GUI.color;
        GUI.color = new Color(1, 1, 1, nowalpha);
        GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),image);
        GUI.color = savedColor;
    }

    public static void StartChange(string scenename, float caddtime = 2)
    {
        // The name lookup stops a second transition from starting while one is already running;
        // the new instance is renamed below so this check can find it.
        if (!GameObject.Find("changer"))
        {
            GameObject prefab = (GameObject)Instantiate(Resources.Load("changer"));
            // The changer has to survive the level load that it triggers itself.
            DontDestroyOnLoad(prefab);
            prefab.GetComponent<ChangeScene>().addtime = caddtime;
            prefab.GetComponent<ChangeScene>().loadName = scenename;
            prefab.name = "changer";
        }
    }
}
