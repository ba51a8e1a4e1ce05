using System.Collections.Generic;
using System.Linq;
using CnControls;
using DarkTonic.MasterAudio;
using GameDataEditor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static BusScene;

public class LevelTests : EngineTest
{
    /// <summary>
    /// Builds a label with a child Text named label + "Value". The result panel writes the part of
    /// an info string before the comma to the label and the part after it to the child.
    /// </summary>
    static Text LabelPair(string name)
    {
        Text label = Add<Text>(name);
        Add<Text>(name + "Value", label.transform);
        return label;
    }

    /// <summary>
    /// Adds a mission node under parent, with nodeName set to the object name and the given jump
    /// type. Sibling order follows creation order, and the jump indices in the tests count in that
    /// order.
    /// </summary>
    static T Mission<T>(string name, Transform parent, MissionNode.JumpType jump = MissionNode.JumpType.NEXT) where T : MissionNode
    {
        T node = Add<T>(name, parent);
        node.nodeName = name;
        node.jumpType = jump;
        return node;
    }

    /// <summary>
    /// Builds pointer data that carries only a screen position.
    /// </summary>
    static PointerEventData Pointer(float x, float y)
    {
        return new PointerEventData { position = new Vector2(x, y) };
    }

    /// <summary>
    /// Counts FreashCtrl calls. The method is reached only by name, through the NotificationCenter
    /// observer that the HUD test registers.
    /// </summary>
    class CtrlListener : MonoBehaviour
    {
        public int refreshed;

        void FreashCtrl()
        {
            refreshed++;
        }
    }

    [Fact]
    public void MissionsStartCompleteAndJump()
    {
        MissionNode root = Mission<MissionNode>("Root", new GameObject("Missions").transform);
        // Root holds three children: First completes as soon as it starts, Second starts out with
        // a BACK jump, and Third completes its parent when it is done.
        root.isParent = true;
        MissionNode first = Mission<MissionNode>("First", root.transform);
        first.isAutoComplete = true;
        MissionNode second = Mission<MissionNode>("Second", root.transform, MissionNode.JumpType.BACK);
        MissionNode third = Mission<MissionNode>("Third", root.transform);
        third.isCompleteParent = true;
        Host.Frame(0.1f);

        // Starting the root starts First, which completes itself and moves on to Second while
        // Third waits. A running node gets a status suffix on its object name.
        root.MissionStart();
        Assert.True(first.isComplete);
        Assert.True(second.isActive);
        Assert.False(third.isActive);
        Assert.Equal("Second--Running...", second.gameObject.name);
        // A JUMP with JumpTo = 2 goes to the sibling at index 2, which is Third.
        second.jumpType = MissionNode.JumpType.JUMP;
        second.JumpTo = 2;
        second.MissionComplete();
        Assert.True(third.isActive);
        // Completing Third also completes the root, and Third's name now ends with --Done.
        third.MissionComplete();
        Assert.True(root.isComplete);
        Assert.Equal("Third--Done", third.gameObject.name);

        // A parallel root starts all of its children at once.
        root.isParallel = true;
        root.isAutoComplete = false;
        first.isAutoComplete = false;
        root.MissionStart();
        Assert.True(first.isActive && second.isActive && third.isActive);
        // A BACK jump from Second starts First, the sibling before it, again.
        second.jumpType = MissionNode.JumpType.BACK;
        first.isActive = false;
        second.MissionComplete();
        Assert.True(first.isActive);
    }

    [Fact]
    public void RandomJumpsPickAnUnfinishedMiddleSiblingOrFallBackToTheLast()
    {
        Transform parent = new GameObject("Missions").transform;
        List<MissionNode> nodes = Enumerable.Range(0, 6).Select(i => Mission<MissionNode>("M" + i, parent)).ToList();
        nodes[0].jumpType = MissionNode.JumpType.RANDOM;
        // A RANDOM jump from M0 starts exactly one of M2 and M3 and leaves M5, the last sibling,
        // alone.
        nodes[0].MissionComplete();
        Assert.Single(nodes.Skip(2).Take(2), n => n.isActive);
        Assert.False(nodes[5].isActive);

        // With M2 and M3 both finished, the random jump falls back to M5.
        nodes.ForEach(n => n.isActive = false);
        nodes[2].isComplete = true;
        nodes[3].isComplete = true;
        nodes[0].MissionComplete();
        Assert.True(nodes[5].isActive);

        // With only sibling 3 unfinished, all four picks miss it one time in 16; a hit on the
        // last retry must still start it.
        nodes[3].isComplete = false;
        // Each pass counts one fall-back to M5. At 1 in 16, about 3000 / 16 ≈ 188 fall-backs are
        // expected. If a hit on the fourth pick were lost, the rate would be 1 in 8, about 375,
        // which is above the limit of 280.
        int lastStarted = 0;
        for (int i = 0; i < 3000; i++)
        {
            nodes[5].isActive = false;
            nodes[0].MissionComplete();
            lastStarted += nodes[5].isActive ? 1 : 0;
        }
        Assert.InRange(lastStarted, 1, 280);
    }

    [Fact]
    public void MissionDataRoundTripsThroughTheStringList()
    {
        InitLevelDataNode source = Mission<InitLevelDataNode>("Graduate", null, MissionNode.JumpType.RANDOM);
        source.JumpTo = 3;
        source.isParallel = true;
        source.SchoolAnimationIndex = 2;
        // Writes the node's settings into dataList as entries of name, type and value strings.
        source.GetExData();
        InitLevelDataNode copy = Add<InitLevelDataNode>("Copy");
        // The copy reads the list back; an extra entry named missing, which matches no setting,
        // must not disturb the rest.
        copy.SetExData(source.dataList.Concat(new[] { new EasyPrefabsStringData { Name = "missing", type = "System.Int32", value = "1" } }).ToList());

        Assert.Equal(MissionNode.JumpType.RANDOM, copy.jumpType);
        Assert.Equal(3, copy.JumpTo);
        Assert.True(copy.isParallel);
        Assert.Equal(2, copy.SchoolAnimationIndex);
        Assert.Equal("Graduate", copy.nodeName);
    }

    [Fact]
    public void GraduationCutscenePlaysThroughTheBlackEffectAndCompletesTheMission()
    {
        // Build(0) gives a level with its rule and clock but no riders.
        BusScene level = BusScene.Build(0);
        GameObject gameUI = Add<HideUiSprite>("GameUI").gameObject;
        // The in-game control panel, tweened under the id UIControl.
        UITween controls = Add<UITween>("UIControl");
        controls.id = "UIControl";
        FinishSchool school = Add<FinishSchool>("School");
        // Three students are made from the single Student prefab, which is placed far off at z =
        // -50, away from the stage spots.
        school.animationStudentCount = 3;
        school.peopleload = school.gameObject.AddComponent<PeoplePrefabLoader>();
        school.peopleload.peoplePrefabs.Add(Rider("Student", new Vector3(0, 0, -50)));
        // The stage brings its own camera, disabled at first, which tweens over 4 seconds to end
        // at (10, 5, 0).
        FinishSchoolAnimationPoint point = Add<FinishSchoolAnimationPoint>("Stage");
        point.transform.position = new Vector3(10, 0, 10);
        point.targetCamera = Add<Camera>("StageCamera");
        point.targetCamera.enabled = false;
        point.cameraTween = point.targetCamera.gameObject.AddComponent<FinishSchoolCameraTween>();
        point.cameraTween.endPose = Node("CameraEnd", null, new Vector3(10, 5, 0)).transform;
        point.cameraTween.duration = 4;
        // Three spots under the stage, one for each student.
        for (int i = 0; i < 3; i++)
        {
            point.studentPosition.Add(Node("Spot" + i, point.transform, new Vector3(i, 0, 0)).transform);
        }
        school.schoolPoints.Add(point);
        Transform missions = new GameObject("Missions").transform;
        missions.position = new Vector3(9, 0, 9);
        InitLevelDataNode graduate = Mission<InitLevelDataNode>("Graduate", missions);
        MissionNode after = Mission<MissionNode>("After", missions);
        // One second of frames, so everything has run before the mission starts.
        Host.Run(60);

        // Starting the graduation node takes the car away from the player and puts up a fade
        // image. Once all three students are placed, the screen is fully black, the stage camera
        // is on, the game UI is hidden and the music playlist has stopped.
        graduate.MissionStart();
        Assert.False(level.rule.CarControl);
        Image black = GameObject.Find("FadeCanvas(Clone)").GetComponent<Image>();
        RunUntil(() => school.nowStudents.Count == 3);
        Assert.Equal(1, black.color.a);
        Assert.True(point.targetCamera.enabled);
        Assert.False(gameUI.activeSelf);
        Assert.False(MasterAudio.playlistPlaying);
        // The level clock is held: 30 more frames leave it where it was.
        float stopped = level.rule.time;
        Assert.All(school.nowStudents, s => Assert.Contains(point.studentPosition, p => (p.position - s.transform.position).magnitude < 0.01f));
        Host.Run(30);
        Assert.Equal(stopped, level.rule.time);
        // Both finish sounds have played, and the control panel is still at full scale.
        Assert.Equal(new[] { "FinishSound", "FinishSound2" }, MasterAudio.playingSounds);
        Assert.Equal(Vector3.one, controls.transform.localScale);
        Host.Run(200);
        // After 230 more frames every student is walking forward.
        Assert.All(school.nowStudents, s => Assert.Equal(DancePeople.WalkingState.WalkForward, s.walkingState));

        Host.Run(60);
        // By the end, the camera has finished its tween at the end pose and is switched off.
        Assert.Equal(new Vector3(10, 5, 0), point.targetCamera.transform.position);
        Assert.False(point.targetCamera.enabled);
        Assert.Empty(school.nowStudents);
        // The student copies and the fade image are destroyed; the check on black uses == because
        // a destroyed object compares equal to null here.
        Assert.True(GameObject.Find("Student(Clone)") == null);
        Assert.True(black == null);
        // The game UI returns, the control panel shrinks to zero, the in-game playlist plays, the
        // car is drivable again and the next mission runs. The clock stood at 1 second or more
        // before the cutscene but now reads under 0.5, so it has started again from zero.
        Assert.True(gameUI.activeSelf);
        Assert.Equal(Vector3.zero, controls.transform.localScale);
        Assert.Equal("InGame", MasterAudio.currentPlaylist);
        Assert.True(level.rule.CarControl);
        Assert.True(graduate.isComplete);
        Assert.True(after.isActive);
        Assert.InRange(level.rule.time, 0.01f, 0.5f);

        // PlayAnimation with no node does nothing; given the node, it starts the cutscene again
        // with three new students.
        school.PlayAnimation((InitLevelDataNode)null);
        Assert.True(gameUI.activeSelf);
        school.PlayAnimation(graduate);
        Assert.False(gameUI.activeSelf);
        Assert.Equal(3, school.nowStudents.Count);
    }

    [Fact]
    public void HudOpensPanelsFillsResultsAndCreditsTheReward()
    {
        BusScene level = BusScene.Build(0);
        CarParkUICtrl ui = level.ui;
        ui.pause = Add<UITween>("Pause").gameObject;
        ui.pause.GetComponent<UITween>().id = "Pause";
        ui.pause.SetActive(false);
        ui.fail = new GameObject("Fail");
        ui.win = new GameObject("Win");
        ui.fail.SetActive(false);
        ui.infoText = Add<Text>("Info");
        ui.OverInfo = Add<Text>("Over");
        ui.missionInfoUI = Add<MissionInfoUI>("Mission");
        ui.missionInfoUI.infoText = Add<Text>("MissionText");
        ui.cashAnim = Add<GetRewardAnim>("Cash");
        ui.cashAnimText = Add<Text>("CashText");
        ui.starBonue = Add<Text>("StarBonus");
        ui.timeBonus = Add<Text>("TimeBonus");
        ui.totalBonus = Add<Text>("Total");
        ui.goodsBonus = Add<Text>("Goods");
        ui.starInfo = LabelPair("Stars");
        ui.timeInfo = LabelPair("Time");
        ui.goodInfo = LabelPair("Good");
        ui.ObjectInPromode.Add(new GameObject("Pro"));
        // A null entry, which SetMode must step over.
        ui.ObjectInPromode.Add(null);
        ui.ObjectInFreeMode.Add(new GameObject("Free"));
        GameObject gameUI = Add<HideUiSprite>("GameUI").gameObject;
        CtrlListener listener = Add<CtrlListener>("Car");
        // One refresh arrives during the first frames, and ClosePause sends another.
        NotificationCenter.DefaultCenter.AddObserver(listener, "FreashCtrl");
        // 125 frames are 2.08 seconds, which shows as 00:02.
        Host.Run(125);
        Assert.Equal(1, listener.refreshed);
        Assert.Equal("00:02", ui.gameTimeText.text);
        Assert.Equal("0/0", ui.passenge.text);

        // The pause panel grows to full size while it is open.
        ui.OpenPause();
        Host.Run(30);
        Assert.True(ui.pause.activeSelf);
        Assert.Equal(Vector3.one, ui.pause.transform.localScale);
        // After ClosePause the panel shrinks to zero but is switched off only later, somewhere
        // between 20 and 35 frames after the call.
        ui.ClosePause();
        Assert.Equal(2, listener.refreshed);
        Host.Run(20);
        Assert.True(ui.pause.activeSelf);
        Assert.Equal(Vector3.zero, ui.pause.transform.localScale);
        Host.Run(15);
        Assert.False(ui.pause.activeSelf);

        // OpenFail acts once: after the panel is switched off by hand, a second call does not
        // bring it back.
        ui.OpenFail();
        ui.fail.SetActive(false);
        ui.OpenFail();
        Assert.False(ui.fail.activeSelf);
        ui.win.SetActive(false);
        ui.OpenWin();
        Assert.True(ui.win.activeSelf);

        // The total is 173 = 3 + 120 + 50. Each info string is split at its comma between the
        // label and its Value child.
        ui.SetWinInfo(3, 120, "Stars,3/3", "Time,01:05", 50);
        ui.SetGoodInfo(7, "Goods,7 boxes");
        Assert.Equal(new[] { "3", "120", "173", "Stars", "3/3", "Time", "01:05", "7", "Goods", "7 boxes" },
            new[] { ui.starBonue, ui.timeBonus, ui.totalBonus, ui.starInfo, ui.starInfo.transform.GetChild(0).GetComponent<Text>(),
                ui.timeInfo, ui.timeInfo.transform.GetChild(0).GetComponent<Text>(), ui.goodsBonus, ui.goodInfo,
                ui.goodInfo.transform.GetChild(0).GetComponent<Text>() }.Select(t => t.text));
        Assert.Equal(120, ui.nowGameGetMoney);
        // A string with no comma has no second part, so SetGoodInfo throws.
        Assert.Throws<System.IndexOutOfRangeException>(() => ui.SetGoodInfo(1, "no comma"));
        // 125.7 seconds is 2 minutes and 5 seconds; the fraction is dropped rather than rounded up
        // to 02:06.
        Assert.Equal("02:05", ui.GetTimeString(125.7f));

        ui.ShowInfo("Watch out");
        // ShowMissionInfo with false colours the mission text red.
        ui.ShowMissionInfo("Parked", false);
        Assert.Equal("Watch out", ui.OverInfo.text);
        Assert.Equal(Color.red, ui.missionInfoUI.infoText.color);

        ui.HideGameUI();
        Assert.False(gameUI.activeSelf);
        ui.ShowGameUI();
        Assert.True(gameUI.activeSelf);
        // SetMode(true) turns the pro-mode objects off and the free-mode objects on.
        ui.SetMode(true);
        Assert.False(ui.ObjectInPromode[0].activeSelf);
        Assert.True(ui.ObjectInFreeMode[0].activeSelf);

        int money = Main.Sington().GetUserData().money;
        // The +40 label shows at once, but the money is credited only between frames 50 and 65. At
        // that point it is also saved under UserData_money, the Buy sound plays and the cash
        // animation hides.
        ui.ShowReward(40);
        Assert.Equal("+40", ui.cashAnimText.text);
        Host.Run(50);
        Assert.Equal(money, Main.Sington().GetUserData().money);
        Host.Run(15);
        Assert.Equal(money + 40, Main.Sington().GetUserData().money);
        Assert.Equal(money + 40, GDEDataManager.GetInt("UserData_money", 0));
        Assert.Equal("Buy", MasterAudio.playingSounds.Last());
        Assert.False(ui.cashAnim.gameObject.activeSelf);
    }

    [Fact]
    public void TweenButtonsShowOrHideTheirPanelsOnTheirPointerEvent()
    {
        UITween panel = Add<UITween>("Panel");
        panel.id = "Shop";
        UITBtnTrigger close = Add<UITBtnTrigger>("Close");
        // The close button hides its panels (useShow is false) for Shop and for an id that no
        // panel uses, and it reacts only to pointer up.
        close.ids = new[] { "Shop", "Other" };
        close.useShow = false;
        close.type = UITBtnTrigger.UITweenButtonEventType.OnUp;
        UITBtnTrigger open = Add<UITBtnTrigger>("Open");
        open.ids = new[] { "Shop" };
        Host.Frame(0.1f);

        // Pointer down and click leave the panel at full size.
        close.OnPointerDown(Pointer(0, 0));
        close.OnPointerClick(Pointer(0, 0));
        Host.Run(30);
        Assert.Equal(Vector3.one, panel.transform.localScale);
        // Pointer up hides the panel within 30 frames.
        close.OnPointerUp(Pointer(0, 0));
        Host.Run(30);
        Assert.Equal(Vector3.zero, panel.transform.localScale);
        // The open button keeps its default event, which answers a click, and shows the panel
        // again.
        open.OnPointerClick(Pointer(0, 0));
        Host.Run(30);
        Assert.Equal(Vector3.one, panel.transform.localScale);
    }

    [Fact]
    public void CountingTextReachesItsNumberTimedOrSpeedingUp()
    {
        TextChangeAnimation timed = Add<TextChangeAnimation>("Score");
        timed.GetComponent<Text>().text = "100";
        int ended = 0;
        Host.Frame(0.1f);
        // Counts from 100 to 300 over one second: 30 frames in, halfway, it reads about 200, and
        // the end fires the callback once.
        timed.ChangeNum(300, () => ended++, false, 1);
        Host.Run(30);
        Assert.InRange(int.Parse(timed.GetComponent<Text>().text), 195, 205);
        Host.Run(31);
        Assert.Equal("300", timed.GetComponent<Text>().text);
        Assert.Equal(1, ended);
        // Asking for the number already shown does not fire the callback again.
        timed.ChangeNum(300, () => ended++);
        Host.Run(90);
        Assert.Equal(1, ended);
        // A new target set mid-count starts from the value shown: counting to 500 over one second
        // is near 400 after 30 frames, and one frame toward 600 reads 395 to 410.
        timed.ChangeNum(500, null, false, 1);
        Host.Run(30);
        timed.ChangeNum(600);
        Host.Frame(1f / 60f);
        Assert.InRange(int.Parse(timed.GetComponent<Text>().text), 395, 410);
        Host.Run(61);
        Assert.Equal("600", timed.GetComponent<Text>().text);

        TextChangeAnimation fast = Add<TextChangeAnimation>("Cash");
        fast.GetComponent<Text>().text = "500";
        fast.speed = 600;
        Host.Frame(0.1f);
        // With the last argument true and speed 600, the count from 500 down to 20 is still
        // running after 20 frames and is done within 80; the "$" prefix is kept.
        fast.ChangeNum("$", 20, () => ended++, true);
        Host.Run(20);
        Assert.NotEqual("$20", fast.GetComponent<Text>().text);
        Host.Run(60);
        Assert.Equal("$20", fast.GetComponent<Text>().text);
        Assert.Equal(2, ended);
        // A new count started from the finishing callback runs on to $50.
        fast.ChangeNum("$", 30, () => fast.ChangeNum("$", 50));
        Host.Run(130);
        Assert.Equal("$50", fast.GetComponent<Text>().text);
    }

    [Fact]
    public void FreeModeProgressShowsStarsAndHints()
    {
        // Stars add up across levels: 20 + 10 = 30 of the 60 needed.
        new GDELevelDataData("level1").nowStars = 20;
        new GDELevelDataData("level40").nowStars = 10;
        FreeModHit hint = Add<FreeModHit>("Hint");
        hint.hitText = Add<Text>("HintText", hint.transform);
        UnlockStarShow show = Add<UnlockStarShow>("Stars");
        UITween unlockedTween = Add<UITween>("Unlocked", show.transform);
        unlockedTween.transform.localScale = Vector3.zero;
        show.scheduleImage = new GameObject("Bar", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        show.mask = (RectTransform)new GameObject("Mask", typeof(RectTransform)).transform;
        show.nowNum = Add<Text>("Now");
        show.needNum = Add<Text>("Need");
        show.ShowHintInfo = Add<Text>("HintInfo");
        show.Tip = Add<Text>("Tip");
        show.minMaskPos = new Vector2(-200, 0);
        show.maskPos = new Vector2(0, 0);
        Host.Frame(0.1f);

        Assert.Equal("30/", show.nowNum.text);
        Assert.Equal("60", show.needNum.text);
        // The bar sits at the same fraction between minMaskPos and maskPos: -200 + 200 × 30 / 60 =
        // -100.
        Assert.Equal(-100, show.scheduleImage.GetComponent<RectTransform>().anchoredPosition.x);
        Assert.Equal("Free Run Mode won't be unlocked until you get 60 stars", show.ShowHintInfo.text);
        // ShowHint copies the hint into the pop-up, which hides itself within 130 frames.
        show.ShowHint();
        Assert.Equal(show.ShowHintInfo.text, hint.hitText.text);
        Host.Run(130);
        Assert.False(hint.gameObject.activeSelf);

        // Thirty more stars reach 60; a copy of the panel made after that shows the unlocked text
        // and grows its Unlocked tween to full size.
        new GDELevelDataData("level2").nowStars = 30;
        UnlockStarShow again = ((GameObject)Object.Instantiate(show.gameObject)).GetComponent<UnlockStarShow>();
        Host.Run(30);
        Assert.Equal("Free Run Mode has been unlocked.You can go main menu to play.", again.ShowHintInfo.text);
        Assert.Equal(Vector3.one, again.GetComponentInChildren<UITween>().transform.localScale);
        again.ShowHint();
        Assert.Equal("New mode has been unlocked.", hint.hitText.text);

        // Once UnlockFreeMode is saved, a new copy switches itself off. Tip lies outside the
        // copied panel, so every copy writes the same Text, which is read here through show.
        PlayerPrefs.SetInt("UnlockFreeMode", 1);
        UnlockStarShow unlocked = ((GameObject)Object.Instantiate(show.gameObject)).GetComponent<UnlockStarShow>();
        Host.Frame(0.1f);
        Assert.False(unlocked.gameObject.activeSelf);
        Assert.StartsWith("Free Run Mode has been unlocked", show.Tip.text);
    }

    [Fact]
    public void ControlsAreChosenSavedAndSteered()
    {
        // A saved CtrlType of 1 marks the second choice.
        PlayerPrefs.SetInt("CtrlType", 1);
        CtrlChoose choose = Add<CtrlChoose>("Choose");
        choose.yess = new[] { new GameObject("Yes0"), new GameObject("Yes1"), new GameObject("Yes2") };
        ThreeStateButton button = Add<ThreeStateButton>("Car");
        BuyCarShow show = Add<BuyCarShow>("Show");
        show.button = button;
        show.normalImage = Add<Image>("Normal");
        SteeringWheel wheel = Add<SteeringWheel>("Wheel");
        Host.Frame(0.1f);
        Assert.Equal(new[] { false, true, false }, choose.yess.Select(y => y.activeSelf));
        // Choose3 saves 2 and switches the control type to Tilt.
        choose.Choose3();
        Assert.Equal(2, PlayerPrefs.GetInt("CtrlType"));
        Assert.Equal(CtrlChoose.CtrlType.Tilt, choose.nowType);
        Assert.True(choose.yess[2].activeSelf && !choose.yess[1].activeSelf);

        // The normal image shows until the car button is chosen.
        Host.Frame(0.1f);
        Assert.True(show.normalImage.enabled);
        button.choosed = true;
        Host.Frame(0.1f);
        Assert.False(show.normalImage.enabled);

        // Dragging from (100, 0) to (0, 100) sweeps 90° around the centre, which the wheel reads
        // as a zAngle of 90, and the Vertical axis reads -0.5.
        wheel.OnPointerDown(Pointer(100, 0));
        wheel.OnDrag(Pointer(0, 100));
        Host.Frame(0.1f);
        Assert.Equal(90, wheel.zAngle, 3);
        Assert.Equal(-0.5f, CnInputManager.GetAxis("Vertical"), 3);
        // Two more quarter turns in the same direction leave the angle at 180, not 270.
        wheel.OnDrag(Pointer(-100, 0));
        wheel.OnDrag(Pointer(0, -100));
        Host.Frame(0.1f);
        Assert.Equal(180, wheel.zAngle, 3);
        // On release the wheel turns back 72° in one 0.1 s frame.
        wheel.OnPointerUp(Pointer(0, -100));
        Host.Frame(0.1f);
        Assert.Equal(108, wheel.zAngle, 3);
        // Three more 0.1 s frames bring the axis back to 0.
        Host.Run(3, 0.1f);
        Assert.Equal(0, CnInputManager.GetAxis("Vertical"), 3);
        // A disabled wheel reports 0.
        wheel.enabled = false;
        Assert.Equal(0, CnInputManager.GetAxis("Vertical"));
    }

    [Fact]
    public void CoinsComeOnlyOnAPaidAnswer()
    {
        BuyCashButton buy = Add<BuyCashButton>("Coins");
        buy.key = "coins_1000";
        buy.AddCoin = 1000;
        buy.removeAd = true;
        buy.price = 0.99f;
        buy.addText = Add<Text>("Add");
        buy.priceText = Add<Text>("Price");
        // FillInfo writes the coin count, and the price with a dollar sign.
        Host.ContextMenu(buy, "FillInfo");
        Assert.Equal("1000", buy.addText.text);
        Assert.Equal("$0.99", buy.priceText.text);

        int money = Main.Sington().GetUserData().money;
        // Without a paid bill, a click adds no coins and leaves the interstitials on.
        buy.ClickBuy();
        Assert.Equal(money, Main.Sington().GetUserData().money);
        Assert.False(SDKManager.Instance().interstitialsClosed);
        // PayNextBill pays for one purchase: the coins are added and, with removeAd set, the
        // interstitials are closed.
        SDKManager.Instance().PayNextBill();
        buy.ClickBuy();
        Assert.Equal(money + 1000, Main.Sington().GetUserData().money);
        Assert.True(SDKManager.Instance().interstitialsClosed);
        // The next click has no paid bill again and adds nothing.
        buy.ClickBuy();
        Assert.Equal(money + 1000, Main.Sington().GetUserData().money);
    }

    [Fact]
    public void AWatchedAdRewardsOnceAndTheButtonsFollowTheAd()
    {
        // With no reward ad ready, only the no-ad button shows.
        SDKManager.Instance().rewardAdReady = false;
        WatchADsGetRewardNoWait reward = Add<WatchADsGetRewardNoWait>("Reward");
        reward.watchAdButton = Add<Button>("Watch");
        reward.noAdButton = Add<Button>("NoAd");
        int rewarded = 0;
        reward.OnReward.AddListener(() => rewarded++);
        Host.Frame(0.1f);
        Assert.False(reward.watchAdButton.gameObject.activeSelf);
        Assert.True(reward.noAdButton.gameObject.activeSelf);

        // The watch button appears on the frame after an ad becomes ready.
        SDKManager.Instance().rewardAdReady = true;
        Host.Frame(0.1f);
        Assert.True(reward.watchAdButton.gameObject.activeSelf);
        // The button's onClick is invoked directly; two clicks in a row give only one reward.
        reward.watchAdButton.onClick.Invoke();
        reward.watchAdButton.onClick.Invoke();
        Assert.Equal(1, rewarded);
        Assert.True(reward.noAdButton.gameObject.activeSelf);
        // After 0.6 s, a click gives a reward again.
        Host.Run(6, 0.1f);
        reward.watchAdButton.onClick.Invoke();
        Assert.Equal(2, rewarded);
    }
}
