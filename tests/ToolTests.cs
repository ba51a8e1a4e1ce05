/*
 * Exercises editor-style helper components. Each test builds a small hierarchy with Add and Node,
 * triggers the component through Host.InspectorReset, Host.ContextMenu, a direct call or a frame
 * step, then asserts on transforms, spline control points, generated meshes, materials or saved
 * data. Spline and Xs turn a spline into a plain list of x coordinates and back, so joins and
 * nearest-point results can be compared as number arrays. The last test reads a JSON data file
 * through GDEDataManager and checks that edits persist and that resets restore the file's values.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FluffyUnderware.Curvy;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static BusScene;

public class ToolTests : EngineTest
{
    /// <summary>
    /// Builds a spline on a new object with one control point per x value, each at y = 0 and z = 0,
    /// so a road can be written as a list of x positions.
    /// </summary>
    static CurvySpline Spline(string name, params float[] xs)
    {
        CurvySpline spline = Add<CurvySpline>(name);
        spline.Add(xs.Select(x => new Vector3(x, 0, 0)).ToArray());
        return spline;
    }

    /// <summary>
    /// Returns the x coordinate of each control point in order, so tests can check both the
    /// ordering and which duplicate points were dropped after a join.
    /// </summary>
    static float[] Xs(CurvySpline spline)
    {
        return spline.ControlPoints.Select(p => p.position.x).ToArray();
    }

    /// <summary>
    /// Compares only red, green and blue, using the sum of absolute differences, and ignores alpha.
    /// For example, (0.5, 0, 0) against (0.503, 0.004, 0) sums to 0.007 and passes.
    /// </summary>
    static bool Near(Color a, Color b)
    {
        return Mathf.Abs(a.r - b.r) + Mathf.Abs(a.g - b.g) + Mathf.Abs(a.b - b.b) < 0.01f;
    }

    [Fact]
    public void PivotMovesWhileChildrenStayInPlace()
    {
        AnchorLocalPosition anchor = Add<AnchorLocalPosition>("Pivot", Node("Root", null, new Vector3(10, 0, 0)).transform);
        // Rotating the parent makes local and world positions differ, so the check on the child's
        // world position is meaningful.
        anchor.transform.parent.eulerAngles = new Vector3(0, 90, 0);
        anchor.transform.localPosition = new Vector3(2, 4, 6);
        Transform child = Node("Child", anchor.transform, new Vector3(1, 1, 1)).transform;
        Vector3 childWorld = child.position;
        Host.InspectorReset(anchor);
        Assert.Equal(new Vector3(2, 4, 6), anchor.targetPosition);

        anchor.anchorValue = new Vector3(1, 0.5f, 0);
        Host.ContextMenu(anchor, "SetToAnchorPositionWithoutChangeChildren");
        // The expected position equals targetPosition multiplied component by component by
        // anchorValue: (2·1, 4·0.5, 6·0) = (2, 2, 0); the child's world position is unchanged.
        Assert.Equal(new Vector3(2, 2, 0), anchor.transform.localPosition);
        Assert.Equal(childWorld, child.position);
    }

    [Fact]
    public void AxisFindsItsTargetAndLooksAtIt()
    {
        Transform root = new GameObject("Car").transform;
        AxisForward axis = Add<AxisForward>("Mirror", root);
        Transform target = Node("MirrorTarget", root, new Vector3(0, 0, -5)).transform;
        AxisForward lost = Add<AxisForward>("Lonely");
        Host.InspectorReset(axis);
        Host.InspectorReset(lost);
        // The expected target is the sibling named after the object plus Target; Lonely has no
        // such sibling, so its target stays null.
        Assert.Same(target, axis.targetTransform);
        Assert.True(lost.targetTransform == null);

        axis.rotationAdjust = 90;
        Host.Frame(0.1f);
        // The target sits on the negative z axis, so forward becomes (0, 0, -1), and
        // rotationAdjust 90 turns up onto +x; without a target the rotation stays at identity.
        Assert.Equal(new Vector3(0, 0, -1), axis.transform.forward);
        Assert.Equal(new Vector3(1, 0, 0), axis.transform.up);
        Assert.Equal(Quaternion.identity.eulerAngles, lost.transform.eulerAngles);

        Transform other = new GameObject("Other").transform;
        axis.targetTransform = other;
        // RenameTarget gives whatever object is assigned as the target the name MirrorTarget.
        Host.ContextMenu(axis, "RenameTarget");
        Assert.Equal("MirrorTarget", other.name);
    }

    [Fact]
    public void IkGoalsAndHintsAreAppliedOnTheIkPass()
    {
        AnimatorIKControl ik = Add<AnimatorIKControl>("Driver");
        ik.animator = ik.GetComponent<Animator>();
        MeshRenderer handMesh = Add<MeshRenderer>("HandTarget");
        handMesh.transform.position = new Vector3(1, 2, 3);
        ik.iKConfigures.Add(new IKConfigure { ikActive = true, targetIk = AvatarIKGoal.LeftHand, targetTransform = handMesh.transform, weight = 0.7f });
        ik.iKConfigures.Add(new IKConfigure { ikActive = true, targetIk = AvatarIKGoal.RightFoot });
        ik.iKHintConfigures.Add(new IKHintConfigure { ikActive = true, targetIkHint = AvatarIKHint.LeftElbow, targetTransform = handMesh.transform });
        ik.animator.SetIKPositionWeight(AvatarIKGoal.RightFoot, 1);
        Host.Frame(0.1f);

        // The target's renderer is hidden after the IK pass and shown again by EnableRender.
        Assert.False(handMesh.enabled);
        Assert.Equal(0.7f, ik.animator.GetIKPositionWeight(AvatarIKGoal.LeftHand));
        Assert.Equal(new Vector3(1, 2, 3), ik.animator.GetIKPosition(AvatarIKGoal.LeftHand));
        // RightFoot has no target transform, so its weight ends at zero even though it was set to
        // 1 just before the frame.
        Assert.Equal(0, ik.animator.GetIKPositionWeight(AvatarIKGoal.RightFoot));
        Assert.Equal(new Vector3(1, 2, 3), ik.animator.GetIKHintPosition(AvatarIKHint.LeftElbow));

        ik.SetTargetIkControlWeight(AvatarIKGoal.LeftHand, 0.2f);
        ik.SetIkHintControlWeight(0.4f);
        Host.ContextMenu(ik, "EnableRender");
        Host.Frame(0.1f);
        // SetTargetIkControlWeight is checked through the rotation weight, and
        // SetIkHintControlWeight through the elbow hint's position weight.
        Assert.Equal(0.2f, ik.animator.GetIKRotationWeight(AvatarIKGoal.LeftHand));
        Assert.Equal(0.4f, ik.animator.GetIKHintPositionWeight(AvatarIKHint.LeftElbow));
        Assert.True(handMesh.enabled);

        AnimatorStatePreview preview = Add<AnimatorStatePreview>("Preview");
        preview.targetAnimator = ik.animator;
        preview.PlayState("Drive");
        preview.CrossState("Wave", 0.5f);
        Assert.True(ik.animator.GetCurrentAnimatorStateInfo(0).IsName("Drive"));
        Assert.True(ik.animator.GetNextAnimatorStateInfo(0).IsName("Wave"));
        // Six frames of 0.1 s run past the 0.5 s cross-fade, so Wave becomes the current state.
        Host.Run(6, 0.1f);
        Assert.True(ik.animator.GetCurrentAnimatorStateInfo(0).IsName("Wave"));
        Assert.Empty(AnimatorStatePreview.GetSelectedTypeObject<Material>());
    }

    [Fact]
    public void SplinesJoinEndToStartStartToStartAndEndToEnd()
    {
        CurvySplineConnector connector = Add<CurvySplineConnector>("Roads");
        Spline("A", 0, 1, 2).transform.parent = connector.transform;
        Spline("B", 2.2f, 3, 4).transform.parent = connector.transform;
        Spline("Far", 20, 21).transform.parent = connector.transform;
        Host.InspectorReset(connector);
        // The inserted null checks that connecting skips empty entries.
        connector.sourceSplineList.Insert(1, null);
        Host.ContextMenu(connector, "ConnectCurvySplines");
        // A's end at 2 and B's start at 2.2 are joined, B's first point is dropped, and B leaves
        // the list; Far, 18 units away, stays separate.
        Assert.Equal(new[] { "A", "Far" }, connector.sourceSplineList.Select(s => s.name));
        Assert.Equal(new[] { 0, 1, 2, 3, 4f }, Xs(connector.sourceSplineList[0]));

        connector.sourceSplineList = new List<CurvySpline> { Spline("Long", 0, 1, 2), Spline("Short", 0.1f, -1) };
        connector.targetConnectType = CurvySplineConnectorType.FirstConnectFirst;
        connector.ConnectCurvySplines();
        // Short's start (0.1) meets Long's start (0), so Short is reversed and prepended without
        // its 0.1 point, giving -1, 0, 1, 2.
        Assert.Equal(new[] { -1, 0, 1, 2f }, Xs(connector.sourceSplineList.Single()));

        connector.sourceSplineList = new List<CurvySpline> { Spline("Out", 0, 1, 2), Spline("Back", 4, 3, 2) };
        connector.targetConnectType = CurvySplineConnectorType.LastConnectLast;
        connector.ConnectCurvySplines();
        // Both splines end at 2, so Back is reversed onto Out and its duplicate 2 is dropped.
        Assert.Equal(new[] { 0, 1, 2, 3, 4f }, Xs(connector.sourceSplineList.Single()));

        CurvySpline target = Spline("Target", 0, 1);
        CurvySpline added = Spline("Added", 1, 2);
        connector.AddConnectSpline(ref target, ref added, true, CurvySplineConnectorType.LastConnectFirst);
        Assert.Equal(new[] { 0, 1, 2f }, Xs(target));
    }

    [Fact]
    public void NearestControlPointIsFound()
    {
        CurvySplineCustom custom = Spline("Road", 0, 2, 5).gameObject.AddComponent<CurvySplineCustom>();
        Host.InspectorReset(custom);
        custom.CheckNearestPoint();
        Assert.Equal(0, custom.nearstPoint.position.x);
        custom.paintedPosition = new Vector3(4, 1, 0);
        custom.CheckNearestPoint();
        // From (4, 1, 0), the distances to the points at x = 0, 2 and 5 are about 4.12, 2.24 and
        // 1.41, so the point at x = 5 is nearest.
        Assert.Equal(5, custom.nearstPoint.position.x);
        Assert.Same(custom.nearstPoint.transform, custom.temptransform);
    }

    [Fact]
    public void FenceMeshFollowsTheSplineOnTheChosenSides()
    {
        CurvySpline spline = Add<CurvySpline>("Fence");
        spline.Add(new Vector3(0, 0, 0), new Vector3(2, 0, 0), new Vector3(2, 0, 2));
        spline.gameObject.AddComponent<MeshFilter>();
        CurvySplineFenceMaker fence = spline.gameObject.AddComponent<CurvySplineFenceMaker>();
        fence.normalDirection = CurvySplineMeshMaker.NormalDirection.Front | CurvySplineMeshMaker.NormalDirection.Back;
        Host.ContextMenu(fence, "UpdateMesh");
        Mesh mesh = fence.targetMeshFilter.sharedMesh;
        // Each control point has a bottom and a top vertex one unit up, so index 3 is the top of
        // (2, 0, 0); u is the distance along the path: 0, 2, 4.
        Assert.Equal(6, mesh.vertices.Length);
        Assert.Equal(new Vector3(2, 1, 0), mesh.vertices[3]);
        Assert.Equal(new[] { 0, 2, 2, 4, 4f }, new[] { 1, 2, 3, 4, 5 }.Select(i => mesh.uv[i].x));
        Assert.Equal(1, mesh.uv[1].y);
        // The back side repeats each quad with reversed winding; 2 segments × 2 triangles × 3
        // indices × 2 sides gives 24.
        Assert.Equal(new[] { 0, 1, 3, 0, 3, 2 }, mesh.triangles.Take(6));
        Assert.Equal(new[] { 0, 3, 1, 0, 2, 3 }, mesh.triangles.Skip(12).Take(6));
        Assert.Equal(24, mesh.triangles.Length);

        spline.Closed = true;
        fence.normalDirection = CurvySplineMeshMaker.NormalDirection.Front;
        fence.UpdateMesh();
        mesh = fence.targetMeshFilter.sharedMesh;
        // Closing the spline repeats the first point's pair as vertices 6 and 7, and the front
        // side alone over 3 segments gives 18 indices.
        Assert.Equal(8, mesh.vertices.Length);
        Assert.Equal(Vector3.zero, mesh.vertices[6]);
        Assert.Equal(18, mesh.triangles.Length);

        CurvySplineFenceMaker lone = Spline("Post", 0).gameObject.AddComponent<CurvySplineFenceMaker>();
        lone.gameObject.AddComponent<MeshFilter>();
        lone.UpdateMesh();
        // A single point has no segment to build, so no mesh is assigned.
        Assert.Null(lone.targetMeshFilter.sharedMesh);
    }

    [Fact]
    public void PrefabNodesRecordTheirLayoutAndRebuildIt()
    {
        EasyPrefabNode root = Add<EasyPrefabNode>("Level");
        MissionNode a = Add<MissionNode>("A", root.transform);
        a.gameObject.AddComponent<EasyPrefabNode>().assetName = "Step";
        a.transform.localPosition = new Vector3(1, 0, 0);
        a.JumpTo = 4;
        EasyPrefabNode a1 = Add<EasyPrefabNode>("A1", a.transform);
        a1.transform.localPosition = new Vector3(0, 1, 0);
        EasyPrefabNode b = Add<EasyPrefabNode>("B", root.transform);
        b.transform.localPosition = new Vector3(0, 0, 2);
        b.transform.localScale = new Vector3(2, 2, 2);
        Transform plain = Node("Plain", root.transform, Vector3.zero).transform;

        root.GetNowData();
        // Nodes are listed depth first as A, A1, B; Plain has no EasyPrefabNode and is left out,
        // and the MissionNode field JumpTo is stored as the string 4.
        Assert.Equal(new[] { 0, 1, 0 }, root.nodeList.Select(n => n.depth));
        Assert.Equal(new[] { true, true, false }, root.nodeList.Select(n => n.isFirsrOfChild));
        Assert.Contains(root.nodeList[0].exData, d => d.Name == "JumpTo" && d.value == "4");

        MissionNode stepPrefab = Add<MissionNode>("StepPrefab");
        stepPrefab.gameObject.AddComponent<EasyPrefabNode>();
        root.nodeList[0].prefab = stepPrefab.gameObject;
        root.nodeList[1].prefab = Node("Marker", null, Vector3.zero);
        root.nodeList[1].prefab.AddComponent<EasyPrefabNode>();
        root.LoadAsset();
        Host.Frame(0.1f);

        // The recorded objects are replaced by instances of their prefabs; B has no prefab and is
        // not rebuilt, and Plain stays at index 0.
        Assert.True(a == null && b == null);
        Transform builtA = root.transform.GetChild(1);
        Assert.Equal(new Vector3(1, 0, 0), builtA.localPosition);
        Assert.Equal(4, builtA.GetComponent<MissionNode>().JumpTo);
        // A1 lands at A's (1, 0, 0) plus its own (0, 1, 0), because the root sits at the origin.
        Assert.Equal(new Vector3(1, 1, 0), builtA.GetChild(0).position);
        Assert.Equal(2, root.transform.childCount);
        Assert.Same(plain, root.transform.GetChild(0));

        // With the first prefab cleared, the rebuild leaves A1's instance as the root's second
        // child at its own offset (0, 1, 0).
        root.nodeList[0].prefab = null;
        root.LoadAsset();
        Host.Frame(0.1f);
        Assert.Equal(new Vector3(0, 1, 0), root.transform.GetChild(1).localPosition);
    }

    [Fact]
    public void RandomToolsKeepAFewAndSwapEveryWheelsSkin()
    {
        RandomDestroy destroy = Add<RandomDestroy>("Props");
        // The object stays inactive while children are added, so the random removal happens only
        // when it is activated below.
        destroy.gameObject.SetActive(false);
        for (int i = 0; i < 5; i++)
        {
            Node("Prop" + i, destroy.transform, Vector3.zero);
        }
        Host.InspectorReset(destroy);
        destroy.keepCount = 2;
        destroy.targetList.Add(null);
        destroy.gameObject.SetActive(true);
        Host.Frame(0.1f);
        // All but keepCount children are destroyed, and the null entry in the list is tolerated.
        Assert.Equal(2, destroy.transform.childCount);

        Material source = new Material { name = "Source" };
        Material trim = new Material { name = "Trim" };
        Material[] skins = { new Material { name = "Red" }, new Material { name = "Blue" } };
        RandomSkin skin = Add<RandomSkin>("Bus");
        skin.gameObject.SetActive(false);
        for (int i = 0; i < 4; i++)
        {
            Add<MeshRenderer>("Wheel" + i, skin.transform).sharedMaterials = new[] { source, trim };
        }
        skin.sourceMaterial = source;
        skin.targetMaterialList.AddRange(skins);
        Host.ContextMenu(skin, "GetRendererList");
        skin.gameObject.SetActive(true);
        Host.Frame(0.1f);
        // Only the slot that held the source material is replaced; the trim slot is left as it
        // was.
        Assert.All(skin.targetRendererList, r => Assert.Equal(new[] { skin.randomMaterial, trim }, r.sharedMaterials));
        for (int i = 0; i < 6; i++)
        {
            // After each skip, every wheel shows the same newly chosen material.
            skin.RandomSkip();
            Assert.All(skin.targetRendererList, r => Assert.Same(skin.randomMaterial, r.sharedMaterials[0]));
        }
    }

    [Fact]
    public void ColoursAreWrittenOutAndDoorsCycleTheirColour()
    {
        ColorShow show = Add<ColorShow>("Swatch");
        show.targetText = Add<Text>("Label");
        show.targetText.color = new Color(1, 0.2f, 0, 1);
        Host.Frame(0.1f);
        // Each channel is scaled to 0 through 255, for example 0.2 × 255 = 51.
        Assert.Equal("255, 51, 0, 255", show.currentMax.value);

        Material shared = new Material { color = Color.white };
        Add<MeshRenderer>("Door").sharedMaterials = new[] { shared };
        ColorDoor door = GameObject.Find("Door").AddComponent<ColorDoor>();
        // The door animates its own material instance, so the shared white material is not
        // changed.
        Material own = door.GetComponent<Renderer>().material;
        // At 0.3 s the colour is near half red, at 0.6 s near half green, and at 1.2 s back to
        // half red; alpha is not compared.
        Host.Run(4, 0.075f);
        Assert.True(Near(Color.red * 0.5f, own.color));
        Host.Run(4, 0.075f);
        Assert.True(Near(Color.green * 0.5f, own.color));
        Host.Run(8, 0.075f);
        Assert.True(Near(Color.red * 0.5f, own.color));
        Assert.Equal(Color.white, shared.color);
    }

    [Fact]
    public void StandPointsCollectTheChildPositions()
    {
        StudentsStanPoint stand = Add<StudentsStanPoint>("Stand");
        Node("P0", stand.transform, new Vector3(1, 0, 0));
        Node("P1", stand.transform, new Vector3(2, 0, 0)).SetActive(false);
        Host.ContextMenu(stand, "获取子点");
        // Only active children are collected, so the disabled P1 is skipped.
        Assert.Equal(new[] { new Vector3(1, 0, 0) }, stand.StandPoints);

        InitLevelDataNode node = Add<InitLevelDataNode>("Graduate");
        node.transform.position = new Vector3(10, 0, 10);
        Node("Up", node.transform, new Vector3(0, 0, 1));
        Host.ContextMenu(node, "获取点");
        // The Up child's local (0, 0, 1) under (10, 0, 10) gives the world point (10, 0, 11).
        Assert.Equal(new Vector3(10, 0, 11), node.upPosition.Single());
        Assert.Equal(4, node.GetRandomVector(4).Count);
        Assert.All(node.upPosition.Skip(1), p => Assert.InRange(p.x, 9, 10));
    }

    [Fact]
    public void LevelDataSavesOverTheDataFileAndResetsBackToIt()
    {
        Assert.True(GDEDataManager.Init(Path.Combine(System.AppContext.BaseDirectory, "Data", "gde_data.json")));
        Dictionary<string, object> dict;
        GDEDataManager.Get("level1", out dict);
        GDELevelDataData level = new GDELevelDataData();
        level.LoadFromDict("level1", dict);
        Assert.True(level.isunlcok);
        Assert.Equal(60.5f, level.g1st);
        Assert.Equal("Park 1", level.showName);

        level.hp = 5;
        level.showName = "Renamed";
        level.mission1Completed = true;
        GDELevelDataData loaded = new GDELevelDataData();
        // A second object loaded from the same dictionary already sees the new hp and name, so
        // setters take effect beyond the instance that made them.
        loaded.LoadFromDict("level1", dict);
        Assert.Equal(5, loaded.hp);
        Assert.Equal("Renamed", loaded.showName);
        GDELevelDataData saved = new GDELevelDataData("level1");
        saved.LoadFromSavedData("level1");
        Assert.True(saved.mission1Completed && !saved.isunlcok);

        // Resetting one field restores the file value of 3 only on that instance, and ResetAll
        // also removes the level1_hp preference key.
        loaded.Reset_hp();
        Assert.Equal(3, loaded.hp);
        Assert.Equal(5, level.hp);
        level.ResetAll();
        Assert.Equal("Park 1", level.showName);
        Assert.False(level.mission1Completed);
        Assert.False(PlayerPrefs.HasKey("level1_hp"));
        // Resetting a field on an unknown key throws.
        Assert.Throws<System.NullReferenceException>(() => new GDELevelDataData("level9").Reset_hp());

        // A fresh object loaded from saved data matches the changed money at once, so the user
        // data change is already stored.
        Main.Sington().GetUserData().money += 25;
        GDEUserDataData user = new GDEUserDataData();
        user.LoadFromSavedData(GDEItemKeys.UserData_UserData);
        Assert.Equal(Main.Sington().GetUserData().money, user.money);
    }
}
