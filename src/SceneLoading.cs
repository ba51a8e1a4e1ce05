/*
 * Starts asynchronous scene loads, either from a dropdown of scene names or by a direct call, and
 * shows their progress. While no load has started, Update hides the progress panel. Once a load is
 * running, Update fills the image and the percentage text from the operation's progress each
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneLoading : MonoBehaviour {
    public Transform loadingProcessInfoRoot;
    public Text loadingPercentText;
    public Image loadingSprite;
    public AsyncOperation loadingAsync;

    public DropDownItem changeButton;

    public BuildSceneList sceneList;

    void Start()
    {
        if (changeButton != null)
        {
            // The dropdown is filled from BuildSceneList and starts on the scene that is currently
            // loaded.
            changeButton.Init(sceneList.nameList, Application.loadedLevelName);
            changeButton.onValueChanged.AddListener(LoadScene);
        }
        loadingSprite.fillAmount = 0;
    }
    void Update () {
        if (loadingProcessInfoRoot != null)
        {
            if (loadingAsync == null)
            {
                loadingPercentText.text = string.Empty;
                loadingSprite.fillAmount = 0;
                loadingProcessInfoRoot.gameObject.SetActive(false);
            }
            else
            {
                loadingProcessInfoRoot.gameObject.SetActive(true);
                if (loadingSprite != null)
                {
                    loadingSprite.fillAmount = loadingAsync.progress;
                }
                if (loadingPercentText != null)
                {
                    // progress runs from 0 to 1, so a progress of 0.456 is shown as "45.60%".
                    loadingPercentText.text = (loadingAsync.progress * 100).ToString("f2") + "%";
                }
            }
        }
	}

    public void LoadScene(string sceneName = "")
    {
        Debug.Log("Load Scene " + sceneName);
        // A null or empty name loads the scene at build index 0.
        if (string.IsNullOrEmpty(sceneName))
        {
            loadingAsync = Application.LoadLevelAsync(0);
        }
        else
        {
            loadingAsync = Application.LoadLevelAsync(sceneName);
        }
    }
    public void LoadScene(DropDownItem evt)
    {
        LoadScene(evt.Value);
    }
}
