/*
 * Exercises the scene-transition components against the test host. Each test loads a starting
 * level through StartIn, adds components, advances frames with Host.Frame, Host.Run or RunUntil,
 * and asserts on loaded level names, fade alpha, loading text and destroyed objects. Static values
 * such as ChangeScene.lastSceneName, FadeEffect.single, Loading.loadName, Time.timeScale and
 * PersistentAudioSettings.MixerVolume carry over between steps, so the order of calls inside each
 * test matters. Later tests cover the additive city load, day/night switching and muting of audio
 * sources.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using LPHintInfo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static BusScene;

public class SceneTests : EngineTest
{
    /// <summary>
    /// Counts how many times the OnFaded message reaches its object, so a test can confirm that
    /// FadeEffect delivers the message name it was given exactly once.
    /// </summary>
    class FadeListener : MonoBehaviour
    {
        public int faded;

        void OnFaded()
        {
            faded++;
        }
    }

    /// <summary>
    /// Registers the three level names the host can load, loads the requested one, then advances
    /// one 60 Hz frame so that level's start-up runs before the test adds components.
    /// </summary>
    static void StartIn(string level)
    {
        Host.levels = new List<string> { "Menu", "Game", "Loading" };
        Application.LoadLevel(level);
        Host.Frame(1f / 60f);
    }

    [Fact]
    public void SceneChangeFadesOutLoadsFadesInAndEndsItself()
    {
        StartIn("Menu");
        GameObject old = new GameObject("Old");
        // The second request targets another scene, but loadName still reads Game, so a request
        // made during a running change does not replace the first target.
        ChangeScene.StartChange("Game", 2);
        ChangeScene.StartChange("Other", 2);
        ChangeScene changer = GameObject.Find("changer").GetComponent<ChangeScene>();
        int finished = 0;
        // The listener is attached after the change has started, so the count of 1 at the end
        // means the black-finish event fired once for this change.
        changer.blackFinishEvent.AddListener(() => finished++);
        Assert.Equal("Game", changer.loadName);
        Assert.NotNull(changer.image);

        Host.Run(40);
        // Once the fade-out ends, the Menu object is gone, Game is loaded, the scene that was left
        // is kept as lastSceneName, and alpha is partway through the fade back in.
        Assert.True(old == null);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal("Menu", ChangeScene.lastSceneName);
        Assert.InRange(changer.nowalpha, 0.01f, 0.99f);
        Host.Run(40);
        // When the fade-in finishes, the changer destroys its own object.
        Assert.True(changer == null);
        Assert.Equal(1, finished);
    }

    [Fact]
    public void FadesSendTheirMessageAndSceneFadesGoBackAndForth()
    {
        StartIn("Menu");
        FadeListener listener = Add<FadeListener>("Listener");
        // The time scale is zero, so the fade has to finish while game time is frozen.
        Time.timeScale = 0;
        FadeEffect.DoFade(0.5f, listener.gameObject, "OnFaded", 0.2f);
        FadeEffect first = FadeEffect.single;
        // A second DoFade while one is running reuses the existing single instance instead of
        // creating another.
        FadeEffect.DoFade(0.5f, listener.gameObject, "OnFaded", 0.2f);
        Assert.Same(first, FadeEffect.single);
        Host.Run(31);
        Assert.Equal(1, first.fader.color.a);
        Host.Run(45);
        Assert.Equal(1, listener.faded);
        Assert.True(FadeEffect.single == null);
        // A fade with no target object still finishes and clears single.
        FadeEffect.DoFade(0.5f);
        RunUntil(() => FadeEffect.single == null);
        Assert.True(FadeEffect.single == null);

        FadeEffect.DoChangeScene("Game", 0.5f, 0.2f);
        RunUntil(() => FadeEffect.single == null);
        Assert.Equal("Game", Application.loadedLevelName);
        // BackLastScene returns to Menu, and LastSceneName now names Game, the scene that was just
        // left; the fades without a target sent no further OnFaded.
        FadeEffect.BackLastScene();
        RunUntil(() => FadeEffect.single == null);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal("Game", FadeEffect.LastSceneName);
        Assert.Equal(1, listener.faded);
    }

    [Fact]
    public void LoadingScreensShowProgressThenLoad()
    {
        StartIn("Loading");
        Loading.loadName = "Game";
        // The time scale reads 1 after the load even though TimeManager.scale was zero before it.
        TimeManager.scale = 0;
        Loading async = Add<Loading>("Async");
        async.LoadingText = Add<Text>("Percent");
        async.LoadingImage = Add<Image>("Fill");
        List<string> shown = new List<string>();
        Text percent = async.LoadingText;
        // Records the percent text on every frame until Game loads; blank frames are filtered out
        // below, which leaves the three steps 30%, 60% and 90%.
        RunUntil(() =>
        {
            shown.Add(percent.text);
            return Application.loadedLevelName == "Game";
        });
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { "30%", "60%", "90%" }, shown.FindAll(t => t != string.Empty));
        Assert.True(async == null);

        Loading timed = Add<Loading>("Timed");
        // Timed mode fills value over keepTime seconds; the check expects about three quarters of
        // that after 90 frames.
        timed.isAsync = false;
        timed.keepTime = 2;
        timed.LoadingText = Add<Text>("Percent");
        Loading.loadName = "Menu";
        Host.Run(90);
        Assert.InRange(timed.value, 0.74f, 0.76f);
        RunUntil(() => Application.loadedLevelName == "Menu");
        // The total clock being past 2.5 s shows the timed load did not switch scenes before
        // keepTime ran out.
        Assert.True(Time.time > 2.5f);

        // LoadScene stores the final target in loadName and loads the intermediate Loading scene
        // first.
        Loading.LoadScene("Game", "Loading");
        Assert.Equal("Game", Loading.loadName);
        RunUntil(() => Application.loadedLevelName == "Loading");
        Assert.Equal("Loading", Application.loadedLevelName);
    }

    [Fact]
    public void SceneListLoadsTheChosenSceneAndShowsProgress()
    {
        StartIn("Menu");
        SceneLoading loading = Add<SceneLoading>("SceneLoading");
        loading.loadingProcessInfoRoot = new GameObject("Progress").transform;
        loading.loadingPercentText = Add<Text>("Percent");
        loading.loadingSprite = Add<Image>("Fill");
        loading.changeButton = Add<DropDownItem>("DropDown");
        loading.sceneList = loading.gameObject.AddComponent<BuildSceneList>();
        loading.sceneList.nameList.AddRange(new[] { "Menu", "Game" });
        Host.Frame(0.1f);
        // After the first frame the dropdown shows the first listed scene, and the progress root
        // stays hidden until a load starts.
        Assert.Equal("Menu", loading.changeButton.Value);
        Assert.False(loading.loadingProcessInfoRoot.gameObject.activeSelf);

        loading.changeButton.Choose(1);
        Host.Run(2);
        Assert.True(loading.loadingProcessInfoRoot.gameObject.activeSelf);
        // Percent text uses two decimals, and the fill amount matches the same 0.3 fraction.
        Assert.Equal("30.00%", loading.loadingPercentText.text);
        Assert.Equal(0.3f, loading.loadingSprite.fillAmount, 3);
        RunUntil(() => Application.loadedLevelName == "Game");

        SceneLoading fallback = Add<SceneLoading>("Fallback");
        fallback.loadingSprite = Add<Image>("Fill");
        // An empty name falls back to Menu, and the load completes with only the fill image
        // assigned.
        fallback.LoadScene(string.Empty);
        RunUntil(() => Application.loadedLevelName == "Menu");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void CityLoadsOnceAfterItsDelay()
    {
        StartIn("Game");
        CitySceneAutoLoad later = Add<CitySceneAutoLoad>("City");
        // After 60 frames the city is not loaded yet; it is loaded once by 121 frames.
        Host.Run(60);
        Assert.Empty(Host.additiveLevels);
        Host.Run(61);
        Assert.Equal(new[] { "City" }, Host.additiveLevels);
        // A second loader with zero delay in the same scene does not load the city again.
        CitySceneAutoLoad now = Add<CitySceneAutoLoad>("CityNow");
        now.delayTime = 0;
        Host.Frame(0.1f);
        Assert.Single(Host.additiveLevels);

        StartIn("Menu");
        Add<CitySceneAutoLoad>("CityNow").delayTime = 0;
        Host.Frame(0.1f);
        Assert.Equal(new[] { "City" }, Host.additiveLevels);

        StartIn("Menu");
        // Two consecutive CityCheck calls still leave exactly one City entry.
        CityScene.CityCheck();
        CityScene.CityCheck();
        Assert.Equal(new[] { "City" }, Host.additiveLevels);
    }

    [Fact]
    public void DayAndNightFollowTheDayTime()
    {
        LanvozaDayTimeSystem day = Add<LanvozaDayTimeSystem>("DayTime");
        DayNightItem items = Add<DayNightItem>("Items");
        items.dayItem = new[] { new GameObject("Sun") };
        items.nightItem = new[] { new GameObject("Lamp") };
        BuildLightmapDayTimeHandle lightmap = Add<BuildLightmapDayTimeHandle>("Lightmap");
        Material building = new Material();
        // The null entry checks that a missing material in the list is tolerated.
        lightmap.buildMaterials = new[] { building, null };
        Host.Frame(0.1f);
        Assert.True(items.dayItem[0].activeSelf && !items.nightItem[0].activeSelf);
        Assert.Equal(0, building.GetFloat("_LightValue"));

        // Hour 18 switches to night objects and a light value of 1; hour 10 switches back to 0.
        day.nowTime = 18;
        Host.Frame(0.1f);
        Assert.True(!items.dayItem[0].activeSelf && items.nightItem[0].activeSelf);
        Assert.Equal(1, building.GetFloat("_LightValue"));
        day.nowTime = 10;
        Host.Frame(0.1f);
        Assert.Equal(0, building.GetFloat("_LightValue"));

        // Once the time system is destroyed, the day objects become active again on the next
        // frame.
        Object.DestroyImmediate(day.gameObject);
        Host.Frame(0.1f);
        Assert.True(items.dayItem[0].activeSelf);
    }

    [Fact]
    public void SourcesAreSilencedWhenTheMixerIsOff()
    {
        SoundVolumeCheck reset = Add<SoundVolumeCheck>("Music");
        AudioSource music = reset.gameObject.AddComponent<AudioSource>();
        music.loop = true;
        music.Play();
        // Inspector reset picks up the AudioSource on the same object, while the Engine check is
        // never reset.
        Host.InspectorReset(reset);
        Assert.Same(music, reset.targetAudioSource);
        SoundVolumeCheck unset = Add<SoundVolumeCheck>("Engine");
        AudioSource engine = unset.gameObject.AddComponent<AudioSource>();
        engine.Play();

        PersistentAudioSettings.MixerVolume = 1;
        Host.Run(40);
        Assert.True(music.isPlaying && !music.mute);

        PersistentAudioSettings.MixerVolume = 0;
        Host.ContextMenu(unset, "CheckAudioSoundVolume");
        reset.CheckAudioSoundVolume();
        // With the mixer at zero, each check mutes and stops its source, and for the reset one
        // also clears loop and maxDistance; the Engine source is silenced even though it was never
        // reset.
        Assert.True(music.mute && !music.isPlaying && !music.loop && music.maxDistance == 0);
        Assert.True(engine.mute && !engine.isPlaying);
    }
}
