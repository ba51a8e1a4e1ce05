/*
 * Runs a graduation scene: randomly chosen dance characters are placed on the stand points of one
 * FinishSchoolAnimationPoint and walk forward while its camera is on, then are destroyed when the
 * camera tween ends. PlayAnimation starts it, stopping game time and music and hiding the game UI.
 * PlayEvent must be called afterwards to start the camera tween. AnimationEnd restores UI, music
 * and time and then calls the callback given to PlayAnimation. isPlay blocks overlapping plays,
 * and isInit stops a second batch of students within one play.
 */
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;

public class FinishSchool : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; with several instances, the last one awakened is the one reachable here.
    /// </summary>
    static public FinishSchool single;

    public PeoplePrefabLoader peopleload;

    bool isPlay = false;

    bool isInit = false;

    public float durationTime = 5f;

    public float GetOndurationTime = 5f;

    // 动画完了后的回调
    public Action AnimationNode;

    /// <summary>
    /// Filled by InitLoadStudent and emptied, with each object destroyed, by AnimationEnd.
    /// </summary>
    public List<DancePeople> nowStudents = new List<DancePeople>();

    public List<FinishSchoolAnimationPoint> schoolPoints = new List<FinishSchoolAnimationPoint>();

    // 正在播放的动画下标
    public int nowPlayIndex;

    // rotation random
    public float randomRotationValue = 10f;

    // 动画统一学生数量 动画会预先初始化这么多学生角色
    public int animationStudentCount = 15;

    void Awake()
    {
        single = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// 动画开始提前加载角色
    /// </summary>
    public void InitLoadStudent()
    {
        if (isInit)
        {
            return;
        }

        isInit = true;

        for (int i = 0; i < animationStudentCount; i++)
        {
            // Each student is a new copy of a prefab chosen by peopleload, giving
            // animationStudentCount students per play.
            DancePeople people = (DancePeople)GameObject.Instantiate(peopleload.RandomDancePeoplePrefab());

            nowStudents.Add(people);
        }
    }

    public Vector3 RandomRotationAngle(Vector3 rota)
    {
        // Only the yaw is randomized, by up to 10 degrees either way; x and z are kept.
        return new Vector3(rota.x, UnityEngine.Random.Range(rota.y - 10f, rota.y + 10f), rota.z);
    }

    public void PlayAnimation(InitLevelDataNode data, Action posNode = null)
    {
        if (data != null)
        {
            if (schoolPoints.Count > 0)
            {
                // The nearest point is measured in the horizontal plane only, since y is zeroed: a
                // point at (3,9,4) from a node at the origin counts as 5 away.
                var index = -1;

                var minNum = float.MaxValue;
                var dis = Vector3.zero;

                for (int i = 0; i < schoolPoints.Count; i++)
                {
                    dis = schoolPoints[i].transform.position - data.transform.position;
                    dis.y = 0;
                    if (dis.magnitude < minNum)
                    {
                        index = i;
                        minNum = dis.magnitude;
                    }
                }

                PlayAnimation(index, posNode);
            }
        }
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="playindex"></param>
    /// <param name="posNode"></param>
    public void PlayAnimation(int playindex, Action posNode = null)
    {
        // Blocks a second play until AnimationEnd.
        if (isPlay)
        {
            return;
        }

        isPlay = true;
        nowPlayIndex = playindex;

        // Game time and the playlist stop here and are restarted by AnimationEnd.
        CarParkGameRule.single.StopTime();

        MasterAudio.StopPlaylist();

        AnimationNode = posNode;

        // 初始化
        InitLoadStudent();

        // UI control
        CarParkGameRule.single.uiCtrl.HideGameUI();

        // 摄像机动画打开
        schoolPoints[nowPlayIndex].targetCamera.enabled = true;

        // 位置随机.
        var tempTransfrom = new List<Transform>();
        tempTransfrom.AddRange(schoolPoints[nowPlayIndex].studentPosition);

        for (int i = 0; i < nowStudents.Count; i++)
        {

            Transform pos = null;

            if (tempTransfrom.Count > 0)
            {
                // Range(0, n*100) % n gives an index from 0 to n-1; with n = 4, a roll of 237
                // picks 1. Removing the chosen point keeps two students off one spot.
                pos = tempTransfrom[(UnityEngine.Random.Range(0, tempTransfrom.Count*100))%tempTransfrom.Count];

                tempTransfrom.Remove(pos);
            }

            nowStudents[i].transform.position = nowStudents[i].GetGroundPosition(pos.position);

            nowStudents[i].transform.rotation = pos.rotation;

            // After being grounded at the spot and facing its rotation, each student turns by a
            // random yaw of up to randomRotationValue degrees.
            nowStudents[i].transform.Rotate(0, UnityEngine.Random.Range(-randomRotationValue, randomRotationValue), 0);
        }

        // 1.先稳一步开始播放音乐
        MasterAudio.PlaySound("FinishSound");

        for (int i = 0; i < nowStudents.Count; i++)
        {
            // Student i starts walking after a delay between a random integer below i and i + 1.5
            // seconds; for i = 3 an inner roll of 1 gives a delay from 1 to 4.5, so later students
            // tend to start later.
            var time = UnityEngine.Random.Range(UnityEngine.Random.Range(0, i), i + 1.5f);
            DOVirtual.DelayedCall(time, nowStudents[i].WalkToForward);
        }

        Debug.Log("播放走路动画  ==");
    }

    public void PlayEvent()
    {
        // 播放班礼的声音
        MasterAudio.PlaySound("FinishSound2");
        // AnimationEnd is handed to the tween as its completion callback.
        schoolPoints[nowPlayIndex].cameraTween.Play(AnimationEnd);
    }

    void AnimationEnd()
    {
        // 隐藏摄像机，然后摄像机渐变此时播放学生的动画
        schoolPoints[nowPlayIndex].targetCamera.enabled = false;
        schoolPoints[nowPlayIndex].cameraTween.enabled = false;


        // Removing index 0 each pass empties the list while destroying every student.
        while (nowStudents.Count > 0)
        {
            Destroy(nowStudents[0].gameObject);
            nowStudents.Remove(nowStudents[0]);
        }
        // The next animation makes its students afresh and may play again.
        isInit = false;
        // isPlay is cleared before the callback runs, so the callback may start another play.
        isPlay = false;


        // UI control
        CarParkGameRule.single.uiCtrl.ShowGameUI();
        MasterAudio.StartPlaylist("InGame");
        CarParkGameRule.single.StartTime();
        {
            if (AnimationNode != null)
            {
                AnimationNode();
            }
        }
    }

    void CheckAnimationEnd()
    {

    }
}
